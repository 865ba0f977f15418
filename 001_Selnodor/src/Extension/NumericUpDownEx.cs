using System;
using System.Windows.Forms;

namespace Selnodor.Extension
{
    /// <summary>
    /// 単位文字列（"px" など）を値の後ろに表示する NumericUpDown
    /// </summary>
    public class NumericUpDownEx : NumericUpDown
    {
        private string m_strUnit = "";

        /// <summary>
        /// 値の後ろに表示する単位
        /// </summary>
        public string UnitString
        {
            get { return m_strUnit; }
            set
            {
                m_strUnit = value ?? "";
                UpdateEditText();
            }
        }

        protected override void UpdateEditText()
        {
            base.UpdateEditText();
            if (m_strUnit.Length > 0)
            {
                Text += " " + m_strUnit;
            }
        }

        protected override void ValidateEditText()
        {
            // 単位を外してから数値として解釈させる
            if (m_strUnit.Length > 0 && Text.EndsWith(m_strUnit))
            {
                Text = Text.Substring(0, Text.Length - m_strUnit.Length).Trim();
            }
            base.ValidateEditText();
        }
    }
}
