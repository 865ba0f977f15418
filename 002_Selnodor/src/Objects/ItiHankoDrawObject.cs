/*
 * Base drawing object for a document canvas. It stores each object's center, unrotated size and
 * rotation angle, and derives from them the axis-aligned bounding rectangle kept in _Position.
 * Handle rectangles, hit tests, resizing, bounding boxes and corner points are computed by
 * ItiObjectGeometry; the zoom and screen-offset conversion is done here from the application's
 * current document and workspace. During a drag, Resize passes rtOldPos, fOldAngle and rtOldRegion
 * by reference, CancelResize reads them back, and EndResize clears them. Static helpers pick a
 * reference rectangle or size for aligning a list of objects.
 */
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
	[Serializable()]
	public class ItiHankoDrawObject : IDisposable, ICloneable
	{
        /// <summary>
        /// Half-size of a handle in screen pixels; DrawOutline passes it unchanged, while
        /// GetHandlePoint divides it by the zoom and doubles it.
        /// </summary>
        public const int m_nTrackPointOffset = 3;
        /// <summary>
        /// Distance of the rotation handle, divided by the document zoom wherever it is used, so it
        /// stays constant on screen.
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
        /// <summary>
        /// Exposed as SetPreview and copied by Clone.
        /// </summary>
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
        /// Filled from the shared random chain by the constructor; Clone carries it over only when
        /// m_bPreserveID is set.
        /// </summary>
        [OptionalField(VersionAdded = 6)]
        public int m_nIdentification = 0;
        /// <summary>
        /// Data saved without this optional field deserializes it as null, so the Name getter maps
        /// null to an empty string.
        /// </summary>
        [OptionalField(VersionAdded = 5)]
        protected string _strName = "";
        /// <summary>
        /// Stays -1 when the constructor gets a null document or skips index assignment.
        /// </summary>
        [OptionalField(VersionAdded = 5)]
        protected int _nIndex = -1;

        /// <summary>
        /// Height-to-width ratio kept by CalcHW and copied by Clone.
        /// </summary>
        [field: NonSerialized]
        public float fObjectHW = 0;

        //描画対象とする領域を格納する
        //Pointのままでは、String型とIsEmpty()で比較できないので
        //PointF型へ。

        [OptionalField(VersionAdded = 5)]
        protected PointF _ptfcenter = new PointF();
        /// <summary>
        /// Width and height before rotation; together with _ptfcenter and _fcurl it defines the
        /// rotated frame.
        /// </summary>
        [OptionalField(VersionAdded = 5)]
        protected SizeF _szfsize = new SizeF();

        /// <summary>
        /// Axis-aligned bounding box of the rotated frame, returned by Region; ResetRegion rebuilds
        /// it.
        /// </summary>
        protected RectangleF _Position = new RectangleF();
        /// <summary>
        /// Empty when no resize is in progress; DrawOutline checks this, and EndResize empties it
        /// again.
        /// </summary>
        [field: NonSerialized]
        protected RectangleF rtOldRegion = new RectangleF();
        /// <summary>
        /// CancelResize reads its Location as the old center and its Size as the old size.
        /// </summary>
        [field: NonSerialized]
        protected RectangleF rtOldPos = new RectangleF();

        //ドキュメントのポインタを格納する
        [field: NonSerialized]
        public Selnodor.ItiHankoDocument m_pDocument;
        /// <summary>
        /// Used once by Clone as the copy's document, then set back to null.
        /// </summary>
        [field: NonSerialized]
        public Selnodor.ItiHankoDocument m_pCloneDocument;

        [field: NonSerialized]
        protected bool disposed;
        /// <summary>
        /// Angle restored by CancelResize.
        /// </summary>
        [field: NonSerialized]
        protected float fOldAngle;
        /// <summary>
        /// One seed shared by all instances; each new ID replaces it, so IDs form one chain per
        /// process.
        /// </summary>
        [field: NonSerialized]
        private static int m_RandomSeed = Environment.TickCount;
        [field: NonSerialized]
        public bool m_bIsCreating;
        public bool m_bIsCreated;
        [field: NonSerialized]
        public bool m_bSnapOneself;
        /// <summary>
        /// One-shot flag: Clone copies the ID when it is set and then clears it.
        /// </summary>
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
        /// Each ID seeds the generator that makes the next one. The static seed starts from the
        /// system tick count, so each process yields a different ID sequence.
        /// </summary>
        private ItiHankoDrawObject()
        {
            System.Random rdm = new System.Random(m_RandomSeed);
            m_nIdentification = rdm.Next();

            // Storing the new ID as the seed makes the next object's generator differ from this
            // one.
            m_RandomSeed = m_nIdentification;
        }
        #region 追加 2007/11/04
        /// <summary>
        /// Same chain as the private constructor, giving an existing object a fresh ID.
        /// </summary>
        public void GenerateID()
        {
            System.Random rdm = new System.Random(m_RandomSeed);
            m_nIdentification = rdm.Next();

            m_RandomSeed = m_nIdentification;
        }
        #endregion


        /// <summary>
        /// Default name prefixes; the constructor uses entry 0.
        /// </summary>
        public static string[] ObjectDefaultNameArrray = new string[] { "none", "文字", "図形", "画像", "表", "一括文字", "自動表認識", "グループ" , "チェックマーク", "ラベル", "ラベルチェック",  "ラベル図形", "ラベル画像", "QRコード", "ラベルQRコード" };
        ///-------------------------------
        /// コンストラクタです。
        /// 各メンバ変数の初期化処理などを行います
        ///-------------------------------
        public ItiHankoDrawObject(Selnodor.ItiHankoDocument itiDoc)
            : this()
        {
            // With no document the object keeps an empty region, an index of -1 and an empty name.
            if (itiDoc == null)
                return;

            m_pDocument = itiDoc;

            //初期領域の設定
            Region = new RectangleF();

            //各オブジェクト作成時の名前をセットする
            if (Selnodor.ItiApp.bNoIncreaseIndex && Selnodor.ItiApp.bDuplicateName)
                return;

            // The document supplies the next free index for this concrete type, so subclasses
            // number apart.
            Index = m_pDocument.GetAvailableObjectIndex(this.GetType());

            int arrayNum = 0;

            // Entry 0 plus the index, so index 3 gives "none3".
            Name = ObjectDefaultNameArrray[arrayNum] + Index.ToString();
        }

        ///-------------------------------
        /// デストラクタです
        ///-------------------------------
        ~ItiHankoDrawObject()
        {
            // Runs only when Dispose was not called, because Dispose suppresses finalization.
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
            // Only sets the flag, so repeated calls do nothing further.
            if (!disposed)
            {
                disposed = true;
            }
        }

        public virtual void Invalidate()
        {
            // Skipped for command-line runs or when no document is open; only the object's clip
            // area is repainted.
            if (!Selnodor.ItiApp.IsProcessCommandLine && Selnodor.ItiApp.HankoDlg.Document != null)
                Selnodor.ItiApp.HankoDlg.Workspace.Invalidate(ClipRegion());
        }

        //オブジェクトを領域を割り出し、Regionにして返す
        public virtual Region ClipRegion()
        {
            Region rgClip = null;

            if (Selnodor.ItiApp.HankoDlg != null && Selnodor.ItiApp.HankoDlg.Document != null && Selnodor.ItiApp.HankoDlg.Document.m_fZoom > 0)
                ((float)Selnodor.ItiApp.HankoDlg.Document.m_fZoom).ToString();

            SizeF zoom = new SizeF();
            // Outside system pixel units, document points become pixels by multiplying the
            // screen-to-72 resolution ratio by the zoom.
            if (!ItiDocument.DisplaySystemPixelUnit)
                zoom = new SizeF(Selnodor.ItiApp.ScreenResolution.X / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.ScreenResolution.Y / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            else
                zoom = new SizeF(Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.HankoDlg.Document.m_fZoom);

            // マイナスサイズの許容
            RectangleF rtRegion = Region;
            // Normalizes negative sizes, e.g. x 10 with width -4 becomes left 6 with width 4.
            RectangleF rtRegionPlus = new RectangleF(Math.Min(rtRegion.Left, Region.Right), Math.Min(Region.Top, Region.Bottom)
                , Math.Abs(Region.Width), Math.Abs(Region.Height));

            // Scales to pixels and pads by 7 on the left and top and by 14 in total, so the
            // padding reaches 7 past each side and covers the handles and outline.
            RectangleF rt = new RectangleF(zoom.Width * rtRegionPlus.Left - 6 - 1,
                                           zoom.Width * rtRegionPlus.Top - 6 - 1,
                                           zoom.Width * rtRegionPlus.Width + 6 * 2 + 2,
                                           zoom.Width * rtRegionPlus.Height + 6 * 2 + 2);

            // Document coordinates are centered on the background image, so half its scaled size
            // plus the workspace location gives screen position.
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
            // Skips drawing handles while a resize region is pending for a selected object that is
            // not being copied.
            if (!(rtOldRegion.Location.IsEmpty && rtOldRegion.Size.IsEmpty) && (this.SetSelection && !this.SetCopying))
                return;

            //破線の描画
            Pen selectedPen = new Pen(Color.FromArgb(255, 147, 147, 147));

            //GraphicsUnitが Pixel に設定されている場合
            SizeF zoom = new SizeF();
            if (!ItiDocument.DisplaySystemPixelUnit)
                zoom = new SizeF(Selnodor.ItiApp.ScreenResolution.X / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.ScreenResolution.Y / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            else
                zoom = new SizeF(Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.HankoDlg.Document.m_fZoom);

            //Drawing処理のための変数格納
            Matrix OldMatrix = graphics.Transform;
            Point workspaceLocation = Selnodor.ItiApp.HankoDlg.WorkspaceLocation;
            // Appending the translation moves the origin to the center of the background image on
            // screen; the saved matrix is restored afterwards.
            graphics.TranslateTransform(Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Width / 2 * zoom.Width + workspaceLocation.X, Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Height / 2 * zoom.Height + workspaceLocation.Y, MatrixOrder.Append);
            graphics.SmoothingMode = SmoothingMode.HighQuality;

            // Center and size are scaled to pixels here, so the handle offset is passed in pixels
            // unscaled.
            PointF pt = new PointF(_ptfcenter.X * zoom.Width, _ptfcenter.Y * zoom.Height);
            SizeF sz = new SizeF(_szfsize.Width * zoom.Width, _szfsize.Height * zoom.Height);
            // The second angle is the diagonal of the unrotated size, atan2(height, width), passed
            // alongside the rotation _fcurl.
            RectangleF[] rtList = ItiObjectGeometry.GetHandleRects(pt, sz, Convert.ToSingle(Math.Atan2(this._szfsize.Height, this._szfsize.Width)), _fcurl, m_nTrackPointOffset,
                new SizeF(RotateHeight * zoom.Width / ItiApp.HankoDlg.Document.m_fZoom, RotateHeight * zoom.Height / ItiApp.HankoDlg.Document.m_fZoom));

            //複写中は外枠のみ表示する。グループ化したオブジェクトは、回転の矩形を別表示。
            ItiObjectGeometry.DrawHandles(graphics, rtList, selectedPen, this.SetCopying, CanRotate && ItiApp.HankoDlg.View.SelctedObjectAll.Count == 1, this._fcurl);

            // Restores the caller's transform so later drawing is not shifted.
            graphics.Transform = OldMatrix;
        }


        //再描画用
        [field: NonSerialized]
        public static RectangleF rtLast = new RectangleF();

        /// <summary>
        /// Reversible frames toggle on screen: the last frame is drawn again to erase it, then the
        /// new one is drawn and remembered. Passing an empty rectangle only erases. The sender must
        /// be a PictureBox, or the cast throws.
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
            rtLast = rtRectangle;
        }

        //Mouse座標がオブジェクト上にあるかの判定
        public virtual bool IsMouseOnObject(PointF ptMouseLocation)
        {
            // Default: no hit; subclasses test their own shape.
            return false;
        }

        //Mouse座標がオブジェクトのハンドル上にあるかの判定
        public virtual ItiEnumResize IsMouseOnHandle(PointF ptMouseLocation, ref Cursor cursor)
        {
            // The hit areas are in document units, and the mouse point is expected in the same
            // units. The view keeps the screen direction; the method returns the handle itself.
            // Rotation has no screen direction. It is refused when several objects are selected
            // or the shape cannot rotate.
            ItiEnumResize realPos;
            ItiEnumResize en = ItiObjectGeometry.GetHandleUnderMouse(GetHandlePoint(), ptMouseLocation, ref _fcurl, CanRotate, ItiApp.HankoDlg.View.SelctedObjectAll.Count, out realPos, ref cursor);
            ItiApp.HankoDlg.View.m_itiRealResizePos = realPos;
            return en;
        }

        //他のオブジェクトとの比較
        //座標以外の要素の比較
        public virtual bool IsEquals(ItiHankoDrawObject itiObj)
        {
            // Default: never equal.
            return false;
        }

        //ズームが100%の時のハンドルの位置と大きさを返す
        public virtual RectangleF[] GetHandlePoint()
        {
            //GraphicsUnitが Pixel に設定されている場合
            SizeF zoom = new SizeF();
            // Same zoom conversion as DrawOutline; only the zoom, not this factor, scales the
            // values returned.
            if (!ItiDocument.DisplaySystemPixelUnit)
                zoom = new SizeF(Selnodor.ItiApp.ScreenResolution.X / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.ScreenResolution.Y / 72 * Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            else
                zoom = new SizeF(Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.HankoDlg.Document.m_fZoom);

            // Handle half-size in document units, doubled, so the hit area is 12x12 screen pixels
            // around each 6x6 drawn handle. Same order and geometry as DrawOutline, but unscaled
            // and without the DPI factor on the rotate distance.
            float offset = m_nTrackPointOffset / Selnodor.ItiApp.HankoDlg.Document.m_fZoom * 2;
            // Same rotate distance as DrawOutline, divided by zoom only.
            float rotateDistance = RotateHeight / ItiApp.HankoDlg.Document.m_fZoom;
            return ItiObjectGeometry.GetHandleRects(_ptfcenter, _szfsize, Convert.ToSingle(Math.Atan2(this._szfsize.Height, this._szfsize.Width)), _fcurl, offset, new SizeF(rotateDistance, rotateDistance));
        }

        //スナップするオブジェクトの、文字枠の角を割り出しその座標を返す
        public virtual PointF GetCornerPoint(ItiGridSnapDirection enumSnapDirection)
        {
            // Corner of the rotated frame chosen by the snap direction.
            return ItiObjectGeometry.GetCornerPoint(_ptfcenter, _szfsize, _fcurl, enumSnapDirection);
        }

        //XML文字列をparseしてオブジェクトの構造体に格納する。
        public virtual bool ParsingItiXML(string strValue)
        {
            // Default: nothing parsed, reports failure.
            return false;
        }

        //ダイアログの種類を返してます。
        public virtual Type GetPropertyType()
        {
            // Property page type used unless a subclass overrides it.
            return typeof(ItiFixSubTab);
        }


        //回転可能かのフラグ
        public virtual bool CanRotate { get { return true; } }

        //移動中のオブジェクトを計算する処理
        public virtual void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            // No document or any mode other than 2 leaves the object unchanged.
            if (this.m_pDocument == null)
                return;

            if (nIsMovingMode != 2)
                return;

            //作業エリア外の判定処理。
            RectangleF pArea = new RectangleF(-m_pDocument.BackgroundImage.Width / 2, -m_pDocument.BackgroundImage.Height / 2, m_pDocument.BackgroundImage.Width * 2, m_pDocument.BackgroundImage.Height * 2);
            // The allowed area is twice the background image, centered on it: an 800-wide image
            // gives x from -400 to 1200. ResetRegion and a getter for Region are handed over so
            // the geometry code can rebuild and read the bounds.
            ItiObjectGeometry.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, SetLockRate, ref _ptfcenter, ref _szfsize, ref _fcurl,
                ref rtOldPos, ref fOldAngle, ref rtOldRegion, _Position, pArea, ResetRegion, () => this.Region);
        }
        //オブジェクトの最小サイズを返す
        public virtual SizeF MinimumSize()
        {
            // Default minimum of 1 by 1 in document units.
            return new SizeF(1, 1);
        }

        //リサイズの終了処理
        internal virtual void EndResize()
        {
            //リサイズの終了
            this.rtOldPos = new Rectangle();
            // Emptying rtOldRegion lets DrawOutline draw handles again.
            this.rtOldRegion = new Rectangle();
        }

        internal virtual void CancelResize()
        {
            // Restore center, size and angle first, then rebuild the bounds, then clear the drag
            // state.
            this._ptfcenter = new PointF(this.rtOldPos.Left, this.rtOldPos.Top);
            this._szfsize = this.rtOldPos.Size;
            this._fcurl = this.fOldAngle;
            this.rtOldPos = new Rectangle();
            this.ResetRegion();
            this.EndResize();

        }


        //高さ／幅の比。
        //オブジェクト生成中の初期値変更の範囲調整に使用する。
        public void CalcHW(int nIsMovingMode)
        {
            // Recomputed from the current bounds and mode, starting from the previous ratio.
            fObjectHW = ItiObjectGeometry.CalcHW(nIsMovingMode, fObjectHW, _Position);
        }

        //サイズ・回転での領域の再計算
        public void ResetRegion()
        {
            // With MustGenerateRegionChange true the box goes through the Region setter; otherwise
            // it is written straight to _Position.
            RectangleF rt = ItiObjectGeometry.GetBoundingBox(this._ptfcenter, this._szfsize, this._fcurl);
            if (this.MustGenerateRegionChange)
                Region = rt;
            else
                _Position = rt;
        }

        #region 追加 2007/12/12
        // 整列用
        internal static RectangleF GetStandRegion(List<ItiHankoDrawObject> list)
        {
            // A registry setting decides which object or union the others align to.
            ItiAlignLocatin enumAlign = (ItiAlignLocatin)ItiRegistry.AutoValue.AlignLocation;
            switch (enumAlign)
            {
                case ItiAlignLocatin.First:
                    // The list must be non-empty, or indexing throws.
                    return list[0].Region;
                case ItiAlignLocatin.Last:
                    return list[list.Count - 1].Region;
                case ItiAlignLocatin.Most:
                    // Union of all normalized regions; e.g. (0,0,10,10) and (5,-5,10,10) give
                    // (0,-5,15,15).
                    RectangleF baseRect = new RectangleF(0, 0, 0, 0);
                    foreach (var drawObj in list)
                    {
                        RectangleF r = drawObj.Region;
                        RectangleF c = new RectangleF(new PointF(Math.Min(r.Left, drawObj.Region.Right), Math.Min(drawObj.Region.Top, drawObj.Region.Bottom))
                                                            , new SizeF(Math.Abs(drawObj.Region.Width), Math.Abs(drawObj.Region.Height)));
                        // An empty base, meaning zero width or height, is replaced by the current
                        // rectangle instead of being widened.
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

        internal static SizeF GetStandSize(List<ItiHankoDrawObject> list)
        {
            // First takes the first object's size; any other setting takes the last.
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
        /// The copy is built through the public constructor, so it gets a new ID and, unless name
        /// numbering is off, a new index and name from its document.
        /// </summary>
        public virtual object Clone()
        {
            ItiHankoDrawObject copyObject = null;
            if (this.m_pCloneDocument == null)
                copyObject = new ItiHankoDrawObject(this.m_pDocument);
            else
                copyObject = new ItiHankoDrawObject(this.m_pCloneDocument);
            m_pCloneDocument = null;

            // Keeps the same ID only when the caller asked for it.
            if (m_bPreserveID)
                copyObject.ID = this.ID;
                    
            copyObject.CuttenObject = this._iscutten;
            copyObject.SetPreview = this.SetPreview;
            copyObject.m_bCopying = this.m_bCopying;
            copyObject.SetLockRate = this.SetLockRate;
            copyObject.SetLockRegion = this.SetLockRegion;
            copyObject.fObjectHW = this.fObjectHW;

            // Geometry fields are copied directly, so no setter recomputes the bounds.
            copyObject._Position = this._Position;
            copyObject._fcurl = this._fcurl;
            copyObject._ptfcenter = this._ptfcenter;
            copyObject._szfsize = this._szfsize;
            //リサイズの終了
            copyObject.EndResize();

            // Reset so the next Clone makes a new ID unless asked again.
            m_bPreserveID = false;  // default

            return copyObject;
        }
        #endregion

        #region Properties

        public virtual bool IsNoBackColor
        {
            get
            {
                // A transparency of 100 means no background.
                return this.m_nTransparent == 100 ? true : false;
            }
            set
            {
                // Setting true saves the current value and sets 100; setting false restores the
                // saved value. m_nOldTransparent is not serialized, so it holds only a value saved
                // since the object was created or loaded.
                bool oldOptionValue = this.m_nTransparent == 100 ? true : false;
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
                // A new angle changes the bounding box, so it is rebuilt.
                _fcurl = value;
                ResetRegion();
            }
        }

        public virtual string Name
        {
            get
            {
                // Null arises from older serialized data, as noted on the field.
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
                _ptfcenter = value;
                // Moves _Position to the new center, keeping its size, without ResetRegion; a
                // width of 20 and center x of 50 give left 40.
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
                // A new size changes the bounding box, so it is rebuilt.
                _szfsize = value;
                ResetRegion();
            }
        }

        /// <summary>
        /// 領域の変更後、常に領域を再計算する必要があるオブジェクトの場合、falseを返す。
        /// （テキストオブジェクトなど）
        /// </summary>
        public virtual bool MustGenerateRegionChange { get { return false; } }

        /// <summary>
        /// Alias for m_bIsPreviewRect.
        /// </summary>
        public bool SetPreview { get { return m_bIsPreviewRect; } set { m_bIsPreviewRect = value; } }

        /// オブジェクトの位置とサイズをセットするプロパティ
        public virtual RectangleF Region
        {
            set
            {
                // SetRegion updates the geometry fields; when it returns true, the bounds are
                // rebuilt from center, size and angle.
                if (ItiObjectGeometry.SetRegion(value, ref _Position, ref _ptfcenter, ref _szfsize, _fcurl))
                    this.ResetRegion();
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

        /// <summary>
        /// Read-only view of the rectangle held during a resize; empty when none is active.
        /// </summary>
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

        /// <summary>
        /// Alias for m_nIdentification, which the constructor and GenerateID fill.
        /// </summary>
        public int ID
        {
            get { return m_nIdentification; }
            set { m_nIdentification = value; }
        }
        #endregion
    }
}
