/*
 * Lays out every character of this frame's text by filling m_rtlistClips with one rectangle per
 * character, and m_rtlistFixClips with one grid cell per character in fixed-count mode, for either
 * horizontal or vertical writing. It reads the per-character lists prepared elsewhere (font names,
 * sizes, styles, m_listFontBound measurements and the m_hideTextArray flags). Free layout wraps
 * lines to the inner width and aligns or justifies them. Fixed layout centres each glyph in a
 * MassSize cell on a row and column grid. GDI fonts are selected into the Graphics HDC only to
 * read line spacing, ascent and descent for baseline alignment. Any failure is logged and handed
 * to RepairFontListsAndRelayout.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Win32;
using Selnodor;
using System.Linq;
using System.Xml.Linq;

namespace Selnodor.Objects
{
    partial class ItiHankoRect : Objects.ItiHankoDrawObject
    {

        /// <summary>
        /// Needs _text and the per-character lists indexed in step with it. On return, both clip
        /// lists hold exactly _text.Length entries, or none for empty text, and m_bIsOverflow
        /// reports whether a fixed-mode glyph or line did not fit. Entries that are never placed
        /// stay as empty rectangles.
        /// </summary>
        private void ArrangeText()
        {
            // Every later path can only set the flag to true, so it must start false on each run.
            m_bIsOverflow = false;    // 文字とび出し初期化
            // In every loop below, a true entry in m_hideTextArray marks a character to measure
            // and place. A false entry is skipped and keeps its empty rectangle.
            CalcHideTextArray();  // 隠し文字を設定するかの配列準備<-枠に収まり過ぎた場合に

            // Declared outside the try so the finally block can still release the device context
            // if an exception occurs while it is held. Zero means no HDC is currently held.
            System.IntPtr saveTextHdc = (IntPtr)0;  // Hdc退避用
            System.Drawing.Graphics g = null;       // Graphicsオブジェクト
            try
            {
                // One grid cell of the fixed-count layout, used later to centre each glyph inside
                // its cell.
                SizeF szClip = MassSize;                        // 文枠サイズの作成

                // Cleared so rectangles from an earlier layout never survive; both lists are
                // refilled below with one entry per character.
                m_rtlistClips.Clear();                          // 配置エリア一覧（非固定）
                m_rtlistFixClips.Clear();                       // 配置エリア一覧（固定）

                // Empty text leaves both lists empty and the overflow flag false. Graphics has not
                // been obtained yet, so the finally block has nothing to release.
                if (this._text.Length < 1) return;

                // 文字表示範囲の計算　領域計算して準備文字数と違っていたら最初からやりなおし
                if (m_rtTxtBound.IsEmpty || this._text.Length != this.m_listFontBound.Count)
                {
                    // All loops below index m_listFontBound by character position, so the
                    // measurements are rebuilt whenever the text bound is empty or their count no
                    // longer matches the text length.
                    ConfirmRegion();
                }

                // 文字サイズ計算　（文枠が０の時は未計算のはずなのでなにもしない）
                PointF ptDraw = new System.Drawing.PointF();    // 文字本体の描画座標

                // Its HDC is taken later in whichever writing branch runs and released before that
                // branch ends.
                g = this.GetGraphics();
                // Only the justify cases below set this; it stays zero for every other alignment
                // and in fixed mode.
                float linespace = 0.0F;

                // Picks the start coordinate of the whole text block across lines: Y for
                // horizontal writing, X for vertical writing. The position along each line is
                // chosen per line further down.
                if (!_bvertical)  // 横書きの時
                {
                    // 非固定サイズの場合の、縦方向の割り付けの計算
                    if (!IsFixCharNum)
                    {
                        // In this switch, left puts the block at the top margin and right at the
                        // bottom; Margin7.Height acts as the bottom margin.
                        switch (this._enumVertical)
                        {
                            case ItiTextAlignment.left:
                                ptDraw.Y = Margin7.Top;
                                break;
                            case ItiTextAlignment.centre:
                                // Centres the block in the inner height. Example: frame height
                                // 100, top 10, bottom 10 and text height 40 give 10 + 80 / 2 - 20
                                // = 30.
                                ptDraw.Y = Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2 - m_rtTxtBound.Height / 2;
                                break;
                            case ItiTextAlignment.right:
                                // Bottom alignment: frame height minus text height minus bottom
                                // margin, e.g. 100 - (40 + 10) = 50.
                                ptDraw.Y = this._szfsize.Height - (m_rtTxtBound.Height + Margin7.Height);
                                break;
                            case ItiTextAlignment.justify:
                                ptDraw.Y = Margin7.Top;
                                // 一行だけは中央揃え
                                if (m_nRows == 1)
                                {
                                    // A single row has nothing to spread, so justify falls back to
                                    // centring.
                                    ptDraw.Y = Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2 - m_rtTxtBound.Height / 2;
                                }
                                // 行の間
                                if (m_nRows != 1)
                                {
                                    // Spreads the spare inner height evenly between rows. Example:
                                    // inner height 80, text height 50 and 4 rows give (80 - 50) /
                                    // 3 = 10 extra per gap.
                                    linespace = (Convert.ToSingle(_szfsize.Height - (Margin7.Top + Margin7.Height)) - m_rtTxtBound.Height) / (m_nRows - 1);
                                }
                                // Text taller than the inner area would give a negative gap, so it
                                // is clamped to zero.
                                if (linespace < 0.0F) linespace = 0.0F;
                                break;
                        }
                    }
                    else
                    {
                        // 固定サイズの場合は縦の割り付けは上
                        ptDraw.Y = Margin7.Top;
                    }
                }
                else
                {
                    // 非固定サイズの場合の、横方向の割り付けの計算
                    if (!IsFixCharNum)
                    {
                        // For vertical writing the lines are columns, so the block start is chosen
                        // horizontally; Margin7.Width acts as the right margin.
                        switch (this._enumHorzontal)
                        {
                            case ItiTextAlignment.left:
                                ptDraw.X = Margin7.Left;
                                break;
                            case ItiTextAlignment.centre:
                                // Centres the block of columns in the inner width, the same
                                // arithmetic as the vertical centring above but on widths.
                                ptDraw.X = Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2 - m_rtTxtBound.Width / 2;
                                break;
                            case ItiTextAlignment.right:
                                // Right alignment: the block's right edge sits on the inner right
                                // edge.
                                ptDraw.X = (Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) - m_rtTxtBound.Width);
                                break;
                            case ItiTextAlignment.justify:
                                ptDraw.X = Margin7.Left;
                                // 一行だけは中央揃え
                                if (m_nRows == 1)
                                {
                                    // A single column is centred instead of spread.
                                    ptDraw.X = Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2 - m_rtTxtBound.Width / 2;
                                }
                                // 行の間
                                if (m_nRows != 1)
                                {
                                    // Spare inner width divided over the gaps between columns,
                                    // e.g. (120 - 90) / 3 = 10 for four columns.
                                    linespace = (Convert.ToSingle(_szfsize.Width - (Margin7.Left + Margin7.Width)) - m_rtTxtBound.Width) / (m_nRows - 1);
                                }
                                if (linespace < 0.0F) linespace = 0.0F;
                                break;
                        }                        
                    }
                    else
                    {
                        // 固定サイズの場合は横の割り付けは■左
                        ptDraw.X = Margin7.Left;
                    }
                }
               
 
                // 文字配置座標計算
                for (int l = 0; l < this._text.Length; l++)
                {
                    // Pre-filled with empty rectangles so later code can assign by character
                    // index.
                    m_rtlistClips.Add(new System.Drawing.RectangleF());
                }
                for (int l = 0; l < this._text.Length; l++)
                {
                    // Same length as the text; only fixed-count mode writes real cells into it.
                    m_rtlistFixClips.Add(new RectangleF());
                }

                // Index of the first character of the line being laid out.
                int line_startpos = 0;      // 行の開始文字位置
                // Starts at -1 in the line loops below and, between iterations, holds the index
                // where the next line begins.
                int line_endpos = 0;        // 行の終了文字位置
                // First index not belonging to the current line (a newline, a wrapped character,
                // or the end of the text).
                int line_breakpos = 0;      // 行の折り返し位置
                // Within a line, X accumulates the line width and later the pen position. Across
                // lines, Y accumulates the offset of the current row from the block start.
                System.Drawing.PointF ptDrawOff = new System.Drawing.PointF(); // 行の文字本体の描画原点オフセット

                if (!_bvertical) // 横書きの時
                {
                    // Tallest character height in the current line, plus the line gap for every
                    // line after the first.
                    float fLineHeight = 0.0F; // 行の高さ
                    // Largest below-baseline part among the current line's characters, used to
                    // line up baselines.
                    float fMaxMetriLine = 0.0F; // 行の中での一番背の高い文字

                    // GDI font calls need a raw HDC; until ReleaseHdc the Graphics object itself
                    // must not be used.
                    saveTextHdc = g.GetHdc();                       // Hdc取得
                    ItiFont itiFont = null;                         // フォント
                    float lineSpacingPrev = 0.0F;                   // 行送り幅（フォント単位）
                    float fTextOffset = 0.0F;                       // 現在文字の基準線からのオフセット位置
                    float fMaxTextOffset = 0.0F;
                    // SelectObject returns the font that was selected before. Since the old font
                    // is always restored before a new one is selected, this keeps holding the DC's
                    // original font.
                    System.IntPtr hftOld = IntPtr.Zero;             // フォント退避用
                    // Always true here because text is non-empty; the first font comes from
                    // character 0.
                    if (line_endpos < this._text.Length) // 本文
                    {
                        itiFont = ItiFont.CreateItiFont(m_listFontName[line_endpos], Convert.ToInt32(m_listFontSize[line_endpos]), m_listFontStyle[line_endpos]);
                        hftOld = GDI.SelectObject(saveTextHdc, itiFont.hFont);
                        lineSpacingPrev = itiFont.GetLineSpacing(saveTextHdc, m_listFontStyle[line_endpos]);// 現在フォントの行送り計算
                        fMaxTextOffset = itiFont.GetCellAscent();
                        // Part of the line spacing that lies below the ascent, used by the
                        // measuring loop to size fMaxMetriLine.
                        fTextOffset = lineSpacingPrev - itiFont.GetCellAscent();
                    }

                    // 行の数と、はみ出しカウンタの初期化
                    int nLine = GetLineCount();
                    // Row index used to place fixed-count lines. For bottom alignment it starts at
                    // NumOfRows minus the line count, so with 5 rows and 3 lines the first line
                    // lands on row 2 and the last on row 4.
                    int nMargin = 0;
                    if (this._enumVertical == ItiTextAlignment.right)
                    {
                        nMargin = this.NumOfRows - nLine;
                    }
                    // Counts visible characters per line in fixed-count mode.
                    int i = 0;

                    // バランサーを改行ごとに検出する
                    for (line_endpos = -1; line_endpos < this.GetValidLength(this._text); )
                    {
                        // 現在行の最大高さをクリア
                        fMaxMetriLine = 0.0F;

                        // Each pass of the enclosing loop lays out one line and leaves line_endpos
                        // at the first index of the next line; the loop ends at GetValidLength.
                        // The width accumulator restarts at zero for every line.
                        ptDrawOff.X = 0.0F; // 行の始まりを０にセット
                        // Free layout: find where the line breaks, then measure it again character
                        // by character.
                        if (!IsFixCharNum) // 不等配置
                        {
                            // 現在行の、最初から、行の長さ（が枠内）、数えあげて述べて、改行コードが来たら改行。
                            // バランサー再調整
                            for (line_breakpos = line_endpos + ((line_endpos < 0 || this._text.Substring(line_endpos, 1) == "\n") ? 1 : 0);
                                line_breakpos < this.GetValidLength(this._text) && // 文末でない
                                ((this._bautofontsize || this._bnowrap || line_breakpos == line_startpos || ptDrawOff.X + m_listFontBound[line_breakpos].Width < _szfsize.Width - Margin7.Left - Margin7.Width) && this._text.Substring(line_breakpos, 1) != "\n")
                                ; line_breakpos++)
                            {
                                // オーバーフロー判定用に数を数えておく
                                if (m_hideTextArray[line_breakpos])
                                {
                                    // The break search starts right after a newline, or at 0, and
                                    // stops at a newline, at the valid length, or when the next
                                    // width would reach the inner width. Auto font size, no-wrap
                                    // and the line's first character always continue. Only visible
                                    // characters with positive width add their width plus
                                    // _chardis.
                                    if (m_listFontBound[line_breakpos].Width > 0.0F) ptDrawOff.X = ptDrawOff.X + (m_listFontBound[line_breakpos].Width + _chardis);
                                }
                            }
                            // Reset because the measuring loop below adds up the line width again
                            // while also tracking fonts and heights.
                            ptDrawOff.X = 0.0F; // 行の始まりを０にセット
                            // Seeds the line height with the first character, even a hidden one;
                            // the loop only raises it.
                            fLineHeight = m_listFontBound[line_startpos].Height; // 行の長さ
                            // 初期状態（ループの前方から１行を描くときだけ、バランサーを再調整しておく）
                            while (line_endpos < line_breakpos)
                            {
                                // The -1 start marker just advances to index 0 without measuring
                                // anything.
                                if (line_endpos < 0)
                                {
                                    line_endpos++;
                                }
                                else
                                {
                                    // Hidden characters add neither width nor height to the line.
                                    if (m_hideTextArray[line_endpos])
                                    {
                                        if (m_listFontBound[line_endpos].Width > 0.0F) ptDrawOff.X = ptDrawOff.X + (m_listFontBound[line_endpos].Width + _chardis);
                                        // A GDI font is only needed for the metrics, so it is
                                        // recreated only when this character's face, integer size
                                        // or style differs from the current one.
                                        if (m_listFontName[line_endpos] != itiFont.lfFaceName || Convert.ToInt32(m_listFontSize[line_endpos]) != itiFont.lfHeight || m_listFontStyle[line_endpos] != itiFont.GetStyle())
                                        {
                                            // The original font is put back first because GDI
                                            // cannot delete a font that is still selected into a
                                            // DC.
                                            if (hftOld != IntPtr.Zero) GDI.SelectObject(saveTextHdc, hftOld);
                                            GDI.DeleteObject(itiFont.hFont);
                                            itiFont.hFont = IntPtr.Zero;
                                            // フォントの作成（フォントが違えばそのフォントで文字領域を再計算）
                                            itiFont = ItiFont.CreateItiFont(m_listFontName[line_endpos], Convert.ToInt32(m_listFontSize[line_endpos]), m_listFontStyle[line_endpos]);
                                            hftOld = GDI.SelectObject(saveTextHdc, itiFont.hFont);
                                            // Spacing and ascent are reloaded so the height ratios
                                            // below use this character's font.
                                            lineSpacingPrev = itiFont.GetLineSpacing(saveTextHdc, m_listFontStyle[line_endpos]);    // 現在フォントの行送り計算
                                            fTextOffset = lineSpacingPrev - itiFont.GetCellAscent();
                                            fMaxTextOffset = itiFont.GetCellAscent();
                                        }

                                        // The line height is the tallest visible character's bound
                                        // height.
                                        if (fLineHeight < m_listFontBound[line_endpos].Height) // 行の長さ
                                        {
                                            fLineHeight = m_listFontBound[line_endpos].Height; // 行の長さ
                                        }
                                        // Scales the font's below-ascent share to the character
                                        // height. Example: height 30, offset 6 and spacing 30 give
                                        // 6; the largest result in the line is kept.
                                        if (fMaxMetriLine < m_listFontBound[line_endpos].Height * fTextOffset / lineSpacingPrev) // 行の中での一番背の高い文字.最大文字高*基準線からの距離/行送り幅
                                        {
                                            fMaxMetriLine = m_listFontBound[line_endpos].Height * fTextOffset / lineSpacingPrev; // 行の中での一番背の高い文字
                                        }
                                    }
                                    // Moves on to the next character; the loop exits with
                                    // line_endpos equal to line_breakpos.
                                    line_endpos++;
                                }
                            }
                            // The loop added _chardis after every character, including the last.
                            // Widths 10, 12 and 10 with spacing 2 sum to 38, and 36 after this
                            // step.
                            ptDrawOff.X = ptDrawOff.X - this._chardis; // 文字間を一つ余計に入れているので最後に引く処理をする
                            // A line with no measured width would otherwise be left at -_chardis.
                            ptDrawOff.X = Math.Max(0.0F, ptDrawOff.X);
                            // ptDrawOff.Y is still zero only on the first line, so the gap is
                            // added to every later line: the computed linespace for justify,
                            // otherwise _linespace.
                            if (ptDrawOff.Y != 0.0F)
                            {
                                fLineHeight = fLineHeight + (((this._enumVertical == ItiTextAlignment.justify) ? linespace : this._linespace));
                            }
                            // If the line's last character is italic, a quarter of its font size
                            // is added to the width to allow for its slant, e.g. 5 for size 20.
                            ptDrawOff.X = ptDrawOff.X + ((((line_endpos > 0) && ((this.m_listFontStyle[line_endpos - 1] & FontStyle.Italic) == FontStyle.Italic))) ? (this.m_listFontSize[line_endpos - 1] / 4F) : 0);
                            // line_endpos now points at the last character of the line.
                            line_endpos--; // バランサー再調整終わり
                        }
                        else if (IsFixCharNum) // 等配置
                        {
                            // The visible-character counter restarts for each line.
                            i = 0;
                            // The search starts after a newline, or at 0, and ends at a newline or
                            // the valid length. When wrapping, it also ends once NumPerRows
                            // visible characters have been counted.
                            for (line_breakpos = line_endpos + ((line_endpos < 0 || this._text.Substring(line_endpos, 1) == "\n") ? 1 : 0);
                                line_breakpos < this.GetValidLength(this._text) && // 文末でない
                                ((this._bnowrap || (!this._bnowrap && (i < NumPerRows))) && this._text.Substring(line_breakpos, 1) != "\n"); line_breakpos++)
                            {
                                // オーバーフロー判定用に数を数えておく
                                if (m_hideTextArray[line_breakpos])
                                {
                                    i++;
                                }
                            }
                            // While wrapping, the counter stops at NumPerRows, so only a no-wrap
                            // line can exceed it and raise overflow.
                            if (i > NumPerRows)
                            {
                                m_bIsOverflow = true;
                            }
                            // The line ends just before the break index.
                            line_endpos = line_breakpos;
                            line_endpos--; // バランサー再調整終わり
                        }
                        // Keeps the end inside [line_startpos, valid length - 1], so every line
                        // covers at least its first index and never reaches past the valid text.
                        line_endpos = Math.Max(line_endpos, line_startpos);
                        line_endpos = Math.Min(line_endpos, this.GetValidLength(this._text) - 1);

                        // Default left edge for the line; the switch below may replace it.
                        ptDraw.X = Margin7.Left;                     // 行の横の開始位置
                        // Extra gap added after each character when a free layout line is
                        // justified.
                        float fOffsetSpacing = 0.0F;                // ■？■左で不統一配置にした場合の、空白文字の調整用

                        // 文字の座標が決まっていない場合は座標を計算
                        if (!IsFixCharNum) // 不均等配置
                        {
                            switch (this._enumHorzontal)
                            {
                                case ItiTextAlignment.left:
                                    ptDraw.X = Margin7.Left;
                                    break;
                                case ItiTextAlignment.centre:
                                    // Centres the measured line width inside the inner width.
                                    ptDraw.X = Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2 - ptDrawOff.X / 2;
                                    break;
                                case ItiTextAlignment.right:
                                    // Right edge aligned; for an italic last character its bound
                                    // Left is also subtracted so the slant stays inside.
                                    ptDraw.X = (Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) - ptDrawOff.X)
                                        - ((m_listFontStyle[line_endpos] & FontStyle.Italic) == FontStyle.Italic ? m_listFontBound[line_endpos].Left : 0);
                                    break;
                                case ItiTextAlignment.justify:
                                    ptDraw.X = Margin7.Left;
                                    // A single character, or a newline followed by one character,
                                    // is centred because there is no gap to stretch.
                                    if ((line_endpos == line_startpos) || (((line_endpos - line_startpos) == 1) && (this._text.Substring(line_startpos, 1) == "\n")))
                                    {
                                        ptDraw.X = Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2 - ptDrawOff.X / 2;
                                    }
                                    fOffsetSpacing = Convert.ToSingle(_szfsize.Width - (Margin7.Left + Margin7.Width)) - ptDrawOff.X;
                                    fOffsetSpacing = (fOffsetSpacing - m_listFontBound[line_endpos].Left) / (line_endpos - line_startpos - (((this._text.Substring(line_startpos, 1) == "\n")) ? 1 : 0));
                                    // A line wider than the frame would give a negative gap; it
                                    // becomes zero.
                                    if (fOffsetSpacing < 0.0F) fOffsetSpacing = 0.0F;
                                    break;
                            }
                        }

                        // From here X is the pen offset from ptDraw.X within the line.
                        ptDrawOff.X = 0.0F; // X方向オフセット初期化
                        if (!IsFixCharNum)
                        {
                            // 文字の座標を配置座標に加えて、幾つ描いたか數えておく
                            for (int i1 = line_startpos; i1 <= line_endpos; i1++)
                            {
                                // Only visible characters get a rectangle.
                                if (m_hideTextArray[i1]) // 隠し文字以外は文字数に入らないので飛ばす
                                {
                                    // A newline at the start of a later line gets its rectangle
                                    // from the zero-width step below; a newline at index 0 is
                                    // placed like a character.
                                    if (i1 != 0 && this._text.Substring(i1, 1) == "\n") // 改行のときはスキップ（このループの改行文字は行の終端）
                                    {
                                        continue;
                                    }
                                    // 文字に対応するフォントが切り替わったらフォント再生成
                                    if (m_listFontName[i1] != itiFont.lfFaceName || Convert.ToInt32(m_listFontSize[i1]) != itiFont.lfHeight || m_listFontStyle[i1] != itiFont.GetStyle())
                                    {
                                        // Same font switch as in measuring, but here fTextOffset
                                        // is reloaded from the cell descent.
                                        if (hftOld != IntPtr.Zero) GDI.SelectObject(saveTextHdc, hftOld);
                                        GDI.DeleteObject(itiFont.hFont);
                                        itiFont.hFont = IntPtr.Zero;
                                        // フォントの作成（フォントが違えばそのフォントで文字領域を再計算）
                                        itiFont = ItiFont.CreateItiFont(m_listFontName[i1], Convert.ToInt32(m_listFontSize[i1]), m_listFontStyle[i1]);
                                        hftOld = GDI.SelectObject(saveTextHdc, itiFont.hFont);
                                        lineSpacingPrev = itiFont.GetLineSpacing(saveTextHdc, m_listFontStyle[i1]);    // 現在フォントの行送り計算
                                        fMaxTextOffset = itiFont.GetCellAscent();
                                        fTextOffset = itiFont.GetCellDescent();

                                    }
                                    // 描画用矩形設定
                                    this.m_rtlistClips[i1] = new RectangleF(
                                        Convert.ToInt32(ptDraw.X + ptDrawOff.X),
                                        Convert.ToInt32(ptDraw.Y + ptDrawOff.Y + fLineHeight - fMaxMetriLine - this.m_listFontBound[i1].Height * ((_text[i1] == '\n') ? 1.0F : fMaxTextOffset / lineSpacingPrev)),
                                        m_listFontBound[i1].Width,
                                        m_listFontBound[i1].Height
                                        );
                                    // The rectangle just stored puts the character top at the
                                    // line's baseline minus height × ascent / spacing. The
                                    // baseline is the row top + fLineHeight - fMaxMetriLine.
                                    // Example: line height 30, metric 6, height 30 and ratio 0.8
                                    // give a top offset of 0. Coordinates are rounded to whole
                                    // pixels by Convert.ToInt32. Zero-width characters do not move
                                    // the pen.
                                    if (this.m_listFontBound[i1].Width > 0.0F) // 幅を持っている文字だけ次の文字位置にずらす
                                    {
                                        ptDrawOff.X = ptDrawOff.X + (this.m_listFontBound[i1].Width + _chardis + fOffsetSpacing);
                                    }
                                    // 配置したら改行の前の矩形幅を０にしておく
                                    if (i1 > 0 && this._text.Substring(i1 - 1, 1) == "\n")
                                    {
                                        // The newline before this character takes this character's
                                        // position with zero width and its own height, so it marks
                                        // where the line starts.
                                        this.m_rtlistClips[i1 - 1] = new RectangleF(this.m_rtlistClips[i1].Location, new SizeF(0.0F, this.m_rtlistClips[i1].Size.Height));
                                    }
                                }
                            }
                        }
                        else // 固定幅の時（ここからまだ）
                        {
                            // 固定数の時は全体の文字数をキャラクタ単位でずらさなければならないので、そのためのずらし単位をここで計算
                            int nMarginBySpacing = 0; // 固定幅かつ右寄せ設定の時は、キャラクタ間の空白を考慮した調整単位が必要な場合が出てくる

                            // In fixed mode only right alignment needs a starting column;
                            // otherwise the line starts at column 0.
                            if (this._enumHorzontal == ItiTextAlignment.right) // 水平方向、右寄せ
                            {
                                // Counts the hidden entries in the line so they are not treated as
                                // occupied columns.
                                int nChar = 0;
                                for (int i1 = line_startpos; i1 <= line_endpos; i1++)
                                {
                                    if (!m_hideTextArray[i1])
                                    {
                                        nChar++; // 隠し文字が２以上だったときだけ調整単位を使う（隠し文字の前後では文字数に入らないので飛ばす）
                                    }
                                }
                                // Columns left empty before the line. Example: NumPerRows 5 and
                                // characters 0 to 2 with none hidden give 5 - 2 - 1 = 2, filling
                                // columns 2 to 4. A line starting with a newline at 3 and ending
                                // at 6 gives 5 - 3 - 0 = 2 as well.
                                nMarginBySpacing = NumPerRows // 行に入る数
                                    - (line_endpos - line_startpos - nChar) // 本文で使われている行の文字数
                                    - ((this._text.Substring(line_startpos, 1) == "\n") // 改行で始まっているときは改行文字を入れないための調整
                                    ? 0 : 1);
                            }

                            for (int i1 = line_startpos; i1 <= line_endpos; i1++)
                            {
                                // Each visible non-newline character takes one cell.
                                if ((m_hideTextArray[i1]) && ((this._text.Substring(i1, 1) != "\n"))) // 固定数の時は１文字真ん中に置いて、次の文字位置に移る
                                {
                                    // 文字に対応するフォントが切り替わったらフォント再生成
                                    if (itiFont.lfFaceName != m_listFontName[i1] || Convert.ToInt32(m_listFontSize[i1]) != itiFont.lfHeight || m_listFontStyle[i1] != itiFont.GetStyle())
                                    {
                                        // Same font switch, keeping the metrics current even
                                        // though this mode centres glyphs by their bounds.
                                        if (hftOld != IntPtr.Zero) GDI.SelectObject(saveTextHdc, hftOld);
                                        GDI.DeleteObject(itiFont.hFont);
                                        itiFont.hFont = IntPtr.Zero;
                                        // フォントの作成（フォントが違えばそのフォントで文字領域を再計算）
                                        itiFont = ItiFont.CreateItiFont(m_listFontName[i1], Convert.ToInt32(m_listFontSize[i1]), m_listFontStyle[i1]);
                                        hftOld = GDI.SelectObject(saveTextHdc, itiFont.hFont);
                                        lineSpacingPrev = itiFont.GetLineSpacing(saveTextHdc, m_listFontStyle[i1]);    // 現在フォントの行送り計算
                                        fMaxTextOffset = itiFont.GetCellAscent();
                                        fTextOffset = itiFont.GetCellDescent();

                                    }
                                    // 文字の中央位置を求める
                                    PointF ptTextOffset = new System.Drawing.PointF(0.0F, 0.0F); // X方向オフセット初期化
                                    // Centring offsets inside a cell. Example: cell 40 × 40 and
                                    // glyph 30 × 36 give X 5 and Y 2, so with left margin 5 and
                                    // column 1 the glyph's X is 5 + 40 + 5 = 50.
                                    ptTextOffset.Y = (szClip.Height - m_listFontBound[i1].Height) / 2.0F;
                                    ptTextOffset.X = (szClip.Width - m_listFontBound[i1].Width) / 2.0F;
                                    // 描画用矩形設定
                                    this.m_rtlistClips[i1] = new RectangleF(
                                        Convert.ToInt32(ptDraw.X + nMarginBySpacing * szClip.Width + ptTextOffset.X),
                                        Convert.ToInt32((ptDraw.Y + nMargin * szClip.Height + ptTextOffset.Y)),
                                        m_listFontBound[i1].Width,
                                        m_listFontBound[i1].Height
                                        );
                                    // 作った文字領域の大きさをチェックして、物より大きかったらオーバーフロー
                                    this.m_rtlistFixClips[i1] = new RectangleF(
                                        Convert.ToInt32(Margin7.Left + nMarginBySpacing * szClip.Width),
                                        Convert.ToInt32(Margin7.Top + nMargin * szClip.Height),
                                        szClip.Width,
                                        szClip.Height);
                                    // A glyph more than one pixel wider or taller than its cell
                                    // marks the layout as overflowing.
                                    if (MassSize.Width + 1 < m_rtlistClips[i1].Width || MassSize.Height + 1 < m_rtlistClips[i1].Height)
                                    {
                                        m_bIsOverflow = true;
                                    }
                                    // 配置したら改行の前の矩形幅を０にしておく
                                    if (i1 > 0 && this._text.Substring(i1 - 1, 1) == "\n")
                                    {
                                        // The preceding newline gets zero width in both lists, at
                                        // the position of this character and its cell.
                                        this.m_rtlistClips[i1 - 1] = new RectangleF(this.m_rtlistClips[i1].Location, new SizeF(0.0F, this.m_rtlistClips[i1].Size.Height));
                                        // The matching fixed cell of the newline is collapsed the
                                        // same way.
                                        this.m_rtlistFixClips[i1 - 1] = new RectangleF(this.m_rtlistFixClips[i1].Location, new SizeF(0.0F, this.m_rtlistFixClips[i1].Size.Height));
                                    }
                                    // The next visible character takes the next column.
                                    nMarginBySpacing++;
                                }
                            }

                            // 行の中での一番高いポイントを最後に求めておく
                            if (line_startpos == 0)
                            {
                                // For the first line only, ptDrawOff.Y becomes the lowest top edge
                                // among its rectangles; the row advance below starts from there.
                                ptDrawOff.Y = this.m_rtlistClips[0].Top;
                                for (int j = 1; j <= line_endpos; j++)
                                {
                                    if (ptDrawOff.Y < this.m_rtlistClips[j].Top)
                                    {
                                        ptDrawOff.Y = this.m_rtlistClips[j].Top;
                                    }
                                }
                            } 
                        }
                        // 文字送り量と書き出し開始位置を次の行にセットして、描画ループに戻る
                        if (this.IsFixCharNum == false)
                        {
                            // The line height already includes the gap for every line after the
                            // first.
                            ptDrawOff.Y = ptDrawOff.Y + fLineHeight;
                        }
                        else
                        {
                            // Fixed rows advance by one cell height.
                            ptDrawOff.Y = ptDrawOff.Y + this.MassSize.Height;
                        }
                        // line_endpos now holds the first index of the next line, or the end.
                        line_endpos++;

                        // Resets the horizontal start used for the blank-line rectangles below:
                        // left margin, inner centre, or inner right edge.
                        switch (_enumHorzontal)
                        {
                            case ItiTextAlignment.left:
                                ptDraw.X = Margin7.Left;
                                break;
                            case ItiTextAlignment.centre:
                            case ItiTextAlignment.justify:
                                ptDraw.X = Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width)) / 2;
                                break;
                            case ItiTextAlignment.right:
                                ptDraw.X = Margin7.Left + (_szfsize.Width - (Margin7.Left + Margin7.Width));
                                break;
                        }
                        // Both counters move to the next row.
                        nLine++;
                        nMargin++;

                        // 行頭が改行の場合は、矩形を計算して飛ばす
                        while (line_endpos < this._text.Length && this._text.Substring(line_endpos, 1) == "\n"
                            && (line_endpos == this._text.Length - 1 || this._text.Substring(line_endpos + 1, 1) == "\n"))  // 文末、または次の文字も改行
                        {
                            // Runs of newlines, meaning one at the end of the text or one followed
                            // by another, each get a zero-width rectangle one gap below the
                            // current offset. The last newline of a run is left to start the next
                            // line.
                            this.m_rtlistClips[line_endpos] = new System.Drawing.RectangleF(
                            Convert.ToInt32(ptDraw.X),
                            Convert.ToInt32(ptDraw.Y + ptDrawOff.Y +
                                ((_enumVertical == ItiTextAlignment.justify) ? linespace : (this._linespace * (
                                    (Selnodor.ItiApp.IsProcessCommandLine ? 1.0F : Selnodor.ItiApp.HankoDlg.Document.m_fZoom)))
                                    )),
                                0,
                            m_listFontBound[line_endpos].Height
                            );
                            // Free layout advances by the newline's height plus the gap. Outside
                            // command-line processing, the gap is scaled by the document's zoom
                            // factor.
                            if (!IsFixCharNum)
                            {
                                ptDrawOff.Y = ptDrawOff.Y + (m_listFontBound[line_endpos].Height +
                                ((_enumVertical == ItiTextAlignment.justify) ? linespace : (this._linespace * (
                                    (Selnodor.ItiApp.IsProcessCommandLine ? 1.0F : Selnodor.ItiApp.HankoDlg.Document.m_fZoom)))));
                            }
                            else
                            {
                                // Fixed layout advances blank rows by one cell height.
                                ptDrawOff.Y = ptDrawOff.Y + this.MassSize.Height;
                            }
                            line_endpos++;
                            nLine++;
                            nMargin++;
                        }

                        // The next line starts where this one ended, which may be the newline that
                        // closed it.
                        line_startpos = line_endpos;
                    }

                    // フォントのクリア
                    if (hftOld != IntPtr.Zero) GDI.SelectObject(saveTextHdc, hftOld);
                    // The current font is deleted only after the original was selected back above.
                    if (itiFont != null)
                    {
                        GDI.DeleteObject(itiFont.hFont);
                        itiFont.hFont = IntPtr.Zero;
                    }
                    // The HDC is released and the handle zeroed so the finally block does not
                    // release it a second time.
                    g.ReleaseHdc(saveTextHdc);
                    saveTextHdc = IntPtr.Zero;
                    // Horizontal layout is complete; the vertical code below runs only for
                    // vertical writing.
                    return;
                }

                ///////ここから縦書き
                float fLineWidth = 0.0F; // 行の幅
                // Largest below-baseline share among the column's characters, measured across the
                // column.
                float fMaxMetriLine2 = 0.0F; // 行の中での一番背の高い文字

                if (!IsFixCharNum)
                {
                    // Columns run from right to left, so the X offset starts at the right edge of
                    // the text block and is reduced column by column.
                    ptDrawOff.X = this.m_rtTxtBound.Width; // 行の文字本体の描画原点オフセット
                }
                else
                {
                    // Fixed layout starts from the frame's full width instead.
                    ptDrawOff.X = this.Size.Width; // 行の文字本体の描画原点オフセット
                }
                if (!IsFixCharNum && m_nRows > 1)
                {
                    // With several free-layout columns, justify starts from the inner width; other
                    // alignments use the text bound width.
                    ptDrawOff.X = (_enumHorzontal == ItiTextAlignment.justify) ? (_szfsize.Width - (Margin7.Left + Margin7.Width)) : this.m_rtTxtBound.Width;
                }

                // Same rule as in horizontal writing: Graphics is not used until the HDC is
                // released.
                saveTextHdc = g.GetHdc();                       // Hdc取得
                ItiFont itiFontv = null;                        // フォント
                float lineSpacingPrevV = 0.0F;                  // 行送り幅（フォント単位）
                float fTextOffsetV = 0.0F;
                float fMaxTextOffsetV = 0.0F;
                System.IntPtr hftOldV = IntPtr.Zero;            // フォント退避用
                if (line_endpos < this._text.Length) // 本文
                {
                    // An "@" before the face name asks GDI for the vertical-writing form of the
                    // font.
                    itiFontv = ItiFont.CreateItiFont("@" + m_listFontName[line_endpos], Convert.ToInt32(m_listFontSize[line_endpos]), m_listFontStyle[line_endpos]);
                    hftOldV = GDI.SelectObject(saveTextHdc, itiFontv.hFont);
                    lineSpacingPrevV = itiFontv.GetLineSpacing(saveTextHdc, m_listFontStyle[line_endpos]);    // 現在フォントの行送り計算
                    fMaxTextOffsetV = itiFontv.GetCellAscent();
                    // In vertical writing, the offset is the cell descent from the start.
                    fTextOffsetV = itiFontv.GetCellDescent();

                }

                // 行の数と、はみ出しカウンタの初期化
                int nLineV = this.GetLineCount();
                // Column index for fixed layout. Left alignment starts at NumOfRows minus the
                // column count so the last column ends at the left, e.g. 4 rows and 1 column start
                // at index 3.
                int nMarginV = 0;
                if (this._enumHorzontal == ItiTextAlignment.left)
                {
                    nMarginV = this.NumOfRows - nLineV;
                }
                // Counts visible characters per column in fixed-count mode.
                int iv = 0;

                // バランサーを改行ごとに検出する
                for (line_endpos = -1; line_endpos < this.GetValidLength(this._text); )
                {
                    // 現在行の最大高さをクリア
                    fMaxMetriLine2 = 0.0F;

                    // Y measures the column's length for each new column.
                    ptDrawOff.Y = 0.0F; // 行の始まりを０にセット
                    if (!IsFixCharNum) // 不等配置
                    {
                        // 現在行の、最初から、行の長さ（が枠内）、数えあげて述べて、改行コードが来たら改行。
                        // バランサー再調整
                        for (line_breakpos = line_endpos + ((line_endpos < 0 || this._text.Substring(line_endpos, 1) == "\n") ? 1 : 0);
                            line_breakpos < this._text.Length && // 文末でない
                            ((this._bautofontsize || this._bnowrap || line_breakpos == line_startpos || ptDrawOff.Y + m_listFontBound[line_breakpos].Height < _szfsize.Height - Margin7.Top - Margin7.Height) && this._text.Substring(line_breakpos, 1) != "\n")
                            ; line_breakpos++)
                        {
                            // オーバーフロー判定用に数を数えておく
                            if (m_hideTextArray[line_breakpos])
                            {
                                // The break search matches the horizontal one but uses heights
                                // against the inner height, and is bounded by _text.Length instead
                                // of GetValidLength.
                                if (m_listFontBound[line_breakpos].Height > 0.0F) ptDrawOff.Y = ptDrawOff.Y + (m_listFontBound[line_breakpos].Height + _chardis);
                            }
                        }
                        // Reset because the measuring loop adds up the column length again.
                        ptDrawOff.Y = 0.0F; // 行の始まりを０にセット
                        // The column width starts from the first character's width and only grows.
                        fLineWidth = m_listFontBound[line_startpos].Width; // 行の長さ
                        // 初期状態（ループの前方から１行を描くときだけ、バランサーを再調整しておく）
                        while (line_endpos < line_breakpos)
                        {
                            // The -1 start marker steps to index 0 without measuring.
                            if (line_endpos < 0)
                            {
                                line_endpos++;
                            }
                            else
                            {
                                if (m_hideTextArray[line_endpos])
                                {
                                    // Visible characters with height extend the column by height
                                    // plus _chardis.
                                    if (m_listFontBound[line_endpos].Height > 0.0F) ptDrawOff.Y = ptDrawOff.Y + (m_listFontBound[line_endpos].Height + _chardis);
                                    if (itiFontv.lfFaceName != m_listFontName[line_endpos] || Convert.ToInt32(m_listFontSize[line_endpos]) != itiFontv.lfHeight || m_listFontStyle[line_endpos] != itiFontv.GetStyle())
                                    {
                                        // The original font is selected back before the old
                                        // vertical font is deleted.
                                        if (hftOldV != IntPtr.Zero) GDI.SelectObject(saveTextHdc, hftOldV);
                                        GDI.DeleteObject(itiFontv.hFont);
                                        itiFontv.hFont = IntPtr.Zero;
                                        // フォントの作成（フォントが違えばそのフォントで文字領域を再計算）
                                        itiFontv = ItiFont.CreateItiFont("@" + m_listFontName[line_endpos], Convert.ToInt32(m_listFontSize[line_endpos]), m_listFontStyle[line_endpos]);
                                        hftOldV = GDI.SelectObject(saveTextHdc, itiFontv.hFont);
                                        lineSpacingPrevV = itiFontv.GetLineSpacing(saveTextHdc, m_listFontStyle[line_endpos]);    // 現在フォントの行送り計算
                                        fTextOffsetV = itiFontv.GetCellDescent();
                                        fMaxTextOffsetV = itiFontv.GetCellAscent();

                                    }

                                    // The column width is the widest visible character.
                                    if (fLineWidth < m_listFontBound[line_endpos].Width) // 行の長さ
                                    {
                                        fLineWidth = m_listFontBound[line_endpos].Width; // 行の長さ
                                    }
                                    // Same ratio as in horizontal writing, applied to the
                                    // character width and the vertical font's descent.
                                    if (fMaxMetriLine2 < m_listFontBound[line_endpos].Width * fTextOffsetV / lineSpacingPrevV) // 行の中での一番背の高い文字.最大文字高*基準線からの距離/行送り幅
                                    {
                                        fMaxMetriLine2 = m_listFontBound[line_endpos].Width * fTextOffsetV / lineSpacingPrevV; // 行の中での一番背の高い文字
                                    }
                                }
                                line_endpos++;
                            }
                        }
                        // Removes the _chardis added after the last character, then clamps at
                        // zero.
                        ptDrawOff.Y = ptDrawOff.Y - this._chardis; // 文字間を一つ余計に入れているので最後に引く処理をする
                        ptDrawOff.Y = Math.Max(0.0F, ptDrawOff.Y);
                        // A column gap is added whenever the X offset differs from the starting
                        // value (inner width for justify, text-bound width otherwise).
                        if (ptDrawOff.X != ((_enumHorzontal == ItiTextAlignment.justify) ? (_szfsize.Width - (Margin7.Left + Margin7.Width)) : this.m_rtTxtBound.Width))
                        {
                            fLineWidth = fLineWidth + ((_enumHorzontal == ItiTextAlignment.justify) ? linespace : this._linespace);
                        }
                        // An italic last character adds a quarter of its font size to the column
                        // length.
                        ptDrawOff.Y = ptDrawOff.Y + ((((line_endpos > 0) && ((this.m_listFontStyle[line_endpos - 1] & FontStyle.Italic) == FontStyle.Italic))) ? (this.m_listFontSize[line_endpos - 1] / 4F) : 0);
                        // line_endpos now points at the column's last character.
                        line_endpos--; // バランサー再調整終わり
                    }
                    else if (IsFixCharNum) // 等配置
                    {
                        // The visible-character counter restarts per column.
                        iv = 0;
                        for (line_breakpos = line_endpos + ((line_endpos < 0 || this._text.Substring(line_endpos, 1) == "\n") ? 1 : 0);
                            line_breakpos < this.GetValidLength(this._text) && // 文末でない
                            ((this._bnowrap || (!this._bnowrap && (iv < NumPerRows))) && this._text.Substring(line_breakpos, 1) != "\n"); line_breakpos++)
                        {
                            // オーバーフロー判定用に数を数えておく
                            if (m_hideTextArray[line_breakpos])
                            {
                                iv++;
                            }
                        }
                        // Only reachable with no-wrap, since wrapping stops the count at
                        // NumPerRows.
                        if (iv > NumPerRows)
                        {
                            m_bIsOverflow = true;
                        }
                        // The column ends just before the break index.
                        line_endpos = line_breakpos;
                        line_endpos--; // バランサー再調整終わり
                    }
                    // Clamped into [line_startpos, valid length - 1].
                    line_endpos = Math.Max(line_endpos, line_startpos);
                    line_endpos = Math.Min(line_endpos, this.GetValidLength(this._text) - 1);

                    // Default top of the column; the switch below may move it.
                    ptDraw.Y = Margin7.Top;                     // 行の横の開始位置
                    // Extra gap per character when a column is justified.
                    float fOffsetSpacing = 0.0F;                // ■？■左で不統一配置にした場合の、空白文字の調整用

                    // 文字の座標が決まっていない場合は座標を計算
                    if (!IsFixCharNum) // 不均等配置
                    {
                        switch (this._enumVertical)
                        {
                            case ItiTextAlignment.left:
                                ptDraw.Y = Margin7.Top;
                                break;
                            case ItiTextAlignment.centre:
                                // Centres the column length in the inner height.
                                ptDraw.Y = Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2 - ptDrawOff.Y / 2;
                                break;
                            case ItiTextAlignment.right:
                                // Bottom alignment; an italic last character also shifts up by its
                                // bound Top.
                                ptDraw.Y = (Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height))
                                    - ptDrawOff.Y) - ((m_listFontStyle[line_endpos] & FontStyle.Italic) == FontStyle.Italic ? m_listFontBound[line_endpos].Top : 0);
                                break;
                            case ItiTextAlignment.justify:
                                ptDraw.Y = Margin7.Top;
                                // One-character columns, or a newline plus one character, are
                                // centred.
                                if ((line_endpos == line_startpos) || (((line_endpos - line_startpos) == 1) && (this._text.Substring(line_startpos, 1) == "\n")))
                                {
                                    ptDraw.Y = Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2 - ptDrawOff.Y / 2;
                                }
                                fOffsetSpacing = Convert.ToSingle(_szfsize.Height - Margin7.Top - Margin7.Height) - ptDrawOff.Y;
                                // Spare height minus the last character's Top, divided by the gap
                                // count, e.g. (300 - 240 - 0) / 6 = 10.
                                fOffsetSpacing = (fOffsetSpacing - m_listFontBound[line_endpos].Top) / (line_endpos - line_startpos - (((this._text.Substring(line_startpos, 1) == "\n")) ? 1 : 0));
                                if (fOffsetSpacing < 0.0F) fOffsetSpacing = 0.0F;
                                break;
                        }
                    }

                    // From here Y is the pen offset down the column.
                    ptDrawOff.Y = 0.0F; // Y方向オフセット初期化
                    if (!IsFixCharNum)
                    {
                        // 文字の座標を配置座標に加えて、幾つ描いたか數えておく
                        for (int i1 = line_startpos; i1 <= line_endpos; i1++)
                        {
                            // Only visible characters are placed.
                            if (m_hideTextArray[i1]) // 隠し文字以外は文字数に入らないので飛ばす
                            {
                                // A newline that starts a column is collapsed later instead of
                                // placed, except at index 0.
                                if (i1 != 0 && this._text.Substring(i1, 1) == "\n") // 改行のときはスキップ（このループの改行文字は行の終端）
                                {
                                    continue;
                                }
                                // 文字に対応するフォントが切り替わったらフォント再生成
                                if (itiFontv.lfFaceName != m_listFontName[i1] || m_listFontSize[i1] != itiFontv.lfHeight || m_listFontStyle[i1] != itiFontv.GetStyle())
                                {
                                    // The original font is restored, the old handle deleted, and a
                                    // new vertical font created.
                                    if (hftOldV != IntPtr.Zero) GDI.SelectObject(saveTextHdc, hftOldV);
                                    GDI.DeleteObject(itiFontv.hFont);
                                    itiFontv.hFont = IntPtr.Zero;
                                    // フォントの作成（フォントが違えばそのフォントで文字領域を再計算）
                                    itiFontv = ItiFont.CreateItiFont("@" + m_listFontName[i1], Convert.ToInt32(m_listFontSize[i1]), m_listFontStyle[i1]);
                                    hftOldV = GDI.SelectObject(saveTextHdc, itiFontv.hFont);
                                    lineSpacingPrevV = itiFontv.GetLineSpacing(saveTextHdc, m_listFontStyle[i1]);    // 現在フォントの行送り計算
                                    fTextOffsetV = itiFontv.GetCellDescent();
                                    fMaxTextOffsetV = itiFontv.GetCellAscent();

                                }
                                // 描画用矩形設定
                                this.m_rtlistClips[i1] = new RectangleF(
                                        Convert.ToInt32(
                                        ptDraw.X + ptDrawOff.X - fLineWidth + fMaxMetriLine2 - this.m_listFontBound[i1].Width * ((_text[i1] == '\n') ? 0.0F : fTextOffsetV / lineSpacingPrevV)),
                                        Convert.ToInt32((ptDraw.Y + ptDrawOff.Y)),
                                        m_listFontBound[i1].Width,
                                        m_listFontBound[i1].Height
                                        );
                                // The X just stored is the column's right edge minus its width,
                                // plus the largest descent share, minus this character's share.
                                // Example: 20 + 100 - 30 + 6 - 30 × 0.2 = 90. A newline uses share
                                // 0. Only characters with height advance the pen.
                                if (this.m_listFontBound[i1].Height > 0.0F) // 高さを持っている文字だけ次の文字位置にずらす
                                {
                                    ptDrawOff.Y = ptDrawOff.Y + (this.m_listFontBound[i1].Height + _chardis + fOffsetSpacing);
                                }
                                // 配置したら改行の前の矩形幅と高さを０にしておく
                                if (i1 > 0 && this._text.Substring(i1 - 1, 1) == "\n")
                                {
                                    // The preceding newline gets zero height at this character's
                                    // position.
                                    this.m_rtlistClips[i1 - 1] = new RectangleF(this.m_rtlistClips[i1].Location, new SizeF(this.m_rtlistClips[i1].Size.Width, 0.0F));
                                }
                            }
                        }
                    }
                    else // 固定幅の時（ここからまだ）
                    {
                        // 固定数の時は全体の文字数をキャラクタ単位でずらさなければならないので、そのためのずらし単位をここで計算
                        int nMarginBySpacing = 0; // 固定幅かつ右寄せ設定の時は、キャラクタ間の空白を考慮した調整単位が必要な場合が出てくる

                        // Only bottom alignment needs a starting row inside the column.
                        if (this._enumVertical == ItiTextAlignment.right) // 垂直方向、右寄せ
                        {
                            int nChar = 0;
                            for (int i1 = line_startpos; i1 <= line_endpos; i1++)
                            {
                                if (!m_hideTextArray[i1])
                                {
                                    // Counts hidden entries so they do not take rows.
                                    nChar++; // 隠し文字が２以上だったときだけ調整単位を使う（隠し文字の前後では文字数に入らないので飛ばす）
                                }
                            }
                            // Same arithmetic as the horizontal case: NumPerRows 5 and three
                            // characters give a start at row 2.
                            nMarginBySpacing = NumPerRows // 行に入る数
                                - (line_endpos - line_startpos - nChar) // 本文で使われている行の文字数
                                - ((this._text.Substring(line_startpos, 1) == "\n") // 改行で始まっているときは改行文字を入れないための調整
                                ? 0 : 1);
                        }

                        for (int i1 = line_startpos; i1 <= line_endpos; i1++)
                        {
                            // One cell per visible non-newline character.
                            if ((m_hideTextArray[i1]) && ((this._text.Substring(i1, 1) != "\n"))) // 固定数の時は１文字真ん中に置いて、次の文字位置に移る
                            {
                                // 文字に対応するフォントが切り替わったらフォント再生成
                                if (itiFontv.lfFaceName != m_listFontName[i1] || m_listFontSize[i1] != itiFontv.lfHeight || m_listFontStyle[i1] != itiFontv.GetStyle())
                                {
                                    // Font switch keeps the metrics current.
                                    if (hftOldV != IntPtr.Zero) GDI.SelectObject(saveTextHdc, hftOldV);
                                    GDI.DeleteObject(itiFontv.hFont);
                                    itiFontv.hFont = IntPtr.Zero;
                                    // フォントの作成（フォントが違えばそのフォントで文字領域を再計算）
                                    itiFontv = ItiFont.CreateItiFont("@" + m_listFontName[i1], Convert.ToInt32(m_listFontSize[i1]), m_listFontStyle[i1]);
                                    hftOldV = GDI.SelectObject(saveTextHdc, itiFontv.hFont);
                                    lineSpacingPrevV = itiFontv.GetLineSpacing(saveTextHdc, m_listFontStyle[i1]);    // 現在フォントの行送り計算
                                    fTextOffsetV = itiFontv.GetCellDescent();
                                    fMaxTextOffsetV = itiFontv.GetCellAscent();

                                }

                                // 文字の中央位置を求める
                                PointF ptTextOffset = new System.Drawing.PointF(0.0F, 0.0F); // X方向オフセット初期化
                                // Centres the glyph in its cell on both axes.
                                ptTextOffset.Y = (szClip.Height - m_listFontBound[i1].Height) / 2.0F;
                                // Example: frame width 200, right margin 10, cell 40 and column
                                // index 0 give a cell left edge of 150; index 1 gives 110.
                                ptTextOffset.X = (szClip.Width - m_listFontBound[i1].Width) / 2.0F;
                                // 描画用矩形設定
                                this.m_rtlistClips[i1] = new RectangleF(
                                    Convert.ToInt32(this._szfsize.Width - Margin7.Width - (nMarginV + 1) * szClip.Width + ptTextOffset.X),
                                    Convert.ToInt32(Margin7.Top + nMarginBySpacing * szClip.Height + ptTextOffset.Y),
                                    m_listFontBound[i1].Width,
                                    m_listFontBound[i1].Height
                                    );
                                // 指定された文字領域を作る
                                this.m_rtlistFixClips[i1] = new RectangleF(
                                    Convert.ToInt32(this.Size.Width - Margin7.Width - (nMarginV + 1) * szClip.Width),
                                    Convert.ToInt32(Margin7.Top + nMarginBySpacing * szClip.Height),
                                    szClip.Width,
                                    szClip.Height);
                                // 作った文字領域の大きさをチェックして、物より大きかったらオーバーフロー
                                if (MassSize.Width + 1 < m_rtlistClips[i1].Width || MassSize.Height + 1 < m_rtlistClips[i1].Height)
                                {
                                    // A glyph more than one pixel larger than its cell flags
                                    // overflow.
                                    m_bIsOverflow = true;
                                }
                                // 配置したら改行の前の矩形幅を０にしておく
                                if (i1 > 0 && this._text.Substring(i1 - 1, 1) == "\n")
                                {
                                    // The newline before gets zero height, in both the glyph list
                                    // and the cell list.
                                    this.m_rtlistClips[i1 - 1] = new RectangleF(this.m_rtlistClips[i1].Location, new SizeF(this.m_rtlistClips[i1].Size.Width, 0.0F));
                                    this.m_rtlistFixClips[i1 - 1] = new RectangleF(this.m_rtlistFixClips[i1].Location, new SizeF(this.m_rtlistFixClips[i1].Size.Width, 0.0F));
                                }
                                // The next character moves down one cell.
                                nMarginBySpacing++;
                            }
                        }

                        // 行の中での一番高いポイントを最後に求めておく
                        if (line_startpos == 0)
                        {
                            // After the first column, the X offset becomes the smallest Right edge
                            // among its rectangles.
                            ptDrawOff.X = this.m_rtlistClips[0].Right;
                            for (int j = 1; j <= line_endpos; j++)
                            {
                                if (ptDrawOff.X > this.m_rtlistClips[j].Right)
                                {
                                    ptDrawOff.X = this.m_rtlistClips[j].Right;
                                }
                            }
                        }
                    }
                    // 文字送り量と書き出し開始位置を次の行にセットして、描画ループに戻る
                    if (this.IsFixCharNum == false)
                    {
                        // Moves left by the column width, which includes the gap for later
                        // columns.
                        ptDrawOff.X = ptDrawOff.X - fLineWidth;
                    }
                    else
                    {
                        // Fixed columns move left by one cell width.
                        ptDrawOff.X = ptDrawOff.X - this.MassSize.Width;
                    }
                    // Now the first index of the next column.
                    line_endpos++;

                    // Resets the vertical start used for the blank-column rectangles below.
                    switch (_enumVertical)
                    {
                        case ItiTextAlignment.left:
                            ptDraw.Y = Margin7.Top;
                            break;
                        case ItiTextAlignment.centre:
                        case ItiTextAlignment.justify:
                            ptDraw.Y = Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height)) / 2;
                            break;
                        case ItiTextAlignment.right:
                            ptDraw.Y = Margin7.Top + (_szfsize.Height - (Margin7.Top + Margin7.Height));
                            break;
                    }
                    // Both column counters advance.
                    nLineV++;
                    nMarginV++;

                    // 行頭が改行の場合は、矩形を計算して飛ばす
                    while (line_endpos < this._text.Length && this._text.Substring(line_endpos, 1) == "\n"
                        && (line_endpos == this._text.Length - 1 || this._text.Substring(line_endpos + 1, 1) == "\n"))  // 文末、または次の文字も改行
                    {
                        // Runs of newlines become zero-height rectangles one column to the left.
                        // Outside command-line processing, the gap is scaled by the document zoom.
                        this.m_rtlistClips[line_endpos] = new System.Drawing.RectangleF(
                        Convert.ToInt32(ptDraw.X + ptDrawOff.X - m_listFontBound[line_endpos].Width -
                            ((_enumHorzontal == ItiTextAlignment.justify) ? linespace : (this._linespace * (
                                (Selnodor.ItiApp.IsProcessCommandLine ? 1.0F : Selnodor.ItiApp.HankoDlg.Document.m_fZoom)))
                                )),
                        Convert.ToInt32(ptDraw.Y),
                        m_listFontBound[line_endpos].Width,
                        0
                        );
                        // Free layout moves left by the newline's width plus the gap.
                        if (!IsFixCharNum)
                        {
                            ptDrawOff.X = ptDrawOff.X - (m_listFontBound[line_endpos].Width +
                                ((_enumHorzontal == ItiTextAlignment.justify) ? linespace : (this._linespace * (
                                    (Selnodor.ItiApp.IsProcessCommandLine ? 1.0F : Selnodor.ItiApp.HankoDlg.Document.m_fZoom)))));
                        }
                        else
                        {
                            // Fixed layout moves left by one cell.
                            ptDrawOff.X = ptDrawOff.X - this.MassSize.Width;
                        }
                        line_endpos++;
                        nLineV++;
                        nMarginV++;
                    }

                    // The next column starts at the newline that ended this one, or the next
                    // character.
                    line_startpos = line_endpos;
                }

                // フォントのクリア
                if (hftOldV != IntPtr.Zero) GDI.SelectObject(saveTextHdc, hftOldV);
                // Deleted only after the original font was selected back.
                if (itiFontv != null)
                {
                    GDI.DeleteObject(itiFontv.hFont);
                    itiFontv.hFont = IntPtr.Zero;
                }
                g.ReleaseHdc(saveTextHdc);
                // Zeroed so the finally block does not release the HDC again.
                saveTextHdc = IntPtr.Zero;
            }
            catch (Exception ex)
            {
                // The full exception text is logged; the exception is not rethrown.
                ItiApp.WriteBJYLogFile(ex.ToString());
                // Recovery is left to this call after the log entry.
                RepairFontListsAndRelayout();
            }
            finally
            {
                // g is null when the method returned early for empty text.
                if (g != null)
                {
                    // A non-zero handle means an exception left the HDC held, so it is released
                    // here.
                    if (saveTextHdc != IntPtr.Zero)
                    {
                        g.ReleaseHdc(saveTextHdc);
                        saveTextHdc = IntPtr.Zero;
                    }
                }
            }
        }
    }
}
