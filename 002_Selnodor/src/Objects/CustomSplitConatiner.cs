using System.Windows.Forms;

namespace Selnodor.Objects
{
    /// <summary>
    /// Splits the view into the background pane and the table pane.
    /// </summary>
    public class CustomSplitConatiner : SplitContainer
    {
    }
}
