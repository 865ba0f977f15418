/*
 * A window that pages through a list of images one at a time. A picture box fills the client area
 * above a bottom bar that holds the previous and next buttons and a page label. The buttons call
 * ShowPage with the current index minus or plus one, and assigning ImageList starts again at the
 * first page. ShowPage clamps every request into the list, and it disables a button at either end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrelin.dialogs.Background
{
    /// <summary>
    /// ヘルプ画像を一枚ずつめくって表示するウィンドウ
    /// </summary>
    public class JalrelinHelpWnd : Form
    {
        private List<Image> m_listImage = new List<Image>();
        private int m_nPage;
        private PictureBox picture = new PictureBox();
        private Button btnPrev = new Button();
        private Button btnNext = new Button();
        private Label lblPage = new Label();

        public JalrelinHelpWnd(Form owner)
        {
            Owner = owner;
            Text = "Help";
            ClientSize = new Size(480, 400);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            Panel bar = new Panel() { Dock = DockStyle.Bottom, Height = 32 };
            btnPrev.Text = "<";
            btnPrev.SetBounds(4, 4, 40, 24);
            btnPrev.Click += delegate { ShowPage(m_nPage - 1); };
            btnNext.Text = ">";
            btnNext.SetBounds(48, 4, 40, 24);
            btnNext.Click += delegate { ShowPage(m_nPage + 1); };
            lblPage.SetBounds(96, 8, 120, 20);
            bar.Controls.AddRange(new Control[] { btnPrev, btnNext, lblPage });

            picture.Dock = DockStyle.Fill;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            // The bar is added after the fill picture, so docking places the bar at the bottom
            // first and the picture takes the remaining area.
            Controls.Add(picture);
            Controls.Add(bar);
        }

        /// <summary>
        /// 表示する画像（ページ）一覧
        /// </summary>
        public List<Image> ImageList
        {
            get { return m_listImage; }
            set
            {
                // A null list becomes an empty one, so ShowPage and the getter never meet null.
                m_listImage = value ?? new List<Image>();
                ShowPage(0);
            }
        }

        private void ShowPage(int nPage)
        {
            // With no images nothing is shown and m_nPage keeps its old value.
            if (m_listImage.Count == 0)
            {
                return;
            }
            // With 3 images, a request for index 3 becomes 2 and the label shows "3 / 3", while a
            // request for -1 becomes 0.
            m_nPage = Math.Max(0, Math.Min(m_listImage.Count - 1, nPage));
            picture.Image = m_listImage[m_nPage];
            lblPage.Text = string.Format("{0} / {1}", m_nPage + 1, m_listImage.Count);
            btnPrev.Enabled = m_nPage > 0;
            btnNext.Enabled = m_nPage < m_listImage.Count - 1;
        }
    }
}
