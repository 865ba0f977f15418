/*
 * Tests drive the object views with synthetic left-button events at points given in document
 * units, then check which objects are selected and where shapes end up. Mouse builds the event
 * arguments and Client maps document points to client pixels. The stamp tests first show the
 * dialog and select its loaded shape. Drag then sends a press and one move, and optionally a
 * release, so a test can either finish a resize or leave a move unfinished and cancel it with Esc.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Selnodor.Objects;
using Selnodor.PropSheet;
using Xunit;

namespace Selnodor.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Builds a one-click left-button event with zero wheel delta, so tests can call the view's
        /// handlers directly.
        /// </summary>
        private static MouseEventArgs Mouse(Point pt)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
        }

        /// <summary>
        /// Converts a zero-size rectangle at the document point and keeps its corner, giving the
        /// client pixel for that point.
        /// </summary>
        private static Point Client<T>(ItiViewBase<T> view, PointF ptDocument) where T : class
        {
            return view.ToClient(new RectangleF(ptDocument, SizeF.Empty)).Location;
        }

        [Fact]
        public void FormView_ClickSelectsTheTopObjectUnderThePoint()
        {
            ItiDocument doc = ObjectModelTests.NewPage();
            ItiShape lower = new ItiShape(doc) { Region = new RectangleF(50, 50, 100, 100) };
            ItiShape upper = new ItiShape(doc) { Region = new RectangleF(100, 100, 100, 100) };
            doc.m_listObjects.Add(lower);
            doc.m_listObjects.Add(upper);

            using (PictureBox workspace = new PictureBox())
            using (ItiObjectView view = new ItiObjectView(doc))
            {
                // The point (120, 120) lies inside both lower (50..150) and upper (100..200), so
                // the assertion requires the object added later to win.
                Point pt = Client(view, new PointF(120, 120));
                view.On_LButtonDown(workspace, Mouse(pt));
                view.On_LButtonUp(workspace, Mouse(pt));
                Assert.Same(upper, Assert.Single(view.SelctedObjectAll));
                Assert.True(upper.SetSelection);

                // a click beside every object clears the selection
                pt = Client(view, new PointF(300, 20));
                view.On_LButtonDown(workspace, Mouse(pt));
                view.On_LButtonUp(workspace, Mouse(pt));
                Assert.Empty(view.SelctedObjectAll);
                Assert.False(upper.SetSelection);
            }
        }

        /// <summary>
        /// The stamp dialog with the shape its loading puts at (100, 200, 200, 300), selected.
        /// </summary>
        private static ItiHankoShape ShowDialogWithSelectedShape(ItiHankoDlg dlg)
        {
            dlg.Show();
            // Lets the shown dialog process its pending messages before the loaded shape is
            // searched for.
            Application.DoEvents();
            ItiHankoShape shape = (ItiHankoShape)dlg.Document.m_listObjects.Find(obj => obj is ItiHankoShape);
            // The point (150, 450) lies inside the loaded region, which spans x 100..300 and y
            // 200..500.
            Point pt = Client(dlg.View, new PointF(150, 450));
            dlg.View.On_LButtonDown(dlg.Workspace, Mouse(pt));
            dlg.View.On_LButtonUp(dlg.Workspace, Mouse(pt));
            Assert.Same(shape, Assert.Single(dlg.View.SelctedObjectAll));
            return shape;
        }

        private static void Drag(ItiHankoDlg dlg, PointF ptFrom, PointF ptTo, bool bRelease)
        {
            dlg.View.On_LButtonDown(dlg.Workspace, Mouse(Client(dlg.View, ptFrom)));
            dlg.View.On_MouseMoving(dlg.Workspace, Mouse(Client(dlg.View, ptTo)), true);
            if (bRelease)
                dlg.View.On_LButtonUp(dlg.Workspace, Mouse(Client(dlg.View, ptTo)));
        }

        [Fact]
        public void StampView_DragOnTheCornerHandleResizes()
        {
            using (ItiHankoDlg dlg = new ItiHankoDlg())
            {
                ItiHankoShape shape = ShowDialogWithSelectedShape(dlg);

                // The point (300, 500) is the shape's bottom-right corner, so moving it by 40 each
                // way should give width 200 + 40 and height 300 + 40 with the origin unchanged.
                Drag(dlg, new PointF(300, 500), new PointF(340, 540), true);

                // One client pixel expressed in document units; the bounds below allow two pixels
                // either way.
                float fPixel = 1 / dlg.Document.m_fZoom;
                Assert.Equal(100, shape.Region.X, 0);
                Assert.Equal(200, shape.Region.Y, 0);
                Assert.InRange(shape.Region.Width, 240 - 2 * fPixel, 240 + 2 * fPixel);
                Assert.InRange(shape.Region.Height, 340 - 2 * fPixel, 340 + 2 * fPixel);
            }
        }

        [Fact]
        public void StampView_EscDuringADragPutsTheObjectBack()
        {
            using (ItiHankoDlg dlg = new ItiHankoDlg())
            {
                ItiHankoShape shape = ShowDialogWithSelectedShape(dlg);

                // The drag starts inside the shape away from its corner and is not released,
                // leaving a 50-unit move in progress.
                Drag(dlg, new PointF(200, 350), new PointF(150, 300), false);
                Assert.True(Math.Abs(shape.Region.X - 100) > 10);

                // the dialog's own Esc handling of its workspace
                typeof(ItiHankoDlg).GetMethod("pictureBoxObjectView_PreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dlg, new object[] { dlg.Workspace, new PreviewKeyDownEventArgs(Keys.Escape) });

                // After Esc, all four region values must be back at their loaded values and
                // nothing may stay selected.
                Assert.Equal(100, shape.Region.X, 2);
                Assert.Equal(200, shape.Region.Y, 2);
                Assert.Equal(200, shape.Region.Width, 2);
                Assert.Equal(300, shape.Region.Height, 2);
                Assert.Empty(dlg.View.SelctedObjectAll);
            }
        }
    }
}
