using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Selnodor.Objects
{
    /// <summary>
    /// Area drawn on the page from which several texts are made at once (the view's
    /// RectSetDlgFunction). It is shown on screen only.
    /// </summary>
    [Serializable()]
    internal class ItiRectSet : ItiDrawObject
    {
        public ItiRectSet(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public override bool CanRotate { get { return false; } }

        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (!bprint)
                DrawFrame(graphics, _Position, Color.Blue, DashStyle.Dash);
        }
    }
}
