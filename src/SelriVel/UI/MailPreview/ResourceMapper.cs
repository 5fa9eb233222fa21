/*
 * Supplies the language code used for every ResourceFetcher lookup, and public string constants
 * that serve as resource keys. ResourceFetcher reads the constants by field name through
 * reflection.
 */
using System.Windows.Forms;

namespace SelriVel.UI.MailPreview
{
    class ResourceMapper
    {
        /// <summary>
        /// Defaults to "en-US". The setter stores any value unchecked, and ResourceFetcher reads it
        /// on each GetString call.
        /// </summary>
        private static string str_SelectedLanguage = "en-US";
        public static string SelectedLanguage
        {
            get
            {
                return str_SelectedLanguage;
            }
            set
            {
                str_SelectedLanguage = value;
            }
        }

        /// <summary>
        /// Each constant's value equals its own name. A lookup by field name therefore returns the
        /// same text as the resource key.
        /// </summary>
        public const string MAILCONTROL_LBLHEADER_FROM = "MAILCONTROL_LBLHEADER_FROM";
        public const string MAILCONTROL_LBLHEADER_TO = "MAILCONTROL_LBLHEADER_TO";
        public const string MAILCONTROL_LBLHEADER_CC = "MAILCONTROL_LBLHEADER_CC";
        public const string MAILCONTROL_LBLHEADER_BCC = "MAILCONTROL_LBLHEADER_BCC";
        public const string MAILCONTROL_LBLHEADER_SUBJECT = "MAILCONTROL_LBLHEADER_SUBJECT";
        public const string MAILCONTROL_LBLHEADER_ATTACHMENT = "MAILCONTROL_LBLHEADER_ATTACHMENT";
        public const string MAILCONTROL_LBLHEADER_DATETIME = "MAILCONTROL_LBLHEADER_DATETIME";
        public const string MAILCONTROL_LBLHEADER_TAGLIST = "MAILCONTROL_LBLHEADER_TAGLIST";
        public const string MAILCONTROL_LBLHEADER_FOLDER_PATH = "MAILCONTROL_LBLHEADER_FOLDER_PATH";

        // Tag- Description Control
        public const string TAGDESCRIPTION_LBLHEADER = "TAGDESCRIPTION_LBLHEADER";
        public const string TAGDESCRIPTION_BTNCLOSE = "TAGDESCRIPTION_BTNCLOSE";

         //Pdf Preview Control
        
        //--Msg Strings
        public const string SYSPDFPREVIEW_UTIL_MSG_PDFEXCEPTION = "SYSPDFPREVIEW_UTIL_MSG_PDFEXCEPTION";
   
    
    }
}
