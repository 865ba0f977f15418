using System;
using System.Collections.Generic;
using System.Drawing;
using Selnodor.Extension.ItiBlob.Imaging;

namespace Selnodor.Extension.ItiBlob
{
    /// <summary>
    /// One connected region of object pixels found by BlobCounter.
    /// </summary>
    public class Blob
    {
        /// <summary>
        /// The label of the blob's pixels in the counter's label map.
        /// </summary>
        internal readonly int ID;

        /// <summary>
        /// The smallest rectangle that holds every pixel of the blob.
        /// </summary>
        public Rectangle Rectangle { get; private set; }

        internal Blob(int nID, Rectangle rect)
        {
            ID = nID;
            Rectangle = rect;
        }
    }

    /// <summary>
    /// Finds the blobs of an image: the regions of 4-connected object pixels. A pixel is an
    /// object pixel when its red, green or blue value lies above the matching value of
    /// BackgroundThreshold, so light regions are found on a dark background. 4-connectivity keeps
    /// regions apart that only a one-pixel diagonal line separates, such as the cells of a table.
    /// </summary>
    public class BlobCounter
    {
        public int MinWidth = 1;
        public int MinHeight = 1;
        public int MaxWidth = int.MaxValue;
        public int MaxHeight = int.MaxValue;
        public Color BackgroundThreshold = Color.Black;

        /// <summary>
        /// When set, blobs whose width or height lies outside Min/Max Width/Height are dropped.
        /// </summary>
        public bool FilterBlobs = false;

        private int[] m_nLabels;
        private int m_nWidth;
        private List<Blob> m_listBlobs = new List<Blob>();

        public void ProcessImage(Bitmap bmp)
        {
            byte[] bgr = PixelBuffer.ReadBgr(bmp);
            int nWidth = bmp.Width;
            int nHeight = bmp.Height;
            int[] labels = new int[nWidth * nHeight];
            List<Blob> listBlobs = new List<Blob>();
            int[] stack = new int[nWidth * nHeight];
            int nLabel = 0;

            for (int nStart = 0; nStart < labels.Length; nStart++)
            {
                if (labels[nStart] != 0 || !IsObject(bgr, nStart))
                {
                    continue;
                }
                // Flood fill the region of nStart with a new label, keeping its bounds.
                nLabel++;
                int nLeft = nWidth, nTop = nHeight, nRight = -1, nBottom = -1;
                int nTopOfStack = 0;
                labels[nStart] = nLabel;
                stack[nTopOfStack++] = nStart;
                while (nTopOfStack > 0)
                {
                    int i = stack[--nTopOfStack];
                    int x = i % nWidth;
                    int y = i / nWidth;
                    nLeft = Math.Min(nLeft, x);
                    nRight = Math.Max(nRight, x);
                    nTop = Math.Min(nTop, y);
                    nBottom = Math.Max(nBottom, y);
                    if (x > 0 && labels[i - 1] == 0 && IsObject(bgr, i - 1))
                    {
                        labels[i - 1] = nLabel;
                        stack[nTopOfStack++] = i - 1;
                    }
                    if (x < nWidth - 1 && labels[i + 1] == 0 && IsObject(bgr, i + 1))
                    {
                        labels[i + 1] = nLabel;
                        stack[nTopOfStack++] = i + 1;
                    }
                    if (y > 0 && labels[i - nWidth] == 0 && IsObject(bgr, i - nWidth))
                    {
                        labels[i - nWidth] = nLabel;
                        stack[nTopOfStack++] = i - nWidth;
                    }
                    if (y < nHeight - 1 && labels[i + nWidth] == 0 && IsObject(bgr, i + nWidth))
                    {
                        labels[i + nWidth] = nLabel;
                        stack[nTopOfStack++] = i + nWidth;
                    }
                }
                Rectangle rect = new Rectangle(nLeft, nTop, nRight - nLeft + 1, nBottom - nTop + 1);
                if (FilterBlobs && (rect.Width < MinWidth || rect.Height < MinHeight || rect.Width > MaxWidth || rect.Height > MaxHeight))
                {
                    continue;
                }
                listBlobs.Add(new Blob(nLabel, rect));
            }
            m_nLabels = labels;
            m_nWidth = nWidth;
            m_listBlobs = listBlobs;
        }

        private bool IsObject(byte[] bgr, int i)
        {
            return bgr[i * 3] > BackgroundThreshold.B || bgr[i * 3 + 1] > BackgroundThreshold.G || bgr[i * 3 + 2] > BackgroundThreshold.R;
        }

        /// <summary>
        /// The blobs of the last processed image, in the order of their top-left-most pixel.
        /// </summary>
        public Blob[] GetObjectsInformation()
        {
            return m_listBlobs.ToArray();
        }

        /// <summary>
        /// The outline of a blob: the leftmost and rightmost pixel of each of its rows and the
        /// topmost and bottommost pixel of each of its columns, each point once.
        /// </summary>
        public List<IntPoint> GetBlobsEdgePoints(Blob blob)
        {
            List<IntPoint> listPoints = new List<IntPoint>();
            HashSet<int> setSeen = new HashSet<int>();
            Rectangle rect = blob.Rectangle;
            for (int y = rect.Top; y < rect.Bottom; y++)
            {
                AddLineEnds(listPoints, setSeen, blob.ID, y * m_nWidth + rect.Left, 1, rect.Width);
            }
            for (int x = rect.Left; x < rect.Right; x++)
            {
                AddLineEnds(listPoints, setSeen, blob.ID, rect.Top * m_nWidth + x, m_nWidth, rect.Height);
            }
            return listPoints;
        }

        /// <summary>
        /// Adds the first and the last pixel labelled nID of the nCount pixels from nStart on,
        /// nStep apart in the label map (a row when nStep is 1, a column when it is the width).
        /// </summary>
        private void AddLineEnds(List<IntPoint> listPoints, HashSet<int> setSeen, int nID, int nStart, int nStep, int nCount)
        {
            int nFirst = -1, nLast = -1;
            for (int k = 0, i = nStart; k < nCount; k++, i += nStep)
            {
                if (m_nLabels[i] == nID)
                {
                    if (nFirst < 0)
                    {
                        nFirst = i;
                    }
                    nLast = i;
                }
            }
            foreach (int i in new int[] { nFirst, nLast })
            {
                if (i >= 0 && setSeen.Add(i))
                {
                    listPoints.Add(new IntPoint(i % m_nWidth, i / m_nWidth));
                }
            }
        }
    }
}
