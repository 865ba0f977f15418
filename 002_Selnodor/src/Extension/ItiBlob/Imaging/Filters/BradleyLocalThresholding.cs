using System;
using System.Drawing;

namespace Selnodor.Extension.ItiBlob.Imaging.Filters
{
    /// <summary>
    /// Adaptive thresholding after Bradley and Roth: a pixel of an 8 bpp grayscale image turns
    /// black when it is more than 15% darker than the mean of the window around it, and white
    /// otherwise. Window sums come from an integral image.
    /// </summary>
    public class BradleyLocalThresholding
    {
        private const int WindowSize = 41;
        private const double BrightnessDifferenceLimit = 0.15;

        public void ApplyInPlace(Bitmap bmp)
        {
            byte[] pixels = PixelBuffer.ReadGray(bmp);
            int nWidth = bmp.Width;
            int nHeight = bmp.Height;
            // integral[(y + 1) * (nWidth + 1) + (x + 1)] is the sum of all pixels above and left of (x, y), inclusive.
            long[] integral = new long[(nWidth + 1) * (nHeight + 1)];
            for (int y = 0; y < nHeight; y++)
            {
                long lRowSum = 0;
                for (int x = 0; x < nWidth; x++)
                {
                    lRowSum += pixels[y * nWidth + x];
                    integral[(y + 1) * (nWidth + 1) + x + 1] = integral[y * (nWidth + 1) + x + 1] + lRowSum;
                }
            }
            int nHalf = WindowSize / 2;
            for (int y = 0; y < nHeight; y++)
            {
                int y1 = Math.Max(0, y - nHalf);
                int y2 = Math.Min(nHeight - 1, y + nHalf);
                for (int x = 0; x < nWidth; x++)
                {
                    int x1 = Math.Max(0, x - nHalf);
                    int x2 = Math.Min(nWidth - 1, x + nHalf);
                    long lCount = (long)(x2 - x1 + 1) * (y2 - y1 + 1);
                    long lSum = integral[(y2 + 1) * (nWidth + 1) + x2 + 1] - integral[y1 * (nWidth + 1) + x2 + 1]
                        - integral[(y2 + 1) * (nWidth + 1) + x1] + integral[y1 * (nWidth + 1) + x1];
                    int i = y * nWidth + x;
                    pixels[i] = (pixels[i] * lCount < lSum * (1.0 - BrightnessDifferenceLimit)) ? (byte)0 : (byte)255;
                }
            }
            PixelBuffer.WriteGray(bmp, pixels);
        }
    }
}
