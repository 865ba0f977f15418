using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using Selnodor.Objects;
using Selnodor.MainClasses;
using Selnodor.PropSheet;

namespace Selnodor
{
    internal partial class MainFrame
    {
        #region 現在のページ

        /// <summary>
        /// The page (tab) being edited: Iti6Document.CurrentPage, kept equal to the selected tab.
        /// </summary>
        public ItiDocument Document
        {
            get
            {
                return _iti6document == null ? null : _iti6document.TabDocument;
            }
        }

        /// <summary>
        /// The view of the current page.
        /// </summary>
        public ItiObjectView View
        {
            get
            {
                return _lstitiobject_viewer[_iti6document.CurrentPage];
            }
        }

        /// <summary>
        /// The control the current page is drawn on.
        /// </summary>
        public MainClasses.Background Workspace
        {
            get
            {
                return lstpicturebox[_iti6document.CurrentPage];
            }
        }

        /// <summary>
        /// The text editor of the current page, a hidden child of its workspace.
        /// </summary>
        public Objects.ItiEditBox TextEditor
        {
            get
            {
                return lstm_itiInBox[_iti6document.CurrentPage];
            }
        }

        /// <summary>
        /// The table of the current page; it holds the page's table data, if any, as Sheets[0].
        /// </summary>
        public ItiFpSpread SpreadMain
        {
            get
            {
                return lstfpSpread[_iti6document.CurrentPage];
            }
        }

        /// <summary>
        /// The hidden formula sheet of the current page (501 columns, 2001 rows).
        /// </summary>
        public FarPoint.Win.Spread.SheetView SheetForFormula
        {
            get
            {
                return lstfpSheetForFormula[_iti6document.CurrentPage];
            }
        }

        /// <summary>
        /// Set with RefreshDrawCount when the page has to be drawn anew (new background).
        /// </summary>
        public bool IsRefreshWorkspaceBack;

        public int RefreshDrawCount
        {
            get
            {
                return nRefreshDrawCount;
            }
            set
            {
                nRefreshDrawCount = value;
            }
        }

        /// <summary>
        /// The file the scanner writes for the automatic print adjustment; "" when none is pending.
        /// </summary>
        public string strScanImageForAutoPrintAdjust = "";

        #endregion

        #region ページ(タブ)の作成

        private void MainFrame_Load(object sender, EventArgs e)
        {
            // A new document: one page, a blank sheet of its paper size.
            _iti6document = new Iti6Document();
            _iti6document.CurrentPage = 0;
            _iti6document.TabDocument = new ItiDocument();
            CreateBackground(_iti6document.TabDocument);
        }

        private void MainFrame_Shown(object sender, EventArgs e)
        {
            // The logo goes first: under Mono, scrolling a page's panel while the logo's thread
            // still takes X events from the display waits for ever.
            ItiApp.CloseLogo();
            CreateTabPages();
            // The document named on the command line (ItiApp.ProcessArguments).
            if (ItiApp.FileName != "")
            {
                OpenFile(ItiApp.FileName);
            }
            Activate();
        }

        /// <summary>
        /// Reads a document and shows its pages. One saved by this version (menuFileSave) gets a
        /// page and a tab for each of its pages, and OpenData fills them; an older one (.tp2, .tp3,
        /// .td2) is read as the command line reads it, into one page. A file that cannot be read
        /// gives a message and the document stays as it was.
        /// </summary>
        private void OpenFile(string strFileName)
        {
            ItiApp.RetrieveFileFormat(strFileName);
            if (ItiApp.TPVersion < ItiVersion.TP4)
            {
                // its reading sets the grid and the unit of _iti6document, so the new one is in place first
                Iti6Document previous = _iti6document;
                _iti6document = new Iti6Document();
                if (!ItiApp.OpenOldFormatFile(_iti6document, strFileName))
                {
                    _iti6document = previous;
                    MessageBox.Show(string.Format(Selnodor.Properties.Resources.FileNoFile, strFileName), Application.ProductName);
                    return;
                }
                previous.Dispose();
                CreateTabPages();
                return;
            }
            Iti6Document opened;
            try
            {
                opened = ItiApp.OpenDocumentFile<Iti6Document>(strFileName);
            }
            catch (Exception excep)
            {
                MessageBox.Show(Selnodor.Properties.Resources.FileOpenError0 + "\n" + excep.Message, Application.ProductName);
                return;
            }

            _iti6document.Dispose();
            _iti6document = new Iti6Document();
            for (int i = 0; i < opened.DocumentCount; i++)
            {
                _iti6document.CurrentPage = i;
                _iti6document.TabDocument = new ItiDocument();
            }
            CreateTabPages();
            _iti6document.OpenData(opened);
            _iti6document.m_strFileName = strFileName;
            _iti6document.IsModified = false;
            // Once more, so that each page's table and workspace follow what OpenData brought.
            CreateTabPages();
        }

