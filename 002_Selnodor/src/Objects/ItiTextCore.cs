using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;

namespace Selnodor.Objects
{
    /// <summary>
    /// The text of a frame with one entry per character in every attribute list, and the
    /// measuring, format-string and painting logic that ItiHankoRect, ItiRect and ItiEditBox
    /// share. Each of them holds one ItiTextCore and reaches its fields by their bare names
    /// through ref properties, so their own layout code reads them as fields.
    /// Lengths are in the frame's units and a font size is one em in those units; a scale
    /// argument multiplies them where a caller lays out on screen (ItiEditBox: the zoom).
    /// </summary>
    [Serializable]
    internal sealed class ItiTextCore
    {
        internal static readonly StringFormat TypographicFormat = CreateTypographicFormat();
        private static readonly StringFormat s_centredFormat = CreateCentredFormat();
        private static Graphics s_measureGraphics;

        internal string _text = "";
        internal RectangleF Margin7 = new RectangleF();
        internal List<float> m_listFontSize = new List<float>();
        internal List<FontStyle> m_listFontStyle = new List<FontStyle>();
        internal List<string> m_listFontName = new List<string>();
        internal List<Color> m_listFontColor = new List<Color>();
        /// <summary>
        /// Measured size of each character: advance by line height, swapped in vertical writing.
        /// </summary>
        internal List<RectangleF> m_listFontBound = new List<RectangleF>();
        internal List<RectangleF> m_rtlistClips = new List<RectangleF>();
        internal List<RectangleF> m_rtlistFixClips = new List<RectangleF>();
        internal RectangleF m_rtTxtBound = new RectangleF();
        /// <summary>
        /// false for a character that is laid out and drawn nowhere.
        /// </summary>
        internal bool[] m_hideTextArray = new bool[0];

        internal bool _bautofontsize;
        internal bool _bvertical;
        internal bool _bnowrap;
        internal ItiTextAlignment _enumHorzontal = ItiTextAlignment.left;
        internal ItiTextAlignment _enumVertical = ItiTextAlignment.left;
        internal float _chardis;
        internal float _linespace;

        [NonSerialized]
        internal ItiFont _defaultfont;
        internal float _defaultfontsize;
        internal FontStyle _defaultfontstyle;
        internal string _defaultfontname;
        internal Color colorDefault;
        internal bool _defaultfontsizeautolimit;
        internal int _defaultfontsizeautomin = 1;
        internal int _defaultfontsizeautomax = 72;

        internal string _format = "";
        internal string _hideText = "";
        internal string _usertext = "";
        internal string m_strNumerical = "";
        internal ItiRectTextMode m_textMode = ItiRectTextMode.Text;
        internal Color EdgeColor = Color.FromArgb(147, 147, 147);
        internal bool _is_trimmed;

        internal bool _fixCharNum;
        internal int _numOfRows = 1;
        internal int _numPerRows = 1;
        internal bool m_bTypographyUseState = true;

        internal ItiCurrencySign m_enumCurrencyIdx = ItiCurrencySign.None;
        internal ItiNumPoint m_enumNumPoint = ItiNumPoint.NumPoint0;
        internal ItiRoundMethod m_enumRound = ItiRoundMethod.Round;
        internal bool m_bUseComma;

        // Layout results of ConfirmRegion and GetLineCount (ItiHankoRect keeps its own).
        internal int m_nRows;
        internal bool m_bIsOverflow;

        internal ItiTextCore()
        {
            _defaultfontname = SystemFonts.DefaultFont.FontFamily.Name;
            _defaultfontsize = ItiRegistry.AutoValue.FontSize;
            _defaultfontstyle = ItiRegistry.Default.FontStyle;
            colorDefault = ItiRegistry.Default.FontColor;
            _defaultfont = ItiFont.CreateItiFont(_defaultfontname, Convert.ToInt32(_defaultfontsize), _defaultfontstyle);
        }

        /// <summary>
        /// One Graphics on a 1x1 bitmap for measuring and for the device context the layout code
        /// selects fonts into; it needs no window.
        /// </summary>
        internal static Graphics MeasureGraphics
        {
            get
            {
                if (s_measureGraphics == null)
                {
                    s_measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
                    s_measureGraphics.PageUnit = GraphicsUnit.Pixel;
                }
                return s_measureGraphics;
            }
        }

        private static StringFormat CreateTypographicFormat()
        {
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            return format;
        }

        private static StringFormat CreateCentredFormat()
        {
            StringFormat format = CreateTypographicFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            return format;
        }

