/*
 * Computes where each character of the text will sit and stores one rectangle per character in
 * m_rtlistClips. In fixed-count mode it also stores each character's grid cell in m_rtlistFixClips
 * and sets m_bIsOverflow when the text does not fit. If the text bound is empty or the
 * per-character bound list is out of step with the text, ConfirmRegion is called first so that
 * m_listFontBound has one entry per character. A horizontal branch lays lines out top to bottom
 * and a vertical branch lays columns out right to left. Each branch picks a line's break by size,
 * newline and the can't-start and can't-end character lists, then places every character by
 * alignment. Throughout, a GDI font matching the current run is kept selected into the Graphics
 * HDC, and the previous font is restored before each created font is deleted.
 */
using System;
using System.Drawing;

namespace Selnodor.Objects
{
    partial class ItiRect
    {
        /// <summary>
        /// Returns nothing: all results go into m_rtlistClips, m_rtlistFixClips and m_bIsOverflow,
        /// which are rebuilt from scratch on every call.
        /// </summary>
        private void ArrangeText()  // 安排文字，这是最核心的函数之一，处理文字各种情况
        {
            // Cleared on every call. Only the fixed-count paths below set it again, either when a
            // no-wrap line holds more than NumPerRows characters or when a glyph is more than one
            // unit larger than its cell.
            m_bIsOverflow = false;

            // Runs before any read of m_hideTextArray. The loops below index that array once per
            // character, and a character whose entry is true is measured and placed while one
            // whose entry is false is skipped.
            CalcHideTextArray();

            IntPtr hDC = IntPtr.Zero;
            Graphics Graphics = null;
            try
            {
                // The cell size is read once for glyph centring in fixed mode; other steps read
                // MassSize again directly.
                SizeF szMass = MassSize;

                // 首先清除上一次的文字边框
                m_rtlistClips.Clear();
                // Both lists are cleared before the empty-text check, so empty text leaves them
                // empty and skips all layout.
                m_rtlistFixClips.Clear();

                // This return is inside the try, so the finally block runs, but it has nothing to
                // release because no Graphics or HDC has been taken yet.
                if (_text.Length < 1)
                    return;

                // Every later loop indexes m_listFontBound with character positions, so the list
                // must have one bound per character. A count mismatch or an empty text bound
                // triggers a fresh measurement first.
                if (m_rtTxtBound.IsEmpty || _text.Length != m_listFontBound.Count)
                {
                    ConfirmRegion();
                }

                // pt is the origin of the current line. In horizontal layout the block-level pass
                // sets pt.Y and each line sets pt.X; in vertical layout the roles swap.
                PointF pt = new PointF();

                // Only the HDC taken from this Graphics is used for measuring. The finally block
                // uses this reference to release the HDC if an exception leaves it held.
                Graphics = GetGraphics();

                // Extra gap between lines (or columns) used only with justify alignment on the
                // cross axis. It stays 0 for a single line.
                float fSpaceWork = 0;
                // The first pass sets the block's start on the cross axis. Here that is pt.Y for
                // horizontal text, since lines stack downward.
                if (!_bvertical) // 横排
                {
                    // Without a fixed character count, the vertical position depends on the
                    // measured text bound. With one, the grid simply starts at the top margin.
                    if (!IsFixCharNum)
                    {
                        switch (_enumVertical)
                        {
                            case ItiTextAlignment.left:
                                pt.Y = Margin7.Top;
                                break;
                            case ItiTextAlignment.centre:
                                // Centres the whole block in the space between the margins. For
                                // example, height 100, top 10, Margin7.Height 10 and text height
                                // 30 give 10 + 80/2 - 15 = 35.
                                pt.Y = Margin7.Top + ((_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2) - (m_rtTxtBound.Height / 2); // 居文档位置
                                break;
                            case ItiTextAlignment.right:
                                // The right value acts as bottom alignment on this axis, so the
                                // block's lower edge lands Margin7.Height above the bottom. For
                                // example, 100 - (30 + 10) = 60.
                                pt.Y = _szfsize.Height - (m_rtTxtBound.Height + Margin7.Height);
                                break;
                            case ItiTextAlignment.justify:
                                pt.Y = Margin7.Top;
                                // A single justified line has nothing to spread, so it is centred
                                // like the centre case.
                                if (m_nRows == 1)
                                {
                                    pt.Y = Margin7.Top + ((_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2) - (m_rtTxtBound.Height / 2); // 居文档位置
                                }
                                if (m_nRows != 1)
                                {
                                    // Spreads the leftover height over the m_nRows - 1 gaps. For
                                    // example, height 100, margins 10 and 10, and text height 50
                                    // in 4 rows give (80 - 50) / 3 = 10 extra per gap.
                                    fSpaceWork = (Convert.ToSingle(_szfsize.Height - (Margin7.Top + Margin7.Height)) - m_rtTxtBound.Height) / (m_nRows - 1);
                                }
                                // When the text is taller than the space, the quotient is negative
                                // and is clamped so lines never overlap more than their natural
                                // spacing.
                                if (fSpaceWork < 0)
                                    fSpaceWork = 0;
                                break;
                        }
                    }
                    else
                    {
                        // In fixed mode the grid always starts at the top margin; each line's row
                        // is chosen later by the row counter nJust.
                        pt.Y = Margin7.Top;
                    }
                }
                else
                {
                    // Vertical text stacks columns horizontally, so the block-level pass sets pt.X
                    // instead, using the same alignment formulas on the width.
                    if (!IsFixCharNum)
                    {
                        switch (_enumHorzontal)
                        {
                            case ItiTextAlignment.left:
                                pt.X = Margin7.Left;
                                break;
                            case ItiTextAlignment.centre:
                                // Centres the block horizontally. For example, width 200, left 10,
                                // Margin7.Width 10 and text width 60 give 10 + 90 - 30 = 70.
                                pt.X = Margin7.Left + ((_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2) - (m_rtTxtBound.Width / 2);
                                break;
                            case ItiTextAlignment.right:
                                // Puts the block's right edge at the right margin. For example, 10
                                // + 180 - 60 = 130.
                                pt.X = Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) - m_rtTxtBound.Width;
                                break;
                            case ItiTextAlignment.justify:
                                pt.X = Margin7.Left;
                                if (m_nRows == 1)
                                {
                                    pt.X = Margin7.Left + ((_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2) - (m_rtTxtBound.Width / 2);
                                }
                                if (m_nRows != 1)
                                {
                                    // Same justify spreading as the horizontal case, but the
                                    // leftover width is shared among the m_nRows - 1 gaps between
                                    // columns.
                                    fSpaceWork = (Convert.ToSingle(_szfsize.Width - (Margin7.Left + Margin7.Width)) - m_rtTxtBound.Width) / (m_nRows - 1);
                                }
                                if (fSpaceWork < 0)
                                    fSpaceWork = 0;
                                break;
                        }
                    }                   
                    else
                    {
                        pt.X = Margin7.Left;
                    }
                }

                // Both lists are pre-filled with one empty rectangle per character so the loops
                // can assign by index. Any index the loops never assign, such as a character whose
                // m_hideTextArray flag is false, keeps this empty rectangle.
                for (int i = 0; i < _text.Length; i++)
                {
                    m_rtlistClips.Add(new RectangleF());
                }

                // Only the fixed-count paths write cells into this list. In other modes every
                // entry stays empty.
                for (int i = 0; i < _text.Length; i++)
                {
                    m_rtlistFixClips.Add(new RectangleF());
                }

                // nStart and nEnd bound the characters of the line being placed. After each pass
                // both point at the first character of the next line.
                int nStart = 0; // 本次显示开始
                int nEnd = 0;   // 本次显示结束
                // In horizontal layout ptOff.X is the running offset within a line and ptOff.Y is
                // the height of the lines already placed. The vertical branch uses ptOff.Y within
                // a column and ptOff.X for the remaining width.
                PointF ptOff = new PointF();
                if (!_bvertical) // 横排
                {
                    float fLine = 0;
                    // The HDC stays held for the whole line loop, because fonts are selected into
                    // it while measuring. It is released just after the loop, and the finally
                    // block covers an exception that occurs first.
                    hDC = Graphics.GetHdc();
                    ItiFont it_font = null;
                    float fLinespace = 0;
                    float decent = 0;
                    float ascent = 0;
                    IntPtr hPrevFont = IntPtr.Zero;
                    // nEnd is still 0 here and the text is non-empty past the early return, so the
                    // starting font is built from the first character's name, size and style.
                    if (nEnd < _text.Length)
                    {
                        it_font = ItiFont.CreateItiFont(m_listFontName[nEnd], Convert.ToInt32(m_listFontSize[nEnd]), m_listFontStyle[nEnd]);
                        // SelectObject returns the previously selected font. It is kept in hPrevFont so
                        // it can be put back before the created font is deleted, because GDI
                        // objects should not be deleted while selected into a DC.
                        hPrevFont = Win32.GDI.SelectObject(hDC, it_font.hFont);
                        fLinespace = it_font.GetLineSpacing(hDC, m_listFontStyle[nEnd]);
                        ascent = it_font.GetCellAscent();
                        // Descent is derived as line spacing minus ascent. For example, spacing 20
                        // and ascent 16 give a descent of 4. The ratios descent/spacing and
                        // ascent/spacing later split each character's height around the baseline.
                        decent = fLinespace - it_font.GetCellAscent();
                    }
                    int nLines = GetLineCount();

                    int nJust = 0;
                    // With bottom alignment, the fixed-mode row counter starts NumOfRows - nLines
                    // rows down, so the last line lands in the bottom row.
                    if (_enumVertical == ItiTextAlignment.right)
                        nJust = NumOfRows - nLines;

                    int nIndex = 0;
                    // -1 means no line has been laid out yet. The scan start below turns it into
                    // index 0.
                    nEnd = -1;
                    // Each pass lays out one line: it finds the break, aligns the line, places its
                    // characters, then consumes any run of blank-line newlines.
                    while (nEnd < GetValidLength(_text))
                    {
                        // Tracks the largest descent share among the line's characters, so every
                        // character in the line sits on one common baseline.
                        float fMaxSpace = 0;
                        ptOff.X = 0;
                        if (!IsFixCharNum) // 当为非定宽时
                        {
                            int nTo;
                            // The scan begins at 0 on the first pass, and just past a newline when
                            // the line starts with one. Otherwise it begins at the index where the
                            // previous pass stopped.
                            for (nTo = nEnd + (nEnd < 0 || _text.Substring(nEnd, 1) == "\n" ? 1 : 0);
                                nTo < GetValidLength(_text);
                                nTo++)
                            {
                                // Breaks when adding this character would reach the space between
                                // the margins, unless auto font size or no-wrap is on. The nTo !=
                                // nStart test keeps at least one character on every line, however
                                // wide it is.
                                if ((!_bautofontsize) && (!_bnowrap) && (nTo != nStart) && (ptOff.X + m_listFontBound[nTo].Width >= _szfsize.Width - Margin7.Left - Margin7.Width))
                                {
                                    break;
                                }
                                // A newline always ends the line, and the newline itself is not
                                // counted in the line's width.
                                if (_text.Substring(nTo, 1) == "\n")
                                    break;

                                // Only characters whose flag is true add width, and a zero-width
                                // character also skips the _chardis spacing.
                                if (m_hideTextArray[nTo])
                                {
                                    if (m_listFontBound[nTo].Width > 0)
                                        ptOff.X += (m_listFontBound[nTo].Width + _chardis);
                                }
                            }

                            // 实现禁则功能 begin
                            if ((!_bautofontsize) && (!_bnowrap) && TypographyUseState && ItiRegistry.AutoValue.TypographyUseState)
                            {
                                // Moves the break backwards while the line would end on a
                                // can't-end character, or while the next line would start with a
                                // can't-start character. A break just before a newline or at the
                                // end of the text is never moved.
                                bool bContinue = true;
                                int nFind = nTo - 1;
                                while (bContinue && nFind >= nStart)
                                {
                                    bContinue = false;

                                    char chOne = _text[nFind];

                                    // For example, if the last character of the line is in
                                    // TypographyCantEndLine, nFind steps back so that character
                                    // moves to the next line. The check then repeats for the new
                                    // last character.
                                    if (nFind < _text.Length - 1 && (_text.Substring(nFind + 1, 1) != "\n") && ItiRegistry.AutoValue.TypographyCantEndLine.IndexOf(chOne) != -1) // 当收尾处于禁则时尾部进行跳转
                                    {
                                        nFind--;
                                        bContinue = true;
                                    }
                                    else if (nFind < _text.Length - 1 && (_text.Substring(nFind + 1, 1) != "\n")) // 当收头处于禁则时收头进行跳转
                                    {
                                        chOne = _text[nFind + 1];
                                        if (ItiRegistry.AutoValue.TypographyCantStartLine.IndexOf(chOne) != -1)
                                        {
                                            nFind--;
                                            bContinue = true;
                                        }
                                    }
                                }
                                // If stepping back ran past the line start, no legal break exists
                                // in this line and the width-based break is kept unchanged.
                                if (nFind >= nStart)
                                {
                                    nTo = nFind + 1;
                                }
                            }
                            // 实现禁则功能 end

                            ptOff.X = 0;
                            // The line height starts from the first character's height even if it
                            // is hidden. Taller visible characters raise it below.
                            fLine = m_listFontBound[nStart].Height;

                            // Second walk over the chosen range recomputes the line width, the
                            // tallest height and the largest descent share. It also switches the
                            // selected font whenever a character's name, size or style differs,
                            // because line spacing and descent come from that font.
                            for (; nEnd < nTo; nEnd++)
                            {
                                // On the first pass nEnd starts at -1, which is not a valid index
                                // and is skipped.
                                if (nEnd < 0)
                                {
                                    continue;
                                }

                                if (m_hideTextArray[nEnd])
                                {
                                    if (m_listFontBound[nEnd].Width > 0)
                                        ptOff.X += (m_listFontBound[nEnd].Width + _chardis);

                                    // The previous font is selected back before the current one is
                                    // deleted, and the new font is then selected. This keeps one
                                    // created font in use at a time.
                                    if (m_listFontName[nEnd] != it_font.lfFaceName || Convert.ToInt32(m_listFontSize[nEnd]) != it_font.lfHeight || m_listFontStyle[nEnd] != it_font.GetStyle())
                                    {
                                        if (hPrevFont != IntPtr.Zero)
                                        {
                                            Win32.GDI.SelectObject(hDC, hPrevFont);
                                        }
                                        Win32.GDI.DeleteObject(it_font.hFont);
                                        it_font.hFont = IntPtr.Zero;
                                        it_font = ItiFont.CreateItiFont(m_listFontName[nEnd], Convert.ToInt32(m_listFontSize[nEnd]), m_listFontStyle[nEnd]);
                                        hPrevFont = Win32.GDI.SelectObject(hDC, it_font.hFont);
                                        fLinespace = it_font.GetLineSpacing(hDC, m_listFontStyle[nEnd]);
                                        decent = fLinespace - it_font.GetCellAscent();
                                        ascent = it_font.GetCellAscent();
                                    }

                                    if (fLine < m_listFontBound[nEnd].Height)
                                    {
                                        fLine = m_listFontBound[nEnd].Height;
                                    }

                                    // The descent share scales with character height. For example,
                                    // height 20, descent 4 and spacing 20 give 4.
                                    if (fMaxSpace < m_listFontBound[nEnd].Height * decent / fLinespace)
                                    {
                                        fMaxSpace = m_listFontBound[nEnd].Height * decent / fLinespace;
                                    }
                                }
                            }
                            // Removes the spacing added after the last character. The clamp keeps
                            // an all-hidden line at width 0.
                            ptOff.X -= _chardis;
                            ptOff.X = Math.Max(0, ptOff.X);

                            // ptOff.Y is nonzero for every line after the first, so those lines
                            // include the line gap (justify spacing or _linespace) inside fLine.
                            if (ptOff.Y != 0)
                            {
                                fLine += (_enumVertical == ItiTextAlignment.justify ? fSpaceWork : _linespace);
                            }
                            // nEnd now equals nTo, so nEnd - 1 is the line's last character. If it
                            // is italic, a quarter of its font size is added to the width to cover
                            // the slant; for example, size 16 adds 4.
                            ptOff.X += (nEnd > 0 && (((m_listFontStyle[nEnd - 1]) & FontStyle.Italic) == FontStyle.Italic) ? m_listFontSize[nEnd - 1] / 4f : 0);
                            // Steps back from nTo, the first index past the line, to the line's
                            // last character.
                            nEnd--;
                        }
                        else if (IsFixCharNum) // 当为定宽换行时
                        {
                            // In fixed mode a line holds up to NumPerRows visible characters. The
                            // count stops early at a newline or the end of the text, and is
                            // unlimited when no-wrap is set.
                            int nTo = nEnd + (nEnd < 0 || _text.Substring(nEnd, 1) == "\n" ? 1 : 0);
                            int nCharOfLine = 0;
                            for (; nTo < GetValidLength(_text) && (_bnowrap || (!_bnowrap && nCharOfLine < NumPerRows)) && _text.Substring(nTo, 1) != "\n"; nTo++)
                            {
                                if (m_hideTextArray[nTo])
                                {
                                    nCharOfLine++;
                                }
                            }

                            // The count can pass NumPerRows only with no-wrap on, and that case is
                            // reported as overflow.
                            if (nCharOfLine > NumPerRows)
                            {
                                m_bIsOverflow = true;
                            }

                            // Same convention as the other branch: nEnd ends on the last character
                            // of the line.
                            nEnd = nTo;
                            nEnd--;
                        }

                        // Clamps nEnd to at least nStart and to at most the last index below
                        // GetValidLength(_text), so the placement loops stay in range.
                        nEnd = Math.Max(nEnd, nStart);
                        nEnd = Math.Min(nEnd, GetValidLength(_text) - 1);

                        // The line's own alignment uses ptOff.X, which now holds its measured
                        // width.
                        pt.X = Margin7.Left;
                        float fJust = 0;
                        if (!IsFixCharNum)
                        {
                            switch (_enumHorzontal)
                            {
                                case ItiTextAlignment.left:
                                    pt.X = Margin7.Left;
                                    break;
                                case ItiTextAlignment.centre:
                                    // For example, width 200, margins 10 and 10, and line width 60
                                    // give a line start of 10 + 90 - 30 = 70.
                                    pt.X = Margin7.Left + ((_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2) - (ptOff.X / 2); // 居文档位置
                                    break;
                                case ItiTextAlignment.right:
                                    pt.X = (Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) - ptOff.X) - ((m_listFontStyle[nEnd] & FontStyle.Italic) == FontStyle.Italic ? m_listFontBound[nEnd].Left : 0); // when this causes the last word moves beyond the document border, however, it can remove the withdraw part caused by italic when printing 
                                    break;
                                case ItiTextAlignment.justify:
                                    pt.X = Margin7.Left;

                                    // A line of one character, or a newline plus one character,
                                    // has no gap to widen and is centred instead.
                                    if (nEnd == nStart || (nEnd - nStart == 1 && _text.Substring(nStart, 1) == "\n")) // 当为一词时，做特殊处理
                                    {
                                        pt.X = Margin7.Left + ((_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2) - (ptOff.X / 2); // 居文档位置
                                    }

                                    // Shares the leftover width among the gaps between characters;
                                    // a leading newline is not counted as a gap. For example,
                                    // width 200, margins 10 and 10, line width 150, last bound
                                    // Left 0 and 6 characters give 30 / 5 = 6 extra per gap.
                                    // Negative results are clamped.
                                    fJust = (Convert.ToSingle(_szfsize.Width - (Margin7.Left + Margin7.Width)) - ptOff.X - m_listFontBound[nEnd].Left) / (nEnd - nStart - (_text.Substring(nStart, 1) == "\n" ? 1 : 0));
                                    if (fJust < 0)
                                        fJust = 0;
                                    break;
                            }
                        }

                        // ptOff.X is reused from here as the pen position along the line, starting
                        // from pt.X.
                        ptOff.X = 0;
                        if (!IsFixCharNum) // 当为非定宽时
                        {
                            // Final placement pass for the line, advancing by width plus _chardis
                            // plus the justify share fJust.
                            for (int i = nStart; i <= nEnd; i++)
                            {
                                if (m_hideTextArray[i])
                                {
                                    // A newline that opens a line gets its rectangle later from
                                    // the character after it. Only index 0 is placed here even
                                    // when it is a newline.
                                    if ((i == 0) || ((!(_text.Substring(i, 1) == "\n"))))
                                    {
                                        if (m_listFontName[i] != it_font.lfFaceName || Convert.ToInt32(m_listFontSize[i]) != it_font.lfHeight || m_listFontStyle[i] != it_font.GetStyle())
                                        {
                                            if (hPrevFont != IntPtr.Zero)
                                            {
                                                Win32.GDI.SelectObject(hDC, hPrevFont);
                                            }
                                            Win32.GDI.DeleteObject(it_font.hFont);
                                            it_font.hFont = IntPtr.Zero;
                                            it_font = ItiFont.CreateItiFont(m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]);
                                            hPrevFont = Win32.GDI.SelectObject(hDC, it_font.hFont);
                                            fLinespace = it_font.GetLineSpacing(hDC, m_listFontStyle[i]);
                                            // This path reads the descent directly from the font
                                            // instead of deriving it from spacing minus ascent.
                                            decent = it_font.GetCellDescent();
                                            ascent = it_font.GetCellAscent();
                                        }

                                        // Top equals line origin plus fLine (the baseline before
                                        // descent) minus fMaxSpace, minus the character's ascent
                                        // share. For example, fLine 24, fMaxSpace 4, height 20,
                                        // ascent 16 and spacing 20 give an offset of 24 - 4 - 16 =
                                        // 4. Positions are rounded to whole units.
                                        m_rtlistClips[i] = new RectangleF(Convert.ToInt32(pt.X + ptOff.X), Convert.ToInt32(pt.Y + ptOff.Y + fLine - fMaxSpace - m_listFontBound[i].Height * (_text[i] == '\n' ? 1 : (ascent / fLinespace))), m_listFontBound[i].Width, m_listFontBound[i].Height); // 辅助计算rect


                                        if (m_listFontBound[i].Width > 0)
                                            ptOff.X += (m_listFontBound[i].Width + _chardis + fJust);

                                        // A newline just before this character gets a zero-width
                                        // rectangle at this character's position, so it sits at
                                        // the start of the line it breaks into.
                                        if (i > 0 && _text.Substring(i - 1, 1) == "\n")
                                        {
                                            m_rtlistClips[i - 1] = new RectangleF(m_rtlistClips[i].Location, new SizeF(0, m_rtlistClips[i].Size.Height));
                                        }
                                    }
                                }
                            }
                        }
                        else // 当为定宽时
                        {
                            // nJust1 is the column index within the fixed grid row. Left alignment
                            // starts at column 0.
                            int nJust1 = 0;
                            if (_enumHorzontal == ItiTextAlignment.right)
                            {
                                int nNumChar = 0;
                                for (int i = nStart; i <= nEnd; i++)
                                {
                                    if (!m_hideTextArray[i])
                                        nNumChar++;
                                }
                                // Right alignment shifts the row so its last visible character
                                // lands in column NumPerRows - 1. For example, NumPerRows 10 and
                                // four visible characters with no leading newline give 10 - 3 - 1
                                // = 6, which uses cells 6 to 9.
                                nJust1 = NumPerRows - (nEnd - nStart - nNumChar) - (_text.Substring(nStart, 1) == "\n" ? 0 : 1);
                            }

                            for (int i = nStart; i <= nEnd; i++)
                            {
                                if (m_hideTextArray[i])
                                {
                                    if ((!(_text.Substring(i, 1) == "\n")))
                                    {
                                        if (m_listFontName[i] != it_font.lfFaceName || Convert.ToInt32(m_listFontSize[i]) != it_font.lfHeight || m_listFontStyle[i] != it_font.GetStyle())
                                        {
                                            if (hPrevFont != IntPtr.Zero)
                                            {
                                                Win32.GDI.SelectObject(hDC, hPrevFont);
                                            }
                                            Win32.GDI.DeleteObject(it_font.hFont);
                                            it_font.hFont = IntPtr.Zero;
                                            it_font = ItiFont.CreateItiFont(m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]);
                                            hPrevFont = Win32.GDI.SelectObject(hDC, it_font.hFont);
                                            fLinespace = it_font.GetLineSpacing(hDC, m_listFontStyle[i]);
                                            decent = it_font.GetCellDescent();
                                            ascent = it_font.GetCellAscent();
                                        }

                                        // 为了达到定宽时 X Y 能设定
                                        PointF ptBias = new PointF(0, 0);
                                        // Centres the glyph inside its cell. For example, cell 24
                                        // and glyph 20 give a bias of 2 on each side.
                                        ptBias.Y = (szMass.Height - m_listFontBound[i].Height) / 2;
                                        ptBias.X = (szMass.Width - m_listFontBound[i].Width) / 2;

                                        // The column comes from nJust1 and the row from the row
                                        // counter nJust, both counted in cell widths and heights
                                        // from the line origin.
                                        m_rtlistClips[i] = new RectangleF(Convert.ToInt32(pt.X + nJust1 * szMass.Width + ptBias.X), Convert.ToInt32(pt.Y + nJust * szMass.Height + ptBias.Y), m_listFontBound[i].Width, m_listFontBound[i].Height); // 辅助计算rect

                                        // The cell itself, anchored to the margins, so it is the
                                        // full grid slot rather than the centred glyph.
                                        m_rtlistFixClips[i] = new RectangleF(Convert.ToInt32(Margin7.Left + nJust1 * szMass.Width), Convert.ToInt32(Margin7.Top + nJust * szMass.Height), szMass.Width, szMass.Height);

                                        // One unit of tolerance allows for the rounding above. A
                                        // glyph larger than its cell by more than that marks
                                        // overflow.
                                        if ((MassSize.Width + 1 < m_rtlistClips[i].Width) || (MassSize.Height + 1 < m_rtlistClips[i].Height))
                                        {
                                            m_bIsOverflow = true;
                                        }

                                        // Same newline handling as the non-fixed path, applied to
                                        // both the glyph and the cell lists.
                                        if (i > 0 && _text.Substring(i - 1, 1) == "\n")
                                        {
                                            m_rtlistClips[i - 1] = new RectangleF(m_rtlistClips[i].Location, new SizeF(0, m_rtlistClips[i].Size.Height));
                                            m_rtlistFixClips[i - 1] = new RectangleF(m_rtlistFixClips[i].Location, new SizeF(0, m_rtlistFixClips[i].Size.Height));
                                        }

                                        nJust1++;
                                    }
                                }
                            }

                            // On the first line, ptOff.Y starts from the largest glyph top in that
                            // line. In fixed mode ptOff.Y is then used only for the blank-line
                            // rectangles below.
                            if (nStart == 0)
                            {
                                ptOff.Y = m_rtlistClips[0].Top;
                                for (int i = 1; i <= nEnd; i++)
                                {
                                    if (ptOff.Y < m_rtlistClips[i].Top)
                                    {
                                        ptOff.Y = m_rtlistClips[i].Top;
                                    }
                                }
                            }
                        }

                        // Advances to the next line: by fLine, which already includes the gap
                        // above it, or by one cell height in fixed mode.
                        if (!IsFixCharNum)
                        {
                            ptOff.Y += fLine;
                        }
                        else
                        {
                            ptOff.Y += MassSize.Height;
                        }

                        // nEnd now points at the first character after the line, which is the
                        // newline that ended it if there was one.
                        nEnd++;
                        // pt.X is set here only for the zero-width blank-line rectangles placed
                        // next.
                        switch (_enumHorzontal)
                        {
                            case ItiTextAlignment.left:
                                pt.X = Margin7.Left;
                                break;

                            case ItiTextAlignment.centre:
                            case ItiTextAlignment.justify:
                                pt.X = Margin7.Left + ((_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2);
                                break;

                            case ItiTextAlignment.right:
                                pt.X = Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width));
                                break;
                        }

                        nIndex++;
                        // The row counter moves down one row per line and once more for each blank
                        // line below.
                        nJust++;


                        // A newline is consumed here only if another newline follows it or it is
                        // the last character. Otherwise it stays as the opening character of the
                        // next line. For example, in "ab\n\n\ncd" the newline at index 2 is
                        // consumed, and the one at 3 starts the line "cd".
                        while (nEnd < _text.Length && _text.Substring(nEnd, 1) == "\n")
                        {
                            if (nEnd != _text.Length - 1 && _text.Substring(nEnd + 1, 1) != "\n")
                                break;

                            // Each consumed newline gets a zero-width rectangle one line gap
                            // lower. Here _linespace is multiplied by the document zoom unless the
                            // app is processing a command line.
                            m_rtlistClips[nEnd] = new RectangleF(Convert.ToInt32(pt.X), Convert.ToInt32(pt.Y + ptOff.Y + (_enumVertical == ItiTextAlignment.justify ? fSpaceWork : _linespace * (ItiApp.IsProcessCommandLine ? 1f : ItiApp.MainFrame.Document.m_fZoom))), 0, m_listFontBound[nEnd].Height);
                            if (!IsFixCharNum)
                            {
                                // Advances by the newline's height plus the same gap. In fixed
                                // mode the advance is one cell height.
                                ptOff.Y += (m_listFontBound[nEnd].Height + (_enumVertical == ItiTextAlignment.justify ? fSpaceWork : _linespace * (ItiApp.IsProcessCommandLine ? 1f : ItiApp.MainFrame.Document.m_fZoom)));
                            }
                            else
                            {
                                ptOff.Y += MassSize.Height;
                            }
                            nEnd++;
                            nIndex++;
                            nJust++;
                        }

                        // The next line begins where this pass stopped.
                        nStart = nEnd;
                    }

                    // Before the HDC is released, the original font is restored and the last
                    // created font is deleted. Setting hDC to zero keeps the finally block
                    // from releasing it a second time.
                    if (hPrevFont != IntPtr.Zero)
                    {
                        Win32.GDI.SelectObject(hDC, hPrevFont);
                    }
                    if (it_font != null)
                    {
                        Win32.GDI.DeleteObject(it_font.hFont);
                        it_font.hFont = IntPtr.Zero;
                    }
                    Graphics.ReleaseHdc(hDC);
                    hDC = IntPtr.Zero;
                }

                else // 纵排
                {
                    // Holds the width of the current column, including the gap after earlier
                    // columns.
                    float fColumnWidth = 0;

                    // Columns are placed right to left, so ptOff.X starts at the right edge of the
                    // text (or of the object in fixed mode) and shrinks after each column.
                    if (!IsFixCharNum)
                    {
                        ptOff.X = m_rtTxtBound.Width;
                    }
                    else
                    {
                        ptOff.X = Size.Width;
                    }

                    // With several columns, justify starts from the full width between the margins
                    // so the columns spread across it. Other alignments start from the text bound
                    // width.
                    if (!IsFixCharNum && m_nRows > 1)
                        ptOff.X = (_enumHorzontal == ItiTextAlignment.justify ? _szfsize.Width - (Margin7.Left + Margin7.Width) : m_rtTxtBound.Width);

                    hDC = Graphics.GetHdc();

                    ItiFont it_font = null;
                    float fLinespace = 0;
                    float nDecent = 0;
                    IntPtr hPrevFont = IntPtr.Zero;
                    if (nEnd < _text.Length)
                    {
                        // Prefixing the face name with "@" asks GDI for the font's
                        // vertical-writing form, and every font created in this branch uses it.
                        it_font = ItiFont.CreateItiFont("@" + m_listFontName[nEnd], Convert.ToInt32(m_listFontSize[nEnd]), m_listFontStyle[nEnd]);
                        hPrevFont = Win32.GDI.SelectObject(hDC, it_font.hFont);
                        fLinespace = it_font.GetLineSpacing(hDC, m_listFontStyle[nEnd]);
                        it_font.GetCellAscent();
                        nDecent = it_font.GetCellDescent();
                    }
                    int nLines = GetLineCount();

                    // Columns count from the right. Left alignment starts the column counter at
                    // NumOfRows - nLines, so the last column lands at the far left.
                    int nJust = 0;
                    if (_enumHorzontal == ItiTextAlignment.left)
                        nJust = NumOfRows - nLines;

                    int nIndex = 0;
                    nEnd = -1;
                    while (nEnd < GetValidLength(_text))
                    {
                        float fMaxSpace = 0;
                        ptOff.Y = 0;
                        if (!IsFixCharNum) // 当为非定宽时
                        {
                            int nTo;
                            // The scan mirrors the horizontal one, but its upper bound here is
                            // _text.Length rather than GetValidLength(_text).
                            for (nTo = nEnd + (nEnd < 0 || _text.Substring(nEnd, 1) == "\n" ? 1 : 0);
                                nTo < _text.Length;
                                nTo++)
                            {
                                // Breaks on the accumulated height against the space between the
                                // top and bottom margins. The nTo != nStart test keeps at least
                                // one character per column.
                                if ((!_bautofontsize) && (!_bnowrap) && (nTo != nStart) && (ptOff.Y + m_listFontBound[nTo].Height >= _szfsize.Height - Margin7.Top - Margin7.Height))
                                {
                                    break;
                                }
                                if (_text.Substring(nTo, 1) == "\n")
                                    break;

                                if (m_hideTextArray[nTo])
                                {
                                    if (m_listFontBound[nTo].Height > 0)
                                        ptOff.Y += (m_listFontBound[nTo].Height + _chardis);
                                }
                            }

                            // 实现禁则功能 begin
                            if ((!_bautofontsize) && (!_bnowrap) && TypographyUseState && ItiRegistry.AutoValue.TypographyUseState)
                            {
                                // Same can't-start and can't-end break adjustment as the
                                // horizontal branch, applied to columns.
                                bool bContinue = true;
                                int nFind = nTo - 1;
                                while (bContinue && nFind >= nStart)
                                {
                                    bContinue = false;

                                    char chOne = _text[nFind];

                                    if (nFind < _text.Length - 1 && (_text.Substring(nFind + 1, 1) != "\n") && ItiRegistry.AutoValue.TypographyCantEndLine.IndexOf(chOne) != -1) // 当收尾处于禁则时尾部进行跳转
                                    {
                                        nFind--;
                                        bContinue = true;
                                    }
                                    else if (nFind < _text.Length - 1 && (_text.Substring(nFind + 1, 1) != "\n")) // 当收头处于禁则时收头进行跳转
                                    {
                                        chOne = _text[nFind + 1];
                                        if (ItiRegistry.AutoValue.TypographyCantStartLine.IndexOf(chOne) != -1)
                                        {
                                            nFind--;
                                            bContinue = true;
                                        }
                                    }
                                }
                                if (nFind >= nStart)
                                {
                                    nTo = nFind + 1;
                                }
                            }
                            // 实现禁则功能 end

                            ptOff.Y = 0;
                            // The column width starts from the first character's width and grows
                            // to the widest visible character.
                            fColumnWidth = m_listFontBound[nStart].Width;

                            for (; nEnd < nTo; nEnd++)
                            {
                                if (nEnd < 0)
                                {
                                    continue;
                                }

                                if (m_hideTextArray[nEnd])
                                {
                                    if (m_listFontBound[nEnd].Height > 0)
                                        ptOff.Y += (m_listFontBound[nEnd].Height + _chardis);

                                    if ((it_font.lfFaceName != m_listFontName[nEnd]) || Convert.ToInt32(m_listFontSize[nEnd]) != it_font.lfHeight || m_listFontStyle[nEnd] != it_font.GetStyle())
                                    {
                                        if (hPrevFont != IntPtr.Zero)
                                        {
                                            Win32.GDI.SelectObject(hDC, hPrevFont);
                                        }
                                        Win32.GDI.DeleteObject(it_font.hFont);
                                        it_font.hFont = IntPtr.Zero;
                                        it_font = ItiFont.CreateItiFont("@" + m_listFontName[nEnd], Convert.ToInt32(m_listFontSize[nEnd]), m_listFontStyle[nEnd]);
                                        hPrevFont = Win32.GDI.SelectObject(hDC, it_font.hFont);
                                        fLinespace = it_font.GetLineSpacing(hDC, m_listFontStyle[nEnd]);
                                        nDecent = it_font.GetCellDescent();
                                        it_font.GetCellAscent();
                                    }

                                    if (fColumnWidth < m_listFontBound[nEnd].Width)
                                    {
                                        fColumnWidth = m_listFontBound[nEnd].Width;
                                    }

                                    // The descent share is scaled by character width here, because
                                    // the "@" font's descent lies across the column.
                                    if (fMaxSpace < m_listFontBound[nEnd].Width * nDecent / fLinespace)
                                    {
                                        fMaxSpace = m_listFontBound[nEnd].Width * nDecent / fLinespace;
                                    }
                                }
                            }
                            ptOff.Y -= _chardis;
                            ptOff.Y = Math.Max(0, ptOff.Y);

                            // The column gap is added to every column whose ptOff.X differs from
                            // this reference width. This excludes the first column when ptOff.X
                            // began at that width.
                            if (ptOff.X != (_enumHorzontal == ItiTextAlignment.justify ? _szfsize.Width - (Margin7.Left + Margin7.Width) : m_rtTxtBound.Width))
                            {
                                fColumnWidth += (_enumHorzontal == ItiTextAlignment.justify ? fSpaceWork : _linespace);
                            }
                            // An italic last character lengthens the column by a quarter of its
                            // font size.
                            ptOff.Y += (nEnd > 0 && (((m_listFontStyle[nEnd - 1]) & FontStyle.Italic) == FontStyle.Italic) ? m_listFontSize[nEnd - 1] / 4f : 0);
                            // Same convention as the horizontal branch: nEnd ends on the last
                            // character of the column.
                            nEnd--;
                        }

                        else if (IsFixCharNum)
                        {
                            int nTo = nEnd + (nEnd < 0 || _text.Substring(nEnd, 1) == "\n" ? 1 : 0);
                            int nCharOfLine = 0;
                            for (; nTo < GetValidLength(_text) && (_bnowrap || (!_bnowrap && nCharOfLine < NumPerRows)) && _text.Substring(nTo, 1) != "\n"; nTo++)
                            {
                                if (m_hideTextArray[nTo])
                                {
                                    nCharOfLine++;
                                }
                            }

                            if (nCharOfLine > NumPerRows)
                            {
                                m_bIsOverflow = true;
                            }

                            nEnd = nTo;
                            nEnd--;
                        }

                        // Clamps nEnd to the range nStart to the last valid index, as in the
                        // horizontal branch.
                        nEnd = Math.Max(nEnd, nStart);
                        nEnd = Math.Min(nEnd, GetValidLength(_text) - 1);

                        // The column's own vertical alignment uses ptOff.Y, which now holds the
                        // measured column length.
                        pt.Y = Margin7.Top;
                        float fJust = 0;

                        if (!IsFixCharNum)
                        {
                            switch (_enumVertical)
                            {
                                case ItiTextAlignment.left:
                                    pt.Y = Margin7.Top;
                                    break;
                                case ItiTextAlignment.centre:
                                    pt.Y = Margin7.Top + ((_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2) - (ptOff.Y / 2); // 居文档位置
                                    break;
                                case ItiTextAlignment.right:
                                    pt.Y = (Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height)) - ptOff.Y) - ((m_listFontStyle[nEnd] & FontStyle.Italic) == FontStyle.Italic ? m_listFontBound[nEnd].Top : 0); // when this causes the last word moves beyond the document border, however, it can remove the withdraw part caused by italic when printing 
                                    break;
                                case ItiTextAlignment.justify:
                                    pt.Y = Margin7.Top;

                                    if (nEnd == nStart || (nEnd - nStart == 1 && _text.Substring(nStart, 1) == "\n")) // 当为一词时，做特殊处理
                                    {
                                        pt.Y = Margin7.Top + ((_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2) - (ptOff.Y / 2); // 居文档位置
                                    }

                                    // Shares the leftover height among the gaps in the column. For
                                    // example, height 300, margins 10 and 10, length 200, last
                                    // bound Top 0 and 5 characters give 80 / 4 = 20.
                                    fJust = (Convert.ToSingle(_szfsize.Height - Margin7.Top - Margin7.Height) - ptOff.Y - m_listFontBound[nEnd].Top) / (nEnd - nStart - (_text.Substring(nStart, 1) == "\n" ? 1 : 0));
                                    if (fJust < 0)
                                        fJust = 0;
                                    break;
                            }
                        }

                        ptOff.Y = 0;
                        if (!IsFixCharNum) // 当为非定宽时
                        {
                            for (int i = nStart; i <= nEnd; i++)
                            {
                                if (m_hideTextArray[i])
                                {
                                    if ((i == 0) || ((!(_text.Substring(i, 1) == "\n"))))
                                    {
                                        if (it_font.lfFaceName != m_listFontName[i] || m_listFontSize[i] != it_font.lfHeight || m_listFontStyle[i] != it_font.GetStyle())
                                        {
                                            if (hPrevFont != IntPtr.Zero)
                                            {
                                                Win32.GDI.SelectObject(hDC, hPrevFont);
                                            }
                                            Win32.GDI.DeleteObject(it_font.hFont);
                                            it_font.hFont = IntPtr.Zero;
                                            it_font = ItiFont.CreateItiFont("@" + m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]);
                                            hPrevFont = Win32.GDI.SelectObject(hDC, it_font.hFont);
                                            fLinespace = it_font.GetLineSpacing(hDC, m_listFontStyle[i]);
                                            nDecent = it_font.GetCellDescent();
                                            it_font.GetCellAscent();
                                        }

                                        // X starts at the column's left edge (pt.X + ptOff.X -
                                        // fColumnWidth), shifts by fMaxSpace, then subtracts the
                                        // character's own descent share. For example, 10 + 200 -
                                        // 24 + 4 - 4 = 186. A newline has no descent share.
                                        m_rtlistClips[i] = new RectangleF(Convert.ToInt32(pt.X + ptOff.X - fColumnWidth + fMaxSpace - m_listFontBound[i].Width * (_text[i] == '\n' ? 0 : (nDecent / fLinespace))), Convert.ToInt32(pt.Y + ptOff.Y), m_listFontBound[i].Width, m_listFontBound[i].Height); // 辅助计算rect

                                        if (m_listFontBound[i].Height > 0)
                                            ptOff.Y += (m_listFontBound[i].Height + _chardis + fJust);

                                        if (i > 0 && _text.Substring(i - 1, 1) == "\n")
                                        {
                                            // A newline before this character gets a zero-height
                                            // rectangle at the top of the column it starts.
                                            m_rtlistClips[i - 1] = new RectangleF(m_rtlistClips[i].Location, new SizeF(m_rtlistClips[i].Size.Width, 0));
                                        }
                                    }
                                }
                            }
                        }
                        else // 当为定宽时
                        {
                            int nJust1 = 0;
                            if (_enumVertical == ItiTextAlignment.right)
                            {
                                int nNumChar = 0;
                                for (int i = nStart; i <= nEnd; i++)
                                {
                                    if (!m_hideTextArray[i])
                                        nNumChar++;
                                }
                                // Bottom alignment on this axis shifts the column so its last
                                // character fills the bottom cell, using the same count as the
                                // horizontal right case.
                                nJust1 = NumPerRows - (nEnd - nStart - nNumChar) - (_text.Substring(nStart, 1) == "\n" ? 0 : 1);
                            }

                            for (int i = nStart; i <= nEnd; i++)
                            {
                                if (m_hideTextArray[i])
                                {
                                    if ((!(_text.Substring(i, 1) == "\n")))
                                    {
                                        if (it_font.lfFaceName != m_listFontName[i] || m_listFontSize[i] != it_font.lfHeight || m_listFontStyle[i] != it_font.GetStyle())
                                        {
                                            if (hPrevFont != IntPtr.Zero)
                                            {
                                                Win32.GDI.SelectObject(hDC, hPrevFont);
                                            }
                                            Win32.GDI.DeleteObject(it_font.hFont);
                                            it_font.hFont = IntPtr.Zero;
                                            it_font = ItiFont.CreateItiFont("@" + m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]);
                                            hPrevFont = Win32.GDI.SelectObject(hDC, it_font.hFont);
                                            fLinespace = it_font.GetLineSpacing(hDC, m_listFontStyle[i]);
                                            nDecent = it_font.GetCellDescent();
                                            it_font.GetCellAscent();
                                        }

                                        // 为了达到定宽时 X Y 能设定
                                        PointF ptBias = new PointF(0, 0);
                                        ptBias.Y = (szMass.Height - m_listFontBound[i].Height) / 2;
                                        ptBias.X = (szMass.Width - m_listFontBound[i].Width) / 2;

                                        // The column is counted leftward from the right margin.
                                        // For example, width 300, Margin7.Width 10, cell 20 and
                                        // nJust 0 give 270 plus the bias. The row is counted down
                                        // from the top margin by nJust1.
                                        m_rtlistClips[i] = new RectangleF(Convert.ToInt32(_szfsize.Width - Margin7.Width - (nJust + 1) * szMass.Width + ptBias.X), Convert.ToInt32(Margin7.Top + nJust1 * szMass.Height + ptBias.Y), m_listFontBound[i].Width, m_listFontBound[i].Height); // 辅助计算rect

                                        // The cell's X is computed from Size.Width, while the
                                        // glyph's X above uses _szfsize.Width.
                                        m_rtlistFixClips[i] = new RectangleF(Convert.ToInt32(Size.Width - Margin7.Width - (nJust + 1) * szMass.Width), Convert.ToInt32(Margin7.Top + nJust1 * szMass.Height), szMass.Width, szMass.Height);

                                        if ((MassSize.Width + 1 < m_rtlistClips[i].Width) || (MassSize.Height + 1 < m_rtlistClips[i].Height))
                                        {
                                            m_bIsOverflow = true;
                                        }

                                        if (i > 0 && _text.Substring(i - 1, 1) == "\n")
                                        {
                                            m_rtlistClips[i - 1] = new RectangleF(m_rtlistClips[i].Location, new SizeF(m_rtlistClips[i].Size.Width, 0));
                                            m_rtlistFixClips[i - 1] = new RectangleF(m_rtlistFixClips[i].Location, new SizeF(m_rtlistFixClips[i].Size.Width, 0));
                                        }

                                        nJust1++;
                                    }
                                }
                            }

                            // On the first column, ptOff.X becomes the smallest glyph right edge
                            // in that column. In fixed mode it then feeds only the blank-column
                            // rectangles below.
                            if (nStart == 0)
                            {
                                ptOff.X = m_rtlistClips[0].Right;
                                for (int i = 1; i <= nEnd; i++)
                                {
                                    if (ptOff.X > m_rtlistClips[i].Right)
                                    {
                                        ptOff.X = m_rtlistClips[i].Right;
                                    }
                                }
                            }
                        }

                        // Moves left by the column width (gap included), or by one cell width in
                        // fixed mode.
                        if (!IsFixCharNum)
                        {
                            ptOff.X -= fColumnWidth;
                        }
                        else
                        {
                            ptOff.X -= MassSize.Width;
                        }

                        nEnd++;

                        // pt.Y is set here only for the zero-height blank-column rectangles placed
                        // next.
                        switch (_enumVertical)
                        {
                            case ItiTextAlignment.left:
                                pt.Y = Margin7.Top;
                                break;

                            case ItiTextAlignment.centre:
                            case ItiTextAlignment.justify:
                                pt.Y = Margin7.Top + ((_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2);
                                break;

                            case ItiTextAlignment.right:
                                pt.Y = Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height));
                                break;
                        }

                        nIndex++;
                        nJust++;

                        // Same blank-column handling as the horizontal blank lines. Here each
                        // consumed newline gets a zero-height rectangle one column further left,
                        // and ptOff.X moves left by its width plus the zoom-scaled gap.
                        while (nEnd < _text.Length && _text.Substring(nEnd, 1) == "\n")
                        {
                            if (nEnd != _text.Length - 1 && _text.Substring(nEnd + 1, 1) != "\n")
                                break;

                            m_rtlistClips[nEnd] = new RectangleF(Convert.ToInt32(pt.X + ptOff.X - m_listFontBound[nEnd].Width - (_enumHorzontal == ItiTextAlignment.justify ? fSpaceWork : _linespace * (ItiApp.IsProcessCommandLine ? 1f : ItiApp.MainFrame.Document.m_fZoom))), Convert.ToInt32(pt.Y), m_listFontBound[nEnd].Width, 0);
                            if (!IsFixCharNum)
                            {
                                ptOff.X -= (m_listFontBound[nEnd].Width + (_enumHorzontal == ItiTextAlignment.justify ? fSpaceWork : _linespace * (ItiApp.IsProcessCommandLine ? 1f : ItiApp.MainFrame.Document.m_fZoom)));
                            }
                            else
                            {
                                ptOff.X -= MassSize.Width;
                            }
                            nEnd++;
                            nIndex++;
                            nJust++;
                        }

                        // The next column begins where this pass stopped.
                        nStart = nEnd;
                    }

                    // Same cleanup as the horizontal branch: restore, delete, release, then clear
                    // hDC so the finally block skips it.
                    if (hPrevFont != IntPtr.Zero)
                    {
                        Win32.GDI.SelectObject(hDC, hPrevFont);
                    }
                    if (it_font != null)
                    {
                        Win32.GDI.DeleteObject(it_font.hFont);
                        it_font.hFont = IntPtr.Zero;
                    }
                    Graphics.ReleaseHdc(hDC);
                    hDC = IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and goes no further; RepairFontListsAndRelayout lays the
                // text out again when its lists were broken. The finally block still releases the HDC
                // if it is held.
                ItiApp.WriteBJYLogFile(ex.ToString());
                RepairFontListsAndRelayout();
            }
            finally
            {
                // hDC is nonzero here only if an exception came after GetHdc and before the
                // branch's own release, so the HDC is released exactly once.
                if (Graphics != null)
                {
                    if (hDC != IntPtr.Zero)
                    {
                        Graphics.ReleaseHdc(hDC);
                        hDC = IntPtr.Zero;
                    }
                }
            }
        }
    }
}