        /// <summary>
        /// A blank white page of the document's paper size and orientation, at screen resolution.
        /// </summary>
        private static void CreateBackground(ItiDocument doc)
        {
            PointF dpi = ItiApp.ScreenResolution;
            Size size = doc.m_bPrintPortrait ? new Size(doc.m_PaperSize.Width, doc.m_PaperSize.Height) : new Size(doc.m_PaperSize.Height, doc.m_PaperSize.Width);
            int nWidth = (int)(size.Width * dpi.X / 100), nHeight = (int)(size.Height * dpi.Y / 100);
            Bitmap bitmap = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            bitmap.SetResolution(dpi.X, dpi.Y);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
            }
            doc.BackgroundImage = bitmap;
            doc.m_ptViewOffset = new PointF(nWidth / 2, nHeight / 2);
        }

        /// <summary>
        /// Makes one tab page for each page of _iti6document, with its workspace, view, text editor,
        /// table and formula sheet, and shows the first page.
        /// </summary>
        private void CreateTabPages()
        {
            _lstitiobject_viewer = new List<ItiObjectView>();
            lstpicturebox = new List<MainClasses.Background>();
            lstworkspacePanel = new List<MainClasses.ParentPanel>();
            lstm_itiInBox = new List<Objects.ItiEditBox>();
            lstfpSpread = new List<ItiFpSpread>();
            lstfpSheetForFormula = new List<FarPoint.Win.Spread.SheetView>();
            // Under Mono, a page removed while it holds the focus hands it to the tab control,
            // which then reads its selected page from the emptied list; the tab control takes it first.
            tabControl.Focus();
            while (tabControl.TabPages.Count > 0)
            {
                tabControl.TabPages[0].Dispose();
            }

            for (int i = 0; i < _iti6document.DocumentCount; i++)
            {
                _iti6document.CurrentPage = i;
                ItiDocument doc = _iti6document.TabDocument;

                MainClasses.ParentPanel panel = new MainClasses.ParentPanel();
                panel.Dock = DockStyle.Fill;
                panel.AutoScroll = true;
                panel.BackColor = SystemColors.AppWorkspace;
                panel.Resize += new EventHandler(this.ResizeBackScreen);

                MainClasses.Background workspace = new MainClasses.Background();
                workspace.BackColor = SystemColors.ControlDark;
                workspace.Paint += new PaintEventHandler(this.Workspace_Paint);
                workspace.MouseDown += new MouseEventHandler(this.Workspace_MouseDown);
                workspace.MouseMove += new MouseEventHandler(this.Workspace_MouseMove);
                workspace.MouseUp += new MouseEventHandler(this.Workspace_MouseUp);
                workspace.MouseDoubleClick += new MouseEventHandler(this.Workspace_MouseDoubleClick);

                Objects.ItiEditBox editor = new Objects.ItiEditBox();
                editor.Visible = false;
                editor.Enabled = false;
                workspace.Controls.Add(editor);
                panel.Controls.Add(workspace);

                ItiFpSpread spread = new ItiFpSpread();
                if (doc.m_itiTable.m_sheet != null)
                {
                    spread.Sheets.Add(doc.m_itiTable.m_sheet);
                }

                _lstitiobject_viewer.Add(new ItiObjectView(doc));
                lstpicturebox.Add(workspace);
                lstworkspacePanel.Add(panel);
                lstm_itiInBox.Add(editor);
                lstfpSpread.Add(spread);
                lstfpSheetForFormula.Add(ItiApp.NewFormulaSheet(new ItiFpSpread()));
                ShowTableRow();

                Crownwood.Magic.Controls.TabPage page = new Crownwood.Magic.Controls.TabPage(doc.SheetName);
                page.Controls.Add(panel);
                tabControl.TabPages.Add(page);
            }

            _iti6document.CurrentPage = 0;
            tabControl.SelectedIndex = 0;
            tabControl_SelectionChanged(tabControl, EventArgs.Empty);
        }

        /// <summary>
        /// Fills the current page's formula sheet from its objects and shows the table's active
        /// row in its field objects, as the command-line preview shows a page.
        /// </summary>
        private void ShowTableRow()
        {
            ItiApp.ShowTableRow(Document, SpreadMain.Sheets.Count > 0 ? SpreadMain.Sheets[0].ActiveRowIndex : -1);
        }