        /// <summary>
        /// A deep copy: the lists are the clone's own. The default font is shared, as
        /// ItiHankoRect.Clone shares it.
        /// </summary>
        internal ItiTextCore Clone()
        {
            ItiTextCore core = (ItiTextCore)MemberwiseClone();
            core.m_listFontSize = new List<float>(m_listFontSize);
            core.m_listFontStyle = new List<FontStyle>(m_listFontStyle);
            core.m_listFontName = new List<string>(m_listFontName);
            core.m_listFontColor = new List<Color>(m_listFontColor);
            core.m_listFontBound = new List<RectangleF>(m_listFontBound);
            core.m_rtlistClips = new List<RectangleF>(m_rtlistClips);
            core.m_rtlistFixClips = new List<RectangleF>(m_rtlistFixClips);
            core.m_hideTextArray = (bool[])m_hideTextArray.Clone();
            return core;
        }

        /// <summary>
        /// Cell size of the fixed grid: the inner box divided by characters per row and by rows,
        /// the two counts swapped in vertical writing; (0, 0) when the grid is off.
        /// </summary>
        internal SizeF GetMassSize(SizeF szFrame, float fScale)
        {
            SizeF data = new SizeF();
            if (_fixCharNum)
            {
                float fInnerHeight = szFrame.Height - (Margin7.Top + Margin7.Height) * fScale;
                float fInnerWidth = szFrame.Width - (Margin7.Left + Margin7.Width) * fScale;
                data.Height = fInnerHeight / (_bvertical ? _numPerRows : _numOfRows);
                data.Width = fInnerWidth / (_bvertical ? _numOfRows : _numPerRows);
            }
            return data;
        }

        /// <summary>
        /// Marks every character visible, then hides those isVisible (when given) rejects. The
        /// rule sees the all-visible array while it runs.
        /// </summary>
        internal void CalcHideTextArray(Func<int, bool> isVisible)
        {
            bool[] hideTextArray = new bool[_text.Length];
            for (int i = 0; i < hideTextArray.Length; i++)
                hideTextArray[i] = true;
            m_hideTextArray = hideTextArray;
            if (isVisible == null)
                return;

            bool[] visible = new bool[_text.Length];
            for (int i = 0; i < visible.Length; i++)
                visible[i] = isVisible(i);
            m_hideTextArray = visible;
        }

        /// <summary>
        /// A character past the end of m_hideTextArray counts as shown.
        /// </summary>
        private bool IsShown(int nIndex)
        {
            return nIndex >= m_hideTextArray.Length || m_hideTextArray[nIndex];
        }

        /// <summary>
        /// Text bounds, clips and measured sizes are dropped, as for a frame with no text.
        /// </summary>
        internal void InitTxtBound()
        {
            m_rtTxtBound = new RectangleF();
            m_listFontBound.Clear();
            m_rtlistClips.Clear();
            m_rtlistFixClips.Clear();
        }

        /// <summary>
        /// Measures every character in its own font into m_listFontBound. It stops at the first
        /// character the attribute lists do not cover, so a short list leaves fewer bounds than
        /// characters, which ConfirmRegion reads as not measured.
        /// </summary>
        internal void MeasureFontSize(float fScale)
        {
            m_listFontBound.Clear();
            Graphics g = MeasureGraphics;
            ItiFont itiFont = null;
            int nCount = Math.Min(_text.Length, Math.Min(m_listFontName.Count, Math.Min(m_listFontSize.Count, m_listFontStyle.Count)));
            for (int i = 0; i < nCount; i++)
            {
                itiFont = SwitchFont(itiFont, i);
                float fAdvance = itiFont.MeasureWidth(g, _text[i]) * fScale;
                float fLineHeight = itiFont.GetLineSpacing(IntPtr.Zero, m_listFontStyle[i]) * fScale;
                m_listFontBound.Add(_bvertical ? new RectangleF(0, 0, fLineHeight, fAdvance) : new RectangleF(0, 0, fAdvance, fLineHeight));
            }
            if (itiFont != null)
                Win32.GDI.DeleteObject(itiFont.hFont);
        }

