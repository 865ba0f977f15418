using System.Windows.Forms;

namespace Selnodor.PropSheet
{
    /// <summary>
    /// Item of the workspace context menu.
    /// </summary>
    public class MyToolStripMenuItem : ToolStripMenuItem
    {
    }

    /// <summary>
    /// Button of the ribbon-style tool strips of a tab.
    /// </summary>
    public class ItiToolStripRibbonButton : ToolStripButton
    {
    }

    /// <summary>
    /// The zoom boxes of the tool strips.
    /// </summary>
    public class ItiToolStripComboBox : ToolStripComboBox
    {
    }

    /// <summary>
    /// A panel hosted in the background tool strip; its controls go into Control.Controls.
    /// </summary>
    public class ItiToolStripBackgroundPanel : ToolStripControlHost
    {
        public ItiToolStripBackgroundPanel() : base(new Panel())
        {
        }
    }

    /// <summary>
    /// A panel hosted in the table tool strip; its controls go into Control.Controls.
    /// </summary>
    public class ItiToolStripTablePanel : ToolStripControlHost
    {
        public ItiToolStripTablePanel() : base(new Panel())
        {
        }
    }
}
