using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Selnodor.Objects
{
    /// <summary>
    /// Area of the background that automatic table recognition searches
    /// (ItiDocument.RecogeRectangle). It is shown on screen only and not kept in saved files.
    /// </summary>
    [Serializable()]
    internal class ItiRecogRegion : ItiDrawObject
    {
        public ItiRecogRegion(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public override bool CanRotate { get { return false; } }

        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (!bprint)
                DrawFrame(graphics, _Position, Color.Red, DashStyle.DashDot);
        }
    }
}
