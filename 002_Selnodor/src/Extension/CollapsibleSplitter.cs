using System.Windows.Forms;

namespace Selnodor.Extension
{
    /// <summary>
    /// Splitter between the workspace and the panes beside it.
    /// </summary>
    public class CollapsibleSplitter : Splitter
    {
    }
}
