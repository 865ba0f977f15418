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
        public CHECK_TYPE m_checkType = CHECK_TYPE.CHECK;
        public bool m_bChecked = true;
        public Color m_colorPen = Color.Black;
        public float m_fPenWidth = 2;

        public ItiCheck(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public override void Refresh()
        {
            string strValue = GetFieldValue();
            if (strValue == null)
                return;
            strValue = strValue.Trim();
            double dValue;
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
                using (Pen pen = new Pen(m_colorPen, m_fPenWidth))
                using (Brush brush = new SolidBrush(m_colorPen))
                {
                    switch (m_checkType)
                    {
                        case CHECK_TYPE.CHECK:
                            graphics.DrawLines(pen, new PointF[] { new PointF(rt.Left, rt.Top + rt.Height * 2 / 3), new PointF(rt.Left + rt.Width / 3, rt.Bottom), new PointF(rt.Right, rt.Top) });
                            break;
                        case CHECK_TYPE.CROSS:
                            graphics.DrawLine(pen, rt.Left, rt.Top, rt.Right, rt.Bottom);
                            graphics.DrawLine(pen, rt.Right, rt.Top, rt.Left, rt.Bottom);
                            break;
                        case CHECK_TYPE.CIRCLE:
                            graphics.DrawEllipse(pen, rt);
                            break;
                        case CHECK_TYPE.RECTANGLE:
                            graphics.DrawRectangle(pen, rt.X, rt.Y, rt.Width, rt.Height);
                            break;
                        case CHECK_TYPE.CIRCLE_FILL:
                            graphics.FillEllipse(brush, rt);
                            break;
                        case CHECK_TYPE.RECTANGLE_FILL:
                            graphics.FillRectangle(brush, rt);
                            break;
                    }
                }
            }
            graphics.EndContainer(container);
        }
    }
}
