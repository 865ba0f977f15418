using System.Windows.Forms;

namespace Selnodor.PropSheet.Commons
{
    /// <summary>
    /// The window that holds the property panel of the selected object.
    /// </summary>
    public class ItiPrpDlgFrame : Form
    {
    }

    /// <summary>
    /// The list of the document's objects.
    /// </summary>
    public class ItiObjectList : Form
    {
    }

    /// <summary>
    /// The fixed-items panel; also the property panel of objects that have no own one.
    /// </summary>
    public class ItiFixSubTab : Form
    {
    }

    /// <summary>
    /// Shows the text objects of the document.
    /// </summary>
    public class DlgViewRectObject : Form
    {
    }
}
