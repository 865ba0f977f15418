using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FarPoint.Win.Spread;
using Selnodor.Objects;

namespace Selnodor
{
    /// <summary>
    /// Table data of a page. Column 0 of m_sheet holds each row's print flag (a check cell);
    /// the data columns follow from 1. Table links and label tables show the flagged rows.
    /// </summary>
    [Serializable()]
    internal class ItiTableView
    {
        /// <summary>
        /// Fixed columns of the table sheet.
        /// </summary>
        public enum ItiTableViewCol
        {
            selectflag = 0
        }

        public SheetView m_sheet;
        public SheetView m_sheetformula;
        /// <summary>
        /// File the data came from; with m_bTableDataLinked it is read again when the form is
        /// printed.
        /// </summary>
        public string m_szTableDataLinkPath = "";
        public bool m_bTableDataLinked;
        public int m_nTableDataLinkSheet;
        /// <summary>
        /// True when the first data row was taken as the column names (m_listHeader).
        /// </summary>
        public bool m_bSetHeader;
        public List<string> m_listHeader = new List<string>();
        public ItiTableEnterAction m_enterAction = ItiTableEnterAction.down;
        public bool m_bSetSeperator;
        public string m_strPortName = "";
        public string m_strPrinterName = "";

        public SheetView SheetView
        {
            get { return m_sheet; }
        }

