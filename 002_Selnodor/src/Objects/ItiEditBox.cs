/*
 * Lays out the edit box's text while it is being edited. For every character it computes a clip
 * rectangle, plus a grid-cell rectangle in fixed-count mode, and records where each line ends.
 * Horizontal text runs in rows from top to bottom, and vertical text runs in columns from right to
 * left. ArrangeText reads per-character font names, sizes, styles and measured bounds, then places
 * the whole block by the cross-axis alignment and walks the text one line or column at a time.
 * Each pass finds a break from the available extent, a newline, the per-row count or the
 * registry's punctuation rules, then places the characters using the in-line alignment and GDI
 * font metrics read through the control's device context. Results go to m_rtlistClips,
 * m_rtlistFixClips and m_lineEndNumber, and exceptions are logged rather than thrown.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Win32;

namespace Selnodor.Objects
{
    internal partial class ItiEditBox : Control, ICloneable
    {
       /// <summary>
       /// Does work only in EDITING state; in any other state the previous layout is left
       /// untouched. After a full run, m_rtlistClips holds one rectangle per character of _text in
       /// control coordinates, with margins and zoom applied. m_lineEndNumber holds, for each
       /// laid-out line or column, the index one past its last character, so consecutive entries
       /// bound a line. Code that reads these lists must call this first whenever the text, fonts,
       /// size or alignment change.
       /// </summary>
       private void ArrangeText()
        {
            if (State != EDITOR_STATE.EDITING)
            {
                return;
            }
            IntPtr hDC = IntPtr.Zero;
            try
            {
                // Every margin, character spacing and line gap below is scaled by this factor.
                // Measured character bounds are used as they are.
                float zoom = 1.0f;
                try
                {
                    // If reading the document's zoom throws, the exception is logged and layout
                    // continues at a factor of 1 instead of aborting.
                    zoom = ItiApp.MainFrame.Document.m_fZoom;
                }
                catch (Exception e)
                {
                    ItiApp.WriteBJYLogFile(e.ToString());
                    zoom = 1.0f;
                }
                // Read once into a local. Fixed-count layout centres every character in a cell of
                // this size.
                SizeF massSize = MassSize;

                // Cleared before the empty-text check, so an empty text leaves no line ends at
                // all. The clip lists are only cleared further down, once the text is known to be
                // non-empty.
                m_lineEndNumber.Clear();

                if (_text.Length < 1)
                    return;

                //有需要的时候，重新进行切分文本
                //不需要读取位置的，就不需要计算文本边界位置
                PointF lingPoint = new PointF();//零点

                // Everything below indexes m_listFontBound by character position. When the block
                // bound is empty or the per-character list has a different count than _text,
                // ConfirmRegion is called first so those lookups line up with the text.
                if (m_rtTxtBound.IsEmpty || (_text.Length != m_listFontBound.Count))
                    ConfirmRegion();

                // One pixel smaller than the control. The usable extent along an axis is this size
                // minus the two Margin7 values for that axis, scaled by zoom.
                SizeF size = new SizeF(Size.Width - 1, Size.Height - 1);
                // Only the justify cases set this. It becomes the extra gap between rows, or
                // between columns for vertical text, and is 0 otherwise.
                float lineSpace = 0;

                // For horizontal text the block is placed on the vertical axis by _enumVertical.
                // Its left value means top and its right value means bottom.
                if (!_bvertical)
                {
                    if (!IsFixCharNum)
                    {
                        switch (_enumVertical)
                        {
                            case ItiTextAlignment.left:
                                lingPoint.Y = Margin7.Top * zoom;
                                break;
                            case ItiTextAlignment.centre:
                                // Centres the measured block inside the usable height. For
                                // example, with a control height of 200 (size 199), Margin7 Top
                                // and Height of 10, zoom 1 and a bound height of 79: 10 + (199 -
                                // 20) / 2 - 39.5 = 60.
                                lingPoint.Y = Margin7.Top * zoom + (size.Height - (Margin7.Top + Margin7.Height) * zoom) / 2 -
                                    m_rtTxtBound.Height / 2f;
                                break;
                            case ItiTextAlignment.right:
                                // Puts the block flush against the bottom inset. The Top margin
                                // does not enter this formula.
                                lingPoint.Y = (size.Height - (m_rtTxtBound.Height + Margin7.Height * zoom));
                                break;
                            case ItiTextAlignment.justify:
                                lingPoint.Y = Margin7.Top * zoom;
                                // A single justified row has nothing to spread, so it is centred
                                // exactly like the centre case.
                                if (m_nRows == 1)
                                {
                                    lingPoint.Y = Margin7.Top * zoom + (size.Height - (Margin7.Top + Margin7.Height) * zoom) / 2 -
                                    m_rtTxtBound.Height / 2f;
                                }
                                if (m_nRows != 1)
                                    lineSpace = ((Convert.ToSingle(size.Height - (Margin7.Top + Margin7.Height) * zoom) - m_rtTxtBound.Height) / (m_nRows - 1));
                                if (lineSpace < 0)
                                    lineSpace = 0;

                                break;
                        }
                    }
                    else//定数
                    {
                        // Fixed-count grids always start at the top margin. Bottom alignment is
                        // handled later by shifting the row index nFirstRow.
                        lingPoint.Y = Margin7.Top * zoom;
                    }
                }
                else
                {
                    // For vertical text the cross axis is horizontal, so _enumHorzontal places the
                    // block on X with the same four rules, applied to widths.
                    if (!IsFixCharNum)
                    {
                        switch (_enumHorzontal)
                        {
                            case ItiTextAlignment.left:
                                lingPoint.X = Margin7.Left * zoom;
                                break;
                            case ItiTextAlignment.centre:
                                lingPoint.X = Margin7.Left * zoom + (size.Width - (Margin7.Left + Margin7.Width) * zoom) / 2 -
                                    m_rtTxtBound.Width / 2f;
                                break;
                            case ItiTextAlignment.right:
                                // Makes the block's right edge meet the right side of the usable
                                // width.
                                lingPoint.X = Margin7.Left * zoom + (size.Width - (Margin7.Left + Margin7.Width) * zoom) -
                                    m_rtTxtBound.Width;
                                break;
                            case ItiTextAlignment.justify:
                                lingPoint.X = Margin7.Left * zoom;
                                if (m_nRows == 1)
                                {
                                    lingPoint.X = Margin7.Left * zoom + (size.Width - (Margin7.Left + Margin7.Width) * zoom) / 2 -
                                    m_rtTxtBound.Width / 2f;
                                }
                                if (m_nRows != 1)
                                    lineSpace = ((Convert.ToSingle(size.Width - (Margin7.Left + Margin7.Width) * zoom) - m_rtTxtBound.Width) / (m_nRows - 1));
                                if (lineSpace < 0)
                                    lineSpace = 0;

                                break;
                        }
                    }
                    else//定数
                    {
                        if (IsFixCharNum)
                        {
                            lingPoint.X = Margin7.Left * zoom;
                        }
                    }
                }

                // Both lists are reset to one empty rectangle per character so the loops below can
                // assign by index. Any character they do not reach keeps an empty rectangle.
                m_rtlistClips.Clear();
                for (int i = 0; i < _text.Length; i++)
                    m_rtlistClips.Add(new RectangleF());

                m_rtlistFixClips.Clear();
                for (int i = 0; i < _text.Length; i++)
                    m_rtlistFixClips.Add(new RectangleF());

                // beginPoint is the first index of the current line, which may be the newline that
                // started it. index advances to that line's last character.
                int beginPoint = 0;//句首指针
                int index = 0;//尾指针

                // ptPen is the pen offset from lingPoint. Along the line it accumulates character
                // advances, and across lines it accumulates line heights.
                PointF ptPen = new PointF();

                if (!_bvertical)
                {
                    float lineMaxHeight = 0;

                    ItiFont textFont = null;

                    // fLineSpacing is the current font's line spacing. fLineSpace is the part of
                    // it below the cell ascent, and the measuring pass uses it as a descent share.
                    float fLineSpacing = 0, fLineSpace = 0;//字体的行间距，用户定义的行距
                    // Holds the largest descent share on the line, so every character can sit on
                    // one common baseline.
                    float fLineMaxUserSpacing = 0;//行内文本的最大行距,用户和自然行距的对比较大值

                    float fCellAscent = 0.0f;
                    // The device context obtained here is released in the finally block. Every
                    // font selected into it is swapped back to pOld before the font is deleted.
                    hDC = GetHdc();

                    IntPtr pOld = IntPtr.Zero;//原字体指针
                    // index is still 0 here, so the first character's font is created and selected
                    // up front. This gives valid metrics before the loop, and pOld keeps the
                    // context's original font.
                    if (index < _text.Length)
                    {
                        textFont = ItiFont.CreateItiFont(m_listFontName[index],
                            Convert.ToInt32(m_listFontSize[index]), m_listFontStyle[index]);
                        pOld = GDI.SelectObject(hDC, textFont.hFont);
                        fLineSpacing = textFont.GetLineSpacing(hDC, m_listFontStyle[index]);
                        fCellAscent = textFont.GetCellAscent();
                        fLineSpace = fLineSpacing - textFont.GetCellAscent();
                    }

                    // nRealRows is the number of lines the text actually occupies, as counted by
                    // GetLineCount.
                    int nRealRows = GetLineCount();

                    int nFirstRow = 0;
                    if (_enumVertical == ItiTextAlignment.right)
                    {
                        // For bottom alignment in fixed-count mode, the first line is pushed down
                        // by the number of unused grid rows. For example, 8 rows with 3 lines in
                        // use start at row 5. nFirstRow is read only by the grid placement.
                        nFirstRow = NumOfRows - nRealRows;
                    }

                    int nCout = 0;

                    // Starting at -1 makes the first scan begin at index 0 and lets the measuring
                    // loop skip the negative position.
                    index = -1;//因为初始化所以将指针置-1
                    // Each pass lays out one visual line: it finds the break, measures, aligns,
                    // places the characters, then records the line end and any empty lines that
                    // follow.
                    while (index < GetValidLength(_text))
                    {
                        fLineMaxUserSpacing = 0.0f;
                        ptPen.X = 0;
                        // In free layout, line breaks come from the measured widths of the
                        // characters.
                        if (!IsFixCharNum)
                        {
                            //找到以'\n'和跨lattice为结尾的字符串
                            int tmpcursor;
                            // The scan starts after the newline that opens this line, or at 0 on
                            // the first pass. After a wrap, index already points at the first
                            // character of the new line, so the scan starts there.
                            for (tmpcursor = (index < 0 || _text.Substring(index, 1) == "\n" ? index + 1 : index);
                                tmpcursor < _text.Length; tmpcursor++)
                            {
                                // The width test applies only when wrapping is active, meaning
                                // neither auto font size nor no-wrap is set, and it is skipped for
                                // the character at beginPoint. A character that would reach the
                                // usable width ends the line. For example, with a usable width of
                                // 100 and advances of 30 + 2 spacing, the pen is at 96 after three
                                // characters, and the fourth (126) breaks.
                                if (!_bautofontsize && !_bnowrap && tmpcursor != beginPoint)
                                {
                                    if (!(ptPen.X + m_listFontBound[tmpcursor].Width <
                                        (size.Width - (Margin7.Left + Margin7.Width) * zoom)))
                                        break;
                                }
                                // A newline ends the scan with tmpcursor pointing at it, so it is
                                // not measured into this line. It is handled later, either as an
                                // empty line or as the next line's beginPoint.
                                if (_text.Substring(tmpcursor, 1) == "\n")
                                {
                                    break;
                                }
                                // Characters with zero width add no advance and no character
                                // spacing.
                                if (m_listFontBound[tmpcursor].Width > 0)
                                    ptPen.X += m_listFontBound[tmpcursor].Width + _chardis * zoom;
                            }

                            //强制标点禁则处理
                            if (!_bautofontsize && !_bnowrap && TypographyUseState
                                && ItiRegistry.AutoValue.TypographyUseState)
                            {
                                // The punctuation rule starts from the last character that fit. A
                                // break after nFind is rejected if _text[nFind] may not end a
                                // line or _text[nFind+1] may not start one, and the break then
                                // moves back one character.
                                int nFind = tmpcursor - 1;
                                if (nFind >= 0)
                                {
                                    bool bContinue = true;
                                    do
                                    {
                                        bContinue = false;
                                        char chOne = _text[nFind];
                                        if (nFind < _text.Length - 1 && _text.Substring(nFind + 1, 1) != "\n"
                                            && ItiRegistry.AutoValue.TypographyCantEndLine.IndexOf(chOne) != -1)
                                        {
                                            nFind--;
                                            bContinue = true;
                                        }
                                        else if (nFind < _text.Length - 1 && _text.Substring(nFind + 1, 1) != "\n")
                                        {
                                            chOne = _text[nFind + 1];
                                            // When the character after the break may not start a
                                            // line, the break moves back one. The last character
                                            // that fit then goes down with it, so the forbidden
                                            // character never opens the next line.
                                            if (ItiRegistry.AutoValue.TypographyCantStartLine.IndexOf(chOne) != -1)
                                            {
                                                nFind--;
                                                bContinue = true;
                                            }
                                        }
                                    }
                                    while (bContinue && nFind >= beginPoint);
                                }
                                // If the walk went back past beginPoint, no acceptable break
                                // exists inside this line, and the break found from the widths is
                                // kept.
                                if (nFind >= beginPoint)
                                {
                                    // nFind is the last character kept, so the exclusive end is
                                    // nFind + 1.
                                    tmpcursor = nFind + 1;
                                }
                            }

                            //行首文本高度
                            ptPen.X = 0;
                            // Seeds the line height from the first character. The loop below
                            // raises it to the tallest character on the line.
                            lineMaxHeight = m_listFontBound[beginPoint].Height;
                            // Measures from the current index up to the break. On the first pass
                            // the -1 entry is skipped, and on later passes the opening newline is
                            // included at its own width.
                            for (; index < tmpcursor; index++)
                            {
                                if (index < 0)
                                    continue;
                                if (m_listFontBound[index].Width > 0)
                                    ptPen.X += m_listFontBound[index].Width + _chardis * zoom;
                                // When a character's face, rounded size or style differs from the
                                // selected font, the original font is restored and the old handle
                                // deleted before the new font is selected. Only one created font
                                // handle is alive at a time.
                                if (m_listFontName[index] != textFont.lfFaceName ||
                                    Convert.ToInt32(m_listFontSize[index]) != textFont.lfHeight || m_listFontStyle[index] != textFont.GetStyle())
                                {
                                    GDI.SelectObject(hDC, pOld);
                                    GDI.DeleteObject(textFont.hFont);
                                    textFont.hFont = IntPtr.Zero;
                                    textFont = ItiFont.CreateItiFont(m_listFontName[index],
                                        Convert.ToInt32(m_listFontSize[index]), m_listFontStyle[index]);
                                    pOld = GDI.SelectObject(hDC, textFont.hFont);
                                    fLineSpacing = textFont.GetLineSpacing(hDC, m_listFontStyle[index]);
                                    fLineSpace = fLineSpacing - textFont.GetCellAscent();
                                    fCellAscent = textFont.GetCellAscent();
                                }
                                if (lineMaxHeight < m_listFontBound[index].Height)
                                    lineMaxHeight = m_listFontBound[index].Height;

                                // The descent share is height × (line spacing − ascent) / line
                                // spacing. For example, a height of 20 with a spacing of 25 and an
                                // ascent of 20 gives 20 × 5 / 25 = 4, and the line keeps the
                                // largest such value.
                                if (fLineMaxUserSpacing < m_listFontBound[index].Height * fLineSpace / fLineSpacing)
                                    fLineMaxUserSpacing = m_listFontBound[index].Height * fLineSpace / fLineSpacing;
                            }
                            // Removes the spacing added after the last character. The clamp keeps
                            // a line of only zero-width characters at width 0.
                            ptPen.X -= _chardis * zoom;
                            ptPen.X = Math.Max(0, ptPen.X);

                            // ptPen.Y is 0 only for the first line, so the inter-line gap is
                            // added from the second line on. Justified text uses the computed gap;
                            // other alignments use the user line space.
                            if (ptPen.Y != 0)//行距应该是差距
                                lineMaxHeight += _enumVertical == ItiTextAlignment.justify ? lineSpace : _linespace * zoom;

                            // Italic overhang: when the line's last character is italic, a quarter
                            // of its size times zoom is added (a size of 16 gives 4). This lets
                            // centre and right alignment leave room for the slanted tail.
                            ptPen.X += ((index > 0) && ((m_listFontStyle[index - 1]
                                & FontStyle.Italic) == FontStyle.Italic)
                                ? (m_listFontSize[index - 1] * zoom / 4f) : (0f));
                            // The measuring loop stopped at tmpcursor; stepping back makes index
                            // name the line's last character.
                            index--;
                        }
                        else if (IsFixCharNum)//定数处理
                        {
                            // In fixed-count mode, a newline that opens the line is skipped. Then
                            // up to NumPerRows characters are taken (no limit with no-wrap),
                            // stopping at a newline. For example, with NumPerRows 5 and index -1,
                            // i stops at 5 and index becomes 4. The next pass starts at 5 and ends
                            // at 9.
                            int nSkip = (index < 0 || _text.Substring(index, 1) == "\n" ? 1 : 0);
                            int i = index + nSkip;
                            for (int nCount = 0; i < GetValidLength(_text); i++, nCount++)
                            {
                                if (!_bnowrap && nCount >= NumPerRows)//宽度定数时
                                    break;
                                if (_text.Substring(i, 1) == "\n")
                                    break;
                            }
                            index = i;
                            index--;
                        }
                        // Clamps index so it never falls before beginPoint or after the last valid
                        // character. The placement loops therefore always cover at least
                        // beginPoint.
                        index = Math.Max(index, beginPoint);
                        index = Math.Min(index, GetValidLength(_text) - 1);

                        // Reset for every line, because the end of each pass moves lingPoint.X for
                        // the empty lines that follow.
                        lingPoint.X = Margin7.Left * zoom;

                        float ExtraCharSpace = 0;

                        if (!IsFixCharNum)
                        {
                            // Places this line inside the usable width using its measured width in
                            // ptPen.X.
                            switch (_enumHorzontal)
                            {
                                case ItiTextAlignment.left:
                                    lingPoint.X = Margin7.Left * zoom;
                                    break;
                                case ItiTextAlignment.centre:
                                    lingPoint.X = Margin7.Left * zoom + (size.Width - (Margin7.Left + Margin7.Width) * zoom) / 2
                                        - ptPen.X / 2f;
                                    break;
                                case ItiTextAlignment.right:
                                    // For a right-aligned line, if the last character is italic,
                                    // its bound's Left is also subtracted.
                                    lingPoint.X = (Margin7.Left * zoom + (size.Width - (Margin7.Left + Margin7.Width) * zoom) -
                                        ptPen.X) - ((m_listFontStyle[index] & FontStyle.Italic) != FontStyle.Italic
                                        ? (0f) : (m_listFontBound[index].Left));
                                    break;
                                case ItiTextAlignment.justify:
                                    lingPoint.X = Margin7.Left * zoom;
                                    // A justified line holding a single character, or a newline
                                    // plus one character, is centred instead of spread.
                                    if (index == beginPoint || (index - beginPoint == 1 && _text.Substring(beginPoint, 1) == "\n"))
                                    {
                                        lingPoint.X = Margin7.Left * zoom + (size.Width - (Margin7.Left + Margin7.Width) * zoom) / 2
                                        - ptPen.X / 2f;
                                    }
                                    // The leftover width is shared by the gaps between characters.
                                    // A line that opens with a newline has one gap fewer. For
                                    // example, a usable width of 100, a measured width of 80 and 5
                                    // characters give 20 / 4 = 5 extra after each character.
                                    float fTmp = (Convert.ToSingle(size.Width - (Margin7.Left + Margin7.Width) * zoom) -
                                    ptPen.X) - m_listFontBound[index].Left;
                                    ExtraCharSpace = fTmp / (index - beginPoint - (_text.Substring(beginPoint, 1) == "\n" ? 1 : 0));
                                    if (ExtraCharSpace < 0)
                                        ExtraCharSpace = 0;
                                    break;
                            }
                        }

                        // The pen restarts at the line origin before the characters are placed.
                        ptPen.X = 0;
                        if (!IsFixCharNum)
                            for (int cout = beginPoint; cout <= index; cout++)
                            {
                                // Newlines inside a line are not placed here; the one at index 0
                                // is the only exception and is placed like a character.
                                if (cout == 0 || !(_text.Substring(cout, 1) == "\n"))
                                {
                                    if (m_listFontName[cout] != textFont.lfFaceName ||
                                        Convert.ToInt32(m_listFontSize[cout]) != textFont.lfHeight || m_listFontStyle[cout] != textFont.GetStyle())
                                    {
                                        GDI.SelectObject(hDC, pOld);
                                        GDI.DeleteObject(textFont.hFont);
                                        textFont.hFont = IntPtr.Zero;
                                        textFont = ItiFont.CreateItiFont(m_listFontName[cout],
                                            Convert.ToInt32(m_listFontSize[cout]), m_listFontStyle[cout]);
                                        pOld = GDI.SelectObject(hDC, textFont.hFont);
                                        fLineSpacing = textFont.GetLineSpacing(hDC, m_listFontStyle[cout]);
                                        fCellAscent = textFont.GetCellAscent();
                                        fLineSpace = textFont.GetCellDescent();
                                    }
                                    // Places each glyph so its ascent share ends on a common
                                    // baseline: lineMaxHeight − fLineMaxUserSpacing below the line
                                    // top. For example, with lineMaxHeight 20 and a share of 4, a
                                    // glyph of height 20 (ratio 0.8) has its top at the line top,
                                    // and one of height 10 at +8. Both reach the baseline at +16.
                                    // From the second line on, lineMaxHeight includes the line
                                    // gap, so the gap ends up above the glyphs.
                                    m_rtlistClips[cout] = (new RectangleF((lingPoint.X + ptPen.X),
                                        (lingPoint.Y + ptPen.Y + lineMaxHeight - fLineMaxUserSpacing) -
                                        m_listFontBound[cout].Height *
                                        (_text[cout] == '\n' ? 1 : fCellAscent / fLineSpacing),
                                        m_listFontBound[cout].Width,
                                        m_listFontBound[cout].Height));
                                    // The advance includes the justify spacing, so justified
                                    // characters spread across the usable width.
                                    if (m_listFontBound[cout].Width > 0)
                                        ptPen.X += m_listFontBound[cout].Width + _chardis * zoom + ExtraCharSpace;
                                    // The newline just before this character becomes a zero-width
                                    // rectangle at this character's position, so it sits at the
                                    // start of the line it opens.
                                    if (cout > 1 && _text.Substring(cout - 1, 1) == "\n")
                                    {
                                        m_rtlistClips[cout - 1] = new RectangleF(m_rtlistClips[cout].Location, new SizeF(0, m_rtlistClips[cout].Size.Height));
                                    }
                                }
                            }

                        if (IsFixCharNum)
                        {
                            // tmpSpace is the grid column of the line's first character. For right
                            // alignment it skips the unused cells. For example, NumPerRows 10 with
                            // characters 5 to 7 and no opening newline gives 10 − 2 − 1 = 7,
                            // filling cells 7 to 9.
                            int tmpSpace = 0;
                            if (_enumHorzontal == ItiTextAlignment.right)
                            {
                                tmpSpace = NumPerRows - (index - beginPoint) - (_text.Substring(beginPoint, 1) == "\n" ? 0 : 1);
                            }

                            for (int cout = beginPoint; cout <= index; cout++)
                            {
                                if (!(_text.Substring(cout, 1) == "\n"))
                                {
                                    if (m_listFontName[cout] != textFont.lfFaceName ||
                                        Convert.ToInt32(m_listFontSize[cout]) != textFont.lfHeight || m_listFontStyle[cout] != textFont.GetStyle())
                                    {
                                        GDI.SelectObject(hDC, pOld);
                                        GDI.DeleteObject(textFont.hFont);
                                        textFont.hFont = IntPtr.Zero;
                                        textFont = ItiFont.CreateItiFont(m_listFontName[cout],
                                            Convert.ToInt32(m_listFontSize[cout]), m_listFontStyle[cout]);
                                        pOld = GDI.SelectObject(hDC, textFont.hFont);
                                        fLineSpacing = textFont.GetLineSpacing(hDC, m_listFontStyle[cout]);
                                        fCellAscent = textFont.GetCellAscent();
                                        fLineSpace = textFont.GetCellDescent();
                                    }
                                    // Centres the glyph in its cell and rounds the position to
                                    // whole pixels. The row comes from nFirstRow, which starts
                                    // offset for bottom alignment.
                                    PointF CharPos = new PointF(0, 0);
                                    CharPos.Y = (massSize.Height - m_listFontBound[cout].Height) / 2;
                                    CharPos.X = (massSize.Width - m_listFontBound[cout].Width) / 2;
                                    m_rtlistClips[cout] = (new RectangleF(
                                        Convert.ToInt32(Margin7.Left * zoom + tmpSpace * massSize.Width + CharPos.X),
                                        Convert.ToInt32(Margin7.Top * zoom + nFirstRow * massSize.Height + CharPos.Y),
                                        m_listFontBound[cout].Width,
                                        m_listFontBound[cout].Height));

                                    // The fixed clip is the whole grid cell rather than the glyph.
                                    m_rtlistFixClips[cout] = new RectangleF(
                                        Convert.ToInt32(Margin7.Left * zoom + tmpSpace * massSize.Width),
                                        Convert.ToInt32(Margin7.Top * zoom + nFirstRow * massSize.Height),
                                        massSize.Width, massSize.Height);

                                    // As in free layout, an opening newline collapses to zero
                                    // width at this cell. Here the test starts at position 1
                                    // rather than 2.
                                    if (cout > 0 && _text.Substring(cout - 1, 1) == "\n")
                                    {
                                        m_rtlistClips[cout - 1] = new RectangleF(m_rtlistClips[cout].Location, new SizeF(0, m_rtlistClips[cout].Size.Height));
                                        m_rtlistFixClips[cout - 1] = new RectangleF(m_rtlistFixClips[cout].Location, new SizeF(0, m_rtlistFixClips[cout].Size.Height));
                                    }
                                    // Newlines do not take a cell; only placed characters advance
                                    // the column.
                                    tmpSpace += 1;
                                }
                            }
                            //第一行新行，纵坐标和行高比起来
                            if (beginPoint == 0)
                            {
                                // For the first grid line, ptPen.Y becomes the lowest glyph
                                // top on that line before a cell height is added below.
                                ptPen.Y = m_rtlistClips[0].Top;
                                // Scans every placed rectangle of the first line, including the
                                // newline positions it collapsed.
                                for (int cc = 1; cc <= index; cc++)
                                {
                                    if (ptPen.Y < m_rtlistClips[cc].Top)
                                    {
                                        ptPen.Y = m_rtlistClips[cc].Top;
                                    }
                                }
                            }
                        }


                        // Moves down by the measured line height, which includes the gap from the
                        // second line on, or by one grid cell.
                        if (!IsFixCharNum)
                            ptPen.Y += lineMaxHeight;
                        else
                            ptPen.Y += MassSize.Height;

                        // index now points one past the line's last character, which is also the
                        // value recorded as its end.
                        index += 1;
                        // Moves lingPoint.X for any empty lines that follow: the left margin, the
                        // middle of the usable width, or its right edge. Their zero-width
                        // rectangles sit at that point.
                        switch (_enumHorzontal)
                        {
                            case ItiTextAlignment.left:
                                lingPoint.X = Margin7.Left * zoom;
                                break;
                            case ItiTextAlignment.centre:
                            case ItiTextAlignment.justify:
                                lingPoint.X = Margin7.Left * zoom + (size.Width - (Margin7.Left + Margin7.Width) * zoom) / 2;
                                break;
                            case ItiTextAlignment.right:
                                lingPoint.X = Margin7.Left * zoom + (size.Width - (Margin7.Left + Margin7.Width) * zoom);
                                break;
                        }
                        // Records the line's exclusive end. For the text "ab\n\ncd" the list
                        // becomes 2, 3 and 6: the first line is "ab", then the first newline forms
                        // an empty line, and the second newline opens "cd".
                        m_lineEndNumber.Add(index);
                        nCout++;
                        nFirstRow++;
                        //换行
                        while (index < _text.Length && _text.Substring(index, 1) == "\n")
                        {
                            if ((index != _text.Length - 1) && !(_text.Substring(index + 1, 1) == "\n"))
                                break;
                            // An empty line's rectangle has zero width and sits below the previous
                            // line by the justify gap or the user line space.
                            m_rtlistClips[index] = new RectangleF(lingPoint.X, (lingPoint.Y + ptPen.Y)
                                + (_enumVertical == ItiTextAlignment.justify ? lineSpace : _linespace * zoom),
                                0, m_listFontBound[index].Height);
                            // The pen moves down by the newline's own height plus the gap, or by
                            // one cell in fixed-count mode.
                            if (!IsFixCharNum)
                                ptPen.Y += m_listFontBound[index].Height +
                                    (_enumVertical == ItiTextAlignment.justify ? lineSpace : _linespace * zoom);
                            else
                                ptPen.Y = ptPen.Y + MassSize.Height;
                            index++;
                            m_lineEndNumber.Add(index);
                            nCout++;
                            nFirstRow++;

                        }
                        // The next line begins at the first index not yet consumed.
                        beginPoint = index;
                    }
                    // Restores the original font and deletes the last created handle once all
                    // lines are placed.
                    if (textFont != null)
                    {
                        GDI.SelectObject(hDC, pOld);
                        GDI.DeleteObject(textFont.hFont);
                        textFont.hFont = IntPtr.Zero;
                    }
                }
                else
                {
                    // fLineMax will hold the widest character of the current column, which is the
                    // column's width.
                    float fLineMax = 0;

                    // Vertical text runs right to left, so ptPen.X starts at the right edge
                    // and each column is subtracted from it.
                    if (!IsFixCharNum)
                        ptPen.X = m_rtTxtBound.Width;
                    else
                        ptPen.X = this.Size.Width;

                    // With several columns, justified text starts from the usable width so the
                    // lineSpace gaps fill it. Otherwise it starts from the text bound width.
                    if (!IsFixCharNum && m_nRows > 1)
                        ptPen.X = (_enumHorzontal == ItiTextAlignment.justify ? size.Width - (Margin7.Left + Margin7.Width) * zoom : m_rtTxtBound.Width);

                    // As in the horizontal branch, this context is released in the finally block.
                    hDC = GetHdc();

                    IntPtr pOld = IntPtr.Zero;//原字体指针
                    ItiFont tmpFont = null;//当前字体

                    float fLineSp = 0, tmpLS = 0, tmpCA = 0;//字体的行间距，用户定义的行距

                    if (index < _text.Length)
                    {
                        // The face name gets an "@" prefix, which asks GDI for the
                        // vertical-writing form of the face. Its descent, stored in tmpLS, is used
                        // as the cross-axis share.
                        tmpFont = ItiFont.CreateItiFont("@" + m_listFontName[index],
                            Convert.ToInt32(m_listFontSize[index]), m_listFontStyle[index]);
                        pOld = GDI.SelectObject(hDC, tmpFont.hFont);
                        fLineSp = tmpFont.GetLineSpacing(hDC, m_listFontStyle[index]);
                        tmpCA = tmpFont.GetCellAscent();
                        tmpLS = tmpFont.GetCellDescent();
                    }

                    int nRealRows = GetLineCount();

                    int nFirstRow = 0;
                    if (_enumHorzontal == ItiTextAlignment.left)
                    {
                        // Columns run right to left, so left alignment in fixed-count mode shifts
                        // the first column left by the unused column count. For example, 6 columns
                        // with 2 in use start at column 4.
                        nFirstRow = NumOfRows - nRealRows;
                    }

                    int nCout = 0;

                    float fLineMaxUserSpacing = 0;

                    index = -1;//因为初始化所以将指针置-1
                    // Each pass lays out one column, using heights instead of widths and the
                    // usable height as the limit.
                    while (index < GetValidLength(_text))
                    {
                        fLineMaxUserSpacing = 0.0f;
                        ptPen.Y = 0;
                        if (!IsFixCharNum)
                        {
                            //找到以'\n'和跨lattice为结尾的字符串
                            int tmpcursor;
                            for (tmpcursor = (index < 0 || _text.Substring(index, 1) == "\n" ? index + 1 : index);
                            tmpcursor < _text.Length; tmpcursor++)
                            {
                                // This is the wrap test of the horizontal branch, applied to
                                // character heights and the usable height.
                                if (!_bautofontsize && !_bnowrap && tmpcursor != beginPoint)
                                {
                                    if (!(ptPen.Y + m_listFontBound[tmpcursor].Height <
                                        (size.Height - (Margin7.Top + Margin7.Height) * zoom)))
                                        break;
                                }
                                if (_text.Substring(tmpcursor, 1) == "\n")
                                {
                                    break;
                                }
                                if (m_listFontBound[tmpcursor].Height > 0)
                                    ptPen.Y += m_listFontBound[tmpcursor].Height + _chardis * zoom;
                            }

                            //强制标点禁则处理
                            if (!_bautofontsize && !_bnowrap && TypographyUseState
                                    && ItiRegistry.AutoValue.TypographyUseState)
                            {
                                // Applies the same can't-end and can't-start walk as the
                                // horizontal branch to find the column's break.
                                int nFind = tmpcursor - 1;
                                if (nFind >= 0)
                                {
                                    bool bContinue = true;
                                    do
                                    {
                                        bContinue = false;
                                        char chOne = _text[nFind];
                                        if (nFind < _text.Length - 1 && _text.Substring(nFind + 1, 1) != "\n"
                                            && ItiRegistry.AutoValue.TypographyCantEndLine.IndexOf(chOne) != -1)
                                        {
                                            nFind--;
                                            bContinue = true;
                                        }
                                        else if (nFind < _text.Length - 1 && _text.Substring(nFind + 1, 1) != "\n")
                                        {
                                            chOne = _text[nFind + 1];
                                            if (ItiRegistry.AutoValue.TypographyCantStartLine.IndexOf(chOne) != -1)
                                            {
                                                nFind--;
                                                bContinue = true;
                                            }
                                        }
                                    }
                                    while (bContinue && nFind >= beginPoint);
                                }
                                if (nFind >= beginPoint)
                                {
                                    tmpcursor = nFind + 1;
                                }
                            }

                            //找到最大的扁长度
                            ptPen.Y = 0;
                            // Seeds the column width from the first character.
                            fLineMax = m_listFontBound[beginPoint].Width;
                            for (; index < tmpcursor; index++)
                            {
                                if (index < 0)
                                    continue;
                                if (m_listFontBound[index].Height > 0)
                                    ptPen.Y += m_listFontBound[index].Height + _chardis * zoom;
                                // Font switches follow the same restore-delete-select sequence.
                                // Every replacement keeps the "@" form.
                                if (tmpFont.lfFaceName != m_listFontName[index] ||
                                    Convert.ToInt32(m_listFontSize[index]) != tmpFont.lfHeight || m_listFontStyle[index] != tmpFont.GetStyle())
                                {
                                    GDI.SelectObject(hDC, pOld);
                                    GDI.DeleteObject(tmpFont.hFont);
                                    tmpFont.hFont = IntPtr.Zero;
                                    tmpFont = ItiFont.CreateItiFont("@" + m_listFontName[index],
                                        Convert.ToInt32(m_listFontSize[index]), m_listFontStyle[index]);
                                    pOld = GDI.SelectObject(hDC, tmpFont.hFont);
                                    fLineSp = tmpFont.GetLineSpacing(hDC, m_listFontStyle[index]);
                                    tmpLS = tmpFont.GetCellDescent();
                                    tmpCA = tmpFont.GetCellAscent();
                                }
                                if (fLineMax < m_listFontBound[index].Width)
                                    fLineMax = m_listFontBound[index].Width;

                                // The descent share is width × descent / line spacing, and the
                                // column keeps the largest value.
                                if (fLineMaxUserSpacing < m_listFontBound[index].Width * tmpLS / fLineSp)
                                    fLineMaxUserSpacing = m_listFontBound[index].Width * tmpLS / fLineSp;
                            }
                            ptPen.Y -= _chardis * zoom;
                            ptPen.Y = Math.Max(0, ptPen.Y);

                            // ptPen.X still equals its starting value only for the first
                            // column, so the column gap is added from the second column on.
                            if (ptPen.X != (_enumHorzontal == ItiTextAlignment.justify ? size.Width - (Margin7.Left + Margin7.Width) * zoom : m_rtTxtBound.Width))
                                fLineMax += _enumHorzontal == ItiTextAlignment.justify ? lineSpace : _linespace * zoom;

                            // Adds the italic overhang of the column's last character along Y,
                            // again a quarter of its size times zoom.
                            ptPen.Y += (index > 0) && ((m_listFontStyle[index - 1]
                                & FontStyle.Italic) == FontStyle.Italic) ? (m_listFontSize[index - 1] * zoom / 4f) : (0);
                            index--;
                        }
                        else//定数处理
                        {
                            // Fixed-count columns take up to NumPerRows characters, or stop at a
                            // newline, exactly like fixed-count rows.
                            int nSkip = (index < 0 || _text.Substring(index, 1) == "\n" ? 1 : 0);
                            int i = index + nSkip;
                            for (int nCount = 0; i < GetValidLength(_text); i++, nCount++)
                            {
                                if (!_bnowrap && nCount >= NumPerRows)
                                    break;
                                if (_text.Substring(i, 1) == "\n")
                                    break;
                            }
                            index = i;
                            index--;
                        }
                        index = Math.Max(index, beginPoint);
                        index = Math.Min(index, GetValidLength(_text) - 1);

                        // lingPoint.X is never moved inside this loop. It keeps the block position
                        // computed before it, and only the Y origin is reset per column.
                        lingPoint.Y = Margin7.Top * zoom;

                        float ExtraCharSpace = 0;

                        if (!IsFixCharNum)
                        {
                            // Places the column inside the usable height. Left means top, right
                            // means bottom.
                            switch (_enumVertical)
                            {
                                case ItiTextAlignment.left:
                                    lingPoint.Y = Margin7.Top * zoom;
                                    break;
                                case ItiTextAlignment.centre:
                                    lingPoint.Y = Margin7.Top * zoom + (size.Height - (Margin7.Top + Margin7.Height) * zoom) / 2
                                        - ptPen.Y / 2f;
                                    break;
                                case ItiTextAlignment.right:
                                    // For bottom alignment the column ends at the bottom inset,
                                    // and an italic last character also subtracts its bound's Top.
                                    lingPoint.Y = (Margin7.Top * zoom + (size.Height - (Margin7.Top + Margin7.Height) * zoom) -
                                        ptPen.Y) - ((m_listFontStyle[index] & FontStyle.Italic) != FontStyle.Italic
                                        ? (0f) : (m_listFontBound[index].Top));
                                    break;
                                case ItiTextAlignment.justify:
                                    lingPoint.Y = Margin7.Top * zoom;
                                    if (index == beginPoint || (index - beginPoint == 1 && _text.Substring(beginPoint, 1) == "\n"))
                                    {
                                        lingPoint.Y = Margin7.Top * zoom + (size.Height - (Margin7.Top + Margin7.Height) * zoom) / 2
                                        - ptPen.Y / 2f;
                                    }
                                    // Justify shares the leftover height over the gaps between
                                    // characters, with the same single-character centring and
                                    // newline adjustment as rows.
                                    float fTmp = (Convert.ToSingle(size.Height - Margin7.Top * zoom - Margin7.Height * zoom) -
                                    ptPen.Y) - m_listFontBound[index].Top;
                                    ExtraCharSpace = fTmp / (index - beginPoint - (_text.Substring(beginPoint, 1) == "\n" ? 1 : 0));
                                    if (ExtraCharSpace < 0)
                                        ExtraCharSpace = 0;
                                    break;
                            }
                        }

                        ptPen.Y = 0;
                        if (!IsFixCharNum)
                            for (int cout = beginPoint; cout <= index; cout++)
                            {
                                if (cout == 0 || !(_text.Substring(cout, 1) == "\n"))
                                {
                                    if (tmpFont.lfFaceName != m_listFontName[cout] ||
                                        m_listFontSize[cout] != tmpFont.lfHeight || m_listFontStyle[cout] != tmpFont.GetStyle())
                                    {
                                        GDI.SelectObject(hDC, pOld);
                                        GDI.DeleteObject(tmpFont.hFont);
                                        tmpFont.hFont = IntPtr.Zero;
                                        tmpFont = ItiFont.CreateItiFont("@" + m_listFontName[cout],
                                            Convert.ToInt32(m_listFontSize[cout]), m_listFontStyle[cout]);
                                        pOld = GDI.SelectObject(hDC, tmpFont.hFont);
                                        fLineSp = tmpFont.GetLineSpacing(hDC, m_listFontStyle[cout]);
                                        tmpLS = tmpFont.GetCellDescent();
                                        tmpCA = tmpFont.GetCellAscent();
                                    }

                                    // The column spans from ptPen.X − fLineMax to ptPen.X, offset
                                    // by lingPoint.X. Each glyph is shifted so its left edge plus
                                    // its own descent share meets a common line. For example, with
                                    // fLineMax 20 and a share of 4, widths 20 and 10 at ratio 0.2
                                    // both reach R − 16. Newlines use no share.
                                    m_rtlistClips[cout] = new RectangleF((lingPoint.X + ptPen.X - fLineMax + fLineMaxUserSpacing) -
                                        m_listFontBound[cout].Width * (_text[cout] == '\n' ? 0 : tmpLS / fLineSp),
                                        (lingPoint.Y + ptPen.Y), m_listFontBound[cout].Width, m_listFontBound[cout].Height);

                                    // Moves down the column by the glyph height, the character
                                    // spacing and any justify spacing.
                                    if (m_listFontBound[cout].Height > 0)
                                        ptPen.Y += m_listFontBound[cout].Height + _chardis * zoom + ExtraCharSpace;
                                    // A newline before this character collapses to zero height at
                                    // its position.
                                    if (cout > 1 && _text.Substring(cout - 1, 1) == "\n")
                                    {
                                        m_rtlistClips[cout - 1] = new RectangleF(m_rtlistClips[cout].Location, new SizeF(m_rtlistClips[cout].Size.Width, 0));
                                    }
                                }
                            }
                        else
                        {
                            int tmpSpace = 0;
                            if (_enumVertical == ItiTextAlignment.right)
                            {
                                // tmpSpace is the cell row of the column's first character. Bottom
                                // alignment skips the unused cells, counted as for rows.
                                tmpSpace = NumPerRows - (index - beginPoint) - (_text.Substring(beginPoint, 1) == "\n" ? 0 : 1);
                            }

                            for (int cout = beginPoint; cout <= index; cout++)
                            {
                                if (!(_text.Substring(cout, 1) == "\n"))
                                {
                                    if (tmpFont.lfFaceName != m_listFontName[cout] ||
                                        m_listFontSize[cout] != tmpFont.lfHeight || m_listFontStyle[cout] != tmpFont.GetStyle())
                                    {
                                        GDI.SelectObject(hDC, pOld);
                                        GDI.DeleteObject(tmpFont.hFont);
                                        tmpFont.hFont = IntPtr.Zero;
                                        tmpFont = ItiFont.CreateItiFont("@" + m_listFontName[cout],
                                            Convert.ToInt32(m_listFontSize[cout]), m_listFontStyle[cout]);
                                        pOld = GDI.SelectObject(hDC, tmpFont.hFont);
                                        fLineSp = tmpFont.GetLineSpacing(hDC, m_listFontStyle[cout]);
                                        tmpLS = tmpFont.GetCellDescent();
                                        tmpCA = tmpFont.GetCellAscent();
                                    }

                                    PointF CharPos = new PointF(0, 0);
                                    CharPos.Y = (massSize.Height - m_listFontBound[cout].Height) / 2;
                                    CharPos.X = (massSize.Width - m_listFontBound[cout].Width) / 2;
                                    // Counts columns from the right inset, cell column nFirstRow
                                    // being the (nFirstRow + 1)-th from the right. For example,
                                    // width 300, Margin7.Width 10, zoom 1 and a cell width of 30
                                    // put column 0 at x 260. The glyph is centred in its cell.
                                    m_rtlistClips[cout] = (new RectangleF(
                                        Convert.ToInt32(Size.Width - Margin7.Width * zoom - (nFirstRow + 1) * massSize.Width + CharPos.X),
                                        Convert.ToInt32(Margin7.Top * zoom + tmpSpace * massSize.Height + CharPos.Y),
                                        m_listFontBound[cout].Width,
                                        m_listFontBound[cout].Height));


                                    // The fixed clip is the full grid cell of this character.
                                    m_rtlistFixClips[cout] = (new RectangleF(
                                        Convert.ToInt32(Size.Width - Margin7.Width * zoom - (nFirstRow + 1) * massSize.Width),
                                        Convert.ToInt32(Margin7.Top * zoom + tmpSpace * massSize.Height),
                                        massSize.Width,
                                        massSize.Height));

                                    // In fixed-count mode an opening newline collapses to zero
                                    // height, checked from position 1.
                                    if (cout > 0 && _text.Substring(cout - 1, 1) == "\n")
                                    {
                                        m_rtlistClips[cout - 1] = new RectangleF(m_rtlistClips[cout].Location,
                                            new SizeF(m_rtlistClips[cout].Size.Width, 0));
                                        m_rtlistFixClips[cout - 1] = new RectangleF(m_rtlistFixClips[cout].Location,
                                            new SizeF(m_rtlistFixClips[cout].Size.Width, 0));
                                    }
                                    tmpSpace += 1;
                                }
                            }
                            //第一行新行
                            if (beginPoint == 0)
                            {
                                // For the first column, ptPen.X becomes the leftmost glyph
                                // right edge before a cell width is subtracted below.
                                ptPen.X = m_rtlistClips[0].Right;
                                for (int cc = 1; cc <= index; cc++)
                                {
                                    if (ptPen.X > m_rtlistClips[cc].Right)
                                    {
                                        ptPen.X = m_rtlistClips[cc].Right;
                                    }
                                }
                            }
                        }

                        // Moves left by the column width, which includes the column gap from the
                        // second column on, or by one cell.
                        if (!IsFixCharNum)
                            ptPen.X -= fLineMax;
                        else
                            ptPen.X = ptPen.X - MassSize.Width;

                        // index becomes the column's exclusive end, and lingPoint.Y moves to the
                        // top, middle or bottom for any empty columns that follow.
                        index += 1;
                        switch (_enumVertical)
                        {
                            case ItiTextAlignment.left:
                                lingPoint.Y = Margin7.Top * zoom;
                                break;
                            case ItiTextAlignment.centre:
                            case ItiTextAlignment.justify:
                                lingPoint.Y = Margin7.Top * zoom + (size.Height - (Margin7.Top + Margin7.Height) * zoom) / 2;
                                break;
                            case ItiTextAlignment.right:
                                lingPoint.Y = Margin7.Top * zoom + (size.Height - (Margin7.Top + Margin7.Height) * zoom);
                                break;
                        }

                        // Records the column's end the same way rows are recorded.
                        m_lineEndNumber.Add(index);

                        nCout++;
                        nFirstRow++;
                        //换行
                        while (index < _text.Length && _text.Substring(index, 1) == "\n")
                        {
                            if ((index != _text.Length - 1) && !(_text.Substring(index + 1, 1) == "\n"))
                                break;
                            m_rtlistClips[index] = new RectangleF((lingPoint.X + ptPen.X) - m_listFontBound[index].Width -
                                (_enumHorzontal == ItiTextAlignment.justify ? lineSpace : _linespace * zoom),
                                lingPoint.Y, m_listFontBound[index].Width, 0);
                            if (!IsFixCharNum)
                                ptPen.X -= m_listFontBound[index].Width +
                                    (_enumHorzontal == ItiTextAlignment.justify ? lineSpace : _linespace * zoom);
                            else
                                ptPen.X = ptPen.X - MassSize.Width;
                            index++;


                            m_lineEndNumber.Add(index);

                            nCout++;
                            nFirstRow++;
                        }
                        // The next column starts at the first unconsumed index.
                        beginPoint = index;
                    }
                    // Restores the original font and deletes the last vertical font handle.
                    if (tmpFont != null)
                    {
                        GDI.SelectObject(hDC, pOld);
                        GDI.DeleteObject(tmpFont.hFont);
                        tmpFont.hFont = IntPtr.Zero;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure during layout is logged and swallowed. The lists may then be only
                // partly filled, with the remaining entries still empty rectangles.
                ItiApp.WriteBJYLogFile(e.ToString());
            }
            finally
            {
                // Runs on every exit from the try block, so the device context taken by GetHdc is
                // handed back.
                ReleaseHdc();
            }
        }
    }
}
