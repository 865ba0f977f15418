namespace Selnodor.PropSheet.Commons
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Selnodor.Extension;
    using Jalrelin.resources.Properties;
    using Jalrelin.dialogs.Background;


    public class AdjustBackImageExt : Form
    {
        internal static string[] UNIT_TEXT_JAPAN = { "ミリメートル", "インチ", "ポイント", "センチメートル", "ピクセル" };
        internal static string[] UNIT_TEXT_ENGLISH = { "mm", "Inch", "pt", "cm", "px" };

        public enum PAGE_OFFSET_MOUSE_DOWN_EVENT
        {
            NONE,
            UP,
            DOWN,
            RIGHT,
            LEFT
        };

        public AdjustBackImageExt()
        {
            InitializeComponent();
            Selnodor.MainClasses.SelnodorLib.ResetControlFont(this);
        }

        ~AdjustBackImageExt()
        {
            if (_back_bmp != null)
            {
                _back_bmp.Dispose();
                _back_bmp = null;
            }
        }

        private int[] zoom_list = { 5, 12, 25, 50, 100, 150, 200 };
        private int m_nindexZoom = 4;

        private System.Drawing.PointF SizeGuide = new System.Drawing.PointF(0, 0);  // Guide点
        private System.Drawing.PointF SizeGrid = new System.Drawing.PointF(0, 0);   // Grid線間隔
        private System.Drawing.Color colGrid = System.Drawing.Color.Pink;           // Grid線の色をPictureのGridと一緒に
        private System.Drawing.Color colPrevGrid = System.Drawing.Color.Pink;

        private float _fZoom = 1;   // Picture倍率
        private const ItiUnit DefaultValue = ItiUnit.Centimeter;
        private ItiUnit _unit = DefaultValue;
        
        // PictureBox（背景）移動座標
        private System.Drawing.Point ptPicLoc = System.Drawing.Point.Empty;
        private System.Drawing.Point ptLBtn = System.Drawing.Point.Empty;

        private bool IsLoading;
        private PAGE_OFFSET_MOUSE_DOWN_EVENT m_enum_direction;

        /// <summary>
        /// 解像度をとって
        /// </summary>
        internal static PointF ScreenResolution
        {
            get
            {
                return Program.ScreenResolution;
            }
        }

        /// <summary>
        /// 画像表示ルーラーを表示単位によって表示するか?
        /// </summary>
        private bool DisplaySystemPixelUnit
        {
            get
            {
                return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox groupBox1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustBackImageExt));
            this.chk_adj_object = new System.Windows.Forms.CheckBox();
            this.btn_adj_left = new System.Windows.Forms.Button();
            this.btn_adj_right = new System.Windows.Forms.Button();
            this.btn_adj_down = new System.Windows.Forms.Button();
            this.btn_ajd_up = new System.Windows.Forms.Button();
            this.num_offset_v = new Selnodor.Extension.NumericUpDownEx();
            this.num_offset_h = new Selnodor.Extension.NumericUpDownEx();
            this.btn_reset = new System.Windows.Forms.Button();
            this.chk_guid_on = new System.Windows.Forms.CheckBox();
            this.num_guide_v = new Selnodor.Extension.NumericUpDownEx();
            this.num_guide_h = new Selnodor.Extension.NumericUpDownEx();
            this.lbl_GridColor = new System.Windows.Forms.Label();
            this.num_grid_dis_v = new Selnodor.Extension.NumericUpDownEx();
            this.num_grid_dis_h = new Selnodor.Extension.NumericUpDownEx();
            this.chk_grid_on = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cmb_zoom = new System.Windows.Forms.ComboBox();
            this.track_zoom = new System.Windows.Forms.TrackBar();
            this.btn_help = new System.Windows.Forms.Button();
            this.cmb_unit = new System.Windows.Forms.ComboBox();
            this.panel = new System.Windows.Forms.Panel();
            this.picture = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pic_HRuler = new System.Windows.Forms.PictureBox();
            this.pic_VRuler = new System.Windows.Forms.PictureBox();
            this.timer_value = new System.Windows.Forms.Timer(this.components);
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Panel panel2;
            System.Windows.Forms.GroupBox groupBox3;
            System.Windows.Forms.Label label8;
            System.Windows.Forms.Label label9;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label7;
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Panel panel3;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.PictureBox pictureBox2;
            System.Windows.Forms.Panel panel5;
            groupBox1 = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            groupBox3 = new System.Windows.Forms.GroupBox();
            label8 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            label4 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            panel3 = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            pictureBox2 = new System.Windows.Forms.PictureBox();
            panel5 = new System.Windows.Forms.Panel();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_offset_v)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_offset_h)).BeginInit();
            panel2.SuspendLayout();
            groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_guide_v)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_guide_h)).BeginInit();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_grid_dis_v)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_grid_dis_h)).BeginInit();
            panel3.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.track_zoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            panel5.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_HRuler)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_VRuler)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.chk_adj_object);
            groupBox1.Controls.Add(this.btn_adj_left);
            groupBox1.Controls.Add(this.btn_adj_right);
            groupBox1.Controls.Add(this.btn_adj_down);
            groupBox1.Controls.Add(this.btn_ajd_up);
            groupBox1.Controls.Add(this.num_offset_v);
            groupBox1.Controls.Add(this.num_offset_h);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // chk_adj_object
            // 
            resources.ApplyResources(this.chk_adj_object, "chk_adj_object");
            this.chk_adj_object.Name = "chk_adj_object";
            this.chk_adj_object.UseVisualStyleBackColor = true;
            // 
            // btn_adj_left
            // 
            resources.ApplyResources(this.btn_adj_left, "btn_adj_left");
            this.btn_adj_left.Name = "btn_adj_left";
            this.btn_adj_left.UseVisualStyleBackColor = true;
            this.btn_adj_left.Click += new System.EventHandler(this.btn_adj_left_Click);
            this.btn_adj_left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_adj_left_MouseDown);
            this.btn_adj_left.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_ajd_up_MouseUp);
            // 
            // btn_adj_right
            // 
            resources.ApplyResources(this.btn_adj_right, "btn_adj_right");
            this.btn_adj_right.Name = "btn_adj_right";
            this.btn_adj_right.UseVisualStyleBackColor = true;
            this.btn_adj_right.Click += new System.EventHandler(this.btn_adj_right_Click);
            this.btn_adj_right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_adj_right_MouseDown);
            this.btn_adj_right.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_ajd_up_MouseUp);
            // 
            // btn_adj_down
            // 
            resources.ApplyResources(this.btn_adj_down, "btn_adj_down");
            this.btn_adj_down.Name = "btn_adj_down";
            this.btn_adj_down.UseVisualStyleBackColor = true;
            this.btn_adj_down.Click += new System.EventHandler(this.btn_adj_down_Click);
            this.btn_adj_down.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_adj_down_MouseDown);
            this.btn_adj_down.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_ajd_up_MouseUp);
            // 
            // btn_ajd_up
            // 
            resources.ApplyResources(this.btn_ajd_up, "btn_ajd_up");
            this.btn_ajd_up.Name = "btn_ajd_up";
            this.btn_ajd_up.UseVisualStyleBackColor = true;
            this.btn_ajd_up.Click += new System.EventHandler(this.btn_ajd_up_Click);
            this.btn_ajd_up.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_ajd_up_MouseDown);
            this.btn_ajd_up.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btn_ajd_up_MouseUp);
            // 
            // num_offset_v
            // 
            resources.ApplyResources(this.num_offset_v, "num_offset_v");
            this.num_offset_v.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_offset_v.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.num_offset_v.Minimum = new decimal(new int[] {
            1316134912,
            2328,
            0,
            -2147483648});
            this.num_offset_v.Name = "num_offset_v";
            this.num_offset_v.ValueChanged += new System.EventHandler(this.num_offset_h_ValueChanged);
            // 
            // num_offset_h
            // 
            resources.ApplyResources(this.num_offset_h, "num_offset_h");
            this.num_offset_h.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_offset_h.Maximum = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.num_offset_h.Minimum = new decimal(new int[] {
            1215752192,
            23,
            0,
            -2147483648});
            this.num_offset_h.Name = "num_offset_h";
            this.num_offset_h.ValueChanged += new System.EventHandler(this.num_offset_h_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // panel2
            // 
            panel2.Controls.Add(this.btn_reset);
            panel2.Controls.Add(groupBox3);
            panel2.Controls.Add(groupBox2);
            panel2.Controls.Add(groupBox1);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // btn_reset
            // 
            resources.ApplyResources(this.btn_reset, "btn_reset");
            this.btn_reset.Name = "btn_reset";
            this.btn_reset.UseVisualStyleBackColor = true;
            this.btn_reset.Click += new System.EventHandler(this.btn_reset_Click);
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this.chk_guid_on);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(label9);
            groupBox3.Controls.Add(this.num_guide_v);
            groupBox3.Controls.Add(this.num_guide_h);
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            // 
            // chk_guid_on
            // 
            resources.ApplyResources(this.chk_guid_on, "chk_guid_on");
            this.chk_guid_on.Name = "chk_guid_on";
            this.chk_guid_on.UseVisualStyleBackColor = true;
            this.chk_guid_on.CheckedChanged += new System.EventHandler(this.chk_guid_on_CheckedChanged);
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            // 
            // num_guide_v
            // 
            this.num_guide_v.DecimalPlaces = 1;
            resources.ApplyResources(this.num_guide_v, "num_guide_v");
            this.num_guide_v.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_guide_v.Maximum = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.num_guide_v.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.num_guide_v.Name = "num_guide_v";
            this.num_guide_v.UnitString = "";
            this.num_guide_v.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.num_guide_v.ValueChanged += new System.EventHandler(this.num_guide_h_ValueChanged);
            // 
            // num_guide_h
            // 
            this.num_guide_h.DecimalPlaces = 1;
            resources.ApplyResources(this.num_guide_h, "num_guide_h");
            this.num_guide_h.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_guide_h.Maximum = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.num_guide_h.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.num_guide_h.Name = "num_guide_h";
            this.num_guide_h.UnitString = "";
            this.num_guide_h.Value = new decimal(new int[] {
            0,
            0,
            0,
            65536});
            this.num_guide_h.ValueChanged += new System.EventHandler(this.num_guide_h_ValueChanged);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(this.lbl_GridColor);
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(label7);
            groupBox2.Controls.Add(label6);
            groupBox2.Controls.Add(this.num_grid_dis_v);
            groupBox2.Controls.Add(this.num_grid_dis_h);
            groupBox2.Controls.Add(this.chk_grid_on);
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            // 
            // lbl_GridColor
            // 
            this.lbl_GridColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lbl_GridColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_GridColor.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.lbl_GridColor, "lbl_GridColor");
            this.lbl_GridColor.Name = "lbl_GridColor";
            this.lbl_GridColor.Click += new System.EventHandler(this.lbl_GridColor_Click);
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // num_grid_dis_v
            // 
            this.num_grid_dis_v.DecimalPlaces = 1;
            resources.ApplyResources(this.num_grid_dis_v, "num_grid_dis_v");
            this.num_grid_dis_v.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_grid_dis_v.Maximum = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.num_grid_dis_v.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_grid_dis_v.Name = "num_grid_dis_v";
            this.num_grid_dis_v.UnitString = "";
            this.num_grid_dis_v.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_grid_dis_v.ValueChanged += new System.EventHandler(this.num_grid_dis_h_ValueChanged);
            // 
            // num_grid_dis_h
            // 
            this.num_grid_dis_h.DecimalPlaces = 1;
            resources.ApplyResources(this.num_grid_dis_h, "num_grid_dis_h");
            this.num_grid_dis_h.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_grid_dis_h.Maximum = new decimal(new int[] {
            1215752192,
            23,
            0,
            0});
            this.num_grid_dis_h.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_grid_dis_h.Name = "num_grid_dis_h";
            this.num_grid_dis_h.UnitString = "";
            this.num_grid_dis_h.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.num_grid_dis_h.ValueChanged += new System.EventHandler(this.num_grid_dis_h_ValueChanged);
            // 
            // chk_grid_on
            // 
            resources.ApplyResources(this.chk_grid_on, "chk_grid_on");
            this.chk_grid_on.Name = "chk_grid_on";
            this.chk_grid_on.UseVisualStyleBackColor = true;
            this.chk_grid_on.CheckedChanged += new System.EventHandler(this.chk_grid_on_CheckedChanged);
            // 
            // panel3
            // 
            panel3.Controls.Add(this.btnOK);
            panel3.Controls.Add(this.btnCancel);
            resources.ApplyResources(panel3, "panel3");
            panel3.Name = "panel3";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.tableLayoutPanel.SetColumnSpan(panel1, 2);
            panel1.Controls.Add(this.cmb_zoom);
            panel1.Controls.Add(this.track_zoom);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // cmb_zoom
            // 
            this.cmb_zoom.FormattingEnabled = true;
            resources.ApplyResources(this.cmb_zoom, "cmb_zoom");
            this.cmb_zoom.Name = "cmb_zoom";
            this.cmb_zoom.SelectedIndexChanged += new System.EventHandler(this.cmb_zoom_SelectedIndexChanged);
            this.cmb_zoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmb_zoom_KeyDown);
            // 
            // track_zoom
            // 
            resources.ApplyResources(this.track_zoom, "track_zoom");
            this.track_zoom.Name = "track_zoom";
            this.track_zoom.TickStyle = System.Windows.Forms.TickStyle.None;
            this.track_zoom.ValueChanged += new System.EventHandler(this.track_zoom_ValueChanged);
            // 
            // panelOriginRuler
            // 
            pictureBox2.BackColor = System.Drawing.Color.White;
            pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            pictureBox2.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(pictureBox2, "panelOriginRuler");
            pictureBox2.Name = "panelOriginRuler";
            pictureBox2.TabStop = false;
            // 
            // panel5
            // 
            panel5.Controls.Add(this.btn_help);
            panel5.Controls.Add(label1);
            panel5.Controls.Add(this.cmb_unit);
            resources.ApplyResources(panel5, "panel5");
            panel5.Name = "panel5";
            this.tableLayoutPanel.SetRowSpan(panel5, 2);
            // 
            // btn_help
            // 
            resources.ApplyResources(this.btn_help, "btn_help");
            this.btn_help.Name = "btn_help";
            this.btn_help.UseVisualStyleBackColor = true;
            this.btn_help.Click += new System.EventHandler(this.btn_help_Click);
            // 
            // cmb_unit
            // 
            this.cmb_unit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_unit.FormattingEnabled = true;
            this.cmb_unit.Items.AddRange(new object[] {
            resources.GetString("cmb_unit.Items"),
            resources.GetString("cmb_unit.Items1")});
            resources.ApplyResources(this.cmb_unit, "cmb_unit");
            this.cmb_unit.Name = "cmb_unit";
            this.cmb_unit.SelectedIndexChanged += new System.EventHandler(this.cmb_unit_SelectedIndexChanged);
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.panel.Controls.Add(this.picture);
            this.panel.Name = "panel";
            this.tableLayoutPanel.SetRowSpan(this.panel, 2);
            this.panel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panel_Scroll);
            // 
            // picture
            // 
            this.picture.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.picture, "picture");
            this.picture.Name = "picture";
            this.picture.TabStop = false;
            this.picture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picture_MouseMove);
            this.picture.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picture_MouseDown);
            this.picture.Paint += new System.Windows.Forms.PaintEventHandler(this.picture_Paint);
            this.picture.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picture_MouseUp);
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(panel2, 2, 2);
            this.tableLayoutPanel.Controls.Add(panel3, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.panel, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.pic_HRuler, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.pic_VRuler, 0, 2);
            this.tableLayoutPanel.Controls.Add(pictureBox2, 0, 1);
            this.tableLayoutPanel.Controls.Add(panel5, 2, 0);
            this.tableLayoutPanel.Controls.Add(panel1, 0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // pic_HRuler
            // 
            this.pic_HRuler.BackColor = System.Drawing.Color.White;
            this.pic_HRuler.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic_HRuler.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pic_HRuler, "pic_HRuler");
            this.pic_HRuler.Name = "pic_HRuler";
            this.pic_HRuler.TabStop = false;
            this.pic_HRuler.Paint += new System.Windows.Forms.PaintEventHandler(this.pic_HRuler_Paint);
            // 
            // pic_VRuler
            // 
            this.pic_VRuler.BackColor = System.Drawing.Color.White;
            this.pic_VRuler.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pic_VRuler.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pic_VRuler, "pic_VRuler");
            this.pic_VRuler.Name = "pic_VRuler";
            this.tableLayoutPanel.SetRowSpan(this.pic_VRuler, 2);
            this.pic_VRuler.TabStop = false;
            this.pic_VRuler.Paint += new System.Windows.Forms.PaintEventHandler(this.pic_VRuler_Paint);
            // 
            // timer_value
            // 
            this.timer_value.Tick += new System.EventHandler(this.timer_value_Tick);
            // 
            // AdjustBackImageExt
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdjustBackImageExt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.AdjustBackImageExt_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_offset_v)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_offset_h)).EndInit();
            panel2.ResumeLayout(false);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_guide_v)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_guide_h)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_grid_dis_v)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_grid_dis_h)).EndInit();
            panel3.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.track_zoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_HRuler)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_VRuler)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Selnodor.Extension.NumericUpDownEx num_offset_v;
        private Selnodor.Extension.NumericUpDownEx num_offset_h;
        private System.Windows.Forms.ComboBox cmb_unit;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox picture;
        private System.Windows.Forms.ComboBox cmb_zoom;
        private System.Windows.Forms.TrackBar track_zoom;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.CheckBox chk_grid_on;
        private Selnodor.Extension.NumericUpDownEx num_grid_dis_h;
        private Selnodor.Extension.NumericUpDownEx num_grid_dis_v;
        private Selnodor.Extension.NumericUpDownEx num_guide_v;
        private Selnodor.Extension.NumericUpDownEx num_guide_h;
        private System.Windows.Forms.Button btn_ajd_up;
        private System.Windows.Forms.Button btn_adj_left;
        private System.Windows.Forms.Button btn_adj_right;
        private System.Windows.Forms.Button btn_adj_down;
        private System.Windows.Forms.CheckBox chk_adj_object;
        private System.Windows.Forms.Button btn_reset;
        private System.Windows.Forms.PictureBox pic_HRuler;
        private System.Windows.Forms.PictureBox pic_VRuler;
        private System.Windows.Forms.Timer timer_value;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Button btn_help;
        private System.Windows.Forms.CheckBox chk_guid_on;
        private System.Windows.Forms.Label lbl_GridColor;

        #region プロパティ
        public System.Drawing.PointF GuidPosition
        {
            get
            {
                return SizeGuide;
            }
            set
            {
                SizeGuide = value;
            }
        }
        #endregion

        private System.Windows.Forms.Cursor m_cursorHandHold;
        private System.Windows.Forms.Cursor m_cursorHandUnhold;

        /// <summary>
        /// 背景画像（モデルごとに用意する）
        /// </summary>
        private Bitmap _back_bmp;

        /// <summary>
        /// 背景画像設定
        /// </summary>
        public Bitmap Image
        {
            set
            {
                _back_bmp = new Bitmap(value);
                _back_bmp.SetResolution(value.HorizontalResolution, value.VerticalResolution);
            }
        }

        /// <summary>
        /// 背景オフセット
        /// </summary>
        public PointF Offset
        {
            get; set;
        }

        /// <summary>
        /// 背景を初めて開く時だけ調整する
        /// </summary>
        public bool IsAppliedObjects
        {
            get
            {
                return chk_adj_object.Checked;
            }
            set
            {
                chk_adj_object.Checked = value;
            }
        }

        /// <summary>
        /// 水平方向描画を担当する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_HRuler_Paint(object sender, PaintEventArgs e)
        {
            // 表示画像の起点座標
            float left_point = -picture.Location.X;
            PointF oneInch = new PointF();
            float displayZoom = 1.0f;

            // ルーラー処理しない時は、単位パラメータを使わないので処理をスルーする
            if (DisplaySystemPixelUnit)
            {
                // 初期表示状態で1単位の表示長をとる
                oneInch = GetValueInPixel(new PointF(1, 1));
                // 表示倍率とマージして今の1単位の表示長をとる
                displayZoom = oneInch.X * _fZoom;
            }

            // 画像表示用DCのDPI
            float dpi = e.Graphics.DpiX;
            // dpiを1cm長に換算する
            float dpiPerCm = dpi / 2.54f;
            // 小さな目盛りの最小間隔
            float dpiPer5Mm = dpiPerCm / 5.0f;
 
            // 画像表示用DCの一つ「digit」(最小単位幅のこと)が上記DC換算の何dotに相当するか
            float digit = displayZoom;
            // 小さな目盛り
            float small_digit = 0;
            // 表示倍率
            float digitValue = 1;

            // 画像全体に常に一定数の目盛を表示するよう、倍率を計算し直し
            Size picBoundSize = ((Control)sender).ClientSize;
            PointF ptFrom = new PointF(0, 3 * picBoundSize.Height / 4);     // 線の始点
            PointF ptTo = new PointF(0, picBoundSize.Height);               // 線の終点

            string sText = null;
            /*
             * 表示単位長が1cm相当より小さい時は、目盛り値の間隔を 1, 2, 5 × 10^n の中から
             * 1cm相当に近いものを選んで倍率とする。
             */
            if (displayZoom < Convert.ToInt32(dpiPerCm))
            {
                digitValue = dpiPerCm / displayZoom;
                int magni = 1, magniPower = 1; // 倍率と、位取り（10の何乗か）
                int[] magniPool = { 1, 2, 5 }; // 倍率表示
                int prevDigitValue = 1;
                bool found = false;
                while (!found)
                {
                    foreach (int nFactor in magniPool)
                    {
                        magni = nFactor * magniPower;
                        // 表示倍率を目盛り対象対象長と比較して大とない場合、倍率表示を抜ける
                        if (magni >= digitValue)
                        {
                            // 前値に比べて近しいほうを目盛り単位倍率に採用する
                            if (Math.Abs(digitValue - magni) > Math.Abs(digitValue - prevDigitValue))
                            {
                                digitValue = prevDigitValue;
                            }
                            else
                            {
                                digitValue = magni;
                            }
                            found = true;
                            break;
                        }
                        prevDigitValue = magni;
                    }
                    magniPower *= 10;
                }
            }

            // 表示単位長を先に指定した倍率を掛けて再評価
            digit = displayZoom * digitValue;

            if (digit / 10 < dpiPer5Mm)
            {
                if (digit / 5 < dpiPer5Mm)
                {
                    if (digit / 2 < dpiPer5Mm)
                    {
                        small_digit = 0;
                    }
                    else
                    {
                        small_digit = digit / 2;
                    }
                }
                else
                {
                    small_digit = digit / 5;
                }
            }
            else
            {
                small_digit = digit / 10;
            }

            // 目盛りの始点を最初から描かなくても見えるよう(-2)の位置から描いておいて、
            // 充分目盛りの位置が見えているところまで重ね描きしておく。
            for (int j = -2; Convert.ToInt32((j - 1) * digit) < picBoundSize.Width; j++)
            {
                ptFrom.Y = 0;
                ptFrom.X = digit - (left_point % digit) + j * digit - 1;
                ptTo.X = ptFrom.X;

                sText = string.Format("{0}", Convert.ToInt16((j + 1 + (int)(left_point / digit)) * digitValue));

                // 目盛り値とライン描画
                e.Graphics.DrawString(sText, Control.DefaultFont, System.Drawing.Brushes.Black, ptFrom);
                e.Graphics.DrawLine(Pens.Black, ptFrom, ptTo);

                // 小さな目盛りライン描画
                if (small_digit != 0)
                {
                    for (int i = 1; i <= Convert.ToInt32(digit / small_digit); i++)
                    {
                        ptFrom.Y = 3 * picBoundSize.Height / 4;
                        ptFrom.X = digit - (left_point % digit) + j * digit + i * small_digit - 1;
                        ptTo.X = ptFrom.X;
                        e.Graphics.DrawLine(Pens.Black, ptFrom, ptTo);
                    }
                }
                
            }

            // 画像の下部にライン描画
            e.Graphics.DrawLine(System.Drawing.Pens.Black,
                0, pic_HRuler.Height - 1,
                pic_HRuler.Width, pic_HRuler.Height - 1);
        }

        /// <summary>
        /// 背景データを読み込み、各コントロールを初期化する
        /// </summary>
        /// <returns></returns>
        public bool load_data()
        {
            IsLoading = true;

            if (_back_bmp == null)
            {
                return false;
            }

            ResizeBackScreen();

            cmb_zoom.Items.Clear();
            foreach (int n in zoom_list) cmb_zoom.Items.Add(Convert.ToString(n) + "%");
            cmb_zoom.SelectedIndex = m_nindexZoom;
            track_zoom.Minimum = zoom_list[0];
            track_zoom.Maximum = zoom_list[zoom_list.Length - 1];
            track_zoom.LargeChange = 50;

            cmb_unit.Items.Clear();
            for (int i = 0; i < UNIT_TEXT_JAPAN.Length; i++)
            {
                cmb_unit.Items.Add(UNIT_TEXT_JAPAN[i]);
            }
            cmb_unit.SelectedIndex = (int)_unit;

                PointF ptTmp;
                if (!DisplaySystemPixelUnit)
                {
                    ptTmp = GetValueInCurrentUnit(Offset);
                }
                else
                {
                    ptTmp = GetValueInCurrentUnit(new PointF(ScreenResolution.X * (Offset.X) / 72, ScreenResolution.Y * (Offset.Y) / 72));
                }
                num_offset_h.Value = Convert.ToDecimal(ptTmp.X);
                num_offset_v.Value = Convert.ToDecimal(ptTmp.Y);

                Offset = GetValueInPoint(new PointF(Convert.ToSingle(num_offset_h.Value), Convert.ToSingle(num_offset_v.Value)));

                if (!DisplaySystemPixelUnit)
                {
                    ptTmp = GetValueInCurrentUnit(SizeGuide);
                }
                else
                {
                    ptTmp = GetValueInCurrentUnit(new PointF(ScreenResolution.X * (SizeGuide.X) / 72, ScreenResolution.Y * (SizeGuide.Y) / 72));
                }
                num_guide_v.Value = Convert.ToDecimal(ptTmp.Y);
                num_guide_h.Value = Convert.ToDecimal(ptTmp.X);

                SizeGuide = GetValueInPoint(new PointF(Convert.ToSingle(num_guide_h.Value), Convert.ToSingle(num_guide_v.Value)));

                if (SizeGrid.IsEmpty)
                {
                    ItiUnit tmpUnit = _unit;
                    _unit = ItiUnit.Milimeter;
                    SizeGrid = GetValueInPixel(new PointF(72.0f / ScreenResolution.X * 10, 72.0f / ScreenResolution.Y * 10));
                    _unit = tmpUnit;
                }

                if (!DisplaySystemPixelUnit)
                {
                    ptTmp = GetValueInCurrentUnit(SizeGrid);
                }
                else
                {
                    ptTmp = GetValueInCurrentUnit(new PointF(ScreenResolution.X * (SizeGrid.X) / 72, ScreenResolution.Y * (SizeGrid.Y) / 72));
                }
                num_grid_dis_v.Value = Convert.ToDecimal(ptTmp.Y);
                num_grid_dis_h.Value = Convert.ToDecimal(ptTmp.X);

                SizeGrid = GetValueInPoint(new PointF(Convert.ToSingle(num_grid_dis_h.Value), Convert.ToSingle(num_grid_dis_v.Value)));

                this.Zoom = 1.0f;

                chk_grid_on.Checked = true;
                chk_guid_on.Checked = true;

                // マウスポインタを作成
                m_cursorHandHold = new Cursor(Application.StartupPath + "\\Resources\\cursor_hand_hold.cur");
                m_cursorHandUnhold = new Cursor(Application.StartupPath + "\\Resources\\cursor_hand_unhold.cur");
                // マウスポインタ切り替え
                picture.Cursor = m_cursorHandUnhold;

                IsLoading = false;

                return true;
        }

        /// <summary>
        /// 垂直方向描画を担当する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_VRuler_Paint(object sender, PaintEventArgs e)
        {
            // 表示画像の起点座標
            float top_point = -picture.Location.Y;
            PointF oneInch;
            float displayZoom = 1.0f;

            if (DisplaySystemPixelUnit)
            {
                // 初期表示状態で1単位の表示長をとる
                oneInch = GetValueInPixel(new PointF(1, 1));
                // 表示倍率とマージして今の1単位の表示長をとる
                displayZoom = oneInch.X * _fZoom;
            }

            // 画像表示用DCのDPI(垂直解像度使う)
            float dpi = e.Graphics.DpiY;
            // dpiを1cm長に換算する
            float dpiPerCm = dpi / 2.54f;
            // 小さな目盛りの最小間隔
            float dpiPer5Mm = dpiPerCm / 5.0f;
            // 画像表示用DCの一つ「digit」(最小単位幅のこと)が上記DC換算の何dotに相当するか
            float digit = displayZoom;
            // 小さな目盛り
            float small_digit = 0;
            // 表示倍率
            float digitValue = 1;

                    // 画像全体に常に一定数の目盛を表示するよう、倍率を計算し直し
                    Size picBoundSize = ((Control)sender).ClientSize;
                    PointF ptFrom = new PointF(3 * picBoundSize.Width / 4, 0);      // 線の始点
                    PointF ptTo = new PointF(picBoundSize.Width, 0);                // 線の終点
                    string sText = null;
                        /*
                        * 表示単位長が1cm相当より小さい時は、目盛り値の間隔を 1, 2, 5 × 10^n の中から
                        * 1cm相当に近いものを選んで倍率とする。
                        */
                        if (displayZoom < dpiPerCm)
                        {
                            digitValue = dpiPerCm / (displayZoom);

                            int magni = 1, magniPower = 1; // 倍率と、位取り（10の何乗か）
                            int[] magniPool = { 1, 2, 5 }; // 倍率表示
                            int prevDigitValue = 1;
                            bool found = false;
                            while (!found)
                            {
                                foreach (int nFactor in magniPool)
                                {
                                    magni = nFactor * magniPower;
                                    // 表示倍率を目盛り対象対象長と比較して大とない場合、倍率表示を抜ける
                                    if (magni >= digitValue)
                                    {
                                        // 前値に比べて近しいほうを目盛り単位倍率に採用する
                                        if (Math.Abs(digitValue - magni) > Math.Abs(digitValue - prevDigitValue))
                                        {
                                            digitValue = prevDigitValue;
                                        }
                                        else
                                        {
                                            digitValue = magni;
                                        }
                                        found = true;
                                        break;
                                    }

                                    // 次回の為の準備
                                    prevDigitValue = magni;
                                }
                                magniPower *= 10;
                            }
                        }

            // 表示単位長を先に指定した倍率を掛けて再評価
            digit = displayZoom * digitValue;

            if (digit / 10 < dpiPer5Mm)
                if (digit / 5 < dpiPer5Mm)
                    if (digit / 2 < dpiPer5Mm)
                        small_digit = 0;
                    else
                        small_digit = digit / 2;
                else
                    small_digit = digit / 5;
            else
                small_digit = digit / 10;

            int i = 0, j = 0;

            // 目盛りの始点を最初から描かなくても見えるよう(-2)の位置から描いておいて、
            // 充分目盛りの位置が見えているところまで重ね描きしておく。
            for (j = -2; Convert.ToInt32((j - 1) * digit) < picBoundSize.Height; j++)
            {
                // 目盛り表示は左側起点
                ptFrom.X = 0;
                // 描画ライン位置
                ptFrom.Y = digit - (top_point % digit) + j * digit - 1;
                // 目盛り線は水平
                ptTo.Y = ptFrom.Y;

                sText = string.Format("{0}", Convert.ToInt16((j + 1 + (int)(top_point / digit)) * digitValue));

                SizeF fSize = new SizeF();

                {
                    const int MaximumParameter = 32767;

                    Size defSize = new Size(MaximumParameter, MaximumParameter);

                    // 基準サイズで計る
                    fSize = e.Graphics.MeasureString(sText, Control.DefaultFont, defSize);

                    // 縦位置を再指定
                    PointF ptRotate = new PointF(ptFrom.X, ptFrom.Y + fSize.Width);

                    {
                        System.Drawing.Drawing2D.GraphicsContainer gcontainer = e.Graphics.BeginContainer();
                        e.Graphics.RotateTransform(-90, System.Drawing.Drawing2D.MatrixOrder.Append);
                        e.Graphics.TranslateTransform(ptRotate.X, ptRotate.Y, System.Drawing.Drawing2D.MatrixOrder.Append);
                        // 回転した座標系で書く
                        e.Graphics.DrawString(sText, Control.DefaultFont, System.Drawing.Brushes.Black, new PointF(0, 0));

                        e.Graphics.EndContainer(gcontainer);
                    }

                    // 目盛り線を描画
                    e.Graphics.DrawLine(Pens.Black, ptFrom, ptTo);

                    // 小さな目盛り線を描画
                    if (small_digit != 0)
                    {
                        for (i = 1; i <= Convert.ToInt32(digit / small_digit); i++)
                        {
                            ptFrom.X = 3 * picBoundSize.Width / 4;
                            ptFrom.Y = digit - (top_point % digit) + j * digit + i * small_digit - 1;
                            ptTo.Y = ptFrom.Y;
                            e.Graphics.DrawLine(Pens.Black, ptFrom, ptTo);
                        }
                    }
                }
            }

            e.Graphics.DrawLine(
                Pens.Black,
                pic_VRuler.Width - 1, 0,
                pic_VRuler.Width - 1, pic_VRuler.Height);
        }

        /// <summary>
        /// フォーム読込
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdjustBackImageExt_Load(object sender, EventArgs e)
        {
            Program.RescaleControlFont(this);
            if (!load_data()) this.Close();
        }

        /// <summary>
        /// メッセージを表示する
        /// </summary>
        /// <param name="str_message"></param>
        public void show_message(string str_message)
        {
            MessageBox.Show(str_message + System.Environment.NewLine + "不便をおよぼして,すみません。 開発者に問い合わせして下さい。");
        }

        /// <summary>
        /// 表示単位長を画面の本当のピクセル長で返却する
        /// </summary>
        /// <param name="pointUnit"></param>
        /// <returns></returns>
        internal PointF GetValueInPixel(PointF pointUnit)
        {
            PointF retPoint = new PointF();

            switch (_unit)
            {
                case ItiUnit.Centimeter:
                    retPoint = new PointF(pointUnit.X * ScreenResolution.X / 2.54f, pointUnit.Y * ScreenResolution.Y / 2.54f);
                    break;
                case ItiUnit.Inch:
                    retPoint = new PointF(pointUnit.X * ScreenResolution.X, pointUnit.Y * ScreenResolution.Y);
                    break;
                case ItiUnit.Milimeter:
                    retPoint = new PointF(pointUnit.X * ScreenResolution.X / 25.4f, pointUnit.Y * ScreenResolution.Y / 25.4f);
                    break;
                case ItiUnit.Pixel:
                    retPoint = pointUnit;
                    break;
                case ItiUnit.Point:
                    retPoint = new PointF(pointUnit.X * ScreenResolution.X / 72f, pointUnit.Y * ScreenResolution.Y / 72f);
                    break;
            }

            return retPoint;
        }

        /// <summary>
        /// zoom量
        /// </summary>
        private float Zoom
        {
            get
            {
                return _fZoom;
            }
            set
            {
                _fZoom = value;

                IsLoading = true;

                cmb_zoom.Text = Convert.ToInt32(_fZoom * 100).ToString() + "%";
                
                cmb_zoom.Invalidate();
                cmb_zoom.Update();

                track_zoom.Value = Convert.ToInt32(_fZoom * 100);

                ResizeBackScreen();

                pic_VRuler.Invalidate();
                pic_VRuler.Update();
                pic_HRuler.Invalidate();
                pic_HRuler.Update();

                picture.Invalidate();

                IsLoading = false;
            }
        }

        /// <summary>
        /// 現在単位を設定する
        /// </summary>
        public int Unit
        {
            set { _unit = (ItiUnit)value; }
        }

        private void cmb_zoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsLoading) return;

            m_nindexZoom = cmb_zoom.SelectedIndex;

            float value = Convert.ToSingle(zoom_list[m_nindexZoom]);
            value = Math.Min(zoom_list[zoom_list.Length - 1], Math.Max(zoom_list[0], value));

            Zoom = (value / 100);
        }


        /// <summary>
        /// 新規に設定した背景サイズで更新する
        /// </summary>
        private void ResizeBackScreen()
        {
            Size zoomedSize = new Size();

            if (DisplaySystemPixelUnit)
            {
                zoomedSize = new Size(Convert.ToInt32(_fZoom * _back_bmp.Width), Convert.ToInt32(_fZoom * _back_bmp.Height));
            }

            picture.Size = zoomedSize;
        }

        private void cmb_zoom_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                cmb_zoom.Text = cmb_zoom.Text.Replace("%", "");
                float value = 0;
                bool bCheck = float.TryParse(cmb_zoom.Text, out value);
                if (!bCheck)
                {
                    cmb_zoom.Text = Convert.ToString(Convert.ToInt32(_fZoom * 100)) + "%";
                    return;
                }

                value = Math.Min(zoom_list[zoom_list.Length - 1], Math.Max(zoom_list[0], value));
                value = Convert.ToInt32(value);

                cmb_zoom.Text = Convert.ToString(value) + "%";
                _fZoom = value / 100;

                ResizeBackScreen();
            }
        }

        /// <summary>
        /// 背景再描画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void picture_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();

            g.ScaleTransform(_fZoom, _fZoom, System.Drawing.Drawing2D.MatrixOrder.Append);

            SizeF sizeF = new SizeF();

            if (!DisplaySystemPixelUnit)
            {
                g.PageUnit = GraphicsUnit.Point;
                 sizeF = new SizeF(_back_bmp.Width / _back_bmp.HorizontalResolution,
                                        _back_bmp.Height / _back_bmp.VerticalResolution);

                 sizeF = new SizeF(sizeF.Width * 72 / 2, sizeF.Height * 72 / 2);
            }
            else
            {
                g.PageUnit = GraphicsUnit.Pixel;
                sizeF = new SizeF(_back_bmp.Width, _back_bmp.Height);
            }

            // クリッピング範囲 ... この領域 しか書かれない様に指定する
            g.SetClip(new RectangleF(0, 0, sizeF.Width, sizeF.Height));
            g.FillRectangle(Brushes.White, new RectangleF(0, 0, sizeF.Width, sizeF.Height));

            PointF offset;
            PointF gridPoint;

            PointF ptValue = Offset;
            offset = new PointF(ptValue.X * ScreenResolution.X / 72,
                                  ptValue.Y * ScreenResolution.Y / 72);

            g.DrawImage(_back_bmp, new RectangleF(offset.X, offset.Y, sizeF.Width, sizeF.Height));
            g.EndContainer(container);

            container = g.BeginContainer();

            if (!DisplaySystemPixelUnit)
            {
                g.PageUnit = GraphicsUnit.Point;
                sizeF = new SizeF(_back_bmp.Width / _back_bmp.HorizontalResolution,
                                        _back_bmp.Height / _back_bmp.VerticalResolution);

                sizeF = new SizeF(_fZoom * sizeF.Width * 72 / 2, _fZoom * sizeF.Height * 72 / 2);
            }
            else
            {
                g.PageUnit = GraphicsUnit.Pixel;
                sizeF = new SizeF(_fZoom * _back_bmp.Width, _fZoom * _back_bmp.Height);
            }

            gridPoint = new PointF(SizeGrid.X * _fZoom * ScreenResolution.X / 72,
                                    SizeGrid.Y * _fZoom * ScreenResolution.Y / 72);

            if (chk_grid_on.Checked)
            {
                Pen pen = new Pen(colGrid);
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                for (float x = 0; x <= sizeF.Width; x += gridPoint.X)
                {
                    g.DrawLine(pen, x, 0, x, sizeF.Height);
                }

                gridPoint = new PointF(SizeGrid.X * _fZoom * ScreenResolution.X / 72,
                                        SizeGrid.Y * _fZoom * ScreenResolution.Y / 72);
                for (float y = 0; y <= sizeF.Height; y += gridPoint.Y)
                {
                    g.DrawLine(pen, 0, y, sizeF.Width, y);
                }

                pen.Dispose();
            }

            if (chk_guid_on.Checked)
            {
                gridPoint = new PointF(SizeGuide.X * _fZoom * ScreenResolution.X / 72,
                                        SizeGuide.Y * _fZoom * ScreenResolution.Y / 72);
                g.DrawLine(Pens.Blue, gridPoint.X, 0, gridPoint.X, sizeF.Height);

                gridPoint = new PointF(SizeGuide.X * _fZoom * ScreenResolution.X / 72,
                                        SizeGuide.Y * _fZoom * ScreenResolution.Y / 72);
                g.DrawLine(Pens.Blue, 0, gridPoint.Y, sizeF.Width, gridPoint.Y);
            }

            g.EndContainer(container);
        }

        /// <summary>
        /// 水平オフセット値変化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void num_offset_h_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading) return;

            num_offset_h.DecimalPlaces = num_offset_h.Value == 0 ? 0 : 1;
            num_offset_v.DecimalPlaces = num_offset_v.Value == 0 ? 0 : 1;

            Offset = GetValueInPoint(new PointF(Convert.ToSingle(num_offset_h.Value), Convert.ToSingle(num_offset_v.Value)));
            picture.Invalidate();
        }

        #region デバイス係わる 《横縦微調整ｳｨﾝﾄﾞｳ》押下値調整
        private void btn_ajd_up_Click(object sender, EventArgs e)
        {
            num_offset_v.DownButton();
        }

        private void btn_adj_down_Click(object sender, EventArgs e)
        {
            num_offset_v.UpButton();
        }

        private void btn_adj_right_Click(object sender, EventArgs e)
        {
            num_offset_h.UpButton();
        }

        private void btn_adj_left_Click(object sender, EventArgs e)
        {
            num_offset_h.DownButton();
        }

        private void btn_ajd_up_MouseDown(object sender, MouseEventArgs e)
        {
            timer_value.Enabled = true;
            timer_value.Interval = 1000;
            m_enum_direction = PAGE_OFFSET_MOUSE_DOWN_EVENT.DOWN;

        }

        private void btn_ajd_up_MouseUp(object sender, MouseEventArgs e)
        {
            timer_value.Enabled = false;
            timer_value.Interval = 1000;
            m_enum_direction = PAGE_OFFSET_MOUSE_DOWN_EVENT.NONE;
        }

        private void btn_adj_down_MouseDown(object sender, MouseEventArgs e)
        {
            timer_value.Enabled = true;
            timer_value.Interval = 1000;
            m_enum_direction = PAGE_OFFSET_MOUSE_DOWN_EVENT.UP;
        }

        private void btn_adj_right_MouseDown(object sender, MouseEventArgs e)
        {
            timer_value.Enabled = true;
            timer_value.Interval = 1000;
            m_enum_direction = PAGE_OFFSET_MOUSE_DOWN_EVENT.RIGHT;
        }

        private void btn_adj_left_MouseDown(object sender, MouseEventArgs e)
        {
            timer_value.Enabled = true;
            timer_value.Interval = 1000;
            m_enum_direction = PAGE_OFFSET_MOUSE_DOWN_EVENT.LEFT;
        }

        /// <summary>
        /// 調整単位単位で押し続けられて次々に値を順次速く増やす/減らすための処理
        /// </summary>
        private void timer_value_Tick(object sender, EventArgs e)
        {
            switch (m_enum_direction)
            {
                case PAGE_OFFSET_MOUSE_DOWN_EVENT.UP: 
                    num_offset_v.UpButton();
                    break;
                case PAGE_OFFSET_MOUSE_DOWN_EVENT.DOWN: 
                    num_offset_v.DownButton();
                    break;
                case PAGE_OFFSET_MOUSE_DOWN_EVENT.RIGHT: 
                    num_offset_h.UpButton();
                    break;
                case PAGE_OFFSET_MOUSE_DOWN_EVENT.LEFT: 
                    num_offset_h.DownButton();
                    break;
            }

            timer_value.Interval = Math.Max(50, timer_value.Interval / 2);
        }
        #endregion


        /// <summary>
        /// 表示単位変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_unit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsLoading) return;

            IsLoading = true;

            _unit = (ItiUnit)cmb_unit.SelectedIndex;

            PointF ptUnit;

            if (!DisplaySystemPixelUnit)
            {
                ptUnit = GetValueInCurrentUnit(Offset);
            }
            else
            {
                ptUnit = GetValueInCurrentUnit(new PointF(ScreenResolution.X * (Offset.X) / 72, ScreenResolution.Y * (Offset.Y) / 72));
            }

            num_offset_h.Value = Convert.ToDecimal(ptUnit.X);
            num_offset_v.Value = Convert.ToDecimal(ptUnit.Y);

            if (!DisplaySystemPixelUnit)
            {
                ptUnit = GetValueInCurrentUnit(SizeGuide);
            }
            else
            {
                ptUnit = GetValueInCurrentUnit(new PointF(ScreenResolution.X * (SizeGuide.X) / 72, ScreenResolution.Y * (SizeGuide.Y) / 72));
            }
            num_guide_h.Value = Convert.ToDecimal(ptUnit.X);
            num_guide_v.Value = Convert.ToDecimal(ptUnit.Y);

            if (!DisplaySystemPixelUnit)
            {
                ptUnit = GetValueInCurrentUnit(SizeGrid);
            }
            else
            {
                ptUnit = GetValueInCurrentUnit(new PointF(ScreenResolution.X * (SizeGrid.X) / 72, ScreenResolution.Y * (SizeGrid.Y) / 72));
            }
            num_grid_dis_v.Value = Convert.ToDecimal(ptUnit.Y);
            num_grid_dis_h.Value = Convert.ToDecimal(ptUnit.X);

            pic_HRuler.Invalidate();
            pic_VRuler.Invalidate();

            IsLoading = false;
        }

        /// <summary>
        /// 表示単位長を再計算する
        /// </summary>
        /// <param name="ptPointUnit"></param>
        /// <returns></returns>
        internal PointF GetValueInCurrentUnit(PointF ptPointUnit)
        {
            PointF retPoint = new PointF();
            switch (_unit)
            {
                case ItiUnit.Centimeter:
                    retPoint = new PointF(ptPointUnit.X * 2.54f / ScreenResolution.X,
                                             ptPointUnit.Y * 2.54f / ScreenResolution.Y);
                    break;

                case ItiUnit.Inch:
                    retPoint = new PointF(ptPointUnit.X / ScreenResolution.X,
                                            ptPointUnit.Y / ScreenResolution.Y);
                    break;

                case ItiUnit.Milimeter:
                    retPoint = new PointF(ptPointUnit.X * 25.4f / ScreenResolution.X,
                                            ptPointUnit.Y * 25.4f / ScreenResolution.Y);
                    break;

                case ItiUnit.Pixel:
                    retPoint = ptPointUnit;
                    break;

                case ItiUnit.Point:
                    retPoint = new PointF(ptPointUnit.X * 72 / ScreenResolution.X,
                                            ptPointUnit.Y * 72 / ScreenResolution.Y);
                    break;
            }

            return retPoint;

        }

        /// <summary>
        /// 表示単位長をPoint換算長で返却する
        /// </summary>
        /// <param name="ptNowUnit"></param>
        /// <returns></returns>
        internal PointF GetValueInPoint(PointF ptNowUnit)
        {
            PointF retPoint = new PointF();
            switch (_unit)
            {
                case ItiUnit.Centimeter:
                    retPoint = new PointF(ptNowUnit.X * 72 / 2.54f, ptNowUnit.Y * 72 / 2.54f);
                    break;

                case ItiUnit.Inch:
                    retPoint = new PointF(ptNowUnit.X * 72, ptNowUnit.Y * 72);
                    break;

                case ItiUnit.Milimeter:
                    retPoint = new PointF(ptNowUnit.X * 72 / 25.4f, ptNowUnit.Y * 72 / 25.4f);
                    break;

                case ItiUnit.Pixel:
                    retPoint = new PointF(ptNowUnit.X * 72 / ScreenResolution.X, ptNowUnit.Y * 72 / ScreenResolution.Y);
                    break;

                case ItiUnit.Point:
                    retPoint = ptNowUnit;
                    break;
            }

            return retPoint;

        }



        private void track_zoom_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading) return;
            Zoom = track_zoom.Value / 100f;
        }

        private void panel_Scroll(object sender, ScrollEventArgs e)
        {
            pic_HRuler.Invalidate();
            pic_HRuler.Update();
            pic_VRuler.Invalidate();
            pic_VRuler.Update();
        }

        private void num_grid_dis_h_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading) return;

            SizeGrid = GetValueInPoint(new PointF(Convert.ToSingle(num_grid_dis_h.Value), Convert.ToSingle(num_grid_dis_v.Value)));
            picture.Invalidate();
        }

        private void num_guide_h_ValueChanged(object sender, EventArgs e)
        {
            if (IsLoading) return;

            SizeGuide = GetValueInPoint(new PointF(Convert.ToSingle(num_guide_h.Value), Convert.ToSingle(num_guide_v.Value)));
            picture.Invalidate();
        }

        private void chk_grid_on_CheckedChanged(object sender, EventArgs e)
        {
            this.lbl_GridColor.Enabled = this.num_grid_dis_h.Enabled = this.num_grid_dis_v.Enabled = chk_grid_on.Checked;
            if (chk_grid_on.Checked)
            {
                this.lbl_GridColor.BackColor = colPrevGrid;
            }
            else
            {
                colPrevGrid = this.lbl_GridColor.BackColor;
                this.lbl_GridColor.BackColor = System.Drawing.Color.Empty;
            }

            picture.Invalidate();
        }

        private void btn_reset_Click(object sender, EventArgs e)
        {
            Offset = new PointF();
            num_offset_h.Value = num_offset_v.Value = 0;
            picture.Invalidate();
        }

        private void btn_help_Click(object sender, EventArgs e)
        {
            // イメージファイルのリスト
            JalrelinHelpWnd helpWindow = new JalrelinHelpWnd(this);

            List<System.Drawing.Image> imageList = new List<System.Drawing.Image>();
            System.Drawing.Image pageImage = Jalrelin.resources.Properties.Resources.Help_1;
            imageList.Add(pageImage);
            pageImage = Jalrelin.resources.Properties.Resources.Help_2;
            imageList.Add(pageImage);
            pageImage = Jalrelin.resources.Properties.Resources.Help_3;
            imageList.Add(pageImage);
            helpWindow.ImageList = imageList;

            helpWindow.Show(this);
        }

        private void lbl_GridColor_Click(object sender, EventArgs e)
        {
            ColorDialog colDialog = new ColorDialog();
            colDialog.AllowFullOpen = true;
            colDialog.Color = colGrid;

            if(colDialog.ShowDialog(this) == DialogResult.OK) {
                colGrid = colDialog.Color;
                this.lbl_GridColor.BackColor = colGrid;
                picture.Invalidate();
            }
        }

        private void chk_guid_on_CheckedChanged(object sender, EventArgs e)
        {
            this.num_guide_h.Enabled = this.num_guide_v.Enabled = chk_guid_on.Checked;
            picture.Invalidate();
        }

        void picture_MouseDown(object sender, MouseEventArgs e)
        {
            picture.Cursor = m_cursorHandHold;

            // 画像位置として記憶
            ptPicLoc = picture.Location;
            // マウス位置をスクリーン座標で記憶
            ptLBtn = picture.PointToScreen(e.Location);
        }

        void picture_MouseUp(object sender, MouseEventArgs e)
        {
            picture.Cursor = m_cursorHandUnhold;
        }

        void picture_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button == System.Windows.Forms.MouseButtons.Left) && (picture.Cursor == m_cursorHandHold))
            {
                {
                    // 移動した分を移動後の座標値（スクリーン座標）と移動開始時の座標値との差でとる
                    Point _ptLBtn = picture.PointToScreen(e.Location);
                    Point ptValue = new Point(-_ptLBtn.X + ptLBtn.X, -_ptLBtn.Y + ptLBtn.Y);

                    // ここで移動量をコントロールする
                    Point cardinal = new Point();
                    if (panel.HorizontalScroll.Visible) {
                        cardinal.X = Math.Min(panel.HorizontalScroll.Maximum - panel.HorizontalScroll.LargeChange, Math.Max(0, -(ptPicLoc.X - ptValue.X)));
                    }
                    else
                    {
                        cardinal.X = 0;
                    }

                    if (panel.VerticalScroll.Visible) {
                        cardinal.Y = Math.Min(panel.VerticalScroll.Maximum - panel.VerticalScroll.LargeChange, Math.Max(0, -(ptPicLoc.Y - ptValue.Y)));
                    }
                    else {
                        cardinal.Y = 0;
                    }

                    panel.AutoScrollPosition = cardinal;

                    // 再描画イベントを発生させる
                    picture.Invalidate();
                    pic_HRuler.Invalidate();
                    pic_HRuler.Update();
                    pic_VRuler.Invalidate();
                    pic_VRuler.Update();
                }
            }
        }
    }
}