        /// <summary>
        /// Row of the nOffset-th flagged row at or after nBeginRow (0 is the first); -1 when the
        /// table has fewer.
        /// </summary>
        internal int GetFlaggedRow(int nBeginRow, int nOffset)
        {
            if (m_sheet == null || nBeginRow < 0)
                return -1;
            for (int i = nBeginRow; i < m_sheet.RowCount; i++)
            {
                object flag = m_sheet.GetValue(i, (int)ItiTableViewCol.selectflag);
                if (flag is bool && (bool)flag && nOffset-- == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Reads a comma separated file into a new table sheet (sheet index and header are for
        /// workbooks and SetHeader). With bSelectAll every row gets its print flag.
        /// </summary>
        public bool MakeDataTable(string strPath, int nSheet, bool bSelectAll)
        {
            try
            {
                List<List<string>> rows = ReadCsv(File.ReadAllBytes(strPath));
                FillSheet(rows, bSelectAll);
                m_szTableDataLinkPath = strPath;
                m_nTableDataLinkSheet = nSheet;
                return true;
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads sheet m_nTableDataLinkSheet of an Excel workbook (xls or xlsx) into a new table
        /// sheet.
        /// </summary>
        public bool MakeExcelTable(string strPath)
        {
            try
            {
                List<List<string>> rows = new List<List<string>>();
                using (FileStream stream = File.Open(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (ExcelDataReader.IExcelDataReader reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                {
                    for (int i = 0; i < m_nTableDataLinkSheet && reader.NextResult(); i++)
                    {
                    }
                    while (reader.Read())
                    {
                        List<string> row = new List<string>();
                        for (int j = 0; j < reader.FieldCount; j++)
                            row.Add(Convert.ToString(reader.GetValue(j)));
                        rows.Add(row);
                    }
                }
                FillSheet(rows, true);
                m_szTableDataLinkPath = strPath;
                return true;
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Takes the first data row out as the column names, or puts them back as a row.
        /// </summary>
        public void SetHeader(bool bSetHeader)
        {
            if (m_sheet == null || bSetHeader == m_bSetHeader)
                return;

            if (bSetHeader)
            {
                m_listHeader.Clear();
                for (int j = 1; j < m_sheet.ColumnCount; j++)
                    m_listHeader.Add(Convert.ToString(m_sheet.GetValue(0, j)));
                ShiftRows(1);
                m_sheet.RowCount--;
            }
            else
            {
                m_sheet.RowCount++;
                ShiftRows(-1);
                for (int j = 1; j < m_sheet.ColumnCount; j++)
                    m_sheet.SetValue(0, j, j - 1 < m_listHeader.Count ? m_listHeader[j - 1] : null);
                m_sheet.SetValue(0, (int)ItiTableViewCol.selectflag, false);
                m_listHeader.Clear();
            }
            m_bSetHeader = bSetHeader;
        }

        /// <summary>
        /// Reads the table part of an old file: its data link, which is read again.
        /// </summary>
        public void ParsingItiXML(string strValue)
        {
            try
            {
                ItiObjectGeometry.ParseItiXml(strValue, (strTag, strTagValue) =>
                {
                    switch (strTag)
                    {
                        case "m_szTableDataLinkPath":
                            m_szTableDataLinkPath = strTagValue;
                            break;
                        case "m_bTableDataLinked":
                            m_bTableDataLinked = Convert.ToInt32(strTagValue) != 0;
                            break;
                        case "m_nTableDataLinkSheet":
                            m_nTableDataLinkSheet = Convert.ToInt32(strTagValue);
                            break;
                        case "m_bSetHeader":
                            m_bSetHeader = Convert.ToInt32(strTagValue) != 0;
                            break;
                    }
                });
                if (m_szTableDataLinkPath != "" && File.Exists(m_szTableDataLinkPath))
                {
                    bool bSetHeader = m_bSetHeader;
                    m_bSetHeader = false;
                    string strExtension = Path.GetExtension(m_szTableDataLinkPath).ToLower();
                    if (strExtension == ".csv" ? MakeDataTable(m_szTableDataLinkPath, m_nTableDataLinkSheet, true) : MakeExcelTable(m_szTableDataLinkPath))
                        SetHeader(bSetHeader);
                }
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// Moves every row by nShift upward (negative: downward), print flags included.
        /// </summary>
        private void ShiftRows(int nShift)
        {
            int nRows = m_sheet.RowCount;
            for (int n = 0; n < nRows; n++)
            {
                int i = nShift > 0 ? n : nRows - 1 - n;
                int nFrom = i + nShift;
                for (int j = 0; j < m_sheet.ColumnCount; j++)
                    m_sheet.SetValue(i, j, nFrom >= 0 && nFrom < nRows ? m_sheet.GetValue(nFrom, j) : null);
            }
        }

        private void FillSheet(List<List<string>> rows, bool bSelectAll)
        {
            int nColumns = 0;
            foreach (List<string> row in rows)
                nColumns = Math.Max(nColumns, row.Count);

            if (m_sheet != null)
                m_sheet.Dispose();
            m_sheet = new SheetView();
            m_sheet.RowCount = rows.Count;
            m_sheet.ColumnCount = Math.Min(nColumns, ItiDocument.MaxColumns - 1) + 1;
            for (int i = 0; i < rows.Count; i++)
            {
                m_sheet.Cells[i, (int)ItiTableViewCol.selectflag].CellType = new CustomCheckCellType();
                m_sheet.SetValue(i, (int)ItiTableViewCol.selectflag, bSelectAll);
                for (int j = 0; j < rows[i].Count && j + 1 < m_sheet.ColumnCount; j++)
                    m_sheet.SetValue(i, j + 1, rows[i][j]);
            }
            m_bSetHeader = false;
        }

        /// <summary>
        /// Splits comma separated text: quoted fields may hold commas, doubled quotes and line
        /// breaks. UTF-8 (with or without BOM) is read as such, other bytes as Shift_JIS.
        /// </summary>
        private static List<List<string>> ReadCsv(byte[] data)
        {
            string strText;
            try
            {
                strText = new UTF8Encoding(false, true).GetString(data);
            }
            catch (DecoderFallbackException)
            {
                strText = Encoding.GetEncoding(932).GetString(data);
            }
            strText = strText.TrimStart('\uFEFF');

            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool bQuoted = false;
            for (int i = 0; i < strText.Length; i++)
            {
                char c = strText[i];
                if (bQuoted)
                {
                    if (c == '"' && i + 1 < strText.Length && strText[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                        bQuoted = false;
                    else
                        field.Append(c);
                }
                else if (c == '"')
                    bQuoted = true;
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < strText.Length && strText[i + 1] == '\n')
                        i++;
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                    field.Append(c);
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
