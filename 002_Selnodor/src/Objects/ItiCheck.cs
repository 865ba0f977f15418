/*
 * Shows a check mark on a form page, set from a table cell: Refresh reads the bound cell through
 * GetFieldValue and stores the result in m_bChecked, and Draw paints from that flag under the
 * object's rotation, with the frame on screen only.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Selnodor.Objects
{
    /// <summary>
    /// Check mark of a form page. Bound to a table field (TableFieldIndex), it is checked when the
    /// cell of row TableRowIndex holds a true value ("1", "true", "○" ...).
    /// </summary>
    [Serializable()]
    internal class ItiCheck : ItiDrawObject
    {
        public bool m_bChecked = true;

        public ItiCheck(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public override void Refresh()
        {
            string strValue = GetFieldValue();
            // Null means the object is unbound or the page has no table; the mark then keeps its
            // last state, checked at first.
            if (strValue == null)
                return;
            strValue = strValue.Trim();
            double dValue;
            // Example: " 1 " trims to "1" and parses to 1, so checked; "0", "" or "false" leave it
            // unchecked.
            m_bChecked = strValue.Equals("true", StringComparison.OrdinalIgnoreCase) || strValue == "○" || strValue == "〇" || strValue == "レ" || strValue == "✓"
                || (double.TryParse(strValue, out dValue) && dValue != 0);
        }

        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (this.SetCopying)
                return;

            GraphicsContainer container = BeginRotated(graphics);
            RectangleF rt = FrameRect;
            if (!bprint)
                DrawFrame(graphics, rt, FrameColor, DashStyle.Solid);
            if (m_bChecked)
            {
                // Tick runs from two thirds down the left edge to a third along the bottom, then
                // up to the top-right corner.
                using (Pen pen = new Pen(Color.Black, 2))
                    graphics.DrawLines(pen, new PointF[] { new PointF(rt.Left, rt.Top + rt.Height * 2 / 3), new PointF(rt.Left + rt.Width / 3, rt.Bottom), new PointF(rt.Right, rt.Top) });
            }
            graphics.EndContainer(container);
        }
    }
}
