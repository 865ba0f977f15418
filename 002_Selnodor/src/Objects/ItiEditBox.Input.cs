using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Selnodor.MainClasses;

namespace Selnodor.Objects
{
    /// <summary>
    /// Editing in the text editor. Shown over the selected text frame (ItiObjectView.EditObject),
    /// it takes a copy of the frame's text and lays it out at the page's zoom; keys edit at the
    /// caret, currentPos being the number of characters before it. Hidden, or left by Esc or by
    /// a click elsewhere (the focus goes), it gives the text back to the frame.
    /// </summary>
    internal partial class ItiEditBox
    {
        private ItiRect m_itiRect;
        private int currentPos;

        public ItiEditBox()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                EndEdit();
            }
            else if (State == EDITOR_STATE.HIDE && ItiApp.MainFrame != null && ItiApp.MainFrame.View.SelctedObject is ItiRect)
            {
                m_itiRect = (ItiRect)ItiApp.MainFrame.View.SelctedObject;
                m_text = m_itiRect.TextCore.Clone();
                m_text.RepairFontLists();
                currentPos = _text.Length;
                State = EDITOR_STATE.EDITING;
                Relayout();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (State == EDITOR_STATE.EDITING)
                Relayout();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            EndEdit();
        }

        /// <summary>
        /// Hides the editor and gives the text back to the frame. A changed text is one undo
        /// step, taken before the frame changes; the frame's Refresh then writes it to the
        /// formula sheet, so the formulas that name it follow.
        /// </summary>
        private void EndEdit()
        {
            if (State != EDITOR_STATE.EDITING)
                return;
            State = EDITOR_STATE.HIDE;
            Visible = false;
            Enabled = false;
            string strFormat = m_text.MakingFormatString();
            if (strFormat != m_itiRect.TextFormat)
            {
                ItiUndoRedoAction.Add(m_itiRect.m_pDocument, 0, int.MaxValue);
                m_itiRect.TextFormat = strFormat;
                m_itiRect.Refresh();
                m_itiRect.m_pDocument.IsModified = true;
                ItiApp.MainFrame._iti6document.IsModified = true;
            }
            m_itiRect = null;
            Parent.Invalidate();
            ItiApp.MainFrame.UpdateToolStrip();
        }

