using System.Windows.Forms;

namespace Selnodor.MainClasses
{
    /// <summary>
    /// The tool strip of a tab's background or table pane.
    /// </summary>
    public class CustomToolStrip : ToolStrip
    {
    }

    /// <summary>
    /// The picture on which a tab's background and objects are drawn.
    /// </summary>
    public class Background : PictureBox
    {
    }

    /// <summary>
    /// The panel that holds a tab's workspace.
    /// </summary>
    public class ParentPanel : Panel
    {
    }

    public class ItiHScrollBar : HScrollBar
    {
    }

    public class ItiVScrollBar : VScrollBar
    {
    }
}
