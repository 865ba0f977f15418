using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Selnodor.PropSheet.ItiRecogRegion;
using Xunit;

namespace Selnodor.Tests
{
    /// <summary>
    /// The scanner and print-adjustment items of the main window's menus, with the scanner
    /// stand-ins (stubs/native/ItiProLinker.c, and TWAIN in PageSetupDlg.c: SELNODOR_SCANNER_IMAGE is
    /// the page on the glass).
    /// </summary>
    public class ScannerMenuTests
    {
        /// <summary>
        /// Answers every dialog the job shows: its questions with Yes, the print dialog and the
        /// messages with OK.
        /// </summary>
        private static Timer AnswerDialogs()
        {
            return Dialogs.WhenShown(f => f.Modal, dlg => dlg.DialogResult = dlg is ItiMessageDialog ? DialogResult.Yes : DialogResult.OK, false);
        }

        [Fact]
        public void FromScanner_MakesThePageOnTheGlassTheBackground()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                Size szBlank = frame.Document.BackgroundImage.Size;
                string strGlass = ItiApp.WorkPath + "glass.png";
                DocumentDataTests.WhitePage(300, 200).Save(strGlass, ImageFormat.Png);

                // no page on the glass: the scan is not done, the background stays
                MainWindowTests.Menu(frame, "menuBackgroundFromScanner_Click");
                Assert.Equal(szBlank, frame.Document.BackgroundImage.Size);

                Environment.SetEnvironmentVariable("SELNODOR_SCANNER_IMAGE", strGlass);
                try
                {
                    MainWindowTests.Menu(frame, "menuBackgroundFromScanner_Click");
                }
                finally
                {
                    Environment.SetEnvironmentVariable("SELNODOR_SCANNER_IMAGE", null);
                }
                Assert.Equal(new Size(300, 200), frame.Document.BackgroundImage.Size);
                Assert.Equal(new PointF(150, 100), frame.Document.m_ptViewOffset);
            }
        }

        [Fact]
        public void SelectScanner_RunsWithoutAScanner()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                MainWindowTests.Menu(frame, "menuFileSetTwain_Click");
                Assert.NotNull(frame.Document.BackgroundImage);
            }
        }

        [Fact]
        public void PrintAdjust_PrintsTheTestPage_AndStoresTheOffsetOfTheBoxScanned()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                PreviewPrintController printed = new PreviewPrintController();
                frame.printDocument.PrintController = printed;
                // on the glass: the test page scanned at 96 dpi (the resolution a .bmp is written
                // with here), printed 10 points to the right and 10 up
                string strGlass = ItiApp.WorkPath + "glass.bmp";
                Bitmap scan = DocumentDataTests.WhitePage(794, 1123);
                using (Graphics g = Graphics.FromImage(scan))
                using (Pen pen = new Pen(Color.Black, 1))
                {
                    g.PageUnit = GraphicsUnit.Point;
                    g.DrawRectangle(pen, 210, 190, 200, 300);
                }
                scan.Save(strGlass, ImageFormat.Bmp);

                // the pointer off the windows: under Mono its entering one is message 0x401 too
                // (WM_MOUSE_ENTER), which would end the scan before the scanner tells it
                Cursor.Position = Point.Empty;
                Environment.SetEnvironmentVariable("SELNODOR_SCANNER_IMAGE", strGlass);
                try
                {
                    using (AnswerDialogs())
                    {
                        MainWindowTests.Menu(frame, "menuFilePrintAdjust_Click");
                        // the scanner tells the window that the scan is done, through its messages
                        for (int i = 0; i < 500 && frame.strScanImageForAutoPrintAdjust != ""; i++)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                }
                finally
                {
                    Environment.SetEnvironmentVariable("SELNODOR_SCANNER_IMAGE", null);
                }

                // the box, in points, on the one page printed (a preview page is drawn at 96 dpi)
                Bitmap page = (Bitmap)Assert.Single(printed.GetPreviewPageInfo()).Image;
                Assert.Equal(ItiDocument.AdjustOffsetRect, DarkBounds(page, 72f / 96));
                Assert.InRange(ItiRegistry.AutoValue.PrintVertMove, -11.5, -9);
                Assert.InRange(ItiRegistry.AutoValue.PrintHorizMove, 9, 11.5);
                Assert.False(frame.Document.m_bNowAdjustOffsetPrint);
            }
        }

        /// <summary>
        /// The bounds of the dark pixels of bmp, scaled by fScale and rounded.
        /// </summary>
        private static Rectangle DarkBounds(Bitmap bmp, float fScale)
        {
            int nLeft = bmp.Width, nTop = bmp.Height, nRight = -1, nBottom = -1;
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        nLeft = Math.Min(nLeft, x);
                        nTop = Math.Min(nTop, y);
                        nRight = Math.Max(nRight, x);
                        nBottom = Math.Max(nBottom, y);
                    }
                }
            }
            return Rectangle.Round(new RectangleF(nLeft * fScale, nTop * fScale, (nRight - nLeft) * fScale, (nBottom - nTop) * fScale));
        }
    }
}