        private void tabControl_SelectionChanged(object sender, EventArgs e)
        {
            // The pages are being made; CreateTabPages shows the first one when done.
            if (tabControl.SelectedIndex < 0 || tabControl.SelectedIndex >= lstpicturebox.Count)
            {
                return;
            }
            _iti6document.CurrentPage = tabControl.SelectedIndex;
            ResizeBackScreen(sender, e);
            ClearProperty();
            UpdateToolStrip();
        }

        #endregion

        #region ワークスペース

        /// <summary>
        /// Sizes the workspace to the work area (twice the page, the page in its middle) at the
        /// document's zoom, with m_bIsAllView the zoom at which the whole page fits, and scrolls
        /// the page into the middle of its panel.
        /// </summary>
        public void ResizeBackScreen(object sender, EventArgs e)
        {
            if (lstpicturebox == null || lstpicturebox.Count == 0)
            {
                return;
            }
            MainClasses.ParentPanel panel = lstworkspacePanel[_iti6document.CurrentPage];
            Size szClient = panel.ClientSize;
            if (Document.BackgroundImage == null || szClient.Width <= 0 || szClient.Height <= 0)
            {
                Workspace.Size = Size.Empty;
                UpdateToolStrip();
                return;
            }

            RectangleF rtPage = new RectangleF(PointF.Empty, Document.BackgroundImage.Size);
            if (Document.m_bIsAllView)
            {
                Document.m_fZoom = 1.0f;
                Size szAtOne = ItiObjectView.ConvertToPhysicPixel(rtPage).Size;
                Document.m_fZoom = Math.Min((float)szClient.Width / szAtOne.Width, (float)szClient.Height / szAtOne.Height);
            }
            Size szPage = ItiObjectView.ConvertToPhysicPixel(rtPage).Size;
            Workspace.Bounds = new Rectangle(
                Math.Max(0, szClient.Width / 2 - szPage.Width) + panel.AutoScrollPosition.X,
                Math.Max(0, szClient.Height / 2 - szPage.Height) + panel.AutoScrollPosition.Y,
                szPage.Width * 2, szPage.Height * 2);
            panel.AutoScrollPosition = new Point(szPage.Width - szClient.Width / 2, szPage.Height - szClient.Height / 2);
            Workspace.Invalidate();
            UpdateToolStrip();
        }

        private void Workspace_Paint(object sender, PaintEventArgs e)
        {
            if (Document == null || Document.BackgroundImage == null)
            {
                return;
            }
            View.Paint(sender, e.Graphics, false, false, PointF.Empty, Document.m_ptCoordinate);
        }

        private void Workspace_MouseDown(object sender, MouseEventArgs e)
        {
            Workspace.Focus();
            if (e.Button != MouseButtons.Left || Document.BackgroundImage == null)
            {
                return;
            }
            bClicked = true;
            View.On_LButtonDown(sender, e);
            ShowProperty();
            UpdateToolStrip();
        }

        private void Workspace_MouseMove(object sender, MouseEventArgs e)
        {
            if (Document.BackgroundImage == null)
            {
                return;
            }
            View.On_MouseMoving(sender, e, bClicked);
        }

