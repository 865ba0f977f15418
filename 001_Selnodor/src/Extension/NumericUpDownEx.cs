/*
 * A NumericUpDown that shows a unit after its number. UpdateEditText writes the number and then
 * appends a space and the unit. ValidateEditText cuts the unit off again before the base class
 * parses the text. While the text is being rewritten, the m_bUpdating flag makes both overrides
 * return at once.
 */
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
        private bool m_bUpdating;   // 単位付きの表示文字列を書いている最中

        /// <summary>
        /// 値の後ろに表示する単位
        /// </summary>
        public string UnitString
        {
            get { return m_strUnit; }
            set
            {
                // Null is kept as an empty string, which the Length checks below treat as no unit.
                m_strUnit = value ?? "";
                UpdateEditText();
            }
        }

        protected override void UpdateEditText()
        {
            if (m_bUpdating)
            {
                return;
            }
            m_bUpdating = true;
            try
            {
                base.UpdateEditText();
                ChangingText = false;   // 表示が変わらないとき Mono はこれを戻さず、次の一打が確定されない
                if (m_strUnit.Length > 0)
                {
                    Text += " " + m_strUnit;
                }
            }
            finally
            {
                // Reset in finally so that an exception from the base update cannot leave both
                // overrides returning at once for good.
                m_bUpdating = false;
            }
        }

        protected override void ValidateEditText()
        {
            if (m_bUpdating)
            {
                return;
            }
            // 単位を外してから数値として解釈させる
            if (m_strUnit.Length > 0 && Text.EndsWith(m_strUnit))
            {
                // With unit "px", the text "12 px" loses "px" and then its trailing space, leaving
                // "12" for the base parse.
                Text = Text.Substring(0, Text.Length - m_strUnit.Length).Trim();
            }
            base.ValidateEditText();
        }
    }
}
