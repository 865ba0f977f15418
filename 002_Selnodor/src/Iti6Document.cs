/*
 * Holds a multi-tab document as an ordered list of ItiDocument pages. A CurrentPage cursor selects
 * which page TabDocument reads and writes, so callers set CurrentPage before touching a page
 * through it. The constructor loads print units from ItiRegistry.AutoValue, and OnDeserialized
 * writes the loaded units back to it after binary deserialization. GetPrintInfo counts the printed
 * pages of selected tabs from their table data and objects, then fills a PrintDocument from the
 * first page's printer settings. OpenData and CopyTab copy page settings, table data, printer byte
 * blocks and objects into pages that must already exist in the list, keeping the main frame's tab
 * titles in step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using Selnodor.Objects;
using System.Xml;
using System.IO;

/*
 * 복수개의 탭으로 구성된 도큐먼트에 대한 구조체로 Iti6Document를 정의
 * 
 * ==> 따라서 Itipro6에서의 ItiDocument class에 대한 serializable을 위해 아래의 정의 따로 사용
 */
namespace Selnodor
{
    /// <summary>
    /// Binary-serialized with BinaryFormatter-style attributes. On load neither the constructor nor
    /// field initializers run, so every field holds either its stored value or its type default.
    /// </summary>
    [Serializable()]
    class Iti6Document : IDisposable
    {
        //프린터 설정용 단위
        public ItiUnit m_enumUnit;

        //이전 단위 정보
        public ItiUnit m_prevenumUnit;

        //구버전 버튼 UI 추가에 따른 page unit 별도 제어
        [OptionalField(VersionAdded =6)]
        public ItiUnit m_enumPUnit;
        /// <summary>
        /// Like m_enumPUnit, this field is optional: files without it deserialize with the enum
        /// default, and OnDeserialized then writes that default to the registry unchanged.
        /// </summary>
        [OptionalField(VersionAdded = 6)]
        public ItiUnit m_prevenumPUnit;

        public bool m_bIsGridOnTopOfObject;
        /// <summary>
        /// The 15 by 15 grid cell and the black grid colour only apply to documents built with the
        /// constructor. A deserialized document keeps its stored values instead.
        /// </summary>
        public SizeF m_ptGridSize = new SizeF(15, 15);
        public Color m_colorGrid = Color.Black;
        /// <summary>
        /// Not serialized, so a loaded document starts with a page total of zero until a caller
        /// sets it. m_nCurrentPage below is serialized, so the cursor position survives a save and
        /// load.
        /// </summary>
        [field: NonSerialized]
        private int m_nPageTotal; // 인쇄가능한 전체 페이지 수
        private int m_nCurrentPage; // 현재 선택된 인쇄페이지 수

        /// <summary>
        /// Not serialized, so after loading this field is null until a caller assigns a name. The
        /// constructor's NoTitle value only applies to new documents.
        /// </summary>
        [field: NonSerialized]
        public string m_strFileName;

        /// <summary>
        /// Pages in tab order. Index i is treated as the page shown in the main frame's TabPages[i]
        /// by OpenData, CopyTab and CheckNoBackground.
        /// </summary>
        private List<ItiDocument> lstDocument;

        // ---------------------------------------------------------------
        // Ver5.0 이후로 작성된 클래스 멤버
        // ---------------------------------------------------------------
        /// <summary>
        /// Iti6Document 초기화
        /// </summary>
        public Iti6Document()
        {
            // 페이지(탭)에 대한 도큐먼트 정보
            lstDocument = new List<ItiDocument>();

            // A new document starts with the untitled resource name and is flagged as modified
            // from the start.
            m_strFileName = Selnodor.Properties.Resources.NoTitle;
            IsModified = true;

            //공용 페이지 단위 설정 정보값 불러오기
            m_enumUnit = (ItiUnit)ItiRegistry.AutoValue.PrintAdjustUnit;
            // These are the same registry slots that OnDeserialized overwrites after a file is
            // loaded. Creating a new document therefore picks up whatever units the last loaded
            // file stored.
            m_enumPUnit = (ItiUnit)ItiRegistry.AutoValue.PrintAdjustPUnit;
        }

        /// <summary>
        /// 보유한 문서 및 이미지들 Dispose 호출
        /// </summary>
        public void Dispose()
        {
            //해당 탭 문서 dispose
            while (this.DocumentCount > 0)
            {
                // Each pass points the cursor at index 0, so TabDocument returns the head page,
                // which is disposed and then removed. The loop ends when the list is empty,
                // leaving CurrentPage at 0.
                this.CurrentPage = 0;
                this.TabDocument.Dispose();
                lstDocument.RemoveAt(0);
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 인쇄 시 인쇄할 총 페이지 수<br />
        /// get - 총 페이지 수 반환<br />
        /// set - 총 페이지 수 설정
        /// </summary>
        public int PageTotal
        {
            get
            {
                return m_nPageTotal;
            }
            set
            {
                m_nPageTotal = value;
            }
        }

        /// <summary>
        /// 인쇄 시 인쇄 중인 현재 페이지 수<br />
        /// get - 현재 페이지 반환<br />
        /// set - 현재 페이지 설정
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return m_nCurrentPage;
            }
            // No range check is done here. The TabDocument getter returns null for an out-of-range
            // cursor rather than throwing.
            set
            {
                m_nCurrentPage = value;
            }
        }

        public bool IsModified
        {
            get;
            set;
        }

        /// <summary>
        /// 보유 중인 도큐먼트의 수(탭 갯수)<br />
        /// get - 보유 중인 도큐먼트의 수(탭 갯수) 반환<br />
        /// set - 없음
        /// </summary>
        public int DocumentCount
        {
            get
            {
                // A null list counts as zero pages, which also ends the Dispose loop at once.
                if ( lstDocument == null )		return( 0 );
                return( lstDocument.Count );
            }
        }

