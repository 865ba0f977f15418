using System.Windows.Forms;

namespace Selnodor.Extension.ItiCollapsePanel
{
    /// <summary>
    /// One panel of the property bar (object list, properties, fixed items).
    /// </summary>
    public class ItiCollapsiblePanel : Panel
    {
    }

    /// <summary>
    /// The bar that stacks the collapsible panels.
    /// </summary>
    public class ItiCollapsiblePanelBar : Panel
    {
    }
}
