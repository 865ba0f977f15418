/*
 * Tests that ItiDocument takes its printer and paper from the native environment, and that ItiApp
 * lists the machine's fonts. GetInitialEnvironment is asked in the same way a new document asks
 * it, and its XML answer becomes the reference that the new document's printer name, paper kind
 * and orientation must match. GetEnumFontFamilies must list every installed FontFamily as a
 * "name:number" line.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using Selnodor;
using Xunit;

namespace Selnodor.Tests
{
    public class NativeEnvironmentTests
    {
        [Fact]
        public void NewDocument_TakesPrinterAndPaperOfTheAnswer()
        {
            // A fresh work folder keeps the XML and raw files of earlier tests from being read
            // here.
            ObjectModelTests.NewWorkPath();
            // the answer of the native side for this machine, asked the way the document asks
            File.WriteAllText(ItiApp.WorkPath + "pgset_in.XML", "<SampleTest><DevModePath>" + ItiApp.WorkPath + "devmode.raw</DevModePath><DevNamePath>"
                + ItiApp.WorkPath + "devnames.raw</DevNamePath></SampleTest>");
            ItiDocument.GetInitialEnvironment(ItiApp.WorkPath + "pgset_in.XML", ItiApp.WorkPath + "pgset_out.XML");
            XElement answer = XElement.Load(ItiApp.WorkPath + "pgset_out.XML");

            ItiDocument doc = new ItiDocument();

            Assert.Equal((string)answer.Element("DeviceName"), doc.m_strPrinterName);
            Assert.Equal((int)answer.Element("PageSize"), doc.m_PaperSize.RawKind);
            // An Orientation of 1 in the answer must match a portrait document, and any other
            // value a landscape one.
            Assert.Equal((int)answer.Element("Orientation") == 1, doc.m_bPrintPortrait);
            Assert.True(doc.m_ptDevMode.Length > 1);
        }

        [Fact]
        public void FontFamilies_HoldThisMachinesFonts()
        {
            ObjectModelTests.NewWorkPath();
            // The leading "\r\n" gives the first family a line break before it, so one pattern
            // fits every entry.
            string strFamilies = "\r\n" + ItiApp.GetEnumFontFamilies();

            Assert.NotEmpty(FontFamily.Families);
            foreach (FontFamily family in FontFamily.Families)
            {
                // Regex.Escape stops characters such as '.' or '+' in a family name from being
                // read as pattern syntax.
                Assert.Matches("\r\n" + System.Text.RegularExpressions.Regex.Escape(family.Name) + ":[0-9]+\r\n", strFamilies);
            }
        }
    }
}