        /// <summary>
        /// Returns a font for character i: the given one when it already matches, otherwise a new
        /// one, after the old handle is deleted.
        /// </summary>
        private ItiFont SwitchFont(ItiFont itiFont, int i)
        {
            int nHeight = Convert.ToInt32(m_listFontSize[i]);
            if (itiFont != null && itiFont.lfFaceName == m_listFontName[i] && itiFont.lfHeight == nHeight && itiFont.GetStyle() == m_listFontStyle[i])
                return itiFont;
            if (itiFont != null)
                Win32.GDI.DeleteObject(itiFont.hFont);
            return ItiFont.CreateItiFont(m_listFontName[i], nHeight, m_listFontStyle[i]);
        }

        /// <summary>
        /// Gives every character the largest whole font size at which layout() leaves the text
        /// bound inside the box less its margins; layout() measures and confirms the region. The
        /// sizes tried are DefaultFontSizeMin to DefaultFontSizeMax when the limit is on, else 1
        /// to 999; when none fits (or the lists do not cover the text), the smallest is kept.
        /// </summary>
        internal void AutoSizingFont(SizeF szFrame, float fScale, Action layout)
        {
            if (_text.Length < 1 || m_listFontSize.Count < 1)
                return;

            float fInnerWidth = szFrame.Width - (Margin7.Left + Margin7.Width) * fScale;
            float fInnerHeight = szFrame.Height - (Margin7.Top + Margin7.Height) * fScale;
            int nLow = _defaultfontsizeautolimit ? _defaultfontsizeautomin : 1;
            int nHigh = _defaultfontsizeautolimit ? _defaultfontsizeautomax : 999;
            int nBest = nLow;
            while (nLow <= nHigh)
            {
                int nSize = (nLow + nHigh) / 2;
                SetAllFontSizes(nSize);
                layout();
                if (m_listFontBound.Count == _text.Length && m_rtTxtBound.Width <= fInnerWidth && m_rtTxtBound.Height <= fInnerHeight)
                {
                    nBest = nSize;
                    nLow = nSize + 1;
                }
                else
                {
                    nHigh = nSize - 1;
                }
            }
            SetAllFontSizes(nBest);
            layout();
        }

        private void SetAllFontSizes(float fSize)
        {
            for (int i = 0; i < m_listFontSize.Count; i++)
                m_listFontSize[i] = fSize;
        }

        /// <summary>
        /// Rows of the text: a row ends at '\n' and, with the fixed grid and wrapping, after
        /// NumPerRows visible characters. Sets m_bIsOverflow when a row or the row count passes
        /// the grid; never clears it.
        /// </summary>
        internal int GetLineCount()
        {
            int nCount = 0;
            int nHolder = 0;
            int i = 0;
            while (i < _text.Length)
            {
                while (i < _text.Length && (!_fixCharNum || _bnowrap || nHolder < _numPerRows) && _text[i] != '\n')
                {
                    if (IsShown(i))
                        nHolder++;
                    i++;
                }

                nCount++;
                if (i < _text.Length && _text[i] == '\n')
                    i++;
                if (nHolder > _numPerRows)
                    m_bIsOverflow = true;
                nHolder = 0;
            }

            // A final newline opens one more, empty row.
            if (_text.Length > 1 && _text[_text.Length - 1] == '\n' && _text[0] != '\n')
                nCount++;
            if (nCount > _numOfRows)
                m_bIsOverflow = true;
            return nCount;
        }

