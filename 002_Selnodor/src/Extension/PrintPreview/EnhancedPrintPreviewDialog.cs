using System.Drawing.Printing;
using System.Linq;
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

        public EnhancedPrintPreviewDialog()
        {
            // Mono's dialog has a ToolBar whose print button (tag 0) does nothing, and its preview
            // leaves its own controller on the document: the button prints here, to the printer.
            foreach (ToolBar toolBar in Controls.OfType<ToolBar>())
            {
                toolBar.ButtonClick += (sender, e) =>
                {
                    if (e.Button.Tag is int && (int)e.Button.Tag == 0)
                    {
                        Document.PrintController = new StandardPrintController();
                        Document.Print();
                    }
                };
            }
        }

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