        /// <summary>
        /// 현재 페이지(탭)에 있는 문서 정보<br />
        /// get - CurrentPage의 페이지(탭)에 속한 도큐먼트의 정보<br />
        /// set - CurrentPage 위치에 도큐먼트 삽입, null이면 해당 도큐먼트 제거
        /// </summary>
        public ItiDocument TabDocument
        {
            get
            {
                // 도큐먼트 없음
                if ( lstDocument == null )	return( null );
                // Valid cursor values run from 0 to Count-1. For example, with 3 pages, a
                // CurrentPage of 3 or -1 returns null instead of throwing.
                if ( CurrentPage > lstDocument.Count -1 || CurrentPage < 0 )		return( null );	// 에러 반환
                return( lstDocument[ CurrentPage ] );
            }
            set
            {
                
                if (lstDocument == null)	return;	// 도큐먼트 없음
                // Only a nonzero cursor above Count is rejected, so a cursor equal to Count
                // appends. For example, with 2 pages, CurrentPage 2 inserts at the end, while
                // CurrentPage 3 returns without doing anything.
                if ( CurrentPage != 0 && CurrentPage > lstDocument.Count )		return;	// 에러 반환

                // Assigning null removes the page at the cursor instead of inserting one.
                if(value== null)
                {
                    this.lstDocument.RemoveAt(CurrentPage);
                    return;
                }
                // Both branches insert at CurrentPage and shift the former occupant and any later
                // pages up by one; no existing page is replaced.
                if ( CurrentPage == lstDocument.Count )
                    lstDocument.Insert(CurrentPage, value );
                else
                    lstDocument.Insert( CurrentPage, value );
            }
        }

