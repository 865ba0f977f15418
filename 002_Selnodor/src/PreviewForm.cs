using System.Windows.Forms;

namespace Selnodor
{
    /// <summary>
    /// The preview window of the main frame.
    /// </summary>
    public class PreviewForm : Form
    {
    }
}
