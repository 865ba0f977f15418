// Stand-in for Pabo MozBar (Pabo.MozBar), written from the calls Selnodor makes: the main window only declares a
// pane of tool items and its items, so the two types are all that is needed.
using System.Windows.Forms;

namespace Pabo.MozBar
{
    public class MozPane : FlowLayoutPanel
    {
    }

    public class MozItem : Button
    {
    }
}
