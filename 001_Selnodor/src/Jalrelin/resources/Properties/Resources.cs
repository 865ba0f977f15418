/*
 * Reads the three help bitmaps by name from the embedded resource set
 * "Jalrelin.resources.Properties.Resources" in this assembly. The ResourceManager is created on
 * first use and reused afterwards.
 */
namespace Jalrelin.resources.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// 背景調整ダイアログのヘルプ画像 (Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created lazily, so nothing is loaded until the first help image is read.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Jalrelin.resources.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap Help_1
        {
            get { return (Bitmap)ResourceManager.GetObject("Help_1"); }
        }

        internal static Bitmap Help_2
        {
            get { return (Bitmap)ResourceManager.GetObject("Help_2"); }
        }

        internal static Bitmap Help_3
        {
            get { return (Bitmap)ResourceManager.GetObject("Help_3"); }
        }
    }
}
