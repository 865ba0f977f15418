using System;
using System.Drawing;

namespace Selnodor.Extension.ItiBlob.Imaging.Filters
{
    /// <summary>
    /// Smooths an 8 bpp grayscale image with a Gaussian kernel of the given sigma that reaches
    /// radius pixels to each side (a kernel of 2 * radius + 1 pixels). Pixels beyond the border
    /// repeat the border pixel.
    /// </summary>
    public class GaussianBlur
    {
        private readonly double[] m_dKernel;

        public GaussianBlur(double dSigma, int nRadius)
        {
            m_dKernel = new double[2 * nRadius + 1];
            double dSum = 0;
            for (int i = -nRadius; i <= nRadius; i++)
            {
                m_dKernel[i + nRadius] = Math.Exp(-(i * i) / (2 * dSigma * dSigma));
                dSum += m_dKernel[i + nRadius];
            }
            for (int i = 0; i < m_dKernel.Length; i++)
            {
                m_dKernel[i] /= dSum;
            }
        }

        public void ApplyInPlace(Bitmap bmp)
        {
            byte[] pixels = PixelBuffer.ReadGray(bmp);
            double[] values = new double[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                values[i] = pixels[i];
            }
            // The kernel is separable: one pass along the rows, then one along the columns.
            values = Convolve(Convolve(values, bmp.Width, bmp.Height, true), bmp.Width, bmp.Height, false);
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = (byte)Math.Min(255, (int)(values[i] + 0.5));
            }
            PixelBuffer.WriteGray(bmp, pixels);
        }

        private double[] Convolve(double[] source, int nWidth, int nHeight, bool bAlongRows)
        {
            double[] result = new double[source.Length];
            int nRadius = m_dKernel.Length / 2;
            for (int y = 0; y < nHeight; y++)
            {
                for (int x = 0; x < nWidth; x++)
                {
                    double dValue = 0;
                    for (int k = -nRadius; k <= nRadius; k++)
                    {
                        int xx = bAlongRows ? Math.Min(nWidth - 1, Math.Max(0, x + k)) : x;
                        int yy = bAlongRows ? y : Math.Min(nHeight - 1, Math.Max(0, y + k));
                        dValue += m_dKernel[k + nRadius] * source[yy * nWidth + xx];
                    }
                    result[y * nWidth + x] = dValue;
                }
            }
            return result;
        }
    }
}
