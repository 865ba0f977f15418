using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FarPoint.Win.Spread;
using Xunit;

namespace Selnodor.Tests
{
    /// <summary>
    /// The hidden formula sheet of ItiApp (501 x 2001): the object with Index n keeps its value in row n - 1,
    /// column 500 (SG in A1 terms); a formula object's cell reads the others, and SheetFormula_CellChanged
    /// copies the new value of each changed formula cell into its ItiRect.
    /// </summary>
    public class FormulaSheetTests
    {
        private static SheetView NewFormulaSheet()
        {
            SheetView sheet = new SheetView();
            sheet.ColumnCount = 501;
            sheet.RowCount = 2001;
            return sheet;
        }

        [Fact]
        public void FormulaCell_RecalculatedAndReported_WhenCellItReadsChanges()
        {
            SheetView sheet = NewFormulaSheet();
            sheet.SetValue(0, 500, "120");
            sheet.SetValue(1, 500, "3");
            sheet.SetFormula(2, 500, "SG1*SG2");
            sheet.SetFormula(3, 500, "SG3/(SG2-1)");
            List<string> listChanged = new List<string>();
            sheet.CellChanged += (sender, e) => listChanged.Add(e.Row + "," + e.Column + "=" + sheet.GetValue(e.Row, e.Column));

            sheet.SetValue(1, 500, "4");

            Assert.Equal(new[] { "1,500=4", "2,500=480", "3,500=160" }, listChanged);
            Assert.Equal("SG1*SG2", sheet.GetFormula(2, 500));

            // a zero divisor gives an error value, '#' ... '!', which SheetFormula_CellChanged blanks
            listChanged.Clear();
            sheet.SetValue(1, 500, "1");
            Assert.Equal(new[] { "1,500=1", "2,500=120", "3,500=#DIV/0!" }, listChanged);
        }

        [Fact]
        public void SerializedSheet_KeepsFormulasLive()
        {
            SheetView sheet = NewFormulaSheet();
            sheet.SetValue(0, 500, "2");
            sheet.SetFormula(1, 500, "SG1+1");
            BinaryFormatter formatter = new BinaryFormatter();
            SheetView loaded;
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, sheet);
                stream.Position = 0;
                loaded = (SheetView)formatter.Deserialize(stream);
            }

            loaded.SetValue(0, 500, "10");

            Assert.Equal(11.0, loaded.GetValue(1, 500));
            Assert.Equal(3.0, sheet.GetValue(1, 500));
        }
    }
}
