/*
 * Runs the main window's work end to end by calling its menu and workspace mouse handlers through
 * reflection, on a frame from ObjectModelTests.ShowFrame. Menu invokes a click handler by name.
 * Mouse first turns a document point into a workspace pixel, so drags are written in document
 * units. SaveTwoPages builds and saves a two-page document, which a separate frame later reopens
 * through the static ItiApp.FileName that the test must reset. Several tests clear the undo
 * history after setup, so undo and redo cover only the action under test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Selnodor.MainClasses;
using Selnodor.Objects;
using Xunit;

namespace Selnodor.Tests
{
    /// <summary>
    /// The main window's jobs as its menus and its workspace's mouse handlers run them.
    /// </summary>
    public class MainWindowTests
    {
        /// <summary>
        /// GetMethod returns null for an unknown or misspelt handler name, and Invoke then throws
        /// NullReferenceException. The frame itself is passed as sender, with empty event data.
        /// </summary>
        internal static void Menu(MainFrame frame, string strHandler)
        {
            typeof(MainFrame).GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Invoke(frame, new object[] { frame, EventArgs.Empty });
        }

        /// <summary>
        /// Gives the frame's document a second page, puts a text and a shape on each page and
        /// saves the document to strFileName with File > Save.
        /// </summary>
        internal static void SaveTwoPages(MainFrame frame, string strFileName)
        {
            Iti6Document doc = frame._iti6document;
            // A clone, so the second page holds its own bitmap rather than sharing the first
            // page's.
            Bitmap back = (Bitmap)frame.Document.BackgroundImage.Clone();
            // CurrentPage is set before TabDocument is assigned, so the new ItiDocument becomes
            // page 1.
            doc.CurrentPage = 1;
            doc.TabDocument = new ItiDocument { SheetName = "二枚目", BackgroundImage = back };
            for (int i = 0; i < 2; i++)
            {
                doc.CurrentPage = i;
                ItiDocument page = doc.TabDocument;
                // Page i gets a text box at y = 40 + 100·i and, to its right, a rectangle on page
                // 0 or an ellipse on page 1. Page 1's shape is therefore at (300, 140, 120, 80),
                // which the reopening test checks.
                page.m_listObjects.Add(new ItiRect(page) { Region = new RectangleF(40, 40 + 100 * i, 200, 40), Text = "ページ" + (i + 1) });
                page.m_listObjects.Add(new ItiShape(page) { m_shape = i == 0 ? ItiKindShape.rectangle : ItiKindShape.ellipse, Region = new RectangleF(300, 40 + 100 * i, 120, 80) });
            }
            // Back on the first page and with the file name set, File > Save writes to
            // strFileName.
            doc.CurrentPage = 0;
            doc.m_strFileName = strFileName;
            Menu(frame, "menuFileSave_Click");
        }

        [Fact]
        public void SavedDocument_OpensFromTheCommandLine_OnePagePerTab()
        {
            // A fresh GUID in its 32-digit form keeps repeated runs from sharing a file.
            string strFile = Path.Combine(Path.GetTempPath(), "selnodor-" + Guid.NewGuid().ToString("N") + ".tp9");
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                SaveTwoPages(frame, strFile);
            }
            // The first frame is disposed before ItiApp.FileName is set, so only the new frame
            // opens the saved file when shown.
            ItiApp.FileName = strFile;
            try
            {
                using (MainFrame frame = new MainFrame())
                {
                    frame.Show();
                    Application.DoEvents();
                    Assert.Equal(2, frame.tabControl.TabPages.Count);
                    // The second tab's title must match the SheetName given in SaveTwoPages.
                    Assert.Equal("二枚目", frame.tabControl.TabPages[1].Title);

                    frame.tabControl.SelectedIndex = 1;
                    ItiDocument page = frame.Document;
                    Assert.Equal("二枚目", page.SheetName);
                    // Selecting tab 1 must switch both frame.Document and the view to that page.
                    Assert.Same(page, frame.View.Document);
                    Assert.Equal(new[] { typeof(ItiRect), typeof(ItiShape) }, page.m_listObjects.ConvertAll(o => o.GetType()));
                    Assert.Equal("ページ2", ((ItiRect)page.m_listObjects[0]).Text);
                    Assert.Equal(new RectangleF(300, 140, 120, 80), page.m_listObjects[1].Region);
                    // Every loaded object's m_pDocument must be the page it was loaded into.
                    Assert.All(page.m_listObjects, o => Assert.Same(page, o.m_pDocument));
                }
            }
            finally
            {
                // ItiApp.FileName is static, so it is cleared and the file deleted even when an
                // assertion fails. This keeps frames in other tests from opening it.
                ItiApp.FileName = "";
                File.Delete(strFile);
            }
        }

        [Fact]
        public void CopyPaste_ThroughTheEditMenu_IsUndoneAndRedone()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                ItiDocument page = frame.Document;
                ItiShape shape = new ItiShape(page) { Region = new RectangleF(50, 50, 100, 60) };
                page.m_listObjects.Add(shape);
                frame.View.select_object(shape, false);
                // History is cleared after setup, so undo and redo act only on the copy and paste
                // that follow.
                ItiUndoRedoAction.ClearHistory();

                Menu(frame, "menuEditCopy_Click");
                Menu(frame, "menuEditPaste_Click");
                // the copy lands 10 units off its source, selected in its place
                Assert.Equal(2, page.m_listObjects.Count);
                Assert.Equal(new RectangleF(60, 60, 100, 60), Assert.Single(frame.View.SelctedObjectAll).Region);

                Menu(frame, "menuEditUndo_Click");
                // After undo, the list is read again from frame.Document and the survivor is
                // compared by ID: only the source shape may remain.
                Assert.Equal(shape.ID, Assert.Single(frame.Document.m_listObjects).ID);
                Menu(frame, "menuEditRedo_Click");
                Assert.Equal(2, frame.Document.m_listObjects.Count);
            }
        }

        [Fact]
        public void Delete_ThroughTheEditMenu_RemovesTheSelection()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                ItiDocument page = frame.Document;
                ItiShape kept = new ItiShape(page) { Region = new RectangleF(50, 50, 100, 60) };
                ItiRect deleted = new ItiRect(page) { Region = new RectangleF(50, 150, 100, 30) };
                page.m_listObjects.Add(kept);
                page.m_listObjects.Add(deleted);
                // Only the rect is selected, so the shape must stay in the list and the selection
                // must be empty afterwards.
                frame.View.select_object(deleted, false);

                Menu(frame, "menuEditDelete_Click");
                Assert.Same(kept, Assert.Single(page.m_listObjects));
                Assert.Empty(frame.View.SelctedObjectAll);
            }
        }

        internal static void Mouse(MainFrame frame, string strHandler, PointF ptDocument)
        {
            // A zero-size rectangle at the document point goes through ToClient, and its Location
            // is the workspace pixel. The event goes out with the workspace as sender, left
            // button, one click. Only non-public handlers are found.
            Point pt = frame.View.ToClient(new RectangleF(ptDocument, SizeF.Empty)).Location;
            typeof(MainFrame).GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(frame, new object[] { frame.Workspace, new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
        }

        [Fact]
        public void Drag_OnTheWorkspace_MovesTheObjectOntoTheGrid()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                ItiDocument page = frame.Document;
                page.m_bIsGridOn = true;
                page.m_bIsSnapeToGrid = true;
                // Grid snapping is on, with the left-top corner as the point that snaps, and the
                // shape starts at (90, 90).
                page.m_itiGridSnapDirect = ItiGridSnapDirection.LeftTop;
                ItiShape shape = new ItiShape(page) { m_shape = ItiKindShape.rectangle, Region = new RectangleF(90, 90, 60, 45) };
                page.m_listObjects.Add(shape);
                ItiUndoRedoAction.ClearHistory();

                // The press at (120, 110) lands inside the shape, which spans 90–150 across and
                // 90–135 down.
                Mouse(frame, "Workspace_MouseDown", new PointF(120, 110));
                Mouse(frame, "Workspace_MouseMove", new PointF(140, 141));
                Mouse(frame, "Workspace_MouseUp", new PointF(140, 141));
                // moved by about (20, 31) (the window's size sets the zoom) to (110, 121), whose left-top corner goes to the 15-unit grid
                Assert.Equal(new RectangleF(105, 120, 60, 45), shape.Region);
                // The drag must leave an undo entry, since history was cleared just before it.
                Assert.True(ItiUndoRedoAction.CanUndo());

                // with a rect set in the selection only the rect set moves: the shape stays off the grid
                shape.Region = new RectangleF(92, 92, 60, 45);
                ItiRectSet set = new ItiRectSet(page) { Region = new RectangleF(300, 300, 60, 45) };
                page.m_listObjects.Add(set);
                frame.View.select_object(shape, false);
                // The second call adds to the selection, so the shape and the rect set are both
                // selected. The press at (330, 320) is inside the set.
                frame.View.select_object(set, true);
                Mouse(frame, "Workspace_MouseDown", new PointF(330, 320));
                Mouse(frame, "Workspace_MouseMove", new PointF(350, 351));
                Mouse(frame, "Workspace_MouseUp", new PointF(350, 351));
                Assert.NotEqual(300, set.Region.X);
                // The shape keeps exactly (92, 92), unsnapped and unmoved.
                Assert.Equal(new RectangleF(92, 92, 60, 45), shape.Region);
            }
        }

        [Fact]
        public void PartlyRepaintedWorkspace_StillShowsTheObjectsThere()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                ItiDocument page = frame.Document;
                ItiShape shape = new ItiShape(page) { m_shape = ItiKindShape.rectangle, m_bFilled = true, Region = new RectangleF(300, 300, 200, 150) };
                page.m_listObjects.Add(shape);
                Rectangle rt = frame.View.ToClient(shape.Region);

                // as after a menu or a dialog closed over the upper half of the object
                using (Bitmap bmp = new Bitmap(frame.Workspace.Width, frame.Workspace.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        // The clip covers only the upper half of the shape's client rectangle, as
                        // a partial repaint would.
                        g.SetClip(new Rectangle(rt.X, rt.Y, rt.Width, rt.Height / 2));
                        frame.View.Paint(frame.Workspace, g, false, false, PointF.Empty, PointF.Empty);
                    }
                    // The sampled pixel sits centred across and a quarter of the way down, inside
                    // the clip, so it must carry the shape's fill colour.
                    Assert.Equal(shape.m_colorBrush.ToArgb(), bmp.GetPixel(rt.X + rt.Width / 2, rt.Y + rt.Height / 4).ToArgb());
                }
            }
        }

        [Fact]
        public void StampDesigner_OpensFromTheFileMenu()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                bool bShown = false;
                // This Windows Forms timer ticks on the UI thread whenever messages are pumped.
                // Each 100 ms tick looks for ItiApp.HankoDlg, records whether it is visible and
                // closes it, so bShown stays false if the dialog never appears.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    if (ItiApp.HankoDlg != null)
                    {
                        bShown = ItiApp.HankoDlg.Visible;
                        ItiApp.HankoDlg.Close();
                    }
                };
                timer.Start();
                Menu(frame, "menuFileLaunchHanko_Click");
                // Disposed once the handler returns, so no further tick runs after the check.
                timer.Dispose();
                Assert.True(bShown);
            }
        }
    }
}
