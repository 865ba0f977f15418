/*
 * Checks ImageCodec.Decode and the rectangle recognition of ItiDocument on bitmaps built in the
 * test. The decode test writes png and bmp files to the temp folder and reads them back, including
 * bmp headers patched to a set resolution. The recognition test runs on a document made without
 * its constructor, with only the fields the recognition reads filled in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization;
using Selnodor.Extension;
using Selnodor.Objects;
using Xunit;

namespace Selnodor.Tests
{
    public class ImageTests
    {
        [Fact]
        public void Decode_ReadsPngAndBmpFiles_WithTheirResolution()
        {
            using (Bitmap bmp = new Bitmap(4, 3))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                }
                bmp.SetPixel(1, 2, Color.Red);
                foreach (string strExtension in new[] { ".png", ".bmp" })
                {
                    string strFile = Path.Combine(Path.GetTempPath(), "ImageTests" + strExtension);
                    bmp.Save(strFile, strExtension == ".png" ? ImageFormat.Png : ImageFormat.Bmp);
                    using (Bitmap decoded = ImageCodec.Decode(strFile))
                    {
                        // Deleted right after Decode and before the pixel checks, so those checks
                        // rest on what Decode has already read.
                        File.Delete(strFile);
                        Assert.Equal(bmp.Size, decoded.Size);
                        Assert.Equal(Color.Red.ToArgb(), decoded.GetPixel(1, 2).ToArgb());
                        Assert.Equal(Color.White.ToArgb(), decoded.GetPixel(0, 0).ToArgb());
                    }
                }

                // a bmp keeps the resolution its header holds (pixels per metre: 7874 is 200 dpi),
                // and one that holds none is taken as 96 dpi
                string strBmp = Path.Combine(Path.GetTempPath(), "ImageTests.bmp");
                bmp.Save(strBmp, ImageFormat.Bmp);
                byte[] data = File.ReadAllBytes(strBmp);
                foreach (int nPixelsPerMetre in new[] { 7874, 0 })
                {
                    // Offsets 38 and 42 hold the horizontal and vertical pixels-per-metre fields:
                    // the 14-byte file header plus 24 bytes into the 40-byte info header, then 4
                    // more. 7874 x 0.0254 is about 200 dpi. BitConverter writes in the machine's
                    // byte order, which matches the little-endian header on little-endian
                    // machines.
                    Array.Copy(BitConverter.GetBytes(nPixelsPerMetre), 0, data, 38, 4);
                    Array.Copy(BitConverter.GetBytes(nPixelsPerMetre), 0, data, 42, 4);
                    File.WriteAllBytes(strBmp, data);
                    using (Bitmap decoded = ImageCodec.Decode(strBmp))
                    {
                        // Precision 0 compares whole dpi, so 7874 per metre, about 199.9996 dpi,
                        // passes as 200.
                        Assert.Equal(nPixelsPerMetre == 0 ? 96 : 200, decoded.HorizontalResolution, 0);
                        Assert.Equal(nPixelsPerMetre == 0 ? 96 : 200, decoded.VerticalResolution, 0);
                    }
                }
                File.Delete(strBmp);
            }
        }

        [Fact]
        public void RecogRectCount_FindsTheDrawnRectangles()
        {
            // Only the fields the recognition reads; the constructor would start the native page setup.
            ItiDocument doc = (ItiDocument)FormatterServices.GetUninitializedObject(typeof(ItiDocument));
            // Keeps any finalizer of ItiDocument off this half-built object.
            GC.SuppressFinalize(doc);
            // PaperSize takes hundredths of an inch: 827 x 1169 is about 8.27 x 11.69 inches.
            doc.m_PaperSize = new PaperSize("A4", 827, 1169);
            doc.m_bPrintPortrait = true;
            doc.m_listObjects = new List<ItiDrawObject>();

            Bitmap back = new Bitmap(400, 300, PixelFormat.Format24bppRgb);
            back.SetResolution(72, 72);
            using (Graphics g = Graphics.FromImage(back))
            {
                g.Clear(Color.White);
                Pen pen = new Pen(Color.Black, 2);
                g.DrawRectangle(pen, 20, 20, 200, 100);     // a table of 2 x 2 cells
                g.DrawLine(pen, 120, 20, 120, 120);
                g.DrawLine(pen, 20, 70, 220, 70);
                g.DrawRectangle(pen, 250, 150, 100, 100);   // a box
                g.DrawEllipse(pen, 260, 30, 100, 80);       // no rectangle
            }
            doc.BackgroundImage = back;

            // Five matches the four table cells plus the lone box, as the drawing comments list
            // them; the ellipse adds none.
            Assert.Equal(5, doc.RecogRectCount());
            // The edge image the recognition dialog works on is black on the lines, white elsewhere.
            Assert.Equal(Color.Black.ToArgb(), doc.Background4EdgeDetect.GetPixel(120, 45).ToArgb());
            Assert.Equal(Color.White.ToArgb(), doc.Background4EdgeDetect.GetPixel(70, 45).ToArgb());
        }
    }
}
