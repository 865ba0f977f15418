using Selnodor.Wrapper;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using Selnodor;
using Selnodor.PropSheet.Commons;
using RectangleF = System.Drawing.RectangleF;



namespace Selnodor.Objects
{ 
	/// <summary>
	/// Base shape on the canvas. Geometry is kept as a center, an unrotated size and an angle in
	/// degrees (_fcurl); _Position is the axis-aligned box around the rotated shape. Derived shapes
	/// override drawing, hit testing, comparison and Clone.
	/// </summary>
	[Serializable()]
	public class ItiHankoDrawObject : IDisposable, ICloneable
	{
        /// <summary>
        /// Half the side of a drawn handle in screen pixels, so each drawn handle is a 6x6 pixel
        /// square centred on its point.
        /// </summary>
        public const int m_nTrackPointOffset = 3;
        /// <summary>
        /// Distance of the rotate handle above the top edge midpoint.
        /// </summary>
        public const float RotateHeight = 17;

        protected const int m_nMovingClrTrans = 200;

        [field: NonSerialized]
        protected const float RegionMinSize = 2.0f;
        
        //透過率格納用変数
        [OptionalField(VersionAdded = 5)]
        [field: NonSerialized]
        private int m_nOldTransparent;
        //画像透過用変数
        [OptionalField(VersionAdded = 5)]
        public int m_nTransparent;

        //計算を早くするために、移動・回転中の画像のコピーから起点の座標などをコピーしておく。
        [OptionalField(VersionAdded = 5)]
        protected float _fcurl = 0;
        protected bool _iscutten = false;
        [field: NonSerialized]
        //回転したオブジェクトが、オブジェクトの矩形の中心から回転する場合と、枠線の左上点から回転する場合のフラグ。
        public bool m_bIsPreviewRect = false;
        //真の場合は、オブジェクトが複写中であることを示す。
        [field: NonSerialized]
        protected bool m_bCopying = false;
        //真の場合は、オブジェクトが選択中であることを示す
        [field: NonSerialized]
        public bool m_bIsSelecting = false;
        //サイズ比固定
        private bool m_bLockRate = false;
        //領域固定
        private bool m_bLockRegion = false;
        /// <summary>
        /// OptionalField lets streams written before this version deserialize; the field then keeps
        /// its default instead of throwing.
        /// </summary>
        [OptionalField(VersionAdded = 6)]
        public int m_nIdentification = 0;
        [OptionalField(VersionAdded = 5)]
        protected string _strName = "";
        [OptionalField(VersionAdded = 5)]
        protected int _nIndex = -1;

        [field: NonSerialized]
        public float fObjectHW = 0;

        //描画対象とする領域を格納する
        //Pointのままでは、String型とIsEmpty()で比較できないので
        //PointF型へ。

        [OptionalField(VersionAdded = 5)]
        protected PointF _ptfcenter = new PointF();
        [OptionalField(VersionAdded = 5)]
        protected SizeF _szfsize = new SizeF();

        /// <summary>
        /// Axis-aligned bounding box of the rotated shape. ResetRegion rebuilds it from center,
        /// size and angle.
        /// </summary>
        protected RectangleF _Position = new RectangleF();
        [field: NonSerialized]
        protected RectangleF rtOldRegion = new RectangleF();
        [field: NonSerialized]
        protected RectangleF rtOldPos = new RectangleF();

        //ドキュメントのポインタを格納する
        [field: NonSerialized]
        public Selnodor.ItiHankoDocument m_pDocument;
        [field: NonSerialized]
        public Selnodor.ItiHankoDocument m_pCloneDocument;

        [field: NonSerialized]
        protected bool disposed;
        [field: NonSerialized]
        protected float fOldAngle;
        [field: NonSerialized]
        private static int m_RandomSeed;
        [field: NonSerialized]
        public bool m_bIsCreating;
        public bool m_bIsCreated;
        [field: NonSerialized]
        public bool m_bSnapOneself;
        public bool m_bPreserveID;
        /// 枠状態を表す列挙型です
        private enum Shape
        {
            none,
            text,
            image,
            shape,
            recog,
            book,
            temptexts
        }

        /// 枠状態を表す列挙型です
        private enum TrackerState
        {
            normal,     // 普通のを描く
            selected,   // 選択を示す黒四角（実際には淡青色矩形）を描く
            active      // 外周のドラッグ四角を赤で示す
        }

        /// <summary>
        /// Each ID seeds the generator that makes the next one. The static seed starts at 0, so a
        /// fresh process yields the same ID sequence each time.
        /// </summary>
        private ItiHankoDrawObject()
        {
            System.Random rdm = new System.Random(m_RandomSeed);
            m_nIdentification = rdm.Next();

            m_RandomSeed = m_nIdentification;
        }
        #region 追加 2007/11/04
        /// <summary>
        /// Same chaining as the private constructor: the new ID becomes the seed for the next.
        /// </summary>
        public void GenerateID()
        {
            System.Random rdm = new System.Random(m_RandomSeed);
            m_nIdentification = rdm.Next();

            m_RandomSeed = m_nIdentification;
        }
        #endregion


        /// <summary>
        /// The base class always uses entry 0, so its names are "none" followed by the index.
        /// </summary>
        public static string[] ObjectDefaultNameArrray = new string[] { "none", "文字", "図形", "画像", "表", "一括文字", "自動表認識", "グループ" , "チェックマーク", "ラベル", "ラベルチェック",  "ラベル図形", "ラベル画像" };
        ///-------------------------------
        /// コンストラクタです。
        /// 各メンバ変数の初期化処理などを行います
        ///-------------------------------
        public ItiHankoDrawObject(Selnodor.ItiHankoDocument itiDoc)
            : this()
        {
            // With no document the object gets no region, index or name.
            if (itiDoc == null)
                return;

            m_pDocument = itiDoc;

            //初期領域の設定
            Region = new RectangleF();

            //各オブジェクト作成時の名前をセットする
            if (Selnodor.ItiApp.bNoIncreaseIndex && Selnodor.ItiApp.bDuplicateName)
                return;

            // The document hands out the index per concrete type, so numbering runs separately for
            // each shape kind.
            Index = m_pDocument.GetAvailableObjectIndex(this.GetType());

            int arrayNum = 0;

            Name = ObjectDefaultNameArrray[arrayNum] + Index.ToString();
        }

        ///-------------------------------
        /// デストラクタです
        ///-------------------------------
        ~ItiHankoDrawObject()
        {
            // Dispose(false) only sets the disposed flag. Releasing the document reference here
            // does not depend on it.
            Dispose(false);
            m_pDocument = null;
        }

        ///-------------------------------
        /// オブジェクトを破棄します
        ///-------------------------------
        public void Dispose()
        {
            Dispose(true);
            //GC に Finalize() メソッドを実行させないようにします
            System.GC.SuppressFinalize(this);
        }

        public virtual void Refresh()
        { 
        
        }

        // Dispose() の役割はここで行なう
        /// <summary>
        /// オブジェクトを破棄するメソッドです。
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls change nothing after the first.
            if (!disposed)
            {
                disposed = true;
            }
        }

