/*
 * Lays out text frames built from TextFormat strings without a page, and inspects the private
 * ItiTextCore through reflection. The tests check one clip rectangle per character, wrapping at
 * the frame's width, right alignment and the round trip of TextFormat. They also check
 * MakeFormatNumber's rounding, grouping, currency sign and handling of text that is not a number.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Selnodor.Objects;
using Xunit;

namespace Selnodor.Tests
{
    public class TextLayoutTests
    {
        /// <summary>
        /// Using the generic sans-serif family gives a font name that resolves on the machine
        /// running the tests.
        /// </summary>
        private static readonly string FontName = FontFamily.GenericSansSerif.Name;

        /// <summary>
        /// A 60-wide frame holding ten characters of size 12 (wider than 60 together).
        /// </summary>
        private static ItiRect MakeFrame(string strText)
        {
            ItiRect rect = new ItiRect(null);
            rect.Region = new RectangleF(0, 0, 60, 100);
            rect.TextFormat = "\\font{" + FontName + "}\\fs{12}" + strText;
            return rect;
        }

        private static ItiTextCore Core(ItiRect rect)
        {
            // The text core lives in ItiRect's private field m_text.
            return (ItiTextCore)typeof(ItiRect).GetField("m_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rect);
        }

        [Fact]
        public void TextFrame_PlacesEachCharacter_AndWrapsAtItsWidth()
        {
            ItiTextCore core = Core(MakeFrame("ABCDEFGHIJ"));

            Assert.Equal(10, core.m_rtlistClips.Count);
            // The extra 1 allows for rounding of the character widths at the right edge.
            Assert.All(core.m_rtlistClips, clip => Assert.True(clip.Width > 0 && clip.Right <= 60 + 1));
            // The second row starts again at the left edge, one line lower.
            int nSecondRow = core.m_rtlistClips.FindIndex(clip => clip.Y > core.m_rtlistClips[0].Y);
            // A value above 1 means the first row holds at least two characters before the wrap.
            Assert.True(nSecondRow > 1);
            Assert.Equal(0f, core.m_rtlistClips[nSecondRow].X);
            // The wrap happened because the first character of the second row would have run past
            // the width of 60 on the row above.
            Assert.True(core.m_rtlistClips[nSecondRow - 1].Right + core.m_rtlistClips[nSecondRow].Width >= 60);
        }

        [Fact]
        public void RightAlignment_EndsEveryRowAtTheRightEdge()
        {
            ItiRect rect = MakeFrame("ABCDEFGHIJ");
            ItiTextCore core = Core(rect);
            core._enumHorzontal = ItiTextAlignment.right;
            // Assigning TextFormat to itself lays the text out again with the right alignment just
            // set on the core.
            rect.TextFormat = rect.TextFormat;

            foreach (var row in core.m_rtlistClips.GroupBy(clip => clip.Y))
                Assert.InRange(row.Max(clip => clip.Right), 59f, 61f);
        }

        [Fact]
        public void TextFormat_ReadsBackWhatWasSet()
        {
            string strFormat = "\\font{" + FontName + "}\\fs{12}\\cf{-65536}A\\b B\\ul \\i C\\fs{20}\\strike \\bnone \\inone D\\ulnone \\strikenone \\\\E";
            ItiRect rect = new ItiRect(null);
            rect.TextFormat = strFormat;

            Assert.Equal("ABCD\\E", rect.Text);
            Assert.Equal(strFormat, rect.TextFormat);
            ItiTextCore core = Core(rect);
            // C, at index 2, is the character drawn while bold, underline and italic are all on.
            Assert.Equal(FontStyle.Bold | FontStyle.Italic | FontStyle.Underline, core.m_listFontStyle[2]);
            Assert.Equal(20f, core.m_listFontSize[3]);
        }

        [Fact]
        public void MakeFormatNumber_RoundsAndMarksTheNumber()
        {
            ItiRect rect = MakeFrame("0");
            ItiTextCore core = Core(rect);
            // These settings ask for two decimals, thousands commas and a dollar sign.
            core.m_enumNumPoint = ItiNumPoint.NumPoint2;
            core.m_bUseComma = true;
            core.m_enumCurrencyIdx = ItiCurrencySign.Dollar;
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The invariant culture fixes the separators to '.' and ',' for the expected strings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // Here -1234.565 is rounded to two places and grouped, with the minus sign written
                // before the "$". MakeFormatNumber also updates Text.
                rect.m_strNumerical = "-1234.565";
                Assert.Equal("-$1,234.57", rect.MakeFormatNumber());
                Assert.Equal("-$1,234.57", rect.Text);
                // The text is not a number, so it comes back without the trailing "@@@".
                rect.m_strNumerical = "A&B@@@";
                Assert.Equal("A&B", rect.MakeFormatNumber());
                rect.m_strNumerical = "#VALUE!";
                Assert.Equal("", rect.MakeFormatNumber());
            }
            finally
            {
                // The culture is restored even when an assert fails, so that later tests format
                // numbers as before.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
