using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Selnodor.Extension.ItiBlob.Imaging
{
    /// <summary>
    /// Copies the pixels of a bitmap into packed byte arrays and back: three bytes a pixel
    /// (blue, green, red) for colour, one byte a pixel for the 8 bpp grayscale images the
    /// filters work on.
    /// </summary>
    internal static class PixelBuffer
    {
        /// <summary>
        /// Returns width * height * 3 bytes in blue, green, red order. A bitmap of another format
        /// is first drawn into a 24 bpp one.
        /// </summary>
        public static byte[] ReadBgr(Bitmap bmp)
        {
            if (bmp.PixelFormat != PixelFormat.Format24bppRgb)
            {
                using (Bitmap bmpRGB = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb))
                {
                    using (Graphics g = Graphics.FromImage(bmpRGB))
                    {
                        g.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                    }
                    return Copy(bmpRGB, 3, null);
                }
            }
            return Copy(bmp, 3, null);
        }

        /// <summary>
        /// Returns one gray level a pixel of an 8 bpp indexed bitmap, read through its palette.
        /// </summary>
        public static byte[] ReadGray(Bitmap bmp)
        {
            byte[] pixels = Copy(bmp, 1, null);
            Color[] entries = bmp.Palette.Entries;
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = entries[pixels[i]].R;
            }
            return pixels;
        }

        /// <summary>
        /// Writes one gray level a pixel into an 8 bpp indexed bitmap and gives it a gray palette.
        /// </summary>
        public static void WriteGray(Bitmap bmp, byte[] pixels)
        {
            ColorPalette palette = bmp.Palette;
            for (int i = 0; i < 256; i++)
            {
                palette.Entries[i] = Color.FromArgb(i, i, i);
            }
            bmp.Palette = palette;
            Copy(bmp, 1, pixels);
        }

        /// <summary>
        /// Reads the rows of the bitmap into a packed array, or writes them from one when
        /// pixels is given.
        /// </summary>
        private static byte[] Copy(Bitmap bmp, int nBytesPerPixel, byte[] pixels)
        {
            int nRow = bmp.Width * nBytesPerPixel;
            bool bWrite = pixels != null;
            if (!bWrite)
            {
                pixels = new byte[nRow * bmp.Height];
            }
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), bWrite ? ImageLockMode.WriteOnly : ImageLockMode.ReadOnly, bmp.PixelFormat);
            try
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    IntPtr line = new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride);
                    if (bWrite)
                    {
                        Marshal.Copy(pixels, y * nRow, line, nRow);
                    }
                    else
                    {
                        Marshal.Copy(line, pixels, y * nRow, nRow);
                    }
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
            return pixels;
        }
    }
}
