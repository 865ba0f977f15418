using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Selnodor.Extension
{
    /// <summary>
    /// Reads background image files into bitmaps. Every format that System.Drawing decodes
    /// (bmp, png, jpeg, gif, tiff, ...) is read directly; a pdf file has its first page rendered
    /// by the pdftoppm tool (poppler), looked for beside the program and then on the PATH.
    /// </summary>
    public static class ImageCodec
    {
        private static string s_strDecodeFilter;
        private static string s_strPdfRenderer;

        /// <summary>
        /// An open-file dialog filter of the decodable image files, for example
        /// "画像ファイル (*.bmp;*.png)|*.bmp;*.png".
        /// </summary>
        public static string DecodeFilterString
        {
            get
            {
                if (s_strDecodeFilter == null)
                {
                    List<string> listExtensions = new List<string>();
                    foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
                    {
                        foreach (string strExtension in codec.FilenameExtension.ToLowerInvariant().Split(';'))
                        {
                            if (strExtension.Length > 0 && !listExtensions.Contains(strExtension))
                            {
                                listExtensions.Add(strExtension);
                            }
                        }
                    }
                    string strExtensions = string.Join(";", listExtensions.ToArray());
                    s_strDecodeFilter = "画像ファイル (" + strExtensions + ")|" + strExtensions;
                }
                return s_strDecodeFilter;
            }
        }

        /// <summary>
        /// Looks for the extension decoders: the pdf renderer, first in strPath (the program's
        /// folder), then in the folders of the PATH.
        /// </summary>
        public static void LoadAllExtensionFilters(string strPath)
        {
            List<string> listFolders = new List<string>();
            if (!string.IsNullOrEmpty(strPath))
            {
                listFolders.Add(strPath);
            }
            listFolders.AddRange((Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator));
            s_strPdfRenderer = "";
            foreach (string strFolder in listFolders)
            {
                if (strFolder.Length == 0)
                {
                    continue;
                }
                foreach (string strName in new string[] { "pdftoppm", "pdftoppm.exe" })
                {
                    string strFile = Path.Combine(strFolder, strName);
                    if (File.Exists(strFile))
                    {
                        s_strPdfRenderer = strFile;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reads an image file into a new bitmap with the file's resolution. The file is read
        /// whole first and is not held open afterwards. A multi-page tiff gives its first page.
        /// </summary>
        public static Bitmap Decode(string strFileName)
        {
            if (string.Equals(Path.GetExtension(strFileName), ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                return DecodePdf(strFileName);
            }
            byte[] data = File.ReadAllBytes(strFileName);
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (Image image = Image.FromStream(ms))
                {
                    Bitmap bmp = new Bitmap(image);
                    // Mono's libgdiplus reports 0 dpi for a bmp; its resolution is then read from its header.
                    if (image.HorizontalResolution > 0 && image.VerticalResolution > 0)
                    {
                        bmp.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                    }
                    else
                    {
                        SizeF dpi = BmpResolution(data);
                        bmp.SetResolution(dpi.Width, dpi.Height);
                    }
                    return bmp;
                }
            }
        }

        /// <summary>
        /// The resolution that a bmp file's header holds (pixels per metre), or the 96 dpi that
        /// Windows gives a file without one.
        /// </summary>
        private static SizeF BmpResolution(byte[] data)
        {
            if (data.Length >= 46 && data[0] == 'B' && data[1] == 'M' && BitConverter.ToInt32(data, 14) >= 40)
            {
                int nX = BitConverter.ToInt32(data, 38);
                int nY = BitConverter.ToInt32(data, 42);
                if (nX > 0 && nY > 0)
                {
                    return new SizeF(nX * 0.0254f, nY * 0.0254f);
                }
            }
            return new SizeF(96, 96);
        }

        /// <summary>
        /// Renders the first page of a pdf file at 300 dpi into a png and reads that.
        /// </summary>
        private static Bitmap DecodePdf(string strFileName)
        {
            if (s_strPdfRenderer == null)
            {
                LoadAllExtensionFilters(AppDomain.CurrentDomain.BaseDirectory);
            }
            if (s_strPdfRenderer.Length == 0)
            {
                throw new NotSupportedException("pdftoppm (poppler) is needed to read pdf files.");
            }
            string strOutput = Path.Combine(Path.GetTempPath(), "ItiPdfPage" + Guid.NewGuid().ToString("N"));
            ProcessStartInfo info = new ProcessStartInfo(s_strPdfRenderer,
                "-png -r 300 -f 1 -l 1 -singlefile \"" + strFileName + "\" \"" + strOutput + "\"");
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidDataException("pdftoppm could not read " + strFileName);
                }
            }
            try
            {
                return Decode(strOutput + ".png");
            }
            finally
            {
                File.Delete(strOutput + ".png");
            }
        }
    }
}
