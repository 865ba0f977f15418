using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Selnodor.Objects;
using Xunit;

namespace Selnodor.Tests
{
    /// <summary>
    /// Text frames in the main window: a document opened shows its formula and field frames'
    /// values, the page's text editor types into a frame, a pasted frame takes a name of its own.
    /// </summary>
    public class TextFrameTests
    {
        /// <summary>
        /// The document of two pages whose first page has a table of three rows and a field frame
        /// showing its first column (文字1), with a formula frame "文字3+文字4" (文字2) and the
        /// text frames "12" (文字3) and "30" (文字4).
        /// </summary>
        private static string SaveDocument()
        {
            return CommandLineTests.SaveDocument(page =>
            {
                page.m_listObjects.Add(new ItiRect(page) { Region = new RectangleF(400, 260, 300, 50), TextMode = ItiRectTextMode.Formula, FormulaText = "文字3+文字4" });
                page.m_listObjects.Add(new ItiRect(page) { Region = new RectangleF(400, 340, 300, 50), Text = "12" });
                page.m_listObjects.Add(new ItiRect(page) { Region = new RectangleF(400, 420, 300, 50), Text = "30" });
            });
        }

        /// <summary>
        /// Opens strFile as the program opens the file named on its command line.
        /// </summary>
        private static MainFrame Open(string strFile)
        {
            ItiApp.FileName = strFile;
            try
            {
                MainFrame frame = new MainFrame();
                frame.Show();
                Application.DoEvents();
                return frame;
            }
            finally
            {
                ItiApp.FileName = "";
            }
        }

        private static ItiRect Frame(MainFrame frame, string strName)
        {
            return frame.Document.m_listObjects.OfType<ItiRect>().Single(r => r.Name == strName);
        }

        [Fact]
        public void OpenedDocument_ShowsItsFormulaAndFieldValues()
        {
            using (MainFrame frame = Open(SaveDocument()))
            {
                Assert.Equal("Alice", Frame(frame, "文字1").Text);
                Assert.Equal("42", Frame(frame, "文字2").Text);
            }
        }

        [Fact]
        public void TextTypedInTheEditor_GoesToTheFrameAndItsFormula_AndIsUndone()
        {
            using (MainFrame frame = Open(SaveDocument()))
            {
                ItiRect rect = Frame(frame, "文字3");
                MainWindowTests.Mouse(frame, "Workspace_MouseDown", rect.Center);
                MainWindowTests.Mouse(frame, "Workspace_MouseUp", rect.Center);
                MainWindowTests.Mouse(frame, "Workspace_MouseDoubleClick", rect.Center);
                Assert.True(frame.TextEditor.Visible);

                // "12" with the caret at its end: Backspace, then "5"
                MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance);
                onKeyDown.Invoke(frame.TextEditor, new object[] { new KeyEventArgs(Keys.Back) });
                onKeyPress.Invoke(frame.TextEditor, new object[] { new KeyPressEventArgs('5') });
                // a click elsewhere on the page leaves the editor
                MainWindowTests.Mouse(frame, "Workspace_MouseDown", new PointF(600, 900));
                MainWindowTests.Mouse(frame, "Workspace_MouseUp", new PointF(600, 900));

                Assert.False(frame.TextEditor.Visible);
                Assert.Equal("15", rect.Text);
                Assert.Equal("45", Frame(frame, "文字2").Text);

                MainWindowTests.Menu(frame, "menuEditUndo_Click");
                Assert.Equal("12", Frame(frame, "文字3").Text);
                Assert.Equal("42", Frame(frame, "文字2").Text);
            }
        }

        [Fact]
        public void PastedTextFrame_TakesANewName_AlsoInAGroup()
        {
            using (MainFrame frame = ObjectModelTests.ShowFrame())
            {
                ItiRect rect = new ItiRect(frame.Document) { Region = new RectangleF(50, 50, 100, 30), Text = "12" };
                frame.Document.m_listObjects.Add(rect);
                frame.View.select_object(rect, false);

                MainWindowTests.Menu(frame, "menuEditCopy_Click");
                MainWindowTests.Menu(frame, "menuEditPaste_Click");
                Assert.Equal(new[] { "文字1", "文字2" }, frame.Document.m_listObjects.Select(o => o.Name));

                // a group's text frame pasted into the same page takes a new name too
                ItiGroup group = new ItiGroup(frame.Document) { Region = new RectangleF(50, 150, 100, 30) };
                group.m_listGroupObject.Add(new ItiRect(frame.Document) { Region = new RectangleF(50, 150, 100, 30) });
                frame.Document.m_listObjects.Add(group);
                frame.View.select_object(group, false);
                MainWindowTests.Menu(frame, "menuEditCopy_Click");
                MainWindowTests.Menu(frame, "menuEditPaste_Click");
                ItiGroup pasted = (ItiGroup)frame.Document.m_listObjects.Last();
                Assert.NotSame(group, pasted);
                Assert.Equal("文字4", pasted.m_listGroupObject[0].Name);

                // a group's formula frame pasted keeps its formula in the formula sheet
                ItiRect sum = new ItiRect(frame.Document) { Region = new RectangleF(50, 250, 100, 30), TextMode = ItiRectTextMode.Formula };
                group.m_listGroupObject.Add(sum);
                sum.FormulaText = "文字1+5";
                frame.View.select_object(group, false);
                MainWindowTests.Menu(frame, "menuEditCopy_Click");
                MainWindowTests.Menu(frame, "menuEditPaste_Click");
                ItiRect pastedSum = (ItiRect)((ItiGroup)frame.Document.m_listObjects.Last()).m_listGroupObject[1];
                Assert.Equal(sum.Formula, frame.SheetForFormula.GetFormula(pastedSum.Index - 1, 500));
            }
        }
    }
}
