/*
 * The stamp text frame keeps no text fields of its own: ref-returning properties alias the fields
 * of one ItiTextCore, so code in this class reads and writes that core's state in place.
 * Measuring, auto-sizing, format parsing, hiding and painting are all handed to the core, with the
 * frame's own size. DrawWrite works out the device origin and scale from the frame's center and
 * size before the core paints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Selnodor.Objects
{
    /// <summary>
    /// The stamp text frame's text state, kept in an ItiTextCore shared with ItiRect and
    /// ItiEditBox, and the members that measure, format and paint it.
    /// </summary>
    partial class ItiHankoRect : ItiHankoDrawObject
    {
        /// <summary>
        /// Every alias below returns a reference into this instance, so replacing m_text would
        /// switch all of them to the new core at once.
        /// </summary>
        private ItiTextCore m_text = new ItiTextCore();

        public ItiHankoRect(Selnodor.ItiHankoDocument itiDoc)
            : base(itiDoc)
        {
        }

        /// <summary>
        /// Assigning through a ref property writes straight into the core's field; no copy is held
        /// here.
        /// </summary>
        private ref string _text => ref m_text._text;
        private ref RectangleF Margin7 => ref m_text.Margin7;
        private ref List<float> m_listFontSize => ref m_text.m_listFontSize;
        private ref List<FontStyle> m_listFontStyle => ref m_text.m_listFontStyle;
        private ref List<string> m_listFontName => ref m_text.m_listFontName;
        private ref List<Color> m_listFontColor => ref m_text.m_listFontColor;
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
        private ref ItiFont _defaultfont => ref m_text._defaultfont;
        private ref float _defaultfontsize => ref m_text._defaultfontsize;
        private ref FontStyle _defaultfontstyle => ref m_text._defaultfontstyle;
        private ref string _defaultfontname => ref m_text._defaultfontname;
        private ref bool _defaultfontsizeautolimit => ref m_text._defaultfontsizeautolimit;
        private ref int _defaultfontsizeautomin => ref m_text._defaultfontsizeautomin;
        private ref int _defaultfontsizeautomax => ref m_text._defaultfontsizeautomax;
        private ref string _format => ref m_text._format;
        private ref string _hideText => ref m_text._hideText;
        private ref string _usertext => ref m_text._usertext;
        private ref string m_strNumerical => ref m_text.m_strNumerical;
        private ref Color colorDefault => ref m_text.colorDefault;
        private ref Color EdgeColor => ref m_text.EdgeColor;
        private ref int _numOfRows => ref m_text._numOfRows;
        private ref int _numPerRows => ref m_text._numPerRows;
        private ref bool _is_trimmed => ref m_text._is_trimmed;
        private ref bool _fixCharNum => ref m_text._fixCharNum;
        private ref ItiCurrencySign m_enumCurrencyIdx => ref m_text.m_enumCurrencyIdx;
        private ref ItiNumPoint m_enumNumPoint => ref m_text.m_enumNumPoint;
        private ref ItiRoundMethod m_enumRound => ref m_text.m_enumRound;
        private ref bool m_bUseComma => ref m_text.m_bUseComma;

        public ItiRectTextMode TextMode
        {
            get { return m_text.m_textMode; }
        }

        public ItiTextAlignment AlignTextHorizon
        {
            get { return _enumHorzontal; }
        }

        public ItiTextAlignment AlignTextVertical
        {
            get { return _enumVertical; }
        }

        public float LineSpace
        {
            get { return _linespace; }
        }

        public float CharDistance
        {
            get { return _chardis; }
        }

        private void MeasureFontSize()
        {
            m_text.MeasureFontSize(1f);
        }

        private void AutoSizingFont()
        {
            // The callback measures font sizes before ConfirmRegion, so the region is worked out
            // from the sizes just measured.
            m_text.AutoSizingFont(_szfsize, 1f, () => { MeasureFontSize(); ConfirmRegion(); });
        }

        private string MakingFormatString()
        {
            return m_text.MakingFormatString();
        }

        private void ParsingFormatString()
        {
            m_text.ParsingFormatString();
        }

        private void InitTxtBound()
        {
            m_text.InitTxtBound();
        }

        /// <summary>
        /// In the fixed grid, characters outside the rows and columns the grid shows are hidden.
        /// </summary>
        private void CalcHideTextArray()
        {
            // The cast gives the conditional a delegate type; without it, a method group and null
            // have no common type. Null means no index is hidden by the grid.
            m_text.CalcHideTextArray(IsFixCharNum ? (Func<int, bool>)IsVisibleIndex : null);
        }

        /// <summary>
        /// Draw calls this with the transform it drew the frame in, where one frame unit is
        /// DPI / 72 (1 in system-pixel mode) and the frame's corner is there scaled the same way.
        /// </summary>
        private void DrawWrite(object sender, Graphics graphics, bool bprint, bool bPDF)
        {
            // At 96 DPI the scale is 96 / 72 = 1.333 on each axis; in system-pixel mode it stays
            // 1.
            SizeF scale = Selnodor.ItiHankoDocument.DisplaySystemPixelUnit ? new SizeF(1.0f, 1.0f)
                : new SizeF(Selnodor.ItiApp.ScreenResolution.X / 72.0f, Selnodor.ItiApp.ScreenResolution.Y / 72.0f);
            // Center minus half the size gives the top-left corner, then it is scaled. For
            // example, center (50, 30) and size (40, 20) give (30, 20), which at a scale of 1.333
            // becomes (40, 26.67).
            PointF origin = new PointF((_ptfcenter.X - _szfsize.Width / 2) * scale.Width, (_ptfcenter.Y - _szfsize.Height / 2) * scale.Height);
            // The size goes in unscaled, in frame units, while the origin is already scaled; the
            // scale passed alongside converts the rest.
            m_text.DrawWrite(graphics, origin, scale, _szfsize);
        }
    }
}
