// Plain stand-in for the PDF viewer control, a renderer: it shows the file's name and size.
using System.IO;
using System.Windows.Forms;

namespace SelriVel.UI.MailExaminer.UserControls
{
    public class SysPDFPreview : UserControl
    {
        private Label m_lblContent = new Label();
        private byte[] m_objFileByteArray;

        public string FullPath { get; set; }

        public string PreviewFolderPath { get; set; }

        public SysPDFPreview()
        {
            m_lblContent.Dock = DockStyle.Fill;
            Controls.Add(m_lblContent);
        }

        public byte[] FileByteArray
        {
            get
            {
                return m_objFileByteArray;
            }
            set
            {
                m_objFileByteArray = value;
                m_lblContent.Text = Path.GetFileName(FullPath) + " (" + (value == null ? 0 : value.Length) + " bytes)";
            }
        }
    }
}
