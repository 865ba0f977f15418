using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Selnodor.Extension;
using Selnodor.Extension.ItiBlob;
using Selnodor.Extension.ItiBlob.Geometry;
using Selnodor.Extension.ItiBlob.Imaging;
using Selnodor.Extension.ItiBlob.Imaging.Filters;
using Selnodor.MainClasses;
using Selnodor.Objects;
using Selnodor.PropSheet;
using Selnodor.PropSheet.Commons;
using Selnodor.PropSheet.ItiRecogRegion;
using Selnodor.Properties;

namespace Selnodor
{
    [Serializable()]
    internal class ItiDocument : IDisposable
    {

        #region THISLIBDLL_API
        [DllImport("ItiProLinker.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "OpenOldVersinFile")]
        private static extern int OpenOldVersinFile(String strOpenFileName, String strTmpXmlFile);

        [DllImport("ItiProLinker.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "OpenOldTableFile")]
        private static extern int OpenOldTableFile(String strOpenFileName, String strTmpXmlFile);

        [DllImport("ItiProLinker.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "SaveAsOldTableFile")]
        public static extern int SaveAsOldTableFile(String strOpenFileName, String strTmpXmlFile);

        [DllImport("ItiProLinker.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "ScanImage")]
        public static extern int ScanImage(String strOutFile, IntPtr hWnd);

        [DllImport("Recog.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "RecognizeRectangleOfImageFile")]
        private static extern int RecognizeRectangleOfImageFile(String strImageFileName, String rt, Rectangle ptrRegion);

        [DllImport("ItiProLinker.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "SelectScanner")]
        private static extern int SelectScanner();

        [DllImport("PageSetupDlg.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "EnumeriateFontFamilies")]
        public static extern int EnumeriateFontFamilies(string szTargetPath);

        [DllImport("PageSetupDlg.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "InitializeTwain")]
        public static extern bool InitializeTwain(IntPtr hWnd, string strPath);

        [DllImport("PageSetupDlg.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "DeinitializeTwain")]
        public static extern bool DeinitializeTwain();

        [DllImport("PageSetupDlg.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "SelectTwain")]
        public static extern bool SelectTwain(IntPtr hWnd);

        [DllImport("PageSetupDlg.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "BeginScan")]
        public static extern bool BeginScan();

        [DllImport("PageSetupDlg.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "GetTwainState")]
        public static extern int GetTwainState();

        [DllImport("PageSetupDlg.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "FilterTwainMessage")]
        public static extern int FilterTwainMessage(ref Message lpmsg);


        [DllImport("FileOpenWithPreview.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "GetInitialEnvironment")]
        public static extern int GetInitialEnvironment(String lpstrReadXmlPath, String lpstrWriteXmlPath);

        [DllImport("FileOpenWithPreview.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi, EntryPoint = "SetInitialEnvironment")]
        public static extern int SetInitialEnvironment(String lpstrReadXmlPath, String lpstrWriteXmlPath);

        [DllImport("FileOpenWithPreview.dll", EntryPoint = "GetAvailableMemory")]
        public static extern UInt32 GetAvailableMemory();
        #endregion THISLIBDLL_API

        #region



        [NonSerialized]
        public static bool DisplaySystemPixelUnit = true;

        [NonSerialized]
        public static string[] UNIT_TEXT_JAPAN = new string[] { "ミリメートル", "インチ", "ポイント", "センチメートル", "ピクセル" };

        [NonSerialized]
        public static string[] UNIT_TEXT_ENGLISH = new string[] { "mm", "Inch", "pt", "cm", "px" };

        [NonSerialized]
        public static Rectangle AdjustOffsetRect = new Rectangle(200, 200, 200, 300);

        [OnDeserializing()]
        private void OnDeserializing(StreamingContext context)
        {
        }

        [OnDeserialized()]
        private void OnDeserialized(StreamingContext context)
        {
            try
            {
                // Mono writes the background's png without its resolution; older files have none kept
                if (m_bmpBackImage != null && m_szfBackResolution.Width > 0)
                {
                    m_bmpBackImage.SetResolution(m_szfBackResolution.Width, m_szfBackResolution.Height);
                }
                if (SheetName == null)
                {
                    SheetName = "新規書類1";
                }

                if (ItiApp.TPVersion == ItiVersion.TP4 || ItiApp.TPVersion == ItiVersion.TP5)
                {
                    ItiRegistry.AutoValue.PrintAdjustUnit = (int)this.m_enumUnit;
                    ItiRegistry.AutoValue.PrevPrintAdjustUnit = (int)this.m_prevenumUnit;
                    HPositionRatio = 0.5f;
                    VPositionRatio = 0.5f;
                }
                ItiRegistry.AutoValue.PrintStretch = this.m_bStretchToPage;
                ItiRegistry.AutoValue.PrintWidthRate = this.m_szfPrintScale.Width;
                ItiRegistry.AutoValue.PrintHeightRate = this.m_szfPrintScale.Height;
                ItiRegistry.AutoValue.PrintHorizMove = this.m_ptCoordinate.Y;
                ItiRegistry.AutoValue.PrintVertMove = this.m_ptCoordinate.X;
                ItiRegistry.AutoValue.PrintLock = this.SetLockRate;
                ItiRegistry.AutoValue.ApplyVerzMove = this.m_ptPrivCoordinate.X;
                ItiRegistry.AutoValue.ApplyHorzMove = this.m_ptPrivCoordinate.Y;
                ItiRegistry.AutoValue.ApplyPrint = true;

                if (ItiApp.MainFrame != null && ItiApp.MainFrame.printDocument != null)
                {
                    ItiApp.MainFrame.printDocument.DefaultPageSettings.Landscape = !this.m_bPrintPortrait;
                    ItiApp.MainFrame.printDocument.DefaultPageSettings.PaperSize = this.m_PaperSize;
                }

                if (m_itiTable.m_sheet != null && ItiApp.IsProcessCommandLine)
                {
                    ItiApp.fpSpread.Sheets.Clear();
                    ItiApp.fpSpread.Sheets.Add(m_itiTable.m_sheet);
                }
                if (ItiApp.IsProcessCommandLine)
                {
                    ItiApp.itiDoc.TabDocument = this;
                }

                for (int i = m_listObjects.Count - 1; i >= 0; i--)
                {
                    if (m_listObjects[i] is ItiRecogRegion)
                    {
                        m_listObjects.RemoveAt(i);
                    }
                }
                SetObjectsDocument();

                if (m_PaperSource == null)
                {
                    PrintDocument printDoc = new PrintDocument();
                    m_PaperSource = printDoc.DefaultPageSettings.PaperSource;
                }

                // 拡大率はセットせず原点変更のみ
                if (ItiApp.TPVersion == ItiVersion.TP4 || ItiApp.TPVersion == ItiVersion.TP5)
                {
                    if (BackgroundImage != null)
                    {
                        m_ptViewOffset = new PointF(m_ptViewOffset.X + BackgroundImage.Width / 2, m_ptViewOffset.Y + BackgroundImage.Height / 2);
                    }
                }
                else if (ItiApp.TPVersion == ItiVersion.TP6)
                {
                    for (int i = 0; i < m_listHGuide.Count; i++)
                    {
                        m_listHGuide[i] -= BackgroundImage.Height / 2;
                    }
                    for (int i = 0; i < m_listVGuide.Count; i++)
                    {
                        m_listVGuide[i] -= BackgroundImage.Width / 2;
                    }
                }
                GC.Collect();
            }
            catch (Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.ToString());
            }
        }

        [OnSerializing()]
        private void OnSerializing(StreamingContext context)
        {
            if (BackgroundImage == null)
            {
                return;
            }
            string strTempFile = ItiApp.WorkPath + "bmpBackSave";
            // kept beside the image, which Mono re-encodes below without it
            m_szfBackResolution = new SizeF(BackgroundImage.HorizontalResolution, BackgroundImage.VerticalResolution);
            if (this.nBackImageSaveType == 0)
            {
                BackgroundImage.Save(ItiApp.WorkPath + "bmpTempBackSave", ImageFormat.Bmp);
                strTempFile += ".bmp";
            }
            else if (nBackImageSaveType == 1)
            {
                BackgroundImage.Save(ItiApp.WorkPath + "bmpTempBackSave", ImageFormat.Jpeg);
                strTempFile += ".jpg";
            }
            else
            {
                BackgroundImage.Save(ItiApp.WorkPath + "bmpTempBackSave", ImageFormat.Png);
                strTempFile += ".png";
            }
            File.Delete(strTempFile);
            File.Copy(ItiApp.WorkPath + "bmpTempBackSave", strTempFile, true);
            this.BackgroundImage.Dispose();
            this.BackgroundImage = null;
            this.BackgroundImage = ImageCodec.Decode(strTempFile);
            this.BackgroundImage.SetResolution(m_szfBackResolution.Width, m_szfBackResolution.Height);
            GC.Collect(2, GCCollectionMode.Forced);
            File.Delete(strTempFile);
        }

        [OnSerialized()]
        private void OnSerialized(StreamingContext context)
        {
            if (GetAvailableMemory() < ItiApp.MainFrame._iti6document.GetMaximumBackgroundSize() * 3)
            {
                throw new OutOfMemoryException();
            }
        }

        /// <summary>
        /// Makes this page the page of each of its objects, the members of groups and tables included
        /// (after loading, or when another page's objects are handed to this one).
        /// </summary>
        internal void SetObjectsDocument()
        {
            foreach (ItiDrawObject o in m_listObjects)
                o.SetDocument(this);
        }

        #endregion

        #region HEAD
        [NonSerialized]
        public String m_strFileName = null;
        [NonSerialized]
        private bool disposed = false;

        [OptionalField(VersionAdded = 6)]
        private string m_strSheetName = "新規書類";

        #region field for dectect edges on the background bitmap.
        // recognize edges
        [NonSerialized]
        private Bitmap m_bmpBackEdgeDetect;


        public Bitmap Background4EdgeDetect
        {
            get
            {
                return this.m_bmpBackEdgeDetect;
            }
            set
            {
                m_bmpBackEdgeDetect = value;
            }
        }
        #endregion
        private Bitmap m_bmpBackImage = null;
        [OptionalField(VersionAdded = 7)]
        private SizeF m_szfBackResolution;
        public Bitmap BackgroundImage
        {
            get
            {
                return this.m_bmpBackImage;
            }
            set
            {
                if (!ItiApp.IsProcessCommandLine && ItiApp.MainFrame != null)
                {
                    ItiApp.MainFrame.IsRefreshWorkspaceBack = true;
                    ItiApp.MainFrame.RefreshDrawCount = 2;
                }
                this.m_bmpBackImage = value;
                EdgeDetect();
            }
        }

        [OptionalField(VersionAdded = 6)]
        public int m_nIdentificationOfDocument;
        public int ID
        {
            get
            {
                return m_nIdentificationOfDocument;
            }
            set
            {
                m_nIdentificationOfDocument = value;
            }
        }

        [OptionalField(VersionAdded = 6)]
        public byte[] m_ptDevMode;
        [OptionalField(VersionAdded = 6)]
        public byte[] m_ptDevNames;

        public float m_fAngle;
        [OptionalField(VersionAdded = 6)]
        private float m_fHPositionRatio = 0.5f;
        [OptionalField(VersionAdded = 6)]
        private float m_fVPositionRatio = 0.5f;
        public bool IsModified { get; set; }
        public float m_fZoom = 1.0f;
        public float m_fTableZoom = 1.0f;
        public bool m_bPrintBackImage = false;

        [NonSerialized]
        public bool m_bEditRecog = false;

        [NonSerialized]
        public bool m_bObjListFocused = false;

        public ItiUnit m_enumUnit;
        public ItiUnit m_prevenumUnit;

        [NonSerialized]
        public bool m_bIsAdjustingPrint = false;
        public PaperSize m_PaperSize;
        [OptionalField(VersionAdded = 6)]
        public PaperSource m_PaperSource;

        public bool m_bIsRulerOn;
        public bool m_bIsGridOn;
        public bool m_bIsGridOnTopOfObject;
        public bool m_bIsGuideOn;
        public bool m_bLockGuid;
        public bool m_bIsSnapeToGuide;
        public bool m_bIsSnapeToGrid;
        public ItiGridSnapDirection m_itiGridSnapDirect = ItiGridSnapDirection.LeftTop;
        public bool m_bStretchToPage;
        public bool SetLockRate;

        [NonSerialized]
        public bool m_bUpdate = false;
        public string SheetName
        {
            get
            {
                return m_strSheetName;
            }
            set
            {
                m_strSheetName = value;
            }
        }
        public float HPositionRatio
        {
            get
            {
                return this.m_fHPositionRatio;
            }
            set
            {
                this.m_fHPositionRatio = value;
            }
        }
        public float VPositionRatio
        {
            get
            {
                return this.m_fVPositionRatio;
            }
            set
            {
                this.m_fVPositionRatio = value;
            }
        }
        #endregion

        #region Variables

        #region 書類の状態を表すフラグ

        [NonSerialized]
        public bool m_bIsFieldObject;

        // プログラムフィールドオブジェクト表示
        public bool m_bIsBookPrintMode;
        [OptionalField(VersionAdded = 5)]
        public bool m_bAppliedOffsetToObjects = false;

        [OptionalField(VersionAdded = 6)]
        public bool m_bNowAdjustOffsetPrint = false;

        [OptionalField(VersionAdded = 6)]
        public bool IsSelectObjectModeForFormulaEdit = false;
        #endregion

        #region 印刷、オフセット絡みの変数
        public System.Drawing.SizeF m_ptGridSize = new System.Drawing.SizeF(15.0f, 15.0f);
        public System.Drawing.Color m_colorGrid = System.Drawing.Color.Black;

        public List<float> m_listHGuide = new List<float>();
        public List<float> m_listVGuide = new List<float>();

        public String m_strPrinterName = "";
        public bool m_bPrintPortrait = true;

        [NonSerialized]
        public System.Drawing.PointF m_DPIforAdjust = new PointF(0, 0);

        // SizeFから[WidthRate]=7/4*(用紙サイズ1）/（用紙サイズ2）に変更
        public System.Drawing.SizeF m_szfPrintScale = new System.Drawing.SizeF(1.0f, 1.0f);
        public System.Drawing.PointF m_ptCoordinate = new System.Drawing.PointF(0, 0);
        public System.Drawing.PointF m_ptPrivCoordinate = new System.Drawing.PointF(0, 0);

        #endregion
        public bool m_bIsAllView = true;

        [NonSerialized]
        public string FileExtentionImage = "";
        public const string FileExtentionDocument = "tp9,tp8,tp7,tp6,tp5,tp4,tp3,tp2";
        public const string FileExtentionTable = "sid,xls,xlsx,csv";
        public const int MaxObjects = 2000;
        public const int MaxColumns = 500;
        public const string MaxColumnLabel = "SG";
        public const string MaxLblColumnLabel = "SF";
        public int nBackImageSaveType = 2;	// 0:BMP,1:JPEG 2:PNG
        [OptionalField(VersionAdded = 5)]
        public PointF m_ptfOffset = new PointF(0, 0);
        [OptionalField(VersionAdded = 6)]
        public string SelectedObjectIdx = "";
        [OptionalField(VersionAdded = 6)]
        public string SelectedObjectName = "";
        [OptionalField(VersionAdded = 6)]
        public int m_nindexZoom = 4;
        public bool m_bShowField = true;
        public List<ItiDrawObject> m_listObjects = new List<ItiDrawObject>();
        // 署名セキュリティ編集前状態
        [NonSerialized]
        public List<ItiDrawObject> m_lstNotSelected_Objects = new List<ItiDrawObject>();
        #endregion
        public PointF m_ptViewOffset = new PointF(0, 0);

        public ItiTableView m_itiTable = new ItiTableView();

        [NonSerialized]
        private int[] nCalcIdArr;

        #region コンストラクタ、デストラクタ
        public ItiDocument()
        {
            PrintDocument printDoc = ItiApp.MainFrame != null ? ItiApp.MainFrame.printDocument : new PrintDocument();

            #region プリンタ設定を受け取る
            //プリンタ設定を受け取りたいので、バイナリファイルを作ってC++に送る
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = "   ";

            XmlWriter wr = XmlWriter.Create(ItiApp.WorkPath + "pgset_in.XML", settings);
            wr.WriteStartElement("SampleTest");
            wr.WriteStartElement("DevModePath");
            wr.WriteValue(ItiApp.WorkPath + "devmode.raw");
            wr.WriteEndElement();
            wr.WriteStartElement("DevNamePath");
            wr.WriteValue(ItiApp.WorkPath + "devnames.raw");
            wr.WriteEndElement();
            wr.WriteEndElement();
            wr.Close();
            GetInitialEnvironment(ItiApp.WorkPath + "pgset_in.XML", ItiApp.WorkPath + "pgset_out.XML");

            XmlReader rd = null;
            try
            {
                this.m_strPrinterName = printDoc.PrinterSettings.PrinterName;
                this.m_PaperSize = printDoc.DefaultPageSettings.PaperSize;
                this.m_PaperSource = printDoc.DefaultPageSettings.PaperSource;
                this.m_bPrintPortrait = !printDoc.DefaultPageSettings.Landscape;

                XmlReaderSettings xrs = new XmlReaderSettings();
                xrs.IgnoreWhitespace = true;
                rd = XmlReader.Create(ItiApp.WorkPath + "pgset_out.XML", xrs);
                rd.ReadStartElement("SampleTest");
                rd.ReadStartElement("DeviceName");
                this.m_strPrinterName = rd.ReadContentAsString();
                rd.ReadEndElement();
                rd.ReadStartElement("PageSize");
                int n = rd.ReadContentAsInt();
                PaperSize ps = new PaperSize();
                foreach (PaperSize size in printDoc.PrinterSettings.PaperSizes)
                {
                    if (size.RawKind == n)
                    {
                        ps = size;
                        break;
                    }
                }
                if (ps.Width <= 0 || ps.Height <= 0)
                {
                    throw new Exception();
                }
                this.m_PaperSize = ps;
                rd.ReadEndElement();
                rd.ReadStartElement("Orientation");
                this.m_bPrintPortrait = (rd.ReadContentAsInt() == 1 ? true : false);
                rd.ReadEndElement();

                // ６インチ追加
                rd.ReadStartElement("PageSource");
                int m = rd.ReadContentAsInt();
                PaperSource ps2 = new PaperSource();
                foreach (PaperSource source in printDoc.PrinterSettings.PaperSources)
                {
                    if (source.RawKind == m)
                    {
                        ps2 = source;
                        break;
                    }
                }
                this.m_PaperSource = ps2;
                rd.ReadEndElement();
                rd.Close();
            }
            catch (Exception)
            {
                printDoc.PrinterSettings.PrinterName = "";
                this.m_strPrinterName = "";
                this.m_PaperSize = new PaperSize("A4", 1169, 827);
                this.m_PaperSize.RawKind = (int)PaperKind.A4;
                this.m_PaperSource = new PaperSource();
                if (rd != null)
                    rd.Close();
            }

            try
            {
                FileStream fs;
                using (fs = File.OpenRead(ItiApp.WorkPath + "devmode.raw"))
                {
                    this.m_ptDevMode = new byte[fs.Length];
                    fs.Read(this.m_ptDevMode, 0, Convert.ToInt32(fs.Length));
                }
                using (fs = File.OpenRead(ItiApp.WorkPath + "devnames.raw"))
                {
                    this.m_ptDevNames = new byte[fs.Length];
                    fs.Read(this.m_ptDevNames, 0, Convert.ToInt32(fs.Length));
                }
            }
            catch (Exception)
            {
                this.m_ptDevMode = new byte[1];
                this.m_ptDevNames = new byte[1];

            }
            ClearPgSetFiles();

            #endregion プリンタ設定を受け取る

            Random rand = new Random();
            this.m_nIdentificationOfDocument = rand.Next();

            printDoc.DocumentName = Resources.NoTitle;

            this.m_bmpBackImage = null;
            this.m_fZoom = 1.0f;
            this.m_fTableZoom = 1.0f;

            this.m_bStretchToPage = ItiRegistry.AutoValue.PrintStretch;
            this.m_szfPrintScale.Width = ItiRegistry.AutoValue.PrintWidthRate;
            this.m_szfPrintScale.Height = ItiRegistry.AutoValue.PrintHeightRate;
            this.m_ptCoordinate.X = ItiRegistry.AutoValue.PrintVertMove;
            this.m_ptCoordinate.Y = ItiRegistry.AutoValue.PrintHorizMove;
            SetLockRate = ItiRegistry.AutoValue.PrintLock;

            if (m_itiTable != null)
            {
                m_itiTable.m_bSetHeader = false;
            }

            FileExtentionImage = ImageCodec.DecodeFilterString;

            int n1 = this.FileExtentionImage.IndexOf("(");
            if (n1 < 0)
            {
                return;
            }
            int n2 = this.FileExtentionImage.IndexOf(")", n1);
            if (n2 < 0 || n2 < n1)
            {
                return;
            }
            this.FileExtentionImage = this.FileExtentionImage.Substring(n1 + 1, n2 - n1 - 1);
            this.FileExtentionImage = this.FileExtentionImage.Replace("*.", "");
            this.FileExtentionImage = this.FileExtentionImage.Replace(";", ",");
            this.FileExtentionImage += ",pdf";

            ItiPrpRect.m_bInputSettle = true;

        }

        ~ItiDocument()
        {
            try
            {
                if (this.m_itiTable.m_sheet != null)
                {
                    this.m_itiTable.m_sheet.Dispose();
                }
                this.Dispose(false);
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public string GetProperName(System.Type objType, int nIndex)
        {
            int n = 0;
            if (objType == typeof(ItiRect))
            {
                n = 1;
            }
            else if (objType == typeof(ItiShape))
            {
                n = 2;
            }
            else if (objType == typeof(ItiImage))
            {
                n = 3;
            }
            else if (objType == typeof(ItiTableLink))
            {
                n = 4;
            }
            else if (objType == typeof(ItiRectSet))
            {
                n = 5;
            }
            else if (objType == typeof(ItiRecogRegion))
            {
                n = 6;
            }
            else if (objType == typeof(ItiGroup))
            {
                n = 7;
            }
            else if (objType == typeof(ItiCheck))
            {
                n = 8;
            }
            else if (objType == typeof(ItiLabelTable))
            {
                n = 9;
            }
            else if (objType == typeof(ItiQRCode))
            {
                n = 13;
            }
            // フォームデータチェック
            ItiLabelTable labelTable = ItiApp.MainFrame.ForcedEdit_LabelTable;
            if (labelTable != null)
            {
                //　フォーム内オブジェクト取得
                if (objType == typeof(ItiRect))
                {
                    n = 9;
                }
                else if (objType == typeof(ItiCheck))
                {
                    n = 10;
                }
                else if (objType == typeof(ItiImage))
                {
                    n = 12;
                }
                else if (objType == typeof(ItiShape))
                {
                    n = 11;
                }
                else if (objType == typeof(ItiImage))
                {
                    n = 12;
                }
                else if (objType == typeof(ItiQRCode))
                {
                    n = 14;
                }
                return ItiDrawObject.ObjectDefaultNameArrray[n] + nIndex.ToString();
            }
            else
            {
                //  オブジェクト取得 フォームのみと共通
                if (objType == typeof(ItiRect) || objType == typeof(ItiShape) || objType == typeof(ItiImage) || objType == typeof(ItiCheck) || objType == typeof(ItiQRCode) || objType == typeof(ItiTableLink))
                {
                    string name = ItiDrawObject.ObjectDefaultNameArrray[n] + nIndex.ToString();
                    int id = -1;
                    int i = 0;
                    while (true)
                    {
                        name = ItiDrawObject.ObjectDefaultNameArrray[n] + ((nIndex > i ? nIndex - i : nIndex + i)).ToString();
                        if (!ItiApp.MainFrame.Document.IsUsedName(name, ref id, 2))
                        {
                            break;
                        }
                        i++;
                    }
                    return name;
                }
                return ItiDrawObject.ObjectDefaultNameArrray[n] + nIndex.ToString();
            }
        }


        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Note disposing has been done.
                if (m_itiTable.m_sheet != null)
                {
                    this.m_itiTable.m_sheet.Dispose();
                }
                m_itiTable = null;
                if (this.BackgroundImage != null)
                    this.BackgroundImage.Dispose();
                this.BackgroundImage = null;

                if (Background4EdgeDetect != null)
                {
                    Background4EdgeDetect.Dispose();
                }
                Background4EdgeDetect = null;
                if (m_listHGuide != null)
                {
                    m_listHGuide.Clear();
                }
                m_listHGuide = null;
                if (m_listVGuide != null)
                {
                    m_listVGuide.Clear();
                }
                m_listVGuide = null;
                if (m_listObjects != null)
                {
                    m_listObjects.Clear();
                }
                m_listObjects = null;
                disposed = true;
            }
        }
        #endregion

        #region 座標値の移動処理関数

        #region 座標値の更新メソッド群

        internal static PointF GetValueInUnitCurrent(PointF ptPointUnit, bool bConsiderBackImage)
        {
            PointF ptRealSize = new PointF(0, 0);
            if (!ItiApp.IsProcessCommandLine)
            {
                switch (ItiApp.MainFrame._iti6document.m_enumUnit)
                {
                    case ItiUnit.Centimeter:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 2.54f * (float)ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 2.54f * (float)ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Inch:
                        ptRealSize = new PointF(((float)ptPointUnit.X * ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y * ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Milimeter:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 25.4f * (float)ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 25.4f * (float)ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Pixel:
                        ptRealSize = new PointF(ptPointUnit.X, ptPointUnit.Y);
                        break;
                    case ItiUnit.Point:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 72.0f * ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 72.0f * ItiApp.ScreenResolution.Y));
                        break;
                    default:
                        break;
                }
                if (bConsiderBackImage && ItiApp.MainFrame._iti6document.m_enumUnit != ItiUnit.Pixel)
                {
                    ptRealSize = new PointF(ptRealSize.X / (float)ItiApp.ScreenResolution.X * ItiApp.MainFrame.Document.BackgroundImage.HorizontalResolution, ptRealSize.Y / (float)ItiApp.ScreenResolution.Y * ItiApp.MainFrame.Document.BackgroundImage.VerticalResolution);
                }
            }
            else
            {
                switch (ItiApp.itiDoc.m_enumUnit)
                {
                    case ItiUnit.Centimeter:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 2.54f * (float)ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 2.54f * (float)ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Inch:
                        ptRealSize = new PointF(((float)ptPointUnit.X * ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y * ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Milimeter:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 25.4f * (float)ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 25.4f * (float)ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Pixel:
                        ptRealSize = new PointF(ptPointUnit.X, ptPointUnit.Y);
                        break;
                    case ItiUnit.Point:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 72.0f * ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 72.0f * ItiApp.ScreenResolution.Y));
                        break;
                    default:
                        break;
                }
                if (bConsiderBackImage && ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
                {
                    ptRealSize = new PointF(ptRealSize.X / (float)ItiApp.ScreenResolution.X * ItiApp.itiDoc.TabDocument.BackgroundImage.HorizontalResolution, ptRealSize.Y / (float)ItiApp.ScreenResolution.Y * ItiApp.itiDoc.TabDocument.BackgroundImage.VerticalResolution);
                }
            }
            return ptRealSize;
        }

        internal static PointF GetPrevValueInUnitCurrent(PointF ptPointUnit, bool bConsiderBackImage)
        {
            PointF ptRealSize = new PointF(0, 0);
            if (!ItiApp.IsProcessCommandLine)
            {
                switch (ItiApp.MainFrame._iti6document.m_prevenumUnit)
                {
                    case ItiUnit.Centimeter:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 2.54f * (float)ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 2.54f * (float)ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Inch:
                        ptRealSize = new PointF(((float)ptPointUnit.X * ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y * ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Milimeter:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 25.4f * (float)ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 25.4f * (float)ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Pixel:
                        ptRealSize = new PointF(ptPointUnit.X, ptPointUnit.Y);
                        break;
                    case ItiUnit.Point:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 72.0f * ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 72.0f * ItiApp.ScreenResolution.Y));
                        break;
                    default:
                        break;
                }
                if (bConsiderBackImage && ItiApp.MainFrame._iti6document.m_enumUnit != ItiUnit.Pixel)
                {
                    ptRealSize = new PointF(ptRealSize.X / (float)ItiApp.ScreenResolution.X * ItiApp.MainFrame.Document.BackgroundImage.HorizontalResolution, ptRealSize.Y / (float)ItiApp.ScreenResolution.Y * ItiApp.MainFrame.Document.BackgroundImage.VerticalResolution);
                }
            }
            else
            {
                switch (ItiApp.itiDoc.m_prevenumUnit)
                {
                    case ItiUnit.Centimeter:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 2.54f * (float)ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 2.54f * (float)ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Inch:
                        ptRealSize = new PointF(((float)ptPointUnit.X * ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y * ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Milimeter:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 25.4f * (float)ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 25.4f * (float)ItiApp.ScreenResolution.Y));
                        break;
                    case ItiUnit.Pixel:
                        ptRealSize = new PointF(ptPointUnit.X, ptPointUnit.Y);
                        break;
                    case ItiUnit.Point:
                        ptRealSize = new PointF(((float)ptPointUnit.X / 72.0f * ItiApp.ScreenResolution.X), ((float)ptPointUnit.Y / 72.0f * ItiApp.ScreenResolution.Y));
                        break;
                    default:
                        break;
                }
                if (bConsiderBackImage && ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
                {
                    ptRealSize = new PointF(ptRealSize.X / (float)ItiApp.ScreenResolution.X * ItiApp.itiDoc.TabDocument.BackgroundImage.HorizontalResolution, ptRealSize.Y / (float)ItiApp.ScreenResolution.Y * ItiApp.itiDoc.TabDocument.BackgroundImage.VerticalResolution);
                }
            }
            return ptRealSize;
        }

        internal static PointF GetValueInCurrentUnit(PointF ptPointUnit, bool bConsiderBackImage)
        {
            PointF ptRealSize = new PointF(0, 0);
            int nScrReso_x = 0;
            int nScrReso_y = 0;

            nScrReso_x = (int)Math.Round(ItiApp.ScreenResolution.X);
            nScrReso_y = (int)Math.Round(ItiApp.ScreenResolution.Y);


            if (!ItiApp.IsProcessCommandLine)
            {
                switch (ItiApp.MainFrame._iti6document.m_enumUnit)
                {
                    case ItiUnit.Centimeter:
                        ptRealSize = new PointF((ptPointUnit.X * 2.54f / (float)nScrReso_x), (ptPointUnit.Y * 2.54f / (float)nScrReso_y));
                        break;
                    case ItiUnit.Inch:
                        ptRealSize = new PointF(ptPointUnit.X / (float)nScrReso_x, ptPointUnit.Y / (float)nScrReso_y);
                        break;
                    case ItiUnit.Milimeter:
                        ptRealSize = new PointF(ptPointUnit.X * 25.4f / (float)nScrReso_x, ptPointUnit.Y * 25.4f / (float)nScrReso_y);
                        break;
                    case ItiUnit.Pixel:
                        ptRealSize = new PointF(ptPointUnit.X, ptPointUnit.Y);
                        break;
                    case ItiUnit.Point:
                        ptRealSize = new PointF((ptPointUnit.X * 72.0f / (float)nScrReso_x), (ptPointUnit.Y * 72.0f / (float)nScrReso_y));
                        break;
                }
                if (bConsiderBackImage && ItiApp.MainFrame._iti6document.m_enumUnit != ItiUnit.Pixel)
                {
                    int nHorizReso = (int)Math.Round(ItiApp.MainFrame.Document.BackgroundImage.HorizontalResolution);
                    int nVertiReso = (int)Math.Round(ItiApp.MainFrame.Document.BackgroundImage.VerticalResolution);
                    ptRealSize = new PointF(ptRealSize.X * nScrReso_x / nHorizReso, ptRealSize.Y * nScrReso_y / nVertiReso);
                }
            }
            else
            {
                switch (ItiApp.itiDoc.m_enumUnit)
                {
                    case ItiUnit.Centimeter:
                        ptRealSize = new PointF((ptPointUnit.X * 2.54f / (float)nScrReso_x), (ptPointUnit.Y * 2.54f / (float)nScrReso_y));
                        break;
                    case ItiUnit.Inch:
                        ptRealSize = new PointF(ptPointUnit.X / (float)nScrReso_x, ptPointUnit.Y / (float)nScrReso_y);
                        break;
                    case ItiUnit.Milimeter:
                        ptRealSize = new PointF(ptPointUnit.X * 25.4f / (float)nScrReso_x, ptPointUnit.Y * 25.4f / (float)nScrReso_y);
                        break;
                    case ItiUnit.Pixel:
                        ptRealSize = new PointF(ptPointUnit.X, ptPointUnit.Y);
                        break;
                    case ItiUnit.Point:
                        ptRealSize = new PointF((ptPointUnit.X * 72.0f / (float)nScrReso_x), (ptPointUnit.Y * 72.0f / (float)nScrReso_y));
                        break;
                }
                if (bConsiderBackImage && ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
                {
                    int nHorizReso = (int)Math.Round(ItiApp.itiDoc.TabDocument.BackgroundImage.HorizontalResolution);
                    int nVertiReso = (int)Math.Round(ItiApp.itiDoc.TabDocument.BackgroundImage.VerticalResolution);
                    ptRealSize = new PointF(ptRealSize.X * nScrReso_x / nHorizReso, ptRealSize.Y * nScrReso_y / nVertiReso);
                }
            }


            return ptRealSize;
        }

        internal static PointF GetValueInPoint(PointF ptNowUnit)
        {
            PointF ptPoint = new PointF(0, 0);
            switch (ItiApp.MainFrame._iti6document.m_enumUnit)
            {
                case ItiUnit.Centimeter:
                    ptPoint = new PointF(ptNowUnit.X * 72.0f / 2.54f, ptNowUnit.Y * 72.0f / 2.54f);
                    break;
                case ItiUnit.Inch:
                    ptPoint = new PointF(ptNowUnit.X * 72.0f, ptNowUnit.Y * 72.0f);
                    break;
                case ItiUnit.Milimeter:
                    ptPoint = new PointF((float)ptNowUnit.X * 72.0f / 25.4f, (float)ptNowUnit.Y * 72.0f / 25.4f);
                    break;
                case ItiUnit.Pixel:
                    ptPoint = new PointF((float)ptNowUnit.X * 72.0f / (float)ItiApp.ScreenResolution.X, (float)ptNowUnit.Y * 72.0f / (float)ItiApp.ScreenResolution.Y);
                    break;
                case ItiUnit.Point:
                    ptPoint = ptNowUnit;
                    break;
            }
            return ptPoint;
        }

        internal static PointF GetValueInPixel(PointF pointUnit)
        {
            PointF ptPixel = new PointF(0, 0);
            switch (ItiApp.MainFrame._iti6document.m_enumUnit)
            {
                case ItiUnit.Centimeter:
                    ptPixel = new PointF((float)pointUnit.X * (float)ItiApp.ScreenResolution.X / 2.54f, (float)pointUnit.Y * (float)ItiApp.ScreenResolution.Y / 2.54f);
                    break;
                case ItiUnit.Inch:
                    ptPixel = new PointF((float)pointUnit.X * (float)ItiApp.ScreenResolution.X, (float)pointUnit.Y * (float)ItiApp.ScreenResolution.Y);
                    break;
                case ItiUnit.Milimeter:
                    ptPixel = new PointF((float)pointUnit.X * (float)ItiApp.ScreenResolution.X / 25.4f, (float)pointUnit.Y * (float)ItiApp.ScreenResolution.Y / 25.4f);
                    break;
                case ItiUnit.Pixel:
                    ptPixel = pointUnit;
                    break;
                case ItiUnit.Point:
                    ptPixel = new PointF((float)pointUnit.X * (float)ItiApp.ScreenResolution.X / 72.0f, (float)pointUnit.Y * (float)ItiApp.ScreenResolution.Y / 72.0f);
                    break;
            }
            if (ItiApp.MainFrame._iti6document.m_enumUnit != ItiUnit.Pixel && ItiApp.MainFrame.Document.BackgroundImage != null)
            {
                ptPixel = new PointF(ptPixel.X * ItiApp.MainFrame.Document.BackgroundImage.HorizontalResolution / (float)ItiApp.ScreenResolution.X, ptPixel.Y * ItiApp.MainFrame.Document.BackgroundImage.VerticalResolution / (float)ItiApp.ScreenResolution.Y);
            }
            return ptPixel;
        }
        #endregion

        #endregion

        #region Method

        #region ファイル操作メソッド
        internal bool ImageFromScanner()
        {
            try
            {
                string strTempPath = ItiApp.WorkPath + "ScanedImageFile.bmp";

                bool bResult = ScanImage(strTempPath, ItiApp.MainFrame.Handle) != 0 ? true : false;
                if (bResult)
                {
                    Bitmap bitmapTemp = ImageCodec.Decode(strTempPath);
                    if (bitmapTemp == null)
                    {
                        return false;
                    }
                    if (BackgroundImage != null)
                        BackgroundImage.Dispose();
                    BackgroundImage = null;
                    this.BackgroundImage = bitmapTemp;
                    m_ptViewOffset = new PointF((float)(BackgroundImage.Width / 2), (float)(BackgroundImage.Height / 2));
                    File.Delete(strTempPath);
                    return true;

                }
                return false;
            }
            catch (Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.ToString());
                return false;
            }
        }


        internal void OnSelectScanner()
        {
            try
            {
                SelectScanner();
            }
            catch (Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.ToString());
            }
        }
        #endregion

        #region 座標値変換

        internal static PointF ConvertCoordinateValue(PointF ptSource)
        {
            PointF ptDest;
            if (!ItiDocument.DisplaySystemPixelUnit)
            {
                ptDest = ItiDocument.GetValueInUnitCurrent(ptSource, false);
            }
            else
            {
                ptDest = ItiDocument.GetValueInUnitCurrent(new PointF(ptSource.X * 72.0f / ItiApp.ScreenResolution.X, ptSource.Y * 72.0f / ItiApp.ScreenResolution.Y), false);
            }
            return ptDest;
        }

        internal static PointF ConvertPrevCoordinateValue(PointF ptSource)
        {
            PointF ptDest;
            if (!ItiDocument.DisplaySystemPixelUnit)
            {
                ptDest = ItiDocument.GetPrevValueInUnitCurrent(ptSource, false);
            }
            else
            {
                ptDest = ItiDocument.GetPrevValueInUnitCurrent(new PointF(ptSource.X * 72.0f / ItiApp.ScreenResolution.X, ptSource.Y * 72.0f / ItiApp.ScreenResolution.Y), false);
            }
            return ptDest;
        }
        #endregion

        #region iTi3.0　旧ファイルフォーマット取り込み

        internal bool OpenItipro3File(string strFilePathName)
        {

            try
            {
                string strWorkFile = "";

                int nPos = strFilePathName.LastIndexOf('\\');
                if (nPos < 0)
                {
                    nPos = strFilePathName.LastIndexOf('/');
                }
                strWorkFile = strFilePathName.Substring(nPos + 1, strFilePathName.Length - nPos - 1);
                nPos = strWorkFile.IndexOf(".");
                if (nPos == -1)
                {
                    nPos = strWorkFile.Length - 1;
                }
                strWorkFile = strWorkFile.Substring(0, nPos);
                string strTmpXmlFile = ItiApp.WorkPath + strWorkFile + ".xml";

                if (strFilePathName.Substring(strFilePathName.Length - 3, 3) == "sid")
                {
                    if (OpenOldTableFile(strFilePathName, strTmpXmlFile) == 0)
                    {
                        return false;
                    }
                }
                else
                {
                    if (OpenOldVersinFile(strFilePathName, strTmpXmlFile) != 1)
                    {
                        return false;
                    }
                }
                byte[] ba;
                using (FileStream fs = System.IO.File.OpenRead(strTmpXmlFile))
                {
                    ba = new byte[fs.Length];
                    fs.Read(ba, 0, ba.Length);
                }

                Encoding encutf8N = Encoding.UTF8;
                byte[] preamble = encutf8N.GetPreamble();

                bool b = true;
                for (int i = 0; i < preamble.Length; i++)
                {
                    if (preamble[i] != ba[i])
                    {
                        b = false;
                        break;
                    }
                }

                Encoding enc;
                if (b)
                {
                    enc = Encoding.UTF8;
                }
                else
                {
                    enc = Encoding.Default;
                }

                ItiRegistry.AutoValue.IsFixCharNum = false;

                string text = enc.GetString(ba);
                ParsingXML(text);

                // 計算型オブジェクトの再計算
                for (int i = 0; i < m_listObjects.Count; i++)
                {
                    if (m_listObjects[i] is ItiRect)
                    {
                        ItiRect rectTemp = (ItiRect)m_listObjects[i];
                        if (rectTemp.Formula != "")
                        {
                            rectTemp.Refresh();
                        }
                    }
                }

                for (int i = 0; i < m_listObjects.Count; i++)
                {
                    if (m_listObjects[i] is ItiImage)
                    {
                        ItiImage itiImg = (ItiImage)m_listObjects[i];
                        if (itiImg.m_szFileName != null && itiImg.m_szFileName != "")
                            File.Delete(itiImg.m_szFileName);
                    }
                }

                // 用紙オフセットは変えられていないので
                if (!ItiApp.IsProcessCommandLine)
                {
                    ItiRegistry.AutoValue.PrintVertMove = m_ptCoordinate.X;
                    ItiRegistry.AutoValue.PrintHorizMove = m_ptCoordinate.Y;
                    ItiRegistry.AutoValue.ApplyVerzMove = m_ptPrivCoordinate.X;
                    ItiRegistry.AutoValue.ApplyHorzMove = m_ptPrivCoordinate.Y;
                    ItiRegistry.AutoValue.ApplyPrint = true;
                }
                else
                {
                    ItiRegistry.AutoValue.PrintVertMove = ItiApp.itiDoc.TabDocument.m_ptCoordinate.X;
                    ItiRegistry.AutoValue.PrintHorizMove = ItiApp.itiDoc.TabDocument.m_ptCoordinate.Y;
                    ItiRegistry.AutoValue.ApplyVerzMove = ItiApp.itiDoc.TabDocument.m_ptPrivCoordinate.X;
                    ItiRegistry.AutoValue.ApplyHorzMove = ItiApp.itiDoc.TabDocument.m_ptPrivCoordinate.Y;
                    ItiRegistry.AutoValue.ApplyPrint = true;
                }

                if (!ItiApp.IsProcessCommandLine)
                {
                    ItiApp.MainFrame.printDocument.DefaultPageSettings.Landscape = !this.m_bPrintPortrait;
                    ItiApp.MainFrame.printDocument.DefaultPageSettings.PaperSize = this.m_PaperSize;
                }
                else
                {
                    ItiApp.printDocument.DefaultPageSettings.Landscape = !this.m_bPrintPortrait;
                    ItiApp.printDocument.DefaultPageSettings.PaperSize = this.m_PaperSize;
                }


                if (BackgroundImage != null && strFilePathName.Substring(strFilePathName.Length - 3, 3) != "sid")
                {
                    PointF ptReso;
                    if (!DisplaySystemPixelUnit)
                    {
                        ptReso = new PointF(72.0f / BackgroundImage.HorizontalResolution, 72.0f / BackgroundImage.VerticalResolution);
                    }
                    else
                    {
                        ptReso = new PointF(1.0f, 1.0f);
                    }

                    foreach (ItiDrawObject itiObj in this.m_listObjects)
                    {
                        itiObj.Region = new RectangleF(itiObj.Region.X * ptReso.X, itiObj.Region.Y * ptReso.Y, itiObj.Region.Width * ptReso.X, itiObj.Region.Height * ptReso.Y);
                    }
                    for (int i = 0; i < m_listHGuide.Count; i++)
                    {
                        m_listHGuide[i] = m_listHGuide[i] * ptReso.X;
                    }
                    for (int i = 0; i < m_listVGuide.Count; i++)
                    {
                        m_listVGuide[i] = m_listVGuide[i] * ptReso.Y;
                    }
                    if (!ItiApp.IsProcessCommandLine)
                    {
                        ItiApp.MainFrame._iti6document.m_ptGridSize = new SizeF(ItiApp.MainFrame._iti6document.m_ptGridSize.Width * ptReso.X, ItiApp.MainFrame._iti6document.m_ptGridSize.Width * ptReso.Y);
                    }
                    else
                    {
                        ItiApp.itiDoc.m_ptGridSize = new SizeF(ItiApp.itiDoc.m_ptGridSize.Width * ptReso.X, ItiApp.itiDoc.m_ptGridSize.Width * ptReso.Y);
                    }
                    // DIXPを設定して
                    m_ptCoordinate.X = m_ptCoordinate.X * ptReso.X;
                    m_ptCoordinate.Y = m_ptCoordinate.Y * ptReso.Y;
                }
                HPositionRatio = 0.5f;
                VPositionRatio = 0.5f;
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
                return false;
            }

            //プリントドキュメントの値設定
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = "   ";

            XmlWriter wr = XmlWriter.Create(ItiApp.WorkPath + "pgset_in.XML", settings);
            wr.WriteStartElement("SampleTest");
            wr.WriteStartElement("DevModePath");
            wr.WriteValue(ItiApp.WorkPath + "devmode.raw");
            wr.WriteEndElement();
            wr.WriteStartElement("DevNamePath");
            wr.WriteValue(ItiApp.WorkPath + "devnames.raw");
            wr.WriteEndElement();
            wr.WriteStartElement("Set_PrinterName");
            wr.WriteValue(this.m_strPrinterName);
            wr.WriteEndElement();
            wr.WriteStartElement("Set_PageIndex");
            wr.WriteValue(this.m_PaperSize.RawKind);
            wr.WriteEndElement();
            wr.WriteStartElement("Set_PageOrientation");
            wr.WriteValue(this.m_bPrintPortrait ? 1 : 2);
            wr.WriteEndElement();
            wr.WriteStartElement("Set_PageSource"); //6(inch)カセット対応
            wr.WriteValue(this.m_PaperSource.RawKind);
            wr.WriteEndElement();
            wr.WriteEndElement();
            wr.Close();
            SetInitialEnvironment(ItiApp.WorkPath + "pgset_in.XML", ItiApp.WorkPath + "pgset_out.XML");

            try
            {
                FileStream fs;
                using (fs = File.OpenRead(ItiApp.WorkPath + "devmode.raw"))
                {
                    this.m_ptDevMode = new byte[fs.Length];
                    fs.Read(this.m_ptDevMode, 0, Convert.ToInt32(fs.Length));
                }
                using (fs = File.OpenRead(ItiApp.WorkPath + "devnames.raw"))
                {
                    this.m_ptDevNames = new byte[fs.Length];
                    fs.Read(this.m_ptDevNames, 0, Convert.ToInt32(fs.Length));

                }
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
                return false;
            }
            ClearPgSetFiles();
            return true;
        }

        public static void ClearPgSetFiles()
        {
            File.Delete(ItiApp.WorkPath + "pgset_in.XML");
            File.Delete(ItiApp.WorkPath + "pgset_out.XML");
            File.Delete(ItiApp.WorkPath + "devmode.raw");
            File.Delete(ItiApp.WorkPath + "devnames.raw");
        }

        private void ParsingXML(string strFileText)
        {
            strFileText = strFileText.Replace("<m_objects>\r\r\n", "");
            strFileText = strFileText.Replace("</m_objects>\r\r\n", "");

            string strChild = strFileText;
            try
            {
                //　iti2.0から取ってきたXMLをパースする
                while (strChild.Length > 0)
                {
                    int EndLine = strChild.IndexOf("\r\r\n");
                    if (EndLine < 0)
                    {
                        EndLine = strChild.Length;
                    }
                    string strWork1 = strChild.Substring(0, EndLine);
                    strChild = strChild.Remove(0, Math.Min(strChild.Length, EndLine + 3));

                    int StartChild = strWork1.IndexOf("<");
                    if (StartChild < 0)
                    {
                        break;
                    }

                    int EndChild = strWork1.IndexOf(">", StartChild);
                    if (EndChild < 0)
                    {
                        break;
                    }
                    string strChildTag = strWork1.Substring(StartChild + 1, EndChild - StartChild - 1);

                    StartChild = strWork1.IndexOf("<" + strChildTag + ">") + strChildTag.Length + 2;
                    EndChild = strWork1.IndexOf("/" + strChildTag);
                    string strChildVal = "";
                    if (EndChild < 0)
                    {
                        StartChild = 0;
                        EndChild = strChild.IndexOf("/" + strChildTag);
                        strChildVal = strChild.Substring(0, EndChild - 1);
                        strChild = strChild.Remove(0, Math.Min(strChild.Length, Math.Max(0, EndChild + strChildTag.Length + 5)));
                    }
                    else
                    {
                        strChildVal = strWork1.Substring(StartChild, EndChild - StartChild - 1);
                    }

                    if (strChildVal == "")
                    {
                        continue;
                    }

                    switch (strChildTag)
                    {
                        case "m_bImagePrint":
                            this.m_bPrintBackImage = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "sPrintName":
                            m_strPrinterName = strChildVal;
                            if (!ItiApp.IsProcessCommandLine)
                            {
                                ItiApp.MainFrame.printDocument.PrinterSettings.PrinterName = m_strPrinterName;
                            }
                            else
                            {
                                ItiApp.printDocument.PrinterSettings.PrinterName = m_strPrinterName;
                            }
                            break;
                        case "nPrintPaper":
                            int n = Convert.ToInt32(strChildVal);
                            m_PaperSize.RawKind = n;
                            ItiApp.WriteBJYLogFile("PRINT LOG : ItiDocument.cs File  PaperSize.RawKind = " + m_PaperSize.RawKind);

                            if (!ItiApp.IsProcessCommandLine)
                            {
                                foreach (PaperSize size in ItiApp.MainFrame.printDocument.PrinterSettings.PaperSizes)
                                {
                                    if (size.RawKind == n)
                                    {
                                        m_PaperSize = size;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (ItiApp.printDocument == null)
                                {
                                    break;
                                }
                                foreach (PaperSize size in ItiApp.printDocument.PrinterSettings.PaperSizes)
                                {
                                    if (size.RawKind == n)
                                    {
                                        m_PaperSize = size;
                                        break;
                                    }
                                }
                            }
                            break;
                        case "nPrintDirect":
                            this.m_bPrintPortrait = Convert.ToInt32(strChildVal) == 1;
                            break;
                        case "m_aryStrFixWord":
                            String strFWChild = "FixWord";
                            String strFixWord = "";
                            while (strChildVal.Length > strFWChild.Length * 2)
                            {
                                StartChild = strChildVal.IndexOf("<" + strFWChild + ">") + strFWChild.Length + 2;
                                EndChild = strChildVal.IndexOf("</" + strFWChild + ">");
                                strFixWord = strChildVal.Substring(StartChild, EndChild - StartChild);

                                if (ItiRegistry.AutoValue.WordListFavouriteA.IndexOf(strFixWord) != -1)
                                {
                                    ItiRegistry.AutoValue.WordListFavouriteA.Add(strFixWord);
                                }
                                strChildVal = strChildVal.Remove(0, (EndChild + strFWChild.Length + 3));
                            }
                            break;
                        case "m_aryStrRecentWord":
                            strFWChild = "RecentWord";
                            while (strChildVal.Length > strFWChild.Length * 2)
                            {
                                StartChild = strChildVal.IndexOf("<" + strFWChild + ">") + strFWChild.Length + 2;
                                EndChild = strChildVal.IndexOf("</" + strFWChild + ">");
                                strFixWord = strChildVal.Substring(StartChild, EndChild - StartChild);

                                if (ItiRegistry.AutoValue.WordListRecent.IndexOf(strFixWord) != -1)
                                {
                                    ItiRegistry.AutoValue.WordListRecent.Add(strFixWord);
                                }
                                strChildVal = strChildVal.Remove(0, (EndChild + strFWChild.Length + 3));
                            }
                            break;
                        case "m_pBkImage":
                            String strImageChild = "<ImageFileName>";
                            StartChild = strChildVal.IndexOf(strImageChild) + strImageChild.Length;
                            EndChild = strChildVal.IndexOf("<", StartChild);
                            strChildVal = strChildVal.Substring(StartChild, EndChild - StartChild);
                            this.BackgroundImage = ImageCodec.Decode(strChildVal);
                            m_ptViewOffset = new PointF((float)(BackgroundImage.Width / 2), (float)(BackgroundImage.Height / 2));
                            if (!ItiApp.IsProcessCommandLine)
                            {
                                ItiApp.MainFrame._iti6document.IsModified = true;
                            }
                            try
                            {
                                File.Delete(strChildVal);
                            }
                            catch (Exception ex)
                            {
                                ItiApp.WriteBJYLogFile(ex.ToString());
                            }
                            if (ItiApp.MainFrame != null)
                                ItiApp.MainFrame.ResizeBackScreen(ItiApp.MainFrame, new EventArgs());
                            if (ItiApp.MainFrame != null)
                                ItiApp.MainFrame.UpdateToolStrip();
                            break;
                        case "m_pTable":
                            m_itiTable.ParsingItiXML(strChildVal);
                            break;
                        case "m_bShowField":
                            m_bShowField = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_fTableZoom":
                            this.m_fZoom = 1.0f / Convert.ToSingle(strChildVal);
                            break;
                        case "m_fPrintWidthRate":
                            this.m_szfPrintScale.Width = ItiRegistry.AutoValue.PrintWidthRate;
                            break;
                        case "m_fPrintHeightRate":
                            this.m_szfPrintScale.Height = ItiRegistry.AutoValue.PrintHeightRate;
                            break;
                        case "m_fPrintHorizMove":
                            m_ptCoordinate = new PointF(ItiRegistry.AutoValue.PrintVertMove, this.m_ptCoordinate.Y);
                            break;
                        case "m_fPrintVertMove":
                            m_ptCoordinate = new PointF(this.m_ptCoordinate.X, ItiRegistry.AutoValue.PrintHorizMove);
                            break;
                        case "m_nPrintUnitMode":
                            if (ItiApp.IsProcessCommandLine)
                            {
                                ItiApp.itiDoc.m_enumUnit = (ItiUnit)ItiRegistry.AutoValue.PrintAdjustUnit;
                            }
                            else
                            {
                                ItiApp.MainFrame._iti6document.m_enumUnit = (ItiUnit)ItiRegistry.AutoValue.PrintAdjustUnit;
                            }
                            break;
                        case "m_fPrePrintHorizMove":
                            m_ptPrivCoordinate = new PointF(ItiRegistry.AutoValue.ApplyVerzMove, this.m_ptPrivCoordinate.Y);
                            break;
                        case "m_fPrePrintVertMove":
                            m_ptPrivCoordinate = new PointF(this.m_ptPrivCoordinate.X, ItiRegistry.AutoValue.ApplyHorzMove);
                            break;
                        case "m_nPrePrintUnitMode":
                            if (ItiApp.IsProcessCommandLine)
                            {
                                ItiApp.itiDoc.m_prevenumUnit = (ItiUnit)ItiRegistry.AutoValue.PrevPrintAdjustUnit;
                            }
                            else
                            {
                                ItiApp.MainFrame._iti6document.m_prevenumUnit = (ItiUnit)ItiRegistry.AutoValue.PrevPrintAdjustUnit;
                            }
                            break;
                        case "m_nPrintObjUnitMode":
                            this.SetLockRate = (Convert.ToInt32(strChildVal) == 2 ? true : false);
                            ItiRegistry.AutoValue.PrintLock = this.SetLockRate;


                            this.m_bStretchToPage = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            ItiRegistry.AutoValue.PrintStretch = m_bStretchToPage;
                            break;

                        case "m_bNotBookPrintMode":
                            this.m_bIsBookPrintMode = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_bLockGuide":
                            this.m_bLockGuid = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_bShowGrid":
                            this.m_bIsGridOn = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_bShowGuide":
                            this.m_bIsGuideOn = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_bShowRuler":
                            this.m_bIsRulerOn = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_bSnapInGrid":
                            this.m_bIsSnapeToGrid = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_bSnapInGuide":
                            this.m_bIsSnapeToGuide = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_bZoomIsAt":
                            this.m_bIsAllView = Convert.ToInt32(strChildVal) == 0 ? false : true;
                            break;
                        case "m_nGridColor":
                            int nidxComma = strChildVal.IndexOf(",");
                            int nidxComma2 = strChildVal.IndexOf(",", nidxComma + 1);
                            int nRedCol = Convert.ToInt32(strChildVal.Substring(0, nidxComma));
                            int nGreenCol = Convert.ToInt32(strChildVal.Substring(nidxComma + 1, nidxComma2 - nidxComma - 1));
                            int nBlueCol = Convert.ToInt32(strChildVal.Substring(nidxComma2 + 1, strChildVal.Length - nidxComma2 - 1));

                            if (ItiApp.IsProcessCommandLine)
                            {
                                break;
                            }
                            ItiApp.MainFrame._iti6document.m_colorGrid = Color.FromArgb(255, nRedCol, nGreenCol, nBlueCol);
                            break;
                        case "m_fHorizInterval":
                            if (ItiApp.IsProcessCommandLine)
                            {
                                break;
                            }
                            ItiApp.MainFrame._iti6document.m_ptGridSize.Width = Convert.ToInt32(Convert.ToSingle(strChildVal));
                            break;
                        case "m_fVertInterval":
                            if (ItiApp.IsProcessCommandLine)
                            {
                                break;
                            }
                            ItiApp.MainFrame._iti6document.m_ptGridSize.Height = Convert.ToInt32(Convert.ToSingle(strChildVal));
                            break;
                        case "m_nSnapOrient":
                            m_itiGridSnapDirect = (ItiGridSnapDirection)Convert.ToInt32(strChildVal);
                            break;
                        case "m_guides":
                            this.m_listVGuide.Clear();
                            this.m_listHGuide.Clear();
                            string strGuidesChild = "m_nGuideType";
                            string strGuidePosChild = "m_fPos";
                            bool bVert = false;
                            while (strChildVal.Length > strGuidesChild.Length * 2)
                            {
                                StartChild = strChildVal.IndexOf("<" + strGuidesChild + ">") + strGuidesChild.Length + 2;
                                EndChild = strChildVal.IndexOf("</" + strGuidesChild + ">");
                                bVert = (Convert.ToInt32(strChildVal.Substring(StartChild, EndChild - StartChild)) == 0) ? false : true;
                                strChildVal = strChildVal.Remove(0, (EndChild + strGuidesChild.Length + 3));

                                StartChild = strChildVal.IndexOf("<" + strGuidePosChild + ">") + strGuidePosChild.Length + 2;
                                EndChild = strChildVal.IndexOf("</" + strGuidePosChild + ">");
                                if (bVert)
                                {
                                    m_listVGuide.Add((float)Convert.ToInt32(Convert.ToSingle(strChildVal.Substring(StartChild, EndChild - StartChild))));
                                }
                                else
                                {
                                    m_listHGuide.Add((float)Convert.ToInt32(Convert.ToSingle(strChildVal.Substring(StartChild, EndChild - StartChild))));
                                }
                                strChildVal = strChildVal.Remove(0, (EndChild + strGuidePosChild.Length + 3));
                            }
                            break;
                        case "CDrawRect":
                            ItiRect rt = new ItiRect(this);
                            if (!rt.ParsingItiXML(strChildVal))
                            {
                                break;
                            }
                            m_listObjects.Add(rt);
                            break;
                        case "CKDrawRect":
                            ItiShape shape = new ItiShape(this);
                            if (!shape.ParsingItiXML(strChildVal))
                            {
                                break;
                            }
                            m_listObjects.Add(shape);
                            break;
                        case "CKDrawImg":
                            ItiImage image = new ItiImage(this);
                            if (!image.ParsingItiXML(strChildVal))
                            {
                                break;
                            }
                            m_listObjects.Add(image);
                            break;
                        case "CDrawBook":
                            ItiTableLink tbl = new ItiTableLink(this);
                            if (!tbl.ParsingItiXML(strChildVal))
                            {
                                break;
                            }
                            tbl.BeginRow = m_itiTable.m_sheet.ActiveRowIndex;
                            m_listObjects.Add(tbl);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }
        #endregion

        #region 自動表認識

        internal int GetRecogRegionCount()
        {
            int nCount = 0;
            foreach (ItiDrawObject o in this.m_listObjects)
            {
                if (o is ItiRecogRegion)
                {
                    nCount++;
                }
            }
            return nCount;
        }



        internal int RecogRectCount()
        {
            try
            {
                SizeF szfPaperSize;
                if (this.m_bPrintPortrait)
                {
                    if (!DisplaySystemPixelUnit)
                    {
                        szfPaperSize = new SizeF(m_PaperSize.Width * 72.0f / 100.0f, m_PaperSize.Height * 72.0f / 100.0f);
                    }
                    else
                    {
                        szfPaperSize = new SizeF(m_PaperSize.Width * BackgroundImage.HorizontalResolution / 100.0f, m_PaperSize.Height * BackgroundImage.VerticalResolution / 100.0f);
                    }
                }
                else
                {
                    if (!DisplaySystemPixelUnit)
                    {
                        szfPaperSize = new SizeF(m_PaperSize.Height * 72.0f / 100.0f, m_PaperSize.Width * 72.0f / 100.0f);
                    }
                    else
                    {
                        szfPaperSize = new SizeF(m_PaperSize.Height * BackgroundImage.HorizontalResolution / 100.0f, m_PaperSize.Width * BackgroundImage.VerticalResolution / 100.0f);
                    }
                }
                Bitmap bitmapProcess = new Bitmap(((szfPaperSize.Width > BackgroundImage.Width) ? BackgroundImage.Width : (int)szfPaperSize.Width), ((szfPaperSize.Height > BackgroundImage.Height) ? BackgroundImage.Height : (int)szfPaperSize.Height), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Graphics g = Graphics.FromImage(bitmapProcess);
                g.TranslateTransform(bitmapProcess.Width / 2, bitmapProcess.Height / 2);
                g.RotateTransform(this.m_fAngle);
                // The source rectangle is in pixels (the display unit of a bitmap); Mono refuses GraphicsUnit.Display here.
                g.DrawImage(BackgroundImage, new RectangleF(-bitmapProcess.Width / 2, -bitmapProcess.Height / 2, bitmapProcess.Width, bitmapProcess.Height), new RectangleF(0, 0, bitmapProcess.Width, bitmapProcess.Height), GraphicsUnit.Pixel);
                ItiRecogRegion itiRegion = null;
                for (int i = this.m_listObjects.Count - 1; i >= 0; i--)
                {
                    if (m_listObjects[i] is ItiRecogRegion)
                    {
                        itiRegion = (ItiRecogRegion)m_listObjects[i];
                    }
                }
                BlobCounter counter = new BlobCounter();
                if (itiRegion == null)
                {
                    g.DrawRectangle(new Pen(Color.White, 3), new Rectangle(-bitmapProcess.Width / 2, -bitmapProcess.Height / 2, bitmapProcess.Width, bitmapProcess.Height));
                    g.DrawRectangle(new Pen(Color.Black, 1), new Rectangle(-bitmapProcess.Width / 2 + 2, -bitmapProcess.Height / 2 + 2, bitmapProcess.Width - 4, bitmapProcess.Height - 4));
                    counter.MaxWidth = bitmapProcess.Width - 6;
                    counter.MaxHeight = bitmapProcess.Height - 6;
                }
                else
                {
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle(-bitmapProcess.Width / 2, -bitmapProcess.Height / 2, (int)(itiRegion.Region.Left + 1), bitmapProcess.Height));
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle(-bitmapProcess.Width / 2, -bitmapProcess.Height / 2, bitmapProcess.Width, (int)(itiRegion.Region.Top + 1)));
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle((int)(itiRegion.Region.Right + 1 - bitmapProcess.Width / 2), -bitmapProcess.Height / 2, bitmapProcess.Width, bitmapProcess.Height));
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle(-bitmapProcess.Width / 2, (int)(itiRegion.Region.Bottom + 1 - bitmapProcess.Height / 2), bitmapProcess.Width, bitmapProcess.Height));
                    g.DrawRectangle(new Pen(Color.Black, 1), new Rectangle((int)(itiRegion.Region.Left - bitmapProcess.Width / 2), (int)(itiRegion.Region.Top - bitmapProcess.Height / 2), (int)itiRegion.Region.Width, (int)itiRegion.Region.Height));

                    counter.MaxWidth = (int)itiRegion.Region.Width - 2;
                    counter.MaxHeight = (int)itiRegion.Region.Height - 2;
                }
                g.Dispose();

                // process image



                counter.BackgroundThreshold = Color.FromArgb(120, 120, 120); // bootom background, upper image
                counter.FilterBlobs = true;			// set filter


                counter.MinWidth = 2;
                counter.MinHeight = 2;

                counter.ProcessImage(bitmapProcess);
                Blob[] blobs = counter.GetObjectsInformation();

                SimpleShapeChecker shapeChecker = new SimpleShapeChecker();
                shapeChecker.RelativeDistortionLimit = 0;

                List<Blob> listBlobs = new List<Blob>();
                foreach (Blob b in blobs)
                {
                    List<IntPoint> edgePoints = counter.GetBlobsEdgePoints(b);
                    List<IntPoint> cornners;
                    if (shapeChecker.IsQuadrilateral(edgePoints, out cornners))
                    {
                        PolygonSubType st = shapeChecker.CheckPolygonSubType(cornners);
                        if (st == PolygonSubType.Rectangle)
                        {
                            listBlobs.Add(b);
                        }
                    }
                }
                return listBlobs.Count;
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
                return 0;
            }
        }


        internal void RemoveRecogRectangle()
        {
            ItiApp.MainFrame.View.ClearSelectObjectList(null, true);
            for (int i = m_listObjects.Count - 1; i >= 0; i--)
            {
                ItiDrawObject itiObj = m_listObjects[i];
                if (!(itiObj is ItiRecogRegion))
                {
                    continue;
                }
                m_listObjects.RemoveAt(i);
            }
        }

        internal void RecogeRectangle()
        {

            if (ItiApp.MainFrame.Document.m_bmpBackImage.HorizontalResolution > 300f)
            {
                MessageBox.Show("自動表認識を実行するには、\r\n背景画像の解像度を300dpi以下に設定してください。", Application.ProductName);
                RemoveRecogRectangle();
                return;
            }

            SetOffsetRecogRect dlg = new SetOffsetRecogRect();
            if (dlg.ShowDialog(ItiApp.MainFrame) != DialogResult.OK)
            {
                RemoveRecogRectangle();
                return;
            }

            if (ItiDocument.GetObjectsCount(m_listObjects) + RecogRectCount() - GetRecogRegionCount() > ItiDocument.MaxObjects)
            {
                MessageBox.Show(Resources.ErrorOverloadObject, Application.ProductName);
                RemoveRecogRectangle();
                return; 
            }

            int nOffset = Convert.ToInt32(dlg.numericOffset.Value);
            try
            {
                SizeF szfPaperSize;
                if (this.m_bPrintPortrait)
                {
                    if (!DisplaySystemPixelUnit)
                    {
                        szfPaperSize = new SizeF(m_PaperSize.Width * 72.0f / 100.0f, m_PaperSize.Height * 72.0f / 100.0f);
                    }
                    else
                    {
                        szfPaperSize = new SizeF(m_PaperSize.Width * BackgroundImage.HorizontalResolution / 100.0f, m_PaperSize.Height * BackgroundImage.VerticalResolution / 100.0f);
                    }
                }
                else
                {
                    if (!DisplaySystemPixelUnit)
                    {
                        szfPaperSize = new SizeF(m_PaperSize.Height * 72.0f / 100.0f, m_PaperSize.Width * 72.0f / 100.0f);
                    }
                    else
                    {
                        szfPaperSize = new SizeF(m_PaperSize.Height * BackgroundImage.HorizontalResolution / 100.0f, m_PaperSize.Width * BackgroundImage.VerticalResolution / 100.0f);
                    }
                }
                Bitmap bitmapProcess = new Bitmap(((szfPaperSize.Width > BackgroundImage.Width) ? BackgroundImage.Width : (int)szfPaperSize.Width), ((szfPaperSize.Height > BackgroundImage.Height) ? BackgroundImage.Height : (int)szfPaperSize.Height), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Graphics g = Graphics.FromImage(bitmapProcess);
                g.TranslateTransform(bitmapProcess.Width / 2, bitmapProcess.Height / 2);
                g.RotateTransform(this.m_fAngle);
                // The source rectangle is in pixels (the display unit of a bitmap); Mono refuses GraphicsUnit.Display here.
                g.DrawImage(this.m_bmpBackEdgeDetect, new RectangleF(-bitmapProcess.Width / 2, -bitmapProcess.Height / 2, bitmapProcess.Width, bitmapProcess.Height), new RectangleF(0, 0, bitmapProcess.Width, bitmapProcess.Height), GraphicsUnit.Pixel);

                ItiRecogRegion itiRegion = null;
                for (int i = this.m_listObjects.Count - 1; i >= 0; i--)
                {
                    if (m_listObjects[i] is ItiRecogRegion)
                    {
                        itiRegion = (ItiRecogRegion)m_listObjects[i];
                    }
                }
                BlobCounter counter = new BlobCounter(); 
                if (itiRegion == null)
                {
                    g.DrawRectangle(new Pen(Color.White, 3), new Rectangle(-bitmapProcess.Width / 2, -bitmapProcess.Height / 2, bitmapProcess.Width, bitmapProcess.Height));
                    g.DrawRectangle(new Pen(Color.Black, 1), new Rectangle(-bitmapProcess.Width / 2 + 2, -bitmapProcess.Height / 2 + 2, bitmapProcess.Width - 4, bitmapProcess.Height - 4));

                    counter.MaxWidth = bitmapProcess.Width - 6;
                    counter.MaxHeight = bitmapProcess.Height - 6;
                }
                else
                {
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle(-bitmapProcess.Width / 2, -bitmapProcess.Height / 2, (int)(itiRegion.Region.Left + 1), bitmapProcess.Height));
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle(-bitmapProcess.Width / 2, -bitmapProcess.Height / 2, bitmapProcess.Width, (int)(itiRegion.Region.Top + 1)));
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle((int)(itiRegion.Region.Right + 1 - bitmapProcess.Width / 2), -bitmapProcess.Height / 2, bitmapProcess.Width, bitmapProcess.Height));
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle(-bitmapProcess.Width / 2, (int)(itiRegion.Region.Bottom + 1 - bitmapProcess.Height / 2), bitmapProcess.Width, bitmapProcess.Height));
                    g.DrawRectangle(new Pen(Color.Black, 1), new Rectangle((int)(itiRegion.Region.Left - bitmapProcess.Width / 2), (int)(itiRegion.Region.Top - bitmapProcess.Height / 2), (int)itiRegion.Region.Width, (int)itiRegion.Region.Height));
                    m_listObjects.Remove(itiRegion);

                    counter.MaxWidth = (int)itiRegion.Region.Width - 2;
                    counter.MaxHeight = (int)itiRegion.Region.Height - 2;
                }
                g.Dispose();

                // process image
                ItiApp.MainFrame.View.ClearSelectObjectList(null, true);
                RemoveRecogRectangle();

                counter.BackgroundThreshold = Color.FromArgb(120, 120, 120); // bootom background, upper image
                counter.FilterBlobs = true;			// set filter
                counter.MinWidth = 2;
                counter.MinHeight = 2;
                counter.ProcessImage(bitmapProcess);
                Blob[] blobs = counter.GetObjectsInformation();

                SimpleShapeChecker shapeChecker = new SimpleShapeChecker();
                shapeChecker.RelativeDistortionLimit = 0;

                List<Blob> listBlobs = new List<Blob>();
                foreach (Blob b in blobs)
                {
                    List<IntPoint> edgePoints = counter.GetBlobsEdgePoints(b);
                    List<IntPoint> cornners;
                    if (shapeChecker.IsQuadrilateral(edgePoints, out cornners))
                    {
                        PolygonSubType st = shapeChecker.CheckPolygonSubType(cornners);
                        if (st == PolygonSubType.Rectangle)
                        {
                            listBlobs.Add(b);
                        }
                    }
                }

                MainClasses.ItiUndoRedoAction.Add(this, 0, int.MaxValue);

                if (listBlobs.Count > 1)
                {
                    List<Rectangle> arrNiceRects = new List<Rectangle>();
                    for (int i = 0; i < listBlobs.Count; i++)
                    {
                        int left = listBlobs[i].Rectangle.Left;
                        int top = listBlobs[i].Rectangle.Top;
                        int right = listBlobs[i].Rectangle.Right;
                        int bottom = listBlobs[i].Rectangle.Bottom;
                        if ((right - left - nOffset * 2) > 5 && (bottom - top - nOffset * 2) > 5)
                            arrNiceRects.Add(listBlobs[i].Rectangle);
                    }
                    PointF ptReso;
                    if (!DisplaySystemPixelUnit)
                    {
                        ptReso = new PointF(72.0f / BackgroundImage.HorizontalResolution, 72.0f / BackgroundImage.VerticalResolution);
                    }
                    else
                    {
                        ptReso = new PointF(1.0f, 1.0f);
                    }
                    List<ItiDrawObject> newObjList = new List<ItiDrawObject>();
                    for (int i = 0; i < arrNiceRects.Count; i++)
                    {
                        ItiRect tempRect = new ItiRect(this);
                        tempRect.Region = new RectangleF(arrNiceRects[i].Left * ptReso.X, arrNiceRects[i].Top * ptReso.Y, arrNiceRects[i].Width * ptReso.X, arrNiceRects[i].Height * ptReso.Y);
                        newObjList.Add(tempRect);
                    }

                    for (int i = 0; i < arrNiceRects.Count - 1; i++)
                    {
                        for (int j = i + 1; j < arrNiceRects.Count; j++)
                        {
                            if (newObjList[i].Region.Top > newObjList[j].Region.Top)
                            {
                                RectangleF rtTemp = newObjList[i].Region;
                                newObjList[i].Region = newObjList[j].Region;
                                newObjList[j].Region = rtTemp;
                            }

                            if (newObjList[i].Region.Top == newObjList[j].Region.Top)
                            {
                                if (newObjList[i].Region.Left > newObjList[j].Region.Left)
                                {
                                    RectangleF rtTemp = newObjList[i].Region;
                                    newObjList[i].Region = newObjList[j].Region;
                                    newObjList[j].Region = rtTemp;
                                }
                            }
                        }
                    }
                    bool bInSameSpace = true;
                    foreach (ItiDrawObject iti_out in newObjList)
                    {
                        bInSameSpace = true;
                        foreach (ItiDrawObject iti_in in newObjList)
                        {
                            if (iti_out != iti_in)
                            {
                                if (!iti_out.Region.Contains(iti_in.Region))
                                {
                                    bInSameSpace = false;
                                    break;
                                }
                            }
                        }
                        if (!bInSameSpace)
                        {
                            ((ItiRect)iti_out).Index = this.GetAvailableObjectIndex(typeof(ItiRect));
                            iti_out.Name = GetProperName(typeof(ItiRect), iti_out.Index);
                            m_listObjects.Add(iti_out);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        public static List<Rectangle> ParsingRectangleFile(string strRecogRectFile, int nOffset)
        {
            List<Rectangle> arrRect = new List<Rectangle>();
            if (System.IO.File.Exists(strRecogRectFile))
            {
                StreamReader sr = new StreamReader(strRecogRectFile);
                try
                {
                    string tempStr;

                    int comma1, comma2, comma3;
                    int left, top, right, bottom;
                    while ((tempStr = sr.ReadLine()) != null)
                    {
                        comma1 = tempStr.IndexOf(",");
                        if (comma1 < 0)
                        {
                            break;
                        }
                        comma2 = tempStr.IndexOf(",", comma1 + 1);
                        comma3 = tempStr.IndexOf(",", comma2 + 1);
                        left = Convert.ToInt32(tempStr.Substring(0, comma1));
                        top = Convert.ToInt32(tempStr.Substring(comma1 + 1, comma2 - comma1 - 1));
                        right = Convert.ToInt32(tempStr.Substring(comma2 + 1, comma3 - comma2 - 1));
                        bottom = Convert.ToInt32(tempStr.Substring(comma3 + 1, tempStr.Length - comma3 - 1));
                        if ((right - left - nOffset * 2) > 5 && (bottom - top - nOffset * 2) > 5)
                        {
                            Rectangle r = new Rectangle(left + nOffset, top + nOffset, Math.Abs(right - left - nOffset * 2), Math.Abs(bottom - top - nOffset * 2));
                            arrRect.Add(r);
                        }
                    }
                }
                finally
                {
                    if (sr != null)
                    {
                        sr.Dispose();
                    }
                }

            }
            return arrRect;
        }

        public void AdjustOffsetAutoSecond()
        {
            try
            {
                string strScannedImage = ItiApp.MainFrame.strScanImageForAutoPrintAdjust;
                string strRecogRectFile = ItiApp.WorkPath + "RecognizedRect.tmp";
                if (!System.IO.File.Exists(strScannedImage))
                {
                    ItiApp.WriteBJYLogFile("認識した範囲がありません。");
                    return;
                }

                Bitmap temp = ImageCodec.Decode(strScannedImage);
                ItiApp.MainFrame.strScanImageForAutoPrintAdjust = "";
                ItiApp.MainFrame.Document.m_DPIforAdjust = new PointF(temp.HorizontalResolution, temp.VerticalResolution);

                Rectangle rt = new Rectangle(0, 0, temp.Width, temp.Height);
                if (rt.IsEmpty)
                {
                    MessageBox.Show("認識した範囲がありません。", Application.ProductName);
                    return;
                }

                int nCountOfRecognized = RecognizeRectangleOfImageFile(strScannedImage, strRecogRectFile, rt);
                List<Rectangle> arrRect = ParsingRectangleFile(strRecogRectFile, 0);

                if (System.IO.File.Exists(strRecogRectFile))
                {
                    File.Delete(strRecogRectFile);
                }
                if (System.IO.File.Exists(strScannedImage))
                {
                    File.Delete(strScannedImage);
                }

                float fWidth = ItiApp.MainFrame.Document.m_DPIforAdjust.X;
                float fHeight = ItiApp.MainFrame.Document.m_DPIforAdjust.Y;
                PointF ptTemp = new PointF(72.0f / fWidth, 72.0f / fHeight);

                List<RectangleF> rts = new List<RectangleF>();
                for (int i = 0; i < arrRect.Count; i++)
                {
                    rts.Add(new RectangleF((arrRect[i].Left - 1) * ptTemp.X, (arrRect[i].Top - 1) * ptTemp.Y, arrRect[i].Width * ptTemp.X, arrRect[i].Height * ptTemp.Y));
                }
                float fOffset = 30.0f;
                if (nCountOfRecognized > 0)
                {
                    RectangleF rectAdjust = new RectangleF();
                    for (int i = 0; i < nCountOfRecognized; i++)
                    {
                        if (System.Math.Abs(rts[i].Height - AdjustOffsetRect.Height) < fOffset)
                        {
                            if (System.Math.Abs(rts[i].Width - AdjustOffsetRect.Width) < fOffset)
                            {
                                rectAdjust = rts[i];
                                break;
                            }
                        }
                    }


                    if (rectAdjust.IsEmpty)
                    {
                        MessageBox.Show("自動印刷位置調整が失敗しました。\n\nテスト用紙をスキャナに正確にセットして、もう一度操作をやり直してください。", "印刷位置調整の失敗");
                        return;
                    }
                    else
                    {
                        float fOffsetX = ItiApp.MainFrame.Document.m_ptCoordinate.X = -(rectAdjust.X - AdjustOffsetRect.X);
                        float fOffsetY = ItiApp.MainFrame.Document.m_ptCoordinate.Y = -(rectAdjust.Y - AdjustOffsetRect.Y);
                        fOffsetX = 25.4f * fOffsetX / 72.0f;
                        fOffsetY = 25.4f * fOffsetY / 72.0f;

                        string strChg = "";
                        if (fOffsetX >= 0)
                        {
                            strChg = string.Format("右へ{0:R}mmに設定しました。", fOffsetX);
                        }
                        else
                        {
                            strChg = string.Format("左へ{0:R}mmに設定しました。", -fOffsetX);
                        }
                        string strCoord = "";
                        if (fOffsetY >= 0)
                        {
                            strCoord = string.Format("下へ{0:R}mm、", fOffsetY);
                        }
                        else
                        {
                            strCoord = string.Format("上へ{0:R}mm、", -fOffsetY);
                        }

                        System.Windows.Forms.MessageBox.Show("印刷位置調整の完了。 \n\n自動印刷位置調整が完了しました。\n\n(" + strCoord + strChg + ")", System.Windows.Forms.Application.ProductName);
                        ItiRegistry.AutoValue.PrintVertMove = ItiApp.MainFrame.Document.m_ptCoordinate.X;
                        ItiRegistry.AutoValue.PrintHorizMove = ItiApp.MainFrame.Document.m_ptCoordinate.Y;
                        ItiApp.MainFrame.Document.m_bUpdate = true;
                    }
                    return;
                }
                System.Windows.Forms.MessageBox.Show("自動印刷位置調整が失敗しました。\n\nテスト用紙をスキャナに正確にセットして、もう一度操作をやり直してください。", "印刷位置調整の失敗");
            }
            catch (System.Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.ToString());
            }
            finally
            {
                m_bNowAdjustOffsetPrint = false;
            }
        }

        public void AdjustOffsetAuto(PrintDocument printDocument)
        {
            m_bNowAdjustOffsetPrint = true;
            try
            {
                AdjustPrinterOffsetAuto0 appt = new AdjustPrinterOffsetAuto0();
                DialogResult ret = appt.ShowDialog(ItiApp.MainFrame);
                bool bScan = false;

                switch (ret)
                {
                    case DialogResult.Yes:
                        {
                            PrintDialog dlg = new PrintDialog();
                            dlg.Document = printDocument;
                            if (dlg.ShowDialog(ItiApp.MainFrame) == DialogResult.OK)
                            {
                                PaperSize pl = new PaperSize();
                                PaperSize pl2 = printDocument.DefaultPageSettings.PaperSize;
                                bool bLandscape = printDocument.DefaultPageSettings.Landscape;

                                foreach (PaperSize size in printDocument.PrinterSettings.PaperSizes)
                                {
                                    if (size.PaperName.Contains("A4"))
                                    {
                                        pl = size;
                                        break;
                                    }
                                }
                                if (pl.Width == 0 || pl.Height == 0)
                                {
                                    return;
                                }

                                printDocument.DefaultPageSettings.PaperSize = pl;
                                printDocument.DefaultPageSettings.Landscape = false;
                                printDocument.Print();
                                printDocument.DefaultPageSettings.PaperSize = pl2;
                                printDocument.DefaultPageSettings.Landscape = bLandscape;
                            }
                        }
                        bScan = true;
                        break;
                    case DialogResult.Cancel:
                        m_bNowAdjustOffsetPrint = false;
                        break;
                    case DialogResult.No:
                        bScan = true;
                        break;
                    default:
                        break;
                }

                if (bScan)
                {
                    AdjustPrinterOffsetAuto1 appt2 = new AdjustPrinterOffsetAuto1();
                    if (appt2.ShowDialog(ItiApp.MainFrame) != DialogResult.Yes)
                    {
                        m_bNowAdjustOffsetPrint = false;
                        return;
                    }
                    String strScanImageFile = ItiApp.WorkPath + "ImageFileForAdjustOffset.bmp";
                    if (System.IO.File.Exists(strScanImageFile))
                    {
                        System.IO.File.Delete(strScanImageFile);
                    }
                    ItiApp.MainFrame.strScanImageForAutoPrintAdjust = strScanImageFile;
                    ItiApp.MainFrame.ReadFromTwain(ItiInputImageType.INPUT_NONE);
                }
            }
            catch (System.Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.ToString());
            }
            finally
            {
                m_bNowAdjustOffsetPrint = false;
            }
        }

        internal bool IsNameChangable(ItiDrawObject itiObj, string strNewName)
        {
            try
            {
                if (strNewName == "")
                {
                    // エラーメッセージの表示：無効な文字による
                    MessageBox.Show(Resources.InvalidEmptyName, Application.ProductName);
                    return false;
                }

                if (strNewName.Contains('\"') || strNewName.Contains('”'))
                {
                    MessageBox.Show(String.Format(Resources.InvalidNameInput, '\"'), Application.ProductName);
                    return false;
                }

                int nIdx = -1;

                if ((strNewName != itiObj.Name) && ItiApp.MainFrame.Document.IsUsedName(strNewName, ref nIdx))
                {
                    MessageBox.Show(Resources.SameNameUsed);
                    return false;
                }

                #region 新しい名前の検査
                if (strNewName != itiObj.Name)
                {
                    int nObjectType = 0;
                    if (itiObj is ItiRect)
                    {
                        nObjectType = 1;
                    }
                    else if (itiObj is ItiShape)
                    {
                        nObjectType = 2;
                    }
                    else if (itiObj is ItiCheck)
                    {
                        nObjectType = 8;
                    }
                    else if (itiObj is ItiImage)
                    {
                        nObjectType = 3;
                    }
                    else if (itiObj is ItiTableLink)
                    {
                        nObjectType = 4;
                    }
                    else if (itiObj is ItiLabelTable)
                    {
                        nObjectType = 9;
                    }
                    else if (itiObj is ItiQRCode)
                    {
                        nObjectType = 13;
                    }
                    foreach (String strObjName in ItiDrawObject.ObjectDefaultNameArrray)
                    {
                        nIdx = strNewName.IndexOf(strObjName);
                        if (nIdx > -1 && ItiDrawObject.ObjectDefaultNameArrray[nObjectType] != strObjName && strObjName != ItiDrawObject.ObjectDefaultNameArrray[7] && strObjName != ItiDrawObject.ObjectDefaultNameArrray[6])
                        {
                            if (nObjectType == 9 && strObjName == ItiDrawObject.ObjectDefaultNameArrray[10])
                            {
                                continue;
                            }
                            MessageBox.Show(Resources.SameAsDefaultName);
                            return false;
                        }
                    }
                }
                #endregion

                // 数式があれば置換する

                foreach (ItiDrawObject o in m_listObjects)
                {
                    if (o is ItiRect && o != itiObj && ((ItiRect)o).TextMode == ItiRectTextMode.Formula)
                    {
                        ItiRect tempRect = (ItiRect)o;
                        if (tempRect.FormulaText.IndexOf(itiObj.Name) >= 0)
                        {
                            tempRect.FormulaText = Regex.Replace(tempRect.FormulaText, itiObj.Name + @"([^\d])", strNewName + "$1");
                        }
                    }
                }
                itiObj.Name = strNewName;

                ItiApp.MainFrame._iti6document.IsModified = true;

                //application's toolbar
                ItiApp.MainFrame.UpdateToolStrip();

                ItiApp.MainFrame.Workspace.Invalidate();


                ItiApp.MainFrame.RefreshObjectRectList();

                return true;
            }
            catch
            {

            }
            return true;
        }

        internal bool IsUsedName(String strName, ref int nIdx, int checkMode = 0)
        {
            foreach (ItiDrawObject itiObj in m_listObjects)
            {
                if (itiObj.Name.Equals(strName))
                {
                    if (checkMode == 0)
                    {
                        nIdx = itiObj.Index;
                        return true;
                    }
                    else if (checkMode == 1)
                    {
                        if (itiObj is ItiRect)
                        {
                            nIdx = itiObj.Index;
                            return true;

                        }
                    }
                    else if (checkMode == 2)
                    {
                        if (itiObj is ItiRect || itiObj is ItiShape || itiObj is ItiCheck || itiObj is ItiImage || itiObj is ItiTableLink || itiObj is ItiQRCode)
                        {
                            nIdx = itiObj.Index;
                            return true;
                        }
                    }
                }
                if (itiObj is ItiLabelTable)
                {
                    foreach (ItiRect itiChildObj in ((ItiLabelTable)itiObj).m_listRects)
                    {
                        if (itiChildObj.Name.Equals(strName))
                        {
                            nIdx = itiChildObj.Index;
                            return true;
                        }
                    }
                    foreach (ItiShape itiChildObj in ((ItiLabelTable)itiObj).m_listShapes)
                    {
                        if (itiChildObj.Name.Equals(strName))
                        {
                            if (checkMode == 1)
                            {
                                continue;
                            }
                            nIdx = itiChildObj.Index;
                            return true;
                        }
                    }
                    foreach (ItiCheck itiChildObj in ((ItiLabelTable)itiObj).m_listChecks)
                    {
                        if (itiChildObj.Name.Equals(strName))
                        {
                            if (checkMode == 1)
                            {
                                continue;
                            }
                            nIdx = itiChildObj.Index;
                            return true;
                        }
                    }
                    foreach (ItiImage itiChildObj in ((ItiLabelTable)itiObj).m_listImages)
                    {
                        if (itiChildObj.Name.Equals(strName))
                        {
                            if (checkMode == 1)
                            {
                                continue;
                            }
                            nIdx = itiChildObj.Index;
                            return true;
                        }
                    }
                    foreach (ItiQRCode itiChildObj in ((ItiLabelTable)itiObj).m_listQrcode)
                    {
                        if (itiChildObj.Name.Equals(strName))
                        {
                            if (checkMode == 1)
                            {
                                continue;
                            }
                            nIdx = itiChildObj.Index;
                            return true;
                        }
                    }
                }
                if (itiObj is ItiGroup)
                {
                    foreach (ItiDrawObject itiChildObj in ((ItiGroup)itiObj).m_listGroupObject)
                    {
                        if (itiChildObj.Name.Equals(strName))
                        {
                            if (checkMode == 0)
                            {
                                nIdx = itiChildObj.Index;
                                return true;
                            }
                            else if (checkMode == 1)
                            {
                                if (itiChildObj is ItiRect)
                                {
                                    nIdx = itiChildObj.Index;
                                    return true;
                                }
                            }
                            else if (checkMode == 2)
                            {
                                if (itiChildObj is ItiRect || itiChildObj is ItiShape || itiChildObj is ItiCheck || itiChildObj is ItiImage || itiChildObj is ItiTableLink || itiChildObj is ItiQRCode)
                                {
                                    nIdx = itiChildObj.Index;
                                    return true;
                                }
                            }
                        }
                        if (itiChildObj is ItiLabelTable)
                        {
                            foreach (ItiRect itiSubChildObj in ((ItiLabelTable)itiChildObj).m_listRects)
                            {
                                if (itiSubChildObj.Name.Equals(strName))
                                {
                                    nIdx = itiSubChildObj.Index;
                                    return true;
                                }
                            }
                            foreach (ItiShape itiSubChildObj in ((ItiLabelTable)itiChildObj).m_listShapes)
                            {
                                if (itiSubChildObj.Name.Equals(strName))
                                {
                                    if (checkMode == 1)
                                    {
                                        continue;
                                    }
                                    nIdx = itiObj.Index;
                                    return true;
                                }
                            }
                            foreach (ItiCheck itiSubChildObj in ((ItiLabelTable)itiChildObj).m_listChecks)
                            {
                                if (itiSubChildObj.Name.Equals(strName))
                                {
                                    if (checkMode == 1)
                                    {
                                        continue;
                                    }
                                    nIdx = itiObj.Index;
                                    return true;
                                }
                            }
                            foreach (ItiImage itiSubChildObj in ((ItiLabelTable)itiChildObj).m_listImages)
                            {
                                if (itiSubChildObj.Name.Equals(strName))
                                {
                                    if (checkMode == 1)
                                    {
                                        continue;
                                    }
                                    nIdx = itiSubChildObj.Index;
                                    return true;
                                }
                            }
                            foreach (ItiQRCode itiSubChildObj in ((ItiLabelTable)itiChildObj).m_listQrcode)
                            {
                                if (itiSubChildObj.Name.Equals(strName))
                                {
                                    if (checkMode == 1)
                                    {
                                        continue;
                                    }
                                    nIdx = itiSubChildObj.Index;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        internal int GetLabelIdx(Type objType)
        {
            int nIndex = 1;
            ItiLabelTable labelTable = ItiApp.MainFrame.ForcedEdit_LabelTable;
            if (objType == typeof(ItiRect))
            {
                nIndex += labelTable.m_listRects.Count;
            }
            else if (objType == typeof(ItiShape))
            {
                nIndex += labelTable.m_listShapes.Count;
            }
            else if (objType == typeof(ItiCheck))
            {
                nIndex += labelTable.m_listChecks.Count;
            }
            else if (objType == typeof(ItiImage))
            {
                nIndex += labelTable.m_listImages.Count;
            }
            else if (objType == typeof(ItiQRCode))
            {
                nIndex += labelTable.m_listQrcode.Count;
            }
            if (labelTable.State != ItiLabelTable.ItiLabelTableState.EDITING)
            {
                return nIndex;
            }
            if (objType == typeof(ItiRect))
            {
                nIndex -= labelTable.m_listRects.Count / (labelTable.m_nNumColumns * labelTable.m_nNumRows);
                nIndex += labelTable.NewCellRects.Count;
            }
            else if (objType == typeof(ItiShape))
            {
                nIndex -= labelTable.m_listShapes.Count / (labelTable.m_nNumColumns * labelTable.m_nNumRows);
                nIndex += labelTable.NewCellShapes.Count;
            }
            else if (objType == typeof(ItiCheck))
            {
                nIndex -= labelTable.m_listChecks.Count / (labelTable.m_nNumColumns * labelTable.m_nNumRows);
                nIndex += labelTable.NewCellChecks.Count;
            }
            else if (objType == typeof(ItiImage))
            {
                nIndex -= labelTable.m_listImages.Count / (labelTable.m_nNumColumns * labelTable.m_nNumRows);
                nIndex += labelTable.NewCellImages.Count;
            }
            else if (objType == typeof(ItiQRCode))
            {
                nIndex -= labelTable.m_listQrcode.Count / (labelTable.m_nNumColumns * labelTable.m_nNumRows);
                nIndex += labelTable.NewCellQrcode.Count;
            }
            return nIndex;
        }

        internal int GetAvailableObjectIndex(Type objType)
        {
            if (nCalcIdArr == null)
            {
                nCalcIdArr = new int[MaxObjects + 1];
            }
            for (int i = 0; i <= MaxObjects; i++)
            {
                nCalcIdArr[i] = 0;
            }
            int nIndex = 1;
            //プログラムフィールド番号を除いたオブジェクトのIDを求める
            if (!ItiApp.IsProcessCommandLine && objType != typeof(ItiLabelTable) && ItiApp.MainFrame.ForcedEdit_LabelTable != null)
            {
                return GetLabelIdx(objType);
            }
            else
            {
                foreach (ItiDrawObject itiObj in m_listObjects)
                {
                    if (itiObj.GetType() == objType)
                    {
                        nCalcIdArr[itiObj.Index] = 1;
                    }
                    if (itiObj is ItiGroup)
                    {
                        foreach (ItiDrawObject itiInnerObj in ((ItiGroup)itiObj).m_listGroupObject)
                        {
                            if (itiInnerObj.GetType() == objType)
                            {
                                nCalcIdArr[itiInnerObj.Index] = 1;
                            }
                        }
                    }
                }
                for (int i = 1; i <= MaxObjects; i++)
                {
                    if (nCalcIdArr[i] == 0)
                    {
                        return i; //返却は0-1の為可変
                    }
                }
                return nIndex;
            }
        }

        public static string JaHalf2Full(string strHalf)
        {
            string strRet = "";
            try
            {
                for (int i = 0; i < strHalf.Length; i++)
                {
                    char cSource = strHalf[i];
                    if ('!' <= cSource && cSource <= '\u007f')
                    {
                        strRet += System.Convert.ToChar(cSource - '!' + '！');
                    }
                    else if (('ｧ' <= cSource && cSource <= 'ﾟ'))
                    {
                        //　半角カタカナ
                        if ('ｧ' <= cSource && cSource <= 'ｵ')
                        {//　半角カタカナ「ｧ」から「ｵ」
                            string strYomi = "ァィゥェォャュョッーアイウエオ";
                            strRet = strRet + strYomi.Substring(cSource - 'ｧ', 1);
                        }
                        else if ('ｶ' <= cSource && cSource <= 'ﾄ')
                        {//　半角カタカナ「ｶ」から「ﾄ」
                            if (i + 1 < strHalf.Length && strHalf[i + 1] == 'ﾞ')
                            {
                                strRet += System.Convert.ToChar('カ' + (cSource - 'ｶ' + 1) * 2 - 1 + (cSource >= 'ﾂ' ? 1 : 0));
                                i++;
                            }
                            else
                            {
                                strRet += System.Convert.ToChar('カ' + (cSource - 'ｶ') * 2 + (cSource >= 'ﾂ' ? 1 : 0));
                            }
                        }
                        else if ('ﾅ' <= cSource && cSource <= 'ﾉ')
                        {//　半角カタカナ「ﾅ」から「ﾉ」
                            strRet += System.Convert.ToChar('ナ' + (cSource - 'ﾅ'));
                        }
                        else if ('ﾊ' <= cSource && cSource <= 'ﾎ')
                        {//　半角カタカナ「ﾊ」から「ﾎ」
                            if (i + 1 < strHalf.Length)
                            {
                                if (strHalf[i + 1] == 'ﾞ')
                                {
                                    strRet += System.Convert.ToChar('ハ' + (cSource - 'ﾊ' + 1) * 3 - 2);
                                    i++;
                                }
                                else if (strHalf[i + 1] == 'ﾟ')
                                {
                                    strRet += System.Convert.ToChar('ハ' + (cSource - 'ﾊ' + 1) * 3 - 1);
                                    i++;
                                }
                                else
                                {
                                    strRet += System.Convert.ToChar('ハ' + (cSource - 'ﾊ') * 3);
                                }
                            }
                            else
                            {
                                strRet += System.Convert.ToChar('ハ' + (cSource - 'ﾊ') * 3);
                            }
                        }
                        else if ('ﾏ' <= cSource && cSource <= 'ﾓ')
                        {//　半角カタカナ「ﾏ」から「ﾓ」
                            strRet += System.Convert.ToChar('マ' + (cSource - 'ﾏ'));
                        }
                        else if ('ﾔ' <= cSource && cSource <= 'ﾖ')
                        {//　半角カタカナ「ﾔ」から「ﾖ」
                            strRet += System.Convert.ToChar('ヤ' + (cSource - 'ﾔ') * 2);
                        }
                        else if ('ﾗ' <= cSource && cSource <= 'ﾛ')
                        {//　半角カタカナ「ﾗ」から「ﾛ」
                            strRet += System.Convert.ToChar('ラ' + (cSource - 'ﾗ'));
                        }
                        else if (cSource == 'ﾜ')
                        {
                            strRet += 'ワ';
                        }
                        else if (cSource == 'ﾝ')
                        {
                            strRet += 'ン';
                        }
                        else if (cSource == 'ﾞ' || cSource == 'ﾟ')
                        {//　濁点記号と半濁点記号
                            continue;
                        }
                    }
                    else
                    {
                        strRet += cSource;
                    }
                }
            }
            catch (System.Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.ToString());
            }
            return strRet;
        }
        #region other snap

        public PointF ThroughSnapVirtual(RectangleF rtObj, ItiEnumResize direct, ref ItiDrawObject refObjHorz, ref ItiDrawObject refObjVert, ref int snapWhere, bool checkCenterMiddle = true)
        {
            PointF ptReturn = new PointF(0, 0);
            foreach (ItiDrawObject itiObj in m_lstNotSelected_Objects)
            {
                if ((direct == ItiEnumResize.none || direct == ItiEnumResize.resizeLeft || direct == ItiEnumResize.resizeLeftTop || direct == ItiEnumResize.resizeLeftBottom))
                {
                    if (Math.Abs(itiObj.Region.Left - rtObj.Location.X) < 8)
                    {
                        if (ptReturn.X == 0 || Math.Abs(itiObj.Region.Left - rtObj.Location.X) < Math.Abs(ptReturn.X))
                        {
                            ptReturn.X = itiObj.Region.Left - rtObj.Location.X;
                            refObjVert = itiObj;
                            snapWhere = (snapWhere | 255) & 65281;
                        }
                    }

                    if (Math.Abs(itiObj.Region.Right - rtObj.Location.X) < 8)
                    {
                        if (ptReturn.X == 0 || Math.Abs(itiObj.Region.Right - rtObj.Location.X) < Math.Abs(ptReturn.X))
                        {
                            ptReturn.X = itiObj.Region.Right - rtObj.Location.X;
                            refObjVert = itiObj;
                            snapWhere = (snapWhere | 255) & 65282;
                        }
                    }
                }
                if ((direct == ItiEnumResize.none || direct == ItiEnumResize.resizeRight || direct == ItiEnumResize.resizeRightTop || direct == ItiEnumResize.resizeRightBottom))//右方向スナップ
                {
                    if (Math.Abs(itiObj.Region.Left - (rtObj.Location.X + rtObj.Width)) < 8)
                    {
                        if (ptReturn.X == 0 || Math.Abs(itiObj.Region.Left - (rtObj.Location.X + rtObj.Width)) < Math.Abs(ptReturn.X))
                        {
                            ptReturn.X = itiObj.Region.Left - (rtObj.Location.X + rtObj.Width);
                            refObjVert = itiObj;
                            snapWhere = (snapWhere | 255) & 65283;
                        }
                    }

                    if (Math.Abs(itiObj.Region.Right - (rtObj.Location.X + rtObj.Width)) < 8)
                    {
                        if (ptReturn.X == 0 || Math.Abs(itiObj.Region.Right - (rtObj.Location.X + rtObj.Width)) < Math.Abs(ptReturn.X))
                        {
                            ptReturn.X = itiObj.Region.Right - (rtObj.Location.X + rtObj.Width);
                            refObjVert = itiObj;
                            snapWhere = (snapWhere | 255) & 65284;
                        }
                    }
                }
                if ((direct == ItiEnumResize.none || direct == ItiEnumResize.resizeLeftTop || direct == ItiEnumResize.resizeRightTop || direct == ItiEnumResize.resizeTop))//上方向スナップ
                {
                    if (Math.Abs(itiObj.Region.Top - rtObj.Location.Y) < 8)
                    {
                        if (ptReturn.Y == 0 || Math.Abs(itiObj.Region.Top - rtObj.Location.Y) < Math.Abs(ptReturn.Y))
                        {
                            ptReturn.Y = itiObj.Region.Top - rtObj.Location.Y;
                            refObjHorz = itiObj;
                            snapWhere = (snapWhere | 65280) & 511;
                        }
                    }
                    if (Math.Abs(itiObj.Region.Bottom - rtObj.Location.Y) < 8)
                    {
                        if (ptReturn.Y == 0 || Math.Abs(itiObj.Region.Bottom - rtObj.Location.Y) < Math.Abs(ptReturn.Y))
                        {
                            ptReturn.Y = itiObj.Region.Bottom - rtObj.Location.Y;
                            refObjHorz = itiObj;
                            snapWhere = (snapWhere | 65280) & 767;
                        }
                    }
                }

                if ((direct == ItiEnumResize.none || direct == ItiEnumResize.resizeLeftBottom || direct == ItiEnumResize.resizeRightBottom || direct == ItiEnumResize.resizeBottom))//下方向スナップ
                {
                    if (Math.Abs(itiObj.Region.Top - (rtObj.Location.Y + rtObj.Height)) < 8)
                    {
                        if (ptReturn.Y == 0 || Math.Abs(itiObj.Region.Top - (rtObj.Location.Y + rtObj.Height)) < Math.Abs(ptReturn.Y))
                        {
                            ptReturn.Y = itiObj.Region.Top - (rtObj.Location.Y + rtObj.Height);
                            refObjHorz = itiObj;
                            snapWhere = (snapWhere | 65280) & 1023;
                        }
                    }

                    if (Math.Abs(itiObj.Region.Bottom - (rtObj.Location.Y + rtObj.Height)) < 8)
                    {
                        if (ptReturn.Y == 0 || Math.Abs(itiObj.Region.Bottom - (rtObj.Location.Y + rtObj.Height)) < Math.Abs(ptReturn.Y))
                        {
                            ptReturn.Y = itiObj.Region.Bottom - (rtObj.Location.Y + rtObj.Height);
                            refObjHorz = itiObj;
                            snapWhere = (snapWhere | 65280) & 1279;
                        }
                    }
                }

                if (checkCenterMiddle && direct == ItiEnumResize.none)
                {
                    if (Math.Abs(itiObj.Center.X - (rtObj.Left + rtObj.Width / 2)) < 8)
                    {
                        if (ptReturn.X == 0 || Math.Abs(itiObj.Center.X - (rtObj.Left + rtObj.Width / 2)) < Math.Abs(ptReturn.X))
                        {
                            ptReturn.X = itiObj.Center.X - (rtObj.Left + rtObj.Width / 2);
                            refObjVert = itiObj;
                            snapWhere = (snapWhere | 255) & 65285;
                        }
                    }

                    if (Math.Abs(itiObj.Center.Y - (rtObj.Top + rtObj.Height / 2)) < 8)
                    {
                        if (ptReturn.Y == 0 || Math.Abs(itiObj.Center.Y - (rtObj.Top + rtObj.Height / 2)) < Math.Abs(ptReturn.Y))
                        {
                            ptReturn.Y = itiObj.Center.Y - (rtObj.Top + rtObj.Height / 2);
                            refObjHorz = itiObj;
                            snapWhere = (snapWhere | 65280) & 1535;
                        }
                    }
                }
            }
            return ptReturn;
        }
        #endregion

        public PointF ThroughSnap(PointF ptMouse, string strType)
        {
            if ((!(m_bIsGridOn && m_bIsSnapeToGrid)) && (!(m_bIsGuideOn && m_bIsSnapeToGuide)))
            {
                return ptMouse;
            }
            PointF ptRet = new PointF(0, 0);
            int nGridSnap = 20;
            strType = strType.ToUpper();

            PointF ptGrid = new PointF(0, 0);
            if (strType == "BOTH" || strType == "GRID")
            {
                ptGrid.X = Convert.ToInt32(ItiApp.MainFrame._iti6document.m_ptGridSize.Width * System.Math.Round(ptMouse.X / ItiApp.MainFrame._iti6document.m_ptGridSize.Width));
                ptGrid.Y = Convert.ToInt32(ItiApp.MainFrame._iti6document.m_ptGridSize.Height * System.Math.Round(ptMouse.Y / ItiApp.MainFrame._iti6document.m_ptGridSize.Height));
            }

            PointF ptGuide = new PointF(0, 0);
            if (strType == "BOTH" || strType == "GUIDE")
            {
                float fX, fY;
                foreach (Single f in m_listVGuide)
                {
                    fX = f;
                    if (System.Math.Abs(ptMouse.X - fX) < System.Math.Abs(ptMouse.X - ptGuide.X))
                    {
                        ptGuide.X = fX;
                    }
                }
                foreach (Single f in m_listHGuide)
                {
                    fY = f;
                    if (System.Math.Abs(ptMouse.Y - fY) < System.Math.Abs(ptMouse.Y - ptGuide.Y))
                    {
                        ptGuide.Y = fY;
                    }
                }

                SizeF ptPaper;
                if (this.m_bPrintPortrait)
                {
                    if (!DisplaySystemPixelUnit)
                    {
                        ptPaper = new SizeF(m_PaperSize.Width * 72.0f / 100.0f, m_PaperSize.Height * 72.0f / 100.0f);
                    }
                    else
                    {
                        ptPaper = new SizeF(m_PaperSize.Width * BackgroundImage.HorizontalResolution / 100.0f, m_PaperSize.Height * BackgroundImage.VerticalResolution / 100.0f);
                    }
                }
                else
                {
                    if (!DisplaySystemPixelUnit)
                    {
                        ptPaper = new SizeF(m_PaperSize.Height * 72.0f / 100.0f, m_PaperSize.Width * 72.0f / 100.0f);
                    }
                    else
                    {
                        ptPaper = new SizeF(m_PaperSize.Height * BackgroundImage.HorizontalResolution / 100.0f, m_PaperSize.Width * BackgroundImage.VerticalResolution / 100.0f);
                    }
                }

                if (System.Math.Abs(ptMouse.X - ptPaper.Width) < nGridSnap)
                {
                    ptGuide.X = ptPaper.Width;
                }
                if (System.Math.Abs(ptMouse.Y - ptPaper.Height) < nGridSnap)
                {
                    ptGuide.Y = ptPaper.Height;
                }
            }

            if (m_bIsGridOn && m_bIsSnapeToGrid && m_bIsGuideOn && m_bIsSnapeToGuide)
            {
                if (strType == "BOTH")
                {
                    if (System.Math.Abs(ptMouse.X - ptGrid.X) < System.Math.Abs(ptMouse.X - ptGuide.X))
                    {
                        ptRet.X = ptGrid.X;
                    }
                    else
                    {
                        ptRet.X = ptGuide.X;
                    }
                    if (System.Math.Abs(ptMouse.Y - ptGrid.Y) < System.Math.Abs(ptMouse.Y - ptGuide.Y))
                    {
                        ptRet.Y = ptGrid.Y;
                    }
                    else
                    {
                        ptRet.Y = ptGuide.Y;
                    }
                }
                if (strType == "GRID")
                {
                    ptRet = ptGrid;
                }
                if (strType == "GUIDE")
                {
                    ptRet = ptGuide;
                }
            }
            else
            {
                if (strType == "BOTH" || strType == "GRID")
                {
                    if (m_bIsGridOn && m_bIsSnapeToGrid)
                    {
                        ptRet = ptGrid;
                    }
                }
                if (strType == "BOTH" || strType == "GUIDE")
                {
                    if (m_bIsSnapeToGuide && m_bIsGuideOn)
                    {
                        ptRet = ptGuide;
                    }
                }
            }

            if (System.Math.Abs(ptRet.X - ptMouse.X) > nGridSnap)
            {
                ptRet.X = ptMouse.X;
            }
            if (System.Math.Abs(ptRet.Y - ptMouse.Y) > nGridSnap)
            {
                ptRet.Y = ptMouse.Y;
            }
            return ptRet;
        }


        internal void GetPrintInfo(ref PrintDocument printDocument, ref int nRowsPerPage, ref int nPages)
        {
            try
            {
                bool bExistTable = false;
                bool bExistLabelTable = false;
                bool bExistLabelField = false;
                ItiGroup itiGroup = null;

                // テーブルリンク確認
                if (m_itiTable.m_sheet != null)
                {
                    foreach (ItiDrawObject itiObj in m_listObjects)
                    {
                        if (itiObj is ItiRect && ((ItiRect)itiObj).TextMode == ItiRectTextMode.Field)
                        {
                            bExistLabelField = true;
                        }
                        else if (itiObj is ItiCheck && ((ItiCheck)itiObj).TableFieldIndex >= 1)
                        {
                            bExistLabelField = true;
                        }
                        else if (itiObj is ItiImage && ((ItiImage)itiObj).TableFieldIndex >= 1)
                        {
                            bExistLabelField = true;
                        }
                        else if (itiObj is ItiQRCode && ((ItiQRCode)itiObj).TableFieldIndex >= 1)
                        {
                            bExistLabelField = true;
                        }
                        else if (itiObj is ItiLabelTable)
                        {
                            bExistLabelTable = true;
                            nRowsPerPage = ((ItiLabelTable)itiObj).GetPrintableRectsPerPage();
                        }
                        else if (itiObj is ItiTableLink)
                        {
                            bExistTable = true;
                            nRowsPerPage = ((ItiTableLink)itiObj).m_nNumRows;
                        }
                        else if (itiObj is ItiGroup)
                        {
                            itiGroup = itiObj as ItiGroup;
                            foreach (ItiDrawObject itiInnerObj in itiGroup.m_listGroupObject)
                            {
                                if (itiInnerObj is ItiRect && ((ItiRect)itiInnerObj).TextMode == ItiRectTextMode.Field)
                                {
                                    bExistLabelField = true;
                                }
                                else if (itiInnerObj is ItiTableLink)
                                {
                                    bExistTable = true;
                                    nRowsPerPage = ((ItiTableLink)itiInnerObj).m_nNumRows;
                                }
                                else if (itiInnerObj is ItiLabelTable)
                                {
                                    bExistLabelTable = true;
                                    nRowsPerPage = ((ItiLabelTable)itiInnerObj).GetPrintableRectsPerPage();
                                }
                                else if (itiInnerObj is ItiCheck && ((ItiCheck)itiInnerObj).TableFieldIndex >= 1)
                                {
                                    bExistLabelField = true;
                                }
                                else if (itiInnerObj is ItiImage && ((ItiImage)itiInnerObj).TableFieldIndex >= 1)
                                {
                                    bExistLabelField = true;
                                }
                                else if (itiInnerObj is ItiQRCode && ((ItiQRCode)itiInnerObj).TableFieldIndex >= 1)
                                {
                                    bExistLabelField = true;
                                }
                            }
                        }
                    }
                }
                nPages = 1;
                int nRowCount = 0;
                if (m_itiTable.m_sheet != null)
                {
                    for (int i = 0; i < m_itiTable.m_sheet.Rows.Count; i++)
                    {
                        if (m_itiTable.m_sheet.GetValue(i, (int)ItiTableView.ItiTableViewCol.selectflag) != null && (bool)m_itiTable.m_sheet.GetValue(i, (int)ItiTableView.ItiTableViewCol.selectflag))
                        {
                            nRowCount++;
                        }
                    }
                }
                if (m_itiTable.m_sheet != null && bExistTable && (!m_bIsBookPrintMode || !bExistLabelField))
                {
                    nPages = System.Convert.ToInt32(Math.Ceiling(((double)nRowCount / (double)nRowsPerPage)));
                }
                else if (m_itiTable.m_sheet != null && bExistLabelTable && nRowsPerPage != 0 && (!m_bIsBookPrintMode || !bExistLabelField))
                {
                    nPages = System.Convert.ToInt32(Math.Ceiling(((double)nRowCount / (double)nRowsPerPage)));
                }
                else if (m_itiTable.m_sheet != null && bExistLabelField)
                {
                    nPages = nRowCount;
                    nRowsPerPage = 1;
                }

                string strFileName = "";
                if (!ItiApp.IsProcessCommandLine)
                {
                    strFileName = ItiApp.MainFrame._iti6document.m_strFileName;
                }
                else
                {
                    strFileName = m_strFileName;
                }

                printDocument.PrinterSettings.PrinterName = this.m_strPrinterName;
                printDocument.DefaultPageSettings.PaperSize = this.m_PaperSize;
                printDocument.DefaultPageSettings.PaperSource = this.m_PaperSource;
                printDocument.DefaultPageSettings.Landscape = !this.m_bPrintPortrait;
                printDocument.PrinterSettings.PrintFileName = strFileName;
                printDocument.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;
                printDocument.PrinterSettings.PrinterName = m_strPrinterName;
                printDocument.PrinterSettings.FromPage = 1;
                printDocument.PrinterSettings.ToPage = nPages;
                printDocument.PrinterSettings.MaximumPage = nPages;
                printDocument.DocumentName = strFileName;

                bool bFound = false;
                foreach (string s in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    if (m_strPrinterName == s)
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    printDocument.PrinterSettings.PrinterName = new PrinterSettings().PrinterName;
                }
            }
            catch (Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.ToString());
            }
        }

        int getRowCountPerPage(ItiDrawObject itiObj)
        {
            int nRowCountPerPage = 0;
            if (itiObj is ItiTableLink)
            {
                nRowCountPerPage = ((ItiTableLink)itiObj).m_nNumRows;
            }
            else if (itiObj is ItiLabelTable)
            {
                nRowCountPerPage = ((ItiLabelTable)itiObj).GetPrintableRectsPerPage();
            }
            return nRowCountPerPage;
        }

        internal int GetTotalRowsCountPerPage()
        {
            if (m_itiTable.m_sheet == null)
            {
                return 0;
            }

            int nRowCountPerPage = 0;

            foreach (ItiDrawObject itiObj in m_listObjects)
            {
                if ((nRowCountPerPage = getRowCountPerPage(itiObj)) > 0)
                {
                    return nRowCountPerPage;
                }
                if (itiObj is ItiGroup)
                {
                    foreach (ItiDrawObject itiInnerObj in (itiObj as ItiGroup).m_listGroupObject)
                    {
                        if ((nRowCountPerPage = getRowCountPerPage(itiInnerObj)) > 0)
                        {
                            return nRowCountPerPage;
                        }
                    }
                }
            }
            foreach (ItiDrawObject itiObj in m_listObjects)
            {
                if (itiObj is ItiRect && ((ItiRect)itiObj).TableFieldIndex >= 1)
                {
                    return 1;
                }
                if (itiObj is ItiCheck && ((ItiCheck)itiObj).TableFieldIndex >= 1)
                {
                    return 1;
                }
                if (itiObj is ItiImage && ((ItiImage)itiObj).TableFieldIndex >= 1)
                {
                    return 1;
                }
                if (itiObj is ItiGroup)
                {
                    foreach (ItiDrawObject itiInnerObj in (itiObj as ItiGroup).m_listGroupObject)
                    {
                        if (itiInnerObj is ItiRect && ((ItiRect)itiInnerObj).TableFieldIndex >= 1)
                        {
                            return 1;
                        }
                        if (itiInnerObj is ItiCheck && ((ItiCheck)itiInnerObj).TableFieldIndex >= 1)
                        {
                            return 1;
                        }
                        if (itiInnerObj is ItiImage && ((ItiImage)itiInnerObj).TableFieldIndex >= 1)
                        {
                            return 1;
                        }
                    }
                }
            }
            return 0;
        }

        internal int GetRowIdxOfPage(int nNowPage, int nCountPerPage)
        {
            try
            {
                if (m_itiTable.m_sheet == null)
                {
                    return -1;
                }
                int nRowRow = 0;
                for (int i = 0; i < m_itiTable.m_sheet.Rows.Count; i++)
                {
                    if (m_itiTable.m_sheet.GetValue(i, (int)ItiTableView.ItiTableViewCol.selectflag) != null && (bool)m_itiTable.m_sheet.GetValue(i, (int)ItiTableView.ItiTableViewCol.selectflag))
                    {
                        nRowRow++;
                        if (nRowRow > ((this.m_bIsBookPrintMode && this.m_bIsFieldObject) || nCountPerPage <= 1 ? nNowPage : nNowPage * nCountPerPage))
                        {
                            return i;
                        }
                    }
                }
                return -1;
            }
            catch (Exception Ex)
            {
                ItiApp.WriteBJYLogFile(Ex.ToString());
                return -1;
            }
        }

        internal ItiRect GetItiRectFromFormulaIndex(int nIdx)
        {
            if (ItiApp.MainFrame.ForcedEdit_LabelTable != null)
            {
                foreach (ItiRect rect in ItiApp.MainFrame.ForcedEdit_LabelTable.m_listRects)
                {
                    if (rect.Index == nIdx)
                    {
                        return rect;
                    }
                }
                return null;
            }
            foreach (ItiDrawObject itiObj in m_listObjects)
            {
                if (itiObj is ItiRect && ((ItiRect)itiObj).Index == nIdx)
                {
                    return (ItiRect)(itiObj);
                }
                if (itiObj is ItiTableLink)
                {
                    foreach (ItiRect rect in ((ItiTableLink)itiObj).m_listLinkRect)
                    {
                        if (rect.Index == nIdx)
                        {
                            return rect;
                        }
                    }
                }
                if (itiObj is ItiGroup)
                {
                    foreach (ItiDrawObject itiInnerObj in ((ItiGroup)itiObj).m_listGroupObject)
                    {
                        if (itiInnerObj is ItiRect && ((ItiRect)itiInnerObj).Index == nIdx)
                        {
                            return (ItiRect)itiInnerObj;
                        }
                    }
                }
            }
            return null;
        }
        public static void EncoderConvert(string inputFileName, string outputFileName, Encoding enc)
        {
            FileStream fs = new FileStream(outputFileName, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);

            StreamReader sr = new StreamReader(inputFileName);

            System.Text.Encoder encoder = enc.GetEncoder();
            int numBytes = 64;
            if (numBytes < enc.GetMaxByteCount(10))
                numBytes = enc.GetMaxByteCount(10);
            byte[] bytes = new byte[numBytes];

            char[] chars = new char[numBytes * 4];
            int len;
            do
            {
                len = sr.Read(chars, 0, numBytes * 4);
                bool completed = false;
                int start = 0;
                while (!completed)
                {
                    int chused;
                    int bused;
                    bool flush = (len == 0);
                    encoder.Convert(chars, start, len - start,
                                    bytes, 0, numBytes,
                                    flush, out chused, out bused, out completed);
                    bw.Write(bytes, 0, bused);
                    start += chused;
                }
            } while (len != 0);
            bw.Close();
            fs.Close();
            sr.Close();
        }
        public static void DecoderConvert(string inputFileName, string outputFileName, Encoding enc)
        {
            StreamWriter sw = new StreamWriter(outputFileName, false, Encoding.Unicode);

            FileStream fs = new FileStream(inputFileName, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);

            Decoder decoder = enc.GetDecoder();
            int numChars = 64;
            if (numChars < enc.GetMaxCharCount(10))
                numChars = enc.GetMaxCharCount(10);
            char[] chars = new char[numChars];
            byte[] bytes = new byte[numChars * 4];

            int len;
            do
            {
                len = br.Read(bytes, 0, numChars * 4);
                bool completed = false;
                int start = 0;
                while (!completed)
                {
                    int bused;
                    int chused;
                    bool flush = (len == 0);
                    decoder.Convert(bytes, start, len - start,
                                    chars, 0, numChars,
                                    flush, out bused, out chused, out completed);
                    sw.Write(chars, 0, chused);
                    start += bused;
                }
            } while (len != 0);
            sw.Close();
            fs.Close();
            br.Close();
        }

        public static int GetObjectsCount(List<ItiDrawObject> listObject)
        {
            int nRet = 0;
            foreach (ItiDrawObject o in listObject)
            {
                if (o is ItiGroup)
                {
                    nRet += ((ItiGroup)o).m_listGroupObject.Count;
                }
                else
                {
                    nRet += 1;
                }
            }
            return nRet;
        }

        ItiRect recursiveFindLabel(ItiLabelTable itiLabel, int nRow, int nCol)
        {
            for (int i = 0; i < itiLabel.m_listRects.Count; i++)
            {
                if (itiLabel.m_listRects[i].Index == (nRow + 1))
                {
                    return itiLabel.m_listRects[i];
                }
            }
            return null;
        }

        ItiRect recursiveFind(ItiTableLink itiTable, int nRow, int nCol)
        {
            bool bFound = false;
            for (int i = 0; i < itiTable.m_listSelectOrder.Count; i++)
            {
                if (itiTable.m_listSelectOrder[i] == (nCol + 1))
                {
                    nCol = i;
                    bFound = true;
                    break;
                }
            }
            if (bFound)
            {
                if (itiTable.m_listLinkRect.Count > (nRow * itiTable.m_listSelectOrder.Count + nCol))
                {
                    return itiTable.m_listLinkRect[nRow * itiTable.m_listSelectOrder.Count + nCol];
                }
            }
            return null;
        }

        public ItiRect GetCellRect(int nRow, int nCol)
        {
            if (nRow < 0 || nCol < 0)
            {
                return null;
            }
            int nRealCol = 0;
            bool bSearchTblLink = false;
            bool bSearchLblLink = false;
            if (nCol != ItiDocument.MaxColumns && nCol != MaxColumns - 1)
            {
                bSearchTblLink = true;
            }
            else if (nCol == MaxColumns - 1)
            {
                bSearchLblLink = true;
            }

            foreach (ItiDrawObject itiObj in m_listObjects)
            {
                if (bSearchTblLink && itiObj is ItiTableLink)
                {
                    return recursiveFind((ItiTableLink)itiObj, nRow, nCol);
                }
                else if (bSearchLblLink && itiObj is ItiLabelTable)
                {
                    return recursiveFindLabel((ItiLabelTable)itiObj, nRow, nCol);
                }
                else if (bSearchTblLink && !(itiObj is ItiTableLink))
                {
                    continue;
                }
                else if (itiObj is ItiRect && itiObj.Index == (nRow + 1))
                {
                    nRealCol = ((ItiRect)itiObj).IsInLabelTable ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns;
                    if (nRealCol != nCol)
                    {
                        continue;
                    }
                    return (ItiRect)itiObj;
                }
                else if (itiObj is ItiGroup)
                {
                    foreach (ItiDrawObject itiInnerObj in ((ItiGroup)itiObj).m_listGroupObject)
                    {
                        if (bSearchTblLink && itiInnerObj is ItiTableLink)
                        {
                            return recursiveFind((ItiTableLink)itiInnerObj, nRow, nCol);
                        }
                        else if (bSearchTblLink && !(itiInnerObj is ItiTableLink))
                        {
                            continue;
                        }
                        else if (itiInnerObj is ItiRect && itiInnerObj.Index == (nRow + 1))
                        {

                            nRealCol = ((ItiRect)itiInnerObj).IsInLabelTable ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns;
                            if (nRealCol != nCol)
                            {
                                continue;
                            }
                            return (ItiRect)itiInnerObj;
                        }
                    }
                }
            }
            return null;
        }

        public int GetMemoryNeed()
        {
            int nSize = 0;
            if (this.BackgroundImage != null)
            {
                nSize += this.BackgroundImage.Size.Width * this.BackgroundImage.Size.Height * 4;
            }
            foreach (ItiDrawObject itiObj in m_listObjects)
            {
                if (itiObj is ItiImage)
                {
                    ItiImage itiImg = itiObj as ItiImage;
                    if (itiImg.Image != null)
                    {
                        nSize += itiImg.Image.Size.Width * itiImg.Image.Size.Height * 4;
                    }
                }
            }
            return nSize;
        }


        private int PixelSearch(int i, int j, int F, byte[][] Image_2, int h, int pw)
        {
            int Result = -1;
            int k = 0;
            int l;

            if (F == 0)
            {
                if (i == 0 || j == 0 || i == h - 1 || j == pw - 1)
                {
                    return 0;
                }
            }
            int m = i - 1;
            int n = i + 1;
            if (i == 0)
            {
                m = 0;
            }
            if (i == h - 1)
            {
                n = h - 1;
            }

            for (; m <= n && Result != F; m++)
            {
                l = j - 1;
                if (j == 0)
                {
                    l = 0;
                }
                k = j + 1;
                if (j == pw - 1)
                {
                    k = pw - 1;
                }

                for (; l <= k && Result != F; l++)
                {
                    if (Image_2[m][l] == F)
                    {
                        Result = F;
                    }
                }
            }
            if (Result == -1)
            {
                if (F == 0)
                {
                    Result = 1;
                }
                else
                {
                    Result = 0;
                }
            }
            return Result;
        }



        public void EdgeDetect()
        {
            if (m_bmpBackImage == null)
            {
                return;
            }
            if (m_bmpBackEdgeDetect != null)
            {
                this.m_bmpBackEdgeDetect.Dispose();
                m_bmpBackEdgeDetect = null;
            }

            if (m_bmpBackImage.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                Bitmap bmpRGB = new Bitmap(m_bmpBackImage.Width, m_bmpBackImage.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                bmpRGB.SetResolution(m_bmpBackImage.HorizontalResolution, m_bmpBackImage.VerticalResolution);
                Graphics g = System.Drawing.Graphics.FromImage(bmpRGB);
                g.DrawImage(m_bmpBackImage, new RectangleF(0, 0, m_bmpBackImage.Width, m_bmpBackImage.Height), new RectangleF(0, 0, m_bmpBackImage.Width, m_bmpBackImage.Height), GraphicsUnit.Pixel);
                g.Dispose();
                m_bmpBackImage.Dispose();
                m_bmpBackImage = bmpRGB;
            }

            // grayscale
            m_bmpBackEdgeDetect = Grayscale.CommonAlgorithms.RMY.Apply(m_bmpBackImage);

            // blur this image
            GaussianBlur blur = new GaussianBlur(1, 1);
            blur.ApplyInPlace(m_bmpBackEdgeDetect);

            // create filter
            BradleyLocalThresholding bb = new BradleyLocalThresholding();
            bb.ApplyInPlace(m_bmpBackEdgeDetect);
        }
        #endregion
        #endregion
    }
}
