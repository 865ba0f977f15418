using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Selnodor.Extension;

namespace Selnodor.Objects
{
    /// <summary>
    /// Picture of a form page. A picture bound to a table field (TableFieldIndex) loads the image
    /// file named in its cell of row TableRowIndex.
    /// </summary>
    [Serializable()]
    internal class ItiImage : ItiDrawObject
    {
        /// <summary>
        /// File the picture was read from.
        /// </summary>
        public string m_szFileName = "";
        private Image m_image;

        public ItiImage(ItiDocument itiDoc)
            : base(itiDoc)
        {
        }

        public Image Image
        {
            get { return m_image; }
        }

        /// <summary>
        /// Reads an image file, when there is one (ImageCodec keeps no hold on the file).
        /// </summary>
        public void LoadImage(string strFileName)
        {
            if (!System.IO.File.Exists(strFileName))
                return;
            m_image = ImageCodec.Decode(strFileName);
            m_szFileName = strFileName;
        }

        public override void Refresh()
        {
            string strFileName = GetFieldValue();
            if (strFileName == null || strFileName == m_szFileName)
                return;
            m_image = null;
            m_szFileName = "";
            try
            {
                LoadImage(strFileName);
            }
            catch (Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }

        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPreview)
        {
            if (this.SetCopying)
                return;

            GraphicsContainer container = BeginRotated(graphics);
            RectangleF rtFrame = FrameRect;
            if (m_image != null)
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(m_image, rtFrame);
            }
            if (!bprint)
            {
                using (Pen pen = new Pen(FrameColor))
                {
                    graphics.DrawRectangle(pen, rtFrame.X, rtFrame.Y, rtFrame.Width, rtFrame.Height);
                    // An empty frame is crossed.
                    if (m_image == null)
                    {
                        graphics.DrawLine(pen, rtFrame.Left, rtFrame.Top, rtFrame.Right, rtFrame.Bottom);
                        graphics.DrawLine(pen, rtFrame.Right, rtFrame.Top, rtFrame.Left, rtFrame.Bottom);
                    }
                }
            }
            graphics.EndContainer(container);
        }

        /// <summary>
        /// Reads a picture of an old file (CKDrawImg): position, size and the image written to a
        /// work file (ImageFileName), which the caller deletes afterwards.
        /// </summary>
        public override bool ParsingItiXML(string strItiImage)
        {
            return ParseItiXmlGeometry(strItiImage, (strTag, strValue) =>
            {
                if (strTag == "ImageFileName")
                    LoadImage(strValue);
            });
        }
    }
}
