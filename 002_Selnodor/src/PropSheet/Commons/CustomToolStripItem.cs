using System.Windows.Forms;

namespace Selnodor.PropSheet.Commons
{
    /// <summary>
    /// Item of the main menu.
    /// </summary>
    public class CustomToolStripItem : ToolStripMenuItem
    {
    }
}