        private void Workspace_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !bClicked)
            {
                return;
            }
            bClicked = false;
            View.On_LButtonUp(sender, e);
            ShowProperty();
            UpdateToolStrip();
        }

        private void Workspace_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (Document.BackgroundImage == null)
            {
                return;
            }
            View.On_MouseDblClick(sender, e);
        }

        /// <summary>
        /// Esc takes back the running drag or leaves a create mode.
        /// </summary>
        private void MainFrame_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && lstpicturebox != null && View.CancelDrag(Workspace))
            {
                bClicked = false;
                ClearProperty();
                UpdateToolStrip();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps the text editor over the text object being edited.
        /// </summary>
        public void UpdateItiRectRegion()
        {
            if (View.SelctedObject is ItiRect)
            {
                TextEditor.Bounds = View.ToClient(View.SelctedObject.Region);
            }
        }

        #endregion

        #region メニュー・ステータスバー

        /// <summary>
        /// Enables the Edit items for the current selection and history, and shows the document
        /// name, image size and paper size.
        /// </summary>
        public void UpdateToolStrip()
        {
            if (_UpdateToolStripIsRunning || Document == null || lstpicturebox == null || lstpicturebox.Count == 0)
            {
                return;
            }
            _UpdateToolStripIsRunning = true;
            try
            {
                bool bSelected = View.ObjectCount > 0;
                menuEditUndo.Enabled = ItiUndoRedoAction.CanUndo();
                menuEditRedo.Enabled = ItiUndoRedoAction.CanRedo();
                menuEditCopy.Enabled = bSelected;
                menuEditDelete.Enabled = bSelected || View.m_listSelectedHGuide.Count > 0 || View.m_listSelectedVGuide.Count > 0;
                menuEditPaste.Enabled = Document.BackgroundImage != null && ItiClipboard.ContainsObjects();
                menuViewGrid.Checked = Document.m_bIsGridOn;
                menuViewGrideSnap.Checked = Document.m_bIsSnapeToGrid;
                foreach (ToolStripMenuItem item in menuViewGrideSnapDirection.DropDownItems)
                {
                    item.Checked = Document.m_itiGridSnapDirect.Equals(item.Tag);
                }

                this.Text = Path.GetFileName(_iti6document.m_strFileName) + " - " + Application.ProductName;
                statusImageSize.Text = Document.BackgroundImage == null ? "" : Document.BackgroundImage.Width + " x " + Document.BackgroundImage.Height;
                statusPaperSize.Text = Document.m_PaperSize.PaperName;
            }
            finally
            {
                _UpdateToolStripIsRunning = false;
            }
        }

        /// <summary>
        /// Shows the selection in the status bar: the object's name, or how many are selected.
        /// </summary>
        public void ShowProperty()
        {
            if (View.ObjectCount == 1)
            {
                statusHelp.Text = View.SelctedObject.Name;
            }
            else if (View.ObjectCount > 1)
            {
                statusHelp.Text = View.ObjectCount.ToString() + " 個選択";
            }
            else
            {
                ClearProperty();
            }
        }

        public void ClearProperty()
        {
            statusHelp.Text = "";
        }

        /// <summary>
        /// Called after an object was renamed: the shown name follows.
        /// </summary>
        public void RefreshObjectRectList()
        {
            ShowProperty();
        }

        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "書類ファイル (*.tp2-*.tp9, *.td2)|*.tp2;*.tp3;*.tp4;*.tp5;*.tp6;*.tp7;*.tp8;*.tp9;*.td2";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    OpenFile(dlg.FileName);
                }
            }
        }

        private void menuFileSave_Click(object sender, EventArgs e)
        {
            if (Path.GetExtension(_iti6document.m_strFileName) != ".tp9")
            {
                menuFileSaveAs_Click(sender, e);
                return;
            }
            SaveFile(_iti6document.m_strFileName);
        }

        private void menuFileSaveAs_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "書類ファイル (*.tp9)|*.tp9";
                dlg.DefaultExt = "tp9";
                dlg.FileName = Path.GetFileNameWithoutExtension(_iti6document.m_strFileName);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    SaveFile(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// Writes the document as the open path reads it: the Iti6Document through BinaryFormatter
        /// (each page's OnSerializing/OnSerialized hooks take its background along).
        /// </summary>
        private void SaveFile(string strFileName)
        {
            ItiApp.SaveDocumentFile(strFileName, _iti6document);
            _iti6document.m_strFileName = strFileName;
            _iti6document.IsModified = false;
            UpdateToolStrip();
        }

        private void menuFileLaunchHanko_Click(object sender, EventArgs e)
        {
            using (ItiHankoDlg dlg = new ItiHankoDlg())
            {
                dlg.ShowDialog(this);
            }
        }

        private void menuFileSetTwain_Click(object sender, EventArgs e)
        {
            Document.OnSelectScanner();
        }

        private void menuFilePrintAdjust_Click(object sender, EventArgs e)
        {
            Document.AdjustOffsetAuto(printDocument);
        }

        /// <summary>
        /// The page on the scanner becomes the current page's background.
        /// </summary>
        private void menuBackgroundFromScanner_Click(object sender, EventArgs e)
        {
            if (Document.ImageFromScanner())
            {
                ResizeBackScreen(sender, e);
            }
        }

        /// <summary>
        /// Puts the selected objects on ItiClipboard; group members go with their group.
        /// </summary>
        private void menuEditCopy_Click(object sender, EventArgs e)
        {
            ItiClipboard.SetData(View.SelctedObjectAll.FindAll(obj => !obj.m_bIsGroupMember));
            m_nIdentificationOfDocumentinClipboad = Document.m_nIdentificationOfDocument;
            UpdateToolStrip();
        }

        public void menuEditUndo_Click(object sender, EventArgs e)
        {
            UndoRedo(true);
        }

        public void menuEditRedo_Click(object sender, EventArgs e)
        {
            UndoRedo(false);
        }

        /// <summary>
        /// Restores the previous (undo) or next (redo) snapshot into the current page. A snapshot
        /// of another page selects that tab and runs the menu command again for it.
        /// </summary>
        private void UndoRedo(bool bUndo)
        {
            if (TextEditor.Visible)
            {
                TextEditor.Visible = false;
                TextEditor.Enabled = false;
            }
            View.ClearSelectObjectList(Workspace, true);
            ItiDocument doc = Document;
            if (bUndo ? ItiUndoRedoAction.Undo(ref doc) : ItiUndoRedoAction.Redo(ref doc))
            {
                _iti6document.IsModified = true;
            }
            // The restore emptied the formula sheet.
            ShowTableRow();
            ClearProperty();
            UpdateToolStrip();
            Workspace.Invalidate();
        }

        /// <summary>
        /// The next drag on the page draws a new text frame (ItiObjectView.ResizeObject).
        /// </summary>
        private void menuObjectNewText_Click(object sender, EventArgs e)
        {
            View.m_itiCreateOption = ItiEnumCreateOption.ITI_RECT_CREATE_NORMAL;
            enumPreCreateState = ItiEnumCreateOption.ITI_RECT_CREATE_NORMAL;
        }

        /// <summary>
        /// The next drag on the page draws a new shape of the item's kind (its Tag).
        /// </summary>
        private void menuObjectNewShape_Click(object sender, EventArgs e)
        {
            View.m_itiCreateShape = (ItiKindShape)((ToolStripItem)sender).Tag;
            View.m_itiCreateOption = ItiEnumCreateOption.createShap;
            enumPreCreateState = ItiEnumCreateOption.createShap;
        }

        /// <summary>
        /// Text frames at the boxes found in the page's background (ItiDocument.RecogeRectangle).
        /// </summary>
        private void menuObjectRecognizeTable_Click(object sender, EventArgs e)
        {
            Document.RecogeRectangle();
            Workspace.Invalidate();
            UpdateToolStrip();
        }

        private void menuViewGrid_Click(object sender, EventArgs e)
        {
            Document.m_bIsGridOn = !Document.m_bIsGridOn;
            Workspace.Invalidate();
            UpdateToolStrip();
        }

        private void menuViewGrideSnap_Click(object sender, EventArgs e)
        {
            Document.m_bIsSnapeToGrid = !Document.m_bIsSnapeToGrid;
            UpdateToolStrip();
        }

        /// <summary>
        /// The corner of a moved object that snaps to the grid (the item's Tag), for this page.
        /// </summary>
        private void menuViewGrideSnapDirection_Click(object sender, EventArgs e)
        {
            Document.m_itiGridSnapDirect = (ItiGridSnapDirection)((ToolStripItem)sender).Tag;
            UpdateToolStrip();
        }

        /// <summary>
        /// An image file becomes the page's background; the page is sized and drawn anew.
        /// </summary>
        private void menuBackgroundFromFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = Selnodor.Extension.ImageCodec.DecodeFilterString;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    Document.BackgroundImage = Selnodor.Extension.ImageCodec.Decode(dlg.FileName);
                    ResizeBackScreen(sender, e);
                }
            }
        }

        #endregion

        #region スキャナ(TWAIN)

        /// <summary>
        /// What printDocument prints: while the print position is adjusted (AdjustOffsetAuto), the
        /// test page with the box, in points, that AdjustOffsetAutoSecond looks for in its scan.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            if (Document.m_bNowAdjustOffsetPrint)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.DrawRectangle(Pens.Black, ItiDocument.AdjustOffsetRect);
            }
        }

        /// <summary>
        /// Scans one page through TWAIN into strScanImageForAutoPrintAdjust. The scan ends with
        /// SCANNER_SCANNED, which PreFilterMessage takes.
        /// </summary>
        public void ReadFromTwain(ItiInputImageType inputType)
        {
            iInputImageType = inputType;
            if (ItiDocument.InitializeTwain(this.Handle, strScanImageForAutoPrintAdjust) && ItiDocument.BeginScan())
            {
                Application.AddMessageFilter(this);
                msgfilter = true;
            }
            else
            {
                ItiDocument.DeinitializeTwain();
            }
        }

        /// <summary>
        /// While a scan runs, hands the messages to TWAIN; when the scanned file is written, ends
        /// the scan and goes on with the print adjustment.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (!msgfilter)
            {
                return false;
            }
            if (m.Msg == (int)ItiWindowMessage.SCANNER_SCANNED)
            {
                Application.RemoveMessageFilter(this);
                msgfilter = false;
                ItiDocument.DeinitializeTwain();
                Document.AdjustOffsetAutoSecond();
                return true;
            }
            return ItiDocument.FilterTwainMessage(ref m) != 0;
        }

        #endregion
    }
}
