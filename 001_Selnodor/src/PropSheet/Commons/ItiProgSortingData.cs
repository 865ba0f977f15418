/*
 * A fixed, non-activating sort progress dialog: callers set the range, push positions, and poll
 * cancelChk, which the cancel button sets to 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Selnodor.PropSheet.Commons
{
    public class ItiProgSortingData : Form
    {
        private IContainer components;
        private ProgressBar progressBar1;
        private Button cancelBtn;

        /// <summary>
        /// Starts at 0 and only changes to 1. Nothing here resets it.
        /// </summary>
        public int cancelChk;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.cancelBtn = new Button();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(-2, 14);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(329, 28);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 0;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = AnchorStyles.Right;
            this.cancelBtn.DialogResult = DialogResult.Cancel;
            this.cancelBtn.Location = new Point(112, 50);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new Size(87, 25);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "キャンセル";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new EventHandler(this.cancelBtn_Click);
            // 
            // ItiProgSortingData
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(323, 82);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ItiProgSortingData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "オブジェクトリストの並べ替え中。。。";
            this.ResumeLayout(false);
        }

        protected override bool ShowWithoutActivation
        {
            // Returning true lets the dialog show without taking focus.
            get { return true; }
        }

        public void SetProgressRange(int nMinValue, int nMaxValue)
        {
            progressBar1.Minimum = nMinValue;
            progressBar1.Maximum = nMaxValue;
        }

        public void SetProgressPos(int nValue)
        {
            progressBar1.Value = nValue;
            // With Step 1, range 0–10 and nValue 3, the bar shows 4, capped at Maximum.
            progressBar1.PerformStep();
        }

        public ItiProgSortingData()
        {
            InitializeComponent();
            // Runs after InitializeComponent so it replaces the fonts set there.
            Selnodor.MainClasses.SelnodorLib.ResetControlFont(this);
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.cancelChk = 1;
        }
    }
}
