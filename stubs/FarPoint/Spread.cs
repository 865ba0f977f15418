// Stand-in for FarPoint Spread for Windows Forms (FarPoint.Win.Spread), written from the calls Selnodor makes.
// SheetView is a sheet of cells (value, formula, cell type) with row/column counts, selection and active row;
// every change recalculates the formula cells (FarPoint/Formula.cs) and raises CellChanged for each cell whose
// value changed. FpSpread is a control that holds the sheets.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    public delegate void SheetViewEventHandler(object sender, SheetViewEventArgs e);

    public class SheetViewEventArgs : EventArgs
    {
        public SheetViewEventArgs(int row, int column, int rowCount, int columnCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }
    }

    /// <summary>
    /// Look of a cell handed to the cell types; the sheet keeps no styles.
    /// </summary>
    [Serializable]
    public class Appearance
    {
    }

    [Serializable]
    internal class SheetCell
    {
        public object m_value;
        public string m_strFormula;
        public BaseCellType m_cellType;
        [NonSerialized]
        public Func<object> m_formula;
        [NonSerialized]
        public List<long> m_listRefs;
    }

    [Serializable]
    public class SheetView : IDisposable
    {
        private int m_nRowCount = 500;
        private int m_nColumnCount = 20;
        private int m_nActiveRow;
        private Dictionary<long, SheetCell> m_cells = new Dictionary<long, SheetCell>();
        private List<CellRange> m_listSelection = new List<CellRange>();
        // Keys of the cells that hold a formula, in row order.
        private SortedSet<long> m_formulaCells = new SortedSet<long>();
        // For each cell, the formula cells that read it; null when a formula changed.
        [NonSerialized]
        private Dictionary<long, List<long>> m_readers;
        // The running recalculation: the changed cells and the formula cells to work out, the values worked
        // out, and the formula cells being worked out (a cycle).
        [NonSerialized]
        private HashSet<long> m_calcDirty;
        [NonSerialized]
        private Dictionary<long, object> m_calcDone;
        [NonSerialized]
        private HashSet<long> m_calcBusy;

        [field: NonSerialized]
        public event SheetViewEventHandler CellChanged;

        public int RowCount
        {
            get { return m_nRowCount; }
            set { m_nRowCount = Math.Max(0, value); DropOutside(); }
        }

        public int ColumnCount
        {
            get { return m_nColumnCount; }
            set { m_nColumnCount = Math.Max(0, value); DropOutside(); }
        }

        public Rows Rows
        {
            get { return new Rows(this); }
        }

        public Cells Cells
        {
            get { return new Cells(this); }
        }

        public int ActiveRowIndex
        {
            get { return m_nActiveRow; }
            set { m_nActiveRow = value; }
        }

        public object GetValue(int row, int column)
        {
            SheetCell cell = FindCell(row, column);
            object value = cell == null ? null : cell.m_value;
            return value is FormulaError ? value.ToString() : value;
        }

        /// <summary>
        /// Sets a plain value; a formula the cell held is dropped.
        /// </summary>
        public void SetValue(int row, int column, object value)
        {
            SheetCell cell = GetCell(row, column);
            if (cell == null)
            {
                return;
            }
            List<long> listChanged = new List<long>();
            if (cell.m_strFormula != null || !Equals(cell.m_value, value))
            {
                listChanged.Add(Key(row, column));
            }
            SetCellFormula(row, column, cell, null);
            cell.m_value = value;
            Recalculate(listChanged);
        }

        public string GetFormula(int row, int column)
        {
            SheetCell cell = FindCell(row, column);
            return cell == null || cell.m_strFormula == null ? "" : cell.m_strFormula;
        }

        /// <summary>
        /// Sets an Excel-style formula ("A1+B1*2", a leading '=' is allowed); "" leaves the cell a plain value.
        /// A formula that does not parse throws and leaves the cell as it was.
        /// </summary>
        public void SetFormula(int row, int column, string formula)
        {
            SheetCell cell = GetCell(row, column);
            if (cell == null)
            {
                return;
            }
            SetCellFormula(row, column, cell, string.IsNullOrEmpty(formula) ? null : formula);
            Recalculate(new List<long>(), Key(row, column));
        }

        public BaseCellType GetCellType(int row, int column)
        {
            SheetCell cell = FindCell(row, column);
            return cell == null ? null : cell.m_cellType;
        }

        internal void SetCellType(int row, int column, BaseCellType cellType)
        {
            SheetCell cell = GetCell(row, column);
            if (cell != null)
            {
                cell.m_cellType = cellType;
            }
        }

        public void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            m_listSelection.Add(new CellRange(row, column, rowCount, columnCount));
        }

        public void SetActiveCell(int row, int column, bool clearSelection)
        {
            m_nActiveRow = row;
            if (clearSelection)
            {
                m_listSelection.Clear();
            }
        }

        /// <summary>
        /// Empties the values and formulas of the block; without dataOnly the cell types go too.
        /// </summary>
        public void ClearRange(int row, int column, int rowCount, int columnCount, bool dataOnly)
        {
            List<long> listChanged = new List<long>();
            foreach (long key in m_cells.Keys.ToList())
            {
                int nRow = (int)(key >> 32), nCol = (int)key;
                if (nRow < row || nRow >= row + rowCount || nCol < column || nCol >= column + columnCount)
                {
                    continue;
                }
                SheetCell cell = m_cells[key];
                if (cell.m_value != null)
                {
                    listChanged.Add(key);
                }
                cell.m_value = null;
                SetCellFormula(nRow, nCol, cell, null);
                if (!dataOnly)
                {
                    m_cells.Remove(key);
                }
            }
            Recalculate(listChanged);
        }

        /// <summary>
        /// A deep copy of the cells; handlers of CellChanged are not copied.
        /// </summary>
        public SheetView Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return (SheetView)formatter.Deserialize(stream);
            }
        }

        public void Dispose()
        {
            m_cells.Clear();
            m_formulaCells.Clear();
            m_readers = null;
            m_listSelection.Clear();
            CellChanged = null;
        }

        /// <summary>
        /// Value of a cell as a formula reads it: a formula cell is worked out first.
        /// </summary>
        internal object ReadCell(int row, int column)
        {
            if (row < 0 || row >= m_nRowCount || column < 0 || column >= m_nColumnCount)
            {
                return FormulaError.Ref;
            }
            long key = Key(row, column);
            SheetCell cell;
            if (!m_cells.TryGetValue(key, out cell))
            {
                return null;
            }
            return m_calcDirty != null && m_calcDirty.Contains(key) && cell.m_strFormula != null ? Calculate(key, cell) : cell.m_value;
        }

        private object Calculate(long key, SheetCell cell)
        {
            object value;
            if (m_calcDone.TryGetValue(key, out value))
            {
                return value;
            }
            if (!m_calcBusy.Add(key))
            {
                return FormulaError.Ref;
            }
            value = Parsed(cell).m_formula();
            m_calcBusy.Remove(key);
            m_calcDone[key] = value;
            return value;
        }

        // A formula cell of a deserialized sheet is parsed when first needed.
        private SheetCell Parsed(SheetCell cell)
        {
            if (cell.m_formula == null)
            {
                cell.m_formula = FormulaBuilder.Parse(this, cell.m_strFormula, out cell.m_listRefs);
            }
            return cell;
        }

        /// <summary>
        /// Works out again the formula cell keyFormula (if any) and every formula cell that reads a cell of
        /// listChanged, directly or through other formula cells; then raises CellChanged for each cell in
        /// listChanged and each formula cell whose value changed.
        /// </summary>
        private void Recalculate(List<long> listChanged, long keyFormula = -1)
        {
            if (m_readers == null)
            {
                m_readers = new Dictionary<long, List<long>>();
                foreach (long key in m_formulaCells)
                {
                    foreach (long keyRead in Parsed(m_cells[key]).m_listRefs)
                    {
                        if (!m_readers.ContainsKey(keyRead))
                        {
                            m_readers.Add(keyRead, new List<long>());
                        }
                        m_readers[keyRead].Add(key);
                    }
                }
            }
            m_calcDirty = new HashSet<long>(listChanged);
            m_calcDirty.Add(keyFormula);
            Queue<long> queue = new Queue<long>(m_calcDirty);
            while (queue.Count > 0)
            {
                List<long> listReaders;
                if (m_readers.TryGetValue(queue.Dequeue(), out listReaders))
                {
                    foreach (long key in listReaders)
                    {
                        if (m_calcDirty.Add(key))
                        {
                            queue.Enqueue(key);
                        }
                    }
                }
            }
            m_calcDone = new Dictionary<long, object>();
            m_calcBusy = new HashSet<long>();
            try
            {
                foreach (long key in m_formulaCells.Where(m_calcDirty.Contains))
                {
                    SheetCell cell = m_cells[key];
                    object value = Calculate(key, cell);
                    if (!Equals(value, cell.m_value))
                    {
                        cell.m_value = value;
                        if (!listChanged.Contains(key))
                        {
                            listChanged.Add(key);
                        }
                    }
                }
            }
            finally
            {
                m_calcDirty = null;
                m_calcDone = null;
                m_calcBusy = null;
            }
            foreach (long key in listChanged)
            {
                if (CellChanged != null)
                {
                    CellChanged(this, new SheetViewEventArgs((int)(key >> 32), (int)key, 1, 1));
                }
            }
        }

        // A formula that does not parse throws before the cell changes.
        private void SetCellFormula(int row, int column, SheetCell cell, string formula)
        {
            Func<object> node = formula == null ? null : FormulaBuilder.Parse(this, formula, out cell.m_listRefs);
            if (formula != null || cell.m_strFormula != null)
            {
                m_readers = null;
            }
            cell.m_formula = node;
            cell.m_strFormula = formula;
            if (formula == null)
            {
                m_formulaCells.Remove(Key(row, column));
            }
            else
            {
                m_formulaCells.Add(Key(row, column));
            }
        }

        internal static long Key(int row, int column)
        {
            return ((long)row << 32) | (uint)column;
        }

        private SheetCell FindCell(int row, int column)
        {
            SheetCell cell;
            return m_cells.TryGetValue(Key(row, column), out cell) ? cell : null;
        }

        // null outside the sheet: writes there are ignored.
        private SheetCell GetCell(int row, int column)
        {
            if (row < 0 || row >= m_nRowCount || column < 0 || column >= m_nColumnCount)
            {
                return null;
            }
            SheetCell cell = FindCell(row, column);
            if (cell == null)
            {
                cell = new SheetCell();
                m_cells.Add(Key(row, column), cell);
            }
            return cell;
        }

        private void DropOutside()
        {
            foreach (long key in m_cells.Keys.Where(k => (k >> 32) >= m_nRowCount || (int)k >= m_nColumnCount).ToList())
            {
                m_cells.Remove(key);
                m_formulaCells.Remove(key);
                m_readers = null;
            }
        }
    }

    public class Rows
    {
        private SheetView m_sheet;

        internal Rows(SheetView sheet)
        {
            m_sheet = sheet;
        }

        public int Count
        {
            get { return m_sheet.RowCount; }
        }
    }

    public class Cells
    {
        private SheetView m_sheet;

        internal Cells(SheetView sheet)
        {
            m_sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(m_sheet, row, column); }
        }
    }

    public class Cell
    {
        private SheetView m_sheet;
        private int m_nRow;
        private int m_nColumn;

        internal Cell(SheetView sheet, int row, int column)
        {
            m_sheet = sheet;
            m_nRow = row;
            m_nColumn = column;
        }

        public BaseCellType CellType
        {
            get { return m_sheet.GetCellType(m_nRow, m_nColumn); }
            set { m_sheet.SetCellType(m_nRow, m_nColumn, value); }
        }
    }

    /// <summary>
    /// The spread: a control that holds its sheets (the program never puts one on screen).
    /// </summary>
    public class FpSpread : Control
    {
        public FpSpread()
        {
            Sheets = new Collection<SheetView>();
        }

        public Collection<SheetView> Sheets { get; private set; }
    }
}

namespace FarPoint.Win.Spread.Model
{
    [Serializable]
    public class CellRange
    {
        public readonly int Row;
        public readonly int Column;
        public readonly int RowCount;
        public readonly int ColumnCount;

        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            Row = row;
            Column = column;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }
    }
}

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>
    /// A cell type keeps no state of its own, so its serialized form is empty.
    /// </summary>
    [Serializable]
    public abstract class BaseCellType : ISerializable
    {
        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctx)
        {
        }

        /// <summary>
        /// What lies at (x, y) of the cell that reacts to a click; null for nothing.
        /// </summary>
        public virtual object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            return null;
        }

        /// <summary>
        /// The control that edits the cell; null for none.
        /// </summary>
        public virtual Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            return null;
        }
    }

    /// <summary>
    /// A cell holding a bool; the grid shows it as a check box.
    /// </summary>
    [Serializable]
    public class CheckBoxCellType : BaseCellType
    {
    }
}

// Namespaces the files import without using a type of them.
namespace FarPoint.Excel
{
    internal static class NamespaceMarker
    {
    }
}

namespace FarPoint.Win.Spread.SheetViewSerializable
{
    internal static class NamespaceMarker
    {
    }
}
