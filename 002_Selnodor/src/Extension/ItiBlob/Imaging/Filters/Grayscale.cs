using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Selnodor.Extension.ItiBlob.Imaging.Filters
{
    /// <summary>
    /// Turns a colour image into an 8 bpp grayscale one, each gray level a weighted sum of the
    /// red, green and blue values.
    /// </summary>
    public class Grayscale
    {
        /// <summary>
        /// Ready-made weightings.
        /// </summary>
        public static class CommonAlgorithms
        {
            /// <summary>
            /// The R-Y weighting: 0.5 red, 0.419 green, 0.081 blue.
            /// </summary>
            public static readonly Grayscale RMY = new Grayscale(0.5, 0.419, 0.081);
        }

        private readonly double m_dRed;
        private readonly double m_dGreen;
        private readonly double m_dBlue;

        private Grayscale(double dRed, double dGreen, double dBlue)
        {
            m_dRed = dRed;
            m_dGreen = dGreen;
            m_dBlue = dBlue;
        }

        /// <summary>
        /// Returns a new 8 bpp grayscale bitmap of the same size and resolution as the source.
        /// </summary>
        public Bitmap Apply(Bitmap bmpSource)
        {
            byte[] bgr = PixelBuffer.ReadBgr(bmpSource);
            byte[] gray = new byte[bmpSource.Width * bmpSource.Height];
            for (int i = 0, j = 0; i < gray.Length; i++, j += 3)
            {
                double dValue = m_dBlue * bgr[j] + m_dGreen * bgr[j + 1] + m_dRed * bgr[j + 2];
                gray[i] = (byte)Math.Min(255, (int)(dValue + 0.5));
            }
            Bitmap bmpGray = new Bitmap(bmpSource.Width, bmpSource.Height, PixelFormat.Format8bppIndexed);
            // Mono reports 0 dpi for a bitmap made in memory, which SetResolution refuses.
            if (bmpSource.HorizontalResolution > 0 && bmpSource.VerticalResolution > 0)
            {
                bmpGray.SetResolution(bmpSource.HorizontalResolution, bmpSource.VerticalResolution);
            }
            PixelBuffer.WriteGray(bmpGray, gray);
            return bmpGray;
        }
    }
}
