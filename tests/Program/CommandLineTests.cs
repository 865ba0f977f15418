using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Selnodor.Objects;
using Xunit;
using Res = Selnodor.Properties.Resources;

namespace Selnodor.Tests
{
    /// <summary>
    /// The program started with options (ItiApp.ProcessArguments with the command line, as Main
    /// calls it): the option rules and their messages, the rows and tabs to print, and a print to
    /// the stand-in printer (stubs/printer/setup.sh: a CUPS-PDF queue writing to the PDF folder of the user's home).
    /// </summary>
    public class CommandLineTests : IDisposable
    {
        private readonly List<string> m_listMessages = new List<string>();

        public CommandLineTests()
        {
            Reset();
        }

        public void Dispose()
        {
            Reset();
        }

        private static void Reset()
        {
            ItiApp.FileName = ItiApp.PrinterName = ItiApp.TableName = ItiApp.Background = ItiApp.TabContentPath = "";
            ItiApp.Rows.Clear();
            ItiApp.Pages.Clear();
            ItiApp.Tabs.Clear();
            ItiApp.DefaultPrinter = ItiApp.PrintPreview = ItiApp.IsAllRows = ItiApp.IsAllPages = ItiApp.IsProcessMultiTab = false;
            ItiApp.HasPrintBackground = ItiApp.HassShowObject = ItiApp.IsProcessCommandLaunch = ItiApp.IsProcessCommandLine = false;
            ItiApp.PageCount = 1;
        }

        /// <summary>
        /// Runs the options as the program does; the message boxes they show are closed and their
        /// texts kept. False: the program ends.
        /// </summary>
        private bool Run(params string[] args)
        {
            Timer timer = Dialogs.CloseMessages(m_listMessages.Add, false);
            try
            {
                string[] command = new[] { "Selnodor.exe" }.Concat(args).ToArray();
                return (bool)typeof(ItiApp).GetMethod("ProcessArguments", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { command });
            }
            finally
            {
                timer.Dispose();
            }
        }

        [Theory]
        [InlineData("InvalidOptionOrder", "-dp")]
        [InlineData("InvalidPreviewOption", "-pv", "a.tp9", "-i", "b.tp9")]
        [InlineData("InvalidPrinterOption", "-i", "a.tp9", "-dp", "-p", "P")]
        [InlineData("ExpectedBoolValue", "-i", "a.tp9", "-b", "yes")]
        [InlineData("InvalidInputRows", "-i", "a.tp9", "-r", "1,x")]
        [InlineData("InvalidTabOption", "-i", "a.tp9", "-t", "0")]
        [InlineData("InvalidPrintCopies", "-i", "a.tp9", "-n", "0")]
        [InlineData("InvalidOption", "-i", "a.tp9", "a.tp9")]
        public void WrongOption_GivesItsMessage_AndTheProgramEnds(string strMessage, params string[] args)
        {
            Assert.False(Run(args));
            Assert.Equal(new[] { Res.ResourceManager.GetString(strMessage) }, m_listMessages);
        }

        [Fact]
        public void RowsAndTabs_AreListsAndRanges_ReadBeforeTheFileIsLookedFor()
        {
            string strMissing = Path.Combine(Path.GetTempPath(), "selnodor-missing.tp9");
            Assert.False(Run("-i", strMissing, "-r", "5,3-1", "-t", "2"));
            Assert.Equal(new[] { 5, 1, 2, 3 }, ItiApp.Rows);
            Assert.Equal(new[] { 2 }, ItiApp.Pages);
            Assert.Equal(string.Format(Res.FileNoFile, strMissing), Assert.Single(m_listMessages));

            // row 0 is every row
            Reset();
            Run("-i", strMissing, "-r", "2,0");
            Assert.True(ItiApp.IsAllRows);
            Assert.Empty(ItiApp.Rows);

            // several tabs print whole, the rows are dropped
            Reset();
            Run("-i", strMissing, "-t", "3-2", "-r", "1");
            Assert.Equal(new[] { 2, 3 }, ItiApp.Pages);
            Assert.Empty(ItiApp.Rows);
        }

