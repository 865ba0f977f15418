using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Selnodor.Objects
{
    /// <summary>
    /// The text of a text frame: its state, kept in an ItiTextCore shared with ItiHankoRect and
    /// ItiEditBox, the layout around ArrangeText, number formatting and painting.
    /// </summary>
    partial class ItiRect
    {
        private ItiTextCore m_text = new ItiTextCore();

        /// <summary>
        /// Date-time formats a date frame can take, filled by LoadDateTimeFormatList.
        /// </summary>
        public static List<string> m_listDateTimeFormat = new List<string>();

        private ref string _text => ref m_text._text;
        private ref RectangleF Margin7 => ref m_text.Margin7;
        private ref List<float> m_listFontSize => ref m_text.m_listFontSize;
        private ref List<FontStyle> m_listFontStyle => ref m_text.m_listFontStyle;
        private ref List<string> m_listFontName => ref m_text.m_listFontName;
        private ref List<RectangleF> m_listFontBound => ref m_text.m_listFontBound;
        private ref List<RectangleF> m_rtlistClips => ref m_text.m_rtlistClips;
        private ref List<RectangleF> m_rtlistFixClips => ref m_text.m_rtlistFixClips;
        private ref RectangleF m_rtTxtBound => ref m_text.m_rtTxtBound;
        private ref bool[] m_hideTextArray => ref m_text.m_hideTextArray;
        private ref bool _bautofontsize => ref m_text._bautofontsize;
        private ref bool _bvertical => ref m_text._bvertical;
        private ref bool _bnowrap => ref m_text._bnowrap;
        private ref ItiTextAlignment _enumHorzontal => ref m_text._enumHorzontal;
        private ref ItiTextAlignment _enumVertical => ref m_text._enumVertical;
        private ref float _chardis => ref m_text._chardis;
        private ref float _linespace => ref m_text._linespace;
        private ref int m_nRows => ref m_text.m_nRows;
        private ref bool m_bIsOverflow => ref m_text.m_bIsOverflow;
        /// <summary>
        /// Value of a formula frame as the formula sheet gives it; a value ending in "@@@" is text.
        /// </summary>
        internal ref string m_strNumerical => ref m_text.m_strNumerical;

        /// <summary>
        /// Setting the text gives it the first character's font and lays it out.
        /// </summary>
        public string Text
        {
            set { TextFormat = UnifiedTextFormat(value); }
            get { return _text; }
        }

        /// <summary>
        /// The text with its fonts as a format string (see ItiTextCore.MakingFormatString). Setting
        /// it lays the text out again.
        /// </summary>
        public string TextFormat
        {
            get { return m_text.MakingFormatString(); }
            set
            {
                m_text.SetTextFormat(value);
                Relayout();
            }
        }

        /// <summary>
        /// The text with its layout settings, which the page's text editor copies to edit.
        /// </summary>
        internal ItiTextCore TextCore
        {
            get { return m_text; }
        }

        public ItiRectTextMode TextMode
        {
            get { return m_text.m_textMode; }
            set { m_text.m_textMode = value; }
        }

        public ref bool IsFixCharNum => ref m_text._fixCharNum;
        public ref int NumPerRows => ref m_text._numPerRows;
        public ref int NumOfRows => ref m_text._numOfRows;
        /// <summary>
        /// Line-break rules (kinsoku) for this frame; they apply when the registry's switch is on
        /// too.
        /// </summary>
        public ref bool TypographyUseState => ref m_text.m_bTypographyUseState;

        public SizeF MassSize
        {
            get { return m_text.GetMassSize(_szfsize, 1f); }
        }

        public override SizeF Size
        {
            get { return base.Size; }
            set
            {
                if (_szfsize == value)
                    return;
                base.Size = value;
                Relayout();
            }
        }

        public override RectangleF Region
        {
            get { return base.Region; }
            set
            {
                SizeF szOld = _szfsize;
                base.Region = value;
                if (_szfsize != szOld)
                    Relayout();
            }
        }

        public override void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            SizeF szOld = _szfsize;
            base.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, nIsMovingMode);
            if (_szfsize != szOld)
                Relayout();
        }

        public string UnifiedTextFormat(string strText)
        {
            return m_text.UnifiedTextFormat(strText);
        }

        public void SetEmptyedDefaultFont()
        {
            m_text.SetEmptyedDefaultFont();
        }

        public static bool RemoveFormatNumber(ref string _format, bool bIsNumber)
        {
            return ItiHankoRect.RemoveFormatNumber(ref _format, bIsNumber);
        }

        /// <summary>
        /// Fills m_listDateTimeFormat with the date and time patterns of the culture nLcid (0: the
        /// current culture) and then strFormat when it is not empty and not listed yet.
        /// </summary>
        public static void LoadDateTimeFormatList(int nLcid, string strFormat)
        {
            DateTimeFormatInfo info = (nLcid == 0 ? CultureInfo.CurrentCulture : new CultureInfo(nLcid)).DateTimeFormat;
            m_listDateTimeFormat.Clear();
            foreach (char chPattern in "dDtT")
            {
                foreach (string strPattern in info.GetAllDateTimePatterns(chPattern))
                {
                    if (!m_listDateTimeFormat.Contains(strPattern))
                        m_listDateTimeFormat.Add(strPattern);
                }
            }
            if (!string.IsNullOrEmpty(strFormat) && !m_listDateTimeFormat.Contains(strFormat))
                m_listDateTimeFormat.Add(strFormat);
        }

        /// <summary>
        /// Shows m_strNumerical as the frame's text in the first character's font and returns that
        /// text: a value ending in "@@@" as the text before it, a number rounded to the set
        /// decimals by the set method, with thousands commas and currency sign when set. Returns
        /// "" when the value is not a number.
        /// </summary>
        public string MakeFormatNumber()
        {
            string strNumber = m_strNumerical ?? "";
            string strText;
            if (strNumber.EndsWith("@@@"))
            {
                strText = strNumber.Substring(0, strNumber.Length - 3);
            }
            else
            {
                double dValue;
                if (!double.TryParse(strNumber, out dValue))
                    return "";
                try
                {
                    strText = FormatNumber((decimal)dValue);
                }
                catch (OverflowException)
                {
                    return "";
                }
            }
            TextFormat = UnifiedTextFormat(strText);
            return strText;
        }

        private string FormatNumber(decimal dValue)
        {
            ItiNumPoint numPoint = m_text.m_enumNumPoint;
            string strDecimals = ".##########";
            if (numPoint != ItiNumPoint.NumPointAuto)
            {
                int nDigits = (int)numPoint;
                decimal dShift = (decimal)Math.Pow(10, nDigits);
                switch (m_text.m_enumRound)
                {
                    case ItiRoundMethod.Round:
                        dValue = Math.Round(dValue * dShift, MidpointRounding.AwayFromZero) / dShift;
                        break;
                    case ItiRoundMethod.CutDown:
                        dValue = Math.Truncate(dValue * dShift) / dShift;
                        break;
                    case ItiRoundMethod.CutUp:
                        dValue = (dValue < 0 ? Math.Floor(dValue * dShift) : Math.Ceiling(dValue * dShift)) / dShift;
                        break;
                }
                strDecimals = nDigits > 0 ? "." + new string('0', nDigits) : "";
            }

            string strSign = "";
            switch (m_text.m_enumCurrencyIdx)
            {
                case ItiCurrencySign.Yen: strSign = "\u00a5"; break;
                case ItiCurrencySign.Dollar: strSign = "$"; break;
                case ItiCurrencySign.Paund: strSign = "\u00a3"; break;
                case ItiCurrencySign.Yuro: strSign = "\u20ac"; break;
            }
            string strDigits = Math.Abs(dValue).ToString((m_text.m_bUseComma ? "#,##0" : "0") + strDecimals);
            return (dValue < 0 ? "-" : "") + strSign + strDigits;
        }

        /// <summary>
        /// Paints the text in document units under the caller's transform (Draw's rotated one), the
        /// frame's unrotated corner at FrameRect.
        /// </summary>
        public void DrawWrite(object sender, Graphics g, bool bPrint, bool bPreview)
        {
            m_text.DrawWrite(g, FrameRect.Location, new SizeF(1f, 1f), _szfsize);
        }

        /// <summary>
        /// Measures (or, with auto size, sizes) the text for the frame and places each character.
        /// </summary>
        private void Relayout()
        {
            if (_bautofontsize)
            {
                AutoSizingFont();
            }
            else
            {
                MeasureFontSize();
                ConfirmRegion();
            }
            ArrangeText();
        }

        private void MeasureFontSize()
        {
            m_text.MeasureFontSize(1f);
        }

        private void AutoSizingFont()
        {
            m_text.AutoSizingFont(_szfsize, 1f, () => { MeasureFontSize(); ConfirmRegion(); });
        }

        private void CalcHideTextArray()
        {
            m_text.CalcHideTextArray(null);
        }

        private int GetValidLength(string text)
        {
            return _text.Length;
        }

        private int GetLineCount()
        {
            return m_text.GetLineCount();
        }

        private void ConfirmRegion()
        {
            CalcHideTextArray();
            try
            {
                m_text.ConfirmRegion(_szfsize, 1f);
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
                RepairFontListsAndRelayout();
            }
        }

        private Graphics GetGraphics()
        {
            return ItiTextCore.MeasureGraphics;
        }

        /// <summary>
        /// After a layout error: when the attribute lists no longer match the text they are reset
        /// to the default font and the text is laid out again.
        /// </summary>
        private void RepairFontListsAndRelayout()
        {
            if (!m_text.RepairFontLists())
                return;
            MeasureFontSize();
            ConfirmRegion();
            ArrangeText();
        }
    }
}
