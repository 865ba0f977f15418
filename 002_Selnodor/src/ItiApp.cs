/*
 * Runs the application's start-up and its command-line print and preview mode, and holds
 * process-wide state that other code reads through static members. Main enumerates the installed
 * fonts and passes the arguments to ProcessArguments. That call either ends the process after a
 * command-line job or lets Main show a logo on its own thread, run MainFrame and clear the work
 * folder afterwards. ProcessArguments fills the static option fields and hands off to
 * ProcessCommandLine, which loads a template of any supported format and applies the row, table,
 * background and printer options tab by tab. PrintPageOfCommandLine and ShowTableRow then move
 * through table rows, one printed page at a time. SheetFormula_CellChanged copies computed
 * formula-sheet values back into linked text objects, and smaller helpers parse cell tags, test
 * numeric and UTF-8 text, look up font charsets and rescale dialog fonts.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Collections.Generic;


using System.Windows.Forms;
using System.Threading;
using System.Text;
using Itipro.resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using FarPoint.Win.Spread;

using Selnodor.Objects;
using Selnodor.PropSheet;
using Selnodor.MainClasses;
using Selnodor.Extension;
using Selnodor.Extension.PrintPreview;
using Selnodor.Extension.Itipro4Linker;
using Selnodor.Extension.Itipro5Linker;
using Selnodor.Extension.Itipro6Linker;
using Selnodor.Extension.Itipro7Linker;
using Selnodor.Extension.Itipro8Linker;

namespace Selnodor
{
    /// <summary>
    /// Every member is static. ProcessArguments fills the command-line fields once, and
    /// ProcessCommandLine and the print handler read them later, so these fields carry shared state
    /// between those calls.
    /// </summary>
    class ItiApp
    {
        /// <summary>
        /// The raw array from Environment.GetCommandLineArgs. Index 0 is the executable path, which
        /// is why argument parsing begins at index 1.
        /// </summary>
        public static string[] command_args;
        /// <summary>
        /// Set by -dp. It excludes -p in either order, because each option throws when the other
        /// was already given.
        /// </summary>
        public static bool DefaultPrinter   = false;
        /// <summary>
        /// Set only by -pv, together with FileName. It makes ProcessCommandLine open a preview
        /// dialog for the first chosen tab instead of printing.
        /// </summary>
        public static bool PrintPreview     = false;
        /// <summary>
        /// Image or PDF path from -bg. When it is non-empty it replaces each printed tab's
        /// background, and the new image's rounded horizontal DPI must match the old one.
        /// </summary>
        public static string Background    = "";
        public static string PrinterName   = "";
        /// <summary>
        /// The document named by -pv, -i, -o or a bare .tp argument. Most options first check that
        /// it is non-empty, which forces the file to be named before them.
        /// </summary>
        public static string FileName      = "";
        /// <summary>
        /// Table file from -d (.xls, .xlsx, .csv or .sid). When set, it replaces the tab's table
        /// sheet before printing, and a failed load stops the job.
        /// </summary>
        public static string TableName     = "";
        /// <summary>
        /// Path from -nt. When it is non-empty, ProcessArguments returns true after its checks
        /// instead of running the command-line print.
        /// </summary>
        public static string TabContentPath = "";
        /// <summary>
        /// Rows chosen by -r. They are one-based as typed and become zero-based just before
        /// ProcessCommandLine runs; the list is emptied when a 0 asked for all rows.
        /// </summary>
        public static List<int> Rows        = new List<int>();
        /// <summary>
        /// Tab numbers from -t, one-based until ProcessCommandLine subtracts one. With -a the list
        /// is rebuilt as every tab index plus a trailing 0, which PrintPageOfCommandLine consumes
        /// as an end marker.
        /// </summary>
        public static List<int> Pages       = new List<int>();
        /// <summary>
        /// Numbers parsed from the -nt list. An entry that does not parse is stored as 0.
        /// </summary>
        public static List<int> Tabs        = new List<int>();
        /// <summary>
        /// HasPrintBackground records that -b appeared at all, and IsPrintBackground holds its
        /// on/off value. The document's background-print flag is overwritten only when the former
        /// is true.
        /// </summary>
        public static bool IsPrintBackground = false;
        public static bool HasPrintBackground = false;
        /// <summary>
        /// Same pairing for -s: HassShowObject says the option appeared, and IsBookPrintMode holds
        /// its value, which is copied into the tab's book print mode.
        /// </summary>
        public static bool IsBookPrintMode  = false;
        public static bool HassShowObject   = false;
        /// <summary>
        /// Set when any -r entry is 0. Rows is then emptied, and every row of the table sheet gets
        /// its print checkbox ticked.
        /// </summary>
        public static bool IsAllRows        = false;
        /// <summary>
        /// Set by -a. All tabs are printed as one job after the per-tab loop, instead of one job
        /// per tab inside it.
        /// </summary>
        public static bool IsAllPages       = false;
        public static bool IsProcessMultiTab = false;
        /// <summary>
        /// Becomes true when ProcessCommandLine starts. SheetFormula_CellChanged then reads the
        /// static formula sheet and itiDoc instead of MainFrame's.
        /// </summary>
        public static bool IsProcessCommandLine = false;
        /// <summary>
        /// Set by -o. ProcessArguments then returns true after its file checks, so the editor opens
        /// rather than anything being printed.
        /// </summary>
        public static bool IsProcessCommandLaunch = false;
        public static bool IsDeserializing  = false;
        public static bool IsRefresingFile  = false;
        public static bool IsUserInteractive  = false;
        public static bool IsTabAddNewing   = false;
        public static bool IsFormulaSetting = false;
        /// <summary>
        /// Copy count from -n, passed to PrinterSettings.Copies as a short. A value below 1 stops
        /// the run with a message.
        /// </summary>
        public static int PageCount        = 1;
        /// <summary>
        /// Page counter within the current tab while printing. It is reset to 0 before each job and
        /// whenever a tab has no more pages, and incremented after each PrintPage call.
        /// </summary>
        private static int nNowPage         = -1;
        private static int nCurRowIdx       = 0;
        ///////////////////////////////////////
        public static FpSpread fpSpread     = null;
        /// <summary>
        /// Formula spread and sheet built through NewFormulaSheet for command-line runs.
        /// RefreshFormulaTable and SheetFormula_CellChanged work on this sheet.
        /// </summary>
        public static FarPoint.Win.Spread.FpSpread fpSpreadForFormula = null;
        public static FarPoint.Win.Spread.SheetView fpSheetForFormula = null;
        /// <summary>
        /// The loaded multi-tab document in command-line mode. Its TabDocument is the tab selected
        /// by CurrentPage.
        /// </summary>
        public static Iti6Document itiDoc   = null;
        public static ItiObjectView itiView = null;
        /// <summary>
        /// ProcessCommandLine configures this document, and PrintPageOfCommandLine reads its
        /// PrinterSettings range while pages are produced.
        /// </summary>
        public static PrintDocument printDocument = null;
        /// <summary>
        /// Preview dialog for a command-line preview. PrintPageOfCommandLine checks its
        /// IsPrintingClicked to choose where drawing starts.
        /// </summary>
        public static EnhancedPrintPreviewDialog printpreviewDlg = null;

        [NonSerialized]
        public static List<byte> m_listCharset = new List<byte>();
        [NonSerialized]
        public static List<string> m_listFontNames = new List<string>();

        [NonSerialized]
        public static int m_nBeginRow = 0;

        [NonSerialized]
        public static bool IsTempSpread = false;
        [NonSerialized]
        public static int IsTempSheetIndex = -1;
        [NonSerialized]
        public static bool IsTableRefresh = false;
        [NonSerialized]
        public static int AppKey = -1;
        [NonSerialized]
        public static bool DontRefresh = false;

        [NonSerialized]
        public static bool DisablePaperArea = false;

        /// <summary>
        /// The type and state icons are read from the resource assembly once, when the class is
        /// first used, and every caller shares them.
        /// </summary>
        public static Image imgResourceTypeText = Itipro.resources.Properties.Resources.TypeText;
        public static Image imgResourceTypeShape = Itipro.resources.Properties.Resources.TypeShape;
        public static Image imgResourceTypeCheck = Itipro.resources.Properties.Resources.TypeCheck;
        public static Image imgResourceTypeTable = Itipro.resources.Properties.Resources.TypeTable;
        public static Image imgResourceTypeLabel = Itipro.resources.Properties.Resources.TypeLabel;
        public static Image imgResourceTypeImage = Itipro.resources.Properties.Resources.TypeImage;

        public static Image imgResourceTypeQrcode = Itipro.resources.Properties.Resources.TypeQrcode;

        public static Image imgResourceObjectPrint = Itipro.resources.Properties.Resources.ObjectPrint;
        public static Image imgResourceObjectFix   = Itipro.resources.Properties.Resources.ObjectFix;
        public static Image imgResourceObjectTransparent   = Itipro.resources.Properties.Resources.ObjectTransparent;
        public static Image imgResourceObjectTextDate = Itipro.resources.Properties.Resources.ObjectTextDate_Image;
        public static Image imgResourceObjectTextCalc = Itipro.resources.Properties.Resources.ObjectTextCalc_Image;
        public static Image imgResourceObjectTextLink = Itipro.resources.Properties.Resources.ObjectLink_Image;

        public static Image imgZoomingSidePos = Itipro.resources.Properties.Resources.SidePosImage;
        public static Image imgZoomingSidePosDisabled = Itipro.resources.Properties.Resources.SidePosImageDisabled;

        /// <summary>
        /// When true, Main restarts the application after MainFrame closes instead of saving the
        /// registry values.
        /// </summary>
        public static bool FactoryMode = false;
        public static float fStrechX = 1.0f;
        public static float fStrechY = 1.0f;
        public static float fSolutionX = 1.0f;
        public static float fSolutionY = 1.0f;
        public static float fCrdX = (0);
        public static float fCrdY = (0);
        private static int nIdx = 0;
        public static bool bDuplicateName  = true;
        public static bool bNoIncreaseIndex = false;
        public static bool bIsSaved = false;

        private static bool _isPreview = false;
        /// <summary>
        /// Plain wrapper over _isPreview with no side effects. IsClosing and IsRectObject below
        /// follow the same pattern.
        /// </summary>
        public static bool IsPreviewObjectPanel
        {
            get
            {
                return _isPreview;
            }
            set
            {
                _isPreview = value;
            }
        }

        private static bool _isClosing = false;
        public static bool IsClosing
        {
            get
            {
                return _isClosing;
            }
            set
            {
                _isClosing = value;
            }
        }
        /// <summary>
        /// Scans the open forms on every read and returns the first ItiHankoDlg, or null when none
        /// is open. Nothing is cached.
        /// </summary>
        public static ItiHankoDlg HankoDlg
        {
            get
            {
                foreach(System.Windows.Forms.Form frm in System.Windows.Forms.Application.OpenForms)
                {
                    if (frm is ItiHankoDlg)
                    {
                        return (ItiHankoDlg)frm;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Same scan for the main window. It is null before Application.Run shows the window and
        /// after it closes, which is why command-line code uses the static sheet and document
        /// instead.
        /// </summary>
        public static MainFrame MainFrame
        {
            get
            {
                foreach (System.Windows.Forms.Form frm in System.Windows.Forms.Application.OpenForms)
                {
                    if (frm is MainFrame)
                    {
                        return (MainFrame)frm;
                    }
                }
                return null;
            }
        }

        private static bool _isRect = false;
        public static bool IsRectObject
        {
            get
            {
                return _isRect;
            }
            set
            {
                _isRect = value;
            }
        }

        /// <summary>
        /// Takes the DPI from a Graphics of the first open form, created and disposed on every
        /// read. With no form open it falls back to 96 by 96, the value RescaleControlFont treats
        /// as unscaled.
        /// </summary>
        public static PointF ScreenResolution
        {
            get
            {
                if (System.Windows.Forms.Application.OpenForms.Count < 1)
                {
                    return new PointF(96, 96);
                }
                using (System.Drawing.Graphics g = System.Windows.Forms.Application.OpenForms[0].CreateGraphics())
                {
                    return new PointF(g.DpiX, g.DpiY);
                }
            }
        }

        /// <summary>
        /// Thread that owns the logo window and its message loop. Main joins it on exit when it is
        /// still alive.
        /// </summary>
        public static Thread threadLogo;
        private static LogoDlg logoDlg;
        /// <summary>
        /// Set once the logo is on the screen and drawn. Under Mono, text is drawn through a
        /// library that is not safe on two threads at once, so the main window is made after it.
        /// </summary>
        private static ManualResetEvent logoShown = new ManualResetEvent(false);
        /// <summary>
        /// Runs on threadLogo. ShowDialog gives the logo its own message loop on this thread, and
        /// the Shown handler forces a paint before it signals logoShown, so anyone waiting knows
        /// the logo is drawn.
        /// </summary>
        public static void ThreadProc()
        {
            logoDlg = new LogoDlg() { TopMost = true };
            logoDlg.Shown += delegate
            {
                logoDlg.Refresh();
                logoShown.Set();
            };
            logoDlg.ShowDialog();
        }
        /// <summary>
        /// Waits until the logo is shown; false when its thread ended without showing it.
        /// </summary>
        private static bool WaitForLogo()
        {
            // Waiting in 20 ms slices lets the loop notice that the thread ended without ever
            // setting the event, instead of blocking forever.
            while (threadLogo != null && threadLogo.IsAlive)
            {
                if (logoShown.WaitOne(20))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Closes the logo through its own thread once the main window is up, so threadLogo ends.
        /// </summary>
        internal static void CloseLogo()
        {
            // When the wait fails, the thread has already ended and there is no dialog left to
            // close. Invoke runs Close on the logo thread, which owns the dialog.
            if (WaitForLogo())
            {
                logoDlg.Invoke(new MethodInvoker(logoDlg.Close));
            }
        }

        /// <summary>
        /// Set by RetrieveFileFormat from the file extension. Main starts it at TP9.
        /// </summary>
        public static ItiVersion TPVersion;
        public static string         WorkPath;        /* 作業ディレクトリ */
        /// <summary>
        /// Folder of the executable with a trailing separator. PrepareLogPath builds TemplatePath
        /// and HankoPath under it.
        /// </summary>
        public static string         LogPath;
        public static string         TemplatePath;
        public static string         HankoPath;

        /// <summary>
        /// Full path of TWAIN_LOG.log inside LogPath. Main deletes that file at start-up.
        /// </summary>
        private static string strLogFileName;

        /// <summary>
        /// Orders the pair so that first &lt;= second. It returns at once when first &lt; second
        /// and otherwise exchanges them, so 7,3 becomes 3,7 and equal values stay as they are.
        /// </summary>
        private static void swap(ref int first, ref int second)
        {
            if (first < second)
            {
                return;
            }
            int temp = first;
            first = second;
            second = temp;
        }
        //獨自モードで起動されたとき、コマンドの処理を行います。
        private static bool ProcessArguments(string[] args)
        {
            // Walks the arguments after the executable path, each option consuming itself plus its
            // values. On bad input it shows a message and returns false, and Main then exits. It
            // returns true when the editor should open. Otherwise it runs the job and returns
            // ProcessCommandLine's result.
            command_args = args;
            int iPos = 1;
            int nFirst = 0;
            int nSecond = 0;

            // Matches a range such as 3-7 and captures both ends. A plain number such as 4 does
            // not match and is parsed as a single value instead.
            Regex re = new Regex("^(?<first>[0-9]+?)-(?<second>[0-9]+?)$");
            Match val;

            try
            {
                while (iPos < command_args.Length)
                {
                    switch (command_args[iPos])
                    {
                        // -dp takes no value, and the default printer is looked up later, when
                        // printing.
                        case "-dp":  //set default printer
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            if (PrinterName != "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidPrinterOption);
                            }
                            DefaultPrinter = true;
                            iPos++;
                            break;
                        // -pv must be the first file option and takes the file as its value, so
                        // -pv form.tp9 sets both the file and preview mode.
                        case "-pv":  //show print preview
                            if (FileName == "")
                            {
                                FileName = command_args[iPos + 1];
                                PrintPreview = true;
                                iPos += 2;
                            }
                            else
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidPreviewOption);
                            }
                            break;
                        // The extension test for the background is case-sensitive, so IMG.PNG is
                        // refused while img.png is accepted.
                        case "-bg":  //set background
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            if (command_args[iPos + 1].EndsWith(".bmp") ||
                                command_args[iPos + 1].EndsWith(".jpg") ||
                                command_args[iPos + 1].EndsWith(".jpeg") ||
                                command_args[iPos + 1].EndsWith(".png") ||
                                command_args[iPos + 1].EndsWith(".tif") ||
                                command_args[iPos + 1].EndsWith(".tiff") ||
                                command_args[iPos + 1].EndsWith(".pdf"))
                            {
                                Background = command_args[iPos + 1];
                            }
                            else
                            {
                                throw new Exception(Selnodor.Properties.Resources.ExpectedBackgroundName);
                            }
                            iPos += 2;
                            break;
                        // -nt takes two values, the content path and a comma list of numbers, so
                        // it advances by three. It does not require a file to be named first.
                        case "-nt":  //set tab content file path
                            TabContentPath = command_args[iPos + 1];
                            string[] arrTab = command_args[iPos + 2].Split(',');
                            foreach (string strTab in arrTab)
                            {
                                val = re.Match(strTab);
                                int.TryParse(strTab, out nFirst);
                                Tabs.Add(nFirst);

                            }
                            iPos += 3;
                            break;
                        case "-p":  //assign the printer name
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            if (DefaultPrinter)
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidPrinterOption);
                            }
                            PrinterName = command_args[iPos + 1];
                            iPos += 2;
                            break;
                        // -i names the file to open. Any second file option after an earlier one
                        // throws InvalidPreviewOption.
                        case "-i":  //specify the input file
                            if (FileName == "")
                            {
                                if (!IsProcessCommandLaunch)
                                {
                                    FileName = command_args[iPos + 1];
                                }
                                iPos += 2;
                            }
                            else
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidPreviewOption);
                            }
                            break;
                        // -o accepts only .tp2 to .tp9 names (case-sensitive) and marks the run as
                        // an editor launch. ProcessArguments then returns true once the file and
                        // table checks pass.
                        case "-o":  //specify the output file
                            if (FileName == "")
                            {
                                if (command_args[iPos + 1].EndsWith(".tp9") ||
                                    command_args[iPos + 1].EndsWith(".tp8") ||
                                    command_args[iPos + 1].EndsWith(".tp7") ||
                                    command_args[iPos + 1].EndsWith(".tp6") ||
                                    command_args[iPos + 1].EndsWith(".tp5") ||
                                    command_args[iPos + 1].EndsWith(".tp2") ||
                                    command_args[iPos + 1].EndsWith(".tp3") ||
                                    command_args[iPos + 1].EndsWith(".tp4") )
                                {
                                    FileName = command_args[iPos + 1];
                                }
                                else
                                {
                                    throw new Exception(Selnodor.Properties.Resources.InvalidFile);
                                }
                                IsProcessCommandLaunch = true;
                                iPos += 2;
                            }
                            else
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidPreviewOption);
                            }
                            break;
                        case "-d":  //assign the delimiter table file
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            // This option lower-cases its value before the extension test, so
                            // DATA.CSV is accepted, while TableName keeps the original spelling.
                            string strTableFileName = command_args[iPos + 1].ToLower();                            
                            if (strTableFileName.EndsWith(".xls") || 
                                strTableFileName.EndsWith(".xlsx") ||
                                strTableFileName.EndsWith(".csv") || 
                                strTableFileName.EndsWith(".sid"))
                            {
                                TableName = command_args[iPos + 1];
                            }
                            else
                            {
                                throw new Exception(Selnodor.Properties.Resources.ExpectedItiproFileName);
                            }
                            iPos += 2;
                            break;
                        // -r takes a comma list of rows and ranges. For example, 2,5-3 adds 2, 3,
                        // 4 and 5, because swap orders reversed bounds; a token that is neither
                        // form throws InvalidInputRows.
                        case "-r":  //print rows
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            string[] arrRow = command_args[iPos + 1].Split(',');
                            foreach (string rangeRow in arrRow)
                            {
                                val = re.Match(rangeRow);
                                if (val.Length == 0)
                                {
                                    if (!int.TryParse(rangeRow, out nFirst))
                                    {
                                        throw new Exception(Selnodor.Properties.Resources.InvalidInputRows);
                                    }
                                    Rows.Add(nFirst);
                                }
                                else
                                {
                                    if (!int.TryParse(val.Groups["first"].Value, out nFirst)  ||
                                        !int.TryParse(val.Groups["second"].Value, out nSecond))
                                    {
                                        throw new Exception(Selnodor.Properties.Resources.InvalidInputRows);
                                    }
                                    swap(ref nFirst, ref nSecond);
                                    for (int row = nFirst; row <= nSecond; row++)
                                    {
                                        Rows.Add(row);
                                    }
                                }

                            }
                            // A 0 anywhere in the list means every row, so 0,4 sets IsAllRows and
                            // leaves Rows empty.
                            foreach (int nRow in Rows)
                            {
                                if (nRow == 0)
                                {
                                    IsAllRows = true;
                                }
                            }
                            if (IsAllRows)
                            {
                                Rows.Clear();
                            }
                            iPos += 2;
                            break;


                        // -a takes no value and turns on both all-pages and multi-tab processing.
                        case "-a":  //print All Pages
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            IsAllPages = true;
                            IsProcessMultiTab = true;
                            iPos += 1;
                            break;
                        // -t uses the same list syntax as -r. Tab 0 is refused because tab numbers
                        // are one-based.
                        case "-t":  //print pages
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            string[] arrPage = command_args[iPos + 1].Split(',');
                            foreach (string rangeTab in arrPage)
                            {
                                val = re.Match(rangeTab);
                                if (val.Length == 0)
                                {
                                    if (!int.TryParse(rangeTab, out nFirst))
                                    {
                                        throw new Exception(Selnodor.Properties.Resources.InvalidInputTab);
                                    }
                                    Pages.Add(nFirst);
                                }
                                else
                                {
                                    if (!int.TryParse(val.Groups["first"].Value, out nFirst) ||
                                        !int.TryParse(val.Groups["second"].Value, out nSecond))
                                    {
                                        throw new Exception(Selnodor.Properties.Resources.InvalidInputTab);
                                    }
                                    swap(ref nFirst, ref nSecond);
                                    for (int row = nFirst; row <= nSecond; row++)
                                    {
                                        Pages.Add(row);
                                    }
                                }

                            }

                            foreach (int nTab in Pages)
                            {
                                if (nTab == 0)
                                {
                                    throw new Exception(Selnodor.Properties.Resources.InvalidTabOption);
                                }
                            }

                            // Any tab given marks multi-tab processing, even a single one. The
                            // clean-up after the loop drops table options only when more than one
                            // tab was listed.
                            if (Pages.Count > 0)
                            {
                                IsProcessMultiTab = true;
                            }
                            iPos += 2;
                            break;
                        // -b on|off is compared case-insensitively, and anything else throws
                        // ExpectedBoolValue.
                        case "-b":  //toggle the background's print
                            HasPrintBackground = true;
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            if (command_args[iPos + 1].ToLower().Equals("on"))
                            {
                                IsPrintBackground = true;
                            }
                            else if (command_args[iPos + 1].ToLower().Equals("off"))
                            {
                                IsPrintBackground = false;
                            }
                            else
                            {
                                throw new Exception(Selnodor.Properties.Resources.ExpectedBoolValue);
                            }
                            iPos += 2;
                            break;
                        // -s on|off sets book print mode with the same on/off rule.
                        case "-s":  //toggle the Object's Print
                            HassShowObject = true;
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }
                            if (command_args[iPos + 1].ToLower().Equals("on"))
                            {
                                IsBookPrintMode = true;
                            }
                            else if (command_args[iPos + 1].ToLower().Equals("off"))
                            {
                                IsBookPrintMode = false;
                            }
                            else
                            {
                                throw new Exception(Selnodor.Properties.Resources.ExpectedBoolValue);
                            }
                            iPos += 2;
                            break;
                        // Convert.ToInt32 throws FormatException for text such as "two". The
                        // FormatException handler below turns that into a message and a false
                        // return.
                        case "-n":  //set number of copies
                            if (FileName == "")
                            {
                                throw new Exception(Selnodor.Properties.Resources.InvalidOptionOrder);
                            }

                            PageCount = Convert.ToInt32(command_args[iPos + 1]);
                            if (PageCount < 1)
                            {
                                MessageBox.Show(Selnodor.Properties.Resources.InvalidPrintCopies, Application.ProductName);
                                return false;
                            }
                            iPos += 2;
                            break;
                        // An unknown token ends parsing. When the first argument names an existing
                        // .tp2 to .tp9 file, that file is taken and the editor opens with it.
                        // Otherwise the error shown depends on whether more arguments follow.
                        default:
                            if (command_args[1].EndsWith(".tp9") ||
                                command_args[1].EndsWith(".tp8") ||
                                command_args[1].EndsWith(".tp7") ||
                                command_args[1].EndsWith(".tp6") ||
                                command_args[1].EndsWith(".tp5") ||
                                command_args[1].EndsWith(".tp2") ||
                                command_args[1].EndsWith(".tp3") ||
                                command_args[1].EndsWith(".tp4") )
                            {
                                FileName = command_args[1];
                                if (!System.IO.File.Exists(FileName))
                                {
                                    throw new Exception(Selnodor.Properties.Resources.InvalidOption);
                                }
                                return true;
                            }
                            else
                            {
                                if (command_args.Length > 2)
                                {
                                    throw new Exception(Selnodor.Properties.Resources.InvalidOption);
                                }
                                else
                                {
                                    throw new Exception(Selnodor.Properties.Resources.InvalidFile);

                                }
                            }
                    }
                }
                // With -a or more than one -t tab, the table file, the row list and the all-rows
                // flag are cleared, so those options act only on single-tab runs. A -o launch
                // keeps them.
                if (!IsProcessCommandLaunch)
                {
                    if (IsAllPages || (IsProcessMultiTab && Pages.Count > 1))
                    {
                        TableName = "";
                        Rows.Clear();
                        IsAllRows = false;
                    }
                }
            }
            catch (FormatException fe)
            {
                ItiApp.WriteBJYLogFile(fe.Message);
                MessageBox.Show("正確な値を入力してください。", Application.ProductName);
                return false;
            }
            catch (IndexOutOfRangeException)
            {
                // Reached when an option that needs a value is the last argument, because
                // command_args[iPos + 1] is then out of range.
                MessageBox.Show("正しいパラメーターを指定してください。", Application.ProductName);
                return false;
            }
            catch (Exception excep)
            {
                ItiApp.WriteBJYLogFile(excep.Message);
                MessageBox.Show(excep.Message, Application.ProductName);
                return false;
            }

            // An empty FileName means no file option was given, so the editor opens normally.
            if (FileName.Length > 0)
            {
                if (!System.IO.File.Exists(FileName))
                {
                    MessageBox.Show(string.Format(Selnodor.Properties.Resources.FileNoFile,FileName) , Application.ProductName);
                    return false;
                }
            }
            else
            {
                return true;
            }

            if (command_args.Length == 1)
            {
                return true;
            }

            if (TableName.Length > 0)
            {
                if (!System.IO.File.Exists(TableName))
                {
                    MessageBox.Show(string.Format(Selnodor.Properties.Resources.FileNoFile, TableName), Application.ProductName);
                    return false;
                }
            }

            // An editor launch or an -nt run stops here, before rows are made zero-based and
            // before anything prints.
            if (IsProcessCommandLaunch || TabContentPath != "")
            {
                return true;
            }

            // Rows are typed one-based but the table sheet is zero-based, so -r 1 selects sheet
            // row 0.
            for (int i = 0; i < Rows.Count; i ++)
            {
                Rows[i] = Rows[i] - 1;
            }
            bool bSuccess = ProcessCommandLine();
            return bSuccess;
        }
        public static void RefreshFormulaTable(ItiTableLink itiTable)
        {
            // Resets each selected column for every one of the table's m_nNumRows rows on the
            // formula sheet: the formula is removed and the value set to "0". m_listSelectOrder
            // holds one-based column numbers, so entry 3 resets sheet column 2. A failing cell is
            // passed to WriteBJYLogFile and the loop continues.
            FarPoint.Win.Spread.SheetView sheetFormul = fpSheetForFormula;
            for (int i = 0; i < itiTable.m_nNumRows; i++)
            {
                for (int j = 0; j < itiTable.m_listSelectOrder.Count; j++)
                {
                    try
                    {
                        sheetFormul.SetFormula(i, itiTable.m_listSelectOrder[j] - 1, "");
                        sheetFormul.SetValue(i, itiTable.m_listSelectOrder[j] - 1, "0");
                    }
                    catch (Exception excep)
                    {
                        WriteBJYLogFile(excep.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Writes a document (the main window's pages, a stamp) to a file through BinaryFormatter;
        /// the document's OnSerializing/OnSerialized hooks take its background along.
        /// </summary>
        internal static void SaveDocumentFile(string strFileName, object document)
        {
            // FileMode.Create replaces any existing file of that name.
            using (FileStream fsOut = new FileStream(strFileName, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fsOut, document);
            }
        }

        /// <summary>
        /// Reads a document written by SaveDocumentFile; a type that no document holds is refused
        /// (DocumentBinder).
        /// </summary>
        internal static T OpenDocumentFile<T>(string strFileName)
        {
            using (FileStream fsIn = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
            {
                // The cast to T throws InvalidCastException when the file holds a different
                // document type.
                return (T)new BinaryFormatter { Binder = new DocumentBinder() }.Deserialize(fsIn);
            }
        }

        public static void RetrieveFileFormat(string strFilename)
        {
            // The extension test is exact and case-sensitive. Index i maps to version value i + 1,
            // so .td2 gives 1, .tp4 gives 4 and .tp9 gives 9; any other extension gives NONE.
            string[] types = { ".td2", ".tp2", ".tp3", ".tp4", ".tp5", ".tp6", ".tp7", ".tp8", ".tp9" };
            string extension = System.IO.Path.GetExtension(strFilename);

            for (int i = 0; i < types.Length; ++i)
            {
                if (extension == types[i])
                {
                    TPVersion = (ItiVersion)(i + 1);
                    return;
                }
            }
            TPVersion = ItiVersion.NONE;
        }
        /// <summary>
        /// Reads an old-format file (.tp2, .tp3, .td2) into doc as its one page, through the
        /// converter (OpenItipro3File); false when the file could not be read.
        /// </summary>
        internal static bool OpenOldFormatFile(Iti6Document doc, string szFilename)
        {
            // The legacy page becomes the document's tab at index 0. Both the document and the
            // page take the file name before the read, so they carry the name even when
            // OpenItipro3File fails.
            ItiDocument legacyPage = new ItiDocument();
            doc.CurrentPage = 0;
            doc.TabDocument = legacyPage;
            doc.m_strFileName = szFilename;
            doc.TabDocument.m_strFileName = szFilename;
            return legacyPage.OpenItipro3File(szFilename);
        }
        //獨自モードでの印刷及びプレビューの処理を行います。
        private static bool ProcessCommandLine()
        {
            // Set first, so any formula-sheet change raised while the document loads already goes
            // to fpSheetForFormula and itiDoc.
            IsProcessCommandLine = true;
            fpSpread = new FpSpread();
            fpSpreadForFormula = new FarPoint.Win.Spread.FpSpread();
            fpSheetForFormula = NewFormulaSheet(fpSpreadForFormula);

            printDocument = new PrintDocument();
            printDocument.PrintPage += new PrintPageEventHandler(PrintPageOfCommandLine);
            // DocumentBinder limits which types the formatter may create, as in OpenDocumentFile.
            BinaryFormatter binFormatter = new BinaryFormatter { Binder = new DocumentBinder() };
            FileStream fsIn = null;
            string szFilename = FileName;

            try
            {
                // With no extension, the name is tried as given, then with .tp9 down to .tp2,
                // newest format first. The first file that exists wins, and if none exists
                // FileNotFoundException is raised.
                if (System.IO.Path.GetExtension(szFilename) == "") //Extension not indicated
                {
                    string szFilename3 = szFilename + ".tp3"; //Searching arguments with itipro file extensions
                    string szFilename4 = szFilename + ".tp4";
                    string szFilename2 = szFilename + ".tp2";
                    string szFilename5 = szFilename + ".tp5";
                    string szFilename6 = szFilename + ".tp6";
                    string szFilename7 = szFilename + ".tp7";
                    string szFilename8 = szFilename + ".tp8";
                    string szFilename9 = szFilename + ".tp9";
                    if (System.IO.File.Exists(szFilename))
                    {
                        // the file as named; RetrieveFileFormat below finds no format in it
                    }
                    else if (System.IO.File.Exists(szFilename9))
                    {
                        szFilename = szFilename9;
                    }
                    else if (System.IO.File.Exists(szFilename8))
                    {
                        szFilename = szFilename8;
                    }
                    else if (System.IO.File.Exists(szFilename7))
                    {
                        szFilename = szFilename7;
                    }
                    else if (System.IO.File.Exists(szFilename6))
                    {
                        szFilename = szFilename6;
                    }
                    else if (System.IO.File.Exists(szFilename5))
                    {
                        szFilename = szFilename5;
                    }
                    else if (System.IO.File.Exists(szFilename4))
                    {
                        szFilename = szFilename4;
                    }
                    else if (System.IO.File.Exists(szFilename3))
                    {
                        szFilename = szFilename3;
                    }
                    else if (System.IO.File.Exists(szFilename2))
                    {
                        szFilename = szFilename2;
                    }
                    else
                    {
                        throw new FileNotFoundException();
                    }
                }
                RetrieveFileFormat(szFilename);

                if (TPVersion == ItiVersion.NONE)
                {
                    MessageBox.Show(string.Format(Selnodor.Properties.Resources.FileNoFile, szFilename), Application.ProductName);
                    return false;
                }
                // Versions below TP4 go through the legacy reader. TP4 to TP8 are converted by
                // their linker into a file that is then deserialized, and TP9 is deserialized
                // directly.
                if (TPVersion < ItiVersion.TP4)
                {
                    itiDoc = new Iti6Document();
                    OpenOldFormatFile(itiDoc, szFilename);
                }
                else
                {
                    if (TPVersion == ItiVersion.TP4)
                    {
                        string szFileConvert = Itipro4Linker.Convert(szFilename);
                        fsIn = new FileStream(szFileConvert, FileMode.Open, FileAccess.Read);
                    }
                    else if (TPVersion == ItiVersion.TP5)
                    {
                        string szFileConvert = Itipro5Linker.Convert(szFilename);
                        fsIn = new FileStream(szFileConvert, FileMode.Open, FileAccess.Read);
                    }
                    else if (TPVersion == ItiVersion.TP6)
                    {
                        string szFileConvert = Itipro6Linker.Convert(szFilename);
                        fsIn = new FileStream(szFileConvert, FileMode.Open, FileAccess.Read);
                    }
                    else if (TPVersion == ItiVersion.TP7)
                    {
                        string szFileConvert = Itipro7Linker.Convert(szFilename);
                        fsIn = new FileStream(szFileConvert, FileMode.Open, FileAccess.Read);
                    }
                    else if (TPVersion == ItiVersion.TP8)
                    {
                        string szFileConvert = Itipro8Linker.Convert(szFilename);
                        fsIn = new FileStream(szFileConvert, FileMode.Open, FileAccess.Read);
                    }
                    else
                    {
                        fsIn = new FileStream(szFilename, FileMode.Open, FileAccess.Read);
                    }

                    itiDoc = new Iti6Document();
                    try
                    {
                        if (TPVersion < ItiVersion.TP6)
                        {
                            itiDoc.CurrentPage = 0;
                            binFormatter.Deserialize(fsIn);
                        }
                        else
                        {
                            itiDoc = (Iti6Document)binFormatter.Deserialize(fsIn);
                        }
                    }
                    catch (Exception excep)
                    {
                        // A SerializationException shows the no-file message and clears itiDoc, so
                        // the check below returns false.
                        if (excep is SerializationException)
                        {
                            MessageBox.Show(string.Format(Selnodor.Properties.Resources.FileNoFile, szFilename), Application.ProductName);
                            itiDoc = null;
                        }
                    }
                    if (itiDoc == null)
                    {
                        return false;
                    }
                    itiDoc.m_strFileName = szFilename;
                    itiDoc.CurrentPage = 0;
                    // A tab without a background image is not printed, and the run ends without a
                    // message.
                    if (itiDoc.TabDocument.BackgroundImage == null)
                    {
                        return false;
                    }

                    //set page rotation option
                    printDocument.DefaultPageSettings.Landscape = !itiDoc.TabDocument.m_bPrintPortrait;
                    printDocument.DefaultPageSettings.PaperSize = itiDoc.TabDocument.m_PaperSize;
                }
            }
            catch (FileNotFoundException)
            {
                // Also reached when no extension candidate exists; the message quotes the name as
                // it stood.
                MessageBox.Show("'" + szFilename + "' が見つかりません。", Application.ProductName);
                return false;
            }
            catch (ArgumentNullException ae)
            {
                MessageBox.Show(ae.Message, Application.ProductName);
                return false;
            }
            catch (SerializationException se)
            {
                MessageBox.Show(se.Message, Application.ProductName);
                return false;
            }
            catch (System.Security.SecurityException se)
            {
                MessageBox.Show(se.Message, Application.ProductName);
                return false;
            }
            catch (IndexOutOfRangeException)
            {
                MessageBox.Show("正しいパラメーターを指定してください。", Application.ProductName);
                return false;
            }
            catch (Exception excep)
            {
                MessageBox.Show(Selnodor.Properties.Resources.FileOpenError0 + "\n" + excep.Message, Application.ProductName);
                return false;
            }
            finally
            {
                // The finally block closes the stream on every return path above, including the
                // early ones.
                if (fsIn != null)
                {
                    fsIn.Close();
                }
            }

            // -a replaces any -t list with every tab index from 0 to DocumentCount-1. Otherwise
            // the one-based -t numbers become zero-based, and an empty list means the first tab.
            if (IsAllPages)
            {
                Pages.Clear();
                for (int i = 0; i < itiDoc.DocumentCount; ++i)
                {
                    Pages.Add(i);
                }
            }
            else
            {
                for (int i = 0; i < Pages.Count; ++i)
                {
                    Pages[i] = Pages[i] - 1;
                }
                if (Pages.Count == 0)
                {
                    Pages.Add(0);
                }
            }

            // Out-of-range tabs are rejected before anything prints. For a three-tab document, -t
            // 4 becomes index 3 and fails here.
            for (int i = 0; i < Pages.Count; ++i)
            {
                if (Pages[i] >= itiDoc.DocumentCount || Pages[i] < 0)
                {
                    MessageBox.Show(Selnodor.Properties.Resources.InvalidInputTab, Application.ProductName);
                    return false;
                }
            }

            if (PrinterSettings.InstalledPrinters.Count < 1)
            {
                MessageBox.Show(Selnodor.Properties.Resources.NoPrinter, Application.ProductName);
                return false;
            }

            // Each chosen tab is prepared in turn: its table sheet goes into a new fpSpread, its
            // objects are linked back to it, rows and tables are set up, and it is printed or
            // previewed. Under -a the loop only prepares, and one job prints all tabs after it.
            foreach (int nIdx in Pages)
            {
                itiDoc.CurrentPage = nIdx;

                fpSpread = new FpSpread();
                if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
                {
                    fpSpread.Sheets.Add(itiDoc.TabDocument.m_itiTable.m_sheet);
                }

                #region  Set default font to linked rects so the texts will display on the font user set.
                foreach (ItiDrawObject obj in itiDoc.TabDocument.m_listObjects)
                {
                    // Deserialized objects need m_pDocument pointed at the current tab before
                    // their fonts and texts are refreshed.
                    obj.m_pDocument = itiDoc.TabDocument;
                    if (obj is ItiRect)
                    {
                        (obj as ItiRect).SetEmptyedDefaultFont();
                        if ((obj as ItiRect).m_nIndex > 0)
                        {
                            // A stored index above 0 is assigned to Index again so that its setter
                            // runs with that value.
                            obj.Index = (obj as ItiRect).m_nIndex;
                        }
                        obj.Refresh();
                    }
                    else if (obj is ItiTableLink)
                    {
                        // Linked cell rects live inside the table rather than in m_listObjects, so
                        // each gets its own default font and document. Reassigning BeginRow to
                        // itself afterwards runs its setter again with the current value.
                        foreach (ItiRect rect in (obj as ItiTableLink).m_listLinkRect)
                        {
                            rect.SetEmptyedDefaultFont();
                            rect.m_pDocument = itiDoc.TabDocument;
                        }
                        (obj as ItiTableLink).AssignCellLabel();
                        (obj as ItiTableLink).BeginRow = (obj as ItiTableLink).BeginRow;
                    }
                    else if (obj is ItiLabelTable)
                    {
                        ItiLabelTable table = obj as ItiLabelTable;
                        foreach (ItiRect rect in table.m_listRects)
                        {
                            rect.SetEmptyedDefaultFont();
                            rect.m_pDocument = itiDoc.TabDocument;
                            rect.Refresh();
                        }
                        foreach (ItiCheck check in table.m_listChecks)
                        {
                            check.m_pDocument = itiDoc.TabDocument;
                        }
                        foreach (ItiImage image in table.m_listImages)
                        {
                            image.m_pDocument = itiDoc.TabDocument;
                        }
                        foreach (ItiShape shape in table.m_listShapes)
                        {
                            shape.m_pDocument = itiDoc.TabDocument;
                        }
                        foreach (ItiQRCode qrcode in table.m_listQrcode)
                        {
                            qrcode.m_pDocument = itiDoc.TabDocument;
                        }
                        table.AssignCellLabel();
                        table.BeginRow = table.BeginRow;
                    }
                    else if (obj is ItiGroup)
                    {
                        // Group members get the same treatment as top-level objects, one level
                        // deep.
                        foreach (ItiDrawObject o in (obj as ItiGroup).m_listGroupObject)
                        {
                            o.m_pDocument = itiDoc.TabDocument;
                            if (o is ItiRect)
                            {
                                (o as ItiRect).SetEmptyedDefaultFont();
                                if ((o as ItiRect).m_nIndex > 0)
                                {
                                    o.Index = (o as ItiRect).m_nIndex;
                                }
                                o.Refresh();
                            }
                            else if (o is ItiTableLink)
                            {
                                ItiTableLink table = o as ItiTableLink;
                                foreach (ItiRect rect in table.m_listLinkRect)
                                {
                                    rect.SetEmptyedDefaultFont();
                                    rect.m_pDocument = itiDoc.TabDocument;
                                }
                                table.AssignCellLabel();
                                table.BeginRow = table.BeginRow;
                            }
                            else if (o is ItiLabelTable)
                            {
                                ItiLabelTable table = o as ItiLabelTable;
                                foreach (ItiRect rect in table.m_listRects)
                                {
                                    rect.SetEmptyedDefaultFont();
                                    rect.m_pDocument = itiDoc.TabDocument;
                                }
                                foreach (ItiCheck check in table.m_listChecks)
                                {
                                    check.m_pDocument = itiDoc.TabDocument;
                                }
                                foreach (ItiImage image in table.m_listImages)
                                {
                                    image.m_pDocument = itiDoc.TabDocument;
                                }
                                foreach (ItiShape shape in table.m_listShapes)
                                {
                                    shape.m_pDocument = itiDoc.TabDocument;
                                }
                                foreach (ItiQRCode qrcode in table.m_listQrcode)
                                {
                                    qrcode.m_pDocument = itiDoc.TabDocument;
                                }
                                table.AssignCellLabel();
                                table.BeginRow = table.BeginRow;
                            }
                        }
                    }
                }
                #endregion

                // The tab's name becomes the path without its extension, plus _ and the one-based
                // tab number. For example, C:\forms\a.tp9 at tab index 1 gives C:\forms\a_2, which
                // the preview uses as its document name.
                string szAfterFilename = itiDoc.m_strFileName;
                szAfterFilename = szAfterFilename.Substring(0, szAfterFilename.LastIndexOf(".")) + "_" + (nIdx + 1).ToString();
                itiDoc.TabDocument.m_strFileName = szAfterFilename;


                //set selected
                itiView = new ItiObjectView(itiDoc.TabDocument);
                foreach (ItiDrawObject itiObject in itiDoc.TabDocument.m_listObjects)
                {

                    // In the new view only ItiRectSet objects are selected, and groups are set to
                    // draw their outline.
                    if (itiObject is ItiRectSet)
                    {
                        itiView.select_object(itiObject, true);
                    }
                    if (itiObject is ItiGroup)
                    {
                        (itiObject as ItiGroup).m_bDrawOutLine = true;
                    }
                }

                // The header flag and the rows whose column 0 is true are recorded before any
                // table file replaces the sheet, so the new sheet can get them back.
                bool bSetHeader = itiDoc.TabDocument.m_itiTable.m_bSetHeader;
                List<int> arrHeaderRow = new List<int>();
                int nOriginalSpreadRowCount = 0;
                if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
                {
                    SheetView spreadTable = itiDoc.TabDocument.m_itiTable.m_sheet;
                    nOriginalSpreadRowCount = spreadTable.RowCount;
                    for (int i = 0; i < spreadTable.RowCount; ++i)
                    {
                        // Column 0 holds the print checkbox, and a null value counts as unchecked.
                        if (spreadTable.GetValue(i, 0) != null && (bool)spreadTable.GetValue(i, 0))
                        {
                            arrHeaderRow.Add(i);
                        }
                    }
                }
                string szFileExtension = System.IO.Path.GetExtension(szFilename);
                // Tab formats .tp6 to .tp9 get row and table options only when a single tab is
                // printed; older formats always get them.
                bool bIsTabFormat = szFileExtension == ".tp9" || szFileExtension == ".tp8" || szFileExtension == ".tp7" || szFileExtension == ".tp6";
                if (!bIsTabFormat || Pages.Count == 1)
                {
                    // For -r, the largest requested row must exist in the current sheet unless a
                    // table file will replace it. Column 0 is then set true on the chosen rows and
                    // false on all others.
                    if (Rows.Count > 0)
                    {
                        SheetView spreadTable = itiDoc.TabDocument.m_itiTable.m_sheet;
                        if (spreadTable == null)
                        {
                            MessageBox.Show(Selnodor.Properties.Resources.InvalidSheetCount, Application.ProductName);
                            return false;
                        }
                        if (Rows.Count > 0)
                        {
                            Rows.Sort();
                            // For a 10-row sheet, -r 11 becomes row 10 after the shift and fails
                            // here unless -d was given.
                            if (Rows[Rows.Count - 1] >= spreadTable.RowCount && TableName == "")
                            {
                                MessageBox.Show(Selnodor.Properties.Resources.InvalidInputRows, Application.ProductName);
                                return false;
                            }
                        }

                        for (int i = 0; i < spreadTable.RowCount; ++i)
                        {
                            if (Rows.IndexOf(i) < 0)
                            {
                                spreadTable.SetValue(i, 0, false);
                            }
                            else
                            {
                                spreadTable.SetValue(i, 0, true);
                            }
                        }
                    }
                    else if (IsAllRows)
                    {
                        // A 0 in -r ticks every row of the current sheet.
                        SheetView spreadTable = itiDoc.TabDocument.m_itiTable.m_sheet;
                        if (spreadTable == null)
                        {
                            MessageBox.Show(Selnodor.Properties.Resources.InvalidSheetCount, Application.ProductName);
                            return false;
                        }

                        for (int i = 0; i < spreadTable.RowCount; ++i)
                        {
                            spreadTable.SetValue(i, 0, true);
                        }
                    }
                    bool bTableFlag = false;
                    bool bHRFlag = false;
                    // A table linked to an external file is reloaded from that file first. The
                    // text after the last dot picks the reader, so data.CSV uses MakeDataTable,
                    // and a path with no dot stops the run.
                    if (itiDoc.TabDocument.m_itiTable.m_bTableDataLinked)
                    {
                        IsTableRefresh = true;
                        int nFlag = itiDoc.TabDocument.m_itiTable.m_szTableDataLinkPath.LastIndexOf(".");
                        if (nFlag < 0)
                        {
                            MessageBox.Show(Selnodor.Properties.Resources.TableUpdateFailed, Application.ProductName);
                            return false;
                        }

                        string extension = itiDoc.TabDocument.m_itiTable.m_szTableDataLinkPath.Substring(nFlag + 1, itiDoc.TabDocument.m_itiTable.m_szTableDataLinkPath.Length - nFlag - 1);
                        extension = extension.ToLower();
                        if (extension == "csv")
                        {
                            bTableFlag = itiDoc.TabDocument.m_itiTable.MakeDataTable(itiDoc.TabDocument.m_itiTable.m_szTableDataLinkPath, 0, true);
                        }
                        else if (extension == "xls" || extension == "xlsx")
                        {
                            bTableFlag = itiDoc.TabDocument.m_itiTable.MakeExcelTable(itiDoc.TabDocument.m_itiTable.m_szTableDataLinkPath);
                        }

                    }

                    // Path.GetExtension of an empty TableName is empty, so without -d none of the
                    // three loaders below runs and bHRFlag stays false.
                    string szExtension = System.IO.Path.GetExtension(TableName).ToLower();
                    szExtension = szExtension.Replace(".", "");
                    if (szExtension == "csv")
                    {
                        if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
                        {
                            // The old sheet is disposed and cleared before the load, so the loader
                            // builds a new one.
                            itiDoc.TabDocument.m_itiTable.m_sheet.Dispose();
                            itiDoc.TabDocument.m_itiTable.m_sheet = null;
                        }
                        bHRFlag = itiDoc.TabDocument.m_itiTable.MakeDataTable(TableName, 0, true);
                    }
                    if (szExtension == "xls" || szExtension == "xlsx")
                    {
                        if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
                        {
                            itiDoc.TabDocument.m_itiTable.m_sheet.Dispose();
                            itiDoc.TabDocument.m_itiTable.m_sheet = null;
                        }
                        bHRFlag = itiDoc.TabDocument.m_itiTable.MakeExcelTable(TableName);
                    }
                    if (szExtension == "sid")
                    {
                        if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
                        {
                            itiDoc.TabDocument.m_itiTable.m_sheet.Dispose();
                            itiDoc.TabDocument.m_itiTable.m_sheet = null;
                        }
                        // .sid files are read by the tab's legacy reader rather than by the
                        // table's loaders.
                        bHRFlag = itiDoc.TabDocument.OpenItipro3File(TableName);
                    }

                    CustomCheckCellType checkType = new CustomCheckCellType();
                    // After a successful reload or -d load, the row selection has to be applied
                    // again to the new sheet.
                    if (bTableFlag || bHRFlag)
                    {
                        if (szExtension == "csv" || szExtension == "xls" || szExtension == "xlsx" || szExtension == "sid")
                        {
                            // The header flag is cleared first, then SetHeader(true) is called
                            // when the sheet had a header before the load.
                            itiDoc.TabDocument.m_itiTable.m_bSetHeader = false;
                            if (bSetHeader)
                            {
                                itiDoc.TabDocument.m_itiTable.SetHeader(true);
                            }
                        }
                        if (Rows.Count > 0)
                        {
                            SheetView spreadTable = itiDoc.TabDocument.m_itiTable.m_sheet;
                            if (spreadTable == null)
                            {
                                MessageBox.Show(Selnodor.Properties.Resources.InvalidSheetCount, Application.ProductName);
                            }
                            else
                            {
                                if (Rows.Count > 0)
                                {
                                    Rows.Sort();
                                    // Here only the smallest requested row is checked against the
                                    // sheet. For example, -r 3,40 on a 20-row table passes, and
                                    // only row 2 among the existing rows is ticked.
                                    if (Rows[0] >= spreadTable.RowCount)
                                    {
                                        MessageBox.Show(Selnodor.Properties.Resources.InvalidInputRows, Application.ProductName);
                                        return false;
                                    }
                                }

                                for (int i = 0; i < spreadTable.RowCount; ++i)
                                {
                                    if (Rows.IndexOf(i) < 0)
                                    {
                                        spreadTable.SetValue(i, 0, false);
                                    }
                                    else
                                    {
                                        spreadTable.SetValue(i, 0, true);
                                    }
                                }
                            }
                        }
                        else if (IsAllRows)
                        {
                            // Every row of the new sheet is ticked.
                            for (int i = 0; i < itiDoc.TabDocument.m_itiTable.m_sheet.Rows.Count; ++i)
                            {
                                itiDoc.TabDocument.m_itiTable.m_sheet.SetValue(i, 0, true);
                            }
                        }
                        else
                        {
                            // With no row option, rows that were headers before and rows beyond
                            // the old row count are ticked, and the rest are cleared. For an old
                            // sheet of 10 rows with header row 0 and a new one of 15, rows 0 and
                            // 10 to 14 end up ticked. Column 0 first gets the checkbox cell type
                            // wherever it lacks it.
                            for (int i = 0; i < itiDoc.TabDocument.m_itiTable.m_sheet.Rows.Count; ++i)
                            {

                                if (!(itiDoc.TabDocument.m_itiTable.m_sheet.GetCellType(i, 0) is CustomCheckCellType))
                                {
                                    itiDoc.TabDocument.m_itiTable.m_sheet.Cells[i, 0].CellType = checkType;
                                }
                                if (arrHeaderRow.IndexOf(i) >= 0 || i >= nOriginalSpreadRowCount)
                                {
                                    itiDoc.TabDocument.m_itiTable.m_sheet.SetValue(i, 0, true);
                                }
                                else
                                {
                                    itiDoc.TabDocument.m_itiTable.m_sheet.SetValue(i, 0, false);
                                }
                            }
                        }
                        // Only the first ItiTableLink found, at top level or one level inside a
                        // group, has its formula columns reset. bFlag carries the inner break out
                        // of the outer loop.
                        bool bFlag = false;
                        foreach (ItiDrawObject itiObject in itiDoc.TabDocument.m_listObjects)
                        {
                            if (itiObject is ItiTableLink)
                            {
                                RefreshFormulaTable(itiObject as ItiTableLink);
                                break;
                            }
                            if (itiObject is ItiGroup)
                            {
                                foreach (ItiDrawObject itiTemp in (itiObject as ItiGroup).m_listGroupObject)
                                {
                                    if (itiTemp is ItiTableLink)
                                    {
                                        bFlag = true;
                                        RefreshFormulaTable(itiTemp as ItiTableLink);
                                        break;
                                    }
                                }
                                if (bFlag)
                                {
                                    break;
                                }
                            }
                        }
                        // BeginRow is reassigned to itself on every table so its setter runs
                        // against the reloaded sheet. The text rects are then refreshed to pick up
                        // the new values.
                        foreach (ItiDrawObject obj in itiDoc.TabDocument.m_listObjects)
                        {
                            obj.m_pDocument = itiDoc.TabDocument;
                            if (obj is ItiTableLink)
                            {
                                (obj as ItiTableLink).BeginRow = (obj as ItiTableLink).BeginRow;
                            }
                            else if (obj is ItiLabelTable)
                            {
                                (obj as ItiLabelTable).BeginRow = (obj as ItiLabelTable).BeginRow;
                            }
                            else if (obj is ItiGroup)
                            {

                                foreach (ItiDrawObject o in (obj as ItiGroup).m_listGroupObject)
                                {
                                    if (o is ItiTableLink)
                                    {
                                        (o as ItiTableLink).BeginRow = (o as ItiTableLink).BeginRow;
                                    }
                                    else if (o is ItiLabelTable)
                                    {
                                        (o as ItiLabelTable).BeginRow = (o as ItiLabelTable).BeginRow;
                                    }
                                }
                            }
                        }

                        foreach (ItiDrawObject obj in itiDoc.TabDocument.m_listObjects)
                        {
                            obj.m_pDocument = itiDoc.TabDocument;

                            if (obj is ItiRect)
                            {
                                obj.Refresh();
                            }
                            else if (obj is ItiGroup)
                            {
                                foreach (ItiDrawObject o in (obj as ItiGroup).m_listGroupObject)
                                {
                                    if (o is ItiRect)
                                    {
                                        o.Refresh();
                                    }
                                }
                            }
                        }
                    }
                    // When -d was given but its load failed, the run stops before printing.
                    if (!string.IsNullOrEmpty(TableName))
                    {
                        if (!(bHRFlag))
                        {
                            return false;
                        }
                    }
                }
                //Enable Settings
                if (HasPrintBackground)
                {
                    itiDoc.TabDocument.m_bPrintBackImage = IsPrintBackground;
                }

                // The -bg image replaces the tab's background, and the old image is disposed. A
                // new image whose rounded horizontal DPI differs from a non-zero old one, for
                // example 300 against 200, stops the run.
                if (Background != "")
                {
                    if (System.IO.File.Exists(Background))
                    {
                        decimal dOldHorizontalResolution = 0;
                        if (itiDoc.TabDocument.BackgroundImage != null)
                        {
                            dOldHorizontalResolution = Math.Round((decimal)itiDoc.TabDocument.BackgroundImage.HorizontalResolution);
                            itiDoc.TabDocument.BackgroundImage.Dispose();
                        }
                        itiDoc.TabDocument.BackgroundImage = null;
                        itiDoc.TabDocument.BackgroundImage = ImageCodec.Decode(Background);
                        // a page without a background has no resolution to keep
                        if (dOldHorizontalResolution != 0 && dOldHorizontalResolution != Math.Round((decimal)itiDoc.TabDocument.BackgroundImage.HorizontalResolution))
                        {
                            MessageBox.Show(Selnodor.Properties.Resources.DPIChange, Application.ProductName);
                            return false;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Selnodor.Properties.Resources.ExpectedBackgroundName, Application.ProductName);
                        return false;
                    }
                }
                if (HassShowObject)
                {
                    itiDoc.TabDocument.m_bIsBookPrintMode = IsBookPrintMode;
                }

                // Both line counters start at -1 and are passed by reference, with printDocument,
                // for the tab's GetPrintInfo to fill.
                int nMinLine = -1;
                int nMaxLine = -1;
                itiDoc.TabDocument.GetPrintInfo(ref printDocument, ref nMinLine, ref nMaxLine);
                if (itiView == null)
                {
                    itiView = new ItiObjectView(itiDoc.TabDocument);
                }
                // Copies comes from -n and is 1 when that option is absent.
                printDocument.PrinterSettings.Copies = (short)PageCount;
                // The per-job counters are reset before every print or preview, so each tab starts
                // at its first page.
                nNowPage = 0;
                nCurRowIdx = 0;
                // For a tab printed on its own, the printer comes from -dp (the system default),
                // else -p, else the name stored in the tab. It is matched against the installed
                // printers by substring. An unknown printer falls back to the default, with a
                // message only when printing rather than previewing.
                if (!IsAllPages)
                {
                    if (DefaultPrinter)
                    {
                        PrinterSettings printerSetting = new PrinterSettings();
                        itiDoc.TabDocument.m_strPrinterName = printerSetting.PrinterName;
                        printDocument.PrinterSettings.PrinterName = printerSetting.PrinterName;
                    }
                    else if (PrinterName != "")
                    {
                        itiDoc.TabDocument.m_strPrinterName = PrinterName;
                        try
                        {
                            printDocument.PrinterSettings.PrinterName = PrinterName;
                        }
                        catch (NullReferenceException)
                        {
                            // Mono throws for a printer it does not know; the check below falls back to the default one
                        }
                    }
                    bool bExistPrinter = false;
                    for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
                    {
                        if (PrinterSettings.InstalledPrinters[i].Contains(itiDoc.TabDocument.m_strPrinterName))
                        {
                            bExistPrinter = true;
                            break;
                        }
                    }
                    // The first sheet's active row seeds nCurRowIdx only when the spread has more
                    // than one sheet.
                    if (fpSpread != null && fpSpread.Sheets != null && fpSpread.Sheets.Count > 1)
                    {
                        nCurRowIdx = fpSpread.Sheets[0].ActiveRowIndex;
                    }
                    if (!bExistPrinter)
                    {
                        if (!PrintPreview)
                        {
                            MessageBox.Show("設定に保存されているプリンターが見つかりませんでした。\nプリンターの再設定を行ってください", Application.ProductName);
                        }
                        PrinterSettings printerSetting = new PrinterSettings();
                        printDocument.PrinterSettings.PrinterName = printerSetting.PrinterName;
                    }
                }

                // The preview shows only the current tab and then returns false, so the loop ends
                // after the first chosen tab and Main exits.
                if (PrintPreview) //Print Preview
                {
                    // The dialog is sized twice and then maximized. The minimum size applies once
                    // the user restores the window.
                    printpreviewDlg = new EnhancedPrintPreviewDialog();
                    printpreviewDlg.ClientSize = new System.Drawing.Size(400, 300);
                    printpreviewDlg.Location = new System.Drawing.Point(29, 29);
                    printpreviewDlg.Name = Application.ProductName;
                    // The document name is the per-tab name built earlier, such as C:\forms\a_2.
                    printDocument.DocumentName = itiDoc.TabDocument.m_strFileName;
                    printpreviewDlg.MinimumSize = new System.Drawing.Size(375, 250);
                    printpreviewDlg.UseAntiAlias = true;
                    printpreviewDlg.Document = printDocument;
                    printpreviewDlg.ClientSize = new System.Drawing.Size(1024, 860);
                    printpreviewDlg.WindowState = FormWindowState.Maximized;
                    printpreviewDlg.Text = Application.ProductName;
                    if (itiDoc.TabDocument.m_itiTable != null && itiDoc.TabDocument.m_itiTable.m_sheet != null)
                    {
                        nCurRowIdx = m_nBeginRow;
                    }
                    printpreviewDlg.ShowDialog();
                    return false;
                }
                else //Print
                {
                    try
                    {
                        // Under -a nothing prints inside the loop, and the whole job is printed
                        // once after it.
                        if (!IsAllPages)
                        {
                            printDocument.Print();
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {
                        MessageBox.Show("正しいパラメーターを指定してください。", Application.ProductName);
                        return false;
                    }
                    catch (Exception excep)
                    {
                        WriteBJYLogFile(excep.ToString());
                        return false;
                    }
                }   //end of print
            }

            // Pages gets a trailing 0 that PrintPageOfCommandLine uses as an end marker. For tabs
            // [0,1,2] the list becomes [0,1,2,0]. Each finished tab removes the head while more
            // than two entries remain. At [2,0] the last removal leaves [0] and returns the
            // document to tab 0, which ends the job after tab 2.
            if (IsAllPages)
            {
                if (Pages.Count > 0)
                {
                    Pages.Add(0);
                }
                // The job starts on tab 0, which matches the head of Pages.
                itiDoc.CurrentPage = 0;

                int nTotalRowsCount = 0;
                int nTotalPageCount = 0;
                // This whole-document GetPrintInfo takes the tab list and fills the total row and
                // page counters by reference.
                itiDoc.GetPrintInfo(ref printDocument, ref nTotalRowsCount, ref nTotalPageCount, Pages);

                if (DefaultPrinter)
                {
                    PrinterSettings printerSetting = new PrinterSettings();
                    itiDoc.TabDocument.m_strPrinterName = printerSetting.PrinterName;
                    printDocument.PrinterSettings.PrinterName = printerSetting.PrinterName;
                }
                else if (PrinterName != "")
                {
                    itiDoc.TabDocument.m_strPrinterName = PrinterName;
                    try
                    {
                        printDocument.PrinterSettings.PrinterName = PrinterName;
                    }
                    catch (NullReferenceException)
                    {
                        // Mono throws for a printer it does not know; the check below falls back to the default one
                    }
                }
                // The printer choice repeats the per-tab logic, but here the missing-printer
                // message is always shown.
                bool bExistPrinter = false;
                for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
                {
                    if (PrinterSettings.InstalledPrinters[i].Contains(itiDoc.TabDocument.m_strPrinterName))
                    {
                        bExistPrinter = true;
                        break;
                    }
                }
                if (fpSpread != null && fpSpread.Sheets != null && fpSpread.Sheets.Count > 1)
                {
                    nCurRowIdx = fpSpread.Sheets[0].ActiveRowIndex;
                }

                if (!bExistPrinter)
                {                    
                    MessageBox.Show("設定に保存されているプリンターが見つかりませんでした。\nプリンターの再設定を行ってください", Application.ProductName);

                    PrinterSettings printerSetting = new PrinterSettings();
                    printDocument.PrinterSettings.PrinterName = printerSetting.PrinterName;
                }

                // The job is named after the file name alone unless the document is untitled.
                string szDocumentName = itiDoc.m_strFileName;
                if (szDocumentName != Selnodor.Properties.Resources.NoTitle)
                {
                    // The text after the last backslash is kept, so C:\forms\a.tp9 becomes a.tp9.
                    // A name with no backslash stays whole, because LastIndexOf returns -1.
                    szDocumentName = szDocumentName.Substring(szDocumentName.LastIndexOf("\\") + 1, szDocumentName.Length - szDocumentName.LastIndexOf("\\") - 1);
                    printDocument.DocumentName = szDocumentName;
                }
                printDocument.Print();
            }

            // Every path through this method returns false, so Main exits after a command-line
            // print or preview.
            return false;
        }
        /// <summary>
        /// Adds the hidden formula sheet (501 columns, 2001 rows) to the given spread; its changes
        /// go to SheetFormula_CellChanged.
        /// </summary>
        internal static FarPoint.Win.Spread.SheetView NewFormulaSheet(FarPoint.Win.Spread.FpSpread spread)
        {
            // The sheet is added to the spread before it is sized to 501 columns by 2001 rows, and
            // CellChanged is wired last.
            FarPoint.Win.Spread.SheetView sheet = new FarPoint.Win.Spread.SheetView();
            spread.Sheets.Add(sheet);
            sheet.ColumnCount = 501;
            sheet.RowCount = 2001;
            sheet.CellChanged += new FarPoint.Win.Spread.SheetViewEventHandler(SheetFormula_CellChanged);
            return sheet;
        }
        public static void SheetFormula_CellChanged(object sender, FarPoint.Win.Spread.SheetViewEventArgs e)
        {

            // Changes reported with a negative row or column are ignored.
            if(e.Row < 0 || e.Column <0)
            {
                return;
            }

            // The sheet and the cell-to-rect lookup both switch on IsProcessCommandLine: the GUI
            // uses MainFrame's, and the command-line run uses the static ones.
            FarPoint.Win.Spread.SheetView sheetFormul = (!ItiApp.IsProcessCommandLine)? MainFrame.SheetForFormula : fpSheetForFormula;
            if (sheetFormul == null)
            {
                return;
            }
            string szValue = "";
            double fValue = 0.0;
            string szFormula = "";
            // Every cell in the changed block is visited, and only cells mapped to a rect in
            // Formula text mode are copied back.
            for (int i = e.Row; i < (e.Row + e.RowCount); ++i)
            {
                for (int j = e.Column; j < (e.Column + e.ColumnCount); ++j)
                {
                    // The rect linked to cell (i, j) comes from the document in use. Cells without
                    // one are skipped.
                    ItiRect rect = (!ItiApp.IsProcessCommandLine) ? MainFrame.Document.GetCellRect(i, j) : itiDoc.TabDocument.GetCellRect(i, j);
                    if (rect != null)
                    {
                        szValue = Convert.ToString(sheetFormul.GetValue(i, j));
                        ItiRectTextMode nFlag = rect.TextMode;
                        //テキストモードが数式
                        if (nFlag == ItiRectTextMode.Formula)
                        {
                            szFormula = sheetFormul.GetFormula(i, j);
                            // For a formula without &, a string value whose magnitude is at most
                            // 0.0001 is rewritten to keep decimal notation. For example, 0.00005
                            // becomes 1.00005, printed with "r" as 1.00005, and its leading 1
                            // becomes 0, giving 0.00005; -0.00005 gives -0.00005 the same way. A
                            // value that is not a string parses as 0 and is left alone.
                            if (szFormula.IndexOf("&") < 0)
                            {
                                Double.TryParse(sheetFormul.GetValue(i, j) as string, out fValue);
                                if (fValue != 0 && Math.Abs(fValue) <= Math.Pow(10, -4))
                                {
                                    fValue = fValue + (1.0 * Math.Abs(fValue) / fValue);
                                    szValue = fValue.ToString("r");
                                    szValue = (fValue > 0) ? "0" + szValue.Substring(1) : szValue[0] + "0" + szValue.Substring(2);

                                }
                            }

                            // That marker text is turned into a double quote before the value is
                            // stored in the rect.
                            szValue = szValue.Replace("^ú^", "\"");
                            rect.m_strNumerical = szValue;
                            // A value such as #DIV/0! or #NAME? is a spreadsheet error. When there
                            // is no formula or a formula is being set, the value is cleared, its
                            // format redone and the rect invalidated. Otherwise the error text
                            // stays in m_strNumerical. Neither case reaches the number formatting
                            // below.
                            if (szValue.Length > 0 && szValue[0] == '#')
                            {
                                if (szValue[szValue.Length - 1] == '!' || szValue[szValue.Length - 1] == '?')
                                {
                                    if (szFormula == "" || IsFormulaSetting)
                                    {
                                        rect.m_strNumerical = "";
                                        rect.TextFormat = rect.UnifiedTextFormat(rect.m_strNumerical);
                                        rect.Invalidate();
                                        continue;
                                    }
                                    continue;
                                }
                            }

                            // RemoveFormatNumber is told whether the text is numeric with a
                            // leading 0 allowed. When it returns false, the value becomes "0", or,
                            // for a formula with & after its first character, the raw value with
                            // @@@ appended.
                            bool isRmoved = ItiRect.RemoveFormatNumber(ref rect.m_strNumerical, IsNumeric(rect.m_strNumerical, true));
                            //数値以外の場合
                            if (!isRmoved)
                            {
                                rect.m_strNumerical = "0";
                                if (szFormula.IndexOf("&") > 0)
                                {
                                    rect.m_strNumerical = szValue + "@@@";
                                }
                            }

                            // An empty result from MakeFormatNumber throws, which ends the handler
                            // for the rest of the changed block.
                            if ("" == rect.MakeFormatNumber())
                            {
                                throw new Exception();
                            }
                        }
                    }
                }
            }
        }
        //獨自モードでの印刷ページを処理します。
        private static void PrintPageOfCommandLine(System.Object sender, PrintPageEventArgs e)
        {

            try
            {
                // Under -a the tab is taken from the head of Pages on every call, so that list
                // decides which tab each printed page comes from.
                if (IsAllPages && Pages.Count > 0)
                {
                    itiDoc.CurrentPage = Pages[0];
                }
                // Zero margins are set on the page settings before any other check.
                e.PageSettings.Margins = new Margins(0, 0, 0, 0);
                if (itiDoc == null)
                {
                    return;
                }

                if (itiDoc.TabDocument.BackgroundImage == null)
                {
                    return;
                }
                // The lines per printed page decide which table row starts each page.
                // GetRowIdxOfPage maps page n to a row, and the result is negative when there is
                // none.
                int nTotalLinePerPage = itiDoc.TabDocument.GetTotalRowsCountPerPage();

                // With a CurrentPage range only one page is printed. Otherwise a page prints only
                // while it has a row and its one-based number lies between FromPage and ToPage, so
                // FromPage 2 and ToPage 3 allow nNowPage 1 and 2.
                if (printDocument.PrinterSettings.PrintRange != PrintRange.CurrentPage)
                {
                    int nRow = itiDoc.TabDocument.GetRowIdxOfPage(nNowPage, nTotalLinePerPage);
                    if (nRow >= 0 && nRow < itiDoc.TabDocument.m_itiTable.m_sheet.RowCount &&
                        nNowPage >= printDocument.PrinterSettings.FromPage - 1 &&
                        nNowPage <= printDocument.PrinterSettings.ToPage - 1)
                    {
                        if (IsAllPages)
                        {
                            // Under -a a new spread is made for each page from the current tab's
                            // sheet, because the tab may have changed since the previous page.
                            fpSpread = new FpSpread();
                            if (itiDoc.TabDocument.m_itiTable.m_sheet != null)
                            {
                                fpSpread.Sheets.Add(itiDoc.TabDocument.m_itiTable.m_sheet);
                            }
                        }
                        // Selecting the row and making it active lets ShowTableRow receive it as
                        // ActiveRowIndex and move the tables and field objects to it.
                        fpSpread.Sheets[0].AddSelection(nRow, -1, 1, -1);
                        fpSpread.Sheets[0].SetActiveCell(nRow, 0, false);

                        ShowTableRow(itiDoc.TabDocument, fpSpread.Sheets[0].ActiveRowIndex);

                        // More pages follow when the next page has a row and is still inside the
                        // range.
                        e.HasMorePages = itiDoc.TabDocument.GetRowIdxOfPage(nNowPage + 1, nTotalLinePerPage) >= 0
                            && nNowPage + 1 >= printDocument.PrinterSettings.FromPage - 1
                            && nNowPage + 1 <= printDocument.PrinterSettings.ToPage - 1;
               }
                    else
                    {
                        e.HasMorePages = false;
                    }
                } // End of printDocument.PrinterSettings.PrintRange != PrintRange.CurrentPage
                else
                {
                    e.HasMorePages = false;
                }
                nNowPage ++;

                itiView.Document = itiDoc.TabDocument;

                // The preview draws from the page corner. A real print, including Print pressed
                // inside the preview, passes the hard margins as the origin.
                if (PrintPreview && printpreviewDlg != null && !printpreviewDlg.IsPrintingClicked)
                {
                    //Left_top(0,0)
                    itiView.Paint(sender, e.Graphics, true, true, new PointF(0.0f, 0.0f), itiDoc.TabDocument.m_ptCoordinate);
                }
                else
                {
                    itiView.Paint(sender, e.Graphics, true, true, new PointF(e.PageSettings.HardMarginX, e.PageSettings.HardMarginY), itiDoc.TabDocument.m_ptCoordinate);

                }

                // When a tab runs out of pages, the page counter restarts at 0 for the next tab.
                if (!e.HasMorePages)
                {
                    nNowPage = 0;
                    // -a prints all tabs as one job; -t prints each tab by itself from the loop over Pages
                    if (IsAllPages && Pages.Count > 2)
                    {
                        e.HasMorePages = true;
                        Pages.RemoveAt(0);
                    }
                    else if (IsAllPages && Pages.Count == 2)
                    {
                        Pages.RemoveAt(0);
                        itiDoc.CurrentPage = Pages[0];
                    }
                }

            }
            catch (Exception excep)
            {
                // Any exception is passed to WriteBJYLogFile instead of leaving the PrintPage
                // handler.
                WriteBJYLogFile(excep.ToString());
            }
        }
        /// <summary>
        /// Shows the page at row nActiveRow of its table: the tables begin at it, the field objects
        /// outside tables take it, and every text, check, picture and QR code is refreshed (a
        /// text writes its value or formula to the formula sheet).
        /// </summary>
        internal static void ShowTableRow(ItiDocument doc, int nActiveRow)
        {
            // The first pass only finds out whether a table exists, at top level or one level
            // inside a group.
            bool bHasTable = false;
            bool bIsField = false;
            #region  Find tag in document
            foreach (ItiDrawObject obj in doc.m_listObjects)
            {
                if (obj is ItiTableLink || obj is ItiLabelTable)
                {
                    bHasTable = true;
                    break;
                }
                else if (obj is ItiGroup)
                {
                    foreach (ItiDrawObject o in (obj as ItiGroup).m_listGroupObject)
                    {
                        if ((o is ItiLabelTable) || (o is ItiTableLink))
                        {
                            bHasTable = true;
                            break;
                        }
                    }
                    if (bHasTable)
                    {
                        break;
                    }
                }
            }
            // The second pass finds out whether any text, check, image or QR code is bound to a
            // table field (TableFieldIndex above -1). The result is stored on the document.
            foreach (ItiDrawObject obj in doc.m_listObjects)
            {
                if (obj is ItiRect && (obj as ItiRect).TableFieldIndex > -1)
                {
                    bIsField = true;
                    break;
                }
                else if (obj is ItiCheck && (obj as ItiCheck).TableFieldIndex > -1)
                {
                    bIsField = true;
                    break;
                }
                else if (obj is ItiImage && (obj as ItiImage).TableFieldIndex > -1)
                {
                    bIsField = true;
                    break;
                }
                else if (obj is ItiQRCode && (obj as ItiQRCode).TableFieldIndex > -1)
                {
                    bIsField = true;
                    break;
                }
                else if (obj is ItiGroup)
                {
                    foreach (ItiDrawObject o in (obj as ItiGroup).m_listGroupObject)
                    {
                        if (o is ItiRect && (o as ItiRect).TableFieldIndex > -1)
                        {
                            bIsField = true;
                            break;
                        }
                        else if (o is ItiCheck && (o as ItiCheck).TableFieldIndex > -1)
                        {
                            bIsField = true;
                            break;
                        }
                        else if (o is ItiImage && (o as ItiImage).TableFieldIndex > -1)
                        {
                            bIsField = true;
                            break;
                        }
                        else if (o is ItiQRCode && (o as ItiQRCode).TableFieldIndex > -1)
                        {
                            bIsField = true;
                            break;
                        }
                    }
                    if (bIsField)
                    {
                        break;
                    }
                }
            }
            #endregion
            doc.m_bIsFieldObject = bIsField;
            // In book print mode with field objects, the tables start at row 0. Otherwise their
            // BeginRow is the active row.
            int nBeginRow = (doc.m_bIsBookPrintMode && bIsField) ? 0
                : nActiveRow;
            foreach (ItiDrawObject obj in doc.m_listObjects)
            {
                if (obj is ItiTableLink)
                {
                    (obj as ItiTableLink).BeginRow = nBeginRow;
                }
                else if (obj is ItiLabelTable)
                {
                    (obj as ItiLabelTable).BeginRow = nBeginRow;
                }
                else if (obj is ItiGroup)
                {

                    foreach (ItiDrawObject o in (obj as ItiGroup).m_listGroupObject)
                    {
                        if ((o is ItiTableLink))
                        {
                            (o as ItiTableLink).BeginRow = nBeginRow;
                        }
                        else if ((o is ItiLabelTable))
                        {
                            (o as ItiLabelTable).BeginRow = nBeginRow;
                        }

                    }
                }
            }




            // Objects outside tables take the active row only when the page has no table or is in
            // book print mode. Every such object is refreshed in either case, so it redraws from
            // its current row.
            foreach (ItiDrawObject obj in doc.m_listObjects)
            {
                if (obj is ItiRect)
                {
                    if (!bHasTable || doc.m_bIsBookPrintMode)
                    {
                        (obj as ItiRect).TableRowIndex = nActiveRow;
                    }
                    obj.Refresh();
                }
                else if (obj is ItiCheck)
                {
                    if (!bHasTable || doc.m_bIsBookPrintMode)
                    {
                        (obj as ItiCheck).TableRowIndex = nActiveRow;
                    }
                    obj.Refresh();
                }
                else if (obj is ItiImage)
                {
                    if (!bHasTable || doc.m_bIsBookPrintMode)
                    {
                        (obj as ItiImage).TableRowIndex = nActiveRow;
                    }
                    obj.Refresh();
                }
                else if (obj is ItiQRCode)
                {
                    if (!bHasTable || doc.m_bIsBookPrintMode)
                    {
                        (obj as ItiQRCode).TableRowIndex = nActiveRow;
                    }
                    obj.Refresh();
                }
                else if (obj is ItiGroup)
                {
                    foreach (ItiDrawObject o in (obj as ItiGroup).m_listGroupObject)
                    {
                        if (o is ItiRect)
                        {
                            if (!bHasTable || doc.m_bIsBookPrintMode)
                            {
                                (o as ItiRect).TableRowIndex = nActiveRow;
                            }
                            o.Refresh();
                        }
                        else if (o is ItiCheck)
                        {
                            if (!bHasTable || doc.m_bIsBookPrintMode)
                            {
                                (o as ItiCheck).TableRowIndex = nActiveRow;
                            }
                            o.Refresh();
                        }
                        else if (o is ItiImage)
                        {
                            if (!bHasTable || doc.m_bIsBookPrintMode)
                            {
                                (o as ItiImage).TableRowIndex = nActiveRow;
                            }
                            o.Refresh();
                        }
                        else if (o is ItiQRCode)
                        {
                            if (!bHasTable || doc.m_bIsBookPrintMode)
                            {
                                (o as ItiQRCode).TableRowIndex = nActiveRow;
                            }
                            o.Refresh();
                        }
                    }
                }
            }
        }
        [STAThread]
        static void Main()
        {
            // Sets the default format version before any file is read.
            TPVersion = ItiVersion.TP9;
            // The work folder must exist before GetEnumFontFamilies below writes its temporary
            // list there.
            PrepaireWorkPath();
            PrepareLogPath();

            ItiRegistry.AutoValue.Reload();
            ItiRegistry.Default.Reload();

            // A previous TWAIN_LOG.log is deleted at each start, and a failed delete does not stop
            // start-up.
            strLogFileName = LogPath + "TWAIN_LOG.log";
            try
            {
                if (File.Exists(strLogFileName))
                {
                    File.Delete(strLogFileName);
                }
            }
            catch (Exception excep)
            {
                WriteBJYLogFile(excep.ToString());
            }

            try
            {
                Objects.ItiRect.LoadDateTimeFormatList(0, "");
                // The font list arrives as lines of name:charset separated by CRLF. Each line is
                // cut at its last colon, so a name that contains a colon stays whole.
                string szFontFamilies = GetEnumFontFamilies();
                int nIdx = 0;
                while (szFontFamilies.Length > 0)
                {
                    nIdx = szFontFamilies.IndexOf("\r\n");
                    if (nIdx < 0)
                    {
                        nIdx = szFontFamilies.Length;
                    }
                    string szFamiliy = szFontFamilies.Substring(0, nIdx);
                    if (szFamiliy.Length > 0)
                    {
                        int nFlag = szFamiliy.LastIndexOf(":");
                        if (nFlag >= 0)
                        {
                            string szName = szFamiliy.Substring(0, nFlag);
                            string szCharset = szFamiliy.Substring(nFlag + 1);

                            // The first line for a name adds it with its charset. A later line for
                            // the same name replaces the charset only when the stored one is 0 or
                            // 1, so Foo:1 followed by Foo:128 leaves 128. Lines whose charset does
                            // not parse as a byte are skipped.
                            nFlag = m_listFontNames.IndexOf(szName);
                            if (nFlag == -1)
                            {
                                byte cbCharset = 0;
                                if (byte.TryParse(szCharset, out cbCharset))
                                {
                                    m_listFontNames.Add(szName);
                                    m_listCharset.Add(cbCharset);
                                }
                            }
                            else if (m_listCharset[nFlag] <= 1)
                            {
                                byte cbCharset = 0;
                                if (byte.TryParse(szCharset, out cbCharset))
                                {
                                    m_listCharset[nFlag] = cbCharset;
                                }
                            }
                        }
                    }
                    // The consumed line and its CRLF are cut off. The last line, which has no
                    // CRLF, empties the string and ends the loop.
                    if (nIdx != szFontFamilies.Length)
                    {
                        szFontFamilies = szFontFamilies.Substring(nIdx + 2, szFontFamilies.Length - (nIdx + 2));
                    }
                    else
                    {
                        szFontFamilies = "";
                    }
                }

                // A false result exits Main before any window is made. Exceptions in this block
                // are only passed to WriteBJYLogFile, and start-up then continues.
                if (!ProcessArguments(System.Environment.GetCommandLineArgs()))
                {
                    return;
                }
            }
            catch (Exception excep)
            {
                WriteBJYLogFile(excep.ToString());
            }

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // The logo starts on its own thread, and Main waits for it before the main window
                // is created.
                threadLogo = new Thread(new ThreadStart(ThreadProc));
                threadLogo.Start();
                WaitForLogo();
            }
            catch (Exception excep)
            {
                Selnodor.ItiApp.WriteBJYLogFile(excep.ToString());
            }


            try
            {
                // Image codec extensions are loaded from the application folder, and a failure
                // does not stop start-up.
                Selnodor.Extension.ImageCodec.LoadAllExtensionFilters(Application.StartupPath);
            }
            catch (Exception excep)
            {
                Selnodor.ItiApp.WriteBJYLogFile(excep.ToString());
            }
            try
            {
                Random rand = new Random();
                FileInfo info = new FileInfo(Application.ExecutablePath);
                // Random.Next(n) returns 0 to n-1, and 0 when n is 0. So a last-access millisecond
                // of 250 gives an AppKey between 60 and 309.
                AppKey = rand.Next(info.LastAccessTime.Millisecond);
                AppKey += 60; //OFFSET : 60
                // Application.Run blocks until MainFrame closes. An OutOfMemoryException from it
                // shows a message before it is passed to WriteBJYLogFile.
                Application.Run(new MainFrame());
            }
            catch (Exception excep)
            {
                if (excep is OutOfMemoryException)
                {
                    MessageBox.Show("メモリ不足のため処理を中断しました。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                Selnodor.ItiApp.WriteBJYLogFile(excep.ToString());
            }
            // After the window closes, the undo history is cleared and each file directly in the
            // work folder is deleted. Subfolders are left alone, and the first failed delete ends
            // the clean-up without a message.
            ItiUndoRedoAction.ClearHistory();
            DirectoryInfo dir = new DirectoryInfo(WorkPath);
            try
            {
                foreach (FileInfo file in dir.GetFiles())
                {
                    file.Delete();
                }
            }
            catch
            {
            }
            // Outside factory mode the registry values are saved and the logo thread is joined. In
            // factory mode nothing is saved and the application restarts.
            if (!FactoryMode)
            {
                Selnodor.ItiRegistry.AutoValue.Save();
                Selnodor.ItiRegistry.Default.Save();
                if (threadLogo.IsAlive)
                {
                    threadLogo.Join();
                }
                GC.Collect();
            }
            else
            {
                Application.Restart();
            }
        }

        private static string PrepareLogPath()
        {
            //Create a log folder
            LogPath = Application.ExecutablePath;
            // The executable's folder is kept up to and including its last separator, so
            // /opt/app/app.exe gives /opt/app/. The template folder is created, while HankoPath is
            // only computed.
            int nFlag = LogPath.LastIndexOf(Path.DirectorySeparatorChar);
            if (nFlag >= 0 && nFlag < LogPath.Length - 1)
            {
                LogPath = LogPath.Substring(0, nFlag + 1);
            }
            TemplatePath = LogPath + "template" + Path.DirectorySeparatorChar;
            HankoPath = LogPath + "Hanko" + Path.DirectorySeparatorChar;
            if (!Directory.Exists(LogPath))
            {
                Directory.CreateDirectory(LogPath);
            }
            if (!Directory.Exists(TemplatePath))
            {
                Directory.CreateDirectory(TemplatePath);
            }

            return LogPath;
        }
        //登録情報フォルダを作成し、ユーザーが書き込めるように権限を与えます。
        static private void PrepaireWorkPath()
        {
            // The work folder is a fixed vendor folder plus the PathWork resource, under the
            // user's local application data. Backslashes are then changed to the platform
            // separator, so the same text works on Mono.
            WorkPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            WorkPath += "\\SolviRio_Japan";
            WorkPath += Selnodor.Properties.Resources.PathWork;
            WorkPath = WorkPath.Replace('\\', Path.DirectorySeparatorChar);
            if (!Directory.Exists(WorkPath))
            {
                Directory.CreateDirectory(WorkPath);
            }
            DirectoryInfo dir = new DirectoryInfo(WorkPath);
            try
            {
                DirectorySecurity ds = dir.GetAccessControl();
                ds.AddAccessRule(new FileSystemAccessRule(Environment.UserDomainName + "\\" + Environment.UserName, FileSystemRights.FullControl, AccessControlType.Allow));
                dir.SetAccessControl(ds);
            }
            catch (PlatformNotSupportedException)
            {
                // Mono has no directory ACLs; the user's own folder is writable there.
            }
        }

        internal static void WriteBJYLogFile(string strWrite)
        {
        }

        public static bool IsNumeric(string strValue, bool bForce)
        {
            // Accepts an optional leading minus, digits, commas anywhere after the first
            // character, and at most one dot. bForce lets the first character be 0, so 012 passes
            // with bForce and fails without it; "0" alone always passes. For example, 1,234.5 is
            // true, while 1.2.3, 12a and the empty string are false.
            if (strValue.Length < 1)
            {
                return false;
            }
            if (strValue.Length == 1 && strValue == "0")
            {
                return true;
            }
            if (strValue[0] != '-')
            {
                if (strValue[0] < (bForce ? '0' : '1') ||
                    strValue[0] > '9')
                {
                    return false;
                }
            }
            bool bRet = true;
            bool bDot = false;
            for (int i = 1; i < strValue.Length; i++)
            {
                if (!bDot && strValue[i] == '.')
                {
                    bDot = true;
                }
                else
                {
                    if (strValue[i] != ',')
                    {
                        if (strValue[i] < '0' || strValue[i] > '9')
                        {
                            if (bDot || strValue[i] != '.')
                            {
                                bRet = false;
                                break;
                            }
                        }
                    }
                }
            }
            return bRet;
        }
        public static bool IsUTF8(FileStream sbInputStream /* as source */)
        {
            // Reads Length bytes from the stream's current position, so the caller should place it
            // at the start; the stream is left at its end.
            long nFileLen;
            byte by, bytes;
            bool bAllAscii = true;
            nFileLen = sbInputStream.Length;
            bytes = 0x00;
            for (int i = 0; i < nFileLen; i++)
            {
                by = (byte)sbInputStream.ReadByte();
                if ((by & 0x80) != 0)
                { //i.e. MSB is 1
                    bAllAscii = false;
                }

                // The number of leading 1 bits in a lead byte gives the sequence length. C3 has
                // two, so one continuation byte is expected, and E3 has three, so two are
                // expected. A lone 10xxxxxx byte in lead position leaves zero continuations and
                // fails.
                if (bytes == 0x00)
                {  //i.e. a start
                    if (by >= 0x80)
                    {
                        //Need to check if UTF-8-like
                        while ((by & 0x80) != 0)
                        {
                            by <<= 1;        //check next bit 
                            ++bytes;         //no of bytes expected for this uchar
                        }

                        --bytes;
                        //if here then MSB was 1 --> not strict-ASCII
                        if (bytes == 0x00)   
                            return false;//Ascii values cannot have MSB = 1 

                    }

                }
                else
                {
                    // Each continuation byte must have the bit pattern 10xxxxxx.
                    if ((by & 0xC0) != 0x80)//check the next characetr also starts with the right 10
                        return false;
                    bytes--;           //prepare for the next uchar

                }
            }

            // A sequence cut off by the end of the data fails, and pure ASCII also returns false.
            // True therefore means at least one valid multi-byte sequence and no error; for
            // example, the bytes C3 A9 alone return true.
            if (bytes > 0x00)
            return false;
        
            if (bAllAscii) return false; //This is some "mundane" ASCII
             
            return true;
         }

        public static string GetEnumFontFamilies()
        {
            string szFontFamilies = "";
            try
            {
                // EnumeriateFontFamilies writes the list to a temporary file in the work folder,
                // named after the tick count. The file is read with the system default encoding
                // unless a byte order mark says otherwise, then deleted. On any error an empty
                // string is returned, and Main then loads no font names.
                string szFilename = Environment.TickCount.ToString() + ".log";
                string szPathname = Selnodor.ItiApp.WorkPath + szFilename;
                ItiDocument.EnumeriateFontFamilies(szPathname);

                StreamReader sr = null;

                sr = new StreamReader(szPathname, Encoding.Default, true);
                szFontFamilies = sr.ReadToEnd();
                sr.Close();
                File.Delete(szPathname);
            }
            catch (Exception excep)
            {
                ItiApp.WriteBJYLogFile(excep.ToString());
            }
            return szFontFamilies;
        }
        public static byte GetFontCharset(string szFontName)
        {
            // Both an unknown name and lists whose counts differ fall back to the Shift-JIS
            // charset value.
            if (m_listFontNames.Count != m_listCharset.Count)
            {
                return (byte)CharSettings.SHIFTJIS;
            }
            int nIdx = m_listFontNames.IndexOf(szFontName);
            if (nIdx < 0)
            {
                return (byte)CharSettings.SHIFTJIS;
            }
            return m_listCharset[nIdx];
        }
        static public int GetCellFromTag(string strTag, ref int nRow, ref int nColumn)
        {
            // Reads leading capital letters as a spreadsheet-style column and the digits after
            // them as the row. AB12 gives column 1*26+2 = 28, minus 1 = 27, and row 12. Only an
            // empty tag returns -1. Lower-case letters end the column part, and a tag with no
            // letters gives column -1.
            nRow = 0;
            nColumn = 0;
            if (strTag == "")
            {
                return (-1);
            }
            int last = 0;
            for (; last < strTag.Length; ++last)
            {
                if (strTag[last] < 'A' || 'Z' < strTag[last])
                {
                    break;
                }
                nColumn = nColumn * ('Z' - 'A' + 1) + strTag[last] - 'A' + 1;
            }
            nColumn = nColumn - 1;
            if (last < strTag.Length && Char.IsNumber(strTag, last))
            {
                Int32.TryParse(strTag.Substring(last), out nRow);
            }
            else
            {
                nRow = 0;
            }
            return 0;
        }
        public static void RescaleControlFont(Control parent)
        {
            if (parent == null)
            {
                return;
            }
            // Spread controls keep their fonts. A TabControl or GroupBox has only its own font
            // rescaled, and its children are left alone.
            if (parent is ItiFpSpread)
            {
                return;
            }
            if((parent is TabControl) || (parent is GroupBox))
            {
                // Fonts are scaled by 96 over the current DPI, so at 120 DPI a 9 pt font becomes
                // 7.2 pt; at 96 DPI sizes are unchanged.
                parent.Font = new System.Drawing.Font(parent.Font.FontFamily, parent.Font.Size * 96.0f / ItiApp.ScreenResolution.X);
                return;
            }
            foreach (Control comp in parent.Controls)
            {                
                // Only these control types are rescaled, and the parent keeps its font. Any child
                // that has children is walked recursively, and in that call a TabControl or
                // GroupBox child gets its own font rescaled.
                if ((comp is Label) || (comp is Button) || (comp is CheckBox) || (comp is ComboBox) || (comp is RadioButton) || (comp is TextBox) || (comp is TrackBar) || (comp is ListBox))
                {
                    comp.Font = new System.Drawing.Font(comp.Font.FontFamily, comp.Font.Size * 96.0f / ItiApp.ScreenResolution.X);
                    // Turning AutoSize off and on again makes the button or label recompute its
                    // size for the new font.
                    if (comp is Button && ((comp as Button).AutoSize))
                    {
                        (comp as Button).AutoSize = false;
                        (comp as Button).AutoSize = true;
                    }
                    else if (comp is Label && ((comp as Label).AutoSize))
                    {
                        (comp as Label).AutoSize = false;
                        (comp as Label).AutoSize = true;
                    }
                }
                if (comp.HasChildren)
                {
                    RescaleControlFont(comp);
                }
            }
        }
    }
}
