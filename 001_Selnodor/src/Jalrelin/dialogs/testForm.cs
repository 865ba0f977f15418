/*
 * A launcher form with one button per dialog and a bottom label that shows what the
 * background-adjust and sorting-progress dialogs return. The two property buttons only show their
 * dialogs non-modally, with this form as owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Selnodor;
using Selnodor.PropSheet;
using Selnodor.PropSheet.Commons;

namespace Jalrelin.dialogs
{
    /// <summary>
    /// ダイアログ確認用の起動フォーム: 各ダイアログを開き、その結果を表示する
    /// </summary>
    public class testForm : Form
    {
        private Label lblResult = new Label();

        public testForm()
        {
            Text = "Jalrelin dialogs";
            ClientSize = new Size(360, 240);
            AddButton("背景画像の調整", 0, delegate { ShowAdjustBackImage(); });
            AddButton("並べ替えの進捗", 1, delegate { ShowSortingProgress(); });
            AddButton("テキストのプロパティ", 2, delegate { new ItiPrpRect_Portrait().Show(this); });
            AddButton("図形のプロパティ", 3, delegate { new ItiPrpShape_Portraite(false).Show(this); });
            lblResult.SetBounds(12, 172, 336, 60);
            Controls.Add(lblResult);
        }

        private void AddButton(string strText, int nIndex, EventHandler click)
        {
            Button btn = new Button() { Text = strText };
            // Buttons are 38 pixels apart, so index 3 spans 126 to 156, above the result label at
            // 172.
            btn.SetBounds(12, 12 + nIndex * 38, 200, 30);
            btn.Click += click;
            Controls.Add(btn);
        }

        /// <summary>
        /// 背景画像（枠線を描いた白紙）と単位を渡して背景調整を開き、結果を表示する
        /// </summary>
        private void ShowAdjustBackImage()
        {
            // The bitmap and the dialog are both disposed when the block ends, after the result
            // has been read.
            using (Bitmap bmp = new Bitmap(600, 800))
            using (AdjustBackImageExt dlg = new AdjustBackImageExt())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawRectangle(Pens.Black, 50, 50, 500, 700);
                }
                bmp.SetResolution(96, 96);
                dlg.Image = bmp;
                dlg.Unit = (int)ItiUnit.Milimeter;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    lblResult.Text = string.Format("Offset {0}\nGuide {1}\nApplied objects {2}", dlg.Offset, dlg.GuidPosition, dlg.IsAppliedObjects);
                }
            }
        }

        /// <summary>
        /// 進捗を 0 から 100 まで進め、キャンセルされたかを表示する
        /// </summary>
        private void ShowSortingProgress()
        {
            ItiProgSortingData dlg = new ItiProgSortingData();
            dlg.SetProgressRange(0, 100);
            Timer timer = new Timer() { Interval = 50 };
            int nPos = 0;
            // The tick runs on the UI thread every 50 ms. It stops, disposes the timer and closes
            // the dialog once cancelChk is 1 or 100 positions have been sent.
            timer.Tick += delegate
            {
                if (dlg.cancelChk == 1 || nPos >= 100)
                {
                    timer.Dispose();
                    lblResult.Text = dlg.cancelChk == 1 ? "Sorting cancelled at " + nPos : "Sorting done";
                    dlg.Close();
                    return;
                }
                // The position is sent before the increment, so positions 0 to 99 are set and the
                // 101st tick reports done.
                dlg.SetProgressPos(nPos++);
            };
            dlg.Show(this);
            // Show returns at once, so the timer drives the dialog while this form stays usable.
            timer.Start();
        }
    }
}
