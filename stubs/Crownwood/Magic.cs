// Stand-in for Crownwood Magic (Crownwood.Magic.Controls, Crownwood.Magic.Menus), written from the calls Selnodor
// makes: a tab control with one page per document (TabPages[i].Title, Selected, SelectedButNoShow, SelectedIndex)
// built on the Windows Forms TabControl, and the popup menu type.
using System;
using System.Windows.Forms;

namespace Crownwood.Magic.Controls
{
    public class TabPage : System.Windows.Forms.TabPage
    {
        public TabPage(string title) : base(title)
        {
        }

        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// True for the page its tab control shows.
        /// </summary>
        public bool Selected
        {
            get
            {
                TabControl tabControl = Parent as TabControl;
                return tabControl != null && tabControl.SelectedTab == this;
            }
        }

        /// <summary>
        /// Marks a page as chosen (for printing) although another page is shown.
        /// </summary>
        public bool SelectedButNoShow { get; set; }
    }

    public class TabPageCollection
    {
        private TabControl m_tabControl;

        internal TabPageCollection(TabControl tabControl)
        {
            m_tabControl = tabControl;
        }

        public int Count
        {
            get { return m_tabControl.BaseTabPages.Count; }
        }

        public TabPage this[int index]
        {
            get { return (TabPage)m_tabControl.BaseTabPages[index]; }
        }

        public void Add(TabPage page)
        {
            m_tabControl.BaseTabPages.Add(page);
        }
    }

    public class TabControl : System.Windows.Forms.TabControl
    {
        public TabControl()
        {
            TabPages = new Crownwood.Magic.Controls.TabPageCollection(this);
        }

        public event EventHandler SelectionChanged;

        // Qualified: the base class has a nested type of the same name.
        public new Crownwood.Magic.Controls.TabPageCollection TabPages { get; private set; }

        internal System.Windows.Forms.TabControl.TabPageCollection BaseTabPages
        {
            get { return base.TabPages; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }
    }
}

namespace Crownwood.Magic.Menus
{
    public class PopupMenu : ContextMenuStrip
    {
    }
}

// The namespace the files import from the library's assembly (MagicLibrary.dll) without using a type of it.
namespace MagicLibrary
{
    internal static class NamespaceMarker
    {
    }
}
