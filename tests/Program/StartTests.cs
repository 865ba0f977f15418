/*
 * Runs ItiApp's private static path setup methods and checks the folders they leave behind. The
 * work path must exist and end in a separator. The log path is the startup folder, and the
 * template path is a "template" folder inside it. WorkPath is put back afterwards for the other
 * tests, which set it themselves.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Selnodor;
using Xunit;

namespace Selnodor.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The method is looked up by name among the non-public static members of ItiApp and
        /// invoked with no target and no arguments.
        /// </summary>
        private static void Run(string strMethod)
        {
            typeof(ItiApp).GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        [Fact]
        public void StartPaths_AreRealFoldersEndingInASeparator()
        {
            string strWorkPath = ItiApp.WorkPath;
            try
            {
                Run("PrepaireWorkPath");
                Run("PrepareLogPath");

                // Files are made by appending a name, so each path ends in the separator.
                Assert.True(Directory.Exists(ItiApp.WorkPath));
                Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), ItiApp.WorkPath);
                // The log path is the application's startup folder plus one separator.
                Assert.Equal(Application.StartupPath + Path.DirectorySeparatorChar, ItiApp.LogPath);
                Assert.True(Directory.Exists(ItiApp.TemplatePath));
                Assert.Equal(Path.Combine(ItiApp.LogPath, "template") + Path.DirectorySeparatorChar, ItiApp.TemplatePath);
            }
            finally
            {
                ItiApp.WorkPath = strWorkPath;
            }
        }
    }
}