        /// <summary>
        /// Works out m_rtTxtBound (the size of the laid-out text) and m_nRows, wrapping at the
        /// inner width (inner height in vertical writing) unless auto size or no-wrap is on.
        /// Margins, spacing and the italic overhang are multiplied by fScale; the measured bounds
        /// already are.
        /// </summary>
        internal void ConfirmRegion(SizeF szFrame, float fScale)
        {
            m_rtTxtBound = new RectangleF();
            if (_text.Length < 1)
                return;
            if (_text.Length != m_listFontBound.Count)
            {
                MeasureFontSize(fScale);
                if (_text.Length != m_listFontBound.Count)
                    return;
            }

            float fCharDis = _chardis * fScale;
            float fLineSpace = _linespace * fScale;
            // Length available along a line, and the measure of a character along and across it.
            float fLineLength = _bvertical ? szFrame.Height - (Margin7.Top + Margin7.Height) * fScale : szFrame.Width - (Margin7.Left + Margin7.Width) * fScale;
            Func<int, float> along = n => _bvertical ? m_listFontBound[n].Height : m_listFontBound[n].Width;
            Func<int, float> across = n => _bvertical ? m_listFontBound[n].Width : m_listFontBound[n].Height;

            float fAlong = 0;   // length of the current line
            float fAcross = 0;  // lines so far
            float fMaxAlong = 0;
            m_nRows = 0;
            int nLineStart = 0;
            int nIndex = -1;
            while (nIndex < _text.Length)
            {
                // At the start, or resting on the newline that ended the last line, step past it.
                nIndex += (nIndex >= 0 && _text[nIndex] != '\n') ? 0 : 1;
                fAlong = 0;
                float fLineSize = across(Math.Min(nLineStart, _text.Length - 1));
                // The line's first character is always taken, so every line advances.
                while (nIndex < _text.Length
                    && (_bautofontsize || _bnowrap || nIndex == nLineStart || fAlong + along(nIndex) < fLineLength)
                    && _text[nIndex] != '\n')
                {
                    if (IsShown(nIndex))
                    {
                        if (along(nIndex) > 0)
                            fAlong += along(nIndex) + fCharDis;
                        fLineSize = Math.Max(fLineSize, across(nIndex));
                    }
                    nIndex++;
                }
                nIndex--;
                fAlong = Math.Max(0f, fAlong - fCharDis);
                if (fAcross != 0)
                    fLineSize += fLineSpace;
                // An italic last character leans out by a quarter of its size.
                if (nIndex > 0 && (m_listFontStyle[nIndex - 1] & FontStyle.Italic) == FontStyle.Italic)
                    fAlong += m_listFontSize[nIndex - 1] * fScale / 4;
                fMaxAlong = Math.Max(fMaxAlong, fAlong);

                nIndex = Math.Max(nIndex, nLineStart);
                nIndex = Math.Min(nIndex, _text.Length - 1);
                fAcross += fLineSize;
                nIndex++;
                m_nRows++;

                // Every newline of a run but the last is an empty line; the last is stepped past
                // at the top of the loop. A newline ending the text is an empty line too.
                while (nIndex < _text.Length && _text[nIndex] == '\n')
                {
                    if (nIndex != _text.Length - 1 && _text[nIndex + 1] != '\n')
                        break;
                    fAcross += across(nIndex) + fLineSpace;
                    nIndex++;
                    m_nRows++;
                }
                nLineStart = nIndex;
            }
            m_rtTxtBound.Size = _bvertical ? new SizeF(fAcross, fMaxAlong) : new SizeF(fMaxAlong, fAcross);
        }

