/*
 * Draws the on-screen frame of a rectangular text area and works out how its text lays out into
 * rows and columns. Draw picks a fill colour from whether the text overflows and whether the box
 * is selected. It then sets up a rotated, zoom-compensated transform inside a graphics container,
 * draws the frame, and hands the same Graphics to DrawWrite for the text. GetLineCount counts rows
 * using the NumPerRows and NumOfRows limits and sets m_bIsOverflow. IsVisibleIndex relies on that
 * count to decide whether a character falls inside the visible window.
 */
using System;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Selnodor;

using MagicLibrary;

namespace Selnodor.Objects
{
    partial class ItiHankoRect : ItiHankoDrawObject
    {
        /// <summary>
        /// Draw reads this palette by position: index 0 when text overflows the box, index 1
        /// otherwise, and index 2 whenever the object is selected.
        /// </summary>
        [NonSerialized]
        public static Color [] ItiTxtColor = new Color []{
            Color.FromArgb(255,192,192),
            Color.FromArgb(255,192,255,192),
            Color.FromArgb(255,192,192,255),
            Color.FromArgb(255,254,228,190),
            Color.FromArgb(255,192,255,255),
            Color.FromArgb(255,240,240,240)
        };										            //   テキストが入らなかったときの背景色 赤 緑 青	

        /// <summary>
        /// Draws only for on-screen display and returns before drawing anything when printing, when
        /// the object is being copied, or when there is no document.
        /// </summary>
        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
        {
            //ドキュメントがnullなら終了
            if ( m_pDocument == null ) return;

            if(this.SetCopying) return;

            //印刷時は描画しない
            if ( bprint ) return;


            // The default is fully opaque; the moving transparency replaces it while a selected
            // object has a previous region recorded (that is, while it is being moved), or while
            // it is still being created.
            int nAlpha = 255;
            if ( !rtOldRegion.Location.IsEmpty || !rtOldRegion.Size.IsEmpty )
            {
                if ( this.SetSelection )
                {
                    nAlpha = m_nMovingClrTrans;
                }
            }


            if (m_bIsCreating)
            {
                nAlpha = m_nMovingClrTrans;
            }


            bool bcontainer = true;

            // PageUnit is set before BeginContainer, so it is not restored by EndContainer and
            // stays in effect after this method returns.
            if ( !Selnodor.ItiHankoDocument.DisplaySystemPixelUnit )
            {
                graphics.PageUnit = GraphicsUnit.Point;
            }
            else
            {
                graphics.PageUnit = GraphicsUnit.Pixel;
            }

            // In point units the factor is screen DPI over 72 times zoom, for example 96 / 72 ×
            // 1.0 ≈ 1.333; in pixel units it is the zoom alone. It stays 1 when the dialog or its
            // document is missing.
            SizeF szScale = new SizeF(1.0f, 1.0f);
            if ( !Selnodor.ItiHankoDocument.DisplaySystemPixelUnit )
            {
                if ( Selnodor.ItiApp.HankoDlg !=null 
                    && Selnodor.ItiApp.HankoDlg.Document != null )
                {
                    PointF resolution = Selnodor.ItiApp.ScreenResolution;
                    szScale = new SizeF( resolution.X / 72.0f * Selnodor.ItiApp.HankoDlg.Document.m_fZoom,
                                          resolution.Y / 72.0f * Selnodor.ItiApp.HankoDlg.Document.m_fZoom );
                }
            }
            else
            {
                if ( Selnodor.ItiApp.HankoDlg != null
                    && Selnodor.ItiApp.HankoDlg.Document != null )
                {
                    szScale = new SizeF( Selnodor.ItiApp.HankoDlg.Document.m_fZoom,
                                              Selnodor.ItiApp.HankoDlg.Document.m_fZoom );
                }
            }

            // Converts centre and size into a scaled top-left rectangle, for example centre
            // (100,50), size (40,20) and scale 1.5 give x = (100 − 20) × 1.5 = 120, y = 60, width
            // 60, height 30.
            Rectangle newRect = new Rectangle( Convert.ToInt32( (_ptfcenter.X - _szfsize.Width / 2) * szScale.Width ),
                                               Convert.ToInt32( (_ptfcenter.Y - _szfsize.Height / 2) * szScale.Height ),
                                               Convert.ToInt32( (_szfsize.Width) * szScale.Width ),
                                               Convert.ToInt32( (_szfsize.Height) * szScale.Height ) );


            GraphicsContainer graphicsContainer = null;

            // Overflow is measured differently per mode: in free mode the measured text bounds
            // must exceed the box size, in fixed-character mode the m_bIsOverflow flag decides.
            // Empty text never counts as overflowing.
            Color rectTxtColor = ItiTxtColor [( ( !IsFixCharNum && ( m_rtTxtBound.Width > _szfsize.Width || m_rtTxtBound.Height > _szfsize.Height ) ) || ( IsFixCharNum && m_bIsOverflow ) )  &&  _text.Length > 0  ? 0 : 1];

            if ( this.SetSelection)
            {
                rectTxtColor = ItiTxtColor[2];
            }

            // m_nTransparent is a percentage, so 40 gives (100 − 40) / 100 × 255 = 153; the fill
            // then takes the smaller of this and the moving alpha.
            int nTransparentAlpha = (byte)(( 100 - m_nTransparent ) / 100.0 * 255);
            int nTempAlpha = Math.Min( nAlpha, nTransparentAlpha );
            SolidBrush nSel = new SolidBrush( Color.FromArgb( nTempAlpha, rectTxtColor.R, rectTxtColor.G, rectTxtColor.B ) );//
            Pen nPen = new Pen( Color.FromArgb( nTempAlpha, 147, 147, 147 ) );

            // The edge pen uses only the moving alpha, not the transparency setting; locked
            // regions get a red edge instead of EdgeColor.
            if ( this.SetLockRegion )
            {
                nPen = new Pen( Color.FromArgb( nAlpha, 255, 0, 0 ) );
            }
            else
            {
                nPen = new Pen( Color.FromArgb( nAlpha, EdgeColor.R, EdgeColor.G, EdgeColor.B ) );
            }

            graphicsContainer = graphics.BeginContainer();

            // Anti-aliasing is only switched on for angles that are not multiples of 90, where
            // edges would otherwise be jagged.
            if ( (_fcurl % 90) != 0 )
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
            }

