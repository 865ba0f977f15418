/*
 * Starts the app on a test form and provides DPI helpers. ScreenResolution reads the first open
 * form's DPI. RescaleControlFont walks a control tree and multiplies label and input fonts by 96
 * over that DPI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selnodor.PropSheet.Commons
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Jalrelin.dialogs.testForm());
        }

        public static PointF ScreenResolution
        {
            get
            {
                // With no form open there is nothing to create a Graphics from, so 96 DPI is
                // assumed.
                if (Application.OpenForms.Count < 1)
                {
                    return new PointF(96F, 96F);
                }
                // Uses the first open form's DPI.
                using (Graphics gfx = Application.OpenForms[0].CreateGraphics())
                {
                    return new PointF(gfx.DpiX, gfx.DpiY);
                }
            }
        }

        public static void RescaleControlFont(Control parent)
        {
            if (parent == null)
                return;

            if (parent is TabControl || parent is GroupBox)
            {
                // TabControl and GroupBox scale their own font and return without visiting
                // children. At 144 DPI a 9pt font becomes 6pt.
                parent.Font = new Font(parent.Font.FontFamily, parent.Font.Size * 96F / ScreenResolution.X);
                return;
            }

            foreach (Control c in parent.Controls)
            {
                if (c is Label ||
                    c is Button ||
                    c is CheckBox ||
                    c is ComboBox ||
                    c is RadioButton ||
                    c is TextBox ||
                    c is TrackBar ||
                    c is ListBox)
                {
                    // ScreenResolution is re-read for each control, creating a Graphics every
                    // time.
                    c.Font = new Font(c.Font.FontFamily, c.Font.Size * 96F / ScreenResolution.X);
                    // Turning AutoSize off and back on makes the control re-measure itself for the
                    // smaller font.
                    if (c is Button && (c as Button).AutoSize)
                    {
                        (c as Button).AutoSize = false;
                        (c as Button).AutoSize = true;
                    }
                    else if (c is Label && (c as Label).AutoSize)
                    {
                        (c as Label).AutoSize = false;
                        (c as Label).AutoSize = true;
                    }
                }
                // Recursion depends on HasChildren, not type, so controls inside panels are
                // reached too.
                if (c.HasChildren)
                {
                    RescaleControlFont(c);
                }
            }
        }
    }
}
