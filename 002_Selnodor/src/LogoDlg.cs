/*
 * Builds a fixed 360 by 160 white form without border or taskbar entry, centered on screen, whose
 * only content is one label with the product name and a starting message.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Selnodor
{
    /// <summary>
    /// The splash window shown while the program starts (ItiApp.ThreadProc).
    /// </summary>
    public class LogoDlg : Form
    {
        public LogoDlg()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.BackColor = Color.White;
            this.Size = new Size(360, 160);
            Label label = new Label();
            label.Text = Application.ProductName + "\r\n\r\n起動中...";
            label.Font = new Font(SystemFonts.DefaultFont.FontFamily, 14f);
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.BorderStyle = BorderStyle.FixedSingle;
            // With no form border, the filled label's single-line border serves as the window's
            // frame.
            label.Dock = DockStyle.Fill;
            this.Controls.Add(label);
        }
    }
}