            graphics.ResetTransform();

            // These calls prepend, so a point is first scaled by 1/zoom, then rotated by _fcurl
            // about _ptfcenter. The appended translation below then shifts it by half the
            // background image size.
            graphics.TranslateTransform( _ptfcenter.X, _ptfcenter.Y );
            graphics.RotateTransform( _fcurl );
            graphics.TranslateTransform( -_ptfcenter.X, -_ptfcenter.Y );


            // Dividing by zoom takes the zoom back out of newRect's coordinates, which were
            // multiplied by it above.
            if ( !Selnodor.ItiHankoDocument.DisplaySystemPixelUnit )
            {
                graphics.ScaleTransform( 1.0f / Selnodor.ItiApp.HankoDlg.Document.m_fZoom, 1.0f / Selnodor.ItiApp.HankoDlg.Document.m_fZoom );
            }
            else
            {
                graphics.ScaleTransform( 1.0f / Selnodor.ItiApp.HankoDlg.Document.m_fZoom, 1.0f / Selnodor.ItiApp.HankoDlg.Document.m_fZoom );
            }

            graphics.TranslateTransform( Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Width / 2,
                                         Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Height / 2, System.Drawing.Drawing2D.MatrixOrder.Append );

            if ( !IsNoBackColor )
            {
                graphics.FillRectangle( nSel, newRect );
            }

            graphics.DrawRectangle( nPen, newRect );

            // Multiplying by zoom cancels the earlier 1/zoom. DrawWrite therefore draws text in
            // the rotated, offset frame without the extra division.
            if ( !Selnodor.ItiHankoDocument.DisplaySystemPixelUnit )
            {
                graphics.ScaleTransform( Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.HankoDlg.Document.m_fZoom );
            }
            else
            {
                graphics.ScaleTransform( Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.HankoDlg.Document.m_fZoom );
            }

            DrawWrite(sender, graphics, bprint, bPDF);

