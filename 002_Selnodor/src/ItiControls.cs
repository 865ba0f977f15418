using System.Windows.Forms;

namespace Selnodor
{
    /// <summary>
    /// Button of the background and table tool strips.
    /// </summary>
    public class ItiToolStripButton : ToolStripButton
    {
    }

    /// <summary>
    /// The rulers beside the workspace.
    /// </summary>
    public class ItiPictureBox : PictureBox
    {
    }

    /// <summary>
    /// The spreadsheets of a tab (table data, printing, formulas). ItiApp.RescaleControlFont
    /// leaves their fonts alone.
    /// </summary>
    public class ItiFpSpread : FarPoint.Win.Spread.FpSpread
    {
    }

    /// <summary>
    /// Lays out the workspace with its scroll bars.
    /// </summary>
    public class ItiTableLayoutPanel : TableLayoutPanel
    {
    }
}
