// Stand-in for Pabo MozBar (Pabo.MozBar), written from the calls Selnodor makes: a pane of tool items stacked from
// the top, and the item, a flat button with image and text.
using System.Windows.Forms;

namespace Pabo.MozBar
{
    public class MozPane : FlowLayoutPanel
    {
        public MozPane()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }
    }

    public class MozItem : Button
    {
        public MozItem()
        {
            FlatStyle = FlatStyle.Flat;
            TextImageRelation = TextImageRelation.ImageAboveText;
        }
    }
}
