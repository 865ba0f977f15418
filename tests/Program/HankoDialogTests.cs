/*
 * Exercises the stamp dialog ItiHankoDlg through its controls and, where the handlers are private,
 * by reflection. Each test shows a fresh dialog and works it mostly with PerformClick. It then
 * renders the workspace by calling the private Paint handler into a bitmap and counts the pixels
 * of one colour inside a rectangle. The colour dialog is answered through a Dialogs timer armed
 * before the click that opens it. Rectangles in document units go through View.ToClient to get
 * workspace pixels.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Selnodor.Objects;
using Selnodor.PropSheet;
using Xunit;

namespace Selnodor.Tests
{
    public class HankoDialogTests
    {
        private static ItiHankoDlg ShowDialog()
        {
            ItiHankoDlg dlg = new ItiHankoDlg();
            dlg.Show();
            // Processes the messages queued by Show before the test goes on.
            Application.DoEvents();
            return dlg;
        }

        private static void Invoke(ItiHankoDlg dlg, string strHandler, EventArgs e)
        {
            // The handler is looked up by its private name and called with the workspace as
            // sender, as the control would raise it; if no method has that name, GetMethod returns
            // null and the call throws.
            typeof(ItiHankoDlg).GetMethod(strHandler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(dlg, new object[] { dlg.Workspace, e });
        }

        /// <summary>
        /// The workspace as the dialog's Paint handler draws it.
        /// </summary>
        private static Bitmap Render(ItiHankoDlg dlg)
        {
            // Sized to the workspace, so rectangles in workspace pixels from ToClient fall on this
            // bitmap.
            Bitmap bmp = new Bitmap(dlg.Workspace.Width, dlg.Workspace.Height);
            using (Graphics g = Graphics.FromImage(bmp))
                Invoke(dlg, "pictureBoxObjectView_Paint", new PaintEventArgs(g, new Rectangle(Point.Empty, bmp.Size)));
            return bmp;
        }

        private static int Count(Bitmap bmp, Rectangle rt, Func<Color, bool> match)
        {
            int n = 0;
            // Clips rt to the bitmap so GetPixel is never called outside it: for example, (-5, -5,
            // 10, 10) becomes (0, 0, 5, 5), and a rectangle wholly outside counts 0.
            rt.Intersect(new Rectangle(Point.Empty, bmp.Size));
            for (int y = rt.Top; y < rt.Bottom; y++)
                for (int x = rt.Left; x < rt.Right; x++)
                    if (match(bmp.GetPixel(x, y)))
                        n++;
            return n;
        }

        private static bool IsRed(Color c)
        {
            // Bounds rather than one exact colour, so pixels near pure red also count.
            return c.R > 200 && c.G < 60 && c.B < 60;
        }

        /// <summary>
        /// Answers the next common dialog (the colour dialog) with the given result once it is shown.
        /// </summary>
        private static void Answer(DialogResult result)
        {
            // Mono shows the colour dialog as a DialogForm; setting DialogResult closes it, and
            // the code that showed it gets that result.
            Dialogs.WhenShown(Dialogs.IsCommonDialog, form => form.DialogResult = result);
        }

        [Fact]
        public void SelectColor_DrawsTheStampInTheChosenColour_UnlessCancelled()
        {
            using (ItiHankoDlg dlg = ShowDialog())
            {
                Rectangle rtAll = new Rectangle(Point.Empty, dlg.Workspace.Size);
                // Item 2 with Apply gives the NormalEllipse style, which the first render finds
                // drawn in red.
                dlg.hankoStyleItiListView.Items[2].Selected = true;
                dlg.btnStyleApply.PerformClick();
                // Preset, so that answering OK picks blue without touching the dialog's own
                // controls.
                dlg.hankoColorDialog.Color = Color.Blue;

                Answer(DialogResult.Cancel);
                dlg.btnSelectColor.PerformClick();
                Assert.True(Count(Render(dlg), rtAll, IsRed) > 100);

                Answer(DialogResult.OK);
                dlg.btnSelectColor.PerformClick();
                Bitmap bmp = Render(dlg);
                // After OK no red pixel is left, and more than 100 blue ones show the stamp in the
                // chosen colour.
                Assert.Equal(0, Count(bmp, rtAll, IsRed));
                Assert.True(Count(bmp, rtAll, c => c.B > 200 && c.R < 60 && c.G < 60) > 100);
            }
        }

        [Fact]
        public void SavedStamp_OpensInANewDialog_WithItsTextAndStyle()
        {
            // A GUID in format N adds 32 hex digits, so each run writes its own file; the finally
            // block deletes it even when an assertion fails.
            string strFile = Path.Combine(Path.GetTempPath(), "selnodor-" + Guid.NewGuid().ToString("N") + ".hnk");
            try
            {
                using (ItiHankoDlg dlg = ShowDialog())
                {
                    dlg.hankoStyleItiListView.Items[2].Selected = true;
                    dlg.btnStyleApply.PerformClick();
                    dlg.Document.m_hankoStyle.m_colorPen = Color.Blue;
                    dlg.tabProperty.SelectedIndex = 2;
                    dlg.txtInputMain.Lines = new string[] { "Tanaka" };
                    dlg.btnTextApply.PerformClick();
                    // No file dialog is armed, so with m_strFileName set, the save is expected to
                    // write straight to that path.
                    dlg.Document.m_strFileName = strFile;
                    dlg.fileSaveMenuItem.PerformClick();
                }
                using (ItiHankoDlg dlg = ShowDialog())
                {
                    // OpenFile is private, so it is called by reflection with the path instead of
                    // through a file dialog.
                    typeof(ItiHankoDlg).GetMethod("OpenFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { strFile });

                    Assert.Equal(ItiHankoStyleType.NormalEllipse, dlg.Document.m_hankoStyle.m_styleType);
                    Assert.Equal(Color.Blue.ToArgb(), dlg.Document.m_hankoStyle.m_colorPen.ToArgb());
                    // Assert.Single fails on zero or on several stamp frames, and returns the only
                    // one.
                    ItiHankoRect frame = Assert.Single(dlg.Document.m_listObjects.OfType<ItiHankoRect>());
                    Assert.Equal("Tanaka", frame.Text);
                    // Painting goes through View, so it has to hold the newly opened document.
                    Assert.Same(dlg.Document, dlg.View.Document);
                    Bitmap bmp = Render(dlg);
                    Assert.True(Count(bmp, new Rectangle(Point.Empty, bmp.Size), c => c.B > 200 && c.R < 60 && c.G < 60) > 100);
                    // More than 10 dark pixels inside the frame's on-screen rectangle show that
                    // its text was drawn.
                    Assert.True(Count(bmp, dlg.View.ToClient(frame.Region), c => c.GetBrightness() < 0.3f) > 10);
                }
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void StyleApply_DrawsTheChosenStyle()
        {
            using (ItiHankoDlg dlg = ShowDialog())
            {
                Rectangle rtAll = new Rectangle(Point.Empty, dlg.Workspace.Size);
                // A new dialog draws no red before any style is applied.
                Assert.Equal(0, Count(Render(dlg), rtAll, IsRed));

                dlg.hankoStyleItiListView.Items[2].Selected = true;
                dlg.btnStyleApply.PerformClick();

                Assert.Equal(ItiHankoStyleType.NormalEllipse, dlg.Document.m_hankoStyle.m_styleType);
                Assert.True(Count(Render(dlg), rtAll, IsRed) > 100);
            }
        }

        [Fact]
        public void TextApply_MakesOneFrameALine_DrawnWithItsText()
        {
            using (ItiHankoDlg dlg = ShowDialog())
            {
                dlg.tabProperty.SelectedIndex = 2;
                dlg.txtInputMain.Lines = new string[] { "ABC", "Tanaka", "2026" };
                dlg.btnTextApply.PerformClick();

                ItiHankoRect[] frames = dlg.Document.m_listObjects.OfType<ItiHankoRect>().ToArray();
                Assert.Equal(new string[] { "ABC", "Tanaka", "2026" }, frames.Select(frame => frame.Text).ToArray());
                // The frames follow the order of the lines from top to bottom, each ending at or
                // above the top of the next one.
                Assert.True(frames[0].Region.Bottom <= frames[1].Region.Top && frames[1].Region.Bottom <= frames[2].Region.Top);
                Bitmap bmp = Render(dlg);
                foreach (ItiHankoRect frame in frames)
                    Assert.True(Count(bmp, dlg.View.ToClient(frame.Region), c => c.GetBrightness() < 0.3f) > 10);

                dlg.btnTextClear.PerformClick();
                Assert.Empty(dlg.Document.m_listObjects.OfType<ItiHankoRect>());
            }
        }

        [Fact]
        public void WheelProcess_ZoomsInAndOut()
        {
            using (ItiHankoDlg dlg = ShowDialog())
            {
                float fZoom = dlg.Document.m_fZoom;
                // The on-screen width of a 400 x 400 unit square at the starting zoom, kept to
                // compare after zooming in.
                int nWidth = dlg.View.ToClient(new RectangleF(0, 0, 400, 400)).Width;

                // A wheel delta of 120, one notch forward, with step 0.1 raises the zoom by 0.1
                // and leaves the fit-all view; the checks allow 3 decimals for float sums.
                dlg.MouseWheelProcess(dlg.Workspace, new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120), 0.1f);
                Assert.Equal(fZoom + 0.1f, dlg.Document.m_fZoom, 3);
                Assert.False(dlg.Document.m_bIsAllView);
                Assert.True(dlg.View.ToClient(new RectangleF(0, 0, 400, 400)).Width > nWidth);

                // A delta of -120 takes the zoom back down by the same step.
                dlg.MouseWheelProcess(dlg.Workspace, new MouseEventArgs(MouseButtons.None, 0, 10, 10, -120), 0.1f);
                Assert.Equal(fZoom, dlg.Document.m_fZoom, 3);
            }
        }

        [Fact]
        public void RightClick_SelectsTheFrameUnderThePoint_OnTheScrolledWorkspace()
        {
            using (ItiHankoDlg dlg = ShowDialog())
            {
                // A new dialog already holds at least one stamp frame; First throws if there is
                // none, and the point (150, 110) in document units is taken to lie inside this
                // frame.
                ItiHankoRect frame = dlg.Document.m_listObjects.OfType<ItiHankoRect>().First();
                // The workspace must sit away from the origin, so a hit test that mixed workspace
                // and document coordinates would miss the frame.
                Assert.NotEqual(Point.Empty, dlg.WorkspaceLocation);
                Point pt = dlg.View.ToClient(new RectangleF(150, 110, 0, 0)).Location;

                Invoke(dlg, "pictureBoxObjectView_MouseDown", new MouseEventArgs(MouseButtons.Right, 1, pt.X, pt.Y, 0));

                Assert.Same(frame, Assert.Single(dlg.View.SelctedObjectAll));
                Assert.True(frame.SetSelection);
            }
        }
    }
}
