using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Selnodor.MainClasses;
using Selnodor.Objects;

namespace Selnodor
{
    /// <summary>
    /// View of one form page (one per tab): paints the page and its objects and turns the
    /// workspace's mouse events into selection, moves, resizes (ResizeObject, with the page's
    /// snapping) and new objects. The shared part is ItiViewBase. The workspace control shows the
    /// work area, twice the page with the page in its middle, and scrolls by moving the control,
    /// so the view's WorkspaceLocation is zero.
    /// </summary>
    partial class ItiObjectView : ItiViewBase<ItiDrawObject>
    {
        /// <summary>
        /// Zoom steps in percent, ascending; entry 4 (the default m_nindexZoom) is 100%.
        /// </summary>
        public static int[] m_nlistZoom = new int[] { 25, 33, 50, 75, 100, 150, 200, 300, 400, 600, 800 };

        /// <summary>
        /// Font size steps in points, ascending.
        /// </summary>
        public static int[] m_nlistFontSize = new int[] { 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

        /// <summary>
        /// Guides (document units) selected by a click, for deleting.
        /// </summary>
        public List<float> m_listSelectedHGuide = new List<float>();
        public List<float> m_listSelectedVGuide = new List<float>();

        /// <summary>
        /// During a copy drag, the copy of the object the mouse took; the snapping measures from it.
        /// </summary>
        private ItiDrawObject m_itiPrevObjCopy;

        /// <summary>
        /// Lines of the virtual guide the running drag snapped to (set by ResizeObject): X, Y is
        /// the start, and Height (vertical) or Width (horizontal) holds the end coordinate.
        /// </summary>
        private RectangleF rtVirtualGuideHorizontal = RectangleF.Empty;
        private RectangleF rtVirtualGuideVertial = RectangleF.Empty;

        /// <summary>
        /// Kind of the shape the create mode createShap draws (Object > New shape).
        /// </summary>
        public ItiKindShape m_itiCreateShape;

        private ItiDocument m_pDocument;

        public ItiObjectView(ItiDocument itiDoc)
        {
            m_pDocument = itiDoc;
        }

        /// <summary>
        /// The page shown; another page drops the selection.
        /// </summary>
        public ItiDocument Document
        {
            get { return m_pDocument; }
            set
            {
                if (m_pDocument != value)
                {
                    ClearSelectObjectList(null, false);
                    m_listSelectedHGuide.Clear();
                    m_listSelectedVGuide.Clear();
                }
                m_pDocument = value;
            }
        }

        #region Conversions

        /// <summary>
        /// Zoom of the page being edited: the stamp dialog's while it is open, else the frame's.
        /// </summary>
        private static float CurrentZoom
        {
            get
            {
                PropSheet.ItiHankoDlg dlgHanko = ItiApp.HankoDlg;
                if (dlgHanko != null && dlgHanko.Document != null)
                    return dlgHanko.Document.m_fZoom;
                return ItiApp.MainFrame.Document.m_fZoom;
            }
        }

        /// <summary>
        /// Control pixels to work-area pixels at the current zoom (the caller takes off half the
        /// page for document units).
        /// </summary>
        public static PointF ConvertToLogicPixel(Point ptPhysical)
        {
            float fZoom = CurrentZoom;
            return new PointF(ptPhysical.X / fZoom, ptPhysical.Y / fZoom);
        }

        /// <summary>
        /// Back from ConvertToLogicPixel (pixel units) or ConvertToUnitPoint (1/72 inch units).
        /// </summary>
        public static PointF ConvertToPhysicPixel(PointF ptLogic)
        {
            float fScale = PhysicScale;
            return new PointF(ptLogic.X * fScale, ptLogic.Y * fScale);
        }

        public static Rectangle ConvertToPhysicPixel(RectangleF rtLogic)
        {
            float fScale = PhysicScale;
            return Rectangle.Round(new RectangleF(rtLogic.X * fScale, rtLogic.Y * fScale, rtLogic.Width * fScale, rtLogic.Height * fScale));
        }

        private static float PhysicScale
        {
            get { return ItiDocument.DisplaySystemPixelUnit ? CurrentZoom : CurrentZoom * ItiApp.ScreenResolution.X / 72f; }
        }

        #endregion

        #region Selection

        /// <summary>
        /// Selects obj; bAdd keeps the objects already selected.
        /// </summary>
        public void select_object(ItiDrawObject obj, bool bAdd)
        {
            if (!bAdd)
                ClearSelectObjectList(null, false);
            Select(obj);
        }

        /// <summary>
        /// Box round the regions of the objects (a group's region).
        /// </summary>
        public RectangleF CalcGroupRegion(List<ItiDrawObject> listObject)
        {
            RectangleF rtGroup = RectangleF.Empty;
            foreach (ItiDrawObject obj in listObject)
            {
                RectangleF rt = Normalize(obj.Region);
                rtGroup = rtGroup.IsEmpty ? rt : RectangleF.Union(rtGroup, rt);
            }
            return rtGroup;
        }

        /// <summary>
        /// Paste into a rect set: each line of the clipboard text becomes a text, the lines one
        /// under the other filling the set's area, and the texts take the place of the set.
        /// </summary>
        public void RectSetDlgFunction(object sender, ItiRectSet itiRectSet)
        {
            List<string> listLine = new List<string>();
            if (Clipboard.ContainsText())
            {
                foreach (string strLine in Clipboard.GetText().Replace("\r\n", "\n").Split('\n'))
                {
                    if (strLine.Length > 0)
                        listLine.Add(strLine);
                }
            }
            if (listLine.Count == 0)
                return;

            if (ItiApp.MainFrame != null)
                ItiUndoRedoAction.Add(Document, 0, int.MaxValue);

            ClearSelectObjectList(sender, false);
            RectangleF rtSet = Normalize(itiRectSet.Region);
            float fHeight = rtSet.Height / listLine.Count;
            for (int i = 0; i < listLine.Count; i++)
            {
                ItiRect itiRect = new ItiRect(Document);
                itiRect.Region = new RectangleF(rtSet.Left, rtSet.Top + fHeight * i, rtSet.Width, fHeight);
                itiRect.Text = listLine[i];
                Document.m_listObjects.Add(itiRect);
                Select(itiRect);
            }
            Document.m_listObjects.Remove(itiRectSet);
            Document.IsModified = true;
            Refresh(sender);
        }

        /// <summary>
        /// A click within 3 pixels of a guide selects it (guides show and are not locked).
        /// </summary>
        private bool SelectGuide(PointF pt)
        {
            float fTolerance = 3f / ScreenScale;
            foreach (float fX in Document.m_listVGuide)
            {
                if (Math.Abs(pt.X - fX) <= fTolerance)
                {
                    if (!m_listSelectedVGuide.Contains(fX))
                        m_listSelectedVGuide.Add(fX);
                    return true;
                }
            }
            foreach (float fY in Document.m_listHGuide)
            {
                if (Math.Abs(pt.Y - fY) <= fTolerance)
                {
                    if (!m_listSelectedHGuide.Contains(fY))
                        m_listSelectedHGuide.Add(fY);
                    return true;
                }
            }
            return false;
        }

        public override void On_LButtonDown(object sender, MouseEventArgs e)
        {
            if (Document == null || Document.BackgroundImage == null)
                return;

            bool bKeep = (Control.ModifierKeys & (Keys.Control | Keys.Shift)) != 0;
            if (!bKeep)
            {
                m_listSelectedHGuide.Clear();
                m_listSelectedVGuide.Clear();
            }
            PointF pt = ToDocument(e.Location);
            if (m_itiCreateOption == ItiEnumCreateOption.select && Document.m_bIsGuideOn && !Document.m_bLockGuid
                && GetObjectOnPoint(pt, sender, true, false, true) == null && SelectGuide(pt))
            {
                ClearSelectObjectList(sender, true);
                return;
            }
            base.On_LButtonDown(sender, e);
        }

        #endregion

        #region ItiViewBase

        protected override Bitmap BackgroundImage { get { return m_pDocument == null ? null : m_pDocument.BackgroundImage; } }
        protected override float Zoom { get { return m_pDocument.m_fZoom; } }
        protected override float BackgroundAngle { get { return m_pDocument.m_fAngle; } }
        protected override bool PrintBackground { get { return m_pDocument.m_bPrintBackImage; } }
        protected override Point WorkspaceLocation { get { return Point.Empty; } }
        protected override List<ItiDrawObject> Objects { get { return m_pDocument.m_listObjects; } }

        protected override RectangleF RegionOf(ItiDrawObject obj) { return obj.Region; }
        protected override void SetRegion(ItiDrawObject obj, RectangleF rt) { obj.Region = rt; }
        protected override void Mark(ItiDrawObject obj, bool bSelected) { obj.SetSelection = bSelected; }
        protected override bool IsOnObject(ItiDrawObject obj, PointF pt) { return obj.IsMouseOnObject(pt); }
        protected override ItiEnumResize HandleOf(ItiDrawObject obj, PointF pt, ref Cursor cursor) { return obj.IsMouseOnHandle(pt, ref cursor); }
        protected override void SetCreating(ItiDrawObject obj, bool bCreating) { obj.m_bIsCreating = bCreating; }
        protected override void SetCopying(ItiDrawObject obj, bool bCopying) { obj.SetCopying = bCopying; }
        protected override ItiDrawObject CopyOf(ItiDrawObject obj) { return (ItiDrawObject)obj.Clone(); }
        protected override void CancelResize(ItiDrawObject obj) { obj.CancelResize(); }

        protected override ItiDrawObject NewShape() { return new ItiShape(Document) { m_shape = m_itiCreateShape }; }
        protected override ItiDrawObject NewText() { return new ItiRect(Document); }

        protected override bool DragTo(object sender, PointF pt, int nMode)
        {
            return ResizeObject(sender, pt, nMode);
        }

        protected override void EndDrag(object sender, PointF pt)
        {
            ResizeObject(sender, pt, 1);
        }

        protected override void OnBeginDrag()
        {
            // One undo step for the whole drag, taken before anything changes.
            if (ItiApp.MainFrame != null)
                ItiUndoRedoAction.Add(Document, 0, int.MaxValue);

            // The virtual guides snap to the objects that stay.
            Document.m_lstNotSelected_Objects = Document.m_listObjects.FindAll(obj => !_selected_objects.Contains(obj));
            if (m_itiResizeState == ItiEnumResize.none)
            {
                foreach (ItiDrawObject obj in _selected_objects)
                    obj.m_bSnapOneself = true;
            }
        }

        protected override void OnCopyBegun(ItiDrawObject objGrabbedCopy)
        {
            m_itiPrevObjCopy = objGrabbedCopy;
        }

        protected override void OnEndDrag()
        {
            m_itiPrevObjCopy = null;
            rtVirtualGuideHorizontal = RectangleF.Empty;
            rtVirtualGuideVertial = RectangleF.Empty;
            Document.IsModified = true;
            if (ItiApp.MainFrame != null && ItiApp.MainFrame._iti6document != null)
                ItiApp.MainFrame._iti6document.IsModified = true;
        }

        /// <summary>
        /// A double click on a text opens the page's text editor over it.
        /// </summary>
        protected override void EditObject(object sender, ItiDrawObject obj)
        {
            if (!(obj is ItiRect) || ItiApp.MainFrame == null)
                return;
            ItiApp.MainFrame.TextEditor.Visible = true;
            ItiApp.MainFrame.TextEditor.Enabled = true;
            ItiApp.MainFrame.UpdateItiRectRegion();
            ItiApp.MainFrame.TextEditor.Focus();
        }

        protected override void DrawContent(object sender, Graphics graphics, bool bPrint, bool bPDF, RectangleF rtVisible)
        {
            Matrix mtxDoc = graphics.Transform;
            GraphicsUnit unit = graphics.PageUnit;
            float fPixel = 1f / ScreenScale;
            bool bGrid = !bPrint && Document.m_bIsGridOn && ItiApp.MainFrame != null && ItiApp.MainFrame._iti6document != null;

            if (bGrid && !Document.m_bIsGridOnTopOfObject)
                DrawGrid(graphics, fPixel);

            foreach (ItiDrawObject obj in Document.m_listObjects)
            {
                obj.Draw(sender, graphics, bPrint, bPDF);
                graphics.PageUnit = unit;
                graphics.Transform = mtxDoc;
            }

            if (bPrint)
                return;

            if (bGrid && Document.m_bIsGridOnTopOfObject)
                DrawGrid(graphics, fPixel);

            if (Document.m_bIsGuideOn)
            {
                SizeF szBack = Document.BackgroundImage.Size;
                foreach (float fX in Document.m_listVGuide)
                {
                    using (Pen pen = new Pen(m_listSelectedVGuide.Contains(fX) ? Color.Red : Color.DeepSkyBlue, fPixel))
                        graphics.DrawLine(pen, fX, -szBack.Height / 2, fX, szBack.Height * 3 / 2);
                }
                foreach (float fY in Document.m_listHGuide)
                {
                    using (Pen pen = new Pen(m_listSelectedHGuide.Contains(fY) ? Color.Red : Color.DeepSkyBlue, fPixel))
                        graphics.DrawLine(pen, -szBack.Width / 2, fY, szBack.Width * 3 / 2, fY);
                }
            }

            using (Pen pen = new Pen(Color.Magenta, fPixel))
            {
                if (!rtVirtualGuideVertial.IsEmpty)
                    graphics.DrawLine(pen, rtVirtualGuideVertial.X, rtVirtualGuideVertial.Y, rtVirtualGuideVertial.X, rtVirtualGuideVertial.Height);
                if (!rtVirtualGuideHorizontal.IsEmpty)
                    graphics.DrawLine(pen, rtVirtualGuideHorizontal.X, rtVirtualGuideHorizontal.Y, rtVirtualGuideHorizontal.Width, rtVirtualGuideHorizontal.Y);
            }
        }

        /// <summary>
        /// Dotted grid over the page at the frame's grid size (the one the snapping uses).
        /// </summary>
        private void DrawGrid(Graphics graphics, float fPixel)
        {
            SizeF szGrid = ItiApp.MainFrame._iti6document.m_ptGridSize;
            SizeF szBack = Document.BackgroundImage.Size;
            if (szGrid.Width <= 0 || szGrid.Height <= 0)
                return;
            using (Pen pen = new Pen(Document.m_colorGrid, fPixel))
            {
                pen.DashStyle = DashStyle.Dot;
                for (float fX = 0; fX <= szBack.Width; fX += szGrid.Width)
                    graphics.DrawLine(pen, fX, 0, fX, szBack.Height);
                for (float fY = 0; fY <= szBack.Height; fY += szGrid.Height)
                    graphics.DrawLine(pen, 0, fY, szBack.Width, fY);
            }
        }

        protected override void DrawSelectionOutline(ItiDrawObject obj, object sender, Graphics graphics, Matrix mtxDoc)
        {
            obj.DrawOutline(sender, graphics);
        }

        #endregion
    }
}
