using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Selnodor.Objects;

namespace Selnodor
{
    /// <summary>
    /// View of the stamp dialog (ItiHankoDlg) over its ItiHankoDocument: paints the background,
    /// the stamp's style (m_hankoStyle) and the objects, and turns the workspace's mouse events
    /// into selection, moves, resizes and new objects (the shared part is ItiViewBase). The stamp
    /// objects place themselves with transforms appended to the caller's, so they are painted
    /// through ItiViewBase.DrawBuffered; their handles are drawn in workspace pixels.
    /// </summary>
    public class ItiHankoView : ItiViewBase<ItiHankoDrawObject>
    {
        /// <summary>
        /// Read by the dialog's Esc: while set, Esc leaves the selection's size as it is.
        /// </summary>
        public bool bIsTextureResize = false;

        /// <summary>
        /// Whether the print area was read and compared; the dialog clears it on loading.
        /// </summary>
        public bool bIsGot_print_area_info = false;

        public ItiHankoDocument Document;

        public ItiHankoView(ItiHankoDocument itiDoc)
        {
            Document = itiDoc;
        }

        private static PropSheet.ItiHankoDlg Dialog
        {
            get { return ItiApp.HankoDlg; }
        }

        protected override Bitmap BackgroundImage { get { return Document == null ? null : Document.BackgroundImage; } }
        protected override float Zoom { get { return Document.m_fZoom; } }
        protected override float BackgroundAngle { get { return Document.m_fAngle; } }
        protected override bool PrintBackground { get { return Document.m_bPrintBackImage; } }
        protected override Point WorkspaceLocation { get { return Dialog != null ? Dialog.WorkspaceLocation : Point.Empty; } }
        protected override List<ItiHankoDrawObject> Objects { get { return Document.m_listObjects; } }

        protected override RectangleF RegionOf(ItiHankoDrawObject obj) { return obj.Region; }
        protected override void SetRegion(ItiHankoDrawObject obj, RectangleF rt) { obj.Region = rt; }
        protected override void Mark(ItiHankoDrawObject obj, bool bSelected) { obj.SetSelection = bSelected; }
        protected override ItiEnumResize HandleOf(ItiHankoDrawObject obj, PointF pt, ref Cursor cursor) { return obj.IsMouseOnHandle(pt, ref cursor); }
        protected override void SetCreating(ItiHankoDrawObject obj, bool bCreating) { obj.m_bIsCreating = bCreating; }
        protected override void SetCopying(ItiHankoDrawObject obj, bool bCopying) { obj.SetCopying = bCopying; }
        protected override ItiHankoDrawObject CopyOf(ItiHankoDrawObject obj) { return (ItiHankoDrawObject)obj.Clone(); }
        protected override void CancelResize(ItiHankoDrawObject obj) { obj.CancelResize(); }

        /// <summary>
        /// The stamp objects test their box (none of them overrides IsMouseOnObject).
        /// </summary>
        protected override bool IsOnObject(ItiHankoDrawObject obj, PointF pt)
        {
            return Normalize(obj.Region).Contains(pt);
        }

        protected override ItiHankoDrawObject NewShape() { return new ItiHankoShape(Document); }
        protected override ItiHankoDrawObject NewText() { return new ItiHankoRect(Document); }

        /// <summary>
        /// Moves, resizes or rotates every selected object that is not locked; an object being
        /// drawn takes its box from the view.
        /// </summary>
        protected override bool DragTo(object sender, PointF pt, int nMode)
        {
            foreach (ItiHankoDrawObject obj in _selected_objects)
            {
                if (obj.SetLockRegion || obj.m_bIsCreating)
                    continue;
                obj.Resize(m_itiResizeState, m_ptLBtnDown, pt, nMode);
            }
            return true;
        }

        protected override void EndDrag(object sender, PointF pt)
        {
            foreach (ItiHankoDrawObject obj in _selected_objects)
                obj.EndResize();
        }

        protected override void OnSelectionChanged()
        {
            PropSheet.ItiHankoDlg dlg = Dialog;
            if (dlg == null)
                return;
            if (ObjectCount > 0)
                dlg.ShowProperty();
            else
                dlg.ClearProperty();
            dlg.UpdateToolStrip();
        }

        /// <summary>
        /// A double click on a text opens the text tab for typing.
        /// </summary>
        protected override void EditObject(object sender, ItiHankoDrawObject obj)
        {
            PropSheet.ItiHankoDlg dlg = Dialog;
            if (!(obj is ItiHankoRect) || dlg == null)
                return;
            dlg.tabProperty.SelectedIndex = 2;
            dlg.txtInputMain.Focus();
        }

        protected override void DrawContent(object sender, Graphics graphics, bool bPrint, bool bPDF, RectangleF rtVisible)
        {
            DrawBuffered(graphics, rtVisible, bPrint, g =>
            {
                Matrix mtx = g.Transform;
                if (Document.m_hankoStyle != null)
                {
                    Document.m_hankoStyle.Draw(sender, g, bPrint, bPDF);
                    g.Transform = mtx;
                }
                foreach (ItiHankoDrawObject obj in Document.m_listObjects)
                {
                    obj.Draw(sender, g, bPrint, bPDF);
                    g.PageUnit = GraphicsUnit.Pixel;
                    g.Transform = mtx;
                }
            });
        }

        protected override void DrawSelectionOutline(ItiHankoDrawObject obj, object sender, Graphics graphics, Matrix mtxDoc)
        {
            // The stamp objects place their handles in workspace pixels themselves.
            graphics.ResetTransform();
            obj.DrawOutline(sender, graphics);
        }
    }
}
