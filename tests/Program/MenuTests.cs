/*
 * Runs the menu jobs of the main window by calling its private handlers or pressing its menu
 * items, then checks the document and view they leave. Mouse work goes through
 * MainWindowTests.Mouse as a press, one move and a release. The Mono file dialog is answered by a
 * Dialogs timer that types in the file name and presses Open; it is armed before the handler that
 * shows the dialog. Most regions made by a drag are compared after Rounded takes them to tens.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Selnodor.Objects;
using Selnodor.PropSheet.ItiRecogRegion;
using Xunit;

namespace Selnodor.Tests
{
    /// <summary>
    /// The jobs of the File, Object, View and Background menus, through their handlers.
    /// </summary>
    public class MenuTests
    {
        private static void Drag(MainFrame frame, PointF ptFrom, PointF ptTo)
        {
            // Press, a single move to the end point and release there, each through the
            // workspace's private mouse handlers.
            MainWindowTests.Mouse(frame, "Workspace_MouseDown", ptFrom);
            MainWindowTests.Mouse(frame, "Workspace_MouseMove", ptTo);
            MainWindowTests.Mouse(frame, "Workspace_MouseUp", ptTo);
        }

        private static ToolStripMenuItem Item(MainFrame frame, string strField)
        {
            // Menu items are private fields looked up by name; a wrong name makes GetField return
            // null and GetValue throw.
            return (ToolStripMenuItem)typeof(MainFrame).GetField(strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frame);
        }

        /// <summary>
        /// Fills the file name of the next file dialog with strFileName and presses its Open
        /// button, as a user does (Mono's dialog: a "File name" combo box and an "Open" button).
        /// </summary>
        private static void AnswerFileDialog(string strFileName)
        {
            Dialogs.WhenShown(Dialogs.IsCommonDialog, dlg =>
            {
                // The editable drop-down combo box is taken as the file name box, and the first
                // button whose text contains Open is pressed; First throws if either is missing.
                dlg.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = strFileName;
                dlg.Controls.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
            });
        }

        [Fact]
        public void FileOpen_ReadsAnOldFormatFileIntoOnePage()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                string strBack = ItiApp.WorkPath + "back.png";
                new Bitmap(300, 400).Save(strBack, ImageFormat.Png);
                // the XML the converter stand-in hands on, one record a line
                string[] lines = { "<m_objects>", "<m_pBkImage>", "<ImageFileName>" + strBack + "</ImageFileName>", "</m_pBkImage>",
                    "<CDrawRect>", "<m_curPos>10,20,100,30</m_curPos>", "</CDrawRect>", "</m_objects>" };
                string strOld = ItiApp.WorkPath + "old.tp3";
                // Each record ends in \r\r\n and the file starts with a UTF-8 byte order mark, as
                // the importer reads them.
                File.WriteAllText(strOld, string.Join("\r\r\n", lines) + "\r\r\n", new UTF8Encoding(true));

                // as after a click on the page
                frame.Workspace.Focus();
                // Armed before the handler, whose open dialog blocks until the timer presses Open.
                AnswerFileDialog(strOld);
                MainWindowTests.Menu(frame, "menuFileOpen_Click");

                // The old file opens into a single tab, and the window's file name becomes its
                // path.
                Assert.Equal(1, frame.tabControl.TabPages.Count);
                Assert.Equal(strOld, frame._iti6document.m_strFileName);
                Assert.Equal(new Size(300, 400), frame.Document.BackgroundImage.Size);
                Assert.Same(frame.Document, frame.View.Document);
                Assert.Equal(new RectangleF(10, 20, 100, 30), Assert.IsType<ItiRect>(Assert.Single(frame.Document.m_listObjects)).Region);
            }
        }

        [Fact]
        public void UnreadableFileOnTheCommandLine_GivesAMessage_AndTheWindowStays()
        {
            ObjectModelTests.NewWorkPath();
            string strBad = ItiApp.WorkPath + "bad.tp3";
            File.WriteAllText(strBad, "not a form");
            string strMessage = null;
            // Armed before the frame is built, since the message comes while the frame starts with
            // the file named by ItiApp.FileName; the first box it closes hands its text to
            // strMessage.
            Timer timer = Dialogs.CloseMessages(strText => strMessage = strText);
            ItiApp.FileName = strBad;
            try
            {
                using (MainFrame frame = new MainFrame())
                {
                    frame.Show();
                    Application.DoEvents();
                    // The message is the FileNoFile resource formatted with the file's path.
                    Assert.Equal(string.Format(Properties.Resources.FileNoFile, strBad), strMessage);
                    Assert.True(frame.Visible);
                    // The window stays open after the failed open, with a background on its page.
                    Assert.NotNull(frame.Document.BackgroundImage);
                }
            }
            finally
            {
                // The timer disposes itself only after it closes a box, so it is disposed here as
                // well; FileName is emptied so frames built later do not open the bad file.
                timer.Dispose();
                ItiApp.FileName = "";
            }
        }

        /// <summary>
        /// A region to the nearest 10 units, for regions made at the mouse's pixels.
        /// </summary>
        private static Rectangle Rounded(RectangleF rt)
        {
            // Each edge goes to the nearest multiple of 10, and the rectangle is rebuilt from the
            // edges: Left 49.6 gives 50 and Right 250.3 gives 250. Math.Round takes halves to
            // even, so 45 gives 40 and 55 gives 60.
            return Rectangle.FromLTRB((int)Math.Round(rt.Left / 10) * 10, (int)Math.Round(rt.Top / 10) * 10, (int)Math.Round(rt.Right / 10) * 10, (int)Math.Round(rt.Bottom / 10) * 10);
        }

        [Fact]
        public void NewTextAndNewShape_ThenADragOnThePage_MakeTheObject()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                // The text frame comes from its handler and the rectangle shape from its menu
                // item, each followed by a drag.
                MainWindowTests.Menu(frame, "menuObjectNewText_Click");
                Drag(frame, new PointF(50, 60), new PointF(250, 100));
                Item(frame, "menuObjectShapeRect").PerformClick();
                Drag(frame, new PointF(300, 60), new PointF(400, 160));

                Assert.Equal(new[] { typeof(ItiRect), typeof(ItiShape) }, frame.Document.m_listObjects.Select(o => o.GetType()));
                // to within the units a screen pixel takes at the page's zoom
                Assert.Equal(new Rectangle(50, 60, 200, 40), Rounded(frame.Document.m_listObjects[0].Region));
                // The drag from (300, 60) to (400, 160) spans 100 both ways.
                Assert.Equal(new Rectangle(300, 60, 100, 100), Rounded(frame.Document.m_listObjects[1].Region));
                // one object a drag: the page is back to selecting
                Assert.Equal(ItiEnumCreateOption.select, frame.View.m_itiCreateOption);
            }
        }

        [Fact]
        public void ShapeKindItem_ThenADrag_MakesAShapeOfThatKind_ALineFromPressToRelease()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                Item(frame, "menuObjectShapeNewLine").PerformClick();
                // Pressed low left and released high right: the region is the bounding box, with
                // left 100, top 150 and a size of 150 each way.
                Drag(frame, new PointF(100, 300), new PointF(250, 150));

                ItiShape line = Assert.IsType<ItiShape>(Assert.Single(frame.Document.m_listObjects));
                Assert.Equal(ItiKindShape.line, line.m_shape);
                // up and to the right: turned by -45 degrees
                Assert.InRange(line.Curl, 314, 316);
                Assert.Equal(new Rectangle(100, 150, 150, 150), Rounded(line.Region));
            }
        }

        [Fact]
        public void SnapCornerRightBottom_FromTheViewMenu_PutsThatCornerOfAMovedFrameOnTheGrid()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                MainWindowTests.Menu(frame, "menuViewGrid_Click");
                MainWindowTests.Menu(frame, "menuViewGrideSnap_Click");
                // Picks the right-bottom corner for snapping; the left-top item is unchecked in
                // turn.
                Item(frame, "menuViewGrideSnapDirectionRightBottom").PerformClick();
                Assert.True(Item(frame, "menuViewGrideSnapDirectionRightBottom").Checked && !Item(frame, "menuViewGrideSnapDirectionLeftTop").Checked);
                ItiShape shape = new ItiShape(frame.Document) { m_shape = ItiKindShape.rectangle, Region = new RectangleF(86, 86, 61, 47) };
                frame.Document.m_listObjects.Add(shape);

                // moved by about half a grid cell, the right-bottom corner (155, 141) goes to the 15-unit grid
                Drag(frame, new PointF(110, 110), new PointF(118, 118));
                // Nearest multiples of 15: 155 goes to 150 and 141 to 135.
                Assert.Equal(150, shape.Region.Right, 3);
                Assert.Equal(135, shape.Region.Bottom, 3);
            }
        }

        [Fact]
        public void GridAndSnapToGrid_FromTheViewMenu_PutTheDraggedCornerOfAFrameOnTheGrid()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                MainWindowTests.Menu(frame, "menuViewGrid_Click");
                MainWindowTests.Menu(frame, "menuViewGrideSnap_Click");
                Assert.True(frame.Document.m_bIsGridOn && frame.Document.m_bIsSnapeToGrid);

                MainWindowTests.Menu(frame, "menuObjectNewText_Click");
                Drag(frame, new PointF(203, 207), new PointF(341, 262));
                // the corner drawn by the drag goes to the 15-unit grid
                RectangleF rt = Assert.Single(frame.Document.m_listObjects).Region;
                // 341 goes to 345, the nearest multiple of 15, and 262 goes to 255, which is 7
                // away against 8 to 270.
                Assert.Equal(345, rt.Right, 3);
                Assert.Equal(255, rt.Bottom, 3);

                // A second call turns the grid off again.
                MainWindowTests.Menu(frame, "menuViewGrid_Click");
                Assert.False(frame.Document.m_bIsGridOn);
            }
        }

        /// <summary>
        /// A white page of the given size at 96 dpi with a black box round each rectangle.
        /// </summary>
        private static string SaveBoxes(int nWidth, int nHeight, params Rectangle[] boxes)
        {
            // Every call writes the same boxes.png in the work path, replacing the previous one.
            string strFile = ItiApp.WorkPath + "boxes.png";
            using (Bitmap bmp = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb))
            {
                bmp.SetResolution(96, 96);
                using (Graphics g = Graphics.FromImage(bmp))
                using (Pen pen = new Pen(Color.Black, 2))
                {
                    g.Clear(Color.White);
                    g.DrawRectangles(pen, boxes);
                }
                bmp.Save(strFile, ImageFormat.Png);
            }
            return strFile;
        }

        [Fact]
        public void BackgroundFromFile_BecomesThePage_AndItsSizeShows()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                // The file is written before the dialog is armed, and its path is what the timer
                // types in.
                AnswerFileDialog(SaveBoxes(640, 480, new Rectangle(50, 50, 100, 80)));
                MainWindowTests.Menu(frame, "menuBackgroundFromFile_Click");

                Assert.Equal(new Size(640, 480), frame.Document.BackgroundImage.Size);
                Assert.NotNull(frame.Document.Background4EdgeDetect);
                // The status label is a private field read by reflection; it shows width and
                // height with an x between them.
                ToolStripStatusLabel status = (ToolStripStatusLabel)typeof(MainFrame).GetField("statusImageSize", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frame);
                Assert.Equal("640 x 480", status.Text);
            }
        }

        [Fact]
        public void RecognizeTable_MakesAFrameInEachBoxOfTheBackground()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                // Decoded and set directly, so no file dialog is involved; the offset dialog is
                // answered OK before recognition starts.
                frame.Document.BackgroundImage = Selnodor.Extension.ImageCodec.Decode(SaveBoxes(600, 800,
                    new Rectangle(50, 60, 200, 100), new Rectangle(300, 60, 150, 100), new Rectangle(50, 400, 400, 80)));
                DocumentDataTests.Answer<SetOffsetRecogRect>(DialogResult.OK);
                MainWindowTests.Menu(frame, "menuObjectRecognizeTable_Click");

                // The frames come in the order the boxes are listed, and each one, rounded to
                // tens, equals the box it lies in.
                Assert.Equal(new[] { new Rectangle(50, 60, 200, 100), new Rectangle(300, 60, 150, 100), new Rectangle(50, 400, 400, 80) },
                    frame.Document.m_listObjects.OfType<ItiRect>().Select(r => Rounded(r.Region)));
            }
        }
    }
}
