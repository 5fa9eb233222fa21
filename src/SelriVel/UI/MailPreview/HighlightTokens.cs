using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Tarro.Windows.Forms;

namespace SelriVel.UI.MailPreview
{
    [Serializable]
    public class HighlightTokens
    {
        private const string CLASS_NAME = "HighlightTokens";
        public string value;
        public Color objColor;
        public RegularExpressionTemplate objRegexTemplate;
        public SearchMode objSearchMode;
        public Color[] colorHighlightSequence;

        ///<summary>
        ///Initializes a new instance of the <c>HighlightTokens</c> class.
        ///</summary>
        public HighlightTokens()
        {
            // Every constructor builds the same four-colour cycle; the highlighting below wraps
            // the index back to 0 once it passes the end.
            this.colorHighlightSequence = new Color[] { Color.Yellow, Color.LightGreen, Color.Orange, Color.LightCyan };
        }
        ///<summary>
        ///Initializes a new instance of the <c>HighlightTokens</c> class.
        ///</summary>
        ///<param name="p_strValue">the token text or the Regular Expression template</param>
        ///<param name="p_objColor">the token highlight color</param>
        public HighlightTokens(string p_strValue, Color p_objColor)
        {
            this.colorHighlightSequence = new Color[] { Color.Yellow, Color.LightGreen, Color.Orange, Color.LightCyan };
            value = p_strValue;
            objColor = p_objColor;
        }
        ///<summary>
        ///Initializes a new instance of the <c>HighlightTokens</c> class.
        ///</summary>
        ///<param name="p_strValue">the token text or the Regular Expression template</param>
        ///<param name="p_objColor">the token highlight color</param>
        ///<param name="p_SearchMode">in which mode the tokens were found.every string enclosed in '"'
        ///characters is a phrase, otherwise they are terms.
        ///</param>
        public HighlightTokens(string p_strValue, Color p_objColor,
                                RegularExpressionTemplate p_RegexTemplate,
                                SearchMode p_SearchMode)
        {
            this.colorHighlightSequence = new Color[] { Color.Yellow, Color.LightGreen, Color.Orange, Color.LightCyan };
            value = p_strValue;
            objColor = p_objColor;
            objRegexTemplate = p_RegexTemplate;
            objSearchMode = p_SearchMode;
        }
        ///<summary>
        ///This call highlighs all tokens using two passes.
        ///</summary>
        ///<param name="p_objRichTextBox">The RichTextBox that will host the formated text</param>
        ///<param name="tokens">The tokens list</param>
        ///<param name="blIsRTFScript">specifies if the formated text has a RTF format.They need to be handled differently.</param>
        ///<remarks>The first pass collects the token occurences using their highlight colors.
        ///The second pass restores the original content and applies the collected highlights.
        ///</remarks>
        public void HighLightRichTextBox(ref Tarro.Windows.Forms.RichTextBox p_objRichTextBox, string p_Value,
                                         HighlightTokens[] tokens, bool blIsRTFScript)
        {
            try
            {
                // Hidden while the content is reloaded several times, so intermediate states are
                // not drawn; the finally block shows it again however the method ends.
                p_objRichTextBox.Visible = false;

                if (blIsRTFScript)
                {
                    p_objRichTextBox.Rtf = p_Value;
                }
                else
                {
                    p_objRichTextBox.Text = p_Value; 
                }
                int colorHighlightIndex = 0;
                p_objRichTextBox.DeselectAll();
                
                p_objRichTextBox.ScrollToStart();

                if (tokens != null && tokens.Length != 0)
                {
                    List<SelectionIndex> lastHighlightedText;

                    if (!blIsRTFScript)
                    {
                        // Plain text is searched with special characters replaced by spaces,
                        // matching how tokens are analysed; the unmodified text is restored in
                        // pass 2 before highlights are applied.
                        p_objRichTextBox.Text = removeSpecialChars_forStandardAnalyzer(p_Value);
                    }
                    else
                    {
                        p_objRichTextBox.Rtf = p_Value;
                    }

                    //PASS 1
                    //find the token occurences and collect them (nedded for second pass)
                    lastHighlightedText = new List<SelectionIndex>();

                    for (int i = 0; i < tokens.Length; i++)
                    {
                        // Quotes around a phrase are stripped so the phrase is matched as plain
                        // text.
                        string strToRemove = tokens[i].value.Trim(new char[] { '"' });

                        // Case-insensitive containment check done first so Highlight runs only for
                        // tokens that are actually present.
                        if (p_objRichTextBox.Text.ToLower().Trim(new char[] { ' ' }).Contains(strToRemove.ToLower().Trim(new char[] { ' ' })))
                        {
                            if (colorHighlightIndex >= this.colorHighlightSequence.Length)
                            {
                                colorHighlightIndex = 0;
                            }
                            
                            // Records the matched ranges into lastHighlightedText; these positions
                            // are replayed on the restored content in pass 2.
                            p_objRichTextBox.Highlight(strToRemove, tokens[i].objColor, false, false, ref lastHighlightedText, true);
                        }
                    }
                    //PASS 2
                    //set backcolor"
                    if (blIsRTFScript)
                    {
                        p_objRichTextBox.SelectionBackColor = Color.White;
                        // Clears the backgrounds left by pass 1 before the original content is
                        // reloaded.
                        p_objRichTextBox.ClearBackColor(true);
                        p_objRichTextBox.Rtf = p_Value;
                        // Replaying stored ranges assumes the restored text has the same positions
                        // as the searched text; replacing each special character with one space
                        // keeps the length unchanged.
                        p_objRichTextBox.Highlight(lastHighlightedText);
                    }
                    else if (!blIsRTFScript)
                    {
                        p_objRichTextBox.SelectionBackColor = Color.White;
                        p_objRichTextBox.ClearBackColor(true);
                        p_objRichTextBox.Text = p_Value;
                        p_objRichTextBox.Highlight(lastHighlightedText);
                    }
                    lastHighlightedText = null;
                }
                else
                {
                    // With no tokens, any leftover highlighting is just cleared.
                    p_objRichTextBox.ClearBackColor(true);
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "HighLightRichTextBox", ex);
            }
            finally
            {
                p_objRichTextBox.Visible = true;
            }
            return;
        }

        private string removeSpecialChars_forStandardAnalyzer(string p_stringToAdd)
        {
            string strResultToAdd = string.Empty;
            // Each of these characters becomes a single space, so the string length and every
            // character position stay the same; for example "a.b" becomes "a b".
            char[] arraySpecialChars = new char[] { '\\', '+', '-', '!', '(', ')', ':', '^', '[', ']', '{', '}', '~', '*', '?', '#', '.' };
            
            try
            {
                //raw data from table
                strResultToAdd = p_stringToAdd;

                foreach (char charToRem in arraySpecialChars)
                {
                    try
                    {
                        strResultToAdd = strResultToAdd.Replace(charToRem, ' ');
                    }
                    catch (Exception)
                    { 
                        //DO NOTHING
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "removeSpecialChars_forStandardAnalyzer", ex);
            }
            finally
            {
                arraySpecialChars = null;
            }
            return strResultToAdd;
        }
    }
}
