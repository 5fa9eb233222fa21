using System.Windows.Forms;

namespace SelriVel.UI.MailPreview
{
    // fix for getting rid of border around toolstrips
    public class MySR : ToolStripSystemRenderer
    {
        /// <summary>
        /// Leaving this empty suppresses the border the system renderer would draw around the tool
        /// strip.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            //do not draw anything!
        }
    }
}
