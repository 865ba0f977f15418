using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Selnodor.Objects
{
    /// <summary>
    /// Base of the objects of a form page (ItiDocument.m_listObjects). Geometry is kept as a
    /// center, an unrotated size and an angle in degrees (_fcurl); _Position is the axis-aligned
    /// box round the rotated shape, in document units with the origin at the top-left of the
    /// background image. The geometry itself is shared with the stamp objects through
    /// ItiObjectGeometry.
    /// Drawing: the view sets the Graphics transform so that document units map to the target
    /// (screen with zoom, or paper) and calls Draw; DrawOutline then draws the selection handles
    /// in device pixels under the same transform.
    /// </summary>
    [Serializable()]
    internal class ItiDrawObject : IDisposable, ICloneable
    {
        /// <summary>
        /// Half the side of a drawn handle in screen pixels.
        /// </summary>
        public const int m_nTrackPointOffset = 3;

        protected float _fcurl = 0;
        protected bool _iscutten = false;
        [NonSerialized]
        protected bool m_bCopying = false;
        [NonSerialized]
        public bool m_bIsSelecting = false;
        private bool m_bLockRegion = false;
        public int m_nIdentification = 0;
        protected string _strName = "";
        protected int _nIndex = -1;
        [NonSerialized]
        public float fObjectHW = 0;

        protected PointF _ptfcenter = new PointF();
        protected SizeF _szfsize = new SizeF();
        protected RectangleF _Position = new RectangleF();
        [NonSerialized]
        protected RectangleF rtOldRegion = new RectangleF();
        [NonSerialized]
        protected RectangleF rtOldPos = new RectangleF();
        [NonSerialized]
        protected float fOldAngle;

        /// <summary>
        /// Page the object belongs to. It is not serialized: loading, undo and paste set it again.
        /// </summary>
        [NonSerialized]
        public ItiDocument m_pDocument;
        /// <summary>
        /// Page the next Clone is made for; used for one clone only and then cleared.
        /// </summary>
        [NonSerialized]
        public ItiDocument m_pCloneDocument;

        private static int m_RandomSeed = Environment.TickCount;
        [NonSerialized]
        public bool m_bIsCreating;
        [NonSerialized]
        public bool m_bSnapOneself;

        /// <summary>
        /// Group that holds this object (m_bIsGroupMember); group members are not in the page list.
        /// </summary>
        public ItiDrawObject m_itiGroupParent;
        public bool m_bIsGroupMember;

        private bool m_bIsInLabelTable;
        private int m_nTableFieldIndex = -1;
        private int m_nTableRowIndex = -1;

        /// <summary>
        /// Default names by kind: 1 text, 2 shape, 3 image, 4 table, 5 rect set, 6 recognition
        /// region, 7 group, 8 check, 9 label table (and its texts), 10-12 label check, shape and
        /// image, 13 QR code, 14 label QR code. One list with the stamp objects.
        /// </summary>
        public static string[] ObjectDefaultNameArrray = ItiHankoDrawObject.ObjectDefaultNameArrray;

        /// <summary>
        /// A new object of the page gets the first free index of its kind and its default name.
        /// </summary>
        public ItiDrawObject(ItiDocument itiDoc)
        {
            GenerateID();
            if (itiDoc == null)
                return;

            m_pDocument = itiDoc;

            if (ItiApp.bNoIncreaseIndex && ItiApp.bDuplicateName || !CanNumber)
                return;

            Index = m_pDocument.GetAvailableObjectIndex(this.GetType());
            // The name rules read the frame's page; on the command line the plain numbered name
            // is used.
            Name = ItiApp.MainFrame != null ? m_pDocument.GetProperName(this.GetType(), Index) : ObjectDefaultNameArrray[0] + Index.ToString();
        }

        /// <summary>
        /// The page numbers objects through the frame's label table, or on the command line
        /// without; with neither (no window yet) an object keeps index -1 until it is numbered.
        /// </summary>
        private static bool CanNumber
        {
            get { return ItiApp.IsProcessCommandLine || ItiApp.MainFrame != null; }
        }

        /// <summary>
        /// Each ID seeds the generator that makes the next one.
        /// </summary>
        public void GenerateID()
        {
            System.Random rdm = new System.Random(m_RandomSeed);
            m_nIdentification = rdm.Next();
            m_RandomSeed = m_nIdentification;
        }

        /// <summary>
        /// The objects hold nothing to release; the pages dispose them all the same.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Takes the current value from the table or formula sheet; objects without data do
        /// nothing.
        /// </summary>
        public virtual void Refresh()
        {
        }

        public virtual void Invalidate()
        {
            if (!ItiApp.IsProcessCommandLine && ItiApp.MainFrame != null && ItiApp.MainFrame.Document != null)
                ItiApp.MainFrame.Workspace.Invalidate();
        }

        /// <summary>
        /// Sets the page of this object and of the objects it holds.
        /// </summary>
        internal virtual void SetDocument(ItiDocument itiDoc)
        {
            m_pDocument = itiDoc;
        }

        #region Drawing

        /// <summary>
        /// Paints the object in document units under the caller's transform. bprint is set for
        /// paper (and print preview), where frames and field marks are left out.
        /// </summary>
        public virtual void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
        }

        /// <summary>
        /// Turns the caller's transform about the object's center by its angle. The returned
        /// container is ended with graphics.EndContainer.
        /// </summary>
        protected GraphicsContainer BeginRotated(Graphics graphics)
        {
            GraphicsContainer container = graphics.BeginContainer();
            // The container's own clip is the whole plane (the caller's still applies). Under
            // Mono a new container takes the caller's clip moved by the caller's transform, so a
            // partly repainted workspace lost its objects.
            graphics.ResetClip();
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.TranslateTransform(_ptfcenter.X, _ptfcenter.Y);
            graphics.RotateTransform(_fcurl);
            graphics.TranslateTransform(-_ptfcenter.X, -_ptfcenter.Y);
            return container;
        }

        /// <summary>
        /// Unrotated frame of the object, round its center.
        /// </summary>
        protected RectangleF FrameRect
        {
            get { return new RectangleF(_ptfcenter.X - _szfsize.Width / 2, _ptfcenter.Y - _szfsize.Height / 2, _szfsize.Width, _szfsize.Height); }
        }

        /// <summary>
        /// Colour of the object's frame on screen: red while its region is locked.
        /// </summary>
        protected Color FrameColor
        {
            get { return this.SetLockRegion ? Color.Red : Color.FromArgb(147, 147, 147); }
        }

        /// <summary>
        /// Frame round rt in document units, for marks shown on screen only.
        /// </summary>
        protected static void DrawFrame(Graphics graphics, RectangleF rt, Color color, DashStyle dashStyle)
        {
            using (Pen pen = new Pen(color))
            {
                pen.DashStyle = dashStyle;
                graphics.DrawRectangle(pen, rt.X, rt.Y, rt.Width, rt.Height);
            }
        }

        /// <summary>
        /// Draws the selection handles in device pixels, placed through the caller's transform
        /// (the one Draw used), so they keep their size at every zoom.
        /// </summary>
        public virtual void DrawOutline(object sender, Graphics graphics)
        {
            // Skips the outline while a drag is in progress on a selected, non-copying shape.
            if (!(rtOldRegion.Location.IsEmpty && rtOldRegion.Size.IsEmpty) && (this.SetSelection && !this.SetCopying))
                return;

            Matrix oldMatrix = graphics.Transform;
            GraphicsUnit oldUnit = graphics.PageUnit;
            float[] m = oldMatrix.Elements;
            float scale = Convert.ToSingle(Math.Sqrt(Math.Abs(m[0] * m[3] - m[1] * m[2])));
            PointF[] pt = new PointF[] { _ptfcenter };
            oldMatrix.TransformPoints(pt);

            RectangleF[] rtList = ItiObjectGeometry.GetHandleRects(pt[0], new SizeF(_szfsize.Width * scale, _szfsize.Height * scale),
                Convert.ToSingle(Math.Atan2(_szfsize.Height, _szfsize.Width)), _fcurl, m_nTrackPointOffset,
                new SizeF(ItiHankoDrawObject.RotateHeight, ItiHankoDrawObject.RotateHeight));

            graphics.ResetTransform();
            graphics.PageUnit = GraphicsUnit.Pixel;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            using (Pen selectedPen = new Pen(Color.FromArgb(255, 147, 147, 147)))
            {
                bool bSingle = ItiApp.MainFrame == null || ItiApp.MainFrame.View == null || ItiApp.MainFrame.View.SelctedObjectAll.Count == 1;
                ItiObjectGeometry.DrawHandles(graphics, rtList, selectedPen, this.SetCopying, CanRotate && bSingle, _fcurl);
            }
            graphics.PageUnit = oldUnit;
            graphics.Transform = oldMatrix;
        }

        #endregion

        #region Hit testing and resizing

        /// <summary>
        /// Screen pixels per document unit at the page's zoom.
        /// </summary>
        protected float ScreenScale
        {
            get
            {
                float fZoom = (m_pDocument != null && m_pDocument.m_fZoom > 0) ? m_pDocument.m_fZoom : 1f;
                return ItiDocument.DisplaySystemPixelUnit ? fZoom : fZoom * ItiApp.ScreenResolution.X / 72f;
            }
        }

        /// <summary>
        /// True when the point (document units) lies inside the rotated frame.
        /// </summary>
        public virtual bool IsMouseOnObject(PointF ptMouseLocation)
        {
            double rad = -_fcurl * Math.PI / 180;
            float dx = ptMouseLocation.X - _ptfcenter.X, dy = ptMouseLocation.Y - _ptfcenter.Y;
            float x = Convert.ToSingle(dx * Math.Cos(rad) - dy * Math.Sin(rad));
            float y = Convert.ToSingle(dx * Math.Sin(rad) + dy * Math.Cos(rad));
            return Math.Abs(x) <= Math.Abs(_szfsize.Width) / 2 && Math.Abs(y) <= Math.Abs(_szfsize.Height) / 2;
        }

        /// <summary>
        /// Handle under the point (document units) and its cursor; the screen direction of the
        /// handle goes to the view's m_itiRealResizePos.
        /// </summary>
        public virtual ItiEnumResize IsMouseOnHandle(PointF ptMouseLocation, ref Cursor cursor)
        {
            ItiObjectView view = ItiApp.MainFrame != null ? ItiApp.MainFrame.View : null;
            ItiEnumResize realPos;
            ItiEnumResize en = ItiObjectGeometry.GetHandleUnderMouse(GetHandlePoint(), ptMouseLocation, ref _fcurl, CanRotate, view != null ? view.SelctedObjectAll.Count : 1, out realPos, ref cursor);
            if (view != null)
                view.m_itiRealResizePos = realPos;
            return en;
        }

        /// <summary>
        /// Hit areas of the nine handles in document units: twice the drawn size.
        /// </summary>
        public virtual RectangleF[] GetHandlePoint()
        {
            float offset = m_nTrackPointOffset / ScreenScale * 2;
            float rotateDistance = ItiHankoDrawObject.RotateHeight / ScreenScale;
            return ItiObjectGeometry.GetHandleRects(_ptfcenter, _szfsize, Convert.ToSingle(Math.Atan2(_szfsize.Height, _szfsize.Width)), _fcurl, offset, new SizeF(rotateDistance, rotateDistance));
        }

        public virtual PointF GetCornerPoint(ItiGridSnapDirection enumSnapDirection)
        {
            return ItiObjectGeometry.GetCornerPoint(_ptfcenter, _szfsize, _fcurl, enumSnapDirection);
        }

        /// <summary>
        /// Reads an object of an old (tp2/tp3) file; false when the record is unusable.
        /// </summary>
        public virtual bool ParsingItiXML(string strValue)
        {
            return false;
        }

        /// <summary>
        /// Reads the position and size of an old record; onOtherTag gets the other tags. False
        /// when the record cannot be read or has no position.
        /// </summary>
        protected bool ParseItiXmlGeometry(string strValue, Action<string, string> onOtherTag)
        {
            try
            {
                ItiObjectGeometry.ParseItiXml(strValue, (strTag, strTagValue) =>
                {
                    if (!ItiObjectGeometry.ParseGeometryTag(strTag, strTagValue, ref _Position, ref _ptfcenter, ref _szfsize) && onOtherTag != null)
                        onOtherTag(strTag, strTagValue);
                });
            }
            catch (Exception e)
            {
                ItiApp.WriteBJYLogFile(e.ToString());
                return false;
            }
            return !_Position.IsEmpty;
        }

        public virtual bool CanRotate { get { return true; } }

        /// <summary>
        /// One drag step (mode 2): move, resize or rotate from the state at the first step,
        /// inside the work area of half a page round the background.
        /// </summary>
        public virtual void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            if (this.m_pDocument == null || m_pDocument.BackgroundImage == null)
                return;

            if (nIsMovingMode != 2)
                return;

            SizeF szBack = m_pDocument.BackgroundImage.Size;
            RectangleF pArea = new RectangleF(-szBack.Width / 2, -szBack.Height / 2, szBack.Width * 2, szBack.Height * 2);
            ItiObjectGeometry.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, false, ref _ptfcenter, ref _szfsize, ref _fcurl,
                ref rtOldPos, ref fOldAngle, ref rtOldRegion, _Position, pArea, ResetRegion, () => this.Region);
        }

        //リサイズの終了処理
        internal virtual void EndResize()
        {
            this.rtOldPos = new Rectangle();
            this.rtOldRegion = new Rectangle();
        }

        internal virtual void CancelResize()
        {
            // The snapshot's Location is the old center.
            if (!(rtOldPos.Location.IsEmpty && rtOldPos.Size.IsEmpty))
            {
                this._ptfcenter = new PointF(this.rtOldPos.Left, this.rtOldPos.Top);
                this._szfsize = this.rtOldPos.Size;
                this._fcurl = this.fOldAngle;
                ResetRegion();
            }
            this.EndResize();
        }

        //高さ／幅の比。
        public void CalcHW(int nIsMovingMode)
        {
            fObjectHW = ItiObjectGeometry.CalcHW(nIsMovingMode, fObjectHW, _Position);
        }

        //サイズ・回転での領域の再計算
        public void ResetRegion()
        {
            _Position = ItiObjectGeometry.GetBoundingBox(this._ptfcenter, this._szfsize, this._fcurl);
        }

        #endregion

        #region ICloneable

        /// <summary>
        /// Deep copy through serialization, for the clone page (m_pCloneDocument) or this page.
        /// The copy gets a new ID and the next free index of its kind.
        /// </summary>
        public virtual object Clone()
        {
            ItiDocument itiDoc = m_pCloneDocument != null ? m_pCloneDocument : m_pDocument;
            m_pCloneDocument = null;

            ItiDrawObject copyObject = CopyBySerialization(this);
            copyObject.SetDocument(itiDoc);
            copyObject.GenerateID();

            if (itiDoc != null && !ItiApp.bNoIncreaseIndex && CanNumber)
                copyObject.Index = itiDoc.GetAvailableObjectIndex(copyObject.GetType());

            copyObject.m_bCopying = this.m_bCopying;
            copyObject.SetSelection = this.SetSelection;
            copyObject.fObjectHW = this.fObjectHW;
            return copyObject;
        }

        /// <summary>
        /// Serializes and reads back a graph of objects; non-serialized fields (page, selection)
        /// come back empty.
        /// </summary>
        internal static T CopyBySerialization<T>(T source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        #endregion

        #region Properties

        //回転角
        public virtual float Curl
        {
            get { return _fcurl; }
        }

        public virtual string Name
        {
            get { return _strName == null ? "" : _strName; }
            set { _strName = value; }
        }

        public bool CuttenObject
        {
            get { return _iscutten; }
            set { _iscutten = value; }
        }

        /// <summary>
        /// Number of the object among those of its kind; a text's index is its row on the
        /// formula sheet (Index - 1).
        /// </summary>
        public virtual int Index
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }

        public virtual PointF Center
        {
            get { return _ptfcenter; }
        }

        public virtual SizeF Size
        {
            get { return _szfsize; }
            set
            {
                _szfsize = value;
                ResetRegion();
            }
        }

        /// <summary>
        /// Box round the object. A box of another size rescales the object; a box of the same
        /// size moves it.
        /// </summary>
        public virtual RectangleF Region
        {
            set
            {
                if (ItiObjectGeometry.SetRegion(value, ref _Position, ref _ptfcenter, ref _szfsize, _fcurl))
                    this.ResetRegion();
            }
            get { return _Position; }
        }

        public virtual bool SetCopying
        {
            get { return this.m_bCopying; }
            set { this.m_bCopying = value; }
        }

        public virtual bool SetSelection
        {
            get { return this.m_bIsSelecting; }
            set { this.m_bIsSelecting = value; }
        }

        /// <summary>
        /// Region at the start of the running drag; empty when none runs.
        /// </summary>
        public RectangleF OldRegion
        {
            get { return this.rtOldRegion; }
        }

        public virtual bool SetLockRegion
        {
            get { return this.m_bLockRegion; }
            set { m_bLockRegion = value; }
        }

        public int ID
        {
            get { return m_nIdentification; }
        }

        /// <summary>
        /// True for an object of a label table cell (texts, figures, pictures, checks, QR codes).
        /// </summary>
        public bool IsInLabelTable
        {
            get { return m_bIsInLabelTable; }
            set { m_bIsInLabelTable = value; }
        }

        /// <summary>
        /// Column of the table sheet whose value the object shows; -1 (or 0) for none.
        /// </summary>
        public int TableFieldIndex
        {
            get { return m_nTableFieldIndex; }
            set { m_nTableFieldIndex = value; }
        }

        /// <summary>
        /// Row of the table sheet the field value is taken from.
        /// </summary>
        public int TableRowIndex
        {
            get { return m_nTableRowIndex; }
            set { m_nTableRowIndex = value; }
        }

        /// <summary>
        /// Value of the object's field cell; "" outside the table, null when the object is not
        /// bound to a field or the page has no table.
        /// </summary>
        protected string GetFieldValue()
        {
            if (m_pDocument == null || TableFieldIndex < 1 || m_pDocument.m_itiTable == null || m_pDocument.m_itiTable.m_sheet == null)
                return null;
            FarPoint.Win.Spread.SheetView sheet = m_pDocument.m_itiTable.m_sheet;
            if (TableRowIndex < 0 || TableRowIndex >= sheet.RowCount || TableFieldIndex >= sheet.ColumnCount)
                return "";
            return Convert.ToString(sheet.GetValue(TableRowIndex, TableFieldIndex));
        }

        #endregion
    }
}
