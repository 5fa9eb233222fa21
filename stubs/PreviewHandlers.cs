// Plain stand-in for the document preview engine that hosts the system's preview handlers, a
// renderer these machines lack: it shows what it was given as text.
using System.IO;
using System.Windows.Forms;

namespace PreviewHandlers.Interfaces
{
    public class PreviewParam
    {
        public object m_Preview_object;
        public string m_preview_extension;
    }
}

namespace PreviewHandlers
{
    public class MainPreviewControl : UserControl
    {
        private Label m_lblContent = new Label();

        public MainPreviewControl()
        {
            m_lblContent.Dock = DockStyle.Fill;
            Controls.Add(m_lblContent);
        }

        /// <summary>
        /// Shows the file's name and size; false when the file does not exist.
        /// </summary>
        public bool Preview_File(string p_strPath)
        {
            if (!File.Exists(p_strPath))
            {
                return false;
            }
            m_lblContent.Text = Path.GetFileName(p_strPath) + " (" + new FileInfo(p_strPath).Length + " bytes)";
            return true;
        }

        /// <summary>
        /// Shows the object's text and the extension it is previewed as; false for no object.
        /// </summary>
        public bool Preview_Object(Interfaces.PreviewParam p_objParam)
        {
            if (p_objParam.m_Preview_object == null)
            {
                return false;
            }
            m_lblContent.Text = p_objParam.m_preview_extension + ": " + p_objParam.m_Preview_object;
            return true;
        }
    }
}
