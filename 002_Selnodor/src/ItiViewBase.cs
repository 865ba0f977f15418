using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Selnodor
{
    /// <summary>
    /// Mouse handling, selection and painting shared by the form view (ItiObjectView over an
    /// ItiDocument) and the stamp view (ItiHankoView over an ItiHankoDocument).
    /// Document units have their origin at the top-left of the background image (the page). The
    /// work area reaches half a page beyond the page on every side, so the workspace control is
    /// twice the page and the page sits in its middle:
    /// control pixel = (document + page / 2) * scale + WorkspaceLocation.
    /// A left drag selects (rubber band), moves, resizes or rotates the selection, or, in a create
    /// mode (m_itiCreateOption), draws a new object. Ctrl drags a copy.
    /// </summary>
    public abstract class ItiViewBase<TObject> : IDisposable where TObject : class
    {
        /// <summary>
        /// Where the left button went down, in document units; (-1, -1) while no drag runs.
        /// </summary>
        public PointF m_ptLBtnDown = new PointF(-1, -1);
        /// <summary>
        /// Handle being dragged; none for a move.
        /// </summary>
        public ItiEnumResize m_itiResizeState = ItiEnumResize.none;
        /// <summary>
        /// Screen direction of the handle last found under the mouse (set by IsMouseOnHandle).
        /// </summary>
        public ItiEnumResize m_itiRealResizePos = ItiEnumResize.none;
        /// <summary>
        /// What a drag on the work area does: select, or create an object of a kind.
        /// </summary>
        public ItiEnumCreateOption m_itiCreateOption = ItiEnumCreateOption.select;
        /// <summary>
        /// The originals during a copy drag; the selection then holds their copies, which join the
        /// document on button up.
        /// </summary>
        public List<TObject> m_listCopiedObj = new List<TObject>();

        protected List<TObject> _selected_objects = new List<TObject>();

        /// <summary>
        /// Smallest width or height a drawn object keeps; a smaller one is dropped.
        /// </summary>
        private const float MinCreateSize = 2.0f;

        private bool m_bButtonDown;
        private Point m_ptDownClient;
        private bool m_bDragged;
        private bool m_bCopyPending;
        private TObject m_objGrabbed;
        private TObject m_objToggle;
        private TObject m_objCreating;
        private bool m_bRubberBand;
        private RectangleF m_rtRubberBand;
        private Bitmap m_bmpBuffer;

        #region Document and object access (one per view)

        protected abstract Bitmap BackgroundImage { get; }
        protected abstract float Zoom { get; }
        protected abstract float BackgroundAngle { get; }
        protected abstract bool PrintBackground { get; }
        protected abstract Point WorkspaceLocation { get; }
        protected abstract List<TObject> Objects { get; }

        protected abstract RectangleF RegionOf(TObject obj);
        protected abstract void SetRegion(TObject obj, RectangleF rt);
        protected abstract void Mark(TObject obj, bool bSelected);
        protected abstract bool IsOnObject(TObject obj, PointF pt);
        protected abstract ItiEnumResize HandleOf(TObject obj, PointF pt, ref Cursor cursor);
        protected abstract void SetCreating(TObject obj, bool bCreating);
        protected abstract void SetCopying(TObject obj, bool bCopying);
        protected abstract TObject CopyOf(TObject obj);
        protected abstract void CancelResize(TObject obj);

        /// <summary>
        /// New shape (createShap) and new text (ITI_RECT_CREATE_NORMAL) of the document.
        /// </summary>
        protected abstract TObject NewShape();
        protected abstract TObject NewText();

        /// <summary>
        /// One drag step (nMode 2) of the selection to pt; false when the dragged objects were
        /// taken out of the document.
        /// </summary>
        protected abstract bool DragTo(object sender, PointF pt, int nMode);

        /// <summary>
        /// Ends the drag of the selection at pt.
        /// </summary>
        protected abstract void EndDrag(object sender, PointF pt);

        /// <summary>
        /// Paints the objects under the document transform set on graphics.
        /// </summary>
        protected abstract void DrawContent(object sender, Graphics graphics, bool bPrint, bool bPDF, RectangleF rtVisible);

        /// <summary>
        /// Paints the handles of a selected object; mtxDoc maps document units to pixels.
        /// </summary>
        protected abstract void DrawSelectionOutline(TObject obj, object sender, Graphics graphics, Matrix mtxDoc);

        protected virtual void OnBeginDrag() { }
        protected virtual void OnCopyBegun(TObject objGrabbedCopy) { }
        protected virtual void OnEndDrag() { }
        protected virtual void OnSelectionChanged() { }
        protected virtual void EditObject(object sender, TObject obj) { }

        #endregion

        #region Selection

        public List<TObject> SelctedObjectAll
        {
            get { return _selected_objects; }
        }

        public int ObjectCount
        {
            get { return _selected_objects.Count; }
        }

        /// <summary>
        /// The first selected object; null when nothing is selected.
        /// </summary>
        public TObject SelctedObject
        {
            get { return _selected_objects.Count > 0 ? _selected_objects[0] : null; }
        }

        protected bool IsSelected(TObject obj)
        {
            return _selected_objects.Contains(obj);
        }

        protected void Select(TObject obj)
        {
            if (!_selected_objects.Contains(obj))
                _selected_objects.Add(obj);
            Mark(obj, true);
        }

        protected void Deselect(TObject obj)
        {
            _selected_objects.Remove(obj);
            Mark(obj, false);
        }

        /// <summary>
        /// Deselects every object; bRefresh repaints sender (which may be null).
        /// </summary>
        public void ClearSelectObjectList(object sender, bool bRefresh)
        {
            foreach (TObject obj in _selected_objects)
                Mark(obj, false);
            _selected_objects.Clear();
            if (bRefresh)
                Refresh(sender);
        }

        /// <summary>
        /// Object under ptMouse (document units): the top-most one, or the bottom-most with
        /// bFromBottom. bWithHandle counts a handle of a selected object as that object;
        /// bSelectedFirst prefers a selected object to the ones over it.
        /// </summary>
        public TObject GetObjectOnPoint(PointF ptMouse, object sender, bool bWithHandle, bool bFromBottom, bool bSelectedFirst)
        {
            if (bWithHandle)
            {
                Cursor cursor = null;
                foreach (TObject obj in _selected_objects)
                {
                    if (HandleOf(obj, ptMouse, ref cursor) != ItiEnumResize.none)
                        return obj;
                }
            }

            List<TObject> list = Objects;
            TObject objFound = null;
            for (int n = 0; n < list.Count; n++)
            {
                TObject obj = list[bFromBottom ? n : list.Count - 1 - n];
                if (!IsOnObject(obj, ptMouse))
                    continue;
                if (!bSelectedFirst || IsSelected(obj))
                    return obj;
                if (objFound == null)
                    objFound = obj;
            }
            return objFound;
        }

        #endregion

        #region Coordinates

        /// <summary>
        /// Control pixels per document unit.
        /// </summary>
        protected float ScreenScale
        {
            get
            {
                float fZoom = Zoom > 0 ? Zoom : 1f;
                return ItiDocument.DisplaySystemPixelUnit ? fZoom : fZoom * ItiApp.ScreenResolution.X / 72f;
            }
        }

        /// <summary>
        /// Document units to control pixels.
        /// </summary>
        protected Matrix DocumentToClient()
        {
            float fScale = ScreenScale;
            Point ptWorkspace = WorkspaceLocation;
            return new Matrix(fScale, 0, 0, fScale, ptWorkspace.X + BackgroundImage.Width / 2 * fScale, ptWorkspace.Y + BackgroundImage.Height / 2 * fScale);
        }

        /// <summary>
        /// A control pixel in document units.
        /// </summary>
        public PointF ToDocument(Point ptClient)
        {
            float fScale = ScreenScale;
            Point ptWorkspace = WorkspaceLocation;
            return new PointF((ptClient.X - ptWorkspace.X) / fScale - BackgroundImage.Width / 2,
                              (ptClient.Y - ptWorkspace.Y) / fScale - BackgroundImage.Height / 2);
        }

        /// <summary>
        /// A document rectangle in control pixels (for example the text editor over a text).
        /// </summary>
        public Rectangle ToClient(RectangleF rtDocument)
        {
            PointF[] pts = new PointF[] { rtDocument.Location, new PointF(rtDocument.Right, rtDocument.Bottom) };
            using (Matrix mtx = DocumentToClient())
                mtx.TransformPoints(pts);
            return Rectangle.Round(RectangleF.FromLTRB(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y));
        }

        protected static RectangleF Normalize(RectangleF rt)
        {
            return RectangleF.FromLTRB(Math.Min(rt.Left, rt.Right), Math.Min(rt.Top, rt.Bottom), Math.Max(rt.Left, rt.Right), Math.Max(rt.Top, rt.Bottom));
        }

        private static RectangleF Span(PointF pt1, PointF pt2)
        {
            return RectangleF.FromLTRB(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), Math.Max(pt1.X, pt2.X), Math.Max(pt1.Y, pt2.Y));
        }

        protected static void Refresh(object sender)
        {
            Control control = sender as Control;
            if (control != null)
                control.Invalidate();
        }

        #endregion

        #region Mouse

        public virtual void On_LButtonDown(object sender, MouseEventArgs e)
        {
            if (BackgroundImage == null)
                return;

            PointF pt = ToDocument(e.Location);
            ResetDrag();
            m_bButtonDown = true;
            m_ptDownClient = e.Location;
            m_ptLBtnDown = pt;

            bool bCtrl = (Control.ModifierKeys & Keys.Control) == Keys.Control;
            bool bShift = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

            // A create mode draws a new object from this point.
            TObject objNew = m_itiCreateOption == ItiEnumCreateOption.createShap ? NewShape()
                : m_itiCreateOption == ItiEnumCreateOption.ITI_RECT_CREATE_NORMAL ? NewText() : null;
            if (objNew != null)
            {
                ClearSelectObjectList(sender, false);
                OnBeginDrag();
                SetCreating(objNew, true);
                SetRegion(objNew, new RectangleF(pt, SizeF.Empty));
                Objects.Add(objNew);
                Select(objNew);
                m_objCreating = objNew;
                m_itiResizeState = ItiEnumResize.resizeRightBottom;
                Refresh(sender);
                return;
            }

            // A handle of a selected object resizes or rotates the selection.
            Cursor cursor = null;
            foreach (TObject obj in _selected_objects)
            {
                ItiEnumResize handle = HandleOf(obj, pt, ref cursor);
                if (handle != ItiEnumResize.none)
                {
                    m_itiResizeState = handle;
                    m_objGrabbed = obj;
                    SetCursor(sender, cursor);
                    return;
                }
            }

            TObject objHit = GetObjectOnPoint(pt, sender, false, false, true);
            if (objHit == null)
            {
                // Empty space starts a rubber band; Ctrl or Shift add to the selection.
                if (!bCtrl && !bShift)
                    ClearSelectObjectList(sender, false);
                m_bRubberBand = true;
                m_rtRubberBand = new RectangleF(pt, SizeF.Empty);
            }
            else
            {
                if (!IsSelected(objHit))
                {
                    if (!bCtrl && !bShift)
                        ClearSelectObjectList(sender, false);
                    Select(objHit);
                }
                else if (bCtrl || bShift)
                {
                    // A click (no drag) with Ctrl or Shift on a selected object deselects it.
                    m_objToggle = objHit;
                }
                m_objGrabbed = objHit;
                m_bCopyPending = bCtrl;
            }
            OnSelectionChanged();
            Refresh(sender);
        }

        /// <summary>
        /// bClicked: the left button is down (the owner's flag between button down and up).
        /// </summary>
        public virtual void On_MouseMoving(object sender, MouseEventArgs e, bool bClicked)
        {
            if (BackgroundImage == null)
                return;

            PointF pt = ToDocument(e.Location);
            if (!bClicked || !m_bButtonDown)
            {
                SetCursor(sender, HoverCursor(pt));
                return;
            }

            if (m_bRubberBand)
            {
                m_rtRubberBand = Span(m_ptLBtnDown, pt);
                Refresh(sender);
                return;
            }

            if (m_objCreating != null)
            {
                SetRegion(m_objCreating, Span(m_ptLBtnDown, pt));
                if (!DragTo(sender, pt, 2))
                    m_objCreating = null;
                Refresh(sender);
                return;
            }

            if (_selected_objects.Count == 0 || (e.Location == m_ptDownClient && !m_bDragged))
                return;

            if (!m_bDragged)
            {
                m_bDragged = true;
                m_objToggle = null;
                if (m_bCopyPending)
                    BeginCopy();
                OnBeginDrag();
            }
            DragTo(sender, pt, 2);
            Refresh(sender);
        }

        public virtual void On_LButtonUp(object sender, MouseEventArgs e)
        {
            if (!m_bButtonDown || BackgroundImage == null)
                return;

            PointF pt = ToDocument(e.Location);
            if (m_bRubberBand)
            {
                foreach (TObject obj in Objects)
                {
                    if (m_rtRubberBand.Contains(Normalize(RegionOf(obj))))
                        Select(obj);
                }
            }
            else if (m_objCreating != null)
            {
                EndCreate(sender, pt);
            }
            else if (m_bDragged)
            {
                EndDrag(sender, pt);
                if (m_listCopiedObj.Count > 0)
                {
                    // The copies join the document; the originals stay where they were.
                    foreach (TObject objCopy in _selected_objects)
                    {
                        SetCopying(objCopy, false);
                        Objects.Add(objCopy);
                    }
                    m_listCopiedObj.Clear();
                }
                OnEndDrag();
            }
            else if (m_objToggle != null)
            {
                Deselect(m_objToggle);
            }

            ResetDrag();
            OnSelectionChanged();
            Refresh(sender);
        }

        public virtual void On_MouseDblClick(object sender, MouseEventArgs e)
        {
            if (BackgroundImage == null || m_itiCreateOption != ItiEnumCreateOption.select)
                return;

            TObject obj = GetObjectOnPoint(ToDocument(e.Location), sender, true, false, true);
            if (obj == null)
                return;
            if (_selected_objects.Count != 1 || _selected_objects[0] != obj)
            {
                ClearSelectObjectList(sender, false);
                Select(obj);
            }
            EditObject(sender, obj);
            OnSelectionChanged();
            Refresh(sender);
        }

        /// <summary>
        /// Esc: leaves a create mode, or takes back the running drag (the objects return to where
        /// they were, a copy or a new object is dropped) and deselects. False when there was
        /// nothing to cancel.
        /// </summary>
        public bool CancelDrag(object sender)
        {
            if (!m_bButtonDown)
            {
                if (m_itiCreateOption == ItiEnumCreateOption.select)
                    return false;
                m_itiCreateOption = ItiEnumCreateOption.select;
                Refresh(sender);
                return true;
            }

            if (m_objCreating != null)
            {
                Objects.Remove(m_objCreating);
                m_itiCreateOption = ItiEnumCreateOption.select;
            }
            else if (m_listCopiedObj.Count > 0)
            {
                // The copies were never added to the document; the originals stay unchanged.
                _selected_objects.Clear();
                _selected_objects.AddRange(m_listCopiedObj);
                m_listCopiedObj.Clear();
            }
            else if (m_bDragged)
            {
                foreach (TObject obj in _selected_objects)
                    CancelResize(obj);
            }
            ResetDrag();
            ClearSelectObjectList(sender, true);
            OnSelectionChanged();
            return true;
        }

        private void ResetDrag()
        {
            m_bButtonDown = false;
            m_bDragged = false;
            m_bCopyPending = false;
            m_bRubberBand = false;
            m_rtRubberBand = RectangleF.Empty;
            m_objGrabbed = null;
            m_objToggle = null;
            m_objCreating = null;
            m_itiResizeState = ItiEnumResize.none;
            m_ptLBtnDown = new PointF(-1, -1);
        }

        /// <summary>
        /// Ctrl drag: the selection is replaced by copies that move while the originals stay.
        /// </summary>
        private void BeginCopy()
        {
            m_listCopiedObj.Clear();
            m_listCopiedObj.AddRange(_selected_objects);
            _selected_objects.Clear();
            TObject objGrabbedCopy = null;
            foreach (TObject obj in m_listCopiedObj)
            {
                Mark(obj, false);
                TObject objCopy = CopyOf(obj);
                SetCopying(objCopy, true);
                Select(objCopy);
                if (obj == m_objGrabbed)
                    objGrabbedCopy = objCopy;
            }
            OnCopyBegun(objGrabbedCopy);
        }

        private void EndCreate(object sender, PointF pt)
        {
            TObject obj = m_objCreating;
            EndDrag(sender, pt);
            SetCreating(obj, false);
            RectangleF rt = Normalize(RegionOf(obj));
            if (rt.Width < MinCreateSize && rt.Height < MinCreateSize)
            {
                Objects.Remove(obj);
                Deselect(obj);
            }
            else
            {
                SetRegion(obj, rt);
            }
            m_itiCreateOption = ItiEnumCreateOption.select;
            OnEndDrag();
        }

        private Cursor HoverCursor(PointF pt)
        {
            if (m_itiCreateOption != ItiEnumCreateOption.select)
                return Cursors.Cross;
            Cursor cursor = Cursors.Default;
            foreach (TObject obj in _selected_objects)
            {
                if (HandleOf(obj, pt, ref cursor) != ItiEnumResize.none)
                    return cursor;
            }
            return GetObjectOnPoint(pt, null, false, false, true) != null ? Cursors.SizeAll : Cursors.Default;
        }

        private static void SetCursor(object sender, Cursor cursor)
        {
            Control control = sender as Control;
            if (control != null && cursor != null && control.Cursor != cursor)
                control.Cursor = cursor;
        }

        #endregion

        #region Paint

        /// <summary>
        /// Paints the page: background, objects and, on screen, the selection. For paper (bPrint)
        /// the page is drawn in 1/100 inch, moved by ptPrintOffset (document units) less the
        /// printer's hard margin ptOrigin; the background only when the document prints it.
        /// </summary>
        public void Paint(object sender, Graphics graphics, bool bPrint, bool bPDF, PointF ptOrigin, PointF ptPrintOffset)
        {
            Bitmap bmpBack = BackgroundImage;
            if (bmpBack == null)
                return;

            GraphicsState state = graphics.Save();
            try
            {
                Matrix mtxDoc;
                RectangleF rtVisible;
                if (bPrint)
                {
                    graphics.PageUnit = GraphicsUnit.Display;
                    float fUnit = 100f / (ItiDocument.DisplaySystemPixelUnit ? bmpBack.HorizontalResolution : 72f);
                    mtxDoc = new Matrix(fUnit, 0, 0, fUnit, ptPrintOffset.X * fUnit - ptOrigin.X, ptPrintOffset.Y * fUnit - ptOrigin.Y);
                    rtVisible = new RectangleF(0, 0, bmpBack.Width, bmpBack.Height);
                }
                else
                {
                    graphics.PageUnit = GraphicsUnit.Pixel;
                    graphics.ResetTransform();
                    mtxDoc = DocumentToClient();
                    // The part of the work area inside the clip, in document units.
                    RectangleF rtClip = graphics.VisibleClipBounds;
                    PointF[] pts = new PointF[] { rtClip.Location, new PointF(rtClip.Right, rtClip.Bottom) };
                    using (Matrix mtxInvert = mtxDoc.Clone())
                    {
                        mtxInvert.Invert();
                        mtxInvert.TransformPoints(pts);
                    }
                    rtVisible = RectangleF.Intersect(RectangleF.FromLTRB(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y),
                        new RectangleF(-bmpBack.Width / 2, -bmpBack.Height / 2, bmpBack.Width * 2, bmpBack.Height * 2));
                }

                if (!bPrint || PrintBackground)
                {
                    // The background turns about the page center by the document's angle.
                    graphics.Transform = mtxDoc;
                    graphics.TranslateTransform(bmpBack.Width / 2f, bmpBack.Height / 2f);
                    graphics.RotateTransform(BackgroundAngle);
                    graphics.TranslateTransform(-bmpBack.Width / 2f, -bmpBack.Height / 2f);
                    graphics.DrawImage(bmpBack, new RectangleF(0, 0, bmpBack.Width, bmpBack.Height));
                }

                graphics.Transform = mtxDoc;
                DrawContent(sender, graphics, bPrint, bPDF, rtVisible);

                if (!bPrint)
                {
                    foreach (TObject obj in _selected_objects)
                    {
                        graphics.PageUnit = GraphicsUnit.Pixel;
                        graphics.Transform = mtxDoc;
                        DrawSelectionOutline(obj, sender, graphics, mtxDoc);
                    }

                    if (m_bRubberBand && !m_rtRubberBand.IsEmpty)
                    {
                        graphics.PageUnit = GraphicsUnit.Pixel;
                        graphics.ResetTransform();
                        using (Pen pen = new Pen(Color.Gray))
                        {
                            pen.DashStyle = DashStyle.Dash;
                            graphics.DrawRectangle(pen, ToClient(m_rtRubberBand));
                        }
                    }
                }
                mtxDoc.Dispose();
            }
            finally
            {
                graphics.Restore(state);
            }
        }

        /// <summary>
        /// For objects that place themselves with transforms appended to the caller's (the stamp
        /// objects): they are drawn 1:1 into a buffer over rtVisible, whose transform is a plain
        /// shift, and the buffer goes to graphics under its document transform. On screen
        /// (bPrint false) these objects add half the page themselves.
        /// </summary>
        protected void DrawBuffered(Graphics graphics, RectangleF rtVisible, bool bPrint, Action<Graphics> draw)
        {
            Rectangle rtBuffer = Rectangle.Ceiling(rtVisible);
            if (rtBuffer.Width <= 0 || rtBuffer.Height <= 0)
                return;

            if (m_bmpBuffer == null || m_bmpBuffer.Width < rtBuffer.Width || m_bmpBuffer.Height < rtBuffer.Height)
            {
                if (m_bmpBuffer != null)
                    m_bmpBuffer.Dispose();
                m_bmpBuffer = new Bitmap(rtBuffer.Width, rtBuffer.Height, PixelFormat.Format32bppArgb);
            }

            using (Graphics g = Graphics.FromImage(m_bmpBuffer))
            {
                g.Clear(Color.Transparent);
                g.TranslateTransform(-rtBuffer.X - (bPrint ? 0 : BackgroundImage.Width / 2), -rtBuffer.Y - (bPrint ? 0 : BackgroundImage.Height / 2));
                draw(g);
            }
            graphics.DrawImage(m_bmpBuffer, rtBuffer, new Rectangle(Point.Empty, rtBuffer.Size), GraphicsUnit.Pixel);
        }

        #endregion

        public void Dispose()
        {
            ClearSelectObjectList(null, false);
            m_listCopiedObj.Clear();
            if (m_bmpBuffer != null)
            {
                m_bmpBuffer.Dispose();
                m_bmpBuffer = null;
            }
        }
    }
}
