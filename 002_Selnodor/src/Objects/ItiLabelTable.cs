using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Selnodor.Objects
{
    /// <summary>
    /// Label sheet: a grid of m_nNumRows x m_nNumColumns equal cells (m_hMargin and m_vMargin
    /// apart), each printing one flagged row of the table data with the same objects. The object
    /// lists hold the objects of every cell, cell by cell (cell k = row * columns + column), the
    /// same number per cell.
    /// In EDITING state the objects of cell (ForcedRowIdx, ForcedColIdx) are also on the page,
    /// as NewCell* lists, where they are edited like other objects; going back to NORMAL takes
    /// them off the page and copies them into every cell again.
    /// </summary>
    [Serializable()]
    internal class ItiLabelTable : ItiDrawObject
    {
        public enum ItiLabelTableState
        {
            NORMAL,
            EDITING
        }

        public ItiLabelTableState _state = ItiLabelTableState.NORMAL;
        public List<ItiRect> m_listRects = new List<ItiRect>();
        public List<ItiCheck> m_listChecks = new List<ItiCheck>();
        public List<ItiImage> m_listImages = new List<ItiImage>();
        public List<ItiShape> m_listShapes = new List<ItiShape>();
        public List<ItiQRCode> m_listQrcode = new List<ItiQRCode>();
        private List<ItiRect> m_listNewCellRects = new List<ItiRect>();
        private List<ItiCheck> m_listNewCellChecks = new List<ItiCheck>();
        private List<ItiImage> m_listNewCellImages = new List<ItiImage>();
        private List<ItiShape> m_listNewCellShapes = new List<ItiShape>();
        private List<ItiQRCode> m_listNewCellQrcode = new List<ItiQRCode>();
        public int m_nNumRows = 1;
        public int m_nNumColumns = 1;
        public float m_hMargin;
        public float m_vMargin;
        private int m_nForcedRowIdx;
        private int m_nForcedColIdx;
        private int m_nBeginRow;

        public ItiLabelTable(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public List<ItiRect> NewCellRects { get { return m_listNewCellRects; } }
        public List<ItiCheck> NewCellChecks { get { return m_listNewCellChecks; } }
        public List<ItiImage> NewCellImages { get { return m_listNewCellImages; } }
        public List<ItiShape> NewCellShapes { get { return m_listNewCellShapes; } }
        public List<ItiQRCode> NewCellQrcode { get { return m_listNewCellQrcode; } }

        /// <summary>
        /// Row and column of the cell edited in EDITING state.
        /// </summary>
        public int ForcedRowIdx
        {
            get { return m_nForcedRowIdx; }
            set { m_nForcedRowIdx = value; }
        }

        public int ForcedColIdx
        {
            get { return m_nForcedColIdx; }
            set { m_nForcedColIdx = value; }
        }

        public override bool CanRotate { get { return false; } }

        private int CellCount { get { return Math.Max(1, m_nNumRows * m_nNumColumns); } }

        /// <summary>
        /// The object lists of the cells, one per kind.
        /// </summary>
        private IReadOnlyList<ItiDrawObject>[] CellLists
        {
            get { return new IReadOnlyList<ItiDrawObject>[] { m_listRects, m_listChecks, m_listImages, m_listShapes, m_listQrcode }; }
        }

        /// <summary>
        /// Every object of every cell, kind by kind.
        /// </summary>
        private IEnumerable<ItiDrawObject> CellObjects
        {
            get { return CellLists.SelectMany(list => list); }
        }

        /// <summary>
        /// Switches between editing the forced cell on the page and the copied cells.
        /// </summary>
        public ItiLabelTableState State
        {
            get { return _state; }
            set
            {
                if (value == _state)
                    return;
                int nCell = m_nForcedRowIdx * m_nNumColumns + m_nForcedColIdx;
                if (value == ItiLabelTableState.EDITING)
                {
                    BeginEdit(m_listRects, m_listNewCellRects, nCell);
                    BeginEdit(m_listChecks, m_listNewCellChecks, nCell);
                    BeginEdit(m_listImages, m_listNewCellImages, nCell);
                    BeginEdit(m_listShapes, m_listNewCellShapes, nCell);
                    BeginEdit(m_listQrcode, m_listNewCellQrcode, nCell);
                }
                else
                {
                    EndEdit(m_listRects, m_listNewCellRects, nCell);
                    EndEdit(m_listChecks, m_listNewCellChecks, nCell);
                    EndEdit(m_listImages, m_listNewCellImages, nCell);
                    EndEdit(m_listShapes, m_listNewCellShapes, nCell);
                    EndEdit(m_listQrcode, m_listNewCellQrcode, nCell);
                }
                _state = value;
                if (value == ItiLabelTableState.NORMAL)
                {
                    AssignCellLabel();
                    BeginRow = m_nBeginRow;
                }
            }
        }

        private void BeginEdit<T>(List<T> listCells, List<T> listNewCell, int nCell) where T : ItiDrawObject
        {
            listNewCell.Clear();
            int nPerCell = listCells.Count / CellCount;
            if (nCell >= 0 && (nCell + 1) * nPerCell <= listCells.Count)
                listNewCell.AddRange(listCells.GetRange(nCell * nPerCell, nPerCell));
            foreach (T itiObj in listNewCell)
            {
                if (m_pDocument != null && !m_pDocument.m_listObjects.Contains(itiObj))
                    m_pDocument.m_listObjects.Add(itiObj);
            }
        }

        private void EndEdit<T>(List<T> listCells, List<T> listNewCell, int nCell) where T : ItiDrawObject
        {
            if (m_pDocument != null)
            {
                foreach (T itiObj in listNewCell)
                    m_pDocument.m_listObjects.Remove(itiObj);
            }
            listCells.Clear();
            PointF ptEdited = GetCellRect(nCell).Location;
            for (int k = 0; k < CellCount; k++)
            {
                PointF ptCell = GetCellRect(k).Location;
                foreach (T itiObj in listNewCell)
                {
                    T itiCell = itiObj;
                    if (k != nCell)
                    {
                        itiCell = (T)itiObj.Clone();
                        RectangleF rt = itiObj.Region;
                        itiCell.Region = new RectangleF(rt.X + ptCell.X - ptEdited.X, rt.Y + ptCell.Y - ptEdited.Y, rt.Width, rt.Height);
                    }
                    itiCell.SetSelection = false;
                    listCells.Add(itiCell);
                }
            }
            listNewCell.Clear();
        }

        /// <summary>
        /// Box of cell k (row * columns + column).
        /// </summary>
        public RectangleF GetCellRect(int nCell)
        {
            int nColumns = Math.Max(1, m_nNumColumns), nRows = Math.Max(1, m_nNumRows);
            SizeF szCell = new SizeF((_Position.Width - m_hMargin * (nColumns - 1)) / nColumns, (_Position.Height - m_vMargin * (nRows - 1)) / nRows);
            return new RectangleF(_Position.X + (szCell.Width + m_hMargin) * (nCell % nColumns), _Position.Y + (szCell.Height + m_vMargin) * (nCell / nColumns), szCell.Width, szCell.Height);
        }

        /// <summary>
        /// Labels printed on one page: one per cell, none when the cells are empty.
        /// </summary>
        public int GetPrintableRectsPerPage()
        {
            return CellObjects.Any() ? CellCount : 0;
        }

        /// <summary>
        /// Marks the cell objects as label objects of this page and numbers them kind by kind
        /// (a text's number is its formula row, column 499).
        /// </summary>
        public void AssignCellLabel()
        {
            foreach (IReadOnlyList<ItiDrawObject> list in CellLists)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].SetDocument(m_pDocument);
                    list[i].IsInLabelTable = true;
                    list[i].Index = i + 1;
                }
            }
        }

        /// <summary>
        /// First table row printed. Setting it (also to the same value) gives cell k the k-th
        /// flagged row from there and refreshes the cell objects.
        /// </summary>
        public int BeginRow
        {
            get { return m_nBeginRow; }
            set
            {
                m_nBeginRow = value;
                foreach (IReadOnlyList<ItiDrawObject> list in CellLists)
                {
                    int nPerCell = list.Count / CellCount;
                    for (int i = 0; i < list.Count && nPerCell > 0; i++)
                    {
                        list[i].TableRowIndex = m_pDocument != null && m_pDocument.m_itiTable != null ? m_pDocument.m_itiTable.GetFlaggedRow(m_nBeginRow, i / nPerCell) : -1;
                        list[i].Refresh();
                    }
                }
            }
        }

        internal override void SetDocument(ItiDocument itiDoc)
        {
            base.SetDocument(itiDoc);
            foreach (ItiDrawObject itiObj in CellObjects)
                itiObj.SetDocument(itiDoc);
        }

        public override RectangleF Region
        {
            get { return base.Region; }
            set
            {
                RectangleF rtOld = base.Region;
                base.Region = value;
                ItiGroup.MapRegions(CellObjects, rtOld, base.Region);
            }
        }

        public override void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            RectangleF rtOld = base.Region;
            base.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, nIsMovingMode);
            ItiGroup.MapRegions(CellObjects, rtOld, base.Region);
        }

        public override void Refresh()
        {
            foreach (ItiDrawObject itiObj in CellObjects)
                itiObj.Refresh();
        }

        /// <summary>
        /// The cell objects (those on the page while editing are drawn by the view) and, on
        /// screen, the cell frames.
        /// </summary>
        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (this.SetCopying)
                return;
            foreach (ItiDrawObject itiObj in CellObjects)
            {
                if (_state != ItiLabelTableState.EDITING || m_pDocument == null || !m_pDocument.m_listObjects.Contains(itiObj))
                    itiObj.Draw(sender, graphics, bprint, bPreview);
            }
            if (bprint)
                return;
            using (Pen pen = new Pen(FrameColor))
            {
                pen.DashStyle = DashStyle.Dash;
                for (int k = 0; k < CellCount; k++)
                {
                    RectangleF rt = GetCellRect(k);
                    graphics.DrawRectangle(pen, rt.X, rt.Y, rt.Width, rt.Height);
                }
                pen.DashStyle = DashStyle.Solid;
                if (_state == ItiLabelTableState.EDITING)
                {
                    RectangleF rt = GetCellRect(m_nForcedRowIdx * m_nNumColumns + m_nForcedColIdx);
                    graphics.DrawRectangle(Pens.Orange, rt.X, rt.Y, rt.Width, rt.Height);
                }
            }
        }
    }
}
