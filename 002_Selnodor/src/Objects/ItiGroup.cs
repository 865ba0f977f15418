using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Selnodor.Objects
{
    /// <summary>
    /// Objects joined into one. The members are not in the page list; each knows the group
    /// through m_itiGroupParent. Moving or resizing the group maps every member from the old box
    /// onto the new one, except while m_bChildResize is set, when the box is only recomputed from
    /// the members.
    /// </summary>
    [Serializable()]
    internal class ItiGroup : ItiDrawObject
    {
        public List<ItiDrawObject> m_listGroupObject = new List<ItiDrawObject>();
        /// <summary>
        /// Draws the dashed frame round the group.
        /// </summary>
        public bool m_bDrawOutLine = true;
        /// <summary>
        /// Set while the box is fitted to the members, so they are left where they are.
        /// </summary>
        [NonSerialized]
        public bool m_bChildResize;

        public ItiGroup(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public override bool CanRotate { get { return false; } }

        internal override void SetDocument(ItiDocument itiDoc)
        {
            base.SetDocument(itiDoc);
            foreach (ItiDrawObject itiObj in m_listGroupObject)
                itiObj.SetDocument(itiDoc);
        }

        public override RectangleF Region
        {
            get { return base.Region; }
            set
            {
                RectangleF rtOld = base.Region;
                base.Region = value;
                if (!m_bChildResize)
                    MapRegions(m_listGroupObject, rtOld, base.Region);
            }
        }

        public override void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            RectangleF rtOld = base.Region;
            base.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, nIsMovingMode);
            MapRegions(m_listGroupObject, rtOld, base.Region);
        }

        internal override void EndResize()
        {
            base.EndResize();
            foreach (ItiDrawObject itiObj in m_listGroupObject)
                itiObj.EndResize();
        }

        /// <summary>
        /// Maps each object's box from rtOld onto rtNew (also the cells of a label table).
        /// </summary>
        internal static void MapRegions(IEnumerable<ItiDrawObject> listObjects, RectangleF rtOld, RectangleF rtNew)
        {
            if (rtOld == rtNew)
                return;
            float fRateX = rtOld.Width != 0 ? rtNew.Width / rtOld.Width : 1;
            float fRateY = rtOld.Height != 0 ? rtNew.Height / rtOld.Height : 1;
            foreach (ItiDrawObject itiObj in listObjects)
            {
                RectangleF rt = itiObj.Region;
                itiObj.Region = new RectangleF(rtNew.Left + (rt.Left - rtOld.Left) * fRateX, rtNew.Top + (rt.Top - rtOld.Top) * fRateY, rt.Width * fRateX, rt.Height * fRateY);
            }
        }

        public override void Refresh()
        {
            foreach (ItiDrawObject itiObj in m_listGroupObject)
                itiObj.Refresh();
        }

        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            foreach (ItiDrawObject itiObj in m_listGroupObject)
                itiObj.Draw(sender, graphics, bprint, bPreview);

            if (bprint || !m_bDrawOutLine || this.SetCopying)
                return;
            DrawFrame(graphics, _Position, Color.FromArgb(147, 147, 147), DashStyle.Dash);
        }
    }
}