            if ( !bprint )
            {
                if ( bcontainer )
                {
                    if ( !Selnodor.ItiHankoDocument.DisplaySystemPixelUnit )
                    {
                        graphics.ScaleTransform( 1.0f / Selnodor.ItiApp.HankoDlg.Document.m_fZoom, 1.0f / Selnodor.ItiApp.HankoDlg.Document.m_fZoom );
                    }
                    else
                    {
                        graphics.ScaleTransform( 1.0f / Selnodor.ItiApp.HankoDlg.Document.m_fZoom, 1.0f / Selnodor.ItiApp.HankoDlg.Document.m_fZoom );
                    }

                    // Ends the container, which restores the transform and smoothing mode saved at
                    // BeginContainer.
                    graphics.EndContainer( graphicsContainer );
                }
            }
        }


        /// <summary>
        /// オブジェクトが等しいか
        /// </summary>
        /// <param name="itiObj"></param>
        /// <returns></returns>
        public override bool IsEquals( ItiHankoDrawObject itiObj )
        {
            // Types must match exactly, so a subclass instance never equals this one. Only Region,
            // TextFormat and TextMode are compared, not the text itself.
            if ( ( itiObj.GetType() ) != this.GetType()  )
            {
                return false;
            }
            ItiHankoRect itiRect = (ItiHankoRect)itiObj;
            if ( itiRect.Region != this.Region )
            {
                return false;
            }
            if ( itiRect.TextFormat != this.TextFormat )
            {
                return false;
            }
            if ( itiRect.TextMode != this.TextMode )
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// オブジェクトを表示切替
        /// </summary>
        public override bool SetSelection
        {
            get
            {
                return base.SetSelection;
            }
            set
            {
                // Deselecting also leaves text-input mode, so a hidden box cannot keep receiving
                // typed text.
                base.SetSelection = value;
                //非表示の場合は入力モードを解除
                if ( !value )
                {
                    m_bInputTextStatus = false;
                }
            }
        }


        /// <summary>
        /// テキストのリセット
        /// </summary>
        internal void ResetText()
        {
            _text = "";
            m_strNumerical = "";
            TextFormat = "";
        }


        /// <summary>
        /// 指定インデックスの文字が表示範囲内か
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        private bool IsVisibleIndex( int nIndex )
        {
            // GetLineCount may also set m_bIsOverflow as a side effect. With right vertical
            // alignment the window is the last NumOfRows rows, so 5 rows with NumOfRows 3 make
            // rows 2 to 4 visible.
            int nAllRow = GetLineCount();
            //（縦上寄せ）表示位置
            int nTopRow = 0;
            int nBottomRow = NumOfRows - 1;
            switch ( _enumVertical )
            {
                case ItiTextAlignment.left:
                    nTopRow = 0;
                    nBottomRow = NumOfRows - 1;
                    break;
                case ItiTextAlignment.right:
                    nBottomRow = nAllRow - 1;
                    nTopRow = nAllRow - NumOfRows;
                    break;
            }

            //指定のインデックスの位置を取得
            int Row = 0;
            int Column = 0;
            int nFound = 0;
            int nCount = 0;
            int nColumn = 0;
            // Rows break at '\n', or when wrapping is on and the row is full. The loop stops at
            // the first break after nIndex, so nColumn ends as the length of nIndex's row.
            for ( int i = 0; i < _text.Length; i++ )
            {
                // A character that wraps starts the new row at column 1, so columns are 1-based.
                // For example, with NumPerRows 2 and text "abc", index 2 lands at row 1, column 1.
                if ( ( !_bnowrap && nColumn >= NumPerRows ) || _text[i] == '\n' )
                {
                    nCount++;
                    if ( nFound == 1 )
                    {
                        break;
                    }

                    nColumn = 0;
                    if ( _text[i] != '\n' )
                    {
                        nColumn = 1;
                    }
                }
                else
                {
                    nColumn++;
                }
                // If nIndex is never reached, Row and Column stay 0 and are judged against the
                // window like any other position.
                if ( i == nIndex ) 
                {
                    Row = nCount;
                    Column = nColumn;
                    nFound = 1;
                }
            }

            //（横右寄せ）表示位置
            int nLeftColumn = 0;
            int nRightColumn = NumPerRows ;
            // Right alignment shows the last NumPerRows columns of the row, so a 7-character row
            // with NumPerRows 5 shows columns 3 to 7.
            switch ( _enumHorzontal)
            {
                case ItiTextAlignment.right:
                    nLeftColumn = nColumn - NumPerRows + 1;
                    nRightColumn = nColumn;
                    break;
            }

            if ( Row < nTopRow || Row > nBottomRow )
            {
                return false;
            }

            if ( Column > nRightColumn || Column < nLeftColumn )
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 選択テキストの検証
        /// </summary>
        internal void ValidateText()
        {
            //文字サイズが可変の場合はスルー
            if ( !IsFixCharNum )
            {
                // Free-size text is not trimmed here because its font size can shrink to fit
                // instead.
                return;
            }

            if ( IsValidText( _text ) )
            {
                return;
            }

            int nText = 0;
            int nRow = 0;
            int nColumn = 0;
            while ( nText < _text.Length )
            {
                if ( _text[nText] == '\n' && nText < _text.Length - 1 )
                {
                    nColumn = 0;
                    nRow++;
                }
                else
                {
                    nColumn++;
                }
                if ( nColumn >= NumPerRows && nText < _text.Length - 1 && _text[nText + 1] != '\n' )
                {
                    nRow++;
                    nColumn = 0;
                }
                nText++;
                if ( nRow >= NumOfRows )
                    break;
            }
            if ( nText != _text.Length ) 
            {
                _text = _text.Substring( 0, nText);
                m_strNumerical = "";
                TextFormat = MakingFormatString();
            }
        }


        /// <summary>
        /// 行数を取得
        /// </summary>
        /// <returns></returns>
        private int GetLineCount()
        {
            // Counts displayed rows, or 0 for empty text. For example, fixed mode with wrapping,
            // NumPerRows 3 and "abcde\nf" gives "abc", "de" and "f", which is 3 rows.
            int nCount = 0;
            int nHolder = 0;
            int i = 0;
            int nRowCount = 0;
            while ( nRowCount < _text.Length )
            {
                // A row ends at '\n', at the end of the text, or, in fixed mode with wrapping,
                // once NumPerRows visible characters are held. With no-wrap or free mode only '\n'
                // ends it.
                while ( i < GetValidLength( _text ) && ( IsFixCharNum && ( _bnowrap || ( !_bnowrap && nHolder < NumPerRows ) ) || !IsFixCharNum ) && _text.Substring( i, 1 ) != "\n" )
                {
                    // When m_hideTextArray is non-empty it is indexed by text position, so it must
                    // be at least as long as _text; only flagged characters take up a column.
                    if ( m_hideTextArray.Length == 0 || m_hideTextArray[i] ) //多重丸枠文字用
                    {
                        nHolder++;
                    }

                    i++;
                }

                nCount++;
                if ( i < _text.Length && _text.Substring( i, 1 ) == "\n" )
                {
                    i++;
                }

                // A row can only hold more than NumPerRows characters when it is not wrapped, so
                // this marks horizontal overflow. The method only ever sets the flag to true,
                // never back to false.
                if ( nHolder > NumPerRows )
                {
                    m_bIsOverflow = true;
                }

                nHolder = 0;
                nRowCount = i;
            }

            //最後に改行が入っている場合は、その改行の後の行も数える
            if ( _text.Length > 1 && _text.Substring( _text.Length - 1, 1 ) == "\n" && _text[0] != '\n') {
                // A trailing '\n' opens one more, empty row, but this is not counted for a
                // single-character text or for text starting with '\n'.
                nCount++;
            }

            if ( nCount > NumOfRows )
            {
                m_bIsOverflow = true;
            }

            return nCount;
        }


        /// <summary>
        /// テキストの検証
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool IsValidText( string text )
        {
            //文字サイズが後で修正可能のためTRUEを返す
            return true;
        }


        /// <summary>
        /// バリデートテキストを取得
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int GetValidLength( string text )
        {
            //文字サイズが後で修正可能のため文字列の長さを返す
            return  _text.Length;
        }
    }
}
