/*
 * Opens one of three windows chosen by the first argument. "preview" reads the file's bytes and
 * shows them in an AttachmentPreview. "object" hands a name and the file's text to
 * AttachmentPreview as an attachmentPreviewParams. "highlight" loads the file into a rich text box
 * and colours each token, with colours taken in turn from the highlighter's sequence. Any other
 * input prints the usage line.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelriVel.UI.MailPreview;
using SelriVel.UI.MailPreview.Forms;

namespace MailPreviewExample
{
    /// <summary>
    /// preview FILE [text] | object NAME FILE | highlight FILE TOKEN...
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // The length test comes first, so args[0] is only read when at least two arguments
            // exist; with no arguments every branch is skipped and the usage line is printed.
            if (args.Length >= 2 && args[0] == "preview")
            {
                // A path that does not exist gives null bytes instead of an exception at this
                // point.
                byte[] objBytes = File.Exists(args[1]) ? File.ReadAllBytes(args[1]) : null;
                // Any third argument, whatever its value, selects Text mode; for example "preview
                // a.pdf x" gives Text, while "preview a.pdf" gives ActivexControl.
                Application.Run(new AttachmentPreview(Path.GetFileName(args[1]), args[1],
                    args.Length > 2 ? MailControl.PreviewAttachmentInControl.Text : MailControl.PreviewAttachmentInControl.ActivexControl,
                    objBytes));
            }
            else if (args.Length == 3 && args[0] == "object")
            {
                attachmentPreviewParams objParams = new attachmentPreviewParams();
                objParams._SelectedAttachmentName = args[1];
                // The attachment object is the whole file read as one string.
                objParams._PreviewAttchmentObject = File.ReadAllText(args[2]);
                Application.Run(new AttachmentPreview(objParams));
            }
            else if (args.Length >= 2 && args[0] == "highlight")
            {
                Form objForm = new Form();
                Tarro.Windows.Forms.RichTextBox objBox = new Tarro.Windows.Forms.RichTextBox();
                objBox.Dock = DockStyle.Fill;
                ToolStrip objToolStrip = new ToolStrip(new ToolStripLabel(Path.GetFileName(args[1])));
                objToolStrip.Renderer = new MySR();
                objForm.Controls.Add(objBox);
                // The Fill box is added before the tool strip, which docks to the top by default.
                // This lets the strip take the top edge first and the box fill the rest; in the
                // other order the strip would cover the box's first lines.
                objForm.Controls.Add(objToolStrip);

                HighlightTokens objHighlighter = new HighlightTokens();
                // There is one token for each argument after FILE, so "highlight a.txt" gives an
                // empty array.
                HighlightTokens[] objTokens = new HighlightTokens[args.Length - 2];
                for (int i = 0; i < objTokens.Length; i++)
                {
                    // Token i takes colour i modulo the sequence length, so with a three-colour
                    // sequence the fourth token (i = 3) reuses the first colour.
                    objTokens[i] = new HighlightTokens(args[i + 2], objHighlighter.colorHighlightSequence[i % objHighlighter.colorHighlightSequence.Length]);
                }
                // The last argument is true only for names ending in .rtf in any letter case, such
                // as Notes.RTF.
                objHighlighter.HighLightRichTextBox(ref objBox, File.ReadAllText(args[1]), objTokens, args[1].EndsWith(".rtf", StringComparison.OrdinalIgnoreCase));
                Application.Run(objForm);
            }
            else
            {
                Console.WriteLine("usage: preview FILE [text] | object NAME FILE | highlight FILE TOKEN...");
            }
        }
    }
}
