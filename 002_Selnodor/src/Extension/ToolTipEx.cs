using System.Windows.Forms;

namespace Selnodor.Extension
{
    /// <summary>
    /// The main window's tool tip.
    /// </summary>
    public class ToolTipEx : ToolTip
    {
    }
}
