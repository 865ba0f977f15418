// Stand-in for the formula engine of FarPoint Spread, written from the calls Selnodor makes: the ClosedXML.Parser
// package parses an Excel-style formula (A1 references, + - * / ^ & = <> < > <= >=, unary - and %, text in quotes),
// and FormulaBuilder turns what it parses into a function that works the value out from the sheet's cells.
// Errors are Excel's: #DIV/0!, #VALUE!, #REF! (outside the sheet, other sheets, a cycle), #NAME? (names, functions), #NUM!.
using System;
using System.Collections.Generic;
using System.Globalization;
using ClosedXML.Parser;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// Compiles a formula into a tree of delegates. Parse hands the text to the ClosedXML.Parser
    /// parser with the one shared FormulaBuilder, whose node methods each return a closure; the
    /// root closure is run each time the value is wanted. A cell reference records its cell's key
    /// in the FormulaContext while parsing, but reads the sheet only when it is evaluated. Errors
    /// travel as FormulaError values, which compare equal by their text, and an error on either
    /// side of an operator is returned unchanged.
    /// </summary>
    [Serializable]
    internal sealed class FormulaError
    {
        public static readonly FormulaError Div0 = new FormulaError("#DIV/0!");
        public static readonly FormulaError Value = new FormulaError("#VALUE!");
        public static readonly FormulaError Ref = new FormulaError("#REF!");
        public static readonly FormulaError Name = new FormulaError("#NAME?");
        public static readonly FormulaError Num = new FormulaError("#NUM!");

        private readonly string m_strText;

        public FormulaError(string text)
        {
            m_strText = text;
        }

        public override string ToString()
        {
            return m_strText;
        }

        public override bool Equals(object obj)
        {
            return obj is FormulaError && ((FormulaError)obj).m_strText == m_strText;
        }

        public override int GetHashCode()
        {
            return m_strText.GetHashCode();
        }
    }

    // The sheet a formula is parsed for, and the keys of the cells it reads.
    internal sealed class FormulaContext
    {
        public SheetView m_sheet;
        public List<long> m_listRefs = new List<long>();
    }

    internal sealed class FormulaBuilder : IAstFactory<object, Func<object>, FormulaContext>
    {
        private static readonly FormulaBuilder s_instance = new FormulaBuilder();

        /// <summary>
        /// Parses the formula (throws ParsingException when it does not parse) and adds the keys of the cells
        /// it reads to listRefs. A blank result reads as 0.
        /// </summary>
        public static Func<object> Parse(SheetView sheet, string formula, out List<long> listRefs)
        {
            FormulaContext context = new FormulaContext { m_sheet = sheet };
            Func<object> root = FormulaParser<object, Func<object>, FormulaContext>.CellFormulaA1(formula.TrimStart('='), context, s_instance);
            listRefs = context.m_listRefs;
            return () =>
            {
                object value = root() ?? 0.0;
                return value is double && (double.IsNaN((double)value) || double.IsInfinity((double)value)) ? FormulaError.Num : value;
            };
        }

        private static Func<object> Const(object value)
        {
            return () => value;
        }

        private static bool ToNumber(object value, out double number)
        {
            number = 0;
            if (value == null)
            {
                return true;
            }
            if (value is string)
            {
                return double.TryParse((string)value, NumberStyles.Any, CultureInfo.CurrentCulture, out number);
            }
            if (value is IConvertible && !(value is DateTime) && !(value is char))
            {
                number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return true;
            }
            return false;
        }

        private static string ToText(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "TRUE" : "FALSE";
            }
            if (value is double)
            {
                return ((double)value).ToString("G15", CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        // Numbers (and blanks) sort before text; text compares without case.
        private static int Compare(object left, object right)
        {
            if (left is string || right is string)
            {
                if (!(left is string))
                {
                    return -1;
                }
                return right is string ? string.Compare((string)left, (string)right, StringComparison.OrdinalIgnoreCase) : 1;
            }
            double a, b;
            ToNumber(left, out a);
            ToNumber(right, out b);
            return a.CompareTo(b);
        }

        private static object Apply(BinaryOperation operation, object left, object right)
        {
            if (left is FormulaError)
            {
                return left;
            }
            if (right is FormulaError)
            {
                return right;
            }
            switch (operation)
            {
                case BinaryOperation.Concat:
                    return ToText(left) + ToText(right);
                case BinaryOperation.Equal:
                    return Compare(left, right) == 0;
                case BinaryOperation.NotEqual:
                    return Compare(left, right) != 0;
                case BinaryOperation.LessThan:
                    return Compare(left, right) < 0;
                case BinaryOperation.LessOrEqualThan:
                    return Compare(left, right) <= 0;
                case BinaryOperation.GreaterThan:
                    return Compare(left, right) > 0;
                case BinaryOperation.GreaterOrEqualThan:
                    return Compare(left, right) >= 0;
            }
            double a, b;
            if (!ToNumber(left, out a) || !ToNumber(right, out b))
            {
                return FormulaError.Value;
            }
            switch (operation)
            {
                case BinaryOperation.Addition:
                    return a + b;
                case BinaryOperation.Subtraction:
                    return a - b;
                case BinaryOperation.Multiplication:
                    return a * b;
                case BinaryOperation.Division:
                    return b == 0 ? (object)FormulaError.Div0 : a / b;
                case BinaryOperation.Power:
                    return Math.Pow(a, b);
            }
            return FormulaError.Value;
        }

        public Func<object> BinaryNode(FormulaContext context, SymbolRange range, BinaryOperation operation, Func<object> leftNode, Func<object> rightNode)
        {
            return () => Apply(operation, leftNode(), rightNode());
        }

        public Func<object> Unary(FormulaContext context, SymbolRange range, UnaryOperation operation, Func<object> node)
        {
            return () =>
            {
                object value = node();
                double number;
                if (value is FormulaError || operation == UnaryOperation.Plus || operation == UnaryOperation.ImplicitIntersection || operation == UnaryOperation.SpillRange)
                {
                    return value;
                }
                if (!ToNumber(value, out number))
                {
                    return FormulaError.Value;
                }
                return operation == UnaryOperation.Minus ? -number : number / 100;
            };
        }

        /// <summary>
        /// A reference to one cell of the same sheet; a block of cells gives #VALUE!.
        /// </summary>
        public Func<object> Reference(FormulaContext context, SymbolRange range, ReferenceArea reference)
        {
            RowCol cell = reference.First;
            if (reference.Second != cell || cell.RowType == ReferenceAxisType.None || cell.ColumnType == ReferenceAxisType.None)
            {
                return Const(FormulaError.Value);
            }
            SheetView sheet = context.m_sheet;
            context.m_listRefs.Add(SheetView.Key(cell.RowValue - 1, cell.ColumnValue - 1));
            return () => sheet.ReadCell(cell.RowValue - 1, cell.ColumnValue - 1);
        }

        public Func<object> Nested(FormulaContext context, SymbolRange range, Func<object> node) { return node; }
        public object LogicalValue(FormulaContext context, SymbolRange range, bool value) { return value; }
        public object NumberValue(FormulaContext context, SymbolRange range, double value) { return value; }
        public object TextValue(FormulaContext context, SymbolRange range, string text) { return text; }
        public object ErrorValue(FormulaContext context, SymbolRange range, ReadOnlySpan<char> error) { return new FormulaError(error.ToString()); }
        public Func<object> BlankNode(FormulaContext context, SymbolRange range) { return Const(null); }
        public Func<object> LogicalNode(FormulaContext context, SymbolRange range, bool value) { return Const(value); }
        public Func<object> ErrorNode(FormulaContext context, SymbolRange range, ReadOnlySpan<char> error) { return Const(new FormulaError(error.ToString())); }
        public Func<object> NumberNode(FormulaContext context, SymbolRange range, double value) { return Const(value); }
        public Func<object> TextNode(FormulaContext context, SymbolRange range, string text) { return Const(text); }

        // What the program's formulas do not use: arrays, other sheets and books, tables, names and functions.
        public Func<object> ArrayNode(FormulaContext context, SymbolRange range, int rows, int columns, IReadOnlyList<object> elements) { return Const(FormulaError.Value); }
        public Func<object> SheetReference(FormulaContext context, SymbolRange range, string sheetName, ReferenceArea reference) { return Const(FormulaError.Ref); }
        public Func<object> BangReference(FormulaContext context, SymbolRange range, ReferenceArea reference) { return Const(FormulaError.Ref); }
        public Func<object> Reference3D(FormulaContext context, SymbolRange range, string firstSheet, string lastSheet, ReferenceArea reference) { return Const(FormulaError.Ref); }
        public Func<object> ExternalSheetReference(FormulaContext context, SymbolRange range, int book, string sheetName, ReferenceArea reference) { return Const(FormulaError.Ref); }
        public Func<object> ExternalReference3D(FormulaContext context, SymbolRange range, int book, string firstSheet, string lastSheet, ReferenceArea reference) { return Const(FormulaError.Ref); }
        /// <summary>
        /// Every function call gives #NAME? in this stub, unlike FarPoint Spread, which evaluates
        /// its built-in functions such as SUM.
        /// </summary>
        public Func<object> Function(FormulaContext context, SymbolRange range, ReadOnlySpan<char> name, IReadOnlyList<Func<object>> args) { return Const(FormulaError.Name); }
        public Func<object> Function(FormulaContext context, SymbolRange range, string sheetName, ReadOnlySpan<char> name, IReadOnlyList<Func<object>> args) { return Const(FormulaError.Name); }
        public Func<object> ExternalFunction(FormulaContext context, SymbolRange range, int book, string sheetName, ReadOnlySpan<char> name, IReadOnlyList<Func<object>> args) { return Const(FormulaError.Name); }
        public Func<object> ExternalFunction(FormulaContext context, SymbolRange range, int book, ReadOnlySpan<char> name, IReadOnlyList<Func<object>> args) { return Const(FormulaError.Name); }
        public Func<object> CellFunction(FormulaContext context, SymbolRange range, RowCol cell, IReadOnlyList<Func<object>> args) { return Const(FormulaError.Name); }
        public Func<object> StructureReference(FormulaContext context, SymbolRange range, StructuredReferenceArea area, string firstColumn, string lastColumn) { return Const(FormulaError.Ref); }
        public Func<object> StructureReference(FormulaContext context, SymbolRange range, string table, StructuredReferenceArea area, string firstColumn, string lastColumn) { return Const(FormulaError.Ref); }
        public Func<object> ExternalStructureReference(FormulaContext context, SymbolRange range, int book, string table, StructuredReferenceArea area, string firstColumn, string lastColumn) { return Const(FormulaError.Ref); }
        public Func<object> Name(FormulaContext context, SymbolRange range, string name) { return Const(FormulaError.Name); }
        public Func<object> SheetName(FormulaContext context, SymbolRange range, string sheetName, string name) { return Const(FormulaError.Name); }
        public Func<object> BangName(FormulaContext context, SymbolRange range, string name) { return Const(FormulaError.Name); }
        public Func<object> ExternalName(FormulaContext context, SymbolRange range, int book, string name) { return Const(FormulaError.Name); }
        public Func<object> ExternalSheetName(FormulaContext context, SymbolRange range, int book, string sheetName, string name) { return Const(FormulaError.Name); }
    }
}
