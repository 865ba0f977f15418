using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Selnodor;
using Selnodor.Objects;
using Selnodor.PropSheet;

namespace Selnodor.PropSheet
{
	/// <summary>
	/// ハンコ作成ダイアログ
	/// </summary>
	public class ItiHankoDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose( bool disposing )
		{
            if( disposing && (components != null) ) {
                components.Dispose();
            }
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItiHankoDlg));
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("", 0);
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem("", 1);
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("", 2);
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem("", 3);
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem("", 4);
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem("", 5);
            System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem("", 6);
            System.Windows.Forms.ListViewItem listViewItem20 = new System.Windows.Forms.ListViewItem("", 7);
            System.Windows.Forms.ListViewItem listViewItem21 = new System.Windows.Forms.ListViewItem("", 8);
            System.Windows.Forms.ListViewItem listViewItem22 = new System.Windows.Forms.ListViewItem("", 9);
            System.Windows.Forms.ListViewItem listViewItem23 = new System.Windows.Forms.ListViewItem("", 10);
            System.Windows.Forms.ListViewItem listViewItem24 = new System.Windows.Forms.ListViewItem("", 11);
            this.btnSend = new System.Windows.Forms.Button();
            this.panelToolBar = new System.Windows.Forms.Panel();
            this.itiStatusBar = new System.Windows.Forms.StatusStrip();
            this.statusHelp = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusImageSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusImageDPI = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusTableSize = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusIsKANA = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusCAPSLOCK = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusNUM = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusSCROLL = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.ContainerAll = new System.Windows.Forms.SplitContainer();
            this.tabProperty = new System.Windows.Forms.TabControl();
            this.tabStyle = new System.Windows.Forms.TabPage();
            this.panelStyleTabInfo = new System.Windows.Forms.Panel();
            this.grpBoxHankoSize = new System.Windows.Forms.GroupBox();
            this.btnStyleSmall = new System.Windows.Forms.Button();
            this.btnStyleBig = new System.Windows.Forms.Button();
            this.btnStyleMedium = new System.Windows.Forms.Button();
            this.btnStyleApply = new System.Windows.Forms.Button();
            this.btnSelectColor = new System.Windows.Forms.Button();
            this.hankoStyleItiListView = new System.Windows.Forms.ListView();
            this.imageListStyle = new System.Windows.Forms.ImageList(this.components);
            this.tabImage = new System.Windows.Forms.TabPage();
            this.lblDensity = new System.Windows.Forms.Label();
            this.chkNegative = new System.Windows.Forms.CheckBox();
            this.txtThreshold = new System.Windows.Forms.TextBox();
            this.trackThreshold = new System.Windows.Forms.TrackBar();
            this.btnImageApply = new System.Windows.Forms.Button();
            this.btnImageClear = new System.Windows.Forms.Button();
            this.pictureThumbnail = new System.Windows.Forms.PictureBox();
            this.listFileImages = new System.Windows.Forms.ListBox();
            this.btnBrowseImage = new System.Windows.Forms.Button();
            this.txtBitmapPath = new System.Windows.Forms.TextBox();
            this.tabText = new System.Windows.Forms.TabPage();
            this.rd_v_justify = new System.Windows.Forms.RadioButton();
            this.rd_v_center = new System.Windows.Forms.RadioButton();
            this.rd_v_bottom = new System.Windows.Forms.RadioButton();
            this.rd_v_top = new System.Windows.Forms.RadioButton();
            this.lblLineSpace = new System.Windows.Forms.Label();
            this.lblColumnPosition = new System.Windows.Forms.Label();
            this.rd_h_justify = new System.Windows.Forms.RadioButton();
            this.radioButtonFontDirectVertical = new System.Windows.Forms.RadioButton();
            this.rd_h_right = new System.Windows.Forms.RadioButton();
            this.labelFontDirection = new System.Windows.Forms.Label();
            this.rd_h_center = new System.Windows.Forms.RadioButton();
            this.rd_h_left = new System.Windows.Forms.RadioButton();
            this.radioButtonFontDirectNormal = new System.Windows.Forms.RadioButton();
            this.lblRowPosition = new System.Windows.Forms.Label();
            this.labelFontDirection_Background = new System.Windows.Forms.PictureBox();
            this.labelFontDirection_Suffix = new System.Windows.Forms.PictureBox();
            this.lblTextSpace = new System.Windows.Forms.Label();
            this.labelFontStyle = new System.Windows.Forms.Label();
            this.labelFontStyle_Background = new System.Windows.Forms.PictureBox();
            this.labelFontStyle_Suffix = new System.Windows.Forms.PictureBox();
            this.checkBoxFontUnderline = new System.Windows.Forms.CheckBox();
            this.labelFontSize = new System.Windows.Forms.Label();
            this.checkBoxFontStrike = new System.Windows.Forms.CheckBox();
            this.checkBoxFontItalic = new System.Windows.Forms.CheckBox();
            this.labelFontSize_Background = new System.Windows.Forms.PictureBox();
            this.labelFontSize_Suffix = new System.Windows.Forms.PictureBox();
            this.checkBoxFontBold = new System.Windows.Forms.CheckBox();
            this.checkBoxFontSizeAuto = new System.Windows.Forms.CheckBox();
            this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
            this.labelFont = new System.Windows.Forms.Label();
            this.labelFont_Background = new System.Windows.Forms.PictureBox();
            this.labelFont_Suffix = new System.Windows.Forms.PictureBox();
            this.comboBoxFontName = new System.Windows.Forms.ComboBox();
            this.btnTextApply = new System.Windows.Forms.Button();
            this.btnTextClear = new System.Windows.Forms.Button();
            this.txtInputMain = new System.Windows.Forms.TextBox();
            this.tabPen = new System.Windows.Forms.TabPage();
            this.lblPenThickness = new System.Windows.Forms.Label();
            this.btnPenRedo = new System.Windows.Forms.Button();
            this.btnPenUndo = new System.Windows.Forms.Button();
            this.btnPenClear = new System.Windows.Forms.Button();
            this.txtPenThickness = new System.Windows.Forms.TextBox();
            this.trackPenSize = new System.Windows.Forms.TrackBar();
            this.chkErase = new System.Windows.Forms.CheckBox();
            this.chkPen = new System.Windows.Forms.CheckBox();
            this.panelToolBarContainer = new System.Windows.Forms.Panel();
            this.chkPenTab = new System.Windows.Forms.CheckBox();
            this.chkTextTab = new System.Windows.Forms.CheckBox();
            this.chkImageTab = new System.Windows.Forms.CheckBox();
            this.chkStyleTab = new System.Windows.Forms.CheckBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileNewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fileSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileImageSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.fileCloseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hankoColorDialog = new System.Windows.Forms.ColorDialog();
            this.numericUpDownLetterDistance = new Selnodor.Extension.NumericUpDownEx();
            this.numericUpDownLineSpace = new Selnodor.Extension.NumericUpDownEx();
            this.LayoutPane = new Selnodor.ItiTableLayoutPanel();
            this.WorkspacePanelObject = new System.Windows.Forms.Panel();
            this.Workspace = new System.Windows.Forms.PictureBox();
            this.itiHScrollBar1 = new Selnodor.MainClasses.ItiHScrollBar();
            this.itiVScrollBar1 = new Selnodor.MainClasses.ItiVScrollBar();
            this.ribbonPanel8 = new RibbonStyle.RibbonPanel();
            this.ribbonPanel7 = new RibbonStyle.RibbonPanel();
            this.btnSpaceLess = new System.Windows.Forms.Button();
            this.lblSpace = new System.Windows.Forms.Label();
            this.btnSpaceMore = new System.Windows.Forms.Button();
            this.ribbonPanel6 = new RibbonStyle.RibbonPanel();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.lblZoomInOut = new System.Windows.Forms.Label();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.ribbonPanel5 = new RibbonStyle.RibbonPanel();
            this.btnReverseRight = new System.Windows.Forms.Button();
            this.btnReverseLeft = new System.Windows.Forms.Button();
            this.lblReverse = new System.Windows.Forms.Label();
            this.ribbonPanel4 = new RibbonStyle.RibbonPanel();
            this.lblRotate = new System.Windows.Forms.Label();
            this.btnRotateRight = new System.Windows.Forms.Button();
            this.btnRotateLeft = new System.Windows.Forms.Button();
            this.ribbonPanel3 = new RibbonStyle.RibbonPanel();
            this.btnMoveBottom = new System.Windows.Forms.Button();
            this.btnMoveTop = new System.Windows.Forms.Button();
            this.btnMoveRight = new System.Windows.Forms.Button();
            this.btnMoveLeft = new System.Windows.Forms.Button();
            this.lblMove = new System.Windows.Forms.Label();
            this.ribbonPanel2 = new RibbonStyle.RibbonPanel();
            this.labelKasure = new System.Windows.Forms.Label();
            this.sliderKasure = new System.Windows.Forms.TrackBar();
            this.ribbonPanel1 = new RibbonStyle.RibbonPanel();
            this.cmbStyleZoom = new System.Windows.Forms.ComboBox();
            this.btnStyleZoomIn = new System.Windows.Forms.Button();
            this.lblStyleZoom = new System.Windows.Forms.Label();
            this.btnStyleZoomOut = new System.Windows.Forms.Button();
            this.panelToolBar.SuspendLayout();
            this.itiStatusBar.SuspendLayout();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerAll)).BeginInit();
            this.ContainerAll.Panel1.SuspendLayout();
            this.ContainerAll.Panel2.SuspendLayout();
            this.ContainerAll.SuspendLayout();
            this.tabProperty.SuspendLayout();
            this.tabStyle.SuspendLayout();
            this.panelStyleTabInfo.SuspendLayout();
            this.grpBoxHankoSize.SuspendLayout();
            this.tabImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureThumbnail)).BeginInit();
            this.tabText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontDirection_Background)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontDirection_Suffix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontStyle_Background)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontStyle_Suffix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontSize_Background)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontSize_Suffix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFont_Background)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFont_Suffix)).BeginInit();
            this.tabPen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackPenSize)).BeginInit();
            this.panelToolBarContainer.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLetterDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineSpace)).BeginInit();
            this.LayoutPane.SuspendLayout();
            this.WorkspacePanelObject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Workspace)).BeginInit();
            this.ribbonPanel7.SuspendLayout();
            this.ribbonPanel6.SuspendLayout();
            this.ribbonPanel5.SuspendLayout();
            this.ribbonPanel4.SuspendLayout();
            this.ribbonPanel3.SuspendLayout();
            this.ribbonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderKasure)).BeginInit();
            this.ribbonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(831, 20);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(182, 30);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "作成したハンコをSelnodorに送る";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSendItipro_Click);
            // 
            // panelToolBar
            // 
            this.panelToolBar.Controls.Add(this.ribbonPanel8);
            this.panelToolBar.Controls.Add(this.ribbonPanel7);
            this.panelToolBar.Controls.Add(this.ribbonPanel6);
            this.panelToolBar.Controls.Add(this.ribbonPanel5);
            this.panelToolBar.Controls.Add(this.ribbonPanel4);
            this.panelToolBar.Controls.Add(this.ribbonPanel3);
            this.panelToolBar.Controls.Add(this.ribbonPanel2);
            this.panelToolBar.Controls.Add(this.ribbonPanel1);
            this.panelToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelToolBar.Location = new System.Drawing.Point(0, 50);
            this.panelToolBar.Name = "panelToolBar";
            this.panelToolBar.Size = new System.Drawing.Size(1016, 90);
            this.panelToolBar.TabIndex = 7;
            // 
            // itiStatusBar
            // 
            this.itiStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusHelp,
            this.statusImageSize,
            this.statusImageDPI,
            this.statusTableSize,
            this.statusIsKANA,
            this.statusCAPSLOCK,
            this.statusNUM,
            this.statusSCROLL});
            this.itiStatusBar.Location = new System.Drawing.Point(0, 712);
            this.itiStatusBar.Name = "itiStatusBar";
            this.itiStatusBar.Size = new System.Drawing.Size(1016, 22);
            this.itiStatusBar.TabIndex = 9;
            this.itiStatusBar.Text = "statusStrip1";
            // 
            // statusHelp
            // 
            this.statusHelp.Name = "statusHelp";
            this.statusHelp.Size = new System.Drawing.Size(973, 17);
            this.statusHelp.Spring = true;
            this.statusHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusImageSize
            // 
            this.statusImageSize.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusImageSize.Name = "statusImageSize";
            this.statusImageSize.Size = new System.Drawing.Size(4, 17);
            // 
            // statusImageDPI
            // 
            this.statusImageDPI.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusImageDPI.Name = "statusImageDPI";
            this.statusImageDPI.Size = new System.Drawing.Size(4, 17);
            // 
            // statusTableSize
            // 
            this.statusTableSize.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusTableSize.Name = "statusTableSize";
            this.statusTableSize.Size = new System.Drawing.Size(4, 17);
            // 
            // statusIsKANA
            // 
            this.statusIsKANA.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusIsKANA.Name = "statusIsKANA";
            this.statusIsKANA.Size = new System.Drawing.Size(4, 17);
            // 
            // statusCAPSLOCK
            // 
            this.statusCAPSLOCK.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusCAPSLOCK.Name = "statusCAPSLOCK";
            this.statusCAPSLOCK.Size = new System.Drawing.Size(4, 17);
            // 
            // statusNUM
            // 
            this.statusNUM.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusNUM.Name = "statusNUM";
            this.statusNUM.Size = new System.Drawing.Size(4, 17);
            // 
            // statusSCROLL
            // 
            this.statusSCROLL.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.statusSCROLL.Name = "statusSCROLL";
            this.statusSCROLL.Size = new System.Drawing.Size(4, 17);
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.ContainerAll);
            this.panelMain.Controls.Add(this.panelToolBarContainer);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1016, 712);
            this.panelMain.TabIndex = 11;
            // 
            // ContainerAll
            // 
            this.ContainerAll.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ContainerAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ContainerAll.Location = new System.Drawing.Point(0, 140);
            this.ContainerAll.Name = "ContainerAll";
            // 
            // ContainerAll.Panel1
            // 
            this.ContainerAll.Panel1.Controls.Add(this.tabProperty);
            this.ContainerAll.Panel1.SizeChanged += new System.EventHandler(this.ResizeSplitContainer);
            // 
            // ContainerAll.Panel2
            // 
            this.ContainerAll.Panel2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ContainerAll.Panel2.Controls.Add(this.LayoutPane);
            this.ContainerAll.Panel2.SizeChanged += new System.EventHandler(this.ResizeSplitContainer);
            this.ContainerAll.Panel2MinSize = 16;
            this.ContainerAll.Size = new System.Drawing.Size(1016, 572);
            this.ContainerAll.SplitterDistance = 330;
            this.ContainerAll.TabIndex = 1;
            // 
            // tabProperty
            // 
            this.tabProperty.Controls.Add(this.tabStyle);
            this.tabProperty.Controls.Add(this.tabImage);
            this.tabProperty.Controls.Add(this.tabText);
            this.tabProperty.Controls.Add(this.tabPen);
            this.tabProperty.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabProperty.Location = new System.Drawing.Point(0, 0);
            this.tabProperty.Name = "tabProperty";
            this.tabProperty.SelectedIndex = 0;
            this.tabProperty.Size = new System.Drawing.Size(330, 605);
            this.tabProperty.TabIndex = 0;
            // 
            // tabStyle
            // 
            this.tabStyle.Controls.Add(this.panelStyleTabInfo);
            this.tabStyle.Controls.Add(this.btnSelectColor);
            this.tabStyle.Controls.Add(this.hankoStyleItiListView);
            this.tabStyle.Location = new System.Drawing.Point(4, 22);
            this.tabStyle.Name = "tabStyle";
            this.tabStyle.Padding = new System.Windows.Forms.Padding(3);
            this.tabStyle.Size = new System.Drawing.Size(322, 579);
            this.tabStyle.TabIndex = 0;
            this.tabStyle.Text = "ハンコの形";
            this.tabStyle.UseVisualStyleBackColor = true;
            // 
            // panelStyleTabInfo
            // 
            this.panelStyleTabInfo.Controls.Add(this.grpBoxHankoSize);
            this.panelStyleTabInfo.Controls.Add(this.btnStyleApply);
            this.panelStyleTabInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelStyleTabInfo.Location = new System.Drawing.Point(3, 390);
            this.panelStyleTabInfo.Name = "panelStyleTabInfo";
            this.panelStyleTabInfo.Size = new System.Drawing.Size(316, 100);
            this.panelStyleTabInfo.TabIndex = 3;
            // 
            // grpBoxHankoSize
            // 
            this.grpBoxHankoSize.Controls.Add(this.btnStyleSmall);
            this.grpBoxHankoSize.Controls.Add(this.btnStyleBig);
            this.grpBoxHankoSize.Controls.Add(this.btnStyleMedium);
            this.grpBoxHankoSize.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpBoxHankoSize.Location = new System.Drawing.Point(0, 34);
            this.grpBoxHankoSize.Name = "grpBoxHankoSize";
            this.grpBoxHankoSize.Size = new System.Drawing.Size(316, 66);
            this.grpBoxHankoSize.TabIndex = 2;
            this.grpBoxHankoSize.TabStop = false;
            this.grpBoxHankoSize.Text = "はんこのサイズ";
            // 
            // btnStyleSmall
            // 
            this.btnStyleSmall.Location = new System.Drawing.Point(195, 29);
            this.btnStyleSmall.Name = "btnStyleSmall";
            this.btnStyleSmall.Size = new System.Drawing.Size(52, 23);
            this.btnStyleSmall.TabIndex = 1;
            this.btnStyleSmall.Text = "小";
            this.btnStyleSmall.UseVisualStyleBackColor = true;
            // 
            // btnStyleBig
            // 
            this.btnStyleBig.Location = new System.Drawing.Point(55, 29);
            this.btnStyleBig.Name = "btnStyleBig";
            this.btnStyleBig.Size = new System.Drawing.Size(52, 23);
            this.btnStyleBig.TabIndex = 1;
            this.btnStyleBig.Text = "大";
            this.btnStyleBig.UseVisualStyleBackColor = true;
            // 
            // btnStyleMedium
            // 
            this.btnStyleMedium.Location = new System.Drawing.Point(127, 29);
            this.btnStyleMedium.Name = "btnStyleMedium";
            this.btnStyleMedium.Size = new System.Drawing.Size(52, 23);
            this.btnStyleMedium.TabIndex = 1;
            this.btnStyleMedium.Text = "中";
            this.btnStyleMedium.UseVisualStyleBackColor = true;
            // 
            // btnStyleApply
            // 
            this.btnStyleApply.Location = new System.Drawing.Point(238, 3);
            this.btnStyleApply.Name = "btnStyleApply";
            this.btnStyleApply.Size = new System.Drawing.Size(75, 23);
            this.btnStyleApply.TabIndex = 1;
            this.btnStyleApply.Text = "適用";
            this.btnStyleApply.UseVisualStyleBackColor = true;
            this.btnStyleApply.Click += new System.EventHandler(this.btnStyleApply_Click);
            // 
            // btnSelectColor
            // 
            this.btnSelectColor.Location = new System.Drawing.Point(241, 519);
            this.btnSelectColor.Name = "btnSelectColor";
            this.btnSelectColor.Size = new System.Drawing.Size(75, 23);
            this.btnSelectColor.TabIndex = 1;
            this.btnSelectColor.Text = "はんこの色";
            this.btnSelectColor.UseVisualStyleBackColor = true;
            this.btnSelectColor.Click += new System.EventHandler(this.btnSelectColor_Click);
            // 
            // hankoStyleItiListView
            // 
            this.hankoStyleItiListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hankoStyleItiListView.Dock = System.Windows.Forms.DockStyle.Top;
            this.hankoStyleItiListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listViewItem13.StateImageIndex = 0;
            listViewItem14.StateImageIndex = 0;
            listViewItem15.StateImageIndex = 0;
            listViewItem16.StateImageIndex = 0;
            listViewItem17.StateImageIndex = 0;
            listViewItem18.StateImageIndex = 0;
            listViewItem19.StateImageIndex = 0;
            listViewItem20.StateImageIndex = 0;
            listViewItem21.StateImageIndex = 0;
            listViewItem22.StateImageIndex = 0;
            listViewItem23.StateImageIndex = 0;
            listViewItem24.StateImageIndex = 0;
            this.hankoStyleItiListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18,
            listViewItem19,
            listViewItem20,
            listViewItem21,
            listViewItem22,
            listViewItem23,
            listViewItem24});
            this.hankoStyleItiListView.LargeImageList = this.imageListStyle;
            this.hankoStyleItiListView.Location = new System.Drawing.Point(3, 3);
            this.hankoStyleItiListView.Margin = new System.Windows.Forms.Padding(0);
            this.hankoStyleItiListView.Name = "hankoStyleItiListView";
            this.hankoStyleItiListView.Size = new System.Drawing.Size(316, 387);
            this.hankoStyleItiListView.SmallImageList = this.imageListStyle;
            this.hankoStyleItiListView.TabIndex = 0;
            this.hankoStyleItiListView.TileSize = new System.Drawing.Size(140, 78);
            this.hankoStyleItiListView.UseCompatibleStateImageBehavior = false;
            // 
            // imageListStyle
            // 
            this.imageListStyle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStyle.ImageStream")));
            this.imageListStyle.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStyle.Images.SetKeyName(0, "style1.png");
            this.imageListStyle.Images.SetKeyName(1, "style2.png");
            this.imageListStyle.Images.SetKeyName(2, "style3.png");
            this.imageListStyle.Images.SetKeyName(3, "style4.png");
            this.imageListStyle.Images.SetKeyName(4, "style5.png");
            this.imageListStyle.Images.SetKeyName(5, "style6.png");
            this.imageListStyle.Images.SetKeyName(6, "style7.png");
            this.imageListStyle.Images.SetKeyName(7, "style8.png");
            this.imageListStyle.Images.SetKeyName(8, "style9.png");
            this.imageListStyle.Images.SetKeyName(9, "style10.png");
            this.imageListStyle.Images.SetKeyName(10, "style11.png");
            this.imageListStyle.Images.SetKeyName(11, "style12.png");
            // 
            // tabImage
            // 
            this.tabImage.Controls.Add(this.lblDensity);
            this.tabImage.Controls.Add(this.chkNegative);
            this.tabImage.Controls.Add(this.txtThreshold);
            this.tabImage.Controls.Add(this.trackThreshold);
            this.tabImage.Controls.Add(this.btnImageApply);
            this.tabImage.Controls.Add(this.btnImageClear);
            this.tabImage.Controls.Add(this.pictureThumbnail);
            this.tabImage.Controls.Add(this.listFileImages);
            this.tabImage.Controls.Add(this.btnBrowseImage);
            this.tabImage.Controls.Add(this.txtBitmapPath);
            this.tabImage.Location = new System.Drawing.Point(4, 22);
            this.tabImage.Name = "tabImage";
            this.tabImage.Padding = new System.Windows.Forms.Padding(3);
            this.tabImage.Size = new System.Drawing.Size(322, 579);
            this.tabImage.TabIndex = 2;
            this.tabImage.Text = "画像";
            this.tabImage.UseVisualStyleBackColor = true;
            // 
            // lblDensity
            // 
            this.lblDensity.AutoSize = true;
            this.lblDensity.Location = new System.Drawing.Point(22, 410);
            this.lblDensity.Name = "lblDensity";
            this.lblDensity.Size = new System.Drawing.Size(31, 13);
            this.lblDensity.TabIndex = 8;
            this.lblDensity.Text = "濃度";
            // 
            // chkNegative
            // 
            this.chkNegative.AutoSize = true;
            this.chkNegative.Location = new System.Drawing.Point(39, 489);
            this.chkNegative.Name = "chkNegative";
            this.chkNegative.Size = new System.Drawing.Size(90, 17);
            this.chkNegative.TabIndex = 7;
            this.chkNegative.Text = "ネガポジ反転";
            this.chkNegative.UseVisualStyleBackColor = true;
            // 
            // txtThreshold
            // 
            this.txtThreshold.Location = new System.Drawing.Point(249, 426);
            this.txtThreshold.Name = "txtThreshold";
            this.txtThreshold.Size = new System.Drawing.Size(51, 20);
            this.txtThreshold.TabIndex = 6;
            // 
            // trackThreshold
            // 
            this.trackThreshold.Location = new System.Drawing.Point(39, 426);
            this.trackThreshold.Name = "trackThreshold";
            this.trackThreshold.Size = new System.Drawing.Size(204, 45);
            this.trackThreshold.TabIndex = 5;
            // 
            // btnImageApply
            // 
            this.btnImageApply.Location = new System.Drawing.Point(194, 386);
            this.btnImageApply.Name = "btnImageApply";
            this.btnImageApply.Size = new System.Drawing.Size(75, 23);
            this.btnImageApply.TabIndex = 4;
            this.btnImageApply.Text = "適用";
            this.btnImageApply.UseVisualStyleBackColor = true;
            // 
            // btnImageClear
            // 
            this.btnImageClear.Location = new System.Drawing.Point(65, 386);
            this.btnImageClear.Name = "btnImageClear";
            this.btnImageClear.Size = new System.Drawing.Size(75, 23);
            this.btnImageClear.TabIndex = 4;
            this.btnImageClear.Text = "クリア";
            this.btnImageClear.UseVisualStyleBackColor = true;
            // 
            // pictureThumbnail
            // 
            this.pictureThumbnail.Location = new System.Drawing.Point(26, 255);
            this.pictureThumbnail.Name = "pictureThumbnail";
            this.pictureThumbnail.Size = new System.Drawing.Size(273, 125);
            this.pictureThumbnail.TabIndex = 3;
            this.pictureThumbnail.TabStop = false;
            // 
            // listFileImages
            // 
            this.listFileImages.FormattingEnabled = true;
            this.listFileImages.Location = new System.Drawing.Point(26, 76);
            this.listFileImages.Name = "listFileImages";
            this.listFileImages.Size = new System.Drawing.Size(273, 173);
            this.listFileImages.TabIndex = 2;
            // 
            // btnBrowseImage
            // 
            this.btnBrowseImage.Location = new System.Drawing.Point(224, 6);
            this.btnBrowseImage.Name = "btnBrowseImage";
            this.btnBrowseImage.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseImage.TabIndex = 1;
            this.btnBrowseImage.Text = "閲覧";
            this.btnBrowseImage.UseVisualStyleBackColor = true;
            // 
            // txtBitmapPath
            // 
            this.txtBitmapPath.Location = new System.Drawing.Point(25, 40);
            this.txtBitmapPath.Name = "txtBitmapPath";
            this.txtBitmapPath.Size = new System.Drawing.Size(274, 20);
            this.txtBitmapPath.TabIndex = 0;
            // 
            // tabText
            // 
            this.tabText.Controls.Add(this.rd_v_justify);
            this.tabText.Controls.Add(this.rd_v_center);
            this.tabText.Controls.Add(this.rd_v_bottom);
            this.tabText.Controls.Add(this.rd_v_top);
            this.tabText.Controls.Add(this.lblLineSpace);
            this.tabText.Controls.Add(this.lblColumnPosition);
            this.tabText.Controls.Add(this.rd_h_justify);
            this.tabText.Controls.Add(this.radioButtonFontDirectVertical);
            this.tabText.Controls.Add(this.rd_h_right);
            this.tabText.Controls.Add(this.labelFontDirection);
            this.tabText.Controls.Add(this.rd_h_center);
            this.tabText.Controls.Add(this.rd_h_left);
            this.tabText.Controls.Add(this.radioButtonFontDirectNormal);
            this.tabText.Controls.Add(this.lblRowPosition);
            this.tabText.Controls.Add(this.labelFontDirection_Background);
            this.tabText.Controls.Add(this.labelFontDirection_Suffix);
            this.tabText.Controls.Add(this.lblTextSpace);
            this.tabText.Controls.Add(this.labelFontStyle);
            this.tabText.Controls.Add(this.labelFontStyle_Background);
            this.tabText.Controls.Add(this.labelFontStyle_Suffix);
            this.tabText.Controls.Add(this.checkBoxFontUnderline);
            this.tabText.Controls.Add(this.labelFontSize);
            this.tabText.Controls.Add(this.checkBoxFontStrike);
            this.tabText.Controls.Add(this.checkBoxFontItalic);
            this.tabText.Controls.Add(this.labelFontSize_Background);
            this.tabText.Controls.Add(this.labelFontSize_Suffix);
            this.tabText.Controls.Add(this.checkBoxFontBold);
            this.tabText.Controls.Add(this.checkBoxFontSizeAuto);
            this.tabText.Controls.Add(this.comboBoxFontSize);
            this.tabText.Controls.Add(this.labelFont);
            this.tabText.Controls.Add(this.labelFont_Background);
            this.tabText.Controls.Add(this.labelFont_Suffix);
            this.tabText.Controls.Add(this.comboBoxFontName);
            this.tabText.Controls.Add(this.btnTextApply);
            this.tabText.Controls.Add(this.btnTextClear);
            this.tabText.Controls.Add(this.txtInputMain);
            this.tabText.Controls.Add(this.numericUpDownLetterDistance);
            this.tabText.Controls.Add(this.numericUpDownLineSpace);
            this.tabText.Location = new System.Drawing.Point(4, 22);
            this.tabText.Name = "tabText";
            this.tabText.Padding = new System.Windows.Forms.Padding(3);
            this.tabText.Size = new System.Drawing.Size(322, 579);
            this.tabText.TabIndex = 3;
            this.tabText.Text = "文字";
            this.tabText.UseVisualStyleBackColor = true;
            // 
            // rd_v_justify
            // 
            this.rd_v_justify.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_v_justify.AutoCheck = false;
            this.rd_v_justify.Image = global::Selnodor.Properties.Resources.AlignHeight;
            this.rd_v_justify.Location = new System.Drawing.Point(158, 419);
            this.rd_v_justify.Name = "rd_v_justify";
            this.rd_v_justify.Size = new System.Drawing.Size(24, 24);
            this.rd_v_justify.TabIndex = 71;
            this.rd_v_justify.TabStop = true;
            this.rd_v_justify.UseVisualStyleBackColor = true;
            // 
            // rd_v_center
            // 
            this.rd_v_center.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_v_center.AutoCheck = false;
            this.rd_v_center.Image = global::Selnodor.Properties.Resources.AlignMiddle;
            this.rd_v_center.Location = new System.Drawing.Point(108, 419);
            this.rd_v_center.Name = "rd_v_center";
            this.rd_v_center.Size = new System.Drawing.Size(24, 24);
            this.rd_v_center.TabIndex = 69;
            this.rd_v_center.TabStop = true;
            this.rd_v_center.UseVisualStyleBackColor = true;
            // 
            // rd_v_bottom
            // 
            this.rd_v_bottom.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_v_bottom.AutoCheck = false;
            this.rd_v_bottom.Image = global::Selnodor.Properties.Resources.AlignBottom;
            this.rd_v_bottom.Location = new System.Drawing.Point(133, 419);
            this.rd_v_bottom.Name = "rd_v_bottom";
            this.rd_v_bottom.Size = new System.Drawing.Size(24, 24);
            this.rd_v_bottom.TabIndex = 70;
            this.rd_v_bottom.TabStop = true;
            this.rd_v_bottom.UseVisualStyleBackColor = true;
            // 
            // rd_v_top
            // 
            this.rd_v_top.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_v_top.AutoCheck = false;
            this.rd_v_top.Image = global::Selnodor.Properties.Resources.AlignTop;
            this.rd_v_top.Location = new System.Drawing.Point(83, 419);
            this.rd_v_top.Name = "rd_v_top";
            this.rd_v_top.Size = new System.Drawing.Size(24, 24);
            this.rd_v_top.TabIndex = 68;
            this.rd_v_top.TabStop = true;
            this.rd_v_top.UseVisualStyleBackColor = true;
            // 
            // lblLineSpace
            // 
            this.lblLineSpace.AutoSize = true;
            this.lblLineSpace.BackColor = System.Drawing.Color.Transparent;
            this.lblLineSpace.Location = new System.Drawing.Point(217, 400);
            this.lblLineSpace.Name = "lblLineSpace";
            this.lblLineSpace.Size = new System.Drawing.Size(31, 13);
            this.lblLineSpace.TabIndex = 50;
            this.lblLineSpace.Text = "行間";
            // 
            // lblColumnPosition
            // 
            this.lblColumnPosition.AutoSize = true;
            this.lblColumnPosition.BackColor = System.Drawing.Color.Transparent;
            this.lblColumnPosition.Location = new System.Drawing.Point(36, 424);
            this.lblColumnPosition.Name = "lblColumnPosition";
            this.lblColumnPosition.Size = new System.Drawing.Size(43, 13);
            this.lblColumnPosition.TabIndex = 48;
            this.lblColumnPosition.Text = "縦位置";
            // 
            // rd_h_justify
            // 
            this.rd_h_justify.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_h_justify.AutoCheck = false;
            this.rd_h_justify.Image = global::Selnodor.Properties.Resources.AlignWidth;
            this.rd_h_justify.Location = new System.Drawing.Point(158, 393);
            this.rd_h_justify.Name = "rd_h_justify";
            this.rd_h_justify.Size = new System.Drawing.Size(24, 24);
            this.rd_h_justify.TabIndex = 67;
            this.rd_h_justify.TabStop = true;
            this.rd_h_justify.UseVisualStyleBackColor = true;
            // 
            // radioButtonFontDirectVertical
            // 
            this.radioButtonFontDirectVertical.AutoCheck = false;
            this.radioButtonFontDirectVertical.AutoSize = true;
            this.radioButtonFontDirectVertical.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonFontDirectVertical.Location = new System.Drawing.Point(195, 365);
            this.radioButtonFontDirectVertical.Name = "radioButtonFontDirectVertical";
            this.radioButtonFontDirectVertical.Size = new System.Drawing.Size(58, 17);
            this.radioButtonFontDirectVertical.TabIndex = 58;
            this.radioButtonFontDirectVertical.TabStop = true;
            this.radioButtonFontDirectVertical.Text = "縦書き";
            this.radioButtonFontDirectVertical.UseVisualStyleBackColor = true;
            // 
            // rd_h_right
            // 
            this.rd_h_right.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_h_right.AutoCheck = false;
            this.rd_h_right.Image = global::Selnodor.Properties.Resources.AlignRight;
            this.rd_h_right.Location = new System.Drawing.Point(133, 393);
            this.rd_h_right.Name = "rd_h_right";
            this.rd_h_right.Size = new System.Drawing.Size(24, 24);
            this.rd_h_right.TabIndex = 65;
            this.rd_h_right.TabStop = true;
            this.rd_h_right.UseVisualStyleBackColor = true;
            // 
            // labelFontDirection
            // 
            this.labelFontDirection.AutoSize = true;
            this.labelFontDirection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.labelFontDirection.Location = new System.Drawing.Point(59, 365);
            this.labelFontDirection.Name = "labelFontDirection";
            this.labelFontDirection.Size = new System.Drawing.Size(28, 13);
            this.labelFontDirection.TabIndex = 64;
            this.labelFontDirection.Text = "向き";
            this.labelFontDirection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rd_h_center
            // 
            this.rd_h_center.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_h_center.AutoCheck = false;
            this.rd_h_center.Image = global::Selnodor.Properties.Resources.AlignCenter;
            this.rd_h_center.Location = new System.Drawing.Point(108, 393);
            this.rd_h_center.Name = "rd_h_center";
            this.rd_h_center.Size = new System.Drawing.Size(24, 24);
            this.rd_h_center.TabIndex = 63;
            this.rd_h_center.TabStop = true;
            this.rd_h_center.UseVisualStyleBackColor = true;
            // 
            // rd_h_left
            // 
            this.rd_h_left.Appearance = System.Windows.Forms.Appearance.Button;
            this.rd_h_left.AutoCheck = false;
            this.rd_h_left.Image = global::Selnodor.Properties.Resources.AlignLeft;
            this.rd_h_left.Location = new System.Drawing.Point(83, 393);
            this.rd_h_left.Name = "rd_h_left";
            this.rd_h_left.Size = new System.Drawing.Size(24, 24);
            this.rd_h_left.TabIndex = 62;
            this.rd_h_left.TabStop = true;
            this.rd_h_left.UseVisualStyleBackColor = true;
            // 
            // radioButtonFontDirectNormal
            // 
            this.radioButtonFontDirectNormal.AutoCheck = false;
            this.radioButtonFontDirectNormal.AutoSize = true;
            this.radioButtonFontDirectNormal.BackColor = System.Drawing.Color.Transparent;
            this.radioButtonFontDirectNormal.Location = new System.Drawing.Point(125, 365);
            this.radioButtonFontDirectNormal.Name = "radioButtonFontDirectNormal";
            this.radioButtonFontDirectNormal.Size = new System.Drawing.Size(58, 17);
            this.radioButtonFontDirectNormal.TabIndex = 56;
            this.radioButtonFontDirectNormal.TabStop = true;
            this.radioButtonFontDirectNormal.Text = "横書き";
            this.radioButtonFontDirectNormal.UseVisualStyleBackColor = true;
            // 
            // lblRowPosition
            // 
            this.lblRowPosition.AutoSize = true;
            this.lblRowPosition.BackColor = System.Drawing.Color.Transparent;
            this.lblRowPosition.Location = new System.Drawing.Point(36, 399);
            this.lblRowPosition.Name = "lblRowPosition";
            this.lblRowPosition.Size = new System.Drawing.Size(43, 13);
            this.lblRowPosition.TabIndex = 47;
            this.lblRowPosition.Text = "横位置";
            // 
            // labelFontDirection_Background
            // 
            this.labelFontDirection_Background.Image = global::Selnodor.Properties.Resources.property_label_background;
            this.labelFontDirection_Background.Location = new System.Drawing.Point(14, 358);
            this.labelFontDirection_Background.Name = "labelFontDirection_Background";
            this.labelFontDirection_Background.Size = new System.Drawing.Size(81, 24);
            this.labelFontDirection_Background.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelFontDirection_Background.TabIndex = 66;
            this.labelFontDirection_Background.TabStop = false;
            // 
            // labelFontDirection_Suffix
            // 
            this.labelFontDirection_Suffix.Image = global::Selnodor.Properties.Resources.property_label_background3;
            this.labelFontDirection_Suffix.Location = new System.Drawing.Point(95, 358);
            this.labelFontDirection_Suffix.Name = "labelFontDirection_Suffix";
            this.labelFontDirection_Suffix.Size = new System.Drawing.Size(5, 24);
            this.labelFontDirection_Suffix.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelFontDirection_Suffix.TabIndex = 75;
            this.labelFontDirection_Suffix.TabStop = false;
            // 
            // lblTextSpace
            // 
            this.lblTextSpace.AutoSize = true;
            this.lblTextSpace.BackColor = System.Drawing.Color.Transparent;
            this.lblTextSpace.Location = new System.Drawing.Point(206, 424);
            this.lblTextSpace.Name = "lblTextSpace";
            this.lblTextSpace.Size = new System.Drawing.Size(43, 13);
            this.lblTextSpace.TabIndex = 51;
            this.lblTextSpace.Text = "文字間";
            // 
            // labelFontStyle
            // 
            this.labelFontStyle.AutoSize = true;
            this.labelFontStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.labelFontStyle.Location = new System.Drawing.Point(58, 335);
            this.labelFontStyle.Name = "labelFontStyle";
            this.labelFontStyle.Size = new System.Drawing.Size(31, 13);
            this.labelFontStyle.TabIndex = 60;
            this.labelFontStyle.Text = "書体";
            this.labelFontStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFontStyle_Background
            // 
            this.labelFontStyle_Background.Image = global::Selnodor.Properties.Resources.property_label_background;
            this.labelFontStyle_Background.Location = new System.Drawing.Point(14, 328);
            this.labelFontStyle_Background.Name = "labelFontStyle_Background";
            this.labelFontStyle_Background.Size = new System.Drawing.Size(81, 24);
            this.labelFontStyle_Background.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelFontStyle_Background.TabIndex = 61;
            this.labelFontStyle_Background.TabStop = false;
            // 
            // labelFontStyle_Suffix
            // 
            this.labelFontStyle_Suffix.Image = global::Selnodor.Properties.Resources.property_label_background3;
            this.labelFontStyle_Suffix.Location = new System.Drawing.Point(95, 328);
            this.labelFontStyle_Suffix.Name = "labelFontStyle_Suffix";
            this.labelFontStyle_Suffix.Size = new System.Drawing.Size(5, 24);
            this.labelFontStyle_Suffix.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelFontStyle_Suffix.TabIndex = 74;
            this.labelFontStyle_Suffix.TabStop = false;
            // 
            // checkBoxFontUnderline
            // 
            this.checkBoxFontUnderline.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontUnderline.Image = global::Selnodor.Properties.Resources.FontUnderline;
            this.checkBoxFontUnderline.Location = new System.Drawing.Point(249, 329);
            this.checkBoxFontUnderline.Name = "checkBoxFontUnderline";
            this.checkBoxFontUnderline.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontUnderline.TabIndex = 55;
            this.checkBoxFontUnderline.UseVisualStyleBackColor = true;
            // 
            // labelFontSize
            // 
            this.labelFontSize.AutoSize = true;
            this.labelFontSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.labelFontSize.Location = new System.Drawing.Point(48, 298);
            this.labelFontSize.Name = "labelFontSize";
            this.labelFontSize.Size = new System.Drawing.Size(36, 13);
            this.labelFontSize.TabIndex = 57;
            this.labelFontSize.Text = "サイズ";
            this.labelFontSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxFontStrike
            // 
            this.checkBoxFontStrike.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontStrike.Image = global::Selnodor.Properties.Resources.FontStrike;
            this.checkBoxFontStrike.Location = new System.Drawing.Point(205, 329);
            this.checkBoxFontStrike.Name = "checkBoxFontStrike";
            this.checkBoxFontStrike.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontStrike.TabIndex = 54;
            this.checkBoxFontStrike.UseVisualStyleBackColor = true;
            // 
            // checkBoxFontItalic
            // 
            this.checkBoxFontItalic.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontItalic.Image = global::Selnodor.Properties.Resources.FontItalic;
            this.checkBoxFontItalic.Location = new System.Drawing.Point(163, 329);
            this.checkBoxFontItalic.Name = "checkBoxFontItalic";
            this.checkBoxFontItalic.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontItalic.TabIndex = 53;
            this.checkBoxFontItalic.UseVisualStyleBackColor = true;
            // 
            // labelFontSize_Background
            // 
            this.labelFontSize_Background.Image = global::Selnodor.Properties.Resources.property_label_background;
            this.labelFontSize_Background.Location = new System.Drawing.Point(13, 291);
            this.labelFontSize_Background.Name = "labelFontSize_Background";
            this.labelFontSize_Background.Size = new System.Drawing.Size(81, 24);
            this.labelFontSize_Background.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelFontSize_Background.TabIndex = 59;
            this.labelFontSize_Background.TabStop = false;
            // 
            // labelFontSize_Suffix
            // 
            this.labelFontSize_Suffix.Image = global::Selnodor.Properties.Resources.property_label_background3;
            this.labelFontSize_Suffix.Location = new System.Drawing.Point(94, 291);
            this.labelFontSize_Suffix.Name = "labelFontSize_Suffix";
            this.labelFontSize_Suffix.Size = new System.Drawing.Size(5, 24);
            this.labelFontSize_Suffix.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelFontSize_Suffix.TabIndex = 76;
            this.labelFontSize_Suffix.TabStop = false;
            // 
            // checkBoxFontBold
            // 
            this.checkBoxFontBold.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontBold.Image = global::Selnodor.Properties.Resources.FontBold;
            this.checkBoxFontBold.Location = new System.Drawing.Point(125, 329);
            this.checkBoxFontBold.Name = "checkBoxFontBold";
            this.checkBoxFontBold.Size = new System.Drawing.Size(24, 24);
            this.checkBoxFontBold.TabIndex = 52;
            this.checkBoxFontBold.UseVisualStyleBackColor = true;
            // 
            // checkBoxFontSizeAuto
            // 
            this.checkBoxFontSizeAuto.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBoxFontSizeAuto.Location = new System.Drawing.Point(266, 291);
            this.checkBoxFontSizeAuto.Name = "checkBoxFontSizeAuto";
            this.checkBoxFontSizeAuto.Size = new System.Drawing.Size(42, 24);
            this.checkBoxFontSizeAuto.TabIndex = 49;
            this.checkBoxFontSizeAuto.Text = "自動";
            this.checkBoxFontSizeAuto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBoxFontSizeAuto.UseVisualStyleBackColor = true;
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.Location = new System.Drawing.Point(124, 292);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(61, 21);
            this.comboBoxFontSize.TabIndex = 46;
            // 
            // labelFont
            // 
            this.labelFont.AutoSize = true;
            this.labelFont.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.labelFont.Location = new System.Drawing.Point(38, 268);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new System.Drawing.Size(40, 13);
            this.labelFont.TabIndex = 43;
            this.labelFont.Text = "フォント";
            this.labelFont.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelFont_Background
            // 
            this.labelFont_Background.Image = global::Selnodor.Properties.Resources.property_label_background;
            this.labelFont_Background.Location = new System.Drawing.Point(14, 261);
            this.labelFont_Background.Name = "labelFont_Background";
            this.labelFont_Background.Size = new System.Drawing.Size(81, 24);
            this.labelFont_Background.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelFont_Background.TabIndex = 44;
            this.labelFont_Background.TabStop = false;
            // 
            // labelFont_Suffix
            // 
            this.labelFont_Suffix.Image = global::Selnodor.Properties.Resources.property_label_background3;
            this.labelFont_Suffix.Location = new System.Drawing.Point(95, 261);
            this.labelFont_Suffix.Name = "labelFont_Suffix";
            this.labelFont_Suffix.Size = new System.Drawing.Size(5, 24);
            this.labelFont_Suffix.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.labelFont_Suffix.TabIndex = 45;
            this.labelFont_Suffix.TabStop = false;
            // 
            // comboBoxFontName
            // 
            this.comboBoxFontName.FormattingEnabled = true;
            this.comboBoxFontName.Location = new System.Drawing.Point(125, 264);
            this.comboBoxFontName.Name = "comboBoxFontName";
            this.comboBoxFontName.Size = new System.Drawing.Size(183, 21);
            this.comboBoxFontName.TabIndex = 42;
            // 
            // btnTextApply
            // 
            this.btnTextApply.Location = new System.Drawing.Point(205, 197);
            this.btnTextApply.Name = "btnTextApply";
            this.btnTextApply.Size = new System.Drawing.Size(68, 32);
            this.btnTextApply.TabIndex = 1;
            this.btnTextApply.Text = "適用";
            this.btnTextApply.UseVisualStyleBackColor = true;
            this.btnTextApply.Click += new System.EventHandler(this.btnTextApply_Click);
            // 
            // btnTextClear
            // 
            this.btnTextClear.Location = new System.Drawing.Point(39, 197);
            this.btnTextClear.Name = "btnTextClear";
            this.btnTextClear.Size = new System.Drawing.Size(68, 32);
            this.btnTextClear.TabIndex = 1;
            this.btnTextClear.Text = "クリア";
            this.btnTextClear.UseVisualStyleBackColor = true;
            this.btnTextClear.Click += new System.EventHandler(this.btnTextClear_Click);
            // 
            // txtInputMain
            // 
            this.txtInputMain.Location = new System.Drawing.Point(17, 17);
            this.txtInputMain.Multiline = true;
            this.txtInputMain.Name = "txtInputMain";
            this.txtInputMain.Size = new System.Drawing.Size(289, 170);
            this.txtInputMain.TabIndex = 0;
            // 
            // tabPen
            // 
            this.tabPen.Controls.Add(this.lblPenThickness);
            this.tabPen.Controls.Add(this.btnPenRedo);
            this.tabPen.Controls.Add(this.btnPenUndo);
            this.tabPen.Controls.Add(this.btnPenClear);
            this.tabPen.Controls.Add(this.txtPenThickness);
            this.tabPen.Controls.Add(this.trackPenSize);
            this.tabPen.Controls.Add(this.chkErase);
            this.tabPen.Controls.Add(this.chkPen);
            this.tabPen.Location = new System.Drawing.Point(4, 22);
            this.tabPen.Name = "tabPen";
            this.tabPen.Padding = new System.Windows.Forms.Padding(3);
            this.tabPen.Size = new System.Drawing.Size(322, 579);
            this.tabPen.TabIndex = 4;
            this.tabPen.Text = "ペン";
            this.tabPen.UseVisualStyleBackColor = true;
            // 
            // lblPenThickness
            // 
            this.lblPenThickness.AutoSize = true;
            this.lblPenThickness.Location = new System.Drawing.Point(19, 59);
            this.lblPenThickness.Name = "lblPenThickness";
            this.lblPenThickness.Size = new System.Drawing.Size(56, 13);
            this.lblPenThickness.TabIndex = 5;
            this.lblPenThickness.Text = "ペンの太さ";
            // 
            // btnPenRedo
            // 
            this.btnPenRedo.Location = new System.Drawing.Point(194, 184);
            this.btnPenRedo.Name = "btnPenRedo";
            this.btnPenRedo.Size = new System.Drawing.Size(75, 23);
            this.btnPenRedo.TabIndex = 4;
            this.btnPenRedo.Text = "やり直し";
            this.btnPenRedo.UseVisualStyleBackColor = true;
            // 
            // btnPenUndo
            // 
            this.btnPenUndo.Location = new System.Drawing.Point(29, 184);
            this.btnPenUndo.Name = "btnPenUndo";
            this.btnPenUndo.Size = new System.Drawing.Size(75, 23);
            this.btnPenUndo.TabIndex = 4;
            this.btnPenUndo.Text = "元に戻る";
            this.btnPenUndo.UseVisualStyleBackColor = true;
            // 
            // btnPenClear
            // 
            this.btnPenClear.Location = new System.Drawing.Point(55, 129);
            this.btnPenClear.Name = "btnPenClear";
            this.btnPenClear.Size = new System.Drawing.Size(75, 23);
            this.btnPenClear.TabIndex = 3;
            this.btnPenClear.Text = "クリア";
            this.btnPenClear.UseVisualStyleBackColor = true;
            // 
            // txtPenThickness
            // 
            this.txtPenThickness.Location = new System.Drawing.Point(261, 82);
            this.txtPenThickness.Name = "txtPenThickness";
            this.txtPenThickness.Size = new System.Drawing.Size(30, 20);
            this.txtPenThickness.TabIndex = 2;
            // 
            // trackPenSize
            // 
            this.trackPenSize.Location = new System.Drawing.Point(24, 81);
            this.trackPenSize.Name = "trackPenSize";
            this.trackPenSize.Size = new System.Drawing.Size(219, 45);
            this.trackPenSize.TabIndex = 1;
            // 
            // chkErase
            // 
            this.chkErase.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkErase.AutoSize = true;
            this.chkErase.Location = new System.Drawing.Point(208, 33);
            this.chkErase.Name = "chkErase";
            this.chkErase.Size = new System.Drawing.Size(57, 23);
            this.chkErase.TabIndex = 0;
            this.chkErase.Text = "消しゴム";
            this.chkErase.UseVisualStyleBackColor = true;
            // 
            // chkPen
            // 
            this.chkPen.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPen.AutoSize = true;
            this.chkPen.Location = new System.Drawing.Point(24, 22);
            this.chkPen.Name = "chkPen";
            this.chkPen.Size = new System.Drawing.Size(36, 23);
            this.chkPen.TabIndex = 0;
            this.chkPen.Text = "ペン";
            this.chkPen.UseVisualStyleBackColor = true;
            // 
            // panelToolBarContainer
            // 
            this.panelToolBarContainer.Controls.Add(this.chkPenTab);
            this.panelToolBarContainer.Controls.Add(this.chkTextTab);
            this.panelToolBarContainer.Controls.Add(this.chkImageTab);
            this.panelToolBarContainer.Controls.Add(this.chkStyleTab);
            this.panelToolBarContainer.Controls.Add(this.panelToolBar);
            this.panelToolBarContainer.Controls.Add(this.btnSend);
            this.panelToolBarContainer.Controls.Add(this.menuStrip1);
            this.panelToolBarContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelToolBarContainer.Location = new System.Drawing.Point(0, 0);
            this.panelToolBarContainer.Name = "panelToolBarContainer";
            this.panelToolBarContainer.Size = new System.Drawing.Size(1016, 140);
            this.panelToolBarContainer.TabIndex = 0;
            // 
            // chkPenTab
            // 
            this.chkPenTab.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkPenTab.AutoSize = true;
            this.chkPenTab.Location = new System.Drawing.Point(479, 27);
            this.chkPenTab.Name = "chkPenTab";
            this.chkPenTab.Size = new System.Drawing.Size(36, 23);
            this.chkPenTab.TabIndex = 14;
            this.chkPenTab.Text = "ペン";
            this.chkPenTab.UseVisualStyleBackColor = true;
            this.chkPenTab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkPenTab_CheckedChanged);
            // 
            // chkTextTab
            // 
            this.chkTextTab.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkTextTab.AutoSize = true;
            this.chkTextTab.Location = new System.Drawing.Point(365, 27);
            this.chkTextTab.Name = "chkTextTab";
            this.chkTextTab.Size = new System.Drawing.Size(41, 23);
            this.chkTextTab.TabIndex = 13;
            this.chkTextTab.Text = "文字";
            this.chkTextTab.UseVisualStyleBackColor = true;
            this.chkTextTab.CheckedChanged += new System.EventHandler(this.chkTextTab_CheckedChanged);
            this.chkTextTab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkTextTab_MouseClick);
            // 
            // chkImageTab
            // 
            this.chkImageTab.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkImageTab.AutoSize = true;
            this.chkImageTab.Location = new System.Drawing.Point(271, 27);
            this.chkImageTab.Name = "chkImageTab";
            this.chkImageTab.Size = new System.Drawing.Size(41, 23);
            this.chkImageTab.TabIndex = 12;
            this.chkImageTab.Text = "画像";
            this.chkImageTab.UseVisualStyleBackColor = true;
            this.chkImageTab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkImageTab_CheckedChanged);
            // 
            // chkStyleTab
            // 
            this.chkStyleTab.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkStyleTab.AutoSize = true;
            this.chkStyleTab.Location = new System.Drawing.Point(102, 27);
            this.chkStyleTab.Name = "chkStyleTab";
            this.chkStyleTab.Size = new System.Drawing.Size(66, 23);
            this.chkStyleTab.TabIndex = 11;
            this.chkStyleTab.Text = "ハンコの形";
            this.chkStyleTab.UseVisualStyleBackColor = true;
            this.chkStyleTab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chkStyle_CheckedChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1016, 24);
            this.menuStrip1.TabIndex = 15;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileNewMenuItem,
            this.fileOpenMenuItem,
            this.toolStripSeparator1,
            this.fileSaveMenuItem,
            this.fileImageSaveMenuItem,
            this.toolStripSeparator2,
            this.fileCloseMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(67, 20);
            this.fileMenuItem.Text = "ファイル";
            // 
            // fileNewMenuItem
            // 
            this.fileNewMenuItem.Name = "fileNewMenuItem";
            this.fileNewMenuItem.Size = new System.Drawing.Size(134, 22);
            this.fileNewMenuItem.Text = "新規作成";
            // 
            // fileOpenMenuItem
            // 
            this.fileOpenMenuItem.Name = "fileOpenMenuItem";
            this.fileOpenMenuItem.Size = new System.Drawing.Size(134, 22);
            this.fileOpenMenuItem.Text = "開く";
            this.fileOpenMenuItem.Click += new System.EventHandler(this.fileOpenMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(131, 6);
            // 
            // fileSaveMenuItem
            // 
            this.fileSaveMenuItem.Name = "fileSaveMenuItem";
            this.fileSaveMenuItem.Size = new System.Drawing.Size(134, 22);
            this.fileSaveMenuItem.Text = "保存";
            this.fileSaveMenuItem.Click += new System.EventHandler(this.fileSaveMenuItem_Click);
            // 
            // fileImageSaveMenuItem
            // 
            this.fileImageSaveMenuItem.Name = "fileImageSaveMenuItem";
            this.fileImageSaveMenuItem.Size = new System.Drawing.Size(134, 22);
            this.fileImageSaveMenuItem.Text = "画像で保存";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(131, 6);
            // 
            // fileCloseMenuItem
            // 
            this.fileCloseMenuItem.Name = "fileCloseMenuItem";
            this.fileCloseMenuItem.Size = new System.Drawing.Size(134, 22);
            this.fileCloseMenuItem.Text = "閉じる";
            // 
            // numericUpDownLetterDistance
            // 
            this.numericUpDownLetterDistance.DecimalPlaces = 1;
            this.numericUpDownLetterDistance.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLetterDistance.Location = new System.Drawing.Point(257, 420);
            this.numericUpDownLetterDistance.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownLetterDistance.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLetterDistance.Name = "numericUpDownLetterDistance";
            this.numericUpDownLetterDistance.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLetterDistance.TabIndex = 73;
            this.numericUpDownLetterDistance.Text = "0";
            this.numericUpDownLetterDistance.UnitString = "px";
            this.numericUpDownLetterDistance.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // numericUpDownLineSpace
            // 
            this.numericUpDownLineSpace.DecimalPlaces = 1;
            this.numericUpDownLineSpace.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLineSpace.Location = new System.Drawing.Point(257, 394);
            this.numericUpDownLineSpace.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownLineSpace.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.numericUpDownLineSpace.Name = "numericUpDownLineSpace";
            this.numericUpDownLineSpace.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownLineSpace.TabIndex = 72;
            this.numericUpDownLineSpace.Text = "0";
            this.numericUpDownLineSpace.UnitString = "px";
            this.numericUpDownLineSpace.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // LayoutPane
            // 
            this.LayoutPane.AutoSize = true;
            this.LayoutPane.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.LayoutPane.ColumnCount = 2;
            this.LayoutPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutPane.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.LayoutPane.Controls.Add(this.WorkspacePanelObject, 0, 0);
            this.LayoutPane.Controls.Add(this.itiHScrollBar1, 0, 1);
            this.LayoutPane.Controls.Add(this.itiVScrollBar1, 1, 0);
            this.LayoutPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutPane.Location = new System.Drawing.Point(0, 0);
            this.LayoutPane.Margin = new System.Windows.Forms.Padding(0);
            this.LayoutPane.Name = "LayoutPane";
            this.LayoutPane.RowCount = 2;
            this.LayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.LayoutPane.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.LayoutPane.Size = new System.Drawing.Size(682, 572);
            this.LayoutPane.TabIndex = 0;
            this.LayoutPane.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.tableLayoutPane_CellPaint);
            // 
            // WorkspacePanelObject
            // 
            this.WorkspacePanelObject.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.WorkspacePanelObject.BackColor = System.Drawing.SystemColors.ControlDark;
            this.WorkspacePanelObject.Controls.Add(this.Workspace);
            this.WorkspacePanelObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WorkspacePanelObject.Location = new System.Drawing.Point(0, 0);
            this.WorkspacePanelObject.Margin = new System.Windows.Forms.Padding(0);
            this.WorkspacePanelObject.Name = "WorkspacePanelObject";
            this.WorkspacePanelObject.Size = new System.Drawing.Size(667, 557);
            this.WorkspacePanelObject.TabIndex = 4;
            this.WorkspacePanelObject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WorkspacePanelObject_MouseDown);
            // 
            // Workspace
            // 
            this.Workspace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Workspace.Location = new System.Drawing.Point(0, 0);
            this.Workspace.Margin = new System.Windows.Forms.Padding(0);
            this.Workspace.Name = "Workspace";
            this.Workspace.Size = new System.Drawing.Size(667, 557);
            this.Workspace.TabIndex = 0;
            this.Workspace.TabStop = false;
            this.Workspace.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pictureBoxObjectView_KeyUp);
            this.Workspace.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxObjectView_Paint);
            this.Workspace.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxObjectView_DoubleClick);
            this.Workspace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxObjectView_MouseDown);
            this.Workspace.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxObjectView_MouseMove);
            this.Workspace.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxObjectView_MouseUp);
            this.Workspace.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.pictureBoxObjectView_MouseWheel);
            this.Workspace.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.pictureBoxObjectView_PreviewKeyDown);
            // 
            // itiHScrollBar1
            // 
            this.LayoutPane.SetColumnSpan(this.itiHScrollBar1, 2);
            this.itiHScrollBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.itiHScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itiHScrollBar1.Location = new System.Drawing.Point(0, 557);
            this.itiHScrollBar1.Name = "itiHScrollBar1";
            this.itiHScrollBar1.Size = new System.Drawing.Size(682, 15);
            this.itiHScrollBar1.TabIndex = 1;
            this.itiHScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hscrollObjectView_Scroll);
            // 
            // itiVScrollBar1
            // 
            this.itiVScrollBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.itiVScrollBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.itiVScrollBar1.Location = new System.Drawing.Point(667, 0);
            this.itiVScrollBar1.Name = "itiVScrollBar1";
            this.itiVScrollBar1.Size = new System.Drawing.Size(15, 557);
            this.itiVScrollBar1.TabIndex = 2;
            this.itiVScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vscrollObjectView_Scroll);
            // 
            // ribbonPanel8
            // 
            this.ribbonPanel8.BaseColor = System.Drawing.Color.White;
            this.ribbonPanel8.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel8.BorderLeftRight = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.ribbonPanel8.BorderTopBottom = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(215)))), ((int)(((byte)(238)))));
            this.ribbonPanel8.Caption = "";
            this.ribbonPanel8.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonPanel8.LeftLine = true;
            this.ribbonPanel8.Location = new System.Drawing.Point(782, 0);
            this.ribbonPanel8.Name = "ribbonPanel8";
            this.ribbonPanel8.Opacity = 255;
            this.ribbonPanel8.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel8.RightLine = true;
            this.ribbonPanel8.Size = new System.Drawing.Size(236, 90);
            this.ribbonPanel8.Speed = ((byte)(8));
            this.ribbonPanel8.SpliterPaddingLeft = 5;
            this.ribbonPanel8.SpliterPaddingRight = 5;
            this.ribbonPanel8.TabIndex = 12;
            // 
            // ribbonPanel7
            // 
            this.ribbonPanel7.BaseColor = System.Drawing.Color.White;
            this.ribbonPanel7.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel7.BorderLeftRight = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.ribbonPanel7.BorderTopBottom = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(215)))), ((int)(((byte)(238)))));
            this.ribbonPanel7.Caption = "";
            this.ribbonPanel7.Controls.Add(this.btnSpaceLess);
            this.ribbonPanel7.Controls.Add(this.lblSpace);
            this.ribbonPanel7.Controls.Add(this.btnSpaceMore);
            this.ribbonPanel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonPanel7.LeftLine = true;
            this.ribbonPanel7.Location = new System.Drawing.Point(706, 0);
            this.ribbonPanel7.Name = "ribbonPanel7";
            this.ribbonPanel7.Opacity = 255;
            this.ribbonPanel7.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel7.RightLine = false;
            this.ribbonPanel7.Size = new System.Drawing.Size(76, 90);
            this.ribbonPanel7.Speed = ((byte)(8));
            this.ribbonPanel7.SpliterPaddingLeft = 5;
            this.ribbonPanel7.SpliterPaddingRight = 5;
            this.ribbonPanel7.TabIndex = 11;
            // 
            // btnSpaceLess
            // 
            this.btnSpaceLess.AutoSize = true;
            this.btnSpaceLess.Location = new System.Drawing.Point(3, 46);
            this.btnSpaceLess.Name = "btnSpaceLess";
            this.btnSpaceLess.Size = new System.Drawing.Size(29, 23);
            this.btnSpaceLess.TabIndex = 1;
            this.btnSpaceLess.Text = "－";
            this.btnSpaceLess.UseVisualStyleBackColor = true;
            // 
            // lblSpace
            // 
            this.lblSpace.AutoSize = true;
            this.lblSpace.BackColor = System.Drawing.Color.Transparent;
            this.lblSpace.Location = new System.Drawing.Point(20, 16);
            this.lblSpace.Name = "lblSpace";
            this.lblSpace.Size = new System.Drawing.Size(31, 13);
            this.lblSpace.TabIndex = 0;
            this.lblSpace.Text = "行間";
            // 
            // btnSpaceMore
            // 
            this.btnSpaceMore.AutoSize = true;
            this.btnSpaceMore.Location = new System.Drawing.Point(38, 46);
            this.btnSpaceMore.Name = "btnSpaceMore";
            this.btnSpaceMore.Size = new System.Drawing.Size(29, 23);
            this.btnSpaceMore.TabIndex = 1;
            this.btnSpaceMore.Text = "＋";
            this.btnSpaceMore.UseVisualStyleBackColor = true;
            // 
            // ribbonPanel6
            // 
            this.ribbonPanel6.BaseColor = System.Drawing.Color.White;
            this.ribbonPanel6.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel6.BorderLeftRight = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.ribbonPanel6.BorderTopBottom = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(215)))), ((int)(((byte)(238)))));
            this.ribbonPanel6.Caption = "";
            this.ribbonPanel6.Controls.Add(this.btnZoomOut);
            this.ribbonPanel6.Controls.Add(this.lblZoomInOut);
            this.ribbonPanel6.Controls.Add(this.btnZoomIn);
            this.ribbonPanel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonPanel6.LeftLine = true;
            this.ribbonPanel6.Location = new System.Drawing.Point(619, 0);
            this.ribbonPanel6.Name = "ribbonPanel6";
            this.ribbonPanel6.Opacity = 255;
            this.ribbonPanel6.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel6.RightLine = false;
            this.ribbonPanel6.Size = new System.Drawing.Size(87, 90);
            this.ribbonPanel6.Speed = ((byte)(8));
            this.ribbonPanel6.SpliterPaddingLeft = 5;
            this.ribbonPanel6.SpliterPaddingRight = 5;
            this.ribbonPanel6.TabIndex = 10;
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Location = new System.Drawing.Point(12, 46);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(28, 23);
            this.btnZoomOut.TabIndex = 1;
            this.btnZoomOut.Text = "－";
            this.btnZoomOut.UseVisualStyleBackColor = true;
            // 
            // lblZoomInOut
            // 
            this.lblZoomInOut.AutoSize = true;
            this.lblZoomInOut.BackColor = System.Drawing.Color.Transparent;
            this.lblZoomInOut.Location = new System.Drawing.Point(19, 16);
            this.lblZoomInOut.Name = "lblZoomInOut";
            this.lblZoomInOut.Size = new System.Drawing.Size(55, 13);
            this.lblZoomInOut.TabIndex = 0;
            this.lblZoomInOut.Text = "拡大縮小";
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Location = new System.Drawing.Point(46, 46);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(28, 23);
            this.btnZoomIn.TabIndex = 1;
            this.btnZoomIn.Text = "＋";
            this.btnZoomIn.UseVisualStyleBackColor = true;
            // 
            // ribbonPanel5
            // 
            this.ribbonPanel5.BaseColor = System.Drawing.Color.White;
            this.ribbonPanel5.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel5.BorderLeftRight = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.ribbonPanel5.BorderTopBottom = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(215)))), ((int)(((byte)(238)))));
            this.ribbonPanel5.Caption = "";
            this.ribbonPanel5.Controls.Add(this.btnReverseRight);
            this.ribbonPanel5.Controls.Add(this.btnReverseLeft);
            this.ribbonPanel5.Controls.Add(this.lblReverse);
            this.ribbonPanel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonPanel5.LeftLine = true;
            this.ribbonPanel5.Location = new System.Drawing.Point(524, 0);
            this.ribbonPanel5.Name = "ribbonPanel5";
            this.ribbonPanel5.Opacity = 255;
            this.ribbonPanel5.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel5.RightLine = false;
            this.ribbonPanel5.Size = new System.Drawing.Size(95, 90);
            this.ribbonPanel5.Speed = ((byte)(8));
            this.ribbonPanel5.SpliterPaddingLeft = 5;
            this.ribbonPanel5.SpliterPaddingRight = 5;
            this.ribbonPanel5.TabIndex = 9;
            // 
            // btnReverseRight
            // 
            this.btnReverseRight.Location = new System.Drawing.Point(48, 46);
            this.btnReverseRight.Name = "btnReverseRight";
            this.btnReverseRight.Size = new System.Drawing.Size(28, 23);
            this.btnReverseRight.TabIndex = 1;
            this.btnReverseRight.Text = "≫";
            this.btnReverseRight.UseVisualStyleBackColor = true;
            // 
            // btnReverseLeft
            // 
            this.btnReverseLeft.Location = new System.Drawing.Point(10, 46);
            this.btnReverseLeft.Name = "btnReverseLeft";
            this.btnReverseLeft.Size = new System.Drawing.Size(28, 23);
            this.btnReverseLeft.TabIndex = 1;
            this.btnReverseLeft.Text = "≪";
            this.btnReverseLeft.UseVisualStyleBackColor = true;
            // 
            // lblReverse
            // 
            this.lblReverse.AutoSize = true;
            this.lblReverse.BackColor = System.Drawing.Color.Transparent;
            this.lblReverse.Location = new System.Drawing.Point(29, 16);
            this.lblReverse.Name = "lblReverse";
            this.lblReverse.Size = new System.Drawing.Size(31, 13);
            this.lblReverse.TabIndex = 0;
            this.lblReverse.Text = "反転";
            // 
            // ribbonPanel4
            // 
            this.ribbonPanel4.BaseColor = System.Drawing.Color.White;
            this.ribbonPanel4.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel4.BorderLeftRight = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.ribbonPanel4.BorderTopBottom = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(215)))), ((int)(((byte)(238)))));
            this.ribbonPanel4.Caption = "";
            this.ribbonPanel4.Controls.Add(this.lblRotate);
            this.ribbonPanel4.Controls.Add(this.btnRotateRight);
            this.ribbonPanel4.Controls.Add(this.btnRotateLeft);
            this.ribbonPanel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonPanel4.LeftLine = true;
            this.ribbonPanel4.Location = new System.Drawing.Point(415, 0);
            this.ribbonPanel4.Name = "ribbonPanel4";
            this.ribbonPanel4.Opacity = 255;
            this.ribbonPanel4.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel4.RightLine = false;
            this.ribbonPanel4.Size = new System.Drawing.Size(109, 90);
            this.ribbonPanel4.Speed = ((byte)(8));
            this.ribbonPanel4.SpliterPaddingLeft = 5;
            this.ribbonPanel4.SpliterPaddingRight = 5;
            this.ribbonPanel4.TabIndex = 8;
            // 
            // lblRotate
            // 
            this.lblRotate.AutoSize = true;
            this.lblRotate.BackColor = System.Drawing.Color.Transparent;
            this.lblRotate.Location = new System.Drawing.Point(30, 16);
            this.lblRotate.Name = "lblRotate";
            this.lblRotate.Size = new System.Drawing.Size(59, 13);
            this.lblRotate.TabIndex = 1;
            this.lblRotate.Text = "９０度回転";
            // 
            // btnRotateRight
            // 
            this.btnRotateRight.Location = new System.Drawing.Point(58, 46);
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.Size = new System.Drawing.Size(31, 23);
            this.btnRotateRight.TabIndex = 0;
            this.btnRotateRight.Text = "右";
            this.btnRotateRight.UseVisualStyleBackColor = true;
            // 
            // btnRotateLeft
            // 
            this.btnRotateLeft.Location = new System.Drawing.Point(21, 46);
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.Size = new System.Drawing.Size(31, 23);
            this.btnRotateLeft.TabIndex = 0;
            this.btnRotateLeft.Text = "左";
            this.btnRotateLeft.UseVisualStyleBackColor = true;
            // 
            // ribbonPanel3
            // 
            this.ribbonPanel3.BaseColor = System.Drawing.Color.White;
            this.ribbonPanel3.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel3.BorderLeftRight = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.ribbonPanel3.BorderTopBottom = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(215)))), ((int)(((byte)(238)))));
            this.ribbonPanel3.Caption = "";
            this.ribbonPanel3.Controls.Add(this.btnMoveBottom);
            this.ribbonPanel3.Controls.Add(this.btnMoveTop);
            this.ribbonPanel3.Controls.Add(this.btnMoveRight);
            this.ribbonPanel3.Controls.Add(this.btnMoveLeft);
            this.ribbonPanel3.Controls.Add(this.lblMove);
            this.ribbonPanel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonPanel3.LeftLine = true;
            this.ribbonPanel3.Location = new System.Drawing.Point(265, 0);
            this.ribbonPanel3.Name = "ribbonPanel3";
            this.ribbonPanel3.Opacity = 255;
            this.ribbonPanel3.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel3.RightLine = false;
            this.ribbonPanel3.Size = new System.Drawing.Size(150, 90);
            this.ribbonPanel3.Speed = ((byte)(8));
            this.ribbonPanel3.SpliterPaddingLeft = 5;
            this.ribbonPanel3.SpliterPaddingRight = 20;
            this.ribbonPanel3.TabIndex = 7;
            // 
            // btnMoveBottom
            // 
            this.btnMoveBottom.AutoSize = true;
            this.btnMoveBottom.Location = new System.Drawing.Point(103, 43);
            this.btnMoveBottom.Name = "btnMoveBottom";
            this.btnMoveBottom.Size = new System.Drawing.Size(29, 24);
            this.btnMoveBottom.TabIndex = 1;
            this.btnMoveBottom.Text = "↓";
            this.btnMoveBottom.UseVisualStyleBackColor = true;
            // 
            // btnMoveTop
            // 
            this.btnMoveTop.AutoSize = true;
            this.btnMoveTop.Location = new System.Drawing.Point(73, 43);
            this.btnMoveTop.Name = "btnMoveTop";
            this.btnMoveTop.Size = new System.Drawing.Size(29, 24);
            this.btnMoveTop.TabIndex = 1;
            this.btnMoveTop.Text = "↑";
            this.btnMoveTop.UseVisualStyleBackColor = true;
            // 
            // btnMoveRight
            // 
            this.btnMoveRight.AutoSize = true;
            this.btnMoveRight.Location = new System.Drawing.Point(39, 43);
            this.btnMoveRight.Name = "btnMoveRight";
            this.btnMoveRight.Size = new System.Drawing.Size(29, 24);
            this.btnMoveRight.TabIndex = 1;
            this.btnMoveRight.Text = "→";
            this.btnMoveRight.UseVisualStyleBackColor = true;
            // 
            // btnMoveLeft
            // 
            this.btnMoveLeft.AutoSize = true;
            this.btnMoveLeft.Location = new System.Drawing.Point(7, 43);
            this.btnMoveLeft.Name = "btnMoveLeft";
            this.btnMoveLeft.Size = new System.Drawing.Size(29, 24);
            this.btnMoveLeft.TabIndex = 1;
            this.btnMoveLeft.Text = "←";
            this.btnMoveLeft.UseVisualStyleBackColor = true;
            // 
            // lblMove
            // 
            this.lblMove.AutoSize = true;
            this.lblMove.BackColor = System.Drawing.Color.Transparent;
            this.lblMove.Location = new System.Drawing.Point(53, 16);
            this.lblMove.Name = "lblMove";
            this.lblMove.Size = new System.Drawing.Size(31, 13);
            this.lblMove.TabIndex = 0;
            this.lblMove.Text = "移動";
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.BaseColor = System.Drawing.Color.White;
            this.ribbonPanel2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel2.BorderLeftRight = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.ribbonPanel2.BorderTopBottom = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(215)))), ((int)(((byte)(238)))));
            this.ribbonPanel2.Caption = "";
            this.ribbonPanel2.Controls.Add(this.labelKasure);
            this.ribbonPanel2.Controls.Add(this.sliderKasure);
            this.ribbonPanel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonPanel2.LeftLine = true;
            this.ribbonPanel2.Location = new System.Drawing.Point(135, 0);
            this.ribbonPanel2.Name = "ribbonPanel2";
            this.ribbonPanel2.Opacity = 255;
            this.ribbonPanel2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel2.RightLine = false;
            this.ribbonPanel2.Size = new System.Drawing.Size(130, 90);
            this.ribbonPanel2.Speed = ((byte)(8));
            this.ribbonPanel2.SpliterPaddingLeft = 5;
            this.ribbonPanel2.SpliterPaddingRight = 5;
            this.ribbonPanel2.TabIndex = 6;
            // 
            // labelKasure
            // 
            this.labelKasure.AutoSize = true;
            this.labelKasure.BackColor = System.Drawing.Color.Transparent;
            this.labelKasure.Location = new System.Drawing.Point(51, 16);
            this.labelKasure.Name = "labelKasure";
            this.labelKasure.Size = new System.Drawing.Size(34, 13);
            this.labelKasure.TabIndex = 4;
            this.labelKasure.Text = "カスレ";
            // 
            // sliderKasure
            // 
            this.sliderKasure.BackColor = System.Drawing.Color.White;
            this.sliderKasure.Location = new System.Drawing.Point(6, 39);
            this.sliderKasure.Name = "sliderKasure";
            this.sliderKasure.Size = new System.Drawing.Size(118, 45);
            this.sliderKasure.TabIndex = 3;
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ribbonPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel1.BorderLeftRight = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.ribbonPanel1.BorderTopBottom = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(215)))), ((int)(((byte)(238)))));
            this.ribbonPanel1.Caption = "";
            this.ribbonPanel1.Controls.Add(this.cmbStyleZoom);
            this.ribbonPanel1.Controls.Add(this.btnStyleZoomIn);
            this.ribbonPanel1.Controls.Add(this.lblStyleZoom);
            this.ribbonPanel1.Controls.Add(this.btnStyleZoomOut);
            this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonPanel1.LeftLine = false;
            this.ribbonPanel1.Location = new System.Drawing.Point(0, 0);
            this.ribbonPanel1.Name = "ribbonPanel1";
            this.ribbonPanel1.Opacity = 255;
            this.ribbonPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel1.RightLine = false;
            this.ribbonPanel1.Size = new System.Drawing.Size(135, 90);
            this.ribbonPanel1.Speed = ((byte)(8));
            this.ribbonPanel1.SpliterPaddingLeft = 5;
            this.ribbonPanel1.SpliterPaddingRight = 5;
            this.ribbonPanel1.TabIndex = 5;
            // 
            // cmbStyleZoom
            // 
            this.cmbStyleZoom.Location = new System.Drawing.Point(39, 46);
            this.cmbStyleZoom.Name = "cmbStyleZoom";
            this.cmbStyleZoom.Size = new System.Drawing.Size(56, 21);
            this.cmbStyleZoom.TabIndex = 0;
            // 
            // btnStyleZoomIn
            // 
            this.btnStyleZoomIn.Location = new System.Drawing.Point(104, 43);
            this.btnStyleZoomIn.Name = "btnStyleZoomIn";
            this.btnStyleZoomIn.Size = new System.Drawing.Size(21, 23);
            this.btnStyleZoomIn.TabIndex = 1;
            this.btnStyleZoomIn.Text = "+";
            this.btnStyleZoomIn.UseVisualStyleBackColor = true;
            // 
            // lblStyleZoom
            // 
            this.lblStyleZoom.AutoSize = true;
            this.lblStyleZoom.BackColor = System.Drawing.Color.Transparent;
            this.lblStyleZoom.Location = new System.Drawing.Point(36, 16);
            this.lblStyleZoom.Name = "lblStyleZoom";
            this.lblStyleZoom.Size = new System.Drawing.Size(55, 13);
            this.lblStyleZoom.TabIndex = 2;
            this.lblStyleZoom.Text = "表示倍率";
            // 
            // btnStyleZoomOut
            // 
            this.btnStyleZoomOut.Location = new System.Drawing.Point(8, 43);
            this.btnStyleZoomOut.Name = "btnStyleZoomOut";
            this.btnStyleZoomOut.Size = new System.Drawing.Size(20, 23);
            this.btnStyleZoomOut.TabIndex = 0;
            this.btnStyleZoomOut.Text = "-";
            this.btnStyleZoomOut.UseVisualStyleBackColor = true;
            // 
            // ItiHankoDlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.itiStatusBar);
            this.Icon = global::Selnodor.Properties.Resources.Selnodor;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ItiHankoDlg";
            this.ShowInTaskbar = false;
            this.Text = "はんこ作成ツール";
            this.Load += new System.EventHandler(this.ItiHankoDlg_Load);
            this.panelToolBar.ResumeLayout(false);
            this.itiStatusBar.ResumeLayout(false);
            this.itiStatusBar.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.ContainerAll.Panel1.ResumeLayout(false);
            this.ContainerAll.Panel2.ResumeLayout(false);
            this.ContainerAll.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContainerAll)).EndInit();
            this.ContainerAll.ResumeLayout(false);
            this.tabProperty.ResumeLayout(false);
            this.tabStyle.ResumeLayout(false);
            this.panelStyleTabInfo.ResumeLayout(false);
            this.grpBoxHankoSize.ResumeLayout(false);
            this.tabImage.ResumeLayout(false);
            this.tabImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureThumbnail)).EndInit();
            this.tabText.ResumeLayout(false);
            this.tabText.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontDirection_Background)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontDirection_Suffix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontStyle_Background)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontStyle_Suffix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontSize_Background)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFontSize_Suffix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFont_Background)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFont_Suffix)).EndInit();
            this.tabPen.ResumeLayout(false);
            this.tabPen.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackPenSize)).EndInit();
            this.panelToolBarContainer.ResumeLayout(false);
            this.panelToolBarContainer.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLetterDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLineSpace)).EndInit();
            this.LayoutPane.ResumeLayout(false);
            this.WorkspacePanelObject.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Workspace)).EndInit();
            this.ribbonPanel7.ResumeLayout(false);
            this.ribbonPanel7.PerformLayout();
            this.ribbonPanel6.ResumeLayout(false);
            this.ribbonPanel6.PerformLayout();
            this.ribbonPanel5.ResumeLayout(false);
            this.ribbonPanel5.PerformLayout();
            this.ribbonPanel4.ResumeLayout(false);
            this.ribbonPanel4.PerformLayout();
            this.ribbonPanel3.ResumeLayout(false);
            this.ribbonPanel3.PerformLayout();
            this.ribbonPanel2.ResumeLayout(false);
            this.ribbonPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderKasure)).EndInit();
            this.ribbonPanel1.ResumeLayout(false);
            this.ribbonPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