        public virtual void Invalidate()
        {
            // No repaint in command-line mode or when no document is open. ClipRegion reads the
            // open document, so this guard must come first.
            if (!Selnodor.ItiApp.IsProcessCommandLine && Selnodor.ItiApp.HankoDlg.Document != null)
                Selnodor.ItiApp.HankoDlg.Workspace.Invalidate(ClipRegion());
        }

        //オブジェクトを領域を割り出し、Regionにして返す
        public virtual Region ClipRegion()
        {
            Region rgClip = null;

            if (Selnodor.ItiApp.HankoDlg != null && Selnodor.ItiApp.HankoDlg.Document != null && Selnodor.ItiApp.HankoDlg.Document.m_fZoom > 0)
                ((float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom).ToString();

            // Points to screen pixels: DPI / 72 times zoom. Example: 96 DPI at zoom 1 gives 1.333
            // pixels per unit. In pixel-unit mode the factor is the zoom alone.
            SizeF zoom = new SizeF();
            if (!ItiDocument.DisplaySystemPixelUnit)
                zoom = new SizeF((float)Selnodor.ItiApp.ScreenResolution.X / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (float)Selnodor.ItiApp.ScreenResolution.Y / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            else
                zoom = new SizeF((float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom);

            // マイナスサイズの許容
            RectangleF rtRegion = Region;
            // Width and height may be negative during a drag, so the rectangle is normalized
            // first. Example: X 10, Width -4 becomes X 6, Width 4.
            RectangleF rtRegionPlus = new RectangleF(Math.Min(rtRegion.Left, Region.Right), Math.Min(Region.Top, Region.Bottom)
                , Math.Abs(Region.Width), Math.Abs(Region.Height));

            // Grows the rectangle by 7 pixels on each side (6 for the handles and 1 for the
            // outline), so handles drawn outside the box are also repainted. Both axes use
            // zoom.Width.
            RectangleF rt = new RectangleF((float)zoom.Width * rtRegionPlus.Left - 6 - 1,
                                           (float)zoom.Width * rtRegionPlus.Top - 6 - 1,
                                           (float)zoom.Width * rtRegionPlus.Width + 6 * 2 + 2,
                                           (float)zoom.Width * rtRegionPlus.Height + 6 * 2 + 2);

            // Object coordinates are centered on the background image, so they are shifted by half
            // the scaled image and by the workspace offset.
            rt.X = rt.X + zoom.Width * Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Width / 2 + Selnodor.ItiApp.HankoDlg.WorkspaceLocation.X;
            rt.Y = rt.Y + zoom.Height * Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Height / 2 + Selnodor.ItiApp.HankoDlg.WorkspaceLocation.Y;

            rgClip = new Region(rt);
            return rgClip;
        }

        public virtual void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
        { 
        
        }

        //外枠線描画メソッド
        public virtual void DrawOutline(object sender, Graphics graphics)
        {
            // Skips the outline while a drag is in progress on a selected, non-copying shape.
            if (!(rtOldRegion.Location.IsEmpty && rtOldRegion.Size.IsEmpty) && (this.SetSelection && !this.SetCopying))
                return;

            //破線の描画
            Pen selectedPen = new Pen(Color.FromArgb(255, 147, 147, 147));

            //GraphicsUnitが Pixel に設定されている場合
            SizeF zoom = new SizeF();
            if (!ItiDocument.DisplaySystemPixelUnit)
                zoom = new SizeF((float)Selnodor.ItiApp.ScreenResolution.X / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (float)Selnodor.ItiApp.ScreenResolution.Y / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            else
                zoom = new SizeF((float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom);

            //Drawing処理のための変数格納
            Matrix OldMatrix = graphics.Transform;
            Point workspaceLocation = Selnodor.ItiApp.HankoDlg.WorkspaceLocation;
            // Append applies this shift after the caller's transform, moving the origin to the
            // image center on screen. The transform is restored before every return.
            graphics.TranslateTransform(Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Width / 2 * zoom.Width + workspaceLocation.X, Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Height / 2 * zoom.Height + workspaceLocation.Y, MatrixOrder.Append);
            graphics.SmoothingMode = SmoothingMode.HighQuality;

            // Handles are placed in screen pixels so their size does not change with zoom.
            PointF pt = new PointF(_ptfcenter.X * zoom.Width, _ptfcenter.Y * zoom.Height);
            SizeF sz = new SizeF(_szfsize.Width * zoom.Width, _szfsize.Height * zoom.Height);
            float offsetSize = m_nTrackPointOffset;
            SizeF innerSize = new SizeF((float)2.0f * offsetSize, (float)2.0f * offsetSize);


            RectangleF[] rtList = null;

            // Half the diagonal, the angle of the diagonal, and the rotation in radians. Example:
            // 40x30 gives radius 25 and rad1 = atan2(30, 40) ≈ 0.6435.
            float radiusSize = Convert.ToSingle(Math.Sqrt(sz.Width * sz.Width / 4 + sz.Height * sz.Height / 4));
            float rad1 = Convert.ToSingle(Math.Atan2(this._szfsize.Height, this._szfsize.Width));
            float rad2 = Convert.ToSingle(_fcurl * Math.PI / 180);

            // Order: 0 left-top, 1 top, 2 right-top, 3 right, 4 right-bottom, 5 bottom, 6
            // left-bottom, 7 left, 8 rotate. It must match GetHandlePoint and the enum mapping in
            // IsMouseOnHandle. The rotate handle is 9x9 pixels. Dividing by m_fZoom leaves its
            // distance affected by DPI but not by zoom.
            rtList = new RectangleF[]{new RectangleF(new PointF(pt.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)) - offsetSize, pt.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)) - offsetSize), innerSize),
											new RectangleF(new PointF(pt.X + Convert.ToSingle(sz.Height * Math.Sin(rad2) / 2) - offsetSize, pt.Y - Convert.ToSingle(sz.Height * Math.Cos(rad2) / 2) - offsetSize), innerSize),
											new RectangleF(new PointF(pt.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)) - offsetSize, pt.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)) - offsetSize), innerSize),
											new RectangleF(new PointF(pt.X + Convert.ToSingle(sz.Width * Math.Cos(rad2) / 2) - offsetSize, pt.Y + Convert.ToSingle(sz.Width * Math.Sin(rad2) / 2) - offsetSize), innerSize),
											new RectangleF(new PointF(pt.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)) - offsetSize, pt.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)) - offsetSize), innerSize),
											new RectangleF(new PointF(pt.X - Convert.ToSingle(sz.Height * Math.Sin(rad2) / 2) - offsetSize, pt.Y + Convert.ToSingle(sz.Height * Math.Cos(rad2) / 2) - offsetSize), innerSize),
											new RectangleF(new PointF(pt.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)) - offsetSize, pt.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)) - offsetSize), innerSize),
											new RectangleF(new PointF(pt.X - Convert.ToSingle(sz.Width * Math.Cos(rad2) / 2) - offsetSize, pt.Y - Convert.ToSingle(sz.Width * Math.Sin(rad2) / 2) - offsetSize), innerSize),
											new RectangleF(new PointF(pt.X + Convert.ToSingle((sz.Height / 2 + RotateHeight * zoom.Width / ItiApp.HankoDlg.Document.m_fZoom) * Math.Sin(rad2)) - 1.5f * offsetSize
																							, pt.Y - Convert.ToSingle((sz.Height / 2 + RotateHeight * zoom.Height / ItiApp.HankoDlg.Document.m_fZoom) * Math.Cos(rad2)) - 1.5f * offsetSize)
											, new SizeF(3 * offsetSize, 3 * offsetSize))
				};

                //複写中は外枠のみ表示する
                if (this.SetCopying)
                {
                    // While copying, only the frame is drawn: corner centres 0→2→4→6, and i % 8
                    // closes the loop back to 0.
                    for (int i = 2; i <= 8; i += 2)
                    {
                        PointF old = new PointF((rtList[i - 2].Left + rtList[i - 2].Right) / 2, (rtList[i - 2].Top + rtList[i - 2].Bottom) / 2);
                        PointF act = new PointF((rtList[i % 8].Left + rtList[i % 8].Right) / 2, (rtList[i % 8].Top + rtList[i % 8].Bottom) / 2);
                        graphics.DrawLine(selectedPen, old, act);
                    }

                    // Restores the caller's transform before the early return.
                    graphics.Transform = OldMatrix;

                    return;
                }

                //グループ化したオブジェクトは、回転の矩形を別表示。
                if (CanRotate && ItiApp.HankoDlg.View.SelctedObjectAll.Count == 1)
                {
                    graphics.DrawLine(selectedPen, rtList[1].Left + rtList[1].Width / 2, rtList[1].Top + rtList[1].Height / 2, rtList[rtList.Length - 1].Left + rtList[rtList.Length - 1].Width / 2, rtList[rtList.Length - 1].Top + rtList[rtList.Length - 1].Height / 2);
                    graphics.FillEllipse(Brushes.Yellow, rtList[rtList.Length - 1]);
                    graphics.DrawEllipse(selectedPen, rtList[rtList.Length - 1]);
                }

                //　表示は回転ハンドル以外。

                //角度が０のとき
                if (this._fcurl == 0)
                {
                    // Stops before the last entry, which is the rotate handle drawn above.
                    for (int i = 0; i < rtList.Length - 1; i++)
                    {
                        if (i % 2 != 0 && ItiRegistry.AutoValue.ItiShowAlignHandle)
                            graphics.FillRectangle(Brushes.Yellow, rtList[i]);
                        else
                            graphics.FillRectangle(Brushes.White, rtList[i]);

                        graphics.DrawRectangle(selectedPen, new Rectangle(Convert.ToInt32(rtList[i].X), Convert.ToInt32(rtList[i].Y), Convert.ToInt32(rtList[i].Width), Convert.ToInt32(rtList[i].Height)));
                    }

                }
                else
                {
                    for (int i = 0; i < rtList.Length - 1; i++)
                    {
                        if (ItiRegistry.AutoValue.ItiShowAlignHandle)
                            graphics.FillRectangle(Brushes.Yellow, rtList[i]);
                        else
                            graphics.FillRectangle(Brushes.White, rtList[i]);

                        graphics.DrawRectangle(selectedPen, new Rectangle(Convert.ToInt32(rtList[i].X), Convert.ToInt32(rtList[i].Y), Convert.ToInt32(rtList[i].Width), Convert.ToInt32(rtList[i].Height)));
                    }
                }

                //境界ボックスのハンドルを表示させておく。
                if (ItiRegistry.AutoValue.ItiShowSizeHandle)
                    graphics.DrawRectangle(Pens.Red, new Rectangle(Convert.ToInt32(rtList[0].X), Convert.ToInt32(rtList[0].Y), Convert.ToInt32(rtList[0].Width), Convert.ToInt32(rtList[0].Height)));
                

                // The Graphics object belongs to the caller, so the translation must not leak out.
                graphics.Transform = OldMatrix;
        }


        //再描画用
        [field: NonSerialized]
        public static RectangleF rtLast = new RectangleF();

        /// <summary>
        /// Reversible frames are XOR-drawn: drawing the previous rectangle again erases it before
        /// the new one is drawn. rtLast is static, so it is shared by every object. Passing an
        /// empty rectangle only erases. The sender must be a PictureBox.
        /// </summary>
        public virtual void DrawTrackline(object sender, Rectangle rtRectangle)
        {
            if (rtLast.IsEmpty == false)
            {
                Rectangle rt = ItiObjectView.ConvertToPhysicPixel(rtLast);
                rt.Location = ((Control)sender).PointToScreen(rt.Location);
                ControlPaint.DrawReversibleFrame(rt, ((PictureBox)sender).BackColor, System.Windows.Forms.FrameStyle.Dashed);
            }
            if (rtRectangle.IsEmpty == false)
            {
                Rectangle rt = ItiObjectView.ConvertToPhysicPixel(rtRectangle);
                rt.Location = ((Control)sender).PointToScreen(rt.Location);
                ControlPaint.DrawReversibleFrame(rt, ((PictureBox)sender).BackColor, System.Windows.Forms.FrameStyle.Dashed);
            }
            // Stored even when empty, so the next call erases nothing.
            rtLast = rtRectangle;
        }

        //Mouse座標がオブジェクト上にあるかの判定
        public virtual bool IsMouseOnObject(PointF ptMouseLocation)
        {
            return false;
        }

        //Mouse座標がオブジェクトのハンドル上にあるかの判定
        public virtual ItiEnumResize IsMouseOnHandle(PointF ptMouseLocation, ref Cursor cursor)
        {
            //マウスカーソルの領域の格納
            RectangleF rt = new RectangleF(ptMouseLocation, new SizeF(1, 1));

            // The hit areas are in document units, and the mouse point is expected in the same
            // units.
            RectangleF[] rtList = GetHandlePoint();

            //サイズ変更の情報を格納
            ItiEnumResize en = ItiEnumResize.none;

            // Normalizes the angle into [0, 360) and writes it back to the object as a side
            // effect.
            _fcurl = _fcurl < 0 ? _fcurl + 360f : _fcurl;
            _fcurl = _fcurl >= 360 ? _fcurl % 360 : _fcurl;
            // Number of 45° steps the shape is turned, rounded to the nearest step. Example: 100°
            // gives 2.
            int offset = Convert.ToInt32(_fcurl / 45.0f);

            for (int i = 0; i < (rtList.GetLength(0)); i++)
            {
                if (rt.IntersectsWith(rtList[i]))
                {
                    // The handle at array index i maps to enum value i + 1, so the enum order must
                    // follow GetHandlePoint's order.
                    en = (ItiEnumResize)(i + 1);
                    break;
                }
            }
            if (en == ItiEnumResize.none)
            {
                cursor = System.Windows.Forms.Cursors.Default;
                return ItiEnumResize.none;
            }

            if (en == ItiEnumResize.resizeRotate)
            {
                // Rotation has no screen direction. It is refused when several objects are
                // selected or the shape cannot rotate.
                ItiApp.HankoDlg.View.m_itiRealResizePos = ItiEnumResize.none;
                if (!this.CanRotate || ItiApp.HankoDlg.View.SelctedObjectAll.Count > 1)
                {
                    cursor = System.Windows.Forms.Cursors.Default;
                    return ItiEnumResize.none;
                }
                cursor = MainFrame.m_cursorRotate != null ? MainFrame.m_cursorRotate : System.Windows.Forms.Cursors.SizeAll;
                return ItiEnumResize.resizeRotate;
            }
            // Shifts the handle by the turned steps to get the direction it now faces on screen,
            // with 0 wrapped to 8. Example: the top handle (2) at 90° gives 4, the right handle,
            // so a horizontal cursor. The view keeps this screen direction; the method returns the
            // handle itself.
            int ofstResult = ((Convert.ToInt32(en) + offset) % 8);
            ofstResult = ofstResult == 0 ? 8 : ofstResult;

            ItiApp.HankoDlg.View.m_itiRealResizePos = (ItiEnumResize)ofstResult;
            switch ((ItiEnumResize)ofstResult)	//どの点上にマウスがあったかでカーソルを変更
            {
                case ItiEnumResize.resizeLeftTop:
                case ItiEnumResize.resizeRightBottom:
                    cursor = System.Windows.Forms.Cursors.SizeNWSE;
                    break;
                case ItiEnumResize.resizeRightTop:
                case ItiEnumResize.resizeLeftBottom:
                    cursor = System.Windows.Forms.Cursors.SizeNESW;
                    break;
                case ItiEnumResize.resizeTop:
                case ItiEnumResize.resizeBottom:
                    cursor = System.Windows.Forms.Cursors.SizeNS;
                    break;
                case ItiEnumResize.resizeRight:
                case ItiEnumResize.resizeLeft:
                    cursor = System.Windows.Forms.Cursors.SizeWE;
                    break;
                default:
                    cursor = System.Windows.Forms.Cursors.Default;
                    return ItiEnumResize.none;
            }
            return en;
        }

        //他のオブジェクトとの比較
        //座標以外の要素の比較
        public virtual bool IsEquals(ItiHankoDrawObject itiObj)
        {
            return false;
        }

        //ズームが100%の時のハンドルの位置と大きさを返す
        public virtual RectangleF[] GetHandlePoint()
        {
            //GraphicsUnitが Pixel に設定されている場合
            SizeF zoom = new SizeF();
            if (!ItiDocument.DisplaySystemPixelUnit)
                zoom = new SizeF((float)Selnodor.ItiApp.ScreenResolution.X / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (float)Selnodor.ItiApp.ScreenResolution.Y / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            else
                zoom = new SizeF((float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom);

            PointF ptMarker = new PointF(_ptfcenter.X, _ptfcenter.Y);
            // Handle half-size in document units, doubled, so the hit area is 12x12 screen pixels
            // around each 6x6 drawn handle.
            float offset = m_nTrackPointOffset / Selnodor.ItiApp.HankoDlg.Document.m_fZoom;

            offset *= 2;

            SizeF innerSize = new SizeF((float)2.0f * offset, (float)2.0f * offset);

            SizeF sz = _szfsize;

            float radiusSize = Convert.ToSingle(Math.Sqrt(sz.Width * sz.Width / 4 + sz.Height * sz.Height / 4));

            float rad1 = Convert.ToSingle(Math.Atan2(this._szfsize.Height, this._szfsize.Width));
            float rad2 = Convert.ToSingle(_fcurl * Math.PI / 180);

            // Same order and geometry as DrawOutline, but unscaled and without the DPI factor on
            // the rotate distance.
            RectangleF[] rtList = new RectangleF[]{new RectangleF(new PointF(ptMarker.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)) - offset, ptMarker.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)) - offset), innerSize),
															   new RectangleF(new PointF(ptMarker.X + Convert.ToSingle(sz.Height * Math.Sin(rad2) / 2) - offset, ptMarker.Y - Convert.ToSingle(sz.Height * Math.Cos(rad2) / 2) - offset), innerSize),
															   new RectangleF(new PointF(ptMarker.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)) - offset, ptMarker.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)) - offset), innerSize),
															   new RectangleF(new PointF(ptMarker.X + Convert.ToSingle(sz.Width * Math.Cos(rad2) / 2) - offset, ptMarker.Y + Convert.ToSingle(sz.Width * Math.Sin(rad2) / 2) - offset), innerSize),
															   new RectangleF(new PointF(ptMarker.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)) - offset, ptMarker.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)) - offset), innerSize),
															   new RectangleF(new PointF(ptMarker.X - Convert.ToSingle(sz.Height * Math.Sin(rad2) / 2) - offset, ptMarker.Y + Convert.ToSingle(sz.Height * Math.Cos(rad2) / 2) - offset), innerSize),
															   new RectangleF(new PointF(ptMarker.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)) - offset, ptMarker.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)) - offset), innerSize),
															   new RectangleF(new PointF(ptMarker.X - Convert.ToSingle(sz.Width * Math.Cos(rad2) / 2) - offset, ptMarker.Y - Convert.ToSingle(sz.Width * Math.Sin(rad2) / 2) - offset), innerSize),
															   new RectangleF(new PointF(ptMarker.X + Convert.ToSingle((sz.Height / 2 + RotateHeight / ItiApp.HankoDlg.Document.m_fZoom) * Math.Sin(rad2)) - 1.5f * offset
																							 , ptMarker.Y - Convert.ToSingle((sz.Height / 2 + RotateHeight / ItiApp.HankoDlg.Document.m_fZoom) * Math.Cos(rad2)) - 1.5f * offset)
																  , new SizeF(3 * offset, 3 * offset))
																   };
            return rtList;
        }

        //スナップするオブジェクトの、文字枠の角を割り出しその座標を返す
        public virtual PointF GetCornerPoint(ItiGridSnapDirection enumSnapDirection)
        {
            PointF ptMarker = new PointF(_ptfcenter.X, _ptfcenter.Y);

            //GraphicsUnitが Pixel に設定されている場合
            SizeF zoom = new SizeF();
            if (!ItiDocument.DisplaySystemPixelUnit)
                zoom = new SizeF((float)Selnodor.ItiApp.ScreenResolution.X / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (float)Selnodor.ItiApp.ScreenResolution.Y / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            else
                zoom = new SizeF((float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom);

            SizeF sz = _szfsize;

            float radiusSize = Convert.ToSingle(Math.Sqrt(sz.Width * sz.Width / 4 + sz.Height * sz.Height / 4));

            float rad1 = Convert.ToSingle(Math.Atan2(this._szfsize.Height, this._szfsize.Width));
            float rad2 = Convert.ToSingle(_fcurl * Math.PI / 180);

            PointF point = PointF.Empty;

            switch (enumSnapDirection)
            {
                case ItiGridSnapDirection.LeftTop:
                    point = new PointF(ptMarker.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)), ptMarker.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)));
                    break;
                case ItiGridSnapDirection.RightTop:
                    point = new PointF(ptMarker.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)), ptMarker.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)));
                    break;
                case ItiGridSnapDirection.LeftBottom:
                    point = new PointF(ptMarker.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)), ptMarker.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)));
                    break;
                case ItiGridSnapDirection.RightBottom:
                    point = new PointF(ptMarker.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)), ptMarker.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)));
                    break;
                case ItiGridSnapDirection.Left:
                    point = new PointF(ptMarker.X - Convert.ToSingle((this._szfsize.Width / 2) * Math.Cos(rad2)), ptMarker.Y - Convert.ToSingle((this._szfsize.Width / 2) * Math.Sin(rad2)));
                    break;
                case ItiGridSnapDirection.Right:
                    point = new PointF(ptMarker.X + Convert.ToSingle((this._szfsize.Width / 2) * Math.Cos(rad2)), ptMarker.Y + Convert.ToSingle((this._szfsize.Width / 2) * Math.Sin(rad2)));
                    break;
                case ItiGridSnapDirection.Top:
                    point = new PointF(ptMarker.X + Convert.ToSingle((this._szfsize.Height / 2) * Math.Sin(rad2)), ptMarker.Y - Convert.ToSingle((this._szfsize.Height / 2) * Math.Cos(rad2)));
                    break;
                case ItiGridSnapDirection.Bottom:
                    point = new PointF(ptMarker.X - Convert.ToSingle((this._szfsize.Height / 2) * Math.Sin(rad2)), ptMarker.Y + Convert.ToSingle((this._szfsize.Height / 2) * Math.Cos(rad2)));
                    break;
            }
            return point;
        }

        //XML文字列をparseしてオブジェクトの構造体に格納する。
        public virtual bool ParsingItiXML(string strValue)
        {
            return false;
        }

        //ダイアログの種類を返してます。
        public virtual Type GetPropertyType()
        {
            return typeof(ItiFixSubTab);
        }


        //回転可能かのフラグ
        public virtual bool CanRotate { get { return true; } }

        //移動中のオブジェクトを計算する処理
        public virtual void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            if (this.m_pDocument == null)
                return;

            if (nIsMovingMode != 2)
                return;


            //差分PointFの準備
            PointF diffPoint = new PointF(ptMousePoint.X - ptMouseDown.X, ptMousePoint.Y - ptMouseDown.Y);

            //値の初期化処理
            float degreeValue = 0.0f;
            PointF resizeSizeValue = new PointF();
            RectangleF rt = new RectangleF();

            //大きさ変更・移動が始まる前に、一度だけの操作
            if (rtOldPos.Location.IsEmpty == true && rtOldPos.Size.IsEmpty == true)
            {
                //今の領域を保存しておく。
                rtOldPos = new RectangleF(new PointF(_ptfcenter.X, _ptfcenter.Y), _szfsize);
                fOldAngle = _fcurl;
                rtOldRegion = _Position;
            }

            // Turns the screen delta into the shape's own axes. Example: at 90°, a delta of (0,
            // 10) becomes (10, 0), which widens the shape.
            resizeSizeValue.X = Convert.ToSingle(Math.Sqrt(diffPoint.X * diffPoint.X + diffPoint.Y * diffPoint.Y) * Math.Cos(Math.Atan2(diffPoint.Y, diffPoint.X) - _fcurl * Math.PI / 180));
            resizeSizeValue.Y = Convert.ToSingle(Math.Sqrt(diffPoint.X * diffPoint.X + diffPoint.Y * diffPoint.Y) * Math.Sin(Math.Atan2(diffPoint.Y, diffPoint.X) - _fcurl * Math.PI / 180));

            // rt.Location holds a center here, not a corner.
            rt.Location = new PointF(this.rtOldPos.X, this.rtOldPos.Y);
            rt.Size = this.rtOldPos.Size;

            //リサイズ後のサイズ調整
            degreeValue = this._fcurl;						//compute angle

            // Original height/width ratio for locked resizing. A zero width gives Infinity or NaN,
            // not an exception; the width checks below avoid using it.
            float cntRate = (float)rtOldPos.Height / rtOldPos.Width;
            float cntresizeRate = 1.0f;
            // Only Shift on its own locks the ratio here. The move case below tests the Shift bit
            // instead, so Shift works there with other modifiers too.
            bool frag_lock = (Control.ModifierKeys == Keys.Shift);
            int frag_modeType = 0;

            switch (m_itiResizeState)
            {
                case ItiEnumResize.resizeRotate:
                    frag_modeType = 1;
                    // atan2(dx, -dy) measures the angle clockwise from straight up, where the
                    // rotate handle sits. Example: mouse directly right of the center gives 90.
                    degreeValue = Convert.ToSingle(Math.Atan2(ptMousePoint.X - _ptfcenter.X, _ptfcenter.Y - ptMousePoint.Y) * 180 / Math.PI);

                    //15°単位で回転する
                    if (Control.ModifierKeys == Keys.Shift)
                        degreeValue = Convert.ToInt32(degreeValue / 15) * 15;

                    break;
                case ItiEnumResize.resizeLeftTop:
                    //作業エリアの左上原点の座標とすれば、安直に移動分Positionを移動させられる。
                    rt.Location = new PointF(rt.X + diffPoint.X / 2, rt.Y + diffPoint.Y / 2);
                    rt.Size = new SizeF(rt.Width - resizeSizeValue.X, rt.Height - resizeSizeValue.Y);

                    if (SetLockRate || frag_lock)
                    {
                        // A zero width keeps the unconstrained size from above.
                        if (rt.Width == 0 || rtOldPos.Width == 0)
                            break;

                        // The side that changed less relative to the original ratio is adjusted,
                        // so the result keeps the original ratio.
                        cntresizeRate = Math.Abs(rt.Height / rt.Width);
                        if (cntresizeRate < cntRate)
                        {
                            if (cntRate != 0)
                                rt.Width = rt.Height / cntRate;
                        }
                        else
                            rt.Height = rt.Width * cntRate;

                        // Rebuilds the center offset from how far the size moved from the
                        // snapshot. The direction depends on the angle and the original diagonal.
                        // This replaces the free-drag center.
                        double val1 = (1.5707963267948966 - (-_fcurl * Math.PI / 180 + Math.Atan2(rtOldPos.Width, rtOldPos.Height)));
                        double val2 = Math.Sqrt((rt.Width - rtOldPos.Width) * (rt.Width - rtOldPos.Width) + (rt.Height - rtOldPos.Height) * (rt.Height - rtOldPos.Height));

                        diffPoint.X = (float)(val2 * Math.Cos(val1));
                        diffPoint.Y = (float)(val2 * Math.Sin(val1));

                        rt.Location = new PointF(rtOldPos.X + Math.Sign(rtOldPos.Width - rt.Width) * diffPoint.X / 2, rtOldPos.Y + Math.Sign(rtOldPos.Height - rt.Height) * (diffPoint.Y) / 2);
                    }

                    break;
                case ItiEnumResize.resizeRightBottom:
                    rt.Location = new PointF(rt.Location.X + diffPoint.X / 2, rt.Location.Y + diffPoint.Y / 2);
                    rt.Size = new SizeF(rt.Width + resizeSizeValue.X, rt.Height + resizeSizeValue.Y);

                    if (SetLockRate || frag_lock)
                    {
                        if (rt.Width == 0 || rtOldPos.Width == 0)
                            break;

                        cntresizeRate = Math.Abs(rt.Height / rt.Width);
                        if (cntresizeRate < cntRate)
                        {
                            if (cntRate != 0)
                                rt.Width = rt.Height / cntRate;
                        }
                        else
                            rt.Height = rt.Width * cntRate;

                        double val1 = (1.5707963267948966 - (-_fcurl * Math.PI / 180 + Math.Atan2(rtOldPos.Width, rtOldPos.Height)));
                        double val2 = Math.Sqrt((rt.Width - rtOldPos.Width) * (rt.Width - rtOldPos.Width) + (rt.Height - rtOldPos.Height) * (rt.Height - rtOldPos.Height));


                        diffPoint.X = (float)(val2 * Math.Cos(val1));
                        diffPoint.Y = (float)(val2 * Math.Sin(val1));

                        rt.Location = new PointF(rtOldPos.X - Math.Sign(rtOldPos.Width - rt.Width) * diffPoint.X / 2, rtOldPos.Y - Math.Sign(rtOldPos.Height - rt.Height) * (diffPoint.Y) / 2);
                    }
                    break;
                case ItiEnumResize.resizeLeftBottom:
                    rt.Location = new PointF(rt.Location.X + diffPoint.X / 2, rt.Location.Y + diffPoint.Y / 2);
                    rt.Size = new SizeF(rt.Width - resizeSizeValue.X, rt.Height + resizeSizeValue.Y);

                    if (SetLockRate || frag_lock)
                    {
                        if (rt.Width == 0 || rtOldPos.Width == 0)
                            break;

                        cntresizeRate = Math.Abs(rt.Height / rt.Width);
                        if (cntresizeRate < cntRate)
                        {
                            if (cntRate != 0)
                                rt.Width = rt.Height / cntRate;
                        }
                        else
                            rt.Height = rt.Width * cntRate;

                        double val1 = 1.5707963267948966 - Math.Atan2(rtOldPos.Width, rtOldPos.Height) + -_fcurl * Math.PI / 180;
                        double val2 = Math.Sqrt((rt.Width - rtOldPos.Width) * (rt.Width - rtOldPos.Width) + (rt.Height - rtOldPos.Height) * (rt.Height - rtOldPos.Height));

                        diffPoint.X = (float)(val2 * Math.Cos(val1));
                        diffPoint.Y = (float)(val2 * Math.Sin(val1));

                        rt.Location = new PointF(rtOldPos.X + Math.Sign(rtOldPos.Width - rt.Width) * diffPoint.X / 2, rtOldPos.Y - Math.Sign(rtOldPos.Height - rt.Height) * (diffPoint.Y) / 2);
                    }

                    break;
                case ItiEnumResize.resizeRightTop:
                    rt.Location = new PointF(rt.Location.X + diffPoint.X / 2, rt.Location.Y + diffPoint.Y / 2);
                    rt.Size = new SizeF(rt.Width + resizeSizeValue.X, rt.Height - resizeSizeValue.Y);

                    if (SetLockRate || frag_lock)
                    {
                        if (rt.Width == 0 || rtOldPos.Width == 0)
                            break;

                        cntresizeRate = Math.Abs(rt.Height / rt.Width);
                        if (cntresizeRate < cntRate)
                        {
                            if (cntRate != 0)
                                rt.Width = rt.Height / cntRate;
                        }
                        else
                            rt.Height = rt.Width * cntRate;  //右ボトムと同じ

                        double val1 = 1.5707963267948966 - Math.Atan2(rtOldPos.Width, rtOldPos.Height) + -_fcurl * Math.PI / 180;
                        double val2 = Math.Sqrt((rt.Width - rtOldPos.Width) * (rt.Width - rtOldPos.Width) + (rt.Height - rtOldPos.Height) * (rt.Height - rtOldPos.Height));

                        diffPoint.X = (float)(val2 * Math.Cos(val1));
                        diffPoint.Y = (float)(val2 * Math.Sin(val1));

                        rt.Location = new PointF(rtOldPos.X - Math.Sign(rtOldPos.Width - rt.Width) * (diffPoint.X) / 2, rtOldPos.Y + Math.Sign(rtOldPos.Height - rt.Height) * diffPoint.Y / 2);
                    }
                    break;
                case ItiEnumResize.resizeTop:
                    // Edge drags move the center by half the local delta along the rotated axis
                    // and change only one dimension.
                    rt.Location = new PointF(rt.Location.X - Convert.ToSingle(Math.Sin(_fcurl * Math.PI / 180) * resizeSizeValue.Y / 2), rt.Location.Y + Convert.ToSingle(Math.Cos(_fcurl * Math.PI / 180) * resizeSizeValue.Y / 2));

                    rt.Size = new SizeF(rt.Width, rt.Height - resizeSizeValue.Y);
                    break;
                case ItiEnumResize.resizeBottom:
                    rt.Location = new PointF(rt.Location.X - Convert.ToSingle(Math.Sin(_fcurl * Math.PI / 180) * resizeSizeValue.Y / 2), rt.Location.Y + Convert.ToSingle(Math.Cos(_fcurl * Math.PI / 180) * resizeSizeValue.Y / 2));
                    rt.Size = new SizeF(rt.Width, rt.Height + resizeSizeValue.Y);

                    break;
                case ItiEnumResize.resizeLeft:
                    rt.Location = new PointF(rt.Location.X + Convert.ToSingle(Math.Cos(_fcurl * Math.PI / 180) * resizeSizeValue.X / 2), rt.Location.Y + Convert.ToSingle(Math.Sin(_fcurl * Math.PI / 180) * resizeSizeValue.X / 2));
                    rt.Size = new SizeF(rt.Width - resizeSizeValue.X, rt.Height);

                    break;
                case ItiEnumResize.resizeRight:
                    rt.Location = new PointF(rt.Location.X + Convert.ToSingle(Math.Cos(_fcurl * Math.PI / 180) * resizeSizeValue.X / 2), rt.Location.Y + Convert.ToSingle(Math.Sin(_fcurl * Math.PI / 180) * resizeSizeValue.X / 2));

                    rt.Size = new SizeF(rt.Width + resizeSizeValue.X, rt.Height);
                    break;
                default:
                    frag_modeType = 2;

                    // Constrains a move to the dominant axis. When both components are equal, both
                    // become 0 and the shape does not move.
                    if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        diffPoint.X = Math.Abs(diffPoint.X) > Math.Abs(diffPoint.Y) ? diffPoint.X : 0;
                        diffPoint.Y = Math.Abs(diffPoint.Y) > Math.Abs(diffPoint.X) ? diffPoint.Y : 0;
                    }

                    rt.Location = new PointF(rt.X + diffPoint.X, rt.Y + diffPoint.Y);
                    break;
            }

            // Any width or height below 1 in absolute value becomes +1, so a small negative size
            // also ends up positive.
            if (Math.Abs(rt.Width) < 1)
                rt.Width = 1;
            if (Math.Abs(rt.Height) < 1)
                rt.Height = 1;

            // Values before this step, not the drag snapshot, so a rejected step leaves the last
            // valid state.
            PointF oldPt = new PointF(this._ptfcenter.X, this._ptfcenter.Y);
            SizeF oldSz = new SizeF(this._szfsize.Width, this._szfsize.Height);
            float oldCrv = this._fcurl;
            this._ptfcenter = rt.Location;
            // Absolute values let a drag past the opposite edge flip the shape without storing a
            // negative size.
            this._szfsize = new SizeF(Math.Abs(rt.Width), Math.Abs(rt.Height));
            this._fcurl = degreeValue;
            // Whole degrees in [0, 360). Example: -30.6 gives 329.4, floored to 329.
            this._fcurl = Convert.ToSingle(Math.Floor((this._fcurl + 360) % 360));
            this.ResetRegion();

            //作業エリア外の判定処理。
            RectangleF pArea = new RectangleF(-m_pDocument.BackgroundImage.Width / 2, -m_pDocument.BackgroundImage.Height / 2, m_pDocument.BackgroundImage.Width * 2, m_pDocument.BackgroundImage.Height * 2);

            // Rotate and resize steps that leave the area are undone. A move is pushed back by
            // exactly the amount it overshoots.
            if (this.Region.Left < pArea.Left || this.Region.Right > pArea.Right || this.Region.Top < pArea.Top || this.Region.Bottom > pArea.Bottom)
            {
                //回転の場合は、座標を元に戻す
                if (frag_modeType == 1)
                {
                    this._ptfcenter = oldPt;
                    this._szfsize = oldSz;
                    this._fcurl = oldCrv;
                }//他のモードのときは、突き抜けた領域分だけ位置をずらす
                else if (frag_modeType == 2)
                {
                    if (Region.Left < pArea.Left)
                        this._ptfcenter.X += pArea.Left - Region.Left;
                    if (Region.Top < pArea.Top)
                        this._ptfcenter.Y += pArea.Top - Region.Top;
                    if (Region.Right > pArea.Right)
                        this._ptfcenter.X -= Region.Right - pArea.Right;
                    if (Region.Bottom > pArea.Bottom)
                        this._ptfcenter.Y -= Region.Bottom - pArea.Bottom;
                }
                else //リサイズでの変更枠外。
                {
                    this._ptfcenter = oldPt;
                    this._szfsize = oldSz;
                    this._fcurl = oldCrv;
                }

                this.ResetRegion();
            }

        }
        //オブジェクトの最小サイズを返す
        public virtual SizeF MinimumSize()
        {
            return new SizeF(1, 1);
        }

        //リサイズの終了処理
        internal virtual void EndResize()
        {
            //リサイズの終了
            this.rtOldPos = new Rectangle();
            this.rtOldRegion = new Rectangle();
        }

        internal virtual void CancelResize()
        {
            // The snapshot's Location is the old center, so it is copied back as the center.
            this._ptfcenter = new PointF(this.rtOldPos.Left, this.rtOldPos.Top);
            this._szfsize = this.rtOldPos.Size;
            this._fcurl = this.fOldAngle;
            this.rtOldPos = new Rectangle();
            this.EndResize();

        }


        //高さ／幅の比。
        //オブジェクト生成中の初期値変更の範囲調整に使用する。
        public void CalcHW(int nIsMovingMode)
        {
            if (nIsMovingMode == 0)
            {
                fObjectHW = 1;
                return;
            }
            else if (nIsMovingMode == 1)
            {
                fObjectHW = 0;
                return;
            }
            else if (nIsMovingMode == 2)
            {
                if (fObjectHW == 0)
                {
                    fObjectHW = _Position.Height / _Position.Width;
                }
            }
            else
                fObjectHW = _Position.Height / _Position.Width;
        }

        //サイズ・回転での領域の再計算
        public void ResetRegion()
        {
            PointF _ptCenter = this._ptfcenter;
            SizeF _szSize = this._szfsize;
            float _fCurl = this._fcurl;

            float radiusSize = Convert.ToSingle(Math.Sqrt(_szSize.Width * _szSize.Width / 4 + _szSize.Height * _szSize.Height / 4));

            float rad1 = Convert.ToSingle(Math.Atan2(this._szfsize.Height, this._szfsize.Width));
            float rad2 = Convert.ToSingle(_fCurl * Math.PI / 180);

            PointF[] vertex = new PointF[]{new PointF(_ptCenter.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)), _ptCenter.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2))),
															 new PointF(_ptCenter.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)), _ptCenter.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2))),
															 new PointF(_ptCenter.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)), _ptCenter.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2))),
															 new PointF(_ptCenter.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)), _ptCenter.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)))};

            // Width and height temporarily hold the right and bottom edges. The next line turns
            // them into sizes.
            RectangleF rt = new RectangleF((float)Math.Min(Math.Min(vertex[0].X, vertex[2].X), Math.Min(vertex[1].X, vertex[3].X)), (float)Math.Min(Math.Min(vertex[0].Y, vertex[2].Y), Math.Min(vertex[1].Y, vertex[3].Y)), (float)Math.Max(Math.Max(vertex[0].X, vertex[2].X), Math.Max(vertex[1].X, vertex[3].X)), (float)Math.Max(Math.Max(vertex[0].Y, vertex[2].Y), Math.Max(vertex[1].Y, vertex[3].Y)));
            rt.Size = new SizeF(rt.Width - rt.Left, rt.Height - rt.Top);
            // When true, the box goes through the Region setter, which also rescales the size.
            // Otherwise it is stored as is.
            if (this.MustGenerateRegionChange)
                Region = rt;
            else
                _Position = rt;
        }

        #region 追加 2007/12/12
        // 整列用
        internal static RectangleF GetStandRegion(List<ItiHankoDrawObject> list)
        {
            // Reference box for aligning. The list must not be empty.
            ItiAlignLocatin enumAlign = (ItiAlignLocatin)ItiRegistry.AutoValue.AlignLocation;
            switch (enumAlign)
            {
                case ItiAlignLocatin.First:
                    return list[0].Region;
                case ItiAlignLocatin.Last:
                    return list[list.Count - 1].Region;
                case ItiAlignLocatin.Most:
                    RectangleF baseRect = new RectangleF(0, 0, 0, 0);
                    foreach (var jittemp in list)
                    {
                        RectangleF r = jittemp.Region;
                        RectangleF c = new RectangleF(new PointF(Math.Min(r.Left, jittemp.Region.Right), Math.Min(jittemp.Region.Top, jittemp.Region.Bottom))
                                                            , new SizeF(Math.Abs(jittemp.Region.Width), Math.Abs(jittemp.Region.Height)));
                        // RectangleF.IsEmpty is true for a zero or negative width or height, so
                        // the union starts from the first region with a real area.
                        if (baseRect.IsEmpty)
                        {
                            baseRect = c;
                            continue;
                        }

                        if (c.Left < baseRect.Left)
                            baseRect = new RectangleF(c.Left, baseRect.Top, baseRect.Right - c.Left, baseRect.Bottom - baseRect.Top);
                        if (c.Top < baseRect.Top)
                            baseRect = new RectangleF(baseRect.Left, c.Top, baseRect.Right - baseRect.Left, baseRect.Bottom - c.Top);
                        if (c.Right > baseRect.Right)
                            baseRect.Width = c.Right - baseRect.Left;
                        if (c.Bottom > baseRect.Bottom)
                            baseRect.Height = c.Bottom - baseRect.Top;
                    }
                    return baseRect;
                default:
                    return list[0].Region;
            }
        }

        /// <summary>
        /// Any setting other than First uses the last object's size. The list must not be empty.
        /// </summary>
        internal static SizeF GetStandSize(List<ItiHankoDrawObject> list)
        {
            ItiEqualSize enumSize = (ItiEqualSize)ItiRegistry.AutoValue.EqualSize;
            if (enumSize == ItiEqualSize.First)
            {
                return list[0].Size;
            }
            else
                return list[list.Count - 1].Size;
        }
        #endregion


		#region ICloneable メンバ

        /// <summary>
        /// Builds a base-class object. Subclasses must override this to copy their own state.
        /// </summary>
        public virtual object Clone()
        {
            ItiHankoDrawObject copyObject = null;
            // The clone document is used for one clone only and then cleared.
            if (this.m_pCloneDocument == null)
                copyObject = new ItiHankoDrawObject(this.m_pDocument);
            else
                copyObject = new ItiHankoDrawObject(this.m_pCloneDocument);
            m_pCloneDocument = null;

            // A new ID is generated unless m_bPreserveID is set. The flag is reset after each
            // clone, so it must be set again before every clone that should keep the ID.
            if (m_bPreserveID)
                copyObject.ID = this.ID;
                    
            copyObject.CuttenObject = this._iscutten;
            copyObject.SetPreview = this.SetPreview;
            copyObject.m_bCopying = this.m_bCopying;
            copyObject.SetLockRate = this.SetLockRate;
            copyObject.SetLockRegion = this.SetLockRegion;
            copyObject.fObjectHW = this.fObjectHW;

            // Geometry is copied after construction, because the constructor overwrites Region.
            copyObject._Position = this._Position;
            copyObject._fcurl = this._fcurl;
            copyObject._ptfcenter = this._ptfcenter;
            copyObject._szfsize = this._szfsize;
            //リサイズの終了
            copyObject.EndResize();

            m_bPreserveID = false;  // default

            return copyObject;
        }
        #endregion

        #region Properties

        public virtual bool IsNoBackColor
        {
            get
            {
                // A transparency of 100 means no background color.
                return this.m_nTransparent == 100 ? true : false;
            }
            set
            {
                bool oldOptionValue = this.m_nTransparent == 100 ? true : false;
                // Switching on saves the current transparency. Switching off restores it. The
                // saved value is not serialized, so after loading it restores 0.
                if (oldOptionValue != value && oldOptionValue == false)
                {
                    m_nOldTransparent = this.m_nTransparent;
                    this.m_nTransparent = 100;

                    return;
                }
                else if (oldOptionValue != value)
                    if (oldOptionValue == true)
                        this.m_nTransparent = m_nOldTransparent;
            }
        }



        //回転角
        public virtual float Curl
        {
            get { return _fcurl; }
            set
            {
                // The bounding box is recomputed at once from the new angle.
                _fcurl = value;
                ResetRegion();
            }
        }

        public virtual string Name
        {
            get
            {
                if (_strName == null)
                    return "";
                return _strName;
            }
            set
            {
                _strName = value;
            }
        }

        public bool CuttenObject
        {
            get { return _iscutten; }
            set { _iscutten = value; }
        }

        /// <summary>
        /// 識別番号を格納する
        /// </summary>
        public virtual int Index
        {
            get
            {
                return _nIndex;
            }
            set
            {
                _nIndex = value;
            }
        }

        /// オブジェクトの位置をセットするプロパティ
        public virtual PointF Center
        {
            get
            {
                return _ptfcenter;
            }
            set
            {
                // Keeps the box size and re-centres it on the new point, without recomputing
                // rotation.
                _ptfcenter = value;
                _Position = new RectangleF(_ptfcenter.X - _Position.Width / 2, _ptfcenter.Y - _Position.Height / 2, _Position.Width, _Position.Height);
            }
        }

        /// <summary>
        /// オブジェクトのサイズをセットするプロパティ
        /// </summary>
        public virtual SizeF Size
        {
            get
            {
                return _szfsize;
            }
            set
            {
                _szfsize = value;
                // The bounding box is recomputed at once from the new size.
                ResetRegion();
            }
        }

        /// <summary>
        /// 領域の変更後、常に領域を再計算する必要があるオブジェクトの場合、falseを返す。
        /// （テキストオブジェクトなど）
        /// </summary>
        public virtual bool MustGenerateRegionChange { get { return false; } }

        public bool SetPreview { get { return m_bIsPreviewRect; } set { m_bIsPreviewRect = value; } }

        /// オブジェクトの位置とサイズをセットするプロパティ
        public virtual RectangleF Region
        {
            set
            {
                // Setting the same box does nothing.
                if (_Position == value)
                    return;

                // Same size means a pure move: only the center follows the box.
                if (_Position.Size == value.Size)
                {
                    _Position = value;
                    _ptfcenter = new PointF(Math.Min(_Position.Left, _Position.Right) + Math.Abs(_Position.Width) / 2, Math.Min(_Position.Top, _Position.Bottom) + Math.Abs(_Position.Height) / 2);
                }
                else
                {
                    {
                        // Scale factors against the old box. Example: a box going from 100x50 to
                        // 200x50 gives 2 and 1.
                        float widthRate = value.Width / _Position.Width;
                        float heightRate = value.Height / _Position.Height;
                        _Position = new RectangleF(Math.Min(value.Left, value.Right), Math.Min(value.Top, value.Bottom), Math.Abs(value.Right - value.Left), Math.Abs(value.Top - value.Bottom));

                        float szfSizeRate = _szfsize.Height / _szfsize.Width;
                        float _positionRate = _Position.Height / _Position.Width;
                        // Unrotated or degenerate shapes take the box as their size directly.
                        if (_fcurl == 0 || _szfsize.IsEmpty || szfSizeRate == 0 || _positionRate == 0)
                        {
                            _szfsize = new SizeF(Math.Abs(_Position.Width), Math.Abs(_Position.Height));
                            _ptfcenter = new PointF(Math.Min(_Position.Left, _Position.Right) + Math.Abs(_szfsize.Width) / 2, Math.Min(_Position.Top, _Position.Bottom) + Math.Abs(_szfsize.Height) / 2);
                            return;
                        }

                        if (_fcurl != 0)
                        {
                            // A rotated shape scales its own size by the box ratios. The box is
                            // then rebuilt from the rotation, so it may differ from the value
                            // assigned.
                            _szfsize =  new SizeF(_szfsize.Width * widthRate, _szfsize.Height * heightRate);  //線オブジェクトの引きずり対応
                            _ptfcenter = new PointF(Math.Min(_Position.Left, _Position.Right) + Math.Abs(_Position.Width) / 2, Math.Min(_Position.Top, _Position.Bottom) + Math.Abs(_Position.Height) / 2);

                            this.ResetRegion();
                        }
                    }
                }
            }
            get
            {
                return _Position;
            }
        }

        /// コピー中かを返すプロパティ
        public virtual bool SetCopying
        {
            get
            {
                return this.m_bCopying;
            }
            set
            {
                this.m_bCopying = value;
            }
        }

        /// 選択中かを返すプロパティ
        public virtual bool SetSelection
        {
            get
            {
                return this.m_bIsSelecting;
            }
            set
            {
                this.m_bIsSelecting = value;
            }
        }

        public RectangleF OldRegion
        {
            get { return this.rtOldRegion; }
        }


        /// <summary>
        /// サイズ比を固定するフラグ
        /// </summary>
        public bool SetLockRate
        {
            get { return this.m_bLockRate; }
            set { m_bLockRate = value; }
        }
        /// 位置のみを固定するフラグ
        public bool SetLockRegion
        {
            get { return this.m_bLockRegion; }
            set { m_bLockRegion = value; }
        }

        public int ID
        {
            get { return m_nIdentification; }
            set { m_nIdentification = value; }
        }
        #endregion
    }
}