        /// <summary>
        /// When an attribute list no longer has one entry per character, every character is given
        /// the default font, size, style and colour; returns whether it did so.
        /// </summary>
        internal bool RepairFontLists()
        {
            if (m_listFontStyle == null || m_listFontSize == null || m_listFontName == null || m_listFontColor == null)
                return false;
            if (m_listFontStyle.Count == _text.Length && m_listFontSize.Count == _text.Length && m_listFontName.Count == _text.Length && m_listFontColor.Count == _text.Length)
                return false;

            if (_defaultfont == null)
                SetEmptyedDefaultFont();
            m_listFontStyle.Clear();
            m_listFontSize.Clear();
            m_listFontName.Clear();
            m_listFontColor.Clear();
            for (int i = 0; i < _text.Length; i++)
            {
                m_listFontStyle.Add(_defaultfontstyle);
                m_listFontSize.Add(_defaultfont.lfHeight);
                m_listFontName.Add(_defaultfont.lfFaceName);
                m_listFontColor.Add(colorDefault);
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the default font from the first character's face, size and style (the
        /// defaults when there is no character), releasing the previous handle first.
        /// </summary>
        internal void SetEmptyedDefaultFont()
        {
            if (_defaultfont != null)
                Win32.GDI.DeleteObject(_defaultfont.hFont);
            string strFontName = m_listFontName.Count > 0 ? m_listFontName[0] : _defaultfontname;
            float fFontSize = m_listFontSize.Count > 0 ? m_listFontSize[0] : _defaultfontsize;
            FontStyle fontStyle = m_listFontStyle.Count > 0 ? m_listFontStyle[0] : _defaultfontstyle;
            _defaultfont = ItiFont.CreateItiFont((_bvertical ? "@" : "") + strFontName, Convert.ToInt32(fFontSize), fontStyle);
        }

        /// <summary>
        /// Gives every character of strText the first character's attributes (the defaults with no
        /// character) and returns the format string of strText; "" for null or "". The lists then
        /// match strText, not _text.
        /// </summary>
        internal string UnifiedTextFormat(string strText)
        {
            // Null or empty input returns an empty format and leaves the lists untouched.
            if(strText == "" || strText == null)
            {
                return "";
            }

            if(_defaultfont == null)
                SetEmptyedDefaultFont();

            // Every character of strText takes the first existing character's attributes, or the
            // defaults when there are none.
            string strFontName = m_listFontName.Count > 0 ? m_listFontName[0] : _defaultfontname;
            Color color = m_listFontColor.Count > 0 ? m_listFontColor[0] : colorDefault;
            FontStyle fontStyle = m_listFontStyle.Count > 0 ? m_listFontStyle[0] : _defaultfontstyle;
            float fFontSize = m_listFontSize.Count > 0 ? m_listFontSize[0] : _defaultfontsize;

            //기본 텍스트의 형식으로 통일시킨다.
            m_listFontName.Clear();
            m_listFontColor.Clear();
            m_listFontStyle.Clear();
            m_listFontSize.Clear();

            // Afterwards the lists match the length of strText, not _text.
            for (int i = 0; i < strText.Length; i++)
            {
                m_listFontName.Add(strFontName);
                m_listFontColor.Add(color);
                m_listFontStyle.Add(fontStyle);
                m_listFontSize.Add(fFontSize);
            }

            // MakingFormatString works from _text, so strText is swapped in for the call and _text
            // restored afterwards.
            string strTemp = _text;
            _text = strText;
            string strFormat = MakingFormatString();
            _text = strTemp;

            return strFormat;
        }

        /// <summary>
        /// Stores a format string and parses it into the text and the attribute lists. Plain text
        /// (no control word) first takes the attributes of the current first character.
        /// </summary>
        internal void SetTextFormat(string value)
        {
            _format = ItiHankoRect.IsFormatedType(value) ? value : UnifiedTextFormat(value);
            ParsingFormatString();
            if (_text == "")
                InitTxtBound();
        }

        // Control words of the format string. A character takes the attributes set before it;
        // \font{name}, \fs{size} and \cf{argb} appear where they change (all three before the first
        // character), a style word where the style changes from the one before (regular at the
        // start). A style word ends at a space, which is not text. "\\" is a backslash of the text.
        private const string FontWord = "\\font{";
        private const string SizeWord = "\\fs{";
        private const string ColorWord = "\\cf{";
        private static readonly string[] ArgumentWords = { FontWord, SizeWord, ColorWord };
        private static readonly string[] StyleWords = { "\\ulnone", "\\ul", "\\strikenone", "\\strike", "\\bnone", "\\b", "\\inone", "\\i" };
        private static readonly FontStyle[] StyleOfWord = { FontStyle.Underline, FontStyle.Underline, FontStyle.Strikeout, FontStyle.Strikeout, FontStyle.Bold, FontStyle.Bold, FontStyle.Italic, FontStyle.Italic };

        /// <summary>
        /// Writes _text and its attribute lists as a format string. Past the end of a list the
        /// default attribute is written.
        /// </summary>
        internal string MakingFormatString()
        {
            StringBuilder sb = new StringBuilder();
            string strName = null;
            float fSize = 0;
            int nArgb = 0;
            FontStyle style = FontStyle.Regular;
            for (int i = 0; i < _text.Length; i++)
            {
                string strCharName = i < m_listFontName.Count ? m_listFontName[i] : _defaultfontname;
                float fCharSize = i < m_listFontSize.Count ? m_listFontSize[i] : _defaultfontsize;
                int nCharArgb = (i < m_listFontColor.Count ? m_listFontColor[i] : colorDefault).ToArgb();
                FontStyle charStyle = i < m_listFontStyle.Count ? m_listFontStyle[i] : _defaultfontstyle;

                if (i == 0 || strCharName != strName)
                    sb.Append(FontWord).Append(strCharName).Append('}');
                if (i == 0 || fCharSize != fSize)
                    sb.Append(SizeWord).Append(fCharSize.ToString("R", CultureInfo.InvariantCulture)).Append('}');
                if (i == 0 || nCharArgb != nArgb)
                    sb.Append(ColorWord).Append(nCharArgb.ToString(CultureInfo.InvariantCulture)).Append('}');
                for (int w = 0; w < StyleWords.Length; w += 2)
                {
                    FontStyle flag = StyleOfWord[w];
                    if ((charStyle & flag) != (style & flag))
                        sb.Append((charStyle & flag) == flag ? StyleWords[w + 1] : StyleWords[w]).Append(' ');
                }

                sb.Append(_text[i] == '\\' ? "\\\\" : _text[i].ToString());
                strName = strCharName;
                fSize = fCharSize;
                nArgb = nCharArgb;
                style = charStyle;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads _format into _text and the attribute lists. Before the first control word a
        /// character takes the default font, size and colour; a backslash that starts no control
        /// word is text.
        /// </summary>
        internal void ParsingFormatString()
        {
            string strFormat = _format ?? "";
            StringBuilder sbText = new StringBuilder();
            m_listFontName.Clear();
            m_listFontSize.Clear();
            m_listFontColor.Clear();
            m_listFontStyle.Clear();

            string strName = _defaultfontname;
            float fSize = _defaultfontsize;
            Color color = colorDefault;
            FontStyle style = FontStyle.Regular;
            int i = 0;
            while (i < strFormat.Length)
            {
                char ch = strFormat[i];
                if (ch == '\\')
                {
                    if (i + 1 < strFormat.Length && strFormat[i + 1] == '\\')
                    {
                        i++;
                    }
                    else
                    {
                        int a = Array.FindIndex(ArgumentWords, word => string.CompareOrdinal(strFormat, i, word, 0, word.Length) == 0);
                        int nClose = a >= 0 ? strFormat.IndexOf('}', i) : -1;
                        if (nClose >= 0)
                        {
                            string strArg = strFormat.Substring(i + ArgumentWords[a].Length, nClose - i - ArgumentWords[a].Length);
                            float fArgSize;
                            int nArgb;
                            if (a == 0)
                                strName = strArg;
                            else if (a == 1 && float.TryParse(strArg, NumberStyles.Float, CultureInfo.InvariantCulture, out fArgSize))
                                fSize = fArgSize;
                            else if (a == 2 && int.TryParse(strArg, NumberStyles.Integer, CultureInfo.InvariantCulture, out nArgb))
                                color = Color.FromArgb(nArgb);
                            i = nClose + 1;
                            continue;
                        }
                        int w = Array.FindIndex(StyleWords, word => string.CompareOrdinal(strFormat, i, word, 0, word.Length) == 0);
                        if (w >= 0)
                        {
                            style = (w % 2 == 0) ? style & ~StyleOfWord[w] : style | StyleOfWord[w];
                            i += StyleWords[w].Length;
                            if (i < strFormat.Length && strFormat[i] == ' ')
                                i++;
                            continue;
                        }
                    }
                }

                sbText.Append(strFormat[i]);
                m_listFontName.Add(strName);
                m_listFontSize.Add(fSize);
                m_listFontColor.Add(color);
                m_listFontStyle.Add(style);
                i++;
            }
            _text = sbText.ToString();
        }

        /// <summary>
        /// Paints each visible character in its clip, in its font and colour. origin is the
        /// frame's top-left corner in the Graphics' space and scale the size of one frame unit
        /// there; szFrame clips the text when Trim is on. Vertical text stands upright, centred
        /// in its clip.
        /// </summary>
        internal void DrawWrite(Graphics g, PointF origin, SizeF scale, SizeF szFrame)
        {
            GraphicsState state = g.Save();
            ItiFont itiFont = null;
            SolidBrush brush = null;
            try
            {
                g.TranslateTransform(origin.X, origin.Y);
                g.ScaleTransform(scale.Width, scale.Height);
                if (_is_trimmed)
                    g.IntersectClip(new RectangleF(PointF.Empty, szFrame));

                int nCount = Math.Min(Math.Min(_text.Length, m_rtlistClips.Count), Math.Min(m_listFontName.Count, Math.Min(m_listFontSize.Count, m_listFontStyle.Count)));
                for (int i = 0; i < nCount; i++)
                {
                    char ch = _text[i];
                    if (ch == '\n' || ch == '\r' || !IsShown(i))
                        continue;
                    itiFont = SwitchFont(itiFont, i);
                    Color color = i < m_listFontColor.Count ? m_listFontColor[i] : colorDefault;
                    if (brush == null || brush.Color != color)
                    {
                        if (brush != null)
                            brush.Dispose();
                        brush = new SolidBrush(color);
                    }
                    if (_bvertical)
                        g.DrawString(ch.ToString(), itiFont.Font, brush, m_rtlistClips[i], s_centredFormat);
                    else
                        g.DrawString(ch.ToString(), itiFont.Font, brush, m_rtlistClips[i].Location, TypographicFormat);
                }
            }
            finally
            {
                if (itiFont != null)
                    Win32.GDI.DeleteObject(itiFont.hFont);
                if (brush != null)
                    brush.Dispose();
                g.Restore(state);
            }
        }
    }
}
