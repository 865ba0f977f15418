/*
 * Holds the per-character formatting and layout settings of a text object drawn inside a
 * rectangle, and reruns the measuring and arranging steps when most of those settings change. The
 * setters share one pattern: store the new value, then call AutoSizingFont and ArrangeText when
 * automatic font sizing is on, or MeasureFontSize, ConfirmRegion and ArrangeText when it is off.
 * The font setters also build a temporary list of GDI fonts, one entry per character of the text.
 * That list exists only while the relayout calls run, and its native handles are deleted right
 * after them. The per-character name, size, style and color lists share indexes with the text, and
 * the default font and format string are rebuilt whenever one font attribute is applied to every
 * character at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Serialization;
using Selnodor.Properties;
using System.Drawing.Drawing2D;

namespace Selnodor.Objects
{
    /// <summary>
    /// Itiのフォントクラス
    /// </summary>
    [Serializable]
    partial class ItiHankoRect : ItiHankoDrawObject
    {
        /// <summary>
        /// Set by the TextFormat setter to whether the current text reads as a number; the same
        /// result then decides how RemoveFormatNumber treats the text there.
        /// </summary>
        public bool m_bIsNumber = false;
        

        /// <summary>
        /// Not serialized, so it is false on every deserialized object whatever its value was when
        /// saved.
        /// </summary>
        [NonSerialized]
        private bool _isForUserText = false;

        #region 文字のフォーマット
        //文字列
        private bool m_bIsOverflow;  //オーバーフロー状態を表すフラグ
        /// <summary>
        /// Marked optional so that streams written before this field existed still deserialize; in
        /// those it keeps the default false. Changing it through UseHideChar reruns the layout.
        /// </summary>
        [OptionalField(VersionAdded = 8)]
        private bool _useHideChar = false;   //伏字を利用するかのフラグ
        private bool IsCloning;

        /// <summary>
        /// Excluded from serialization, so after loading it reads false until it is set again.
        /// </summary>
        [NonSerialized]
        public bool m_bInputTextStatus = false;     // グリッドから取得した時、true
        // ドキュメント読込み中ではなく、テキストが変更された結果、フォーマットが再計算された場合
        // リロードのない変更では、ドラッグ中と編集直接入力の変更が該当


        [NonSerialized]
        private Graphics m_grpOneself;
        [NonSerialized]
        private int m_nColumns;
        [NonSerialized]
        private int m_nRows;
        /// <summary>
        /// Temporary per-character fonts, one entry per character of the text; adjacent characters
        /// with equal size, name and style share one ItiFont object. Each font setter creates it,
        /// runs the relayout, deletes every native handle and sets it back to null at the end.
        /// </summary>
        [NonSerialized]
        private List<ItiFont> m_listTempFont = null;

        [NonSerialized]
        private bool m_bIsOverRegion = false;

        /// <summary>
        /// Read by the fontSize setter: when true, a requested size below 10 is replaced by
        /// DefaultFontSizeMax.
        /// </summary>
        public bool DefaultFontSizeAutoLimit
        {
            get { return _defaultfontsizeautolimit; }
            set { _defaultfontsizeautolimit = value; }
        }

        /// <summary>
        /// Clamped into 1..999 on assignment, so 0 is stored as 1 and 1200 as 999.
        /// </summary>
        public int DefaultFontSizeMin
        {
            set { _defaultfontsizeautomin = Math.Min(999, Math.Max(1, value)); }
            get { return _defaultfontsizeautomin; }
        }
        /// <summary>
        /// Same 1..999 clamp as DefaultFontSizeMin; the fontSize setter uses this value as the
        /// replacement for small sizes when DefaultFontSizeAutoLimit is on.
        /// </summary>
        public int DefaultFontSizeMax
        {
            set { _defaultfontsizeautomax = Math.Min(999, Math.Max(1, value)); }
            get { return _defaultfontsizeautomax; }
        }

        /// <summary>
        /// Switches fixed-cell layout, where the box is divided into a grid of character cells (see
        /// MassSize). Before any relayout, a row count or per-row count of 0 is raised to 1, so the
        /// grid has at least one cell when this setter lays out the text.
        /// </summary>
        public bool IsFixCharNum
        {
            set
            {
                _fixCharNum = value;
                if (_numOfRows == 0)
                    _numOfRows = 1;
                if (_numPerRows == 0)
                    _numPerRows = 1;
                // With automatic sizing the font size is derived from the box, so only
                // AutoSizingFont and ArrangeText run; otherwise the font size is measured first,
                // the region confirmed and then the text arranged.
                if (_bautofontsize)
                {
                    AutoSizingFont();
                    ArrangeText();

                }
                else
                {
                    MeasureFontSize();
                    ConfirmRegion();
                    ArrangeText();
                }
            }
            get { return _fixCharNum; }
        }

        /// <summary>
        /// Characters per row (per column when vertical) in fixed-cell layout. The value is stored
        /// as given, then ValidateText runs before the same auto or manual relayout used by
        /// IsFixCharNum, so the text is checked against the new count before it is measured.
        /// </summary>
        public int NumPerRows
        {
            set
            {
                _numPerRows = value;
                ValidateText();
                if (_bautofontsize)
                {
                    AutoSizingFont();
                    ArrangeText();

                }
                else
                {
                    MeasureFontSize();
                    ConfirmRegion();
                    ArrangeText();
                }
            }
            get { return _numPerRows; }
        }
        /// <summary>
        /// Row count (column count when vertical) in fixed-cell layout; like NumPerRows, it is
        /// stored without clamping and ValidateText runs before relayout.
        /// </summary>
        public int NumOfRows
        {
            set
            {
                _numOfRows = value;
                ValidateText();
                if (_bautofontsize)
                {
                    AutoSizingFont();
                    ArrangeText();
                }
                else
                {
                    MeasureFontSize();
                    ConfirmRegion();
                    ArrangeText();
                }
            }
            get { return _numOfRows; }
        }

        /// <summary>
        /// Size of one cell in fixed-cell layout. The object size, minus Margin7.Left and
        /// Margin7.Width across and Margin7.Top and Margin7.Height down, is divided by the cell
        /// counts. Example, horizontal: a 200 by 100 box, 10 and 10 across, 5 and 5 down, 3 rows of
        /// 10 gives cells 18 wide and 30 high. When IsFixCharNum is off, an empty size is returned.
        /// </summary>
        public System.Drawing.SizeF MassSize
        {
            get
            {
                System.Drawing.SizeF data = new System.Drawing.SizeF();
                if (IsFixCharNum)
                {
                    // Horizontal text: rows stack down the height, and the characters of one row
                    // share the width.
                    if (!Vertical)
                    {
                        data.Height = (_szfsize.Height - (Margin7.Top + Margin7.Height)) / NumOfRows;
                        data.Width = (_szfsize.Width - (Margin7.Left + Margin7.Width)) / NumPerRows;
                    }
                    else
                    {
                        // Vertical text runs in columns, so the per-row count divides the height
                        // and the row count divides the width.
                        data.Height = (_szfsize.Height - (Margin7.Top + Margin7.Height)) / NumPerRows;
                        data.Width = (_szfsize.Width - (Margin7.Left + Margin7.Width)) / NumOfRows;
                    }
                }
                return data;
            }
        }
        /// <summary>
        /// Turns masking characters on or off. The relayout here arranges the text before
        /// confirming the region, the reverse of the order in the manual path of the size and count
        /// setters.
        /// </summary>
        public bool UseHideChar
        {
            set
            {
                _useHideChar = value;
                if (_bautofontsize)
                {
                    AutoSizingFont();
                    ArrangeText();
                    ConfirmRegion();
                }
                else
                {
                    MeasureFontSize();
                    ArrangeText();
                    ConfirmRegion();
                }
            }
            get { return _useHideChar; }
        }
        /// <summary>
        /// Masking text. Newline characters are removed before storing, and ConfirmRegion runs once
        /// on the new text and again after the auto or manual relayout.
        /// </summary>
        public string HideText
        {
            set
            {
                _hideText = value;
                // Splitting on '\n' and concatenating the pieces joins all lines into one, so
                // "ab\ncd" becomes "abcd"; carriage returns stay, and a string without newlines
                // comes back unchanged.
                string[] tmplines = _hideText.Split(new char[] { '\n' });
                _hideText = "";
                foreach (string ss in tmplines)
                {
                    _hideText += ss;
                }
                ConfirmRegion();
                if (_bautofontsize)
                {
                    AutoSizingFont();
                    ArrangeText();
                    ConfirmRegion();
                }
                else
                {
                    MeasureFontSize();
                    ArrangeText();
                    ConfirmRegion();
                }

            }
            get
            {
                // A null backing value is replaced by an empty string and stored, so the getter
                // never returns null.
                if (_hideText == null)
                {
                    _hideText = "";
                }
                return _hideText;
            }
        }
        /// <summary>
        /// True when the measured text bound is wider or taller than the object; for example a
        /// bound of 120 by 40 in a 100 by 50 object gives true because of the width. Assigning has
        /// no effect.
        /// </summary>
        public bool GetRangeState
        {
            set { }
            get
            {
                return ((m_rtTxtBound.Width > this._szfsize.Width) || (m_rtTxtBound.Height > this._szfsize.Height)) ? true : false;
            }
        }

        // フォント関連の取得設定
        public bool Trim
        {
            get { return _is_trimmed; }
            // Setting only calls Refresh; no measuring or arranging step runs for this flag.
            set { _is_trimmed = value; Refresh(); }
        }

        /// <summary>
        /// Switches wrapping. Without automatic sizing, temporary fonts are built from the current
        /// per-character settings, then the region is confirmed and the text arranged, with no
        /// remeasuring of the font size. With automatic sizing, every character first takes the
        /// first character's size and AutoSizingFont recomputes it; only then are the temporary
        /// fonts built, so they carry the new size.
        /// </summary>
        public bool NoWrap
        {
            set
            {
                _bnowrap = value;
                if (!_bautofontsize)
                {
                    // Reset before rebuilding, so with an empty size list it stays null and the
                    // release step below is skipped.
                    this.m_listTempFont = null;
                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        // One entry per character of _text, so every per-character list must hold
                        // at least as many entries as the text has characters. When a character's
                        // size, name and style all match the previous character, the previous
                        // ItiFont object is reused instead of creating another GDI font: a
                        // three-character text whose first two characters match creates only two
                        // fonts.
                        for (int i = 0; i < _text.Length; i++)
                        {
                            // Equality is checked only against the immediately preceding
                            // character, so two equal runs separated by a different character get
                            // separate fonts. In vertical mode face names get an '@' prefix, the
                            // GDI convention for the vertical-writing variant of a face.
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    ConfirmRegion();
                    ArrangeText();
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            // Entries shared between adjacent characters are the same object, so
                            // after the first DeleteObject the handle is zeroed and later
                            // references to it are skipped; each native font is deleted once.
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        // Cleared and then set to null, so no entry holding a deleted handle stays
                        // reachable after the setter returns.
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
                else
                {
                    // Automatic sizing uses one size for the whole text, so every character takes
                    // the first character's size before AutoSizingFont adjusts it.
                    for (int i = 1; i < this.m_listFontSize.Count; i++)
                    {
                        this.m_listFontSize[i] = this.m_listFontSize[0];
                    }

                    // Sizing runs before the temporary fonts are built, so they are created with
                    // the adjusted sizes.
                    AutoSizingFont();

                    this.m_listTempFont = null;
                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    // Only ArrangeText runs here, because AutoSizingFont above has already fitted
                    // the size.
                    ArrangeText();
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
            }
            get { return _bnowrap; }
        }


        /// <summary>
        /// Assigning the current value returns at once, with no relayout and no font creation.
        /// Turning sizing on flattens all character sizes to the first one and fits them with
        /// AutoSizingFont. Turning it off keeps the per-character sizes as they are, builds
        /// temporary fonts from them and runs the manual measure, confirm and arrange sequence.
        /// </summary>
        public bool FontAutoSize
        {
            set
            {
                if (this._bautofontsize == value) return;
                this._bautofontsize = value;

                if (_bautofontsize)
                {
                    for (int i = 1; i < this.m_listFontSize.Count; i++)
                    {
                        this.m_listFontSize[i] = this.m_listFontSize[0];
                    }

                    this.AutoSizingFont();
                    this.m_listTempFont = null;
                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    ArrangeText();
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
                else
                {
                    // The per-character sizes left by automatic sizing are kept; only the font
                    // objects are rebuilt from them.
                    this.m_listTempFont = null;

                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    if (!_bautofontsize)
                    {
                        MeasureFontSize();
                        ConfirmRegion();
                        ArrangeText();
                    }

                    // Handles are released as in the other setters: shared entries are skipped
                    // after their first deletion.
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }

            }
            get { return this._bautofontsize; }
        }
        //縦書きの判定
        public bool Vertical
        {
            set
            {
                // The flag is stored before any fonts are built, so the temporary fonts below get
                // or lose the '@' vertical prefix for the new direction.
                _bvertical = value;
                if (_bautofontsize)
                {
                    // With automatic sizing only AutoSizingFont runs before arranging; unlike
                    // FontAutoSize and NoWrap, the per-character sizes are not flattened to the
                    // first one here.
                    this.AutoSizingFont();
                    this.m_listTempFont = null;
                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    ArrangeText();
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
                else
                {
                    // Without automatic sizing, the per-character sizes are kept and the manual
                    // sequence runs with fonts built for the new direction.
                    this.m_listTempFont = null;

                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    if (!_bautofontsize)
                    {
                        MeasureFontSize();
                        ConfirmRegion();
                        ArrangeText();
                    }

                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }

            }
            get { return this._bvertical; }
        }


        /// <summary>
        /// Applies one style to every character and makes it the default. The old default font's
        /// native handle is deleted, and a new default font is created from the default name and
        /// size with the new style, prefixed with '@' when vertical. The format string is rebuilt
        /// before the auto or manual relayout.
        /// </summary>
        public FontStyle fontStyle
        {
            set
            {
                // With an empty style list only the default style changes.
                if (this.m_listFontStyle.Count > 0)
                {
                    for (int i = 0; i < this.m_listFontStyle.Count; i++)
                    {
                        this.m_listFontStyle[i] = value;
                    }
                }
                _defaultfontstyle = value;
                if (_defaultfont != null)
                {
                    // Deleting the handle and zeroing it before dropping the reference releases
                    // the old native font once, before the replacement is created.
                    if (_defaultfont.hFont != IntPtr.Zero)
                    {
                        Win32.GDI.DeleteObject(_defaultfont.hFont);
                        _defaultfont.hFont = IntPtr.Zero;
                    }
                    _defaultfont = null;
                }
                _defaultfont = ItiFont.CreateItiFont((_bvertical ? "@" : "") + _defaultfontname
                    , System.Convert.ToInt32(_defaultfontsize), value);

                // Rebuilt after the per-character lists and the default have changed, so the
                // stored format matches the new style.
                _format = MakingFormatString();

                if (_bautofontsize)
                {
                    this.AutoSizingFont();
                    this.m_listTempFont = null;
                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    ArrangeText();
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
                else
                {
                    this.m_listTempFont = null;

                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    if (!_bautofontsize)
                    {
                        MeasureFontSize();
                        ConfirmRegion();
                        ArrangeText();
                    }

                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
            }
            // Reports the first character's style as the style of the whole text, or the default
            // style when there are no characters.
            get
            {
                if (this.m_listFontStyle.Count < 1)
                    return _defaultfontstyle;
                return m_listFontStyle[0];
            }
        }

        /// <summary>
        /// Applies one color to every character and to colorDefault, then rebuilds the format
        /// string; no relayout runs. The getter returns the first character's color, or the
        /// registry default font color when the color list is empty.
        /// </summary>
        public Color fontColor
        {
            set
            {
                if (this.m_listFontColor.Count > 0)
                {
                    for (int i = 0; i < this.m_listFontColor.Count; i++)
                    {
                        this.m_listFontColor[i] = value;
                    }
                }
                colorDefault = value;
                _format = MakingFormatString();
            }
            get
            {
                if (this.m_listFontColor.Count < 1)
                    return ItiRegistry.Default.FontColor;
                return m_listFontColor[0];
            }
        }
        /// <summary>
        /// Applies one size to every character and to the default font. When
        /// DefaultFontSizeAutoLimit is on, a value below 10 is replaced by DefaultFontSizeMax: with
        /// the limit on and a maximum of 72, assigning 8 stores 72 while 12 stores 12.
        /// </summary>
        public float fontSize
        {
            set
            {
                try
                {
                    if (DefaultFontSizeAutoLimit)
                    {
                        if (value<10f)
                        {
                            _defaultfontsize = DefaultFontSizeMax;
                        }else
                        {
                            _defaultfontsize = value;
                        }
                    }else
                    {
                        _defaultfontsize = value;
                    }
                
                    if (_defaultfont != null)
                    {
                        if (_defaultfont.hFont != IntPtr.Zero)
                        {
                            Win32.GDI.DeleteObject(_defaultfont.hFont);
                            _defaultfont.hFont = IntPtr.Zero;
                        }
                        _defaultfont = null;
                    }
                    // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
                    // one, so a size of 10.5 creates a font of size 10 and 11.5 one of size 12.
                    _defaultfont = ItiFont.CreateItiFont((_bvertical ? "@" : "") + _defaultfontname
                    , System.Convert.ToInt32(_defaultfontsize), _defaultfontstyle);
                }
                catch (System.Exception ex)
                {
                    // If creating the default font throws, the error is logged and the setter
                    // returns: _defaultfontsize has already been assigned, but the per-character
                    // sizes, the format string and the layout are left as they were.
                    ItiApp.WriteBJYLogFile(ex.ToString());
                    return;
                }

                // Every character gets the accepted size, which can be DefaultFontSizeMax instead
                // of the assigned value.
                if (this.m_listFontSize.Count > 0)
                {
                    for (int i = 0; i < this.m_listFontSize.Count; i++)
                    {
                        this.m_listFontSize[i] = _defaultfontsize;
                    }
                }
                _format = MakingFormatString();
                // After the sizes are set, the same auto or manual relayout with temporary fonts
                // follows as in fontStyle.
                if (_bautofontsize)
                {
                    this.AutoSizingFont();
                    this.m_listTempFont = null;
                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    ArrangeText();
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
                else
                {
                    this.m_listTempFont = null;

                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    if (!_bautofontsize)
                    {
                        MeasureFontSize();
                        ConfirmRegion();
                        ArrangeText();
                    }

                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
            }
            // Reports the first character's size, or the default size when there are no
            // characters.
            get
            {
                if (this.m_listFontSize.Count < 1) return _defaultfontsize;
                return m_listFontSize[0];
            }
        }
     
        /// <summary>
        /// Summarizes whether the characters share their formatting. Entries 0 to 2 cover name,
        /// size and color: 1 when every adjacent pair matches, -1 otherwise. Entries 3 to 6 cover
        /// bold, italic, underline and strikeout: 1 when all characters have the bit, 0 when none
        /// do, -1 when mixed. Their starting values come from the first character, or from the
        /// registry default style when there are no characters.
        /// </summary>
        public int[] IsSameFontFormat()
        {
            Int32[] flag = new Int32[8];
            flag[0] = 1;
            flag[1] = 1;
            flag[2] = 1;
            if (m_listFontStyle.Count > 0)
            {
                if ((m_listFontStyle[0] & FontStyle.Bold) == FontStyle.Bold)
                    flag[3] = 1;
                else flag[3] = 0;
                if ((m_listFontStyle[0] & FontStyle.Italic) == FontStyle.Italic)
                    flag[4] = 1;
                else flag[4] = 0;
                if ((m_listFontStyle[0] & FontStyle.Underline) == FontStyle.Underline)
                    flag[5] = 1;
                else flag[5] = 0;
                if ((m_listFontStyle[0] & FontStyle.Strikeout) == FontStyle.Strikeout)
                    flag[6] = 1;
                else flag[6] = 0;
            }else
            {
                if ((Selnodor.ItiRegistry.Default.FontStyle & FontStyle.Bold) == FontStyle.Bold)
                    flag[3] = 1;
                else flag[3] = 0;
                if ((Selnodor.ItiRegistry.Default.FontStyle & FontStyle.Italic) == FontStyle.Italic)
                    flag[4] = 1;
                else flag[4] = 0;
                if ((Selnodor.ItiRegistry.Default.FontStyle & FontStyle.Underline) == FontStyle.Underline)
                    flag[5] = 1;
                else flag[5] = 0;
                if ((Selnodor.ItiRegistry.Default.FontStyle & FontStyle.Strikeout) == FontStyle.Strikeout)
                    flag[6] = 1;
                else flag[6] = 0;
            }

            
            // Walks adjacent pairs; once an entry is -1 it stays -1. For styles Bold then
            // Bold|Italic, bold stays 1 while italic starts at 0 and becomes -1 at the second
            // character. The loop length follows the name list and indexes the size, color and
            // style lists too, so they must be at least as long.
            for (int i = 1; i < m_listFontName.Count; i++)
            {
                if (flag[0] == 1 && m_listFontName[i - 1] != m_listFontName[i])
                    flag[0] = -1;
                if (flag[1] == 1 && m_listFontSize[i - 1] != m_listFontSize[i])
                    flag[1] = -1;
                if (flag[2] == 1 && m_listFontColor[i - 1] != m_listFontColor[i])
                    flag[2] = -1;
                
                if ((m_listFontStyle[i] & FontStyle.Bold) == FontStyle.Bold)
                    flag[3] = flag[3] == 1?1:-1;
                else flag[3] = flag[3] == 0?0:-1;
                if ((m_listFontStyle[i] & FontStyle.Italic) == FontStyle.Italic)
                    flag[4] = flag[4] == 1?1:-1;
                else flag[4] = flag[4] == 0?0:-1;
                if ((m_listFontStyle[i] & FontStyle.Underline) == FontStyle.Underline)
                    flag[5] = flag[5] == 1?1:-1;
                else flag[5] = flag[5] == 0?0:-1;
                if ((m_listFontStyle[i] & FontStyle.Strikeout) == FontStyle.Strikeout)
                    flag[6] = flag[6] == 1?1:-1;
                else flag[6] = flag[6] == 0?0:-1;
            }
            return flag;
        }
        /// <summary>
        /// Only stores the string; unlike the formatting setters, it starts no measuring or
        /// arranging and leaves the per-character lists as they are.
        /// </summary>
        public String Text
        {
            set
            {
                _text = value;
            }
            get { return _text; }
        }
        /// <summary>
        /// Applies one face to every character and makes it the default. If creating the default
        /// font throws, the error is logged and the setter returns before the per-character names
        /// change.
        /// </summary>
        public string fontName
        {
            set
            {
                try
                {
                    // Any '@' is removed before storing, so "@Name" is kept as "Name"; the prefix
                    // is added back only when fonts are created for vertical text.
                    _defaultfontname = value.Replace("@", "");
                    if (_defaultfont != null)
                    {
                        if (_defaultfont.hFont != IntPtr.Zero)
                        {
                            Win32.GDI.DeleteObject(_defaultfont.hFont);
                            _defaultfont.hFont = IntPtr.Zero;
                        }
                        _defaultfont = null;
                    }
                    _defaultfont = ItiFont.CreateItiFont((_bvertical ? "@" : "") + _defaultfontname
                        , System.Convert.ToInt32(_defaultfontsize), _defaultfontstyle);
                }
                catch (System.Exception ex)
                {
                    ItiApp.WriteBJYLogFile(ex.ToString());
                    return;
                }

                if (this.m_listFontName.Count > 0)
                {
                    for (int i = 0; i < this.m_listFontName.Count; i++)
                    {
                        this.m_listFontName[i] = _defaultfontname;
                    }
                }

                _format = MakingFormatString();
                // Relayout follows the same auto or manual paths as fontStyle, with temporary
                // fonts built from the new names.
                if (_bautofontsize)
                {
                    this.AutoSizingFont();
                    this.m_listTempFont = null;
                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    ArrangeText();
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
                else
                {
                    this.m_listTempFont = null;

                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    if (!_bautofontsize)
                    {
                        MeasureFontSize();
                        ConfirmRegion();
                        ArrangeText();
                    }

                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
            }
            // First character's face, or the default face when there are no characters; names
            // assigned through this setter carry no '@'.
            get
            {
                if (this.m_listFontName.Count < 1) return _defaultfontname;
                return m_listFontName[0];
            }
        }
        
        /// <summary>
        /// The getter builds a fresh string from the current state on each call rather than
        /// returning the stored _format. Setting stores the string, converts it with
        /// UnifiedTextFormat when IsFormatedType rejects it, calls ParsingFormatString, and then
        /// runs the auto or manual relayout.
        /// </summary>
        public String TextFormat
        {
            get
            {
                return MakingFormatString();
            }
            set
            {
                _format = value;
                // A string that IsFormatedType accepts is kept unchanged in _format.
                if (!IsFormatedType(value))
                {
                    _format = UnifiedTextFormat(value);
                }
                ParsingFormatString();
                // Empty text gets InitTxtBound before the number check and relayout.
                if (_text == "")
                {
                    InitTxtBound();
                }

                // The number check and RemoveFormatNumber work on a local copy, so they do not
                // change _text here; only m_bIsNumber keeps the result.
                String tmptxt = _text;
                m_bIsNumber = ItiApp.IsNumeric(tmptxt, true);
                RemoveFormatNumber(ref tmptxt, m_bIsNumber);

                if (_bautofontsize)
                {
                    this.AutoSizingFont();
                    this.m_listTempFont = null;
                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], System.Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }
                    ArrangeText();
                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                    // With automatic sizing, the fitted size (the first character's, or the
                    // default when there are no characters) is also written to
                    // ItiRegistry.AutoValue.FontSize.
                    ItiRegistry.AutoValue.FontSize = fontSize;
                }
                else
                {
                    this.m_listTempFont = null;

                    if (this.m_listFontSize.Count > 0)
                    {
                        this.m_listTempFont = new List<ItiFont>();

                        for (int i = 0; i < _text.Length; i++)
                        {
                            if (i >= 1 && m_listFontSize[i] == m_listFontSize[i - 1] && m_listFontName[i] == m_listFontName[i - 1] && m_listFontStyle[i] == m_listFontStyle[i - 1])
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
                        MeasureFontSize();
                        ConfirmRegion();
                        ArrangeText();
                    }

                    if (this.m_listTempFont != null)
                    {
                        foreach (ItiFont font in this.m_listTempFont)
                        {
                            if (font.hFont != IntPtr.Zero)
                            {
                                Win32.GDI.DeleteObject(font.hFont);
                                font.hFont = IntPtr.Zero;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;

                }
            }
        }

        /// <summary>
        /// Text parsed as a double by double.TryParse under the current culture; text that does not
        /// parse, empty text included, gives 0.
        /// </summary>
        public double Value
        {
            get
            {
                try
                {
                    double result = 0;
                    double.TryParse(_text, out result);
                    return result;
                }
                catch
                {
                    return 0;
                }

            }
        }
        #endregion



        /// <summary>
        /// Returns a cached Graphics for measuring and creates it on first use. When
        /// ItiApp.IsProcessCommandLine is false and the dialog has a document, it comes from the
        /// workspace control; otherwise it comes from a new Form that is never shown, whose window
        /// CreateGraphics creates. The cache stays until DisposeGraphics clears it.
        /// </summary>
        private Graphics GetGraphics()
        {
            if (m_grpOneself == null)
            {
                if (!ItiApp.IsProcessCommandLine && ItiApp.HankoDlg.Document != null)
                {
                    m_grpOneself = ItiApp.HankoDlg.Workspace.CreateGraphics();
                }
                else
                {
                    Form frm = new Form();
                    m_grpOneself = frm.CreateGraphics();
                }

            }
            return m_grpOneself;
        }

        /// <summary>
        /// Disposes the cached Graphics and clears the field, so the next GetGraphics call creates
        /// a new one; a second call in a row does nothing.
        /// </summary>
        private void DisposeGraphics()
        {
            if (m_grpOneself != null)
            {
                m_grpOneself.Dispose();
                m_grpOneself = null;
            }
        }


    }

}
