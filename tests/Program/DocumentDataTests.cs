/*
 * Drives the document of a shown main window through jobs that start from its background image or
 * from data on disk, and checks what they leave on the page. Each test opens its own frame with
 * ObjectModelTests.ShowFrame and disposes it. It builds its input as a bitmap in memory or as
 * files under ItiApp.WorkPath, and works on the document directly rather than through menus. It
 * then inspects m_listObjects, the background or the linked table. A job that opens a modal dialog
 * is answered by Answer, which must be armed before the call because that call blocks until the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using Selnodor.Objects;
using Selnodor.PropSheet.ItiRecogRegion;
using Xunit;

namespace Selnodor.Tests
{
    /// <summary>
    /// The jobs of a page that rest on its background image and its data: recognising frames in
    /// the background, importing an old file, formula frames, keeping the background in a file.
    /// </summary>
    public class DocumentDataTests
    {
        /// <summary>
        /// Closes the next dialog of type T with the given answer once it is shown.
        /// </summary>
        internal static void Answer<T>(DialogResult result) where T : Form
        {
            // Setting DialogResult on a modal form closes it, so the blocked call that showed the
            // dialog returns with that result; the timer polls every 50 ms and stops after the
            // first match.
            Dialogs.WhenShown(f => f is T, dlg => dlg.DialogResult = result);
        }

        /// <summary>
        /// Paints the whole bitmap white at 96 dpi; a test that needs another resolution sets it
        /// afterwards.
        /// </summary>
        internal static Bitmap WhitePage(int nWidth, int nHeight)
        {
            Bitmap bmp = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
            bmp.SetResolution(96, 96);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
            }
            return bmp;
        }

        [Fact]
        public void RecogeRectangle_MakesTextFramesAtTheBoxesOfTheBackground()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                // an A4 page at 200 dpi: the blurred edge image rounds the inside corners of thick lines
                Bitmap back = WhitePage(1654, 2339);
                // 1654 x 2339 pixels at 200 dpi is about 8.27 x 11.7 inches, the size of A4.
                back.SetResolution(200, 200);
                using (Graphics g = Graphics.FromImage(back))
                using (Pen pen = new Pen(Color.Black, 6))
                {
                    // The 6-pixel pen is centred on each outline, so the first box's left line
                    // runs from about x 47 to 53, and its inside starts inside the 50 to 54 range
                    // checked below; the inner width, 1245 - 6 = 1239, lies in 1235 to 1245.
                    g.DrawRectangle(pen, 50, 60, 1245, 395);
                    g.DrawRectangle(pen, 300, 600, 150, 80);
                }
                frame.Document.BackgroundImage = back;

                // Armed before RecogeRectangle, because the offset dialog it shows is modal and
                // would otherwise hold the test.
                Answer<SetOffsetRecogRect>(DialogResult.OK);
                frame.Document.RecogeRectangle();

                List<ItiRect> frames = frame.Document.m_listObjects.OfType<ItiRect>().ToList();
                Assert.Equal(2, frames.Count);
                // the inside of each box
                Assert.InRange(frames[0].Region.X, 50, 54);
                Assert.InRange(frames[0].Region.Y, 60, 64);
                Assert.InRange(frames[0].Region.Width, 1235, 1245);
                Assert.InRange(frames[1].Region.X, 300, 304);
                Assert.InRange(frames[1].Region.Bottom, 676, 680);
                Assert.NotEqual(frames[0].Name, frames[1].Name);
            }
        }

        [Fact]
        public void OpenItipro3File_ImportsTheObjectsOfAnOldFile()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                string strBack = ItiApp.WorkPath + "back.png";
                WhitePage(400, 500).Save(strBack, ImageFormat.Png);
                string strPicture = ItiApp.WorkPath + "picture.png";
                WhitePage(10, 10).Save(strPicture, ImageFormat.Png);
                string strData = ItiApp.WorkPath + "data.csv";
                // Three CSV lines, which the RowCount check expects as three rows of the linked
                // sheet.
                File.WriteAllText(strData, "a,1\r\nb,2\r\nc,3\r\n");
                // the XML the converter gives for an old file, one record a line
                string[] lines =
                {
                    "<m_objects>",
                    "<m_pBkImage>", "<ImageFileName>" + strBack + "</ImageFileName>", "</m_pBkImage>",
                    "<m_pTable>", "<m_szTableDataLinkPath>" + strData + "</m_szTableDataLinkPath>", "</m_pTable>",
                    "<CDrawRect>", "<m_curPos>10,20,100,30</m_curPos>", "</CDrawRect>",
                    "<CKDrawRect>", "<m_curPos>50,60,40,40</m_curPos>", "<m_nShape>1</m_nShape>", "<m_fWidth>40</m_fWidth>", "<m_fHeight>40</m_fHeight>", "</CKDrawRect>",
                    "<CKDrawImg>", "<m_curPos>100,100,10,10</m_curPos>", "<ImageFileName>" + strPicture + "</ImageFileName>", "</CKDrawImg>",
                    "<CDrawBook>", "<m_curPos>20,200,300,90</m_curPos>", "</CDrawBook>",
                    "</m_objects>",
                };
                string strOld = ItiApp.WorkPath + "old.tp3";
                // Each record ends in \r\r\n, the last one too, and UTF8Encoding(true) writes a
                // byte order mark at the start, so the reader has to cope with both.
                File.WriteAllText(strOld, string.Join("\r\r\n", lines) + "\r\r\n", new UTF8Encoding(true));

                ItiDocument doc = frame.Document;
                // Emptied first, so the checks below see only the imported objects.
                doc.m_listObjects.Clear();
                Assert.True(doc.OpenItipro3File(strOld));

                Assert.Equal(new Size(400, 500), doc.BackgroundImage.Size);
                Assert.Equal(3, doc.m_itiTable.m_sheet.RowCount);
                // One object for each drawing record, in file order: CDrawRect as ItiRect,
                // CKDrawRect as ItiShape, CKDrawImg as ItiImage and CDrawBook as ItiTableLink; the
                // background and table records add no object.
                Assert.Equal(new[] { typeof(ItiRect), typeof(ItiShape), typeof(ItiImage), typeof(ItiTableLink) }, doc.m_listObjects.Select(o => o.GetType()));
                // m_curPos is read as left, top, width and height: 10,20,100,30 gives the
                // RectangleF of those four values.
                Assert.Equal(new RectangleF(10, 20, 100, 30), doc.m_listObjects[0].Region);
                Assert.Equal(ItiKindShape.rectangle, ((ItiShape)doc.m_listObjects[1]).m_shape);
                Assert.Equal(new RectangleF(20, 200, 300, 90), doc.m_listObjects[3].Region);
            }
        }

        [Fact]
        public void FormulaFrame_ShowsItsValueAndFollowsItsInputs()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                ItiDocument doc = frame.Document;
                ItiRect a = new ItiRect(doc) { Region = new RectangleF(10, 10, 80, 20), Text = "1200.5" };
                doc.m_listObjects.Add(a);
                ItiRect b = new ItiRect(doc) { Region = new RectangleF(10, 40, 80, 20), Text = "34" };
                doc.m_listObjects.Add(b);
                ItiRect sum = new ItiRect(doc) { Region = new RectangleF(10, 70, 80, 20), TextMode = ItiRectTextMode.Formula };
                doc.m_listObjects.Add(sum);
                // Set after all three frames are in the list; it refers to the other two by their
                // Name values.
                sum.FormulaText = a.Name + "+" + b.Name;

                // as the program refreshes the objects of a page it opens
                foreach (ItiDrawObject obj in doc.m_listObjects)
                {
                    // Every object is refreshed in list order, so a and b come before sum, which
                    // holds the formula.
                    obj.Refresh();
                }
                // 1234.5 in the frame's number format: no decimals, rounded
                Assert.Equal("1235", sum.Text);

                // Refreshing only a must carry the change on to sum: 5 + 34 = 39.
                a.Text = "5";
                a.Refresh();
                Assert.Equal("39", sum.Text);
            }
        }

        [Fact]
        public void Background_IsKeptThroughSaveAndOpen()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                Bitmap back = WhitePage(300, 200);
                back.SetResolution(200, 200);
                // The red pixel marks the content, so the check after reopening can tell the kept
                // image from a blank white one.
                back.SetPixel(10, 20, Color.Red);
                frame.Document.BackgroundImage = back;

                BinaryFormatter formatter = new BinaryFormatter();
                Iti6Document opened;
                using (MemoryStream stream = new MemoryStream())
                {
                    // A save and an open done in memory: serialize the window's document, rewind,
                    // deserialize.
                    formatter.Serialize(stream, frame._iti6document);
                    // Rewound so that Deserialize reads from the start of what was written.
                    stream.Position = 0;
                    opened = (Iti6Document)formatter.Deserialize(stream);
                }
                // the opened page goes into the window's page as the program opens a file
                frame._iti6document.OpenData(opened);

                Bitmap kept = frame.Document.BackgroundImage;
                Assert.Equal(new Size(300, 200), kept.Size);
                Assert.Equal(Color.Red.ToArgb(), kept.GetPixel(10, 20).ToArgb());
                // Mono writes a png without its resolution
                Assert.Equal(new SizeF(200, 200), new SizeF(kept.HorizontalResolution, kept.VerticalResolution));
                // The edge image used by recognition is present again after the open.
                Assert.NotNull(frame.Document.Background4EdgeDetect);
            }
        }
    }
}
