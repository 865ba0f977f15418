using System.Windows.Forms;

namespace Selnodor.PropSheet
{
    /// <summary>
    /// The controls of the text object's context menu.
    /// </summary>
    public class ControlMenuForTextObj : UserControl
    {
    }

    /// <summary>
    /// The drop-down that pops up the text object's context menu.
    /// </summary>
    public class PoperContainer : ToolStripDropDown
    {
    }
}