        /// <summary>
        /// Measures the characters at the zoom and places them (ArrangeText).
        /// </summary>
        private void Relayout()
        {
            m_text.MeasureFontSize(Zoom);
            ConfirmRegion();
            ArrangeText();
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Enter:
                case Keys.Escape:
                case Keys.Back:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Every character is the editor's: one it did not take would go to the form as a
        /// mnemonic, and under Mono the menu bar takes a bare letter ("e" opened the Edit menu).
        /// </summary>
        protected override bool IsInputChar(char charCode)
        {
            return true;
        }

        /// <summary>
        /// Delete is the Edit menu's shortcut for deleting the objects; in the editor it deletes
        /// the character after the caret.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Delete && State == EDITOR_STATE.EDITING)
            {
                OnKeyDown(new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (State != EDITOR_STATE.EDITING || e.Handled)
                return;
            // Along the text: Left/Right, Up/Down in vertical writing, whose lines run right to left.
            bool bAlong = (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right) != _bvertical;
            bool bForward = e.KeyCode == Keys.Right || e.KeyCode == Keys.Down;
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    EndEdit();
                    break;
                case Keys.Enter:
                    Insert('\n');
                    break;
                case Keys.Back:
                    if (currentPos > 0)
                        Remove(--currentPos);
                    break;
                case Keys.Delete:
                    if (currentPos < _text.Length)
                        Remove(currentPos);
                    break;
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    if (bAlong)
                        currentPos = Math.Max(0, Math.Min(_text.Length, currentPos + (bForward ? 1 : -1)));
                    else
                        currentPos = GetPosOnNextLine(_bvertical ? e.KeyCode == Keys.Left : bForward);
                    Invalidate();
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (State == EDITOR_STATE.EDITING && !e.Handled && !char.IsControl(e.KeyChar))
            {
                Insert(e.KeyChar);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Inserts ch at the caret in the font of the character before it (of the first
        /// character at the start, the default font in an empty text).
        /// </summary>
        private void Insert(char ch)
        {
            int nFrom = Math.Max(0, currentPos - 1);
            bool bCopy = nFrom < _text.Length;
            _text = _text.Insert(currentPos, ch.ToString());
            m_listFontName.Insert(currentPos, bCopy ? m_listFontName[nFrom] : m_text._defaultfontname);
            m_listFontSize.Insert(currentPos, bCopy ? m_listFontSize[nFrom] : m_text._defaultfontsize);
            m_listFontStyle.Insert(currentPos, bCopy ? m_listFontStyle[nFrom] : m_text._defaultfontstyle);
            m_text.m_listFontColor.Insert(currentPos, bCopy ? m_text.m_listFontColor[nFrom] : m_text.colorDefault);
            currentPos++;
            Relayout();
        }

        private void Remove(int nIndex)
        {
            _text = _text.Remove(nIndex, 1);
            m_listFontName.RemoveAt(nIndex);
            m_listFontSize.RemoveAt(nIndex);
            m_listFontStyle.RemoveAt(nIndex);
            m_text.m_listFontColor.RemoveAt(nIndex);
            Relayout();
        }

        /// <summary>
        /// The caret before character nPos as a line in control pixels: at the end of the
        /// character before it (a line break's box lies at the start of the next line), at the
        /// start of character nPos after a line break that opens the text, at the top-left
        /// margin in an empty text.
        /// </summary>
        private RectangleF GetCaretRect(int nPos)
        {
            bool bEnd = nPos > 0 && nPos - 1 < m_rtlistClips.Count && !(nPos == 1 && _text[0] == '\n' && nPos < m_rtlistClips.Count);
            RectangleF rt;
            if (bEnd)
            {
                rt = m_rtlistClips[nPos - 1];
            }
            else if (nPos < m_rtlistClips.Count)
            {
                rt = m_rtlistClips[nPos];
            }
            else
            {
                float fHeight = m_text._defaultfontsize * Zoom;
                rt = new RectangleF(Margin7.Left * Zoom, Margin7.Top * Zoom, _bvertical ? fHeight : 0, _bvertical ? 0 : fHeight);
            }
            if (_bvertical)
                return new RectangleF(rt.Left, bEnd ? rt.Bottom : rt.Top, rt.Width, 0);
            return new RectangleF(bEnd ? rt.Right : rt.Left, rt.Top, 0, rt.Height);
        }

        /// <summary>
        /// The caret position on the next (bForward) or the previous line that is nearest along
        /// the line to the caret; the caret's own when there is no such line. Lines follow each
        /// other downwards, in vertical writing leftwards.
        /// </summary>
        private int GetPosOnNextLine(bool bForward)
        {
            Func<RectangleF, float> across = rt => (_bvertical ? -(rt.Left + rt.Right) : rt.Top + rt.Bottom) / 2 * (bForward ? 1 : -1);
            Func<RectangleF, float> along = rt => _bvertical ? rt.Top : rt.Left;
            RectangleF rtCaret = GetCaretRect(currentPos);
            float fHalfLine = (_bvertical ? rtCaret.Width : rtCaret.Height) / 2;
            var positions = Enumerable.Range(0, _text.Length + 1)
                .Select(i => new { Pos = i, Rect = GetCaretRect(i) })
                .Where(p => across(p.Rect) - across(rtCaret) > fHalfLine).ToList();
            if (positions.Count == 0)
                return currentPos;
            float fLine = positions.Min(p => across(p.Rect));
            return positions.Where(p => across(p.Rect) - fLine < fHalfLine)
                .OrderBy(p => Math.Abs(along(p.Rect) - along(rtCaret))).First().Pos;
        }

        /// <summary>
        /// The text as the frame paints it, at the zoom, and the caret.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (State != EDITOR_STATE.EDITING)
                return;
            float fZoom = Zoom;
            // DrawWrite scales frame units, and the clips are pixels at the zoom.
            ItiTextCore text = m_text.Clone();
            text.m_rtlistClips = m_rtlistClips.ConvertAll(rt => new RectangleF(rt.X / fZoom, rt.Y / fZoom, rt.Width / fZoom, rt.Height / fZoom));
            text.DrawWrite(e.Graphics, PointF.Empty, new SizeF(fZoom, fZoom), new SizeF(LayoutSize.Width / fZoom, LayoutSize.Height / fZoom));
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
            RectangleF rtCaret = GetCaretRect(currentPos);
            e.Graphics.DrawLine(Pens.Black, rtCaret.Left, rtCaret.Top, rtCaret.Right, rtCaret.Bottom);
        }
    }
}
