using System.Collections.Generic;
using System.IO;

namespace SelriVel.UI.MailPreview
{
    public class MailControl
    {
        public enum PreviewAttachmentInControl
        {
            Text,
            ActivexControl
        }

        /// <summary>
        /// The upper-case extensions, with their dot, that an attachment preview can show: PDF
        /// and the MS Office types.
        /// </summary>
        public static List<string> m_objSupportedExtention = new List<string>
        {
            ".PDF",
            ".DOCX", ".DOCM", ".DOTX", ".DOTM",
            ".XLSX", ".XLSM", ".XLTX", ".XLTM", ".XLSB", ".XLAM", ".XLL",
            ".PPTX", ".PPTM", ".POTX", ".POTM", ".PPAM", ".PPSX", ".PPSM",
            ".DOC", ".PPT", ".CSV", ".XLS"
        };

        public static string m_strPreViewFolderPath = Path.GetTempPath();
    }
}
