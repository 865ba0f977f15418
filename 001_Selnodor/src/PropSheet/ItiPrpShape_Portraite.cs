/*
 * A fixed tool-window dialog that lays out shape properties on one tab. A 130-pixel preview box
 * sits beside the shape-kind, corner-size, point-count and rotation inputs, with line, fill and
 * arrow groups below. InitializeComponent builds and places every control and wires its events to
 * the handlers below. The constructor runs it before adjusting fonts.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;
using Selnodor.Extension;

namespace Selnodor.PropSheet
{
	class ItiPrpShape_Portraite : Form
	{

		/// <summary>
		/// Holds designer-created components; Dispose releases it only when disposing is true and
		/// it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private TabControl tabPanels;
		private TabPage tabPage1;
		private GroupBox groupBox4;
		/// <summary>
		/// Picks are handled on SelectionChangeCommitted, which fires on a user choice but not when
		/// code sets SelectedIndex.
		/// </summary>
		private ComboBox comboBoxTypeOfStyle;
		private NumericUpDownEx numRoundRectSize;
		/// <summary>
		/// The minimum's flags word sets the sign bit, so the range is -360 to 360.
		/// </summary>
		private NumericUpDownEx numericAngle;
		private NumericUpDownEx numericNumberOfBorn;
		/// <summary>
		/// Both arrow sizes step by 0.1 with one decimal place, since flags 65536 give the
		/// increment 1 a scale of 1.
		/// </summary>
		private NumericUpDownEx numericSizeOfEndArrow;
		private NumericUpDownEx numericSizeOfBeginArrow;
		/// <summary>
		/// Owner-drawn, so each item's look comes from its DrawItem handler. This list gets seven
		/// blank items and the end-arrow list gets none.
		/// </summary>
		private ComboBox comboBoxStyleOfBeginArrow;
		private ComboBox comboBoxStyleOfEndArrow;
		private ComboBox comboBoxPatternOfBrush;
		private Label labelColorOfBrush;
		private CheckBox checkBoxBrush;
		private NumericUpDownEx numericDistance;
		private NumericUpDownEx numericLengthOfBreakLine;
		private CheckBox checkBoxBreakLine;
		/// <summary>
		/// With scale 1 from flags 65536, the minimum and starting value 10 mean 1.0, up to a
		/// maximum of 20.
		/// </summary>
		private NumericUpDownEx numericSizeOfPen;
		/// <summary>
		/// A bordered label that serves as a color swatch with a hand cursor, and clicks go to
		/// labelColorOfPen_Click.
		/// </summary>
		private Label labelColorOfPen;
		private CheckBox checkBoxLineOutside;
		public PictureBox pictureBoxPreViewShape;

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.numericSizeOfEndArrow = new Selnodor.Extension.NumericUpDownEx();
			this.numericSizeOfBeginArrow = new Selnodor.Extension.NumericUpDownEx();
			this.comboBoxStyleOfBeginArrow = new System.Windows.Forms.ComboBox();
			this.comboBoxStyleOfEndArrow = new System.Windows.Forms.ComboBox();
			this.comboBoxPatternOfBrush = new System.Windows.Forms.ComboBox();
			this.labelColorOfBrush = new System.Windows.Forms.Label();
			this.checkBoxBrush = new System.Windows.Forms.CheckBox();
			this.numericDistance = new Selnodor.Extension.NumericUpDownEx();
			this.numericLengthOfBreakLine = new Selnodor.Extension.NumericUpDownEx();
			this.checkBoxBreakLine = new System.Windows.Forms.CheckBox();
			this.numericSizeOfPen = new Selnodor.Extension.NumericUpDownEx();
			this.labelColorOfPen = new System.Windows.Forms.Label();
			this.checkBoxLineOutside = new System.Windows.Forms.CheckBox();
			this.tabPanels = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.comboBoxTypeOfStyle = new System.Windows.Forms.ComboBox();
			this.numRoundRectSize = new Selnodor.Extension.NumericUpDownEx();
			this.numericAngle = new Selnodor.Extension.NumericUpDownEx();
			this.numericNumberOfBorn = new Selnodor.Extension.NumericUpDownEx();
			this.pictureBoxPreViewShape = new System.Windows.Forms.PictureBox();
			System.Windows.Forms.GroupBox groupBox3 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label18 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label17 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label15 = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox2 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label13 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label12 = new System.Windows.Forms.Label();
			System.Windows.Forms.GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			System.Windows.Forms.Label label10 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label9 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label7 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
			System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
			groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericSizeOfEndArrow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericSizeOfBeginArrow)).BeginInit();
			groupBox2.SuspendLayout();
			groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericLengthOfBreakLine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericSizeOfPen)).BeginInit();
			this.tabPanels.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRoundRectSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericAngle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericNumberOfBorn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreViewShape)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(this.numericSizeOfEndArrow);
			groupBox3.Controls.Add(this.numericSizeOfBeginArrow);
			groupBox3.Controls.Add(label18);
			groupBox3.Controls.Add(label17);
			groupBox3.Controls.Add(this.comboBoxStyleOfBeginArrow);
			groupBox3.Controls.Add(this.comboBoxStyleOfEndArrow);
			groupBox3.Controls.Add(label16);
			groupBox3.Controls.Add(label15);
			groupBox3.Location = new System.Drawing.Point(6, 278);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(303, 65);
			groupBox3.TabIndex = 3;
			groupBox3.TabStop = false;
			groupBox3.Text = "矢印設定";
			// 
			// numericSizeOfEndArrow
			// 
			this.numericSizeOfEndArrow.DecimalPlaces = 1;
			this.numericSizeOfEndArrow.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericSizeOfEndArrow.Location = new System.Drawing.Point(251, 39);
			this.numericSizeOfEndArrow.Name = "numericSizeOfEndArrow";
			this.numericSizeOfEndArrow.Size = new System.Drawing.Size(40, 20);
			this.numericSizeOfEndArrow.TabIndex = 7;
			this.numericSizeOfEndArrow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericSizeOfEndArrow.ValueChanged += new System.EventHandler(this.numericSizeOfEndArrow_ValueChanged);
			this.numericSizeOfEndArrow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericNumberOfBorn_KeyUp);
			this.numericSizeOfEndArrow.LostFocus += new System.EventHandler(this.numericSizeOfEndArrow_LostFocus);
			// 
			// numericSizeOfBeginArrow
			// 
			this.numericSizeOfBeginArrow.DecimalPlaces = 1;
			this.numericSizeOfBeginArrow.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.numericSizeOfBeginArrow.Location = new System.Drawing.Point(104, 41);
			this.numericSizeOfBeginArrow.Name = "numericSizeOfBeginArrow";
			this.numericSizeOfBeginArrow.Size = new System.Drawing.Size(40, 20);
			this.numericSizeOfBeginArrow.TabIndex = 5;
			this.numericSizeOfBeginArrow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericSizeOfBeginArrow.ValueChanged += new System.EventHandler(this.numericSizeOfBeginArrow_ValueChanged);
			this.numericSizeOfBeginArrow.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericNumberOfBorn_KeyUp);
			this.numericSizeOfBeginArrow.LostFocus += new System.EventHandler(this.numericSizeOfEndArrow_LostFocus);
			// 
			// label18
			// 
			label18.AutoSize = true;
			label18.Location = new System.Drawing.Point(172, 43);
			label18.Name = "label18";
			label18.Size = new System.Drawing.Size(73, 13);
			label18.TabIndex = 6;
			label18.Text = "終点のサイズ:";
			// 
			// label17
			// 
			label17.AutoSize = true;
			label17.Location = new System.Drawing.Point(19, 45);
			label17.Name = "label17";
			label17.Size = new System.Drawing.Size(73, 13);
			label17.TabIndex = 4;
			label17.Text = "始点のサイズ:";
			// 
			// comboBoxStyleOfBeginArrow
			// 
			this.comboBoxStyleOfBeginArrow.Cursor = System.Windows.Forms.Cursors.Default;
			this.comboBoxStyleOfBeginArrow.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxStyleOfBeginArrow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStyleOfBeginArrow.Items.AddRange(new object[] {
            "",
            "",
            "",
            "",
            "",
            "",
            ""});
			this.comboBoxStyleOfBeginArrow.Location = new System.Drawing.Point(51, 14);
			this.comboBoxStyleOfBeginArrow.Name = "comboBoxStyleOfBeginArrow";
			this.comboBoxStyleOfBeginArrow.Size = new System.Drawing.Size(93, 21);
			this.comboBoxStyleOfBeginArrow.TabIndex = 1;
			this.comboBoxStyleOfBeginArrow.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxStyleOfBeginArrow_DrawItem);
			this.comboBoxStyleOfBeginArrow.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStyleOfBeginArrow_SelectionChangeCommitted);
			// 
			// comboBoxStyleOfEndArrow
			// 
			this.comboBoxStyleOfEndArrow.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxStyleOfEndArrow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStyleOfEndArrow.Location = new System.Drawing.Point(198, 14);
			this.comboBoxStyleOfEndArrow.Name = "comboBoxStyleOfEndArrow";
			this.comboBoxStyleOfEndArrow.Size = new System.Drawing.Size(93, 21);
			this.comboBoxStyleOfEndArrow.TabIndex = 3;
			this.comboBoxStyleOfEndArrow.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxStyleOfEndArrow_DrawItem);
			this.comboBoxStyleOfEndArrow.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStyleOfEndArrow_SelectionChangeCommitted);
			// 
			// label16
			// 
			label16.AutoSize = true;
			label16.Location = new System.Drawing.Point(150, 18);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(42, 13);
			label16.TabIndex = 2;
			label16.Text = "終点\u3000:";
			// 
			// label15
			// 
			label15.AutoSize = true;
			label15.Location = new System.Drawing.Point(3, 18);
			label15.Name = "label15";
			label15.Size = new System.Drawing.Size(42, 13);
			label15.TabIndex = 0;
			label15.Text = "始点\u3000:";
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(this.comboBoxPatternOfBrush);
			groupBox2.Controls.Add(this.labelColorOfBrush);
			groupBox2.Controls.Add(this.checkBoxBrush);
			groupBox2.Controls.Add(label13);
			groupBox2.Controls.Add(label12);
			groupBox2.Location = new System.Drawing.Point(6, 214);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(303, 59);
			groupBox2.TabIndex = 2;
			groupBox2.TabStop = false;
			groupBox2.Text = "塗りつぶし設定";
			// 
			// comboBoxPatternOfBrush
			// 
			this.comboBoxPatternOfBrush.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPatternOfBrush.FormattingEnabled = true;
			this.comboBoxPatternOfBrush.Items.AddRange(new object[] {
            "純色",
            "水平のハッチ",
            "垂直のハッチ",
            "左上から右下への45度のハッチ",
            "左下から右上への45度のハッチ",
            "水平、垂直の格子状のハッチ",
            "45 度の格子状のハッチ"});
			this.comboBoxPatternOfBrush.Location = new System.Drawing.Point(165, 34);
			this.comboBoxPatternOfBrush.Name = "comboBoxPatternOfBrush";
			this.comboBoxPatternOfBrush.Size = new System.Drawing.Size(126, 21);
			this.comboBoxPatternOfBrush.TabIndex = 4;
			this.comboBoxPatternOfBrush.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPatternOfBrush_SelectionChangeCommitted);
			// 
			// labelColorOfBrush
			// 
			this.labelColorOfBrush.AutoSize = true;
			this.labelColorOfBrush.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelColorOfBrush.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelColorOfBrush.Location = new System.Drawing.Point(47, 40);
			this.labelColorOfBrush.Name = "labelColorOfBrush";
			this.labelColorOfBrush.Size = new System.Drawing.Size(39, 15);
			this.labelColorOfBrush.TabIndex = 2;
			this.labelColorOfBrush.Text = "          ";
			this.labelColorOfBrush.Click += new System.EventHandler(this.labelColorOfBrush_Click);
			// 
			// checkBoxBrush
			// 
			this.checkBoxBrush.AutoSize = true;
			this.checkBoxBrush.Location = new System.Drawing.Point(11, 17);
			this.checkBoxBrush.Name = "checkBoxBrush";
			this.checkBoxBrush.Size = new System.Drawing.Size(108, 17);
			this.checkBoxBrush.TabIndex = 0;
			this.checkBoxBrush.Text = "図形を塗りつぶす";
			this.checkBoxBrush.UseVisualStyleBackColor = true;
			this.checkBoxBrush.CheckedChanged += new System.EventHandler(this.checkBoxBrush_CheckedChanged);
			// 
			// label13
			// 
			label13.AutoSize = true;
			label13.Location = new System.Drawing.Point(110, 38);
			label13.Name = "label13";
			label13.Size = new System.Drawing.Size(49, 13);
			label13.TabIndex = 3;
			label13.Text = "スタイル :";
			// 
			// label12
			// 
			label12.AutoSize = true;
			label12.Location = new System.Drawing.Point(19, 41);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(25, 13);
			label12.TabIndex = 1;
			label12.Text = "色 :";
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(this.numericDistance);
			groupBox1.Controls.Add(this.numericLengthOfBreakLine);
			groupBox1.Controls.Add(this.checkBoxBreakLine);
			groupBox1.Controls.Add(label10);
			groupBox1.Controls.Add(label9);
			groupBox1.Controls.Add(this.numericSizeOfPen);
			groupBox1.Controls.Add(label7);
			groupBox1.Controls.Add(this.labelColorOfPen);
			groupBox1.Controls.Add(label5);
			groupBox1.Controls.Add(this.checkBoxLineOutside);
			groupBox1.Location = new System.Drawing.Point(5, 141);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(304, 67);
			groupBox1.TabIndex = 1;
			groupBox1.TabStop = false;
			groupBox1.Text = "線設定";
			// 
			// numericDistance
			// 
			this.numericDistance.Location = new System.Drawing.Point(247, 38);
			this.numericDistance.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.numericDistance.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericDistance.Name = "numericDistance";
			this.numericDistance.Size = new System.Drawing.Size(40, 20);
			this.numericDistance.TabIndex = 9;
			this.numericDistance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericDistance.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericDistance.ValueChanged += new System.EventHandler(this.numericDistance_ValueChanged);
			this.numericDistance.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericNumberOfBorn_KeyUp);
			this.numericDistance.LostFocus += new System.EventHandler(this.numericSizeOfEndArrow_LostFocus);
			// 
			// numericLengthOfBreakLine
			// 
			this.numericLengthOfBreakLine.Location = new System.Drawing.Point(155, 38);
			this.numericLengthOfBreakLine.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.numericLengthOfBreakLine.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericLengthOfBreakLine.Name = "numericLengthOfBreakLine";
			this.numericLengthOfBreakLine.Size = new System.Drawing.Size(40, 20);
			this.numericLengthOfBreakLine.TabIndex = 7;
			this.numericLengthOfBreakLine.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericLengthOfBreakLine.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericLengthOfBreakLine.ValueChanged += new System.EventHandler(this.numericLengthOfBreakLine_ValueChanged);
			this.numericLengthOfBreakLine.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericNumberOfBorn_KeyUp);
			this.numericLengthOfBreakLine.LostFocus += new System.EventHandler(this.numericSizeOfEndArrow_LostFocus);
			// 
			// checkBoxBreakLine
			// 
			this.checkBoxBreakLine.AutoSize = true;
			this.checkBoxBreakLine.Location = new System.Drawing.Point(20, 40);
			this.checkBoxBreakLine.Name = "checkBoxBreakLine";
			this.checkBoxBreakLine.Size = new System.Drawing.Size(78, 17);
			this.checkBoxBreakLine.TabIndex = 5;
			this.checkBoxBreakLine.Text = "破線にする";
			this.checkBoxBreakLine.UseVisualStyleBackColor = true;
			this.checkBoxBreakLine.CheckedChanged += new System.EventHandler(this.checkBoxBreakLine_CheckedChanged);
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new System.Drawing.Point(208, 42);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(37, 13);
			label10.TabIndex = 8;
			label10.Text = "間隔 :";
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new System.Drawing.Point(120, 42);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(33, 13);
			label9.TabIndex = 6;
			label9.Text = "長さ :";
			// 
			// numericSizeOfPen
			// 
			this.numericSizeOfPen.Location = new System.Drawing.Point(247, 15);
			this.numericSizeOfPen.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numericSizeOfPen.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            65536});
			this.numericSizeOfPen.Name = "numericSizeOfPen";
			this.numericSizeOfPen.Size = new System.Drawing.Size(40, 20);
			this.numericSizeOfPen.TabIndex = 4;
			this.numericSizeOfPen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericSizeOfPen.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
			this.numericSizeOfPen.ValueChanged += new System.EventHandler(this.numericSizeOfPen_ValueChanged);
			this.numericSizeOfPen.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericNumberOfBorn_KeyUp);
			this.numericSizeOfPen.LostFocus += new System.EventHandler(this.numericSizeOfEndArrow_LostFocus);
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(212, 19);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(33, 13);
			label7.TabIndex = 3;
			label7.Text = "太さ :";
			// 
			// labelColorOfPen
			// 
			this.labelColorOfPen.AutoSize = true;
			this.labelColorOfPen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelColorOfPen.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelColorOfPen.Location = new System.Drawing.Point(156, 18);
			this.labelColorOfPen.Name = "labelColorOfPen";
			this.labelColorOfPen.Size = new System.Drawing.Size(39, 15);
			this.labelColorOfPen.TabIndex = 2;
			this.labelColorOfPen.Text = "          ";
			this.labelColorOfPen.Click += new System.EventHandler(this.labelColorOfPen_Click);
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(128, 19);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(25, 13);
			label5.TabIndex = 1;
			label5.Text = "色 :";
			// 
			// checkBoxLineOutside
			// 
			this.checkBoxLineOutside.AutoSize = true;
			this.checkBoxLineOutside.Location = new System.Drawing.Point(20, 17);
			this.checkBoxLineOutside.Name = "checkBoxLineOutside";
			this.checkBoxLineOutside.Size = new System.Drawing.Size(90, 17);
			this.checkBoxLineOutside.TabIndex = 0;
			this.checkBoxLineOutside.Text = "線を表示する";
			this.checkBoxLineOutside.UseVisualStyleBackColor = true;
			this.checkBoxLineOutside.CheckedChanged += new System.EventHandler(this.checkBoxLineOutside_CheckedChanged);
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(52, 76);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(63, 13);
			label6.TabIndex = 3;
			label6.Text = "角丸サイズ:";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(6, 16);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(0, 13);
			label1.TabIndex = 23;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(75, 49);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(40, 13);
			label2.TabIndex = 1;
			label2.Text = "角数 : ";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(54, 103);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(61, 13);
			label3.TabIndex = 5;
			label3.Text = "回転角度 :";
			// 
			// tabPanels
			// 
			this.tabPanels.Controls.Add(this.tabPage1);
			this.tabPanels.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabPanels.Location = new System.Drawing.Point(0, 0);
			this.tabPanels.Name = "tabPanels";
			this.tabPanels.SelectedIndex = 0;
			this.tabPanels.Size = new System.Drawing.Size(323, 379);
			this.tabPanels.TabIndex = 1;
			this.tabPanels.VisibleChanged += new System.EventHandler(this.tabPanels_VisibleChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox4);
			this.tabPage1.Controls.Add(groupBox3);
			this.tabPage1.Controls.Add(groupBox2);
			this.tabPage1.Controls.Add(groupBox1);
			this.tabPage1.Controls.Add(this.pictureBoxPreViewShape);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(315, 353);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "図形";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.tabPage1.Paint += new System.Windows.Forms.PaintEventHandler(this.tabShape_Paint);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.comboBoxTypeOfStyle);
			this.groupBox4.Controls.Add(this.numRoundRectSize);
			this.groupBox4.Controls.Add(this.numericAngle);
			this.groupBox4.Controls.Add(label6);
			this.groupBox4.Controls.Add(this.numericNumberOfBorn);
			this.groupBox4.Controls.Add(label1);
			this.groupBox4.Controls.Add(label2);
			this.groupBox4.Controls.Add(label3);
			this.groupBox4.Location = new System.Drawing.Point(138, 5);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(171, 130);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "図形形状";
			// 
			// comboBoxTypeOfStyle
			// 
			this.comboBoxTypeOfStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTypeOfStyle.FormattingEnabled = true;
			this.comboBoxTypeOfStyle.Items.AddRange(new object[] {
            "直線",
            "四角形",
            "楕円",
            "丸い四角形",
            "星形",
            "ひし形",
            "ハート形",
            "チェックマーク１",
            "チェックマーク２"});
			this.comboBoxTypeOfStyle.Location = new System.Drawing.Point(12, 16);
			this.comboBoxTypeOfStyle.Name = "comboBoxTypeOfStyle";
			this.comboBoxTypeOfStyle.Size = new System.Drawing.Size(149, 21);
			this.comboBoxTypeOfStyle.TabIndex = 0;
			this.comboBoxTypeOfStyle.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTypeOfStyle_SelectionChangeCommitted);
			// 
			// numRoundRectSize
			// 
			this.numRoundRectSize.Location = new System.Drawing.Point(121, 72);
			this.numRoundRectSize.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.numRoundRectSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numRoundRectSize.Name = "numRoundRectSize";
			this.numRoundRectSize.Size = new System.Drawing.Size(40, 20);
			this.numRoundRectSize.TabIndex = 4;
			this.numRoundRectSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numRoundRectSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numRoundRectSize.ValueChanged += new System.EventHandler(this.numRoundRectSize_ValueChanged);
			this.numRoundRectSize.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericNumberOfBorn_KeyUp);
			this.numRoundRectSize.LostFocus += new System.EventHandler(this.numericSizeOfEndArrow_LostFocus);
			// 
			// numericAngle
			// 
			this.numericAngle.Location = new System.Drawing.Point(121, 99);
			this.numericAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.numericAngle.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
			this.numericAngle.Name = "numericAngle";
			this.numericAngle.Size = new System.Drawing.Size(40, 20);
			this.numericAngle.TabIndex = 6;
			this.numericAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericAngle.ValueChanged += new System.EventHandler(this.numericAngle_ValueChanged);
			this.numericAngle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericNumberOfBorn_KeyUp);
			this.numericAngle.LostFocus += new System.EventHandler(this.numericSizeOfEndArrow_LostFocus);
			// 
			// numericNumberOfBorn
			// 
			this.numericNumberOfBorn.Location = new System.Drawing.Point(121, 45);
			this.numericNumberOfBorn.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.numericNumberOfBorn.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericNumberOfBorn.Name = "numericNumberOfBorn";
			this.numericNumberOfBorn.Size = new System.Drawing.Size(40, 20);
			this.numericNumberOfBorn.TabIndex = 2;
			this.numericNumberOfBorn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericNumberOfBorn.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.numericNumberOfBorn.ValueChanged += new System.EventHandler(this.numericNumberOfBorn_ValueChanged);
			this.numericNumberOfBorn.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericNumberOfBorn_KeyUp);
			this.numericNumberOfBorn.LostFocus += new System.EventHandler(this.numericSizeOfEndArrow_LostFocus);
			// 
			// pictureBoxPreViewShape
			// 
			this.pictureBoxPreViewShape.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pictureBoxPreViewShape.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxPreViewShape.Location = new System.Drawing.Point(5, 5);
			this.pictureBoxPreViewShape.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxPreViewShape.Name = "pictureBoxPreViewShape";
			this.pictureBoxPreViewShape.Size = new System.Drawing.Size(130, 130);
			this.pictureBoxPreViewShape.TabIndex = 14;
			this.pictureBoxPreViewShape.TabStop = false;
			this.pictureBoxPreViewShape.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreViewShape_Paint);
			// 
			// ItiPrpShape_Portraite
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(323, 379);
			this.Controls.Add(this.tabPanels);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ItiPrpShape_Portraite";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "図形";
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericSizeOfEndArrow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericSizeOfBeginArrow)).EndInit();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericLengthOfBreakLine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericSizeOfPen)).EndInit();
			this.tabPanels.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numRoundRectSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericAngle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericNumberOfBorn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreViewShape)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		public ItiPrpShape_Portraite(bool bIsTablet)
		{
			InitializeComponent();
			// Runs after InitializeComponent, so the form it receives already holds its full
			// control tree.
			MainClasses.SelnodorLib.ResetControlFont(this);

		}

		private void comboBoxStyleOfBeginArrow_DrawItem(object sender, DrawItemEventArgs e)
		{

		}
		private void comboBoxStyleOfEndArrow_DrawItem(object sender, DrawItemEventArgs e)
		{

		}
		private void numericAngle_ValueChanged(object sender, EventArgs e)
		{

		}

		private void checkBoxLineOutside_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void checkBoxBreakLine_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void checkBoxBrush_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void numericLengthOfBreakLine_ValueChanged(object sender, EventArgs e)
		{

		}

		private void numericDistance_ValueChanged(object sender, EventArgs e)
		{

		}

		private void numericSizeOfPen_ValueChanged(object sender, EventArgs e)
		{

		}

		private void numericSizeOfBeginArrow_ValueChanged(object sender, EventArgs e)
		{

		}

		private void numericSizeOfEndArrow_ValueChanged(object sender, EventArgs e)
		{

		}

		private void labelColorOfBrush_Click(object sender, EventArgs e)
		{

		}

		private void labelColorOfPen_Click(object sender, EventArgs e)
		{

		}

		private void pictureBoxPreViewShape_Paint(object sender, PaintEventArgs e)
		{

		}
		private void numericNumberOfBorn_ValueChanged(object sender, EventArgs e)
		{

		}

		private void comboBoxTypeOfStyle_SelectionChangeCommitted(object sender, EventArgs e)
		{

		}

		private void comboBoxPatternOfBrush_SelectionChangeCommitted(object sender, EventArgs e)
		{

		}

		private void comboBoxStyleOfBeginArrow_SelectionChangeCommitted(object sender, EventArgs e)
		{

		}

		private void comboBoxStyleOfEndArrow_SelectionChangeCommitted(object sender, EventArgs e)
		{

		}

		private void numRoundRectSize_ValueChanged(object sender, EventArgs e)
		{

		}

		private void tabShape_Paint(object sender, PaintEventArgs e)
		{

		}

		private void numericLengthOfBreakLine_KeyUp(object sender, KeyEventArgs e)
		{

		}

		private void tabPanels_VisibleChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// All eight NumericUpDownEx controls share this KeyUp handler.
		/// </summary>
		private void numericNumberOfBorn_KeyUp(object sender, KeyEventArgs e)
		{

		}

		/// <summary>
		/// The same eight controls share this LostFocus handler.
		/// </summary>
		private void numericSizeOfEndArrow_LostFocus(object sender, EventArgs e)
		{

		}
	}
}
