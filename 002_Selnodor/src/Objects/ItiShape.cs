using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Selnodor.Objects
{
    /// <summary>
    /// Figure of a form page (line, rectangle, ellipse, star ...). Paths, pens and brushes are
    /// the stamp figure's (ItiHankoShape), so both draw alike.
    /// </summary>
    [Serializable()]
    internal class ItiShape : ItiDrawObject
    {
        public int m_nNumberOfBorn = 5;
        public int m_nRoundedSize = 20;
        public Color m_colorPen = Color.FromArgb(77, 115, 153);
        public Color m_colorBrush = Color.FromArgb(79, 129, 189);
        public float m_fPenWidth = 7;
        public ItiKindShape m_shape;
        public float m_fSizeBeginPt = 1f;
        public float m_fSizeEndPt = 1f;
        public float m_fDash1 = 1f;
        public float m_fDash2 = 1f;
        public int m_nLineStyleBegin = 0;
        public int m_nLineStyleEnd = 0;
        public bool m_bDashLine = false;
        public bool m_bFilled = false;
        public bool m_bEdged = true;
        public int m_nFillPattern = 0;

        public ItiShape(ItiDocument itiDoc)
            : base(itiDoc)
        {
            m_shape = ItiKindShape.none;
        }

        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (this.SetCopying || m_shape == ItiKindShape.none)
                return;

            // While the figure is dragged it is drawn at alpha 200, otherwise opaque.
            int nAlpha = (!rtOldPos.Location.IsEmpty || !rtOldPos.Size.IsEmpty) && this.SetSelection ? 200 : 255;
            Color colorPen = Color.FromArgb(nAlpha, m_colorPen.R, m_colorPen.G, m_colorPen.B);
            Color colorBrush = Color.FromArgb(nAlpha, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
            float fZoom = m_pDocument != null && m_pDocument.m_fZoom > 0 ? m_pDocument.m_fZoom : 1f;

            GraphicsContainer container = BeginRotated(graphics);
            graphics.TranslateTransform(_ptfcenter.X, _ptfcenter.Y);
            using (GraphicsPath drawPath = ItiHankoShape.GetItiShapeGraphicsPath(m_shape, _szfsize, m_nRoundedSize, m_nNumberOfBorn))
            {
                // Check marks and lines are open paths and are never filled.
                if (m_bFilled && m_shape != ItiKindShape.check1 && m_shape != ItiKindShape.check2 && m_shape != ItiKindShape.line)
                {
                    Brush brush = ItiHankoShape.CreateItiShapeBrush(m_bFilled, m_nFillPattern, colorBrush);
                    graphics.FillPath(brush, drawPath);
                }

                Pen drawPen = ItiHankoShape.CreateItiShapePen(m_shape, colorPen, m_fPenWidth, m_fPenWidth, m_nLineStyleBegin, m_fSizeBeginPt, m_nLineStyleEnd, m_fSizeEndPt, m_bDashLine, m_fDash1, m_fDash2, fZoom);
                if (m_bEdged && drawPen != null)
                {
                    // check2 and check3 are mirror halves, so together they cross as an X.
                    if (m_shape == ItiKindShape.check2)
                    {
                        using (GraphicsPath drawPath1 = ItiHankoShape.GetItiShapeGraphicsPath(ItiKindShape.check3, _szfsize, m_nRoundedSize, m_nNumberOfBorn))
                            graphics.DrawPath(drawPen, drawPath1);
                    }
                    graphics.DrawPath(drawPen, drawPath);
                }
                if (drawPen != null)
                    drawPen.Dispose();
            }
            graphics.EndContainer(container);
        }

        /// <summary>
        /// A line being drawn gets the view's signed box, from where the button went down to the
        /// mouse, and becomes a turned line between those points; its box stays the one given.
        /// </summary>
        public override RectangleF Region
        {
            set
            {
                if (m_shape != ItiKindShape.line || !m_bIsCreating)
                {
                    base.Region = value;
                    return;
                }
                SetLineFromSignedBox(value);
                _fcurl = Convert.ToSingle((Math.Atan2(value.Height, value.Width) * 180 / Math.PI + 360) % 360);
                _Position = RectangleF.FromLTRB(Math.Min(value.Left, value.Right), Math.Min(value.Top, value.Bottom), Math.Max(value.Left, value.Right), Math.Max(value.Top, value.Bottom));
            }
            get { return base.Region; }
        }

        /// <summary>
        /// Reads a figure of an old file (CKDrawRect) with the stamp figure's reader.
        /// </summary>
        public override bool ParsingItiXML(string strItiRect)
        {
            ItiHankoShape source = new ItiHankoShape(null);
            if (!source.ParsingItiXML(strItiRect))
                return false;

            _Position = source.Region;
            _ptfcenter = source.Center;
            _szfsize = source.Size;
            _fcurl = source.Curl;
            m_shape = source.m_shape;
            m_nNumberOfBorn = source.m_nNumberOfBorn;
            m_nRoundedSize = source.m_nRoundedSize;
            m_colorPen = source.m_colorPen;
            m_colorBrush = source.m_colorBrush;
            m_fPenWidth = source.m_fPenWidth;
            m_fSizeBeginPt = source.m_fSizeBeginPt;
            m_fSizeEndPt = source.m_fSizeEndPt;
            m_fDash1 = source.m_fDash1;
            m_fDash2 = source.m_fDash2;
            m_nLineStyleBegin = source.m_nLineStyleBegin;
            m_nLineStyleEnd = source.m_nLineStyleEnd;
            m_bDashLine = source.m_bDashLine;
            m_bFilled = source.m_bFilled;
            m_bEdged = source.m_bEdged;
            m_nFillPattern = source.m_nFillPattern;
            if (m_shape == ItiKindShape.line)
            {
                // The stamp line keeps its direction in a signed box; here it is a turned line.
                SetLineFromSignedBox(_Position);
                ResetRegion();
            }
            return true;
        }

        /// <summary>
        /// The length and the middle of a line given as a signed box, from its start to its end;
        /// a line is one unit wide.
        /// </summary>
        private void SetLineFromSignedBox(RectangleF rtSigned)
        {
            _szfsize = new SizeF(Convert.ToSingle(Math.Sqrt(rtSigned.Width * rtSigned.Width + rtSigned.Height * rtSigned.Height)), 1);
            _ptfcenter = new PointF(rtSigned.Left + rtSigned.Width / 2, rtSigned.Top + rtSigned.Height / 2);
        }
    }
}