#pragma warning disable RCS1213

        internal Button btnSend;

        internal Panel panelToolBar;

        internal RibbonStyle.RibbonPanel ribbonPanel1;

        internal RibbonStyle.RibbonPanel ribbonPanel2;

        internal StatusStrip itiStatusBar;

        internal ToolStripStatusLabel statusHelp;

        internal ToolStripStatusLabel statusImageSize;

        internal ToolStripStatusLabel statusImageDPI;

        internal ToolStripStatusLabel statusTableSize;

        internal ToolStripStatusLabel statusIsKANA;

        internal ToolStripStatusLabel statusCAPSLOCK;

        internal ToolStripStatusLabel statusNUM;

        internal ToolStripStatusLabel statusSCROLL;

        internal TrackBar sliderKasure;

        internal RibbonStyle.RibbonPanel ribbonPanel3;

        internal Button btnStyleZoomIn;
        internal Button btnStyleZoomOut;
        internal ComboBox cmbStyleZoom;
        internal Label lblStyleZoom;
        internal Label labelKasure;
        internal Panel panelMain;
        internal Panel panelToolBarContainer;
        internal SplitContainer ContainerAll;
        internal ItiTableLayoutPanel LayoutPane;
        internal Panel WorkspacePanelObject;
        internal Selnodor.MainClasses.ItiVScrollBar itiVScrollBar1;
        internal Selnodor.MainClasses.ItiHScrollBar itiHScrollBar1;
        public PictureBox Workspace;
        internal TabControl tabProperty;
        internal TabPage tabStyle;
        internal ListView hankoStyleItiListView;
        internal TabPage tabImage;
        internal TabPage tabText;
        internal TabPage tabPen;
        private ImageList imageListStyle;
        internal Button btnStyleSmall;
        internal Button btnStyleMedium;
        internal Button btnStyleBig;

        internal Button btnSelectColor;
        internal ColorDialog hankoColorDialog;

        internal Button btnBrowseImage;
        internal TextBox txtBitmapPath;
        internal ListBox listFileImages;
        internal PictureBox pictureThumbnail;
        internal Button btnImageApply;
        internal Button btnImageClear;
        internal Button btnStyleApply;
        internal TextBox txtThreshold;
        internal TrackBar trackThreshold;
        internal CheckBox chkNegative;
        internal TextBox txtInputMain;
        internal Button btnTextApply;
        internal Button btnTextClear;
        internal Label labelFont;
        internal PictureBox labelFont_Background;
        internal PictureBox labelFont_Suffix;
        public ComboBox comboBoxFontName;
        internal RadioButton rd_v_justify;
        internal RadioButton rd_v_center;
        internal RadioButton rd_v_bottom;
        internal RadioButton rd_v_top;
        public Selnodor.Extension.NumericUpDownEx numericUpDownLetterDistance;
        public Selnodor.Extension.NumericUpDownEx numericUpDownLineSpace;
        internal RadioButton rd_h_justify;
        internal RadioButton radioButtonFontDirectVertical;
        internal RadioButton rd_h_right;
        internal Label labelFontDirection;
        internal RadioButton rd_h_center;
        internal RadioButton rd_h_left;
        internal RadioButton radioButtonFontDirectNormal;
        internal PictureBox labelFontDirection_Background;
        internal PictureBox labelFontDirection_Suffix;
        internal Label labelFontStyle;
        internal PictureBox labelFontStyle_Background;
        internal PictureBox labelFontStyle_Suffix;
        public CheckBox checkBoxFontUnderline;
        internal Label labelFontSize;
        public CheckBox checkBoxFontStrike;
        public CheckBox checkBoxFontItalic;
        internal PictureBox labelFontSize_Background;
        internal PictureBox labelFontSize_Suffix;
        public CheckBox checkBoxFontBold;
        public CheckBox checkBoxFontSizeAuto;
        public ComboBox comboBoxFontSize;
        internal TextBox txtPenThickness;
        internal TrackBar trackPenSize;
        internal CheckBox chkErase;
        internal CheckBox chkPen;
        internal Button btnPenRedo;
        internal Button btnPenUndo;
        internal Button btnPenClear;
        internal CheckBox chkStyleTab;
        internal CheckBox chkPenTab;
        internal CheckBox chkTextTab;
        internal CheckBox chkImageTab;
        internal RibbonStyle.RibbonPanel ribbonPanel4;

        internal RibbonStyle.RibbonPanel ribbonPanel8;

        internal RibbonStyle.RibbonPanel ribbonPanel7;

        internal RibbonStyle.RibbonPanel ribbonPanel6;

        internal RibbonStyle.RibbonPanel ribbonPanel5;
        internal Label lblPenThickness;
        internal MenuStrip menuStrip1;
        internal ToolStripMenuItem fileMenuItem;
        internal ToolStripMenuItem fileNewMenuItem;
        internal ToolStripMenuItem fileSaveMenuItem;
        internal ToolStripMenuItem fileImageSaveMenuItem;
        internal Label lblDensity;
        internal GroupBox grpBoxHankoSize;
        internal ToolStripMenuItem fileOpenMenuItem;
        internal ToolStripSeparator toolStripSeparator1;
        internal ToolStripSeparator toolStripSeparator2;
        internal ToolStripMenuItem fileCloseMenuItem;
        internal Panel panelStyleTabInfo;
        internal Button btnMoveBottom;
        internal Button btnMoveTop;
        internal Button btnMoveRight;
        internal Button btnMoveLeft;
        internal Label lblMove;
        internal Label lblRotate;
        internal Button btnRotateRight;
        internal Button btnRotateLeft;
        internal Button btnZoomOut;
        internal Label lblZoomInOut;
        internal Button btnZoomIn;
        internal Button btnReverseRight;
        internal Button btnReverseLeft;
        internal Label lblReverse;
        internal Button btnSpaceLess;
        internal Label lblSpace;
        internal Button btnSpaceMore;
        internal Label lblRowPosition;
        internal Label lblTextSpace;
        internal Label lblLineSpace;
        internal Label lblColumnPosition;

        public ItiHankoDlg()
        {
            InitializeComponent();
        }

        public bool IsRefreshWorkspaceBack = false;
        public int RefreshDrawCount = 0;

        #region 作成予定図面管理データ(Document) 

        /// <summary>
        /// 作成予定図面管理データ(Document)
        /// </summary>
        public Selnodor.ItiHankoDocument Document;

        /// <summary>
        /// 描画対象ビュー
        /// </summary>
        public Selnodor.ItiHankoView View;
        #endregion

        #region 作成予定図面の基本情報
        /// <summary>
        /// 作成予定図面の描画位置
        /// </summary>
        public Point WorkspaceLocation;
        /// <summary>
        /// 作成予定図面のComaptibleDC
        /// </summary>
        public IntPtr WorkspaceCompatibleDC;
        /// <summary>
        /// 作成予定図面のComaptibleBmp
        /// </summary>
        public IntPtr WorkspaceCompatibleBmp;

        #endregion

        #region 状態関連
        /// <summary>
        /// 矩形の回転中かどうかを確認するフラグ
        /// </summary>
        public bool bHoldRotater = false;

        /// <summary>
        /// マウスのクリック判定をする。
        /// </summary>
        private bool bClicked = false;

        /// <summary>
        /// 移動距離
        /// </summary>
        private int deltaX, deltaY;

        /// <summary>
        /// ダブルクリック判定
        /// </summary>
        private bool m_bDblClk;

        /// <summary>
        /// テンポラリフラグ
        /// </summary>
        public bool bTempFlag;
        
        #endregion

        #region 作成オブジェクトタイプ
        public ItiEnumCreateOption enumPreCreateState;

        public Selnodor.Objects.ItiHankoStyle hankoStyle;
        #endregion


        #region ワークスペースのマウス座標
        /// <summary>
        /// 左ボタンのダウン位置を控える
        /// </summary>
        private Point ptLBtnDown = new Point();

        /// <summary>
        /// 左ボタンがダウンした時点にピクチャボックスが示していた矩形領域のTOP-LEFT座標
        /// </summary>
        private Point ptLastPicLocation = new Point();

        /// <summary>
        /// ボタンアップ・ダウンした時の座標をもっておく
        /// </summary>
        private Point m_ptButtonPos = Point.Empty;

        #endregion


        #region TOOLSBARのイベント

        /// <summary>
        /// Selnodorに送るボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSendItipro_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        #endregion

        #region CONTAINERスプリットコンテナのイベント

        /// <summary>
        /// スプリットコンテナのサイズ調変更に伴う再描画を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResizeSplitContainer(object sender, System.EventArgs e)
        {
            // Pre Check
            if (Document == null)
            {
                return;
            }

            // 図面再描画の実行
            ResizeBackScreen(sender, e);
        }
        #endregion

        #region PICTURE BOX OBJECT VIEWのイベント


        /// <summary>
        /// 印刷の本ワークスペースのMouseDown時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkspacePanelObject_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Workspace.Focus();
        }

        /// <summary>
        /// 印刷の本ズームイン又はズームアウトした倍率値 (%)
        /// </summary>
        /// <returns></returns>
        public float GetDocumentMFZoom()
        {
            return 0;
        }

        /// <summary>
        /// ピンチによるズーム
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ZoomingByPinch(object sender, System.Windows.Forms.MouseEventArgs e, float zoomValue)
        {
        }

        /// <summary>
        /// ワークスペースのキーアップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxObjectView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (!(Workspace.Focused) || View.m_itiCreateOption != ItiEnumCreateOption.select || View.ObjectCount <= 0)
            {
                return;
            }
            switch (e.KeyData & ~System.Windows.Forms.Keys.Shift)
            {

                case System.Windows.Forms.Keys.Left:
                case System.Windows.Forms.Keys.Up:
                case System.Windows.Forms.Keys.Right:
                case System.Windows.Forms.Keys.Down:
                    ItiApp.HankoDlg.ShowProperty();
                    break;
            }
        }

        /// <summary>
        /// ビューのPaintイベント ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxObjectView_Paint(object sender, PaintEventArgs e)
        {

            if (Document == null || ItiApp.HankoDlg == null)
            {
                return;
            }
            // Pre Check
            bool bLoadFlag = (Document.BackgroundImage == null);
            if (bLoadFlag)
            {
                return;
            }

            //描画
            try
            {
                // 描画
                View.Paint(sender, e.Graphics, false, false, PointF.Empty, this.Document.m_ptCoordinate);

            }
            catch (Exception)
            {
                // ごめんなさい、描画できません
            }
        }

        /// <summary>
        /// ワークスペースのマウスダウンイベント ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxObjectView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Workspace.Focus();

            PointF pt;

            if (!ItiDocument.DisplaySystemPixelUnit)
            {
                pt = ItiObjectView.ConvertToUnitPoint(e.Location - (Size)WorkspaceLocation);
            }
            else
            {
                pt = ItiObjectView.ConvertToLogicPixel(e.Location - (Size)WorkspaceLocation);  // PhysicPixel -> LogicPixel
            }

            // Precheck
            if (Document == null || Document.BackgroundImage == null)
            {
                return;
            }

            pt.X -= (Document.BackgroundImage.Width / 2);  // 作図中心から見た座標値に変更する。
            pt.Y -= (Document.BackgroundImage.Height / 2);

            ItiApp.IsClosing = true;

			if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (Document.IsSelectObjectModeForFormulaEdit)
                {
                    MessageBox.Show(Selnodor.Properties.Resources.MsgEquInputSettle, Application.ProductName);
                    return;
                }

                // データ入力値を確定する
				if (!ItiPrpRect.m_bInputSettle)
                {
                    MessageBox.Show(Selnodor.Properties.Resources.MsgEquInputSettle, Application.ProductName);
                    return;
                }

                // 先行作成オブジェクトがあったら確定してから いかす
                if (View.ObjectCount > 0)
                {
                    if (View.SelctedObject.m_bIsCreating == true && View.m_itiCreateOption != ItiEnumCreateOption.select)
                    {
                        View.On_LButtonUp(sender, e);
                    }

                    if (View.m_listCopiedObj.Count > 0 && View.m_itiCreateOption == ItiEnumCreateOption.select)
                    {
                        View.On_LButtonUp(sender, e);
                    }
                }


                // 右クリックしたところにオブジェクトがあったら、選択状態にする。
                Selnodor.Objects.ItiHankoDrawObject obj = View.GetObjectOnPoint(pt, sender, true, false, true);

                if (obj == null || obj.SetSelection == false)
                {
                    View.ClearSelectObjectList(Workspace, true);
                    if (obj != null)
                    {
                        View.SelctedObjectAll.Add(obj);
                        ShowProperty();
                        obj.SetSelection = true;
                        obj.Invalidate();
                    }
                    else
                    {
                        ClearProperty();

                    }
                    Workspace.Invalidate();
                }

                UpdateToolStrip();
                Workspace.Cursor = Cursors.Default;
                View.m_itiResizeState = ItiEnumResize.none;
			}
			else if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
                // Pre-check
			    if (Document.BackgroundImage == null)
				{
					return;
				}

				bClicked = true;
				deltaX = 0;
				deltaY = 0;
				// ここから作図等の処理
                View.On_LButtonDown(sender, e);
			}
		}


        /// <summary>
        /// ワークスペースのマウスムーブイベント ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxObjectView_MouseMove(object sender, MouseEventArgs e)
        {

            if (Document == null)
            {
                return;
            }

            // Pre Check
			if (Document.BackgroundImage == null)
			{
				return;
			}

            // ワーク枠の大きさを超えてしまったら枠を動かす。
            // 枠の大きさ：（0,30)-(ContainerAll.Panel2.Width - 27,ContainerAll.Panel2.Height - 47)
            if (bClicked == true)
            {

                Point ptScreen = Workspace.PointToScreen(e.Location);
                Rectangle rt = ContainerAll.Panel2.RectangleToScreen(new Rectangle(0, 30, ContainerAll.Panel2.Width - 27, ContainerAll.Panel2.Height - 47));

                if (ptScreen.X < rt.Left || ptScreen.X > rt.Right ||
                    ptScreen.Y < rt.Top || ptScreen.Y > rt.Bottom)
                {
                    if (ptScreen.X > rt.Right)
                    {
                        deltaX = (ptScreen.X - rt.Right) / 3;
                    }
                    else if (ptScreen.X < rt.Left)
                    {
                        deltaX = -1 * (rt.Left - ptScreen.X) / 3;
                    }
                    else
                    {
                        deltaX = 0;
                    }


                    if (ptScreen.Y > rt.Bottom)
                    {
                        deltaY = (ptScreen.Y - rt.Bottom) / 3;
                    }
                    else if (ptScreen.Y < rt.Top)
                    {
                        deltaY = -1 * (rt.Top - ptScreen.Y) / 3;
                    }
                    else
                    {
                        deltaY = 0;
                    }

                }
            }

            View.On_MouseMoving(sender, e, bClicked);

        }

        /// <summary>
        /// ワークスペースのマウスアップイベント ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxObjectView_MouseUp(object sender, MouseEventArgs e)
        {
            // Pre Check
            if (Document == null)
            {
                return;
            }

            // Pre Check
			if (Document.BackgroundImage == null)
			{
				return;
			}

			if (e.Button == MouseButtons.Left)
			{
				bClicked = false;
				deltaX = 0;
				deltaY = 0;

				View.On_LButtonUp(sender, e);
            }

        #endregion
        }


        /// <summary>
        /// ワークスペースのプレビューキー ダウン ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxObjectView_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Pre Check
            if (Document == null || Document.BackgroundImage == null)
            {
                return;
            }

            if (e.KeyData == System.Windows.Forms.Keys.Escape)  // Escによるキャンセル
            {
                if (View.m_itiCreateOption != ItiEnumCreateOption.select)   //文字の作成。
                {
                    View.m_itiCreateOption = ItiEnumCreateOption.select;
                    Workspace.Invalidate();
                    UpdateToolStrip();
                    ClearProperty();
                }
                else if (View.ObjectCount >= 1)
                {

                    if (View.m_ptLBtnDown.X == -1 || View.m_ptLBtnDown.Y == -1)  // クリック直後のみ
                    {
                        return;
                    }
                    else
                    {
                        // データ入力値を確定する
                        if (!ItiPrpRect.m_bInputSettle)
                        {
                            return;
                        }

                        if (View.m_itiResizeState != ItiEnumResize.resizeRotate || View.ObjectCount <= 1)  //抵触チェックへ。
                        {

                            System.Drawing.Region rgnUpdate = new System.Drawing.Region();
                            if (View.m_listCopiedObj.Count > 0)
                            {
                                // 現存のオブジェクトと処理前のオブジェクトを入れ替える。
                                List<ItiHankoDrawObject> lstaObject = new List<ItiHankoDrawObject>();
                                lstaObject.AddRange(View.m_listCopiedObj);

                                //複写オブジェクトを再描画する。
                                View.m_listCopiedObj.Clear();
                                View.m_listCopiedObj.AddRange(View.SelctedObjectAll);
                                View.SelctedObjectAll.Clear();
                                View.SelctedObjectAll.AddRange(lstaObject);
                                lstaObject.Clear();

                                //オブジェクト１
                                foreach (ItiHankoDrawObject objO1 in View.SelctedObjectAll)  //現存のオブジェクト
                                {
                                    objO1.SetPreview = false;
                                    rgnUpdate.Union(objO1.ClipRegion());
                                }

                                //オブジェクト２
                                foreach (ItiHankoDrawObject objO2 in View.m_listCopiedObj)  //処理前のオブジェクト
                                {
                                    rgnUpdate.Union(objO2.ClipRegion());
                                }


                                //オブジェクトを消去する
                                View.m_listCopiedObj.Clear();

                            }
                            else
                            {
                                if (View.ObjectCount > 0 && View.bIsTextureResize == true)
                                {
                                    return;
                                }

                                // オブジェクトを元の大きさに戻す（回転の微調整がある）
                                foreach (ItiHankoDrawObject objO in View.SelctedObjectAll)
                                {
                                    rgnUpdate.Union(objO.ClipRegion());
                                    objO.CancelResize();
                                    rgnUpdate.Union(objO.ClipRegion());
                                }
                            }
                            Workspace.Invalidate(rgnUpdate);

                        }

                        View.m_itiResizeState = ItiEnumResize.none;
                        View.m_ptLBtnDown = new PointF(-1, -1);
                        //選択中のオブジェクトを消す。
                        View.ClearSelectObjectList(Workspace, true);

                        ClearProperty();
                        View.m_itiCreateOption = ItiEnumCreateOption.select;
                        Workspace.Cursor = Cursors.Default;
                    }
                }
            }
        }


        /// <summary>
        /// ワークスペースのマウスダブルクリックイベント ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxObjectView_DoubleClick(object sender, MouseEventArgs e)
        {
            // Pre Check
            if (Document == null)
            {
                return;
            }

            // Pre Check
			if (Document.BackgroundImage == null)
			{
				return;
			}

			//文字オブジェクトの入力を許可する。
            View.On_MouseDblClick(sender, e);
        }


        /// <summary>
        /// マウスホイールイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks>Ctrlが押されていたらズームイン・ズームアウト</remarks>
        public void pictureBoxObjectView_MouseWheel(object sender, MouseEventArgs e)
        {
            Trace.WriteLine("pictureBoxObjectView_MouseWheel (" + e.X + ", " + e.Y + ")");

            #region 拡大縮小

            if (Control.ModifierKeys == Keys.Control)
            {

                // 図面上にあれだった処理する。

                Rectangle rt = new Rectangle(0, 0, Workspace.Width, Workspace.Height);

                if (rt.Contains(e.Location))
                {
                    MouseWheelProcess(sender, e, 0.1f);
                }

                return;
            }

            #endregion

            // Pre Check
            if (!this.itiVScrollBar1.Enabled)
            {
                return;
            }

            this.itiVScrollBar1.Value = Math.Max(this.itiVScrollBar1.Minimum, Math.Min(
                this.itiVScrollBar1.Maximum - this.itiVScrollBar1.LargeChange,
                this.itiVScrollBar1.Value - ((e.Delta * 15 * SystemInformation.MouseWheelScrollLines) / 120)));

            this.Document.VPositionRatio =
                ((float)this.itiVScrollBar1.Value) / (this.itiVScrollBar1.Maximum - this.itiVScrollBar1.LargeChange);
            this.WorkspaceLocation =
                new Point(this.WorkspaceLocation.X, -this.itiVScrollBar1.Value);

            Workspace.Invalidate();
        }


        /// <summary>
        /// ハンコプロパティの反映
        /// </summary>
        public void ShowProperty()
        {
        }

        ///<summary>
        /// ハンコプロパティのクリア
        ///</summary>
        public void ClearProperty()
        {
        }

        /// <summary>
        /// ツールストリップの更新
        /// </summary>
        public void UpdateToolStrip()
        {
        }

        /// <summary>
        /// 拡大表示・縮小表示用の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseWheelProcess(System.Object sender, MouseEventArgs e, float zoomValue)
        {
            // ズーム前
            PointF pt = ItiObjectView.ConvertToUnitPoint(e.Location);  // LogiPixel -> PhysPixel

            if (e.Delta > 0)
            {
                this.Document.m_fZoom += zoomValue;

                // ズーム上限が定義されているリストを越えていたら、上限にキャップをかける・・・・
                if (this.Document.m_fZoom * 100 > ItiObjectView.m_nlistZoom[ItiObjectView.m_nlistZoom.Length - 1])
                {
                    this.Document.m_fZoom = ItiObjectView.m_nlistZoom[ItiObjectView.m_nlistZoom.Length - 1] / 100f;
                }

                this.Document.m_nindexZoom = (ItiObjectView.m_nlistZoom.Length - 1);
                while (this.Document.m_nindexZoom > -1 &&
                       ItiObjectView.m_nlistZoom[this.Document.m_nindexZoom] >
                       Convert.ToInt32(ItiApp.HankoDlg.Document.m_fZoom * 100f))
                {
                    this.Document.m_nindexZoom--;
                }

            }
            else if (e.Delta < 0)
            {
                this.Document.m_fZoom -= zoomValue;

                // ズーム下限が定義されているリストを下回っていたら、下限にキャップをかける・・・・
                if (this.Document.m_fZoom * 100 < ItiObjectView.m_nlistZoom[0])
                {
                    this.Document.m_fZoom = ItiObjectView.m_nlistZoom[0] / 100f;
                }

                this.Document.m_nindexZoom = 0;
                while (this.Document.m_nindexZoom < ItiObjectView.m_nlistZoom.Length &&
                       ItiObjectView.m_nlistZoom[this.Document.m_nindexZoom] <
                       Convert.ToInt32(ItiApp.HankoDlg.Document.m_fZoom * 100f))
                {
                    this.Document.m_nindexZoom++;
                }

            }

            this.Document.m_nindexZoom = Math.Min(this.Document.m_nindexZoom, ItiObjectView.m_nlistZoom.Length - 1);

            this.Document.m_nindexZoom = Math.Max(0, this.Document.m_nindexZoom);

            this.Document.m_bIsAllView = false;  // Zoom処理なのでAll Viewを解除する

            // 表示場所・サイズ直し
            ResizeBackScreen(sender, e);

            // ズーム後の対象座標位置の計算
            PointF ptAfter = ItiObjectView.ConvertToPhysicPixel(pt);
        }

        /// <summary>
        /// 図面の再描画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ResizeBackScreen(object sender, EventArgs e)
        {
            IsRefreshWorkspaceBack = true;
            RefreshDrawCount = 2;

            // ワークスペースからスクロールへの幅・高さ通知によって再帰的にResizeBackScreen（）がCallされないように
            // Message Loopで検知して、情報を控えておく。

            bool v_enabled = this.itiVScrollBar1.Enabled;
            bool h_enabled = this.itiHScrollBar1.Enabled;

            // Pre Check
            if (Document == null || Document.BackgroundImage == null)
            {
                // Scroll Disable
                this.itiVScrollBar1.Enabled = false;
                this.LayoutPane.ColumnStyles[1].Width = 0;
                this.itiHScrollBar1.Enabled = false;
                this.LayoutPane.RowStyles[1].Height = 0;
                v_enabled = false;
                h_enabled = false;

                // Toolstrip
                UpdateToolStrip();
                Workspace.Invalidate();
                return;
            }

            // データを正しく表示させる
            try
            {
                SizeF bmpsize;
                bmpsize = new SizeF();

                // スクロールバーの右下の余白幅
                Point pt = Workspace.Parent.Parent.PointToClient(Workspace.Parent.PointToScreen(new Point(0, 0)));

                // スクロールバーを含むコンテナの表示領域（＝もし、ワークスペースのサイズが小さかったら表示したい領域）
                Size Csize = Workspace.Parent.Parent.ClientSize;
                Csize = new Size(Csize.Width - pt.X, Csize.Height - pt.Y);

                // 画面解像度
                PointF screenDpi = new PointF(ItiApp.ScreenResolution.X, ItiApp.ScreenResolution.Y);

                // 作成予定図面の表示サイズ（ビットマップの大きさ）
                Point ptRecurrence;
                SizeF preferSize;
                preferSize = new SizeF();   // 最低必要な表示領域

                // 描画するエリアの広さ
                Rectangle rectCnt = new Rectangle();
                Rectangle rectWS = new Rectangle();
                rectCnt = ContainerAll.RectangleToScreen(ContainerAll.ClientRectangle);

                Rectangle rectScroll = Workspace.Parent.RectangleToScreen(Workspace.Parent.ClientRectangle);
                rectWS = new Rectangle(pt, new Size(rectScroll.Right - rectScroll.Left, rectScroll.Bottom - rectScroll.Top));

                //表示サイズのアジャストをとる

                // 全体表示 
                if (Document.m_bIsAllView == true)
                {
					//ワークスペースの一番大きいサイズを用紙のサイズに設定します。
					//ズーム率が25%-800%まで戻ってしまうので、数値によってキャップして調整する。
                    if (ItiDocument.DisplaySystemPixelUnit == false)
                    {
                        bmpsize.Width = (float)(Convert.ToSingle(Document.BackgroundImage.Width) / Document.BackgroundImage.HorizontalResolution * screenDpi.X);
                        bmpsize.Height = (float)(Convert.ToSingle(Document.BackgroundImage.Height) / Document.BackgroundImage.VerticalResolution * screenDpi.Y);
                    }
                    else
                    {
                        bmpsize = Document.BackgroundImage.Size;
                    }
                    if ((Convert.ToSingle(rectWS.Height) / Convert.ToSingle(rectWS.Width)) < ((float)bmpsize.Height / (float)bmpsize.Width))
                    {
                        ItiApp.HankoDlg.Document.m_fZoom = (float)(Convert.ToSingle(rectWS.Height - 20) / bmpsize.Height);
                    }
                    else
                    {
                        ItiApp.HankoDlg.Document.m_fZoom = (float)(Convert.ToSingle(rectWS.Width - 20) / bmpsize.Width);
                    }

					if (Convert.ToInt32(ItiApp.HankoDlg.Document.m_fZoom * 100) < ItiObjectView.m_nlistZoom[0])  
					{
						ItiApp.HankoDlg.Document.m_fZoom = Convert.ToSingle(ItiObjectView.m_nlistZoom[0] / 100d);
					}

					if (Convert.ToInt32(ItiApp.HankoDlg.Document.m_fZoom * 100) > ItiObjectView.m_nlistZoom[ItiObjectView.m_nlistZoom.Length - 1])  
					{
						ItiApp.HankoDlg.Document.m_fZoom = Convert.ToSingle(ItiObjectView.m_nlistZoom[ItiObjectView.m_nlistZoom.Length - 1] / 100d);
					}

                    Document.HPositionRatio = 0.5f;
                    Document.VPositionRatio = 0.5f;

                    //少なくとも画面の端から端まで出す場合
                    preferSize = rectWS.Size;
                }


                // データを正しく表示させる


                if (ItiDocument.DisplaySystemPixelUnit == false)
                {
                    bmpsize.Width = (float)(Convert.ToSingle(Document.BackgroundImage.Width) / Document.BackgroundImage.HorizontalResolution * screenDpi.X) * ItiApp.HankoDlg.Document.m_fZoom;
                    bmpsize.Height = (float)(Convert.ToSingle(Document.BackgroundImage.Height) / Document.BackgroundImage.VerticalResolution * screenDpi.Y) * ItiApp.HankoDlg.Document.m_fZoom;
                }
                else
                {
                    bmpsize = new Size(Convert.ToInt32(ItiApp.HankoDlg.Document.m_fZoom * Document.BackgroundImage.Width),
                            Convert.ToInt32(ItiApp.HankoDlg.Document.m_fZoom * Document.BackgroundImage.Height));
                }

                //作図の中身が見えるために最低限必要なサイズ
                preferSize.Width = Math.Max(bmpsize.Width * 2f, (float)rectWS.Width);
                preferSize.Height = Math.Max(bmpsize.Height * 2f, (float)rectWS.Height);

                ptRecurrence = new Point(Math.Min(0, WorkspaceLocation.X), Math.Min(0, WorkspaceLocation.Y));

                /////テンポラリフラグがTRUEの場合は処理させない。
                if (bTempFlag == true)
                {
                    return;
                }

                /////Y-Recurrence処理（横）
                bool bIsH_Enabled = (bmpsize.Width * 2f > rectWS.Width);

                this.itiHScrollBar1.Minimum = 0;

                this.itiHScrollBar1.Maximum = Math.Max(
                    0,
                    bIsH_Enabled ? (int)(bmpsize.Width * 2f) : Csize.Width);

                this.itiHScrollBar1.SmallChange = 5;
                this.itiHScrollBar1.LargeChange = Math.Max(
                    0,
                    bIsH_Enabled ? rectWS.Width: (int)(bmpsize.Width * 2f));

                this.itiHScrollBar1.Enabled = bIsH_Enabled;
                h_enabled = bIsH_Enabled;

                if (!bIsH_Enabled)
                {
                    //  スクロールできない場合は、センタリング
                    ptRecurrence.X = (int)((Csize.Width - (bmpsize.Width * 2f)) / 2);
                    preferSize.Width = bmpsize.Width * 2F;
                }

                /////Y-Recurrence処理（縦）
                bool bIsV_Enabled = (bmpsize.Height * 2f > rectWS.Height);

                this.itiVScrollBar1.Minimum = 0;
                this.itiVScrollBar1.Maximum = Math.Max(
                    0,
                    bIsV_Enabled ? (int)(bmpsize.Height * 2f) : Csize.Height);
                this.itiVScrollBar1.SmallChange = 5;
                this.itiVScrollBar1.LargeChange = Math.Max(
                    0,
                    bIsV_Enabled ? rectWS.Height : (int)(bmpsize.Height * 2f));

                this.itiVScrollBar1.Enabled = bIsV_Enabled;
                v_enabled = bIsV_Enabled;

                if (!bIsV_Enabled)
                {
                    // スクロールできない場合は、センタリング
                    ptRecurrence.Y = (int)((Csize.Height - (bmpsize.Height * 2f)) / 2);
                    preferSize.Height = bmpsize.Height * 2F;
                }


                // ワークスペースのサイズ設定
                Workspace.Size = new Size(Math.Min((int)preferSize.Width, rectWS.Width),
                                          Math.Min((int)preferSize.Height, rectWS.Height));

                this.itiHScrollBar1.Value = Convert.ToInt32((this.itiHScrollBar1.Maximum - this.itiHScrollBar1.LargeChange) * Document.HPositionRatio);
                this.itiVScrollBar1.Value = Convert.ToInt32((this.itiVScrollBar1.Maximum - this.itiVScrollBar1.LargeChange) * Document.VPositionRatio);

                //数値補正（スクロールバーの外にはみ出てないか）
                this.itiHScrollBar1.Value = Math.Max(0, Math.Min(
                    this.itiHScrollBar1.Maximum - this.itiHScrollBar1.LargeChange,
                    this.itiHScrollBar1.Value));

                this.itiVScrollBar1.Value = Math.Max(0, Math.Min(
                    this.itiVScrollBar1.Maximum - this.itiVScrollBar1.LargeChange,
                    this.itiVScrollBar1.Value));

                WorkspaceLocation = new Point(bIsH_Enabled ? -this.itiHScrollBar1.Value : ptRecurrence.X,
                                            bIsV_Enabled ? -this.itiVScrollBar1.Value : ptRecurrence.Y);

                if (bIsV_Enabled == true)
                {
                    Workspace.Top = 0;
                }
                else
                {
                    Workspace.Top = WorkspaceLocation.Y;
                    WorkspaceLocation.Y = 0;
                }

                if (bIsH_Enabled == true)
                {
                    Workspace.Left = 0;
                }
                else
                {
                    Workspace.Left = WorkspaceLocation.X;
                    WorkspaceLocation.X = 0;
                }


                this.LayoutPane.ColumnStyles[1].Width = 17F;
                this.LayoutPane.RowStyles[1].Height = 17F;



                Workspace.Invalidate();

            }
            catch (Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.Message);
            }
        }

        /// <summary>
        /// トレイアウトペインセルペイントイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tableLayoutPane_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {

            // Pre Check
            if (Workspace == null)
	        {
		        return;
	        }

            // Ready状態 ？
			if (!Workspace.Focused)
			{
				// スクロールバーコントロールの幅を指定する
				itiVScrollBar1.Update();
				itiHScrollBar1.Update();
				itiStatusBar.Update();
			}
        }

        private void btnSelectColor_Click(object sender, EventArgs e)
        {
            if (hankoColorDialog.ShowDialog() != DialogResult.OK) return;
            Document.m_hankoStyle.m_colorPen = Document.m_hankoStyle.m_colorBrush = hankoColorDialog.Color;
            Workspace.Invalidate();
        }

        private const string HankoFileFilter = "ハンコファイル (*.hnk)|*.hnk";

        /// <summary>
        /// ハンコを保存する（名前がまだなければ保存先を尋ねる）
        /// </summary>
        private void fileSaveMenuItem_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Document.m_strFileName))
            {
                using (SaveFileDialog dlg = new SaveFileDialog() { Filter = HankoFileFilter, DefaultExt = "hnk" })
                {
                    if (dlg.ShowDialog(this) != DialogResult.OK) return;
                    Document.m_strFileName = dlg.FileName;
                }
            }
            ItiApp.SaveDocumentFile(Document.m_strFileName, Document);
        }

        private void fileOpenMenuItem_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog() { Filter = HankoFileFilter })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    OpenFile(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// 保存したハンコを開き、そのハンコのビューを作り直して表示する
        /// </summary>
        private void OpenFile(string strFileName)
        {
            ItiHankoDocument opened = ItiApp.OpenDocumentFile<ItiHankoDocument>(strFileName);
            Document.Dispose();
            Document = opened;
            Document.m_strFileName = strFileName;
            View = new ItiHankoView(Document);
            ResizeBackScreen(this, EventArgs.Empty);
        }

        private void numericUpDownNumsOfRows_ValueChanged(object sender, EventArgs e)
        {

        }

        private void numericUpDownNumsPerRow_ValueChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxFixCharNum_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void numericUpDownLimitMax_ValueChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxFontUnderline_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxFontStrike_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void numericUpDownLimitMin_ValueChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxFontItalic_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxFontBold_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxFontSizeAutoLimit_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void btnFontSizeDecrease_Click(object sender, EventArgs e)
        {

        }

        private void btnFontSizeIncrease_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void btnFontSizeIncrease_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void btnFontSizeIncrease_Click(object sender, EventArgs e)
        {

        }

        private void labelFontColor_Click(object sender, EventArgs e)
        {

        }

        private void checkBoxFontSizeAuto_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxFontName_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxFontName_SelectionChangeCommitted(object sender, EventArgs e)
        {

        }

        private void comboBoxFontName_GotFocus(object sender, EventArgs e)
        {

        }

        private void comboBoxFontName_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void comboBoxFontName_LostFocus(object sender, EventArgs e)
        {

        }

        private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxFontSize_SelectionChangeCommitted(object sender, EventArgs e)
        {

        }

        private void comboBoxFontSize_GotFocus(object sender, EventArgs e)
        {

        }

        private void comboBoxFontSize_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void comboBoxFontSize_LostFocus(object sender, EventArgs e)
        {

        }

        private void chkStyle_CheckedChanged(object sender, MouseEventArgs e)
        {
            this.chkStyleTab.Checked = true;
            this.chkImageTab.Checked = this.chkTextTab.Checked = this.chkPenTab.Checked = false;
            this.tabProperty.SelectedIndex = 0;
        }

        private void chkImageTab_CheckedChanged(object sender, MouseEventArgs e)
        {
            this.chkImageTab.Checked = true;
            this.chkStyleTab.Checked = this.chkTextTab.Checked = this.chkPenTab.Checked = false;
            this.tabProperty.SelectedIndex = 1;
        }

        private void chkTextTab_MouseClick(object sender, MouseEventArgs e)
        {
            this.chkTextTab.Checked = true;
            this.chkStyleTab.Checked = this.chkImageTab.Checked = this.chkPenTab.Checked = false;
            this.tabProperty.SelectedIndex = 2;
        }

        private void chkPenTab_CheckedChanged(object sender, MouseEventArgs e)
        {
            this.chkPenTab.Checked = true;
            this.chkStyleTab.Checked = this.chkImageTab.Checked = this.chkTextTab.Checked = false;
            this.tabProperty.SelectedIndex = 3;
        }


        private void chkTextTab_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void vscrollObjectView_Scroll(object sender, ScrollEventArgs e)
        {
            this.WorkspaceLocation = new Point(this.WorkspaceLocation.X, -e.NewValue);
            this.Document.VPositionRatio = ((float)e.NewValue) / (this.itiVScrollBar1.Maximum - this.itiVScrollBar1.LargeChange);
            Workspace.Invalidate();
        }

        private void hscrollObjectView_Scroll(object sender, ScrollEventArgs e)
        {
            this.WorkspaceLocation = new Point(-e.NewValue, this.WorkspaceLocation.Y);
            this.Document.HPositionRatio = ((float)e.NewValue) / (this.itiHScrollBar1.Maximum - this.itiHScrollBar1.LargeChange);
            Workspace.Invalidate();
        }

        private void CreateBackground(int width, int height)
        {
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);
            g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, width, height));

            Document.BackgroundImage = bitmap;

        }
        private void ItiHankoDlg_Load(object sender, EventArgs e)
        {
            Document = new ItiHankoDocument();
            CreateBackground(400, 400);
            Document.m_hankoStyle = new Selnodor.Objects.ItiHankoStyle(Document);
            Selnodor.Objects.ItiHankoRect rect =
                new Selnodor.Objects.ItiHankoRect(Document);
            Document.m_listObjects.Add(rect);
            rect.Region = new RectangleF(100, 100, 200, 200);


            Selnodor.Objects.ItiHankoShape shape =
                new Selnodor.Objects.ItiHankoShape(Document);
            Document.m_listObjects.Add(shape);
            shape.Region = new RectangleF(100, 200, 200, 300);

            shape.m_shape = Objects.ItiKindShape.heart;

            View = new ItiHankoView(Document);
            GC.Collect(2, GCCollectionMode.Forced);

            //印刷領域の取得・比較「bIsGot_print_area_info」をfalseに設定する。
            View.bIsGot_print_area_info = false;

            this.Document.m_ptfOffset = Point.Empty;

            // 移動量に図面の中央位置をセットする
            this.Document.m_ptViewOffset =
                new Point(this.Document.BackgroundImage.Width / 2,
                this.Document.BackgroundImage.Height / 2);

            // 回転角度の初期化
            this.Document.m_fAngle = 0.0f;

            // 空きメモリのチェック
            ItiDocument.GetAvailableMemory();
            Document.m_bIsAllView = true;


            ResizeBackScreen(sender, e);

        }

        private void btnStyleApply_Click(object sender, EventArgs e)
        {


            ListView.SelectedIndexCollection indices = this.hankoStyleItiListView.SelectedIndices;
            foreach(int i in indices)
            {
                Document.m_hankoStyle.SetHankoStyleType((Objects.ItiHankoStyleType)(i+1));
                Workspace.Invalidate();
                break;
                }
        }


        private void btnTextApply_Click(object sender, EventArgs e)
        {
            clearTextObjects();

            float fOffset = 0;
            float fWidth = 200;
            float fHeight = 40;
            float fSpace = 10;
            string[] lines = this.txtInputMain.Lines;
            foreach (string line in lines)
            {
                Selnodor.Objects.ItiHankoRect rect = new Selnodor.Objects.ItiHankoRect(Document);
                rect.AddText(line);
                rect.Region = new RectangleF(0, fOffset, fWidth, fHeight);
                fOffset += fHeight + fSpace;
                Document.m_listObjects.Add(rect);

            }
            Workspace.Invalidate();
            this.Invalidate();
        }
            



        private void btnTextClear_Click(object sender, EventArgs e)
        {

            this.txtInputMain.Clear();
            clearTextObjects();
            Workspace.Invalidate();
            this.Invalidate();
        }

        private void clearTextObjects()
        {
            int n = Document.m_listObjects.Count;
            for(int i = n - 1; i >= 0; i--)
            {
                if(Document.m_listObjects[i] is  Selnodor.Objects.ItiHankoRect)
                {

                    Document.m_listObjects.RemoveAt(i);

                }
            }
        }

    }
}
