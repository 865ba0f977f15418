/*
 * Backs a tabbed property window whose controls (font, alignment, margins, table-link, formula
 * keypad and phrase lists) are built by InitializeComponent. Designer wiring routes many controls
 * into shared handlers: one click handler serves the formula keys, one KeyUp handler and one
 * LostFocus handler serve every numeric up-down, and one Paint handler serves three tab pages. In
 * these shared handlers the sender is the only thing that tells the controls apart.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Selnodor.Extension;
using Selnodor.MainClasses;

namespace Selnodor.PropSheet
{
    internal partial class ItiPrpRect_Portrait : Form
    {
        #region フィールド

        #endregion

        #region プロパティ

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Selnodor.PropSheet.ItiPrpRect_Portrait クラスの初期化を行います。
        /// </summary>
        public ItiPrpRect_Portrait()
        {
            // Every control field used by the handlers below is null until this call creates it
            // and hooks up its events, so it must come first.
            InitializeComponent();

            // Runs after InitializeComponent, so the form it receives already has all four tab
            // pages and their group boxes attached.
            SelnodorLib.ResetControlFont(this);

        }


        #endregion

        #region 文字1


        #region フォント設定

        // ★初期値：非選択
        private void checkBoxFontSizeAuto_CheckedChanged(object sender, EventArgs e)
        {
        }
        // ★初期値：非選択
        private void checkBoxFontBold_CheckedChanged(object sender, EventArgs e)
        {
        }
        // ★初期値：非選択
        private void checkBoxFontItalic_CheckedChanged(object sender, EventArgs e)
        {
        }
        // ★初期値：非選択
        private void checkBoxFontUnderline_CheckedChanged(object sender, EventArgs e)
        {
        }
        // ★初期値：非選択
        private void checkBoxFontStrike_CheckedChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region 整列

        /// <summary>
        /// Only ValueChanged is specific to this up-down; its KeyUp and LostFocus go to
        /// numericUpDownLineSpace_KeyUp and numRight_LostFocus.
        /// </summary>
        private void numericUpDownLineSpace_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The letter-spacing up-down also sends its KeyUp and LostFocus to the shared handlers
        /// further down.
        /// </summary>
        private void numericUpDownLetterDistance_ValueChanged(object sender, EventArgs e)
        {
        }




        #endregion

        #region 内側の余白



        #endregion

        #region 背景


        private void numericUpDownTransparent_ValueChanged(object sender, EventArgs e)
        {
        }



        #endregion

        #region 背景解除




        #endregion

        #region コントロールイベント

        private void checkBoxNoWrap_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// AutoCheck is off for both direction buttons, so a click leaves Checked unchanged; their
        /// checked state follows only what code assigns.
        /// </summary>
        private void radioButtonFontDirectVertical_Click(object sender, EventArgs e)
        {
        }

        private void radioButtonFontDirectNormal_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only when the user picks from the list, unlike
        /// SelectedIndexChanged, which code assignments also raise.
        /// </summary>
        private void comboBoxFontSize_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void comboBoxFontName_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void comboBoxAlignHor_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void comboBoxAlignVer_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void comboBoxField_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Also raised when code sets the selected index, not only on a user pick.
        /// </summary>
        private void comboBoxFontName_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxAlignHor_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBoxAlignVer_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The field list starts disabled and as a DropDownList, so a user choice reaches this only
        /// after the control has been enabled.
        /// </summary>
        private void comboBoxField_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        // 文字色
        private void labelFontColor_Click(object sender, EventArgs e)
        {
        }

        private void tabRectPrp_VisibleChanged(object sender, EventArgs ea)
        {
        }

        /// <summary>
        /// Each margin up-down has its own ValueChanged, but all four share the same KeyUp and
        /// LostFocus handlers.
        /// </summary>
        private void numLeft_ValueChanged(object sender, EventArgs e)
        {
        }

        private void numRight_ValueChanged(object sender, EventArgs e)
        {
        }

        private void numTop_ValueChanged(object sender, EventArgs e)
        {
        }

        private void numBottom_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shown as an image toggle button rather than a tick box.
        /// </summary>
        private void checkBoxNotPrint_CheckedChanged(object sender, EventArgs e)
        {
        }


        // 印刷時に文字オブジェクト下の背景を消去
        private void checkBoxNoBackground_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBoxLinkTable_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Attached to the 文字1, 計算式 and 固定文字 pages but not to 文字2; sender is the page being
        /// painted.
        /// </summary>
        private void tabPage_Rect_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        #endregion

        #region イベント

        private void comboBoxFontName_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void comboBoxFontSize_KeyDown(object sender, KeyEventArgs e)
        {
        }

        #endregion


        /// <summary>
        /// Tab indexes follow the Controls.Add order: 0 文字1, 1 文字2, 2 計算式, 3 固定文字, regardless of
        /// each page's TabIndex property.
        /// </summary>
        private void tabRectPrp_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion 文字1

        #region 文字2


        #region チェックボックス、コンボボックス、ラジオボタン
        #endregion


        #endregion 文字2

        #region 計算式

        #endregion 計算式

        #region 文入力


        #endregion 文入力

        #region 定型文

        #endregion 定型文

        /// <summary>
        /// Shared by seven up-downs: line space, letter distance, the four margins and
        /// transparency.
        /// </summary>
        private void numericUpDownLineSpace_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Receives LostFocus from the same seven up-downs as the KeyUp handler above.
        /// </summary>
        private void numRight_LostFocus(object sender, EventArgs e)
        {
        }

        #region JIT-010　自動日付入力設定

        private void checkBoxUseDateFormat_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxUseDateFormat_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #endregion

        #region イベント
        void btnFontSizeIncrease_Click(object sender, System.EventArgs e)
        {
        }

        void btnFontSizeDecrease_Click(object sender, System.EventArgs e)
        {
        }

        void btnSettle_Click(object sender, System.EventArgs e)
        {
        }

        void listFaboriteWords_Click(object sender, System.EventArgs e)
        {
        }

        void listbxStrHistory_Click(object sender, System.EventArgs e)
        {
        }

        void buttonCommonEdit_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Switching among groups A–D raises CheckedChanged on the button losing its check as well
        /// as on the one gaining it.
        /// </summary>
        void radioA_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        void radioB_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        void radioC_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        void radioD_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        void buttonHistoryInput_Click(object sender, System.EventArgs e)
        {
        }

        void buttonCommonInput_Click(object sender, System.EventArgs e)
        {
        }

        void listStrHistory_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        void listFaboriteWords_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        void buttonCommonAdd_Click(object sender, System.EventArgs e)
        {
        }

        void buttonCommonDelete_Click(object sender, System.EventArgs e)
        {
        }

        void btnClearHistory_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Raised both by typing and by code that assigns the formula text.
        /// </summary>
        void txtFormula_TextChanged(object sender, System.EventArgs e)
        {
        }

        void txtFormula_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        void chkSelectFromBkGround_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        void btnModifyField_Click(object sender, System.EventArgs e)
        {
        }

        void btnClear_Click(object sender, System.EventArgs e)
        {
        }

        void btnBack_Click(object sender, System.EventArgs e)
        {
        }
        private void chk1000_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void chkCurrency_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void chkZeroShow_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void cmbDecimalNum_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cmbRound_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cmbCurrency_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion

        private void lstRectObject_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Serves 17 keypad buttons: the digits 0–9, the point, both brackets, and the plus, minus,
        /// multiply and divide keys. Only the sender's Text, mostly full-width characters such as ０
        /// or ＋, tells them apart; the equals and Back keys have their own handlers.
        /// </summary>
        private void btnMultiply_Click(object sender, EventArgs e)
        {
        }

        private void btnNumEqual_Click(object sender, EventArgs e)
        {
        }

        #region 数値増減ボタン　GotFocus後の処理

        /// <summary>
        /// Also attached to txtFormula.GotFocus, so the sender is either the field-number button or
        /// the formula box.
        /// </summary>
        private void btnModifyField_GotFocus(object sender, EventArgs e)
        {

        }

        #endregion
    }

}
