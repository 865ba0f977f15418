/*
 * Lays out and edits the text of a rectangular stamp object whose characters carry parallel
 * per-character lists of font style, size, name, colour and measured bounds. Most edits (appending
 * pasted text, stepping or scaling font sizes, toggling an italic bit) change the text or those
 * lists and then rebuild the layout in a fixed order: a temporary per-character GDI font list,
 * MeasureFontSize, ConfirmRegion, ArrangeText, and finally deletion of the temporary handles. With
 * auto font sizing on, AutoSizingFont followed by ArrangeText takes the place of the measure and
 * confirm steps. ConfirmRegion wraps characters into lines, or into columns in vertical mode, and
 * stores the overall text size and the row and column counts. Exceptions are logged, and several
 * paths then call RepairFontListsAndRelayout to bring the lists back in line with the text and lay
 * it out again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Resources;

namespace Selnodor.Objects
{
    partial class ItiHankoRect : ItiHankoDrawObject
    {
        /// <summary>
        /// Computes the size of m_rtTxtBound and the counts m_nRows and m_nColumns from the
        /// per-character bounds in m_listFontBound. Characters fill lines left to right, or columns
        /// top to bottom when _bvertical is set, and wrap when the next glyph would not fit inside
        /// _szfsize less Margin7. Rows include blank lines made by consecutive newlines, while
        /// columns record the largest number of measured glyphs on any single line.
        /// </summary>
        private void ConfirmRegion()
        {
            // m_hideTextArray is refreshed first; in the loops below only characters whose flag is
            // true add width, height or a column count.
            CalcHideTextArray();
            // The bound is reset before any early return, so empty text, or bounds that still
            // disagree with the text, leave an empty rectangle.
            m_rtTxtBound = new RectangleF();
            if (_text.Length < 1)
                return;

            // The layout indexes m_listFontBound by character position, so its count must equal
            // the text length; one remeasure is tried before giving up.
            if (_text.Length != m_listFontBound.Count)
            {
                MeasureFontSize();
                if (_text.Length != m_listFontBound.Count)
                    return;
            }

            try
            {
                PointF ptPos = new PointF();
                SizeF szBound = new SizeF();
                m_nColumns = 0;
                m_nRows = 0;
                int nLineStart = 0;
                // nIndex starts at -1 so that the first line start moves it to 0; after each line
                // it points at the next unread character.
                int nIndex = -1;
                int nCount = 0;

                // Horizontal mode: ptPos.X runs along a line and ptPos.Y accumulates line heights.
                if (!_bvertical)
                {
                    float fLineHeight = 0;
                    while (nIndex < _text.Length)
                    {
                        // A new line starts when the flag array is empty, on the first pass, or
                        // when the current character's flag is true; any other character is
                        // stepped over by the else branch.
                        if (m_hideTextArray.Length == 0 || nIndex < 0 || (m_hideTextArray.Length > nIndex && m_hideTextArray[nIndex]))
                        {
                            // Adds one on the first pass or when sitting on a newline, so the
                            // newline that ended the previous line is skipped; otherwise nIndex
                            // already sits on the line's first character.
                            nIndex += (nIndex >= 0 && _text.Substring(nIndex, 1) != "\n") ? 0 : 1;
                            ptPos.X = 0;
                            // The line height is seeded from the character at nLineStart and
                            // raised to the tallest counted glyph below.
                            fLineHeight = m_listFontBound[nLineStart].Height;
                            nCount = 0;
                            // Takes characters until the end of the text or a newline. Wrapping
                            // applies only when neither _bautofontsize nor _bnowrap is set, and
                            // the character at nLineStart is always taken so an oversized glyph
                            // still makes progress. Example: 30-wide glyphs, _chardis 5 and 100
                            // available give 0+30<100 (X becomes 35), then 35+30<100 (X becomes
                            // 70), then 70+30<100 fails, so the line holds two glyphs.
                            while (nIndex < _text.Length
                                && (_bautofontsize || _bnowrap || nIndex == nLineStart || ptPos.X + m_listFontBound[nIndex].Width < _szfsize.Width - Margin7.Left - Margin7.Width)
                                && _text.Substring(nIndex, 1) != "\n")
                            {
                                if (m_hideTextArray[nIndex])
                                {
                                    // Zero-width entries neither advance X nor count as a column,
                                    // but they can still raise the line height.
                                    if (m_listFontBound[nIndex].Width > 0)
                                    {
                                        ptPos.X += m_listFontBound[nIndex].Width + _chardis;
                                        nCount++;
                                    }
                                    if (fLineHeight < m_listFontBound[nIndex].Height)
                                    {
                                        fLineHeight = m_listFontBound[nIndex].Height;
                                    }
                                }
                                nIndex++;
                            }
                            // The loop stops one past the last character it took, so the index
                            // steps back onto that character.
                            nIndex--;
                            // Each counted glyph added a _chardis gap after itself, so the
                            // trailing gap is removed; in the example above, 70 - 5 = 65. The
                            // clamp keeps a line with no counted glyphs at 0 rather than
                            // -_chardis.
                            ptPos.X -= _chardis;
                            ptPos.X = Math.Max(0f, ptPos.X);
                            // _linespace is added only between lines, so the first line, where Y
                            // is still 0, gets none.
                            if (ptPos.Y != 0)
                                fLineHeight += _linespace;

                            // An italic character just before nIndex widens the line by a quarter
                            // of its font size (4 for size 16) to leave room for the slant; the
                            // text width is the widest line seen.
                            szBound.Width = Math.Max(szBound.Width, ptPos.X + (nIndex > 0 && (m_listFontStyle[nIndex - 1] & FontStyle.Italic) == FontStyle.Italic ? m_listFontSize[nIndex - 1] / 4 : 0f));
                            // Clamping keeps the index inside the current line and the text, so
                            // the increment below lands on the next unread character.
                            nIndex = Math.Max(nIndex, nLineStart);
                            nIndex = Math.Min(nIndex, _text.Length - 1);
                            m_nColumns = Math.Max(m_nColumns, nCount);
                            ptPos.Y += fLineHeight;
                            nIndex++;
                            m_nRows++;

                            // A single newline followed by more text only ends the line and is
                            // skipped at the next line start. Each newline followed by another
                            // newline, or ending the text, adds a blank row as tall as its own
                            // bound plus _linespace.
                            while (nIndex < _text.Length && _text.Substring(nIndex, 1) == "\n")
                            {
                                if (nIndex != _text.Length - 1 && _text.Substring(nIndex + 1, 1) != "\n")
                                    break;
                                ptPos.Y += m_listFontBound[nIndex].Height + _linespace;
                                szBound.Height = ptPos.Y + m_listFontBound[nIndex].Height + _linespace;
                                nIndex++;
                                m_nRows++;
                            }
                            // The running Y is the height of all rows so far, so after the last
                            // line it is the total text height.
                            szBound.Height = ptPos.Y;
                            nLineStart = nIndex;
                        }
                        else
                        {
                            // Characters whose flag is false are stepped over without starting a
                            // line.
                            nIndex++;
                        }
                    }
                }
                else
                {
                    // Vertical mode swaps the axes: glyphs stack down ptPos.Y within a column,
                    // columns advance along ptPos.X by their widest glyph, and the wrap limit is
                    // _szfsize.Height less Margin7.Top and Margin7.Height.
                    float fLineWidth = 0;
                    ptPos.X = 0;
                    nCount = 0;
                    while (nIndex < _text.Length)
                    {
                        // Same line-start rule as in horizontal mode, applied to columns.
                        if (m_hideTextArray.Length == 0 || nIndex < 0 || (m_hideTextArray.Length > nIndex && m_hideTextArray[nIndex]))
                        {
                            nIndex += (nIndex >= 0 && _text.Substring(nIndex, 1) != "\n") ? 0 : 1;
                            ptPos.Y = 0;
                            fLineWidth = m_listFontBound[nLineStart].Width;
                            nCount = 0;
                            // Same acceptance rules as the horizontal loop, but measured on glyph
                            // heights against the available height.
                            while (nIndex < _text.Length
                                && (_bautofontsize || _bnowrap || nIndex == nLineStart || ptPos.Y + m_listFontBound[nIndex].Height < _szfsize.Height - Margin7.Top - Margin7.Height)
                                && _text.Substring(nIndex, 1) != "\n")
                            {
                                if (m_hideTextArray[nIndex])
                                {
                                    if (m_listFontBound[nIndex].Height > 0)
                                    {
                                        ptPos.Y += m_listFontBound[nIndex].Height + _chardis;
                                        nCount++;
                                    }
                                    if (fLineWidth < m_listFontBound[nIndex].Width)
                                    {
                                        fLineWidth = m_listFontBound[nIndex].Width;
                                    }
                                }
                                nIndex++;
                            }
                            nIndex--;
                            // The trailing gap is removed; unlike horizontal mode, the result is
                            // not clamped at zero.
                            ptPos.Y -= _chardis;
                            if (ptPos.X != 0)
                                fLineWidth += _linespace;

                            // In vertical mode the italic overhang of size / 4 lengthens the
                            // column rather than widening it.
                            ptPos.Y += (nIndex > 0 && (m_listFontStyle[nIndex - 1] & FontStyle.Italic) == FontStyle.Italic ? m_listFontSize[nIndex - 1] / 4 : 0f);
                            szBound.Height = Math.Max(szBound.Height, ptPos.Y);
                            // Here the lower clamp is 0 rather than nLineStart.
                            nIndex = Math.Max(nIndex, 0);
                            nIndex = Math.Min(nIndex, _text.Length - 1);
                            m_nColumns = Math.Max(m_nColumns, nCount);
                            ptPos.X += fLineWidth;
                            nIndex++;
                            m_nRows++;

                            // Consecutive newlines add empty columns, each as wide as the
                            // newline's bound plus _linespace.
                            while (nIndex < _text.Length && _text.Substring(nIndex, 1) == "\n")
                            {
                                if (nIndex != _text.Length - 1 && _text.Substring(nIndex + 1, 1) != "\n")
                                    break;
                                ptPos.X += m_listFontBound[nIndex].Width + _linespace;
                                szBound.Width = ptPos.X + m_listFontBound[nIndex].Width + _linespace;
                                nIndex++;
                                m_nRows++;
                            }
                            // The running X after the last column is the total text width.
                            szBound.Width = ptPos.X;
                            nLineStart = nIndex;
                        }
                        else
                        {
                            nIndex++;
                        }
                    }
                }
                // Only the size is written; the location stays at the default set when the bound
                // was reset.
                m_rtTxtBound.Size = szBound;
            }
            catch (Exception ex)
            {
                // Any exception, such as an index past the end of a per-character list shorter
                // than the text, is logged, and the lists are repaired and laid out again.
                ItiApp.WriteBJYLogFile(ex.ToString());
                RepairFontListsAndRelayout();
            }
        }

        /// <summary>
        /// Asks m_text to repair the per-character font lists; only when it reports a repair is the
        /// layout rebuilt with a temporary font list.
        /// </summary>
        private void RepairFontListsAndRelayout()
        {
            if (!m_text.RepairFontLists())
                return;

            // m_listTempFont exists only across this relayout and is null again once its handles
            // are freed.
            m_listTempFont = null;
            if (m_listFontSize.Count > 0)
            {
                m_listTempFont = new List<ItiFont>();
                for (int i = 0; i < _text.Length; i++)
                {
                    // When a character's size equals the previous one's, the previous ItiFont
                    // object is reused; the test compares size alone.
                    if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                    {
                        m_listTempFont.Add(m_listTempFont[i - 1]);
                    }
                    else
                    {
                        // In vertical mode the "@" prefix asks GDI for the vertical form of the
                        // face. The size is converted to an int, so 10.6 becomes 11.
                        m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                    }
                }
            }

            // The order matters: glyph bounds are measured before ConfirmRegion sizes the region
            // from them, and ArrangeText runs last.
            MeasureFontSize();
            ConfirmRegion();
            ArrangeText();
            if (m_listTempFont != null)
            {
                // Reused entries are the same object, so after its first DeleteObject the handle
                // is zeroed and later references skip it; each GDI handle is freed once.
                foreach (ItiFont font in m_listTempFont)
                {
                    if (font.hFont != System.IntPtr.Zero)
                    {
                        Win32.GDI.DeleteObject(font.hFont);
                        font.hFont = System.IntPtr.Zero;
                    }
                }
                m_listTempFont.Clear();
            }
            m_listTempFont = null;
        }

        /// <summary>
        /// Appends pasted text to the formatted text, reparses it, and rebuilds the layout.
        /// </summary>
        internal void AddText(string strClipText)
        {
            try
            {
                // When the object is empty, one leading "\n" or "\r\n" is dropped so pasted text
                // does not open with a blank line. An empty strClipText makes Substring throw,
                // which ends in the catch below.
                if (_text == "" && strClipText.Substring(0, 1) == "\n")
                {
                    strClipText = strClipText.Substring(1, strClipText.Length - 1);
                }
                else if (_text == "" && strClipText.Length > 1 && strClipText.Substring(0, 2) == "\r\n")
                {
                    strClipText = strClipText.Substring(2, strClipText.Length - 2);
                }
                // The text is appended to TextFormat, not _text; ParsingFormatString then rebuilds
                // the plain text and the per-character lists from it.
                TextFormat += strClipText;
                ParsingFormatString();

                // With auto sizing, AutoSizingFont replaces MeasureFontSize and ConfirmRegion, and
                // the method returns after arranging.
                if (_bautofontsize)
                {
                    AutoSizingFont();
                    m_listTempFont = null;
                    if (m_listFontSize.Count > 0)
                    {
                        // The temporary fonts are built from the sizes AutoSizingFont has just
                        // chosen.
                        m_listTempFont = new List<ItiFont>();
                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                            {
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                            }
                        }
                    }
                    // Arranging runs while the temporary fonts still hold live handles; the
                    // handles are freed afterwards.
                    ArrangeText();
                    if (m_listTempFont != null)
                    {
                        foreach (ItiFont font in m_listTempFont)
                        {
                            if (font.hFont != System.IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = System.IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                    return;
                }
                // Fixed-size path: the temporary fonts come from the parsed per-character sizes.
                m_listTempFont = null;
                if (m_listFontSize.Count > 0)
                {
                    m_listTempFont = new List<ItiFont>();
                    for (int i = 0; i < _text.Length; i++)
                    {
                        if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                        {
                            m_listTempFont.Add(m_listTempFont[i - 1]);
                        }
                        else
                        {
                            m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                }

                // The auto branch has already returned, so here measure, confirm and arrange
                // always run in that order.
                if (!_bautofontsize)
                {
                    MeasureFontSize();
                    ConfirmRegion();
                    ArrangeText();
                }
                if (m_listTempFont != null)
                {
                    foreach (ItiFont font in m_listTempFont)
                    {
                        if (font.hFont != System.IntPtr.Zero)
                        {
                            Win32.GDI.DeleteObject(font.hFont);
                            font.hFont = System.IntPtr.Zero;
                        }
                    }
                    m_listTempFont.Clear();
                }
                m_listTempFont = null;
            }
            catch (Exception ex)
            {
                // Failures are logged, then the font lists are repaired and the layout rebuilt.
                ItiApp.WriteBJYLogFile(ex.ToString());
                RepairFontListsAndRelayout();
            }
        }

        #region fonts
        //if fIncrease is zero is no change.
        internal void IncreaseFontSize(float fIncrease)
        {
            // Auto-sized objects keep their computed sizes, so manual changes are ignored.
            // Otherwise every character grows by fIncrease; a negative value shrinks it with no
            // lower bound, and zero leaves sizes unchanged.
            if (_bautofontsize)
                return;

            try
            {
                // A size list shorter than the text throws partway through; the error is logged,
                // the sizes already changed stay, and the layout is still rebuilt below.
                for (int i = 0; i < _text.Length; i++)
                {
                    m_listFontSize[i] += fIncrease;
                }
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
            }

            if (_bautofontsize)
            {
                AutoSizingFont();
                m_listTempFont = null;
                if (m_listFontSize.Count > 0)
                {
                    m_listTempFont = new List<ItiFont>();
                    for (int i = 0; i < _text.Length; i++)
                    {
                        if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                        {
                            m_listTempFont.Add(m_listTempFont[i - 1]);
                        }
                        else
                        {
                            m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                }
                ArrangeText();
                if (m_listTempFont != null)
                {
                    foreach (ItiFont font in m_listTempFont)
                    {
                        if (font.hFont != System.IntPtr.Zero)
                        {
                            Win32.GDI.DeleteObject(font.hFont);
                            font.hFont = System.IntPtr.Zero;
                        }
                    }
                    m_listTempFont.Clear();
                }
                m_listTempFont = null;
                return;
            }
            // The temporary font list is built from the new sizes, with equal neighbours sharing
            // one object.
            m_listTempFont = null;
            if (m_listFontSize.Count > 0)
            {
                m_listTempFont = new List<ItiFont>();
                for (int i = 0; i < _text.Length; i++)
                {
                    if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                    {
                        m_listTempFont.Add(m_listTempFont[i - 1]);
                    }
                    else
                    {
                        m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                    }
                }
            }

            if (!_bautofontsize)
            {
                // Remeasure with the new sizes, recompute the region, then arrange, in that order.
                MeasureFontSize();
                ConfirmRegion();
                ArrangeText();
            }
            if (m_listTempFont != null)
            {
                // Each shared GDI handle is deleted once, then zeroed so later references skip it.
                foreach (ItiFont font in m_listTempFont)
                {
                    if (font.hFont != System.IntPtr.Zero)
                    {
                        Win32.GDI.DeleteObject(font.hFont);
                        font.hFont = System.IntPtr.Zero;
                    }
                }
                m_listTempFont.Clear();
            }
            m_listTempFont = null;
        }

        internal void DecreaseFontSize(float fDecrease)
        {
            // Sizes are left alone when auto sizing is on.
            if (_bautofontsize)
                return;

            try
            {
                // Each size drops by fDecrease but never below 1: 3 minus 5 gives -2, which is
                // raised to 1.
                for (int i = 0; i < _text.Length; i++)
                {
                    m_listFontSize[i] -= fDecrease;
                    m_listFontSize[i] = Math.Max(1, m_listFontSize[i]);
                }
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
            }

            if (_bautofontsize)
            {
                AutoSizingFont();
                m_listTempFont = null;
                if (m_listFontSize.Count > 0)
                {
                    m_listTempFont = new List<ItiFont>();
                    for (int i = 0; i < _text.Length; i++)
                    {
                        if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                        {
                            m_listTempFont.Add(m_listTempFont[i - 1]);
                        }
                        else
                        {
                            m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                }
                ArrangeText();
                if (m_listTempFont != null)
                {
                    foreach (ItiFont font in m_listTempFont)
                    {
                        if (font.hFont != System.IntPtr.Zero)
                        {
                            Win32.GDI.DeleteObject(font.hFont);
                            font.hFont = System.IntPtr.Zero;
                        }
                    }
                    m_listTempFont.Clear();
                }
                m_listTempFont = null;
                return;
            }
            // The temporary fonts are rebuilt from the reduced sizes before remeasuring.
            m_listTempFont = null;
            if (m_listFontSize.Count > 0)
            {
                m_listTempFont = new List<ItiFont>();
                for (int i = 0; i < _text.Length; i++)
                {
                    if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                    {
                        m_listTempFont.Add(m_listTempFont[i - 1]);
                    }
                    else
                    {
                        m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                    }
                }
            }

            if (!_bautofontsize)
            {
                // Relayout in the required order: measure, confirm region, arrange.
                MeasureFontSize();
                ConfirmRegion();
                ArrangeText();
            }
            if (m_listTempFont != null)
            {
                // Frees each handle once; entries sharing an object see the zeroed handle and skip
                // it.
                foreach (ItiFont font in m_listTempFont)
                {
                    if (font.hFont != System.IntPtr.Zero)
                    {
                        Win32.GDI.DeleteObject(font.hFont);
                        font.hFont = System.IntPtr.Zero;
                    }
                }
                m_listTempFont.Clear();
            }
            m_listTempFont = null;
        }

        internal void DecreaseFontSize()
        {
            // Steps each character's size down to the next entry of ItiObjectView.m_nlistFontSize,
            // whose last entry is treated as the largest.
            if (_bautofontsize)
                return;

            // There is no try block here, so a size list shorter than the text throws to the
            // caller.
            for (int i = 0; i < _text.Length; i++)
            {
                // At or below the last entry, the table is scanned backwards and the first entry
                // strictly smaller wins. With a table like {8, 10, 12}, 11 becomes 10 and 10
                // becomes 8, while 8 or less finds nothing smaller and stays. Above the last entry
                // the size drops by 10 without snapping, so 30 becomes 20.
                if (m_listFontSize[i] <= Selnodor.ItiObjectView.m_nlistFontSize[Selnodor.ItiObjectView.m_nlistFontSize.Length - 1])
                {
                    for (int j = Selnodor.ItiObjectView.m_nlistFontSize.Length - 1; j >= 0; j--)
                    {
                        if (m_listFontSize[i] > Selnodor.ItiObjectView.m_nlistFontSize[j])
                        {
                            m_listFontSize[i] = (float)Selnodor.ItiObjectView.m_nlistFontSize[j];
                            break;
                        }
                    }
                }
                else
                {
                    m_listFontSize[i] -= 10;
                }
            }
            if (_bautofontsize)
            {
                AutoSizingFont();
                m_listTempFont = null;
                if (m_listFontSize.Count > 0)
                {
                    m_listTempFont = new List<ItiFont>();
                    for (int i = 0; i < _text.Length; i++)
                    {
                        if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                        {
                            m_listTempFont.Add(m_listTempFont[i - 1]);
                        }
                        else
                        {
                            m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                }
                ArrangeText();
                if (m_listTempFont != null)
                {
                    foreach (ItiFont font in m_listTempFont)
                    {
                        if (font.hFont != System.IntPtr.Zero)
                        {
                            Win32.GDI.DeleteObject(font.hFont);
                            font.hFont = System.IntPtr.Zero;
                        }
                    }
                    m_listTempFont.Clear();
                }
                m_listTempFont = null;
                return;
            }
            // The temporary fonts are rebuilt from the stepped sizes.
            m_listTempFont = null;
            if (m_listFontSize.Count > 0)
            {
                m_listTempFont = new List<ItiFont>();
                for (int i = 0; i < _text.Length; i++)
                {
                    if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                    {
                        m_listTempFont.Add(m_listTempFont[i - 1]);
                    }
                    else
                    {
                        m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                    }
                }
            }

            if (!_bautofontsize)
            {
                // Measure, confirm region and arrange with the new sizes.
                MeasureFontSize();
                ConfirmRegion();
                ArrangeText();
            }
            if (m_listTempFont != null)
            {
                // Frees the temporary GDI handles, each once.
                foreach (ItiFont font in m_listTempFont)
                {
                    if (font.hFont != System.IntPtr.Zero)
                    {
                        Win32.GDI.DeleteObject(font.hFont);
                        font.hFont = System.IntPtr.Zero;
                    }
                }
                m_listTempFont.Clear();
            }
            m_listTempFont = null;
        }

        internal void IncreaseFontSize()
        {
            // Steps each character's size up to the next table entry, unless auto sizing is on.
            if (_bautofontsize)
                return;

            for (int i = 0; i < _text.Length; i++)
            {
                // Below the last entry, the first entry strictly larger in table order wins; with
                // {8, 10, 12}, 9 becomes 10 and 10 becomes 12. At or above the last entry the size
                // grows by 10, so 12 becomes 22.
                if (m_listFontSize[i] < Selnodor.ItiObjectView.m_nlistFontSize[Selnodor.ItiObjectView.m_nlistFontSize.Length - 1])
                {
                    for (int j = 0; j < Selnodor.ItiObjectView.m_nlistFontSize.Length; j++)
                    {
                        if (m_listFontSize[i] < Selnodor.ItiObjectView.m_nlistFontSize[j])
                        {
                            m_listFontSize[i] = (float)Selnodor.ItiObjectView.m_nlistFontSize[j];
                            break;
                        }
                    }
                }
                else
                {
                    m_listFontSize[i] += 10;
                }
            }
            if (_bautofontsize)
            {
                AutoSizingFont();
                m_listTempFont = null;
                if (m_listFontSize.Count > 0)
                {
                    m_listTempFont = new List<ItiFont>();
                    for (int i = 0; i < _text.Length; i++)
                    {
                        if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                        {
                            m_listTempFont.Add(m_listTempFont[i - 1]);
                        }
                        else
                        {
                            m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                }
                ArrangeText();
                if (m_listTempFont != null)
                {
                    foreach (ItiFont font in m_listTempFont)
                    {
                        if (font.hFont != System.IntPtr.Zero)
                        {
                            Win32.GDI.DeleteObject(font.hFont);
                            font.hFont = System.IntPtr.Zero;
                        }
                    }
                    m_listTempFont.Clear();
                }
                m_listTempFont = null;
                return;
            }
            // The temporary fonts are rebuilt from the stepped sizes.
            m_listTempFont = null;
            if (m_listFontSize.Count > 0)
            {
                m_listTempFont = new List<ItiFont>();
                for (int i = 0; i < _text.Length; i++)
                {
                    if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                    {
                        m_listTempFont.Add(m_listTempFont[i - 1]);
                    }
                    else
                    {
                        m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                    }
                }
            }

            if (!_bautofontsize)
            {
                // Measure, confirm region and arrange with the new sizes.
                MeasureFontSize();
                ConfirmRegion();
                ArrangeText();
            }
            if (m_listTempFont != null)
            {
                // Frees the temporary GDI handles, each once.
                foreach (ItiFont font in m_listTempFont)
                {
                    if (font.hFont != System.IntPtr.Zero)
                    {
                        Win32.GDI.DeleteObject(font.hFont);
                        font.hFont = System.IntPtr.Zero;
                    }
                }
                m_listTempFont.Clear();
            }
            m_listTempFont = null;
        }

        internal void SetFontStyle(FontStyle fontStyle, bool bIsSet)
        {
            // Sets or clears the given style bits on the default font and on every character, then
            // rebuilds _format from the lists.
            try
            {
                // Only the given bits change; clearing Italic from Bold|Italic leaves Bold.
                FontStyle tmpfontstyle = _defaultfontstyle;
                if (bIsSet)
                {
                    tmpfontstyle |= fontStyle;
                }
                else
                {
                    tmpfontstyle &= ~fontStyle;
                }

                // The old default font's GDI handle is deleted before the font is replaced, so it
                // is not left allocated.
                if (_defaultfont != null)
                {
                    if (_defaultfont.hFont != System.IntPtr.Zero)
                    {
                        Win32.GDI.DeleteObject(_defaultfont.hFont);
                        _defaultfont.hFont = System.IntPtr.Zero;
                    }
                    _defaultfont = null;
                }

                // The default font is recreated with the new style, using the "@" vertical face
                // when needed and the size rounded to an int.
                _defaultfont = ItiFont.CreateItiFont((_bvertical ? "@" : "") + _defaultfontname, System.Convert.ToInt32(_defaultfontsize), tmpfontstyle);
                _defaultfontstyle = tmpfontstyle;

                // Each character gets the same bit change, so any other style bits it carries are
                // kept.
                for (int i = 0; i < _text.Length; i++)
                {
                    if (bIsSet)
                    {
                        m_listFontStyle[i] |= fontStyle;
                    }
                    else
                    {
                        m_listFontStyle[i] &= ~fontStyle;
                    }
                }
                // The result is written to _format directly, whereas AddText and ReplaceText go
                // through the TextFormat property.
                _format = MakingFormatString();

                // Only an Italic change triggers a relayout here, because ConfirmRegion adds an
                // italic overhang of size / 4 to a line's extent.
                if ((fontStyle & FontStyle.Italic) == FontStyle.Italic)
                {
                    // Auto-sized path: resize the fonts and arrange, then return.
                    if (_bautofontsize)
                    {
                        AutoSizingFont();
                        m_listTempFont = null;
                        if (m_listFontSize.Count > 0)
                        {
                            m_listTempFont = new List<ItiFont>();
                            for (int i = 0; i < _text.Length; i++)
                            {
                                if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                                {
                                    m_listTempFont.Add(m_listTempFont[i - 1]);
                                }
                                else
                                {
                                    m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                                }
                            }
                        }
                        ArrangeText();
                        if (m_listTempFont != null)
                        {
                            foreach (ItiFont font in m_listTempFont)
                            {
                                if (font.hFont != System.IntPtr.Zero)
                                {
                                    Win32.GDI.DeleteObject(font.hFont);
                                    font.hFont = System.IntPtr.Zero;
                                }
                            }
                            m_listTempFont.Clear();
                        }
                        m_listTempFont = null;
                        return;
                    }
                    // Fixed-size path: the temporary fonts carry the updated styles.
                    m_listTempFont = null;
                    if (m_listFontSize.Count > 0)
                    {
                        m_listTempFont = new List<ItiFont>();
                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                            {
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                            }
                        }
                    }

                    // Remeasure, confirm the region and arrange so the new italic extent is
                    // included.
                    if (!_bautofontsize)
                    {
                        MeasureFontSize();
                        ConfirmRegion();
                        ArrangeText();
                    }
                    if (m_listTempFont != null)
                    {
                        foreach (ItiFont font in m_listTempFont)
                        {
                            if (font.hFont != System.IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = System.IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged here; no repair is attempted.
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        internal void ReplaceText(string strFind, string strReplace, bool bIdentCapital, bool bWH)
        {
            // Builds the new text by repeatedly finding strFind in the unread remainder and
            // copying the text before it, followed by strReplace, into strtemp. The four
            // per-character lists are kept aligned by removing or inserting entries for each
            // match.
            try
            {
                string strtemp = "";
                string sztext = _text;
                int nIndex = -1;
                int nReplaceLength = 0;
                int nSourceLength = -1;

                // When bIdentCapital is false, both the pattern and the searched text are
                // lowercased so matching ignores case; strReplace is inserted as given.
                strFind = bIdentCapital ? strFind : strFind.ToLower();

                while(sztext.Length > 0)
                {
                    // With bWH the search is a plain substring match whose length is
                    // strFind.Length; otherwise ReplaceString.GetSourceLength returns the match
                    // length and writes the match position into nIndex.
                    if (bWH)
                    {                        
                        nIndex = (bIdentCapital ? sztext : sztext.ToLower()).IndexOf(strFind);
                        nSourceLength = strFind.Length;
                    }
                    else
                        nSourceLength = Selnodor.PropSheet.Commons.ReplaceString.GetSourceLength(strFind, bIdentCapital ? sztext : sztext.ToLower(), ref nIndex);

                    // No match, or a match of length zero, ends the loop with the remainder copied
                    // unchanged, so an empty strFind replaces nothing.
                    if (nSourceLength < 1 || nIndex < 0)
                    {
                        strtemp += sztext;
                        sztext = "";
                    }
                    else
                    {
                        strtemp += sztext.Substring(0, nIndex);
                        strtemp += strReplace;
                        // The search resumes after the matched text, so text inserted from
                        // strReplace is never searched again.
                        sztext = sztext.Substring(nIndex + nSourceLength, sztext.Length - (nIndex + nSourceLength));

                        // This is the list index of the last matched character: strtemp.Length -
                        // strReplace.Length is where the match starts, since the lists before it
                        // are already adjusted, and nSourceLength - 1 is added. Example: "abcd"
                        // with "bc" replaced by "x" gives strtemp "ax" and 2 - 1 + 2 - 1 = 2, the
                        // entry for 'c'.
                        nReplaceLength = strtemp.Length - strReplace.Length + nSourceLength - 1;

                        nReplaceLength = Math.Max(0, nReplaceLength);

                        // When the match shrinks, the surplus entries are removed from the last
                        // matched index backwards; in the example, one removal at 2 leaves the
                        // entries for a, b and d for "axd". Errors here are ignored.
                        if (strReplace.Length < nSourceLength)
                        {
                            try
                            {
                                for (int i = 0; i < nSourceLength - strReplace.Length; i++)
                                {

                                    m_listFontStyle.RemoveAt(nReplaceLength - i);
                                    m_listFontSize.RemoveAt(nReplaceLength - i);
                                    m_listFontName.RemoveAt(nReplaceLength - i);
                                    m_listFontColor.RemoveAt(nReplaceLength - i);
                                }
                            }
                            catch
                            {
                            }
                        }
                        // When the match grows, copies of the last matched character's entry are
                        // inserted at its index. Example: "abc" with "b" replaced by "xyz" gives
                        // index 4 - 3 + 1 - 1 = 1, and two copies of b's entry yield five entries
                        // for "axyzc".
                        if (strReplace.Length > nSourceLength)
                        {
                            for (int i = 0; i < strReplace.Length - nSourceLength; i++)
                            {
                                m_listFontStyle.Insert(nReplaceLength, m_listFontStyle[nReplaceLength]);
                                m_listFontSize.Insert(nReplaceLength, m_listFontSize[nReplaceLength]);
                                m_listFontName.Insert(nReplaceLength, m_listFontName[nReplaceLength]);
                                m_listFontColor.Insert(nReplaceLength, m_listFontColor[nReplaceLength]);
                            }
                        }
                    }
                }
                // The plain text is replaced and TextFormat is regenerated from the adjusted
                // lists; no relayout happens here.
                _text = strtemp;
                TextFormat = MakingFormatString();
            }
            catch (Exception ex)
            {
                // Failures are logged, then the font lists are repaired and the layout rebuilt.
                ItiApp.WriteBJYLogFile(ex.ToString());
                RepairFontListsAndRelayout();
            }
        }
        #endregion

        /// <summary>
        /// 기본 폰트 유형을 리턴한다. 
        /// </summary>
        public FontStyle GetFirstFontStyle()
        {            
            // Uses the first character's style when any per-character styles exist; otherwise
            // falls back to the object's default.
            if(m_listFontStyle.Count > 0)
            {
                return m_listFontStyle[0];
            }

            return _defaultfontstyle;
        }

        public float GetFirstFontSize()
        {
            // Returns the first character's size, or _defaultfontsize when the size list is empty.
            if (m_listFontSize.Count > 0)
            {
                return m_listFontSize[0];
            }

            return _defaultfontsize;
        }

        public string GetFirstFontName()
        {
            // Returns the first character's face name, or _defaultfontname when the name list is
            // empty.
            if (m_listFontName.Count > 0)
            {
                return m_listFontName[0];
            }

            return _defaultfontname;
        }

        public Color GetFirstFontColor()
        {   
            // Returns the first character's colour, or colorDefault when the colour list is empty.
            if (m_listFontColor.Count > 0)
            {
                return m_listFontColor[0];
            }

            return colorDefault;
        }

        public void SetEmptyedDefaultFont()
        {
            // Frees the current default font's handle, then recreates the default font from the
            // first character's name, size and style, falling back to the defaults when the lists
            // are empty.
            if (_defaultfont != null)
            {
                if (_defaultfont.hFont != System.IntPtr.Zero)
                {
                    Win32.GDI.DeleteObject(_defaultfont.hFont);
                    _defaultfont.hFont = System.IntPtr.Zero;
                }

                _defaultfont = null;
            }

            _defaultfont = ItiFont.CreateItiFont((_bvertical ? "@" : "") + GetFirstFontName(), System.Convert.ToInt32(GetFirstFontSize()), GetFirstFontStyle());
        }

        bool bThereIsNoOverlappedObject(System.Drawing.Point ptPoint)
        {
            // Returns true for any point; the argument is not examined.
            return true;
        }

        /// <summary>
        /// 기본 폰트의 유형을 통일한다.
        /// </summary>        
        /// <param name="strText">기존 텍스트</param>
        public string UnifiedTextFormat(string strText)
        {
            // Delegates the unification to m_text.
            return m_text.UnifiedTextFormat(strText);
        }

        /// <summary>
        /// 해당 포맷유형이 포맷유형인지 아닌지
        /// </summary>
        internal static bool IsFormatedType(string szFormat)
        {
            // A null string is treated as empty, which matches nothing and returns false.
            szFormat = szFormat == null ? "" : szFormat;

            // These are plain substring tests at any position, so "\\b" and "\\i" also match
            // longer words that begin with them, such as "\\bnone" or "\\inone".
            if (szFormat.IndexOf("\\font{") >= 0) return true;
            if (szFormat.IndexOf("\\fs{") >= 0) return true;
            if (szFormat.IndexOf("\\cf{") >= 0) return true;
            if (szFormat.IndexOf("\\ulnone") >= 0) return true;
            if (szFormat.IndexOf("\\ul") >= 0) return true;
            if (szFormat.IndexOf("\\strikenone") >= 0) return true;
            if (szFormat.IndexOf("\\strike") >= 0) return true;
            if (szFormat.IndexOf("\\bnone") >= 0) return true;
            if (szFormat.IndexOf("\\b") >= 0) return true;
            if (szFormat.IndexOf("\\inone") >= 0) return true;
            if (szFormat.IndexOf("\\i") >= 0) return true;
            return false;
        }

        /// <summary>
        /// 숫자인지 판단하여 포맷문자에서 포맷문자 여부를 제거합니다.
        /// </summary>
        /// <param name="_format">포맷문자열</param>
        /// <returns>숫자여부를 판단하여 포맷문자가 있으면 false(아니면 true)를 돌려줍니다.</returns>
        public static bool RemoveFormatNumber(ref string _format, bool bIsNumber)
        {
            // The method works on a copy, so the caller's string changes only on success.
            string strtemp = _format;
            // When bIsNumber is false the method returns false whatever the content.
            if (!bIsNumber)
                return false;
            // All backslashes are removed, so "\\12.5" becomes "12.5".
            strtemp = strtemp.Replace("\\", "");
            if (!ItiApp.IsNumeric(strtemp, true))
                return false;
            double dValue = 0;
            try
            {
                // The parsed value is not used; the IsNumeric test above decides the result.
                double.TryParse(strtemp, out dValue);
            }
            catch
            {
                return false;
            }
            // On success the caller's string is replaced with the stripped text and true is
            // returned.
            _format = strtemp;
            return true;
        }
    }
}
