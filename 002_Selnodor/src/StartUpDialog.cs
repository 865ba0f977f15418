using System.Windows.Forms;

namespace Selnodor
{
    /// <summary>
    /// The dialog offered when the program starts.
    /// </summary>
    public class StartUpDialog : Form
    {
    }
}
