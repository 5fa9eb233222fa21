/*
 * These xUnit tests write three bytes to a file in the temp folder, build an AttachmentPreview,
 * then show it and pump its messages. They read the form's first control as a Panel and check
 * which preview control it holds, or whether the no-preview picture is its background. The cases
 * cover routing by extension, missing files, Text mode, object previews, cleaning of file names
 * and the window title.
 */
using System.IO;
using System.Windows.Forms;
using PreviewHandlers;
using SelriVel.UI.MailExaminer.UserControls;
using SelriVel.UI.MailPreview;
using SelriVel.UI.MailPreview.Forms;
using Xunit;

namespace SelriVel.UI.MailPreview.Tests
{
    public class AttachmentPreviewTests
    {
        /// <summary>
        /// One shared array lets Assert.Same check that the PDF control gets the very array that
        /// was passed in.
        /// </summary>
        private static readonly byte[] m_objBytes = new byte[] { 1, 2, 3 };

        private static string SaveAttachment(string p_strName)
        {
            string strPath = Path.Combine(Path.GetTempPath(), p_strName);
            // This overwrites any file of the same name left by an earlier run.
            File.WriteAllBytes(strPath, m_objBytes);
            return strPath;
        }

        private static Panel ShowAndGetPanel(AttachmentPreview p_objForm)
        {
            p_objForm.Show();
            // Messages queued while the form is shown are handled here, before the panel is read.
            Application.DoEvents();
            // This expects the panel to be the form's first control; any other control there fails
            // the cast and the test.
            return (Panel)p_objForm.Controls[0];
        }

        private static AttachmentPreview ActivexPreview(string p_strName, string p_strPath, byte[] p_objBytes)
        {
            return new AttachmentPreview(p_strName, p_strPath, MailControl.PreviewAttachmentInControl.ActivexControl, p_objBytes);
        }

        [Fact]
        public void SavedAttachmentGoesToThePreviewControlOfItsType()
        {
            using (AttachmentPreview objForm = ActivexPreview("report.pdf", SaveAttachment("report.pdf"), m_objBytes))
            {
                SysPDFPreview objPdf = Assert.IsType<SysPDFPreview>(Assert.Single(ShowAndGetPanel(objForm).Controls));
                Assert.Same(m_objBytes, objPdf.FileByteArray);
            }
            // The extension is upper-case, matching the upper-case entries of
            // MailControl.m_objSupportedExtention.
            using (AttachmentPreview objForm = ActivexPreview("sheet.XLSX", SaveAttachment("sheet.XLSX"), m_objBytes))
            {
                Assert.True(Assert.IsType<MainPreviewControl>(Assert.Single(ShowAndGetPanel(objForm).Controls)).Visible);
            }
            // The folder does not exist, so the file cannot be found; the stub's Preview_File
            // gives false, and the control is expected to stay hidden.
            using (AttachmentPreview objForm = ActivexPreview("gone.docx", Path.Combine(Path.GetTempPath(), "no-such-dir", "gone.docx"), m_objBytes))
            {
                Assert.False(Assert.IsType<MainPreviewControl>(Assert.Single(ShowAndGetPanel(objForm).Controls)).Visible);
            }
        }

        [Fact]
        public void UnsupportedOrMissingAttachmentShowsTheNoPreviewPicture()
        {
            // The case runs once with bytes and once with null, because .xyz is an unsupported
            // type either way.
            foreach (byte[] objBytes in new byte[][] { m_objBytes, null })
            {
                using (AttachmentPreview objForm = ActivexPreview("notes.xyz", SaveAttachment("notes.xyz"), objBytes))
                {
                    Panel objPanel = ShowAndGetPanel(objForm);
                    Assert.NotNull(objPanel.BackgroundImage);
                    Assert.Empty(objPanel.Controls);
                }
            }
        }

        [Fact]
        public void TextModePreviewsNothing()
        {
            // The .pdf is supported, but Text mode is expected to add no control and no picture.
            using (AttachmentPreview objForm = new AttachmentPreview("report.pdf", SaveAttachment("report.pdf"), MailControl.PreviewAttachmentInControl.Text, m_objBytes))
            {
                Panel objPanel = ShowAndGetPanel(objForm);
                Assert.Empty(objPanel.Controls);
                Assert.Null(objPanel.BackgroundImage);
            }
        }

        [Fact]
        public void ObjectIsPreviewedAsEmlUnlessItIsOneOfTheListedItemTypes()
        {
            attachmentPreviewParams objParams = new attachmentPreviewParams();
            objParams._SelectedAttachmentName = "message";
            objParams._PreviewAttchmentObject = "Hello";
            using (AttachmentPreview objForm = new AttachmentPreview(objParams))
            {
                MainPreviewControl objControl = Assert.IsType<MainPreviewControl>(Assert.Single(ShowAndGetPanel(objForm).Controls));
                Assert.True(objControl.Visible);
                // The stub writes the extension, then ": ", then the object, so this text shows
                // the object was previewed as .eml.
                Assert.Equal(".eml: Hello", objControl.Controls[0].Text);
            }

            // An object whose text is one of the listed item type names is expected to get the
            // no-preview picture instead.
            objParams._PreviewAttchmentObject = "CDT.SysMessagingItems.TaskItem";
            using (AttachmentPreview objForm = new AttachmentPreview(objParams))
            {
                Panel objPanel = ShowAndGetPanel(objForm);
                Assert.NotNull(objPanel.BackgroundImage);
                Assert.Empty(objPanel.Controls);
            }
        }

        [Fact]
        public void RemoveInvalidCharsFromFileNameKeepsTheExtensionAtTheEndOfALongName()
        {
            using (AttachmentPreview objForm = ActivexPreview("a.pdf", null, null))
            {
                // The "/" that is not allowed in a file name becomes "_".
                Assert.Equal("a_b.pdf", objForm.RemoveInvalidCharsFromFileName("a/b.pdf"));

                // The input is 321 characters (17 + 300 + 4). The result must fit 250 characters
                // and still end in x.pdf, so the cut is expected to spare the extension.
                string strName = objForm.RemoveInvalidCharsFromFileName("invoice.pdf copy " + new string('x', 300) + ".pdf");
                Assert.EndsWith("x.pdf", strName);
                Assert.True(strName.Length <= 250);
            }
        }

        [Fact]
        public void TitleNamesTheAttachmentOrUntitled()
        {
            using (AttachmentPreview objForm = ActivexPreview("a.pdf", null, null))
            {
                Assert.Equal("Attachment Preview(a.pdf)", objForm.Text);
            }
            // An empty name gives "untitled" in the title.
            using (AttachmentPreview objForm = ActivexPreview("", null, null))
            {
                Assert.Equal("Attachment Preview(untitled)", objForm.Text);
            }
        }
    }
}
