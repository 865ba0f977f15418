using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

namespace Selnodor.Objects
{
    /// <summary>
    /// Text frame of a form page. Its text shows fixed text, a table field (TableFieldIndex of
    /// row TableRowIndex), a formula or a date (TextMode). A formula lives on the hidden formula
    /// sheet at row Index - 1, column 500 (499 inside a label table); FormulaText is the formula
    /// as the user wrote it with object names, Formula the same with those names turned into
    /// cell references. The text members are in the text part of this class.
    /// </summary>
    [Serializable()]
    internal partial class ItiRect : ItiDrawObject
    {
        /// <summary>
        /// Index kept by files of older versions; when above 0 it replaces Index on loading.
        /// </summary>
        public int m_nIndex;
        private string m_strFormulaText = "";

        public ItiRect(ItiDocument itiDoc)
            : base(itiDoc)
        {
            SetEmptyedDefaultFont();
        }

        /// <summary>
        /// Formula as the user wrote it, with object names.
        /// </summary>
        public string FormulaText
        {
            get { return m_strFormulaText == null ? "" : m_strFormulaText; }
            set { m_strFormulaText = value; }
        }

        /// <summary>
        /// FormulaText as written to the formula sheet: each name of a text of the page becomes
        /// its formula cell (SG, or SF in a label table, and the row Index). It is worked out on
        /// each read, so renamed and renumbered texts are followed.
        /// </summary>
        public string Formula
        {
            get { return MakeFormula(FormulaText); }
        }

        private string MakeFormula(string strFormulaText)
        {
            if (strFormulaText == "" || m_pDocument == null)
                return strFormulaText;

            string strFormula = strFormulaText;
            foreach (ItiDrawObject itiObj in m_pDocument.m_listObjects)
            {
                ItiRect rect = itiObj as ItiRect;
                if (rect == null || rect.Name == "")
                    continue;
                string strCell = (rect.IsInLabelTable ? ItiDocument.MaxLblColumnLabel : ItiDocument.MaxColumnLabel) + rect.Index.ToString();
                // A name followed by a digit is another name ("文字1" in "文字12").
                strFormula = Regex.Replace(strFormula, Regex.Escape(rect.Name) + @"(?!\d)", strCell);
            }
            return strFormula;
        }

        /// <summary>
        /// A field text takes the value of its table cell; a formula text writes its formula to
        /// the formula sheet, which sends the result back through the sheet's CellChanged; any
        /// other text writes its value there, for the formulas that name it.
        /// </summary>
        public override void Refresh()
        {
            if (m_pDocument == null)
                return;

            string strValue = GetFieldValue();
            if (TextMode == ItiRectTextMode.Field && strValue != null)
            {
                Text = strValue;
            }
            if (Index <= 0)
                return;
            FarPoint.Win.Spread.SheetView sheetFormula = ItiApp.IsProcessCommandLine ? ItiApp.fpSheetForFormula
                : (ItiApp.MainFrame != null ? ItiApp.MainFrame.SheetForFormula : null);
            if (sheetFormula == null)
                return;
            int nColumn = IsInLabelTable ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns;
            if (TextMode == ItiRectTextMode.Formula)
            {
                if (Formula != "")
                    sheetFormula.SetFormula(Index - 1, nColumn, Formula);
                return;
            }
            sheetFormula.SetFormula(Index - 1, nColumn, "");
            sheetFormula.SetValue(Index - 1, nColumn, TextMode == ItiRectTextMode.Date || m_strNumerical == "" ? Text : m_strNumerical);
        }

        /// <summary>
        /// Frame (screen only), filled in the colour of its state: overflowing text red, selected
        /// blue, otherwise green; then the text. The text part paints with the Graphics turned
        /// about the frame's center, in document units, FrameRect.Location being the frame's
        /// top-left corner.
        /// </summary>
        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (m_pDocument == null || this.SetCopying)
                return;

            GraphicsContainer container = BeginRotated(graphics);
            if (!bprint)
            {
                // Half-faded while it is dragged or created.
                int nAlpha = ((!rtOldRegion.Location.IsEmpty || !rtOldRegion.Size.IsEmpty) && this.SetSelection) || m_bIsCreating ? 200 : 255;
                bool bOverflow = ((!IsFixCharNum && (m_rtTxtBound.Width > _szfsize.Width || m_rtTxtBound.Height > _szfsize.Height)) || (IsFixCharNum && m_bIsOverflow)) && Text.Length > 0;
                Color rectTxtColor = ItiHankoRect.ItiTxtColor[this.SetSelection ? 2 : (bOverflow ? 0 : 1)];
                RectangleF rtFrame = FrameRect;
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(nAlpha, rectTxtColor)))
                    graphics.FillRectangle(brush, rtFrame);
                using (Pen pen = new Pen(Color.FromArgb(nAlpha, FrameColor)))
                    graphics.DrawRectangle(pen, rtFrame.X, rtFrame.Y, rtFrame.Width, rtFrame.Height);
            }
            DrawWrite(sender, graphics, bprint, bPreview);
            graphics.EndContainer(container);
        }

        public override object Clone()
        {
            ItiRect copyRect = (ItiRect)base.Clone();
            // The default font is not serialized.
            copyRect.SetEmptyedDefaultFont();
            return copyRect;
        }

        /// <summary>
        /// Reads a text frame of an old file (CDrawRect): its position and size.
        /// </summary>
        public override bool ParsingItiXML(string strItiRect)
        {
            return ParseItiXmlGeometry(strItiRect, null);
        }
    }
}
