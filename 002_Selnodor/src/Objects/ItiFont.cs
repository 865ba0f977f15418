using System;
using System.Collections.Generic;
using System.Drawing;

namespace Selnodor.Objects
{
    /// <summary>
    /// A text font: the LOGFONT it was asked for, a handle from Win32.GDI, and the System.Drawing
    /// font that measures and draws it. Sizes are in the text frame's own units, so one em is
    /// lfHeight units whatever the device.
    /// </summary>
    internal class ItiFont
    {
        public IntPtr hFont;

        /// <summary>
        /// System.Drawing fonts by face, height and style; the handles come and go with each
        /// layout, the fonts behind them are kept.
        /// </summary>
        private static readonly Dictionary<string, Font> s_dicFonts = new Dictionary<string, Font>();

        private LOGFONT m_logFont;
        private Font m_font;

        /// <summary>
        /// Face name without the "@" that asks for the vertical-writing form, so it compares equal
        /// to the names in a frame's font list.
        /// </summary>
        public string lfFaceName
        {
            get { return m_logFont.lfFaceName; }
        }

        public int lfHeight
        {
            get { return m_logFont.lfHeight; }
        }

        /// <summary>
        /// The font in world units, em = lfHeight; a height below 1 falls back to 1, as GDI picks a
        /// default height for 0.
        /// </summary>
        internal Font Font
        {
            get
            {
                if (m_font == null)
                {
                    string strKey = m_logFont.lfFaceName + "\0" + m_logFont.lfHeight + "\0" + (int)GetStyle();
                    if (!s_dicFonts.TryGetValue(strKey, out m_font))
                    {
                        m_font = new Font(m_logFont.lfFaceName, Math.Max(1, m_logFont.lfHeight), GetStyle(), GraphicsUnit.World);
                        s_dicFonts.Add(strKey, m_font);
                    }
                }
                return m_font;
            }
        }

        public static ItiFont CreateItiFont(string strFaceName, int nHeight, FontStyle style)
        {
            ItiFont itiFont = new ItiFont();
            itiFont.m_logFont.lfFaceName = strFaceName.TrimStart('@');
            itiFont.m_logFont.lfHeight = nHeight;
            itiFont.m_logFont.lfWeight = (style & FontStyle.Bold) == FontStyle.Bold ? 700 : 400;
            itiFont.m_logFont.lfItalic = (byte)((style & FontStyle.Italic) == FontStyle.Italic ? 1 : 0);
            itiFont.m_logFont.lfUnderline = (byte)((style & FontStyle.Underline) == FontStyle.Underline ? 1 : 0);
            itiFont.m_logFont.lfStrikeOut = (byte)((style & FontStyle.Strikeout) == FontStyle.Strikeout ? 1 : 0);
            itiFont.hFont = Win32.GDI.CreateObject();
            return itiFont;
        }

        public FontStyle GetStyle()
        {
            FontStyle style = FontStyle.Regular;
            if (m_logFont.lfWeight >= 700) style |= FontStyle.Bold;
            if (m_logFont.lfItalic != 0) style |= FontStyle.Italic;
            if (m_logFont.lfUnderline != 0) style |= FontStyle.Underline;
            if (m_logFont.lfStrikeOut != 0) style |= FontStyle.Strikeout;
            return style;
        }

        /// <summary>
        /// Distance between baselines of two lines. The metrics below are in the same units as
        /// lfHeight; the device context is not needed to scale them.
        /// </summary>
        public float GetLineSpacing(IntPtr hdc, FontStyle style)
        {
            return ToUnits(Font.FontFamily.GetLineSpacing(MetricStyle(style)), style);
        }

        public float GetCellAscent()
        {
            return ToUnits(Font.FontFamily.GetCellAscent(MetricStyle(GetStyle())), GetStyle());
        }

        public float GetCellDescent()
        {
            return ToUnits(Font.FontFamily.GetCellDescent(MetricStyle(GetStyle())), GetStyle());
        }

        /// <summary>
        /// Advance width of one character; a line break takes no width.
        /// </summary>
        internal float MeasureWidth(Graphics g, char ch)
        {
            if (ch == '\n' || ch == '\r')
                return 0f;
            return g.MeasureString(ch.ToString(), Font, PointF.Empty, ItiTextCore.TypographicFormat).Width;
        }

        private FontStyle MetricStyle(FontStyle style)
        {
            return Font.FontFamily.IsStyleAvailable(style) ? style : FontStyle.Regular;
        }

        private float ToUnits(int nDesignUnits, FontStyle style)
        {
            return Font.Size * nDesignUnits / Font.FontFamily.GetEmHeight(MetricStyle(style));
        }
    }
}
