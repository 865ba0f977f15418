using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using QRCoder;

namespace Selnodor.Objects
{
    /// <summary>
    /// QR code of a form page, encoding m_strText or, bound to a table field (TableFieldIndex),
    /// the value of its cell of row TableRowIndex. The symbol is made by QRCoder and drawn as
    /// squares, so it stays sharp at every zoom and on paper.
    /// </summary>
    [Serializable()]
    internal class ItiQRCode : ItiDrawObject
    {
        public string m_strText = "";

        public ItiQRCode(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public override void Refresh()
        {
            string strValue = GetFieldValue();
            if (strValue != null)
                m_strText = strValue;
        }

        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (this.SetCopying)
                return;

            GraphicsContainer container = BeginRotated(graphics);
            RectangleF rt = FrameRect;
            if (!string.IsNullOrEmpty(m_strText))
            {
                using (QRCodeGenerator generator = new QRCodeGenerator())
                using (QRCodeData data = generator.CreateQrCode(m_strText, QRCodeGenerator.ECCLevel.M))
                {
                    // A square symbol centred in the frame; the matrix includes the quiet zone.
                    int nModules = data.ModuleMatrix.Count;
                    float fModule = Math.Min(rt.Width, rt.Height) / nModules;
                    PointF ptOrigin = new PointF(rt.Left + (rt.Width - fModule * nModules) / 2, rt.Top + (rt.Height - fModule * nModules) / 2);
                    for (int y = 0; y < nModules; y++)
                    {
                        BitArray row = data.ModuleMatrix[y];
                        for (int x = 0; x < nModules; x++)
                        {
                            if (row[x])
                                graphics.FillRectangle(Brushes.Black, ptOrigin.X + x * fModule, ptOrigin.Y + y * fModule, fModule, fModule);
                        }
                    }
                }
            }
            if (!bprint)
                DrawFrame(graphics, rt, FrameColor, DashStyle.Solid);
            graphics.EndContainer(container);
        }
    }
}
