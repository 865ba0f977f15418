using System.Globalization;
using System.Windows.Forms;
using Selnodor.Objects;

namespace Selnodor.PropSheet.Commons
{
    /// <summary>
    /// Find dialog: lists the text objects of the current document whose text holds the find
    /// string. Full-width and half-width forms of a character match each other.
    /// </summary>
    public class FindString : Form
    {
        protected TextBox m_txtFind = new TextBox();
        protected ListBox m_listFound = new ListBox();

        public FindString()
        {
            this.Text = "検索";
            m_txtFind.Dock = DockStyle.Top;
            m_listFound.Dock = DockStyle.Fill;
            this.Controls.Add(m_listFound);
            this.Controls.Add(m_txtFind);
            m_txtFind.TextChanged += delegate { makeFindList(); };
        }

        /// <summary>
        /// Rebuilds the list of the names of the matching objects.
        /// </summary>
        public void makeFindList()
        {
            m_listFound.Items.Clear();
            if (ItiApp.MainFrame == null || ItiApp.MainFrame.Document == null)
            {
                return;
            }
            foreach (ItiDrawObject itiObj in ItiApp.MainFrame.Document.m_listObjects)
            {
                ItiRect itiRect = itiObj as ItiRect;
                int nIndex = -1;
                if (itiRect != null && ReplaceString.GetSourceLength(m_txtFind.Text, itiRect.Text ?? "", ref nIndex) > 0)
                {
                    m_listFound.Items.Add(itiRect.Name);
                }
            }
        }
    }

    /// <summary>
    /// Replace dialog: lists the matches as the find dialog does.
    /// </summary>
    public class ReplaceString : FindString
    {
        public void makeFindAndReplaceList()
        {
            makeFindList();
        }

        /// <summary>
        /// Finds strFind in strText with full-width and half-width forms taken as equal. Sets
        /// nIndex to the match's start (-1 when there is none) and returns the number of
        /// characters of strText matched, which can differ from strFind's length (half-width
        /// "ｶﾞ" matches "ガ"); 0 when nothing matches.
        /// </summary>
        public static int GetSourceLength(string strFind, string strText, ref int nIndex)
        {
            CompareInfo compare = CultureInfo.InvariantCulture.CompareInfo;
            nIndex = (strFind.Length == 0) ? -1 : compare.IndexOf(strText, strFind, CompareOptions.IgnoreWidth);
            if (nIndex < 0)
            {
                return 0;
            }
            for (int nLength = 1; nIndex + nLength <= strText.Length; nLength++)
            {
                if (compare.Compare(strText.Substring(nIndex, nLength), strFind, CompareOptions.IgnoreWidth) == 0)
                {
                    return nLength;
                }
            }
            return 0;
        }
    }
}
