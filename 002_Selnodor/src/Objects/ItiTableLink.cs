using System;
using System.Collections.Generic;
using System.Drawing;

namespace Selnodor.Objects
{
    /// <summary>
    /// Table of a form page that prints m_nNumRows flagged rows of the table data, from BeginRow
    /// on, one per table row. Its column j shows sheet column m_listSelectOrder[j] (1-based: the
    /// print flag is column 0) through the text m_listLinkRect[row * columns + j].
    /// m_listFieldOrder holds the order of all data columns.
    /// </summary>
    [Serializable()]
    internal class ItiTableLink : ItiDrawObject
    {
        public List<ItiRect> m_listLinkRect = new List<ItiRect>();
        public List<int> m_listSelectOrder = new List<int>();
        public List<int> m_listFieldOrder = new List<int>();
        public int m_nNumRows = 1;
        private int m_nBeginRow;

        public ItiTableLink(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public override bool CanRotate { get { return false; } }

        internal override void SetDocument(ItiDocument itiDoc)
        {
            base.SetDocument(itiDoc);
            foreach (ItiRect rect in m_listLinkRect)
                rect.SetDocument(itiDoc);
        }

        /// <summary>
        /// First table row shown. Setting it (also to the same value) fills every text with the
        /// field of its row; a row past the flagged rows shows nothing.
        /// </summary>
        public int BeginRow
        {
            get { return m_nBeginRow; }
            set
            {
                m_nBeginRow = value;
                int nColumns = m_listSelectOrder.Count;
                for (int i = 0; i < m_listLinkRect.Count && nColumns > 0; i++)
                {
                    ItiRect rect = m_listLinkRect[i];
                    rect.TableFieldIndex = m_listSelectOrder[i % nColumns];
                    rect.TableRowIndex = m_pDocument != null && m_pDocument.m_itiTable != null ? m_pDocument.m_itiTable.GetFlaggedRow(m_nBeginRow, i / nColumns) : -1;
                    rect.Refresh();
                }
            }
        }

        /// <summary>
        /// Makes one field text per row and shown column, and lays them out in the table.
        /// </summary>
        public void AssignCellLabel()
        {
            int nCount = m_nNumRows * m_listSelectOrder.Count;
            if (m_listLinkRect.Count > nCount)
                m_listLinkRect.RemoveRange(nCount, m_listLinkRect.Count - nCount);
            while (m_listLinkRect.Count < nCount)
                m_listLinkRect.Add(new ItiRect(null));
            for (int i = 0; i < m_listLinkRect.Count; i++)
            {
                ItiRect rect = m_listLinkRect[i];
                rect.SetDocument(m_pDocument);
                rect.TextMode = ItiRectTextMode.Field;
                rect.TableFieldIndex = m_listSelectOrder[i % m_listSelectOrder.Count];
                rect.Name = Name + "_" + (i / m_listSelectOrder.Count + 1).ToString() + "_" + (i % m_listSelectOrder.Count + 1).ToString();
            }
            LayoutCells();
        }

        /// <summary>
        /// Places the texts in a grid of equal cells over the table.
        /// </summary>
        private void LayoutCells()
        {
            int nColumns = m_listSelectOrder.Count;
            if (nColumns == 0 || m_nNumRows == 0)
                return;
            SizeF szCell = new SizeF(_Position.Width / nColumns, _Position.Height / m_nNumRows);
            for (int i = 0; i < m_listLinkRect.Count; i++)
                m_listLinkRect[i].Region = new RectangleF(_Position.Left + szCell.Width * (i % nColumns), _Position.Top + szCell.Height * (i / nColumns), szCell.Width, szCell.Height);
        }

        public override RectangleF Region
        {
            get { return base.Region; }
            set
            {
                base.Region = value;
                LayoutCells();
            }
        }

        public override void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            base.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, nIsMovingMode);
            LayoutCells();
        }

        public override void Refresh()
        {
            foreach (ItiRect rect in m_listLinkRect)
                rect.Refresh();
        }

        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (this.SetCopying)
                return;
            foreach (ItiRect rect in m_listLinkRect)
                rect.Draw(sender, graphics, bprint, bPreview);
            if (!bprint)
            {
                using (Pen pen = new Pen(FrameColor, 2))
                    graphics.DrawRectangle(pen, _Position.X, _Position.Y, _Position.Width, _Position.Height);
            }
        }

        /// <summary>
        /// Reads a table of an old file (CDrawBook): its position and size.
        /// </summary>
        public override bool ParsingItiXML(string strValue)
        {
            return ParseItiXmlGeometry(strValue, null);
        }
    }
}
