using System.Drawing.Printing;
using System.Windows.Forms;

namespace Selnodor.Extension.PrintPreview
{
    /// <summary>
    /// The print preview dialog; IsPrintingClicked tells the page handler whether the job in
    /// progress goes to the printer (from the dialog's print button) or to the preview.
    /// </summary>
    public class EnhancedPrintPreviewDialog : PrintPreviewDialog
    {
        public bool IsPrintingClicked { get; private set; }

        public new PrintDocument Document
        {
            get
            {
                return base.Document;
            }
            set
            {
                if (base.Document != null)
                {
                    base.Document.BeginPrint -= Document_BeginPrint;
                }
                base.Document = value;
                if (value != null)
                {
                    value.BeginPrint += Document_BeginPrint;
                }
            }
        }

        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            IsPrintingClicked = !((PrintDocument)sender).PrintController.IsPreview;
        }
    }
}