        /// <summary>
        /// A document of two tabs saved as the program saves it; the first tab has a table of
        /// three rows and a text frame showing its first column, then what addToFirstTab adds.
        /// </summary>
        internal static string SaveDocument(Action<ItiDocument> addToFirstTab = null)
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                Iti6Document doc = new Iti6Document();
                for (int i = 0; i < 2; i++)
                {
                    ItiDocument page = new ItiDocument();
                    Bitmap back = new Bitmap(794, 1123);
                    back.SetResolution(96, 96);
                    page.BackgroundImage = back;
                    page.m_listObjects.Add(new ItiShape(page) { m_shape = ItiKindShape.ellipse, Region = new RectangleF(80, 300, 260, 160) });
                    doc.CurrentPage = i;
                    doc.TabDocument = page;
                }
                doc.CurrentPage = 0;
                ItiDocument first = doc.TabDocument;
                File.WriteAllText(ItiApp.WorkPath + "rows.csv", "Alice,10\nBob,20\nCarol,30\n");
                Assert.True(first.m_itiTable.MakeDataTable(ItiApp.WorkPath + "rows.csv", 0, true));
                first.m_listObjects.Add(new ItiRect(first) { Region = new RectangleF(80, 180, 400, 50), TextMode = ItiRectTextMode.Field, TableFieldIndex = 1 });
                if (addToFirstTab != null)
                {
                    addToFirstTab(first);
                }

                string strFile = ItiApp.WorkPath + "doc.tp9";
                using (FileStream stream = File.Create(strFile))
                {
                    new BinaryFormatter().Serialize(stream, doc);
                }
                return strFile;
            }
        }

        [Fact]
        public void PrintOfRows_GivesAPagePerRow_OnTheStandInPrinter()
        {
            string strDoc = SaveDocument();
            // CUPS-PDF writes to the PDF folder of the user's home in /etc/passwd, whatever $HOME says
            string strHome = File.ReadLines("/etc/passwd").Select(l => l.Split(':')).First(f => f[0] == Environment.UserName)[5];
            DirectoryInfo dirOut = new DirectoryInfo(Path.Combine(strHome, "PDF"));
            Func<FileInfo[]> pdfs = () => dirOut.Exists ? dirOut.GetFiles("*.pdf") : new FileInfo[0];
            HashSet<string> before = new HashSet<string>(pdfs().Select(f => f.Name));

            // printing ends the program too
            Assert.False(Run("-i", strDoc, "-r", "1,3"));
            Assert.Empty(m_listMessages);

            // the queue writes the PDF a little later
            string strPdf = "";
            for (int i = 0; i < 600 && !strPdf.TrimEnd().EndsWith("%%EOF"); i++)
            {
                System.Threading.Thread.Sleep(100);
                dirOut.Refresh();
                FileInfo pdf = pdfs().Where(f => !before.Contains(f.Name)).OrderBy(f => f.LastWriteTime).LastOrDefault();
                strPdf = pdf == null ? "" : File.ReadAllText(pdf.FullName, Encoding.GetEncoding("ISO-8859-1"));
            }
            Assert.Equal(2, Regex.Matches(strPdf, @"/Type\s*/Page(?!s)").Count);
        }

        [Fact]
        public void DocumentHoldingATypeNoDocumentHolds_IsRefused_AndNothingIsPrinted()
        {
            string strDoc = SaveDocument(page => page.m_itiTable.m_sheet.SetValue(0, 2, new Version(1, 2)));
            Assert.False(Run("-i", strDoc));
            Assert.Equal(new[] { string.Format(Res.FileNoFile, strDoc) }, m_listMessages);
        }

        [Fact]
        public void UnknownPrinter_GivesItsMessage_AndTheDefaultPrinterIsTaken()
        {
            // Mono throws where the name is set; the program's own check must still be reached
            Assert.False(Run("-i", SaveDocument(), "-p", "NoSuchPrinter"));
            Assert.StartsWith("設定に保存されているプリンターが見つかりませんでした。", Assert.Single(m_listMessages));
            Assert.Equal(new PrinterSettings().PrinterName, ItiApp.printDocument.PrinterSettings.PrinterName);
        }
    }
}
