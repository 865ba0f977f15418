/*
 * Drives two dialogs as a user would: the background-image dialog, opened by ShowInMillimetres,
 * and the sorting progress dialog. Tests reach controls by name through Find, set them, and then
 * check the dialog's state. Offsets always read back in points, whatever unit the boxes show,
 * alongside zoom, progress and cancel results.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Selnodor;
using Selnodor.Extension;
using Selnodor.PropSheet.Commons;
using Xunit;

namespace Selnodor.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Searches all nested controls and takes the first match. An absent name throws
        /// IndexOutOfRangeException, and a control of another type throws InvalidCastException.
        /// </summary>
        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>The background dialog shown for a 96-dpi image, its unit millimetres.</summary>
        private static AdjustBackImageExt ShowInMillimetres(Bitmap bmp)
        {
            AdjustBackImageExt dlg = new AdjustBackImageExt();
            // The resolution is set before the image is handed over, so the dialog sees a 96-dpi
            // image. Show followed by DoEvents lets pending window messages run before tests use
            // the controls.
            bmp.SetResolution(96, 96);
            dlg.Image = bmp;
            dlg.Unit = (int)ItiUnit.Milimeter;
            dlg.Show();
            Application.DoEvents();
            return dlg;
        }

        [Fact]
        public void AdjustBackImage_OffsetFollowsUnitAndZoom()
        {
            using (Bitmap bmp = new Bitmap(200, 300))
            using (AdjustBackImageExt dlg = ShowInMillimetres(bmp))
            {

                // 10 mm to the right is kept in points
                Find<NumericUpDownEx>(dlg, "num_offset_h").Value = 10;
                // 10 mm × 72 / 25.4 ≈ 28.35 points, checked to two decimals.
                Assert.Equal(10 * 72 / 25.4f, dlg.Offset.X, 2);

                // in inches the box shows the same offset
                Find<ComboBox>(dlg, "cmb_unit").SelectedIndex = (int)ItiUnit.Inch;
                // Switching the unit converts the box to 10 / 25.4 ≈ 0.39 inches, while Offset
                // stays 28.35 points.
                Assert.Equal(10 / 25.4, (double)Find<NumericUpDownEx>(dlg, "num_offset_h").Value, 2);
                Assert.Equal(10 * 72 / 25.4f, dlg.Offset.X, 2);

                // in points it shows points, not screen pixels
                Find<ComboBox>(dlg, "cmb_unit").SelectedIndex = (int)ItiUnit.Point;
                Assert.Equal(10 * 72 / 25.4, (double)Find<NumericUpDownEx>(dlg, "num_offset_h").Value, 2);

                // the 200% zoom entry moves the track bar and doubles the picture
                ComboBox zoom = Find<ComboBox>(dlg, "cmb_zoom");
                zoom.SelectedIndex = zoom.Items.IndexOf("200%");
                Assert.Equal(200, Find<TrackBar>(dlg, "track_zoom").Value);
                // The 200 × 300 bitmap at 200% gives a 400 × 600 picture.
                Assert.Equal(new Size(400, 600), Find<PictureBox>(dlg, "picture").Size);
            }
        }

        [Fact]
        public void AdjustBackImage_OneKeyInVertical_AfterHorizontalChanged_IsKept()
        {
            using (Bitmap bmp = new Bitmap(200, 300))
            using (AdjustBackImageExt dlg = ShowInMillimetres(bmp))
            {

                Find<NumericUpDownEx>(dlg, "num_offset_h").Value = 10;
                NumericUpDownEx num_v = Find<NumericUpDownEx>(dlg, "num_offset_v");
                // Setting Text rather than Value and then moving focus away acts like a typed
                // digit. It must not be lost after the horizontal change, so 3 mm reads back as
                // about 8.50 points.
                num_v.Text = "3";   // one key typed into the field, then the field is left
                Find<NumericUpDownEx>(dlg, "num_offset_h").Focus();
                Application.DoEvents();

                Assert.Equal(3 * 72 / 25.4f, dlg.Offset.Y, 2);
            }
        }

        [Fact]
        public void SortingProgress_StepsPastPositionAndCancels()
        {
            using (ItiProgSortingData dlg = new ItiProgSortingData())
            {
                dlg.SetProgressRange(0, 10);
                dlg.SetProgressPos(3);
                // Position 3 shows as 4 on the bar, yet position 10 shows 10, the top of the 0–10
                // range.
                Assert.Equal(4, Find<ProgressBar>(dlg, "progressBar1").Value);
                dlg.SetProgressPos(10);
                Assert.Equal(10, Find<ProgressBar>(dlg, "progressBar1").Value);

                dlg.Show();
                Find<Button>(dlg, "cancelBtn").PerformClick();
                // Clicking cancel on the shown dialog sets cancelChk to 1.
                Assert.Equal(1, dlg.cancelChk);
            }
        }
    }
}
