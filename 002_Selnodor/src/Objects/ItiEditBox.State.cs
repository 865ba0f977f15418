using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Selnodor.Objects
{
    /// <summary>
    /// The in-place text editor's state: the text in an ItiTextCore (shared with ItiRect and
    /// ItiHankoRect), laid out in screen pixels at the document's zoom, and the line ends that
    /// ArrangeText records.
    /// </summary>
    internal partial class ItiEditBox : Control, ICloneable
    {
        private ItiTextCore m_text = new ItiTextCore();
        private IntPtr m_hdc = IntPtr.Zero;

        /// <summary>
        /// Index after the last character of each laid-out line.
        /// </summary>
        internal List<int> m_lineEndNumber = new List<int>();

        public EDITOR_STATE State { get; set; }

        private ref string _text => ref m_text._text;
        private ref RectangleF Margin7 => ref m_text.Margin7;
        private ref List<float> m_listFontSize => ref m_text.m_listFontSize;
        private ref List<FontStyle> m_listFontStyle => ref m_text.m_listFontStyle;
        private ref List<string> m_listFontName => ref m_text.m_listFontName;
        private ref List<RectangleF> m_listFontBound => ref m_text.m_listFontBound;
        private ref List<RectangleF> m_rtlistClips => ref m_text.m_rtlistClips;
        private ref List<RectangleF> m_rtlistFixClips => ref m_text.m_rtlistFixClips;
        private ref RectangleF m_rtTxtBound => ref m_text.m_rtTxtBound;
        private ref bool _bautofontsize => ref m_text._bautofontsize;
        private ref bool _bvertical => ref m_text._bvertical;
        private ref bool _bnowrap => ref m_text._bnowrap;
        private ref ItiTextAlignment _enumHorzontal => ref m_text._enumHorzontal;
        private ref ItiTextAlignment _enumVertical => ref m_text._enumVertical;
        private ref float _chardis => ref m_text._chardis;
        private ref float _linespace => ref m_text._linespace;
        private ref int m_nRows => ref m_text.m_nRows;

        private ref bool IsFixCharNum => ref m_text._fixCharNum;
        private ref int NumPerRows => ref m_text._numPerRows;
        private ref int NumOfRows => ref m_text._numOfRows;
        private ref bool TypographyUseState => ref m_text.m_bTypographyUseState;

        /// <summary>
        /// Grid cell in pixels, from the box ArrangeText lays out in.
        /// </summary>
        public SizeF MassSize
        {
            get { return m_text.GetMassSize(LayoutSize, Zoom); }
        }

        /// <summary>
        /// ArrangeText keeps one pixel off each side of the control.
        /// </summary>
        private SizeF LayoutSize
        {
            get { return new SizeF(Size.Width - 1, Size.Height - 1); }
        }

        private static float Zoom
        {
            get
            {
                MainFrame mainFrame = ItiApp.MainFrame;
                return (mainFrame != null && mainFrame.Document != null) ? mainFrame.Document.m_fZoom : 1.0f;
            }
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
            m_text.CalcHideTextArray(null);
            m_text.ConfirmRegion(LayoutSize, Zoom);
        }

        /// <summary>
        /// A device context to select fonts into while ArrangeText runs; ReleaseHdc gives it back.
        /// </summary>
        private IntPtr GetHdc()
        {
            m_hdc = ItiTextCore.MeasureGraphics.GetHdc();
            return m_hdc;
        }

        /// <summary>
        /// Gives back the context from GetHdc; without one it does nothing.
        /// </summary>
        private void ReleaseHdc()
        {
            if (m_hdc == IntPtr.Zero)
                return;
            ItiTextCore.MeasureGraphics.ReleaseHdc(m_hdc);
            m_hdc = IntPtr.Zero;
        }

        public object Clone()
        {
            ItiEditBox editBox = new ItiEditBox();
            editBox.m_text = m_text.Clone();
            editBox.m_lineEndNumber = new List<int>(m_lineEndNumber);
            editBox.State = State;
            editBox.Bounds = Bounds;
            return editBox;
        }
    }
}
