/*
 * Tests for the library's helpers: resource look-up through ResourceFetcher, error logging through
 * MessageClass.m_objLogFile, the MySR renderer's tool strip border, and HighLightRichTextBox's
 * matching and its visibility after an error. The assembly attribute runs all tests one at a time.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelriVel.Logger;
using SelriVel.UI.MailPreview;
using Xunit;

// WinForms under Mono crashes when tests run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelriVel.UI.MailPreview.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void ResourceFetcherGivesTheTextOfAMapperNameAndTheNameBackOtherwise()
        {
            ResourceFetcher objFetcher = new ResourceFetcher();

            Assert.Equal("Subject", objFetcher.GetStringValue("MAILCONTROL_LBLHEADER_SUBJECT"));
            // A name with no entry comes back unchanged rather than as null.
            Assert.Equal("NO_SUCH_NAME", objFetcher.GetStringValue("NO_SUCH_NAME"));
        }

        [Fact]
        public void LogErrorAppendsTheErrorToTheLogFile()
        {
            // A fresh GUID lets the test find this run's line in a log file that is only appended
            // to and may hold earlier runs.
            string strMarker = Guid.NewGuid().ToString();

            MessageClass.m_objLogFile.LogError("LibraryTests", "LogErrorTest", new InvalidOperationException(strMarker));

            // An empty path given to ExceptionLogger means this default file in the temp folder,
            // and the test expects the shared logger to use it.
            string strLog = File.ReadAllText(Path.Combine(Path.GetTempPath(), ExceptionLogger.DEFAULT_LOG_FILE_NAME));
            // LogError joins the class, method and exception with tabs, and the exception's text
            // begins with its type name, a colon and its message.
            Assert.Contains("LibraryTests\tLogErrorTest\tSystem.InvalidOperationException: " + strMarker, strLog);
        }

        [Fact]
        public void MySRDrawsNoToolStripBorder()
        {
            using (Bitmap objBitmap = new Bitmap(40, 20))
            using (Graphics objGraphics = Graphics.FromImage(objBitmap))
            using (ToolStrip objToolStrip = new ToolStrip())
            {
                // The bitmap is filled red first, so any pixel the renderer paints would change
                // colour.
                objGraphics.Clear(Color.Red);
                objToolStrip.Size = objBitmap.Size;

                new MySR().DrawToolStripBorder(new ToolStripRenderEventArgs(objGraphics, objToolStrip));

                for (int x = 0; x < objBitmap.Width; x++)
                {
                    for (int y = 0; y < objBitmap.Height; y++)
                    {
                        // All 800 pixels (40 × 20) must still be red after the border is drawn.
                        Assert.Equal(Color.Red.ToArgb(), objBitmap.GetPixel(x, y).ToArgb());
                    }
                }
            }
        }

        [Fact]
        public void HighLightRichTextBoxMatchesAcrossSpecialCharactersAndRestoresTheText()
        {
            // The quoted token "invoice pdf" is expected to match across "." and "-". The later
            // match, invoice-pdf, should be left selected in orange, and the text should come back
            // unchanged.
            const string strText = "See invoice.pdf, then (again) invoice-pdf.";
            Tarro.Windows.Forms.RichTextBox objBox = new Tarro.Windows.Forms.RichTextBox();

            new HighlightTokens().HighLightRichTextBox(ref objBox, strText,
                new HighlightTokens[] { new HighlightTokens("\"invoice pdf\"", Color.Orange) }, false);

            Assert.Equal(strText, objBox.Text);
            Assert.Equal("invoice-pdf", objBox.SelectedText);
            Assert.Equal(Color.Orange.ToArgb(), objBox.SelectionBackColor.ToArgb());
            Assert.True(objBox.Visible);
        }

        [Fact]
        public void HighLightRichTextBoxShowsTheBoxAgainAfterAnError()
        {
            Tarro.Windows.Forms.RichTextBox objBox = new Tarro.Windows.Forms.RichTextBox();

            // A token built with no arguments is expected to cause an error; the test only checks
            // that the box is visible again afterwards.
            new HighlightTokens().HighLightRichTextBox(ref objBox, "text", new HighlightTokens[] { new HighlightTokens() }, false);

            Assert.True(objBox.Visible);
        }
    }
}
