using System.Windows.Forms;

namespace Selnodor.PropSheet.ItiRecogRegion
{
    /// <summary>
    /// A small dialog with a message above a row of buttons, each closing it with its result.
    /// </summary>
    public class ItiMessageDialog : Form
    {
        protected readonly FlowLayoutPanel m_panelBody = new FlowLayoutPanel();

        public ItiMessageDialog(string strMessage, params DialogResult[] results)
        {
            this.Text = Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            m_panelBody.FlowDirection = FlowDirection.TopDown;
            m_panelBody.AutoSize = true;
            m_panelBody.Padding = new Padding(10);
            m_panelBody.Controls.Add(new Label() { Text = strMessage, AutoSize = true });
            this.Controls.Add(m_panelBody);

            FlowLayoutPanel panelButtons = new FlowLayoutPanel() { AutoSize = true, Anchor = AnchorStyles.Right };
            foreach (DialogResult result in results)
            {
                Button button = new Button() { DialogResult = result, Text = ButtonText(result) };
                panelButtons.Controls.Add(button);
                if (result == DialogResult.Cancel)
                {
                    this.CancelButton = button;
                }
                else if (this.AcceptButton == null)
                {
                    this.AcceptButton = button;
                }
            }
            m_panelBody.Controls.Add(panelButtons);
        }

        private static string ButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.Yes:
                    return "はい";
                case DialogResult.No:
                    return "いいえ";
                case DialogResult.Cancel:
                    return "キャンセル";
                default:
                    return result.ToString();
            }
        }
    }

    /// <summary>
    /// Asks before the automatic table recognition by how many pixels each found frame is
    /// shrunk on every side.
    /// </summary>
    public class SetOffsetRecogRect : ItiMessageDialog
    {
        public NumericUpDown numericOffset = new NumericUpDown() { Minimum = 0, Maximum = 100, Value = 0 };

        public SetOffsetRecogRect()
            : base("表を自動認識します。\r\n認識した枠を内側に縮める幅 (ピクセル):", DialogResult.OK, DialogResult.Cancel)
        {
            m_panelBody.Controls.Add(numericOffset);
            m_panelBody.Controls.SetChildIndex(numericOffset, 1);
        }
    }

    /// <summary>
    /// First step of the automatic print offset adjustment. Yes: print the test page, then scan
    /// it; No: scan a test page printed before; Cancel: stop.
    /// </summary>
    public class AdjustPrinterOffsetAuto0 : ItiMessageDialog
    {
        public AdjustPrinterOffsetAuto0()
            : base("印刷位置を自動調整します。\r\n[はい] テスト用紙を印刷してからスキャンします。\r\n[いいえ] 印刷済みのテスト用紙をスキャンします。",
                DialogResult.Yes, DialogResult.No, DialogResult.Cancel)
        {
        }
    }

    /// <summary>
    /// Second step: Yes scans the printed test page.
    /// </summary>
    public class AdjustPrinterOffsetAuto1 : ItiMessageDialog
    {
        public AdjustPrinterOffsetAuto1()
            : base("印刷したテスト用紙をスキャナーにセットして、[はい] を押してください。", DialogResult.Yes, DialogResult.Cancel)
        {
        }
    }
}
