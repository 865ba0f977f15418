namespace Selnodor
{
    internal partial class MainFrame
    {
        public MainFrame()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer components with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The menu bar (File, Edit, View, Object, Background), the status bar and the tab control. The pages of the tab
        /// control and their views are made for each page of the document (CreateTabPages).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.itiMenuBar = new System.Windows.Forms.MenuStrip();
            this.menuFile = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuFileOpen = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuFileSave = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuFileSaveAs = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuFileSetTwain = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuFilePrintAdjust = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.toolStripSeparatorBeforeHanko = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileLaunchHanko = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuEdit = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuEditUndo = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuEditRedo = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuEditCopy = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuEditPaste = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuEditDelete = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuView = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuViewGrid = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuViewGrideSnap = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuViewGrideSnapDirection = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuViewGrideSnapDirectionLeftTop = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuViewGrideSnapDirectionRightTop = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuViewGrideSnapDirectionLeftBottom = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuViewGrideSnapDirectionRightBottom = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObject = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectNewText = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectNewShape = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeNewLine = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeRect = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeRound = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeRoundRect = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeStar = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeDiamond = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeHeart = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeCheck1 = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuObjectShapeCheck2 = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.menuObjectRecognizeTable = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuBackground = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuBackgroundFromFile = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.menuBackgroundFromScanner = new Selnodor.PropSheet.Commons.CustomToolStripItem();
            this.itiStatusBar = new System.Windows.Forms.StatusStrip();
            this.statusHelp = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusImageSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusPaperSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl = new Crownwood.Magic.Controls.TabControl();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.itiMenuBar.SuspendLayout();
            this.itiStatusBar.SuspendLayout();
            this.SuspendLayout();
            //
            // itiMenuBar
            //
            this.itiMenuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuView,
            this.menuObject,
            this.menuBackground});
            this.itiMenuBar.Location = new System.Drawing.Point(0, 0);
            this.itiMenuBar.Name = "itiMenuBar";
            this.itiMenuBar.TabIndex = 0;
            //
            // menuFile
            //
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileOpen,
            this.menuFileSave,
            this.menuFileSaveAs,
            this.menuFileSetTwain,
            this.menuFilePrintAdjust,
            this.toolStripSeparatorBeforeHanko,
            this.menuFileLaunchHanko});
            this.menuFile.Name = "menuFile";
            this.menuFile.Text = "ファイル(&F)";
            //
            // menuFileOpen
            //
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuFileOpen.Text = "開く(&O)...";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            //
            // menuFileSave
            //
            this.menuFileSave.Name = "menuFileSave";
            this.menuFileSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuFileSave.Text = "上書き保存(&S)";
            this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
            //
            // menuFileSaveAs
            //
            this.menuFileSaveAs.Name = "menuFileSaveAs";
            this.menuFileSaveAs.Text = "名前を付けて保存(&A)...";
            this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
            //
            // menuFileSetTwain
            //
            this.menuFileSetTwain.Name = "menuFileSetTwain";
            this.menuFileSetTwain.Text = "スキャナの選択(&T)...";
            this.menuFileSetTwain.Click += new System.EventHandler(this.menuFileSetTwain_Click);
            //
            // menuFilePrintAdjust
            //
            this.menuFilePrintAdjust.Name = "menuFilePrintAdjust";
            this.menuFilePrintAdjust.Text = "印刷位置の自動調整(&J)...";
            this.menuFilePrintAdjust.Click += new System.EventHandler(this.menuFilePrintAdjust_Click);
            //
            // menuFileLaunchHanko
            //
            this.menuFileLaunchHanko.Name = "menuFileLaunchHanko";
            this.menuFileLaunchHanko.Text = "ハンコ作成(&H)...";
            this.menuFileLaunchHanko.Click += new System.EventHandler(this.menuFileLaunchHanko_Click);
            //
            // menuEdit
            //
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditUndo,
            this.menuEditRedo,
            this.toolStripSeparator5,
            this.menuEditCopy,
            this.menuEditPaste,
            this.menuEditDelete});
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Text = "編集(&E)";
            //
            // menuEditUndo
            //
            this.menuEditUndo.Name = "menuEditUndo";
            this.menuEditUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.menuEditUndo.Text = "元に戻す(&U)";
            this.menuEditUndo.Click += new System.EventHandler(this.menuEditUndo_Click);
            //
            // menuEditRedo
            //
            this.menuEditRedo.Name = "menuEditRedo";
            this.menuEditRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.menuEditRedo.Text = "やり直し(&R)";
            this.menuEditRedo.Click += new System.EventHandler(this.menuEditRedo_Click);
            //
            // menuEditCopy
            //
            this.menuEditCopy.Name = "menuEditCopy";
            this.menuEditCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuEditCopy.Text = "コピー(&C)";
            this.menuEditCopy.Click += new System.EventHandler(this.menuEditCopy_Click);
            //
            // menuEditPaste
            //
            this.menuEditPaste.Name = "menuEditPaste";
            this.menuEditPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.menuEditPaste.Text = "貼り付け(&P)";
            this.menuEditPaste.Click += new System.EventHandler(this.menuEditPaste_Click);
            //
            // menuEditDelete
            //
            this.menuEditDelete.Name = "menuEditDelete";
            this.menuEditDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.menuEditDelete.Text = "削除(&D)";
            this.menuEditDelete.Click += new System.EventHandler(this.menuEditDelete_Click);
            //
            // menuView
            //
            this.menuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewGrid,
            this.menuViewGrideSnap,
            this.menuViewGrideSnapDirection});
            this.menuView.Name = "menuView";
            this.menuView.Text = "表示(&V)";
            //
            // menuViewGrid
            //
            this.menuViewGrid.Name = "menuViewGrid";
            this.menuViewGrid.Text = "グリッド(&G)";
            this.menuViewGrid.Click += new System.EventHandler(this.menuViewGrid_Click);
            //
            // menuViewGrideSnap
            //
            this.menuViewGrideSnap.Name = "menuViewGrideSnap";
            this.menuViewGrideSnap.Text = "グリッドにスナップ(&S)";
            this.menuViewGrideSnap.Click += new System.EventHandler(this.menuViewGrideSnap_Click);
            //
            // menuViewGrideSnapDirection
            //
            this.menuViewGrideSnapDirection.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuViewGrideSnapDirectionLeftTop,
            this.menuViewGrideSnapDirectionRightTop,
            this.menuViewGrideSnapDirectionLeftBottom,
            this.menuViewGrideSnapDirectionRightBottom});
            this.menuViewGrideSnapDirection.Name = "menuViewGrideSnapDirection";
            this.menuViewGrideSnapDirection.Text = "スナップの方向(&D)";
            //
            // menuViewGrideSnapDirectionLeftTop
            //
            this.menuViewGrideSnapDirectionLeftTop.Name = "menuViewGrideSnapDirectionLeftTop";
            this.menuViewGrideSnapDirectionLeftTop.Tag = Selnodor.ItiGridSnapDirection.LeftTop;
            this.menuViewGrideSnapDirectionLeftTop.Text = "左上(&1)";
            this.menuViewGrideSnapDirectionLeftTop.Click += new System.EventHandler(this.menuViewGrideSnapDirection_Click);
            //
            // menuViewGrideSnapDirectionRightTop
            //
            this.menuViewGrideSnapDirectionRightTop.Name = "menuViewGrideSnapDirectionRightTop";
            this.menuViewGrideSnapDirectionRightTop.Tag = Selnodor.ItiGridSnapDirection.RightTop;
            this.menuViewGrideSnapDirectionRightTop.Text = "右上(&2)";
            this.menuViewGrideSnapDirectionRightTop.Click += new System.EventHandler(this.menuViewGrideSnapDirection_Click);
            //
            // menuViewGrideSnapDirectionLeftBottom
            //
            this.menuViewGrideSnapDirectionLeftBottom.Name = "menuViewGrideSnapDirectionLeftBottom";
            this.menuViewGrideSnapDirectionLeftBottom.Tag = Selnodor.ItiGridSnapDirection.LeftBottom;
            this.menuViewGrideSnapDirectionLeftBottom.Text = "左下(&3)";
            this.menuViewGrideSnapDirectionLeftBottom.Click += new System.EventHandler(this.menuViewGrideSnapDirection_Click);
            //
            // menuViewGrideSnapDirectionRightBottom
            //
            this.menuViewGrideSnapDirectionRightBottom.Name = "menuViewGrideSnapDirectionRightBottom";
            this.menuViewGrideSnapDirectionRightBottom.Tag = Selnodor.ItiGridSnapDirection.RightBottom;
            this.menuViewGrideSnapDirectionRightBottom.Text = "右下(&4)";
            this.menuViewGrideSnapDirectionRightBottom.Click += new System.EventHandler(this.menuViewGrideSnapDirection_Click);
            //
            // menuObject
            //
            this.menuObject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuObjectNewText,
            this.menuObjectNewShape,
            this.toolStripSeparator21,
            this.menuObjectRecognizeTable});
            this.menuObject.Name = "menuObject";
            this.menuObject.Text = "オブジェクト(&O)";
            //
            // menuObjectNewText
            //
            this.menuObjectNewText.Name = "menuObjectNewText";
            this.menuObjectNewText.Text = "新規文字(&T)";
            this.menuObjectNewText.Click += new System.EventHandler(this.menuObjectNewText_Click);
            //
            // menuObjectNewShape
            //
            this.menuObjectNewShape.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuObjectShapeNewLine,
            this.menuObjectShapeRect,
            this.menuObjectShapeRound,
            this.menuObjectShapeRoundRect,
            this.menuObjectShapeStar,
            this.menuObjectShapeDiamond,
            this.menuObjectShapeHeart,
            this.menuObjectShapeCheck1,
            this.menuObjectShapeCheck2});
            this.menuObjectNewShape.Name = "menuObjectNewShape";
            this.menuObjectNewShape.Text = "新規図形(&S)";
            //
            // menuObjectShapeNewLine
            //
            this.menuObjectShapeNewLine.Name = "menuObjectShapeNewLine";
            this.menuObjectShapeNewLine.Tag = Selnodor.Objects.ItiKindShape.line;
            this.menuObjectShapeNewLine.Text = "直線(&L)";
            this.menuObjectShapeNewLine.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectShapeRect
            //
            this.menuObjectShapeRect.Name = "menuObjectShapeRect";
            this.menuObjectShapeRect.Tag = Selnodor.Objects.ItiKindShape.rectangle;
            this.menuObjectShapeRect.Text = "四角形(&R)";
            this.menuObjectShapeRect.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectShapeRound
            //
            this.menuObjectShapeRound.Name = "menuObjectShapeRound";
            this.menuObjectShapeRound.Tag = Selnodor.Objects.ItiKindShape.ellipse;
            this.menuObjectShapeRound.Text = "楕円(&E)";
            this.menuObjectShapeRound.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectShapeRoundRect
            //
            this.menuObjectShapeRoundRect.Name = "menuObjectShapeRoundRect";
            this.menuObjectShapeRoundRect.Tag = Selnodor.Objects.ItiKindShape.roundedrectangle;
            this.menuObjectShapeRoundRect.Text = "丸い四角形(&O)";
            this.menuObjectShapeRoundRect.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectShapeStar
            //
            this.menuObjectShapeStar.Name = "menuObjectShapeStar";
            this.menuObjectShapeStar.Tag = Selnodor.Objects.ItiKindShape.star;
            this.menuObjectShapeStar.Text = "星形(&S)";
            this.menuObjectShapeStar.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectShapeDiamond
            //
            this.menuObjectShapeDiamond.Name = "menuObjectShapeDiamond";
            this.menuObjectShapeDiamond.Tag = Selnodor.Objects.ItiKindShape.diamond;
            this.menuObjectShapeDiamond.Text = "ひし形(&D)";
            this.menuObjectShapeDiamond.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectShapeHeart
            //
            this.menuObjectShapeHeart.Name = "menuObjectShapeHeart";
            this.menuObjectShapeHeart.Tag = Selnodor.Objects.ItiKindShape.heart;
            this.menuObjectShapeHeart.Text = "ハート形(&H)";
            this.menuObjectShapeHeart.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectShapeCheck1
            //
            this.menuObjectShapeCheck1.Name = "menuObjectShapeCheck1";
            this.menuObjectShapeCheck1.Tag = Selnodor.Objects.ItiKindShape.check1;
            this.menuObjectShapeCheck1.Text = "チェックマーク１(&1)";
            this.menuObjectShapeCheck1.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectShapeCheck2
            //
            this.menuObjectShapeCheck2.Name = "menuObjectShapeCheck2";
            this.menuObjectShapeCheck2.Tag = Selnodor.Objects.ItiKindShape.check2;
            this.menuObjectShapeCheck2.Text = "チェックマーク２(&2)";
            this.menuObjectShapeCheck2.Click += new System.EventHandler(this.menuObjectNewShape_Click);
            //
            // menuObjectRecognizeTable
            //
            this.menuObjectRecognizeTable.Name = "menuObjectRecognizeTable";
            this.menuObjectRecognizeTable.Text = "自動表認識(&R)...";
            this.menuObjectRecognizeTable.Click += new System.EventHandler(this.menuObjectRecognizeTable_Click);
            //
            // menuBackground
            //
            this.menuBackground.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBackgroundFromFile,
            this.menuBackgroundFromScanner});
            this.menuBackground.Name = "menuBackground";
            this.menuBackground.Text = "背景(&B)";
            //
            // menuBackgroundFromFile
            //
            this.menuBackgroundFromFile.Name = "menuBackgroundFromFile";
            this.menuBackgroundFromFile.Text = "ファイルから(&F)...";
            this.menuBackgroundFromFile.Click += new System.EventHandler(this.menuBackgroundFromFile_Click);
            //
            // menuBackgroundFromScanner
            //
            this.menuBackgroundFromScanner.Name = "menuBackgroundFromScanner";
            this.menuBackgroundFromScanner.Text = "スキャナから読み込み(&S)...";
            this.menuBackgroundFromScanner.Click += new System.EventHandler(this.menuBackgroundFromScanner_Click);
            //
            // itiStatusBar
            //
            this.itiStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusHelp,
            this.statusImageSize,
            this.statusPaperSize});
            this.itiStatusBar.AutoSize = false;
            this.itiStatusBar.Name = "itiStatusBar";
            this.itiStatusBar.TabIndex = 2;
            //
            // statusHelp
            //
            this.statusHelp.Name = "statusHelp";
            this.statusHelp.Spring = true;
            this.statusHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // statusImageSize
            //
            this.statusImageSize.Name = "statusImageSize";
            //
            // statusPaperSize
            //
            this.statusPaperSize.Name = "statusPaperSize";
            //
            // tabControl
            //
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectionChanged += new System.EventHandler(this.tabControl_SelectionChanged);
            //
            // printDocument
            //
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            //
            // MainFrame
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1024, 720);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.itiStatusBar);
            this.Controls.Add(this.itiMenuBar);
            this.KeyPreview = true;
            this.MainMenuStrip = this.itiMenuBar;
            this.Name = "MainFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selnodor";
            this.Load += new System.EventHandler(this.MainFrame_Load);
            this.Shown += new System.EventHandler(this.MainFrame_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFrame_KeyDown);
            this.itiMenuBar.ResumeLayout(false);
            this.itiMenuBar.PerformLayout();
            this.itiStatusBar.ResumeLayout(false);
            this.itiStatusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
