// Stand-in for RibbonStyle, written from the calls Selnodor makes: a ribbon group panel (base colour, lighter colour
// while the mouse is over it, border lines, caption along the bottom) and the ribbon button and check box.
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
    /// <summary>
    /// Hover lives in one flag: entering sets it, and leaving keeps it while the cursor is still
    /// inside, as WinForms raises MouseLeave when the pointer moves onto a child control. Each
    /// change repaints: fill at Opacity alpha, top and bottom borders always, side lines inset by
    /// their padding.
    /// </summary>
    public class RibbonPanel : Panel
    {
        private bool m_bMouseOver;

        public RibbonPanel()
        {
            DoubleBuffered = true;
            BaseColor = Color.White;
            BaseColorOn = Color.White;
            Opacity = 255;
            Caption = "";
        }

        public Color BaseColor { get; set; }
        public Color BaseColorOn { get; set; }
        public Color BorderLeftRight { get; set; }
        public Color BorderTopBottom { get; set; }
        public string Caption { get; set; }
        public bool LeftLine { get; set; }
        public bool RightLine { get; set; }
        /// <summary>Alpha (0-255) of the base colour.</summary>
        public int Opacity { get; set; }
        /// <summary>Speed of the fade between the two colours; the colour here changes at once.</summary>
        public byte Speed { get; set; }
        public int SpliterPaddingLeft { get; set; }
        public int SpliterPaddingRight { get; set; }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            m_bMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            m_bMouseOver = ClientRectangle.Contains(PointToClient(Cursor.Position));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Color color = m_bMouseOver ? BaseColorOn : BaseColor;
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(Opacity, color)))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            using (Pen pen = new Pen(BorderTopBottom))
            {
                e.Graphics.DrawLine(pen, 0, 0, Width - 1, 0);
                e.Graphics.DrawLine(pen, 0, Height - 1, Width - 1, Height - 1);
            }
            using (Pen pen = new Pen(BorderLeftRight))
            {
                if (LeftLine)
                {
                    e.Graphics.DrawLine(pen, SpliterPaddingLeft, 3, SpliterPaddingLeft, Height - 4);
                }
                if (RightLine)
                {
                    e.Graphics.DrawLine(pen, Width - 1 - SpliterPaddingRight, 3, Width - 1 - SpliterPaddingRight, Height - 4);
                }
            }
            if (!string.IsNullOrEmpty(Caption))
            {
                Rectangle rc = new Rectangle(0, Height - Font.Height - 2, Width, Font.Height);
                TextRenderer.DrawText(e.Graphics, Caption, Font, rc, ForeColor, TextFormatFlags.HorizontalCenter);
            }
        }
    }

    public class RibbonMenuButton : Button
    {
    }

    public class RibbonMenuCheckBox : CheckBox
    {
    }
}