        /// <summary>
        /// Iti6Document 파일에서 읽어들일 때(역직렬화) 자동 호출되는 [OnDeserialized] 지정 함수
        /// </summary>
        /// <param name="context"></param>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            // Runs after the whole object graph has been restored. All four unit fields are copied
            // into the shared registry settings so the rest of the program works with this file's
            // units. Files without the version-6 fields supply the enum default for the P units.
            try
            {
                //프린터 단위 설정 값 반영
                ItiRegistry.AutoValue.PrintAdjustUnit = (int)m_enumUnit;
                ItiRegistry.AutoValue.PrevPrintAdjustUnit = (int)m_prevenumUnit;
                //구버전 버튼 UI 추가에 따른 page unit 별도 제어
                ItiRegistry.AutoValue.PrintAdjustPUnit = (int)m_enumPUnit;
                ItiRegistry.AutoValue.PrevPrintAdjustPUnit = (int)m_prevenumPUnit;
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so deserialization still completes, with
                // whichever registry values were written before the error.
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// 인쇄할 용지 정보 및 전체 인쇄수를 확인
        /// </summary>
        /// <param name="printDocument"></param>
        /// <param name="nRowsPerPage"></param>
        /// <param name="nPages"></param>
        /// <param name="lstTabs"></param>
        public void GetPrintInfo(ref PrintDocument printDocument, ref int nRowsPerPage, ref int nPages, List<int> lstTabs)
        {
            // Sums a page count for each listed tab into nPages, where lstTabs holds indices into
            // the page list. nRowsPerPage is overwritten by the last table link, label table or
            // form rule that matched, so its final value reflects the last counted tab.
            try
            {
                // Reset here because the caller passes the count in by ref.
                nPages = 0;
                for (int i = 0; i < lstTabs.Count - 1; i++)
                {
                    // These flags are reset for every tab, so one tab's objects never affect
                    // another tab's page count.
                    bool bIsTableLink = false;
                    bool bIsLabelTable = false;
                    bool bIsCheckImageorQRCode = false;
                    ItiDocument doc = lstDocument[lstTabs[i]];

                    // 인쇄 페이지 갯수 보정
                    ItiGroup pGroup = null;
                    // Only tabs with a table sheet are scanned. Field-mode rects, and checks,
                    // images or QR codes with TableFieldIndex of 1 or more, mark the tab as a
                    // per-record form. A table link or label table sets rows per page. Groups are
                    // searched one level deep with the same tests.
                    if (doc.m_itiTable.m_sheet != null)
                    {
                        //checkbox or image 가 tablelink와 같이 있으면 단방향이 우선
                        foreach (ItiDrawObject obj in doc.m_listObjects)
                        {
                            if (obj is ItiRect && ((ItiRect)obj).TextMode == ItiRectTextMode.Field)
                            {
                                bIsCheckImageorQRCode = true;
                            }
                            else if (obj is ItiCheck && (obj as ItiCheck).TableFieldIndex >= 1)
                            {
                                bIsCheckImageorQRCode = true;
                            }
                            else if (obj is ItiImage && (obj as ItiImage).TableFieldIndex >= 1)
                            {
                                bIsCheckImageorQRCode = true;
                            }
                            else if (obj is ItiLabelTable)
                            {
                                bIsLabelTable = true;
                                // For a label table, rows per page is the number of printable
                                // rects that fit on one page.
                                nRowsPerPage = (obj as ItiLabelTable).GetPrintableRectsPerPage();
                            }
                            else if (obj is ItiQRCode && (obj as ItiQRCode).TableFieldIndex >= 1)
                            {
                                bIsCheckImageorQRCode = true;
                            }
                            else if (obj is ItiTableLink)
                            {
                                bIsTableLink = true;
                                // For a table link, rows per page comes from the link's own row
                                // count.
                                nRowsPerPage = ((ItiTableLink)obj).m_nNumRows;
                            }
                            else if (obj is ItiGroup)
                            {
                                pGroup = obj as ItiGroup;
                                foreach (ItiDrawObject pdo in pGroup.m_listGroupObject)
                                {
                                    if (pdo is ItiRect && ((ItiRect)pdo).TextMode == ItiRectTextMode.Field)
                                    {
                                        bIsCheckImageorQRCode = true;
                                    }
                                    else if (pdo is ItiTableLink)
                                    {
                                        bIsTableLink = true;
                                        nRowsPerPage = ((ItiTableLink)pdo).m_nNumRows;
                                    }
                                    else if (pdo is ItiLabelTable)
                                    {
                                        bIsLabelTable = true;
                                        nRowsPerPage = (pdo as ItiLabelTable).GetPrintableRectsPerPage();
                                    }
                                    else if (pdo is ItiQRCode && (pdo as ItiQRCode).TableFieldIndex >= 1)
                                    {
                                        bIsCheckImageorQRCode = true;
                                    }
                                    else if (pdo is ItiCheck && (pdo as ItiCheck).TableFieldIndex >= 1)
                                    {
                                        bIsCheckImageorQRCode = true;
                                    }
                                    else if (pdo is ItiImage && (pdo as ItiImage).TableFieldIndex >= 1)
                                    {
                                        bIsCheckImageorQRCode = true;
                                    }
                                }
                            }
                        }
                    }

                    // Stays at one page when none of the table rules below apply, for example for
                    // a tab without a sheet.
                    int nTablePages = 1;
                    int nPrintableRecord = 0;
                    if (doc.m_itiTable.m_sheet != null)
                    {
                        // Counts the rows whose column 0 holds true; column 0 acts as a print
                        // check, and rows with null or false there are not printed.
                        for (int j = 0; j < doc.m_itiTable.m_sheet.Rows.Count; j++)
                        {
                            if (doc.m_itiTable.m_sheet.GetValue(j, 0) != null && (bool)doc.m_itiTable.m_sheet.GetValue(j, 0))
                                nPrintableRecord++;
                        }
                    }

                    // Table link rule: pages equal the ceiling of records divided by rows per
                    // page. For example, 25 checked rows at 10 rows per page give 3 pages. In book
                    // print mode with a form-style object, this rule and the label rule are
                    // skipped and the form rule applies.
                    if (doc.m_itiTable.m_sheet != null && bIsTableLink && !(doc.m_bIsBookPrintMode && bIsCheckImageorQRCode))
                        nTablePages = Convert.ToInt32(Math.Ceiling((double)nPrintableRecord / (double)nRowsPerPage));
                    else if (doc.m_itiTable.m_sheet != null && bIsLabelTable && nRowsPerPage != 0 && !(doc.m_bIsBookPrintMode && bIsCheckImageorQRCode))
                    {
                        // Label table rule: the same ceiling, but only when rows per page is
                        // nonzero. With 0 the division is skipped, and the tab gets the form rule
                        // if it has form objects, or else keeps one page.
                        nTablePages = Convert.ToInt32(Math.Ceiling((double)nPrintableRecord / (double)nRowsPerPage));
                    }
                    else if (doc.m_itiTable.m_sheet != null && bIsCheckImageorQRCode)// 폼 인쇄인 경우
                    {
                        // Form printing gives one page per checked record, so 7 checked rows give
                        // 7 pages, and rows per page is forced to 1.
                        nTablePages = nPrintableRecord;
                        nRowsPerPage = 1;
                    }
                    nPages += nTablePages;
                }

                string szFileName = "";
                // Interactive runs take the name of the main frame's open document. Command-line
                // runs use this instance's own name.
                if ( !ItiApp.IsProcessCommandLine )
                    szFileName = ItiApp.MainFrame._iti6document.m_strFileName;
                else
                    szFileName = this.m_strFileName;
                // Printer, paper size, paper source and orientation always come from the first
                // page, whichever tabs were counted. Landscape is the inverse of the stored
                // portrait flag.
                printDocument.PrinterSettings.PrinterName = this.lstDocument[0].m_strPrinterName;
                printDocument.DefaultPageSettings.PaperSize = this.lstDocument[0].m_PaperSize;
                printDocument.DefaultPageSettings.PaperSource = this.lstDocument[0].m_PaperSource;
                printDocument.DefaultPageSettings.Landscape = !this.lstDocument[0].m_bPrintPortrait;
				// The same file name is used both as the print-to-file name and as the document
				// name shown in the print queue.
				printDocument.PrinterSettings.PrintFileName = szFileName;
                printDocument.PrinterSettings.PrintRange = PrintRange.AllPages;
                printDocument.PrinterSettings.PrinterName = this.lstDocument[0].m_strPrinterName;
				printDocument.PrinterSettings.FromPage = 1;
                // The full range from 1 to nPages is offered. When no pages were counted, ToPage
                // and MaximumPage are both 0.
                printDocument.PrinterSettings.ToPage = nPages;
                printDocument.PrinterSettings.MaximumPage = nPages;
                printDocument.DocumentName = szFileName;
                bool bPrinterExist = false;
                // If the stored printer name is not among the installed printers, a fresh
                // PrinterSettings supplies the system default printer instead.
                foreach (string PrinterName in PrinterSettings.InstalledPrinters)
                {
                    if (this.lstDocument[0].m_strPrinterName == PrinterName)
                    {
                        bPrinterExist = true;
                        break;
                    }
                }
                if (!bPrinterExist)
                    printDocument.PrinterSettings.PrinterName = new PrinterSettings().PrinterName;

            }
            catch (Exception ex)
            {
                // Errors are logged only. nPages and printDocument are left as far as they had
                // been filled when the error occurred.
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        /// <summary>
        /// Copies tabs from a loaded document into this document's pages, starting at baseIndex.
        /// When tab2open is given, only the source indices it lists are copied, and skipped ones
        /// use no destination slot. Destination pages must already exist and match the tab
        /// control's pages. The source's CurrentPage is left on the last index the loop visits.
        /// </summary>
        internal void OpenData(Iti6Document _openedDocument, List<int> tab2open = null,int baseIndex=0)
        {
            int nbaseIndex = baseIndex;
            for (int i = 0; i < _openedDocument.DocumentCount; i++)
            {
                if (tab2open==null || tab2open.IndexOf(i) >= 0)
                {
                    // 열린 탭들 복사
                    _openedDocument.CurrentPage = i;
                    // The source cursor was just moved to i, so every TabDocument read below
                    // refers to source tab i.
                    lstDocument[nbaseIndex].m_DPIforAdjust = _openedDocument.TabDocument.m_DPIforAdjust;
                    this.lstDocument[nbaseIndex].m_listObjects.Clear();
                    // The same object instances are added here. They are not cloned the way
                    // CopyTab clones them, so they are handed to the page that now holds them.
                    this.lstDocument[nbaseIndex].m_listObjects.AddRange(_openedDocument.TabDocument.m_listObjects);
                    // Called only once the destination list holds the full set of moved objects.
                    this.lstDocument[nbaseIndex].SetObjectsDocument();
                    // Names are made unique only when merging selected tabs at a nonzero base;
                    // otherwise the source name is kept as it is.
                    if (tab2open != null && baseIndex != 0)
                    {
                        int number = 1;
                        string newsheet;
                        string origsheet = _openedDocument.TabDocument.SheetName;
                        // A trailing "(n)" is split off, so "Sheet(2)" gives the base "Sheet" and
                        // the number 2. Because the '(' must sit past index 0, a name that starts
                        // with "(" is kept whole. Text between the brackets that is not an integer
                        // makes TryParse set the number to 0.
                        if (origsheet.LastIndexOf('(') > 0 && origsheet.LastIndexOf(')') > 0)
                        {
                            if (origsheet.LastIndexOf(')') > origsheet.LastIndexOf('(')) {
                                string numberstr = origsheet.Substring(origsheet.LastIndexOf('(') + 1, origsheet.LastIndexOf(')') - origsheet.LastIndexOf('(') - 1);
                                int.TryParse(numberstr, out number);
                            }
                            origsheet = origsheet.Substring(0, origsheet.LastIndexOf('('));
                        }
                        bool bexist;
                        // Tries the parsed number first and increments until no other page uses
                        // the name; numbers of 1 or below give the bare base name. For example,
                        // "Sheet(2)" already on another page is tried, then "Sheet(3)" is chosen
                        // if it is free.
                        do
                        {
                            bexist = false;
                            if (number > 1)
                                newsheet = origsheet + "(" + number.ToString()+")";
                            else
                                newsheet = origsheet;

                            for (int j = 0; j < lstDocument.Count; j++)
                            {
                                // The destination page is skipped, so its own old name never
                                // counts as a clash.
                                if (j != nbaseIndex && lstDocument[j].SheetName == newsheet)
                                {
                                    bexist = true;
                                    break;
                                }
                            }
                            number++;
                        } while (bexist);

                        this.lstDocument[nbaseIndex].SheetName = newsheet;
                    }
                    else
                        this.lstDocument[nbaseIndex].SheetName = _openedDocument.TabDocument.SheetName;
                    // Keeps the visible tab title the same as the page name.
                    ItiApp.MainFrame.tabControl.TabPages[nbaseIndex].Title = this.lstDocument[nbaseIndex].SheetName;
                    this.lstDocument[nbaseIndex].HPositionRatio = _openedDocument.TabDocument.HPositionRatio;
                    this.lstDocument[nbaseIndex].VPositionRatio = _openedDocument.TabDocument.VPositionRatio;
                    if (_openedDocument.TabDocument.BackgroundImage != null)
                        this.lstDocument[nbaseIndex].BackgroundImage = (Bitmap)_openedDocument.TabDocument.BackgroundImage.Clone();
                    this.lstDocument[nbaseIndex].m_fAngle = _openedDocument.TabDocument.m_fAngle;


                    this.lstDocument[nbaseIndex].m_bPrintBackImage = _openedDocument.TabDocument.m_bPrintBackImage;
                    this.lstDocument[nbaseIndex].m_bObjListFocused = _openedDocument.TabDocument.m_bObjListFocused;
                    this.lstDocument[nbaseIndex].m_fZoom = _openedDocument.TabDocument.m_fZoom;
                    this.lstDocument[nbaseIndex].m_fTableZoom = _openedDocument.TabDocument.m_fTableZoom;

                    // The guide lists are replaced by the source's entries rather than appended
                    // to.
                    this.lstDocument[nbaseIndex].m_listHGuide.Clear();
                    this.lstDocument[nbaseIndex].m_listHGuide.AddRange(_openedDocument.TabDocument.m_listHGuide);
                    this.lstDocument[nbaseIndex].m_listVGuide.Clear();
                    this.lstDocument[nbaseIndex].m_listVGuide.AddRange(_openedDocument.TabDocument.m_listVGuide);

                    this.lstDocument[nbaseIndex].m_bIsAdjustingPrint = _openedDocument.TabDocument.m_bIsAdjustingPrint;
					this.lstDocument[nbaseIndex].m_strPrinterName = _openedDocument.TabDocument.m_strPrinterName;
                    this.lstDocument[nbaseIndex].m_PaperSize = _openedDocument.TabDocument.m_PaperSize;
                    this.lstDocument[nbaseIndex].m_PaperSource = _openedDocument.TabDocument.m_PaperSource;
                    this.lstDocument[nbaseIndex].m_bPrintPortrait = _openedDocument.TabDocument.m_bPrintPortrait;
                    this.lstDocument[nbaseIndex].m_bShowField = _openedDocument.TabDocument.m_bShowField;


					this.lstDocument[nbaseIndex].m_bIsRulerOn = _openedDocument.TabDocument.m_bIsRulerOn;
                    this.lstDocument[nbaseIndex].m_ptViewOffset = _openedDocument.TabDocument.m_ptViewOffset;
                    this.lstDocument[nbaseIndex].m_bIsGuideOn = _openedDocument.TabDocument.m_bIsGuideOn;
                    this.lstDocument[nbaseIndex].m_bLockGuid = _openedDocument.TabDocument.m_bLockGuid;
                    this.lstDocument[nbaseIndex].m_bIsSnapeToGuide = _openedDocument.TabDocument.m_bIsSnapeToGuide;

                    this.lstDocument[nbaseIndex].m_itiGridSnapDirect = _openedDocument.TabDocument.m_itiGridSnapDirect;
                    this.lstDocument[nbaseIndex].m_szfPrintScale = _openedDocument.TabDocument.m_szfPrintScale;
                    this.lstDocument[nbaseIndex].m_ptCoordinate = _openedDocument.TabDocument.m_ptCoordinate;
                    this.lstDocument[nbaseIndex].m_ptPrivCoordinate = _openedDocument.TabDocument.m_ptPrivCoordinate;
                    this.lstDocument[nbaseIndex].m_bStretchToPage = _openedDocument.TabDocument.m_bStretchToPage;
                    this.lstDocument[nbaseIndex].SetLockRate = _openedDocument.TabDocument.SetLockRate;

                    this.lstDocument[nbaseIndex].m_bUpdate = _openedDocument.TabDocument.m_bUpdate;
                    this.lstDocument[nbaseIndex].m_bIsBookPrintMode = _openedDocument.TabDocument.m_bIsBookPrintMode;
                    this.lstDocument[nbaseIndex].m_strFileName = _openedDocument.TabDocument.m_strFileName;

                    this.lstDocument[nbaseIndex].m_bIsAllView = _openedDocument.TabDocument.m_bIsAllView;
                    this.lstDocument[nbaseIndex].FileExtentionImage = _openedDocument.TabDocument.FileExtentionImage;
                    this.lstDocument[nbaseIndex].nBackImageSaveType = _openedDocument.TabDocument.nBackImageSaveType;

                    this.lstDocument[nbaseIndex].m_ptfOffset = _openedDocument.TabDocument.m_ptfOffset;
                    this.lstDocument[nbaseIndex].m_bAppliedOffsetToObjects = _openedDocument.TabDocument.m_bAppliedOffsetToObjects;
                    this.lstDocument[nbaseIndex].m_bNowAdjustOffsetPrint = _openedDocument.TabDocument.m_bNowAdjustOffsetPrint;

                    this.lstDocument[nbaseIndex].IsSelectObjectModeForFormulaEdit = _openedDocument.TabDocument.IsSelectObjectModeForFormulaEdit;
                    this.lstDocument[nbaseIndex].SelectedObjectIdx = _openedDocument.TabDocument.SelectedObjectIdx;
                    this.lstDocument[nbaseIndex].SelectedObjectName = _openedDocument.TabDocument.SelectedObjectName;

                    this.lstDocument[nbaseIndex].m_nindexZoom = _openedDocument.TabDocument.m_nindexZoom;

                    // 테이블 정보 복사....
                    if (_openedDocument.TabDocument.m_itiTable.m_sheet != null)
                    {
                        // Sheets are copied with Clone. If the source has no sheet or formula
                        // sheet, the destination keeps the one it already had.
                        this.lstDocument[nbaseIndex].m_itiTable.m_sheet = _openedDocument.TabDocument.m_itiTable.m_sheet.Clone();
                    }
                    if (_openedDocument.TabDocument.m_itiTable.m_sheetformula != null)
                    {
                        this.lstDocument[nbaseIndex].m_itiTable.m_sheetformula = _openedDocument.TabDocument.m_itiTable.m_sheetformula.Clone();
                    }
                    this.lstDocument[nbaseIndex].m_itiTable.m_enterAction = _openedDocument.TabDocument.m_itiTable.m_enterAction;
                    this.lstDocument[nbaseIndex].m_itiTable.m_bSetHeader = _openedDocument.TabDocument.m_itiTable.m_bSetHeader;
                    this.lstDocument[nbaseIndex].m_itiTable.m_bSetSeperator = _openedDocument.TabDocument.m_itiTable.m_bSetSeperator;
                    this.lstDocument[nbaseIndex].m_itiTable.m_strPortName = _openedDocument.TabDocument.m_itiTable.m_strPortName;
                    this.lstDocument[nbaseIndex].m_itiTable.m_strPrinterName = _openedDocument.TabDocument.m_itiTable.m_strPrinterName;
                    this.lstDocument[nbaseIndex].m_itiTable.m_bTableDataLinked = _openedDocument.TabDocument.m_itiTable.m_bTableDataLinked;
                    this.lstDocument[nbaseIndex].m_itiTable.m_szTableDataLinkPath = _openedDocument.TabDocument.m_itiTable.m_szTableDataLinkPath;
                    this.lstDocument[nbaseIndex].m_itiTable.m_nTableDataLinkSheet = _openedDocument.TabDocument.m_itiTable.m_nTableDataLinkSheet;

                    //이미지 인쇄기 세팅 복사
                    if (ItiApp.TPVersion == ItiVersion.TP4 || ItiApp.TPVersion == ItiVersion.TP5 || _openedDocument.TabDocument.m_ptDevMode == null || _openedDocument.TabDocument.m_ptDevNames == null)
                    {
                        //정상 인쇄기 인식 처리를 위한 배열 갱신 처리(Xml로 쓰고 다시 읽어서 적용시켜야 함)
                        var settings = new XmlWriterSettings();
                        settings.Encoding = Encoding.UTF8;
                        settings.Indent = true;
                        settings.IndentChars = "   ";

                        // Writes a request file in the work folder naming the two raw output paths
                        // and the destination page's printer, paper kind, orientation (1 for
                        // portrait, 2 for landscape) and paper source. SetInitialEnvironment is
                        // then given this file and an output path.
                        XmlWriter writer = XmlWriter.Create(ItiApp.WorkPath + "pgset_in.XML", settings);

                        writer.WriteStartElement("SampleTest");

                        //XML 입력 파일 정보
                        writer.WriteStartElement("DevModePath");
                        writer.WriteValue(ItiApp.WorkPath + "devmode.raw");
                        writer.WriteEndElement();

                        writer.WriteStartElement("DevNamePath");
                        writer.WriteValue(ItiApp.WorkPath + "devnames.raw");
                        writer.WriteEndElement();

                        writer.WriteStartElement("Set_PrinterName");
                        writer.WriteValue(this.lstDocument[nbaseIndex].m_strPrinterName);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Set_PageIndex");
                        writer.WriteValue(this.lstDocument[nbaseIndex].m_PaperSize.RawKind);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Set_PageOrientation");
                        writer.WriteValue(this.lstDocument[nbaseIndex].m_bPrintPortrait ? 1 : 2);
                        writer.WriteEndElement();

                        writer.WriteStartElement("Set_PageSource");
                        writer.WriteValue(this.lstDocument[nbaseIndex].m_PaperSource.RawKind);
                        writer.WriteEndElement();

                        writer.WriteEndElement();

                        // Closing flushes the XML to disk before SetInitialEnvironment opens the
                        // path.
                        writer.Close();
                        ItiDocument.SetInitialEnvironment(ItiApp.WorkPath + "pgset_in.XML", ItiApp.WorkPath + "pgset_out.XML");

                        //변환 이후에
                        try
                        {
                            // Each raw file is read whole into a new array sized to the file's
                            // length. If either file cannot be opened, the error is ignored and
                            // that field keeps its earlier value.
                            using (var filestream = File.OpenRead(ItiApp.WorkPath + "devmode.raw"))
                            {
                                this.lstDocument[nbaseIndex].m_ptDevMode = new byte[filestream.Length];
                                filestream.Read(this.lstDocument[nbaseIndex].m_ptDevMode, 0, Convert.ToInt32(filestream.Length));
                            }
                            using (var filestream = File.OpenRead(ItiApp.WorkPath + "devnames.raw"))
                            {
                                this.lstDocument[nbaseIndex].m_ptDevNames = new byte[filestream.Length];
                                filestream.Read(this.lstDocument[nbaseIndex].m_ptDevNames, 0, Convert.ToInt32(filestream.Length));
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // Fresh arrays of the same length are used, so later edits to one
                        // document's blocks do not show up in the other.
                        this.lstDocument[nbaseIndex].m_ptDevMode = new byte[_openedDocument.TabDocument.m_ptDevMode.Length];
                        _openedDocument.TabDocument.m_ptDevMode.CopyTo(this.lstDocument[nbaseIndex].m_ptDevMode, 0);
                        this.lstDocument[nbaseIndex].m_ptDevNames = new byte[_openedDocument.TabDocument.m_ptDevNames.Length];
                        _openedDocument.TabDocument.m_ptDevNames.CopyTo(this.lstDocument[nbaseIndex].m_ptDevNames, 0);
                    }
                    // Runs after every copied tab, on both the rebuild path and the byte-copy
                    // path.
                    ItiDocument.ClearPgSetFiles();
                    
                    // Advances only for tabs that were copied, so the selected source tabs fill
                    // consecutive destination pages.
                    nbaseIndex++;
                }
            }
        }

        /// <summary>
        /// Matches pages by ID rather than by reference and returns the first page with an equal
        /// ID, or -1 when none matches. itidoc is dereferenced, so it must not be null.
        /// </summary>
        public int GetIndexOfDocument(ItiDocument itidoc)
        {
            for (int i = 0; i < this.lstDocument.Count; i++)
            {
                if (this.lstDocument[i].ID == itidoc.ID)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Returns -1 when there are no pages and 0 when no page has a background. Otherwise it
        /// returns the largest GetMemoryNeed among pages with a background image; for example,
        /// pages needing 4000 and 9000 plus one blank page give 9000.
        /// </summary>
        public int GetMaximumBackgroundSize()
        {
            if (lstDocument == null || lstDocument.Count == 0)
                return -1;

            int maxori = 0;
            if (lstDocument[0].BackgroundImage == null)
                maxori = 0;
            else
                maxori = lstDocument[0].GetMemoryNeed();

            for (int i = 1; i < lstDocument.Count; i++)
            {
                if (lstDocument[i].BackgroundImage != null)
                {
                    var maxnew = lstDocument[i].GetMemoryNeed();
                    if (maxnew > maxori)
                        maxori = maxnew;
                }
            }

            return maxori;
        }

        /// <summary>
        /// Returns true as soon as one page under consideration has no background image, and false
        /// for an empty list. With bCheckInSelected, only pages whose tab is selected, or selected
        /// but not shown, are considered. TabPages is indexed alongside the page list, so both must
        /// be the same length.
        /// </summary>
        public bool CheckNoBackground(bool bCheckInSelected = false)
        {
            for (int i = 0; i < lstDocument.Count; i++)
                if (!bCheckInSelected || ((ItiApp.MainFrame.tabControl.TabPages[i].Selected || ItiApp.MainFrame.tabControl.TabPages[i].SelectedButNoShow)))
                    if (lstDocument[i].BackgroundImage == null)
                        return true;

            return false;
        }

        /// <summary>
        /// Copies settings, table data, printer blocks and cloned objects from page nBeforePos onto
        /// the existing page nAfterPos; no page is inserted. With bIsCopy the destination gets a
        /// numbered name; otherwise it takes the source name as it is.
        /// </summary>
        public void CopyTab(int nBeforePos, int nAfterPos, bool bIsCopy = true)
        {
            this.lstDocument[nAfterPos].m_DPIforAdjust = this.lstDocument[nBeforePos].m_DPIforAdjust;

            if (bIsCopy)
            {
                int number = 1;
                string newsheetname;
                var sheetname = this.lstDocument[nBeforePos].SheetName;
                // Splits off a trailing "(n)" in the same way as OpenData. A bracketed text that
                // is not an integer sets the number to 0.
                if (sheetname.LastIndexOf('(') > 0 && sheetname.LastIndexOf(')') > 0)
                {
                    if (sheetname.LastIndexOf(')') > sheetname.LastIndexOf('('))
                    {
                        string strnum = sheetname.Substring(sheetname.LastIndexOf('(') + 1, sheetname.LastIndexOf(')') - sheetname.LastIndexOf('(') - 1);
                        Int32.TryParse(strnum, out number);
                    }
                    sheetname = sheetname.Substring(0, sheetname.LastIndexOf('('));
                }
                bool bexist;
                // The number is raised before the first try, so a copy is numbered one above its
                // source: "Sheet" becomes "Sheet(2)" and "Sheet(3)" becomes "Sheet(4)". The number
                // keeps rising while any other page already uses the name.
                do
                {
                    bexist = false;
                    number++;
                    if (number > 0)
                        newsheetname = sheetname + "(" + number.ToString() + ")";
                    else
                        newsheetname = sheetname;

                    for (int i = 0; i < lstDocument.Count; i++)
                    {
                        // Every page is checked without breaking early, and the destination page's
                        // own name is ignored.
                        if (i != nAfterPos && lstDocument[i].SheetName == newsheetname)
                        {
                            bexist = true;
                        }
                    }
                } while (bexist);

                this.lstDocument[nAfterPos].SheetName = newsheetname;
            }
            else
                this.lstDocument[nAfterPos].SheetName = this.lstDocument[nBeforePos].SheetName;
            // Keeps the destination tab's title the same as its new page name.
            ItiApp.MainFrame.tabControl.TabPages[nAfterPos].Title = this.lstDocument[nAfterPos].SheetName;
            this.lstDocument[nAfterPos].HPositionRatio = this.lstDocument[nBeforePos].HPositionRatio;
            this.lstDocument[nAfterPos].VPositionRatio = this.lstDocument[nBeforePos].VPositionRatio;
            // A cloned bitmap keeps the two pages' images separate. Without a source image, the
            // destination keeps its own.
            if (this.lstDocument[nBeforePos].BackgroundImage != null)
                this.lstDocument[nAfterPos].BackgroundImage = (Bitmap)this.lstDocument[nBeforePos].BackgroundImage.Clone();
            this.lstDocument[nAfterPos].m_fAngle = this.lstDocument[nBeforePos].m_fAngle;


            this.lstDocument[nAfterPos].m_bPrintBackImage = this.lstDocument[nBeforePos].m_bPrintBackImage;
            this.lstDocument[nAfterPos].m_bObjListFocused = this.lstDocument[nBeforePos].m_bObjListFocused;
            this.lstDocument[nAfterPos].m_fZoom = this.lstDocument[nBeforePos].m_fZoom;
            this.lstDocument[nAfterPos].m_fTableZoom = this.lstDocument[nBeforePos].m_fTableZoom;

            this.lstDocument[nAfterPos].m_listHGuide.Clear();
            this.lstDocument[nAfterPos].m_listHGuide.AddRange(this.lstDocument[nBeforePos].m_listHGuide);
            this.lstDocument[nAfterPos].m_listVGuide.Clear();
            this.lstDocument[nAfterPos].m_listVGuide.AddRange(this.lstDocument[nBeforePos].m_listVGuide);

            this.lstDocument[nAfterPos].m_bIsAdjustingPrint = this.lstDocument[nBeforePos].m_bIsAdjustingPrint;
            this.lstDocument[nAfterPos].m_strPrinterName = this.lstDocument[nBeforePos].m_strPrinterName;
            this.lstDocument[nAfterPos].m_PaperSize = this.lstDocument[nBeforePos].m_PaperSize;
            this.lstDocument[nAfterPos].m_bPrintPortrait = this.lstDocument[nBeforePos].m_bPrintPortrait;

            this.lstDocument[nAfterPos].m_bIsRulerOn = this.lstDocument[nBeforePos].m_bIsRulerOn;
            this.lstDocument[nAfterPos].m_ptViewOffset = this.lstDocument[nBeforePos].m_ptViewOffset;
            this.lstDocument[nAfterPos].m_bIsGuideOn = this.lstDocument[nBeforePos].m_bIsGuideOn;
            this.lstDocument[nAfterPos].m_bLockGuid = this.lstDocument[nBeforePos].m_bLockGuid;
            this.lstDocument[nAfterPos].m_bIsSnapeToGuide = this.lstDocument[nBeforePos].m_bIsSnapeToGuide;

            this.lstDocument[nAfterPos].m_itiGridSnapDirect = this.lstDocument[nBeforePos].m_itiGridSnapDirect;
            this.lstDocument[nAfterPos].m_szfPrintScale = this.lstDocument[nBeforePos].m_szfPrintScale;
            this.lstDocument[nAfterPos].m_ptCoordinate = this.lstDocument[nBeforePos].m_ptCoordinate;
            this.lstDocument[nAfterPos].m_ptPrivCoordinate = this.lstDocument[nBeforePos].m_ptPrivCoordinate;
            this.lstDocument[nAfterPos].m_bStretchToPage = this.lstDocument[nBeforePos].m_bStretchToPage;
            this.lstDocument[nAfterPos].SetLockRate = this.lstDocument[nBeforePos].SetLockRate;

            this.lstDocument[nAfterPos].m_bUpdate = this.lstDocument[nBeforePos].m_bUpdate;
            this.lstDocument[nAfterPos].m_bShowField = this.lstDocument[nBeforePos].m_bShowField; 
            this.lstDocument[nAfterPos].m_bIsBookPrintMode = this.lstDocument[nBeforePos].m_bIsBookPrintMode;
            this.lstDocument[nAfterPos].m_strFileName = this.lstDocument[nBeforePos].m_strFileName;

            this.lstDocument[nAfterPos].m_bIsAllView = this.lstDocument[nBeforePos].m_bIsAllView;
            this.lstDocument[nAfterPos].FileExtentionImage = this.lstDocument[nBeforePos].FileExtentionImage;
            this.lstDocument[nAfterPos].nBackImageSaveType = this.lstDocument[nBeforePos].nBackImageSaveType;

            this.lstDocument[nAfterPos].m_ptfOffset = this.lstDocument[nBeforePos].m_ptfOffset;
            this.lstDocument[nAfterPos].m_bAppliedOffsetToObjects = this.lstDocument[nBeforePos].m_bAppliedOffsetToObjects;
            this.lstDocument[nAfterPos].m_bNowAdjustOffsetPrint = this.lstDocument[nBeforePos].m_bNowAdjustOffsetPrint;

            this.lstDocument[nAfterPos].IsSelectObjectModeForFormulaEdit = this.lstDocument[nBeforePos].IsSelectObjectModeForFormulaEdit;
            this.lstDocument[nAfterPos].SelectedObjectIdx = this.lstDocument[nBeforePos].SelectedObjectIdx;
            this.lstDocument[nAfterPos].SelectedObjectName = this.lstDocument[nBeforePos].SelectedObjectName;

            this.lstDocument[nAfterPos].m_nindexZoom = this.lstDocument[nBeforePos].m_nindexZoom;

            // 테이블 정보 복사....
            if (this.lstDocument[nBeforePos].m_itiTable.m_sheet != null)
            {
                this.lstDocument[nAfterPos].m_itiTable.m_sheet = this.lstDocument[nBeforePos].m_itiTable.m_sheet.Clone();
            }
            if (this.lstDocument[nBeforePos].m_itiTable.m_sheetformula != null)
            {
                this.lstDocument[nAfterPos].m_itiTable.m_sheetformula = this.lstDocument[nBeforePos].m_itiTable.m_sheetformula.Clone();
            }
            this.lstDocument[nAfterPos].m_itiTable.m_enterAction = this.lstDocument[nBeforePos].m_itiTable.m_enterAction;
            this.lstDocument[nAfterPos].m_itiTable.m_bSetHeader = this.lstDocument[nBeforePos].m_itiTable.m_bSetHeader;
            this.lstDocument[nAfterPos].m_itiTable.m_bSetSeperator = this.lstDocument[nBeforePos].m_itiTable.m_bSetSeperator;
            this.lstDocument[nAfterPos].m_itiTable.m_strPortName = this.lstDocument[nBeforePos].m_itiTable.m_strPortName;
            this.lstDocument[nAfterPos].m_itiTable.m_strPrinterName = this.lstDocument[nBeforePos].m_itiTable.m_strPrinterName;
            this.lstDocument[nAfterPos].m_itiTable.m_bTableDataLinked = this.lstDocument[nBeforePos].m_itiTable.m_bTableDataLinked;
            this.lstDocument[nAfterPos].m_itiTable.m_szTableDataLinkPath = this.lstDocument[nBeforePos].m_itiTable.m_szTableDataLinkPath;
            this.lstDocument[nAfterPos].m_itiTable.m_nTableDataLinkSheet = this.lstDocument[nBeforePos].m_itiTable.m_nTableDataLinkSheet;


            // Objects already on the destination are dropped before the clones are added below.
            this.lstDocument[nAfterPos].m_listObjects.Clear();



            // There is no null check here, so both printer blocks must be present on the source
            // page. Fresh arrays keep the two pages' blocks separate.
            this.lstDocument[nAfterPos].m_ptDevMode = new byte[this.lstDocument[nBeforePos].m_ptDevMode.Length];
            this.lstDocument[nBeforePos].m_ptDevMode.CopyTo(this.lstDocument[nAfterPos].m_ptDevMode, 0);
            this.lstDocument[nAfterPos].m_ptDevNames = new byte[this.lstDocument[nBeforePos].m_ptDevNames.Length];
            this.lstDocument[nBeforePos].m_ptDevNames.CopyTo(this.lstDocument[nAfterPos].m_ptDevNames, 0);

            // 출력객체들을 하나씩 얻어냄
            ItiApp.DontRefresh = true;
            // Refresh is suppressed while the objects are added. Clone runs with the source
            // object's m_pCloneDocument pointing at the destination page, and that field stays set
            // on the source object afterwards.
            for (int j = 0; j < this.lstDocument[nBeforePos].m_listObjects.Count; j++)
            {
                // 객체 복제 후 대상 탭에 추가
                ItiDrawObject pObj = this.lstDocument[nBeforePos].m_listObjects[j];
                pObj.m_pCloneDocument = this.lstDocument[nAfterPos];
                ItiDrawObject newObj = pObj.Clone() as ItiDrawObject;
                // The name is copied onto the clone explicitly after Clone returns.
                newObj.Name = this.lstDocument[nBeforePos].m_listObjects[j].Name;
                this.lstDocument[nAfterPos].m_listObjects.Add(newObj);
            }
            // Refresh is turned back on once every cloned object has been added.
            ItiApp.DontRefresh = false;
        }
    }
}
