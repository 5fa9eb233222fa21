/*
 * Holds the text fields of one mail message as public strings.
 */
namespace MailPreview
{
    class MailProperty
    {
        public string StrSubject;
        public string StrTo;
        public string StrCc;
        public string StrFrom;
        public string StrDate;
        public string StrAttachment;
        public string StrBody;
        public string strTag;

        /// <summary>
        /// Every field starts as string.Empty, so a new instance holds no null and its fields can
        /// be compared or joined before anything fills them.
        /// </summary>
        public MailProperty()
        {
            this.StrSubject = string.Empty;
            this.StrTo = string.Empty;
            this.StrCc = string.Empty;
            this.StrFrom = string.Empty;
            this.StrDate = string.Empty;
            this.StrAttachment = string.Empty;
            this.StrBody = string.Empty;
            this.strTag = string.Empty;
        }
    }
}
