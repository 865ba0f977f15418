/*
 * Provides two controls for a FarPoint Spread grid. The first is a check-box cell type that
 * returns null both for the reserved-location query and for the editor control. The second is a
 * text box with a single border whose key handler inserts a line break at the caret.
 */
namespace Selnodor
{
    using FarPoint.Excel;
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using Selnodor.Extension;
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    [Serializable]
    public class CustomCheckCellType : CheckBoxCellType, ISerializable
    {
        public CustomCheckCellType()
        {
        }

        protected CustomCheckCellType(SerializationInfo info, StreamingContext ctx)
        {
        }

        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, FarPoint.Win.Spread.Appearance appearance, object value, float zoomFactor)
        {
            return null;
        }

        public override Control GetEditorControl(FarPoint.Win.Spread.Appearance appearance, float zoomFactor)
        {
            return null;
        }
    }

    public class EditCellControl : TextBoxEx
    {
        public EditCellControl()
        {
            base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        public void EditKeyDown(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter, and the handler acts only when sender is null.
            if ((e.KeyValue == 13) && (sender == null))
            {
                int selectionStart = base.SelectionStart;
                if (this.Text.Length == 0)
                {
                    this.Text = this.Text + "\r\n";
                }
                else
                {
                    // Splits the text at the caret and puts CR LF between the two halves.
                    string str = this.Text.Substring(0, selectionStart);
                    str = str + "\r\n" + this.Text.Substring(selectionStart);
                    this.Text = str;
                }
                // Moves the caret past both inserted characters. For example, with the caret at 3
                // in "abcdef", the text becomes "abc\r\ndef" and the caret lands at 5, just after
                // the break.
                base.SelectionStart = selectionStart + 2;
            }
        }
    }
}
