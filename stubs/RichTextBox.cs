// Stand-in for the third-party Tarro.Windows.Forms rich text box extension, which no package
// registry serves: a small working replacement with only the members this library calls.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Tarro.Windows.Forms
{
    public class SelectionIndex
    {
        public int Start;
        public int Length;
        public Color Color;

        public SelectionIndex(int p_intStart, int p_intLength, Color p_objColor)
        {
            Start = p_intStart;
            Length = p_intLength;
            Color = p_objColor;
        }
    }

    public class RegularExpressionTemplate
    {
    }

    public class SearchMode
    {
    }

    public class RichTextBox : System.Windows.Forms.RichTextBox
    {
        /// <summary>
        /// Selects every occurrence of the text and sets its back colour; each occurrence is
        /// added to p_lstFound when p_blRecord is set.
        /// </summary>
        public void Highlight(string p_strText, Color p_objColor, bool p_blMatchCase, bool p_blWholeWord,
                              ref List<SelectionIndex> p_lstFound, bool p_blRecord)
        {
            if (string.IsNullOrEmpty(p_strText))
            {
                return;
            }
            string strContent = Text;
            StringComparison objComparison = p_blMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int intIndex = strContent.IndexOf(p_strText, objComparison);
            while (intIndex >= 0)
            {
                int intEnd = intIndex + p_strText.Length;
                if (!p_blWholeWord
                    || ((intIndex == 0 || !char.IsLetterOrDigit(strContent[intIndex - 1]))
                        && (intEnd == strContent.Length || !char.IsLetterOrDigit(strContent[intEnd]))))
                {
                    Select(intIndex, p_strText.Length);
                    SelectionBackColor = p_objColor;
                    if (p_blRecord)
                    {
                        p_lstFound.Add(new SelectionIndex(intIndex, p_strText.Length, p_objColor));
                    }
                }
                intIndex = strContent.IndexOf(p_strText, intIndex + 1, objComparison);
            }
        }

        /// <summary>
        /// Applies recorded ranges again, for example after the content was reloaded.
        /// </summary>
        public void Highlight(List<SelectionIndex> p_lstRanges)
        {
            foreach (SelectionIndex objRange in p_lstRanges)
            {
                Select(objRange.Start, objRange.Length);
                SelectionBackColor = objRange.Color;
            }
        }

        /// <summary>
        /// Gives the whole text, or only the selection, the box's own back colour.
        /// </summary>
        public void ClearBackColor(bool p_blWholeText)
        {
            if (p_blWholeText)
            {
                SelectAll();
            }
            SelectionBackColor = BackColor;
            DeselectAll();
        }

        public void ScrollToStart()
        {
            Select(0, 0);
            ScrollToCaret();
        }
    }
}
