/*
 * Handles layout, drawing, copying and cleanup for a rectangular text object, and converts digits
 * and the period between narrow and full-width forms. Resize, the Region setter and the Size
 * setter all update the base geometry first and then lay the text out again. In auto font size
 * mode, AutoSizingFont picks the sizes and then ArrangeText runs. In the other mode,
 * MeasureFontSize, ConfirmRegion and ArrangeText run in that order. Around those calls,
 * m_listTempFont holds one GDI font per character and is freed and nulled before the method
 * returns. DrawOutline turns document coordinates into screen pixels for the selection marks, and
 * Clone copies the object's state into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Linq;

using Selnodor.PropSheet;

namespace Selnodor.Objects
{
    internal partial class ItiHankoRect : Objects.ItiHankoDrawObject
    {
        /// <summary>
        /// Converts ASCII digits 0x30–0x39 to the full-width forms U+FF10–U+FF19 when bIsFull is
        /// true, and back when it is false. The ASCII period and the full-width period are swapped
        /// the same way, and every other character is copied. Example: "12.5" with bIsFull true
        /// gives "１２．５", and "１２．５" with bIsFull false gives "12.5". An empty input returns "", and
        /// a null input throws when Length is read.
        /// </summary>
        public static string ConvertNumberToHalfOrFull(string strText, Boolean bIsFull)
        {
            string strOrgText = strText;
            string strResult = "";
            for (int i = 0; i < strOrgText.Length; i++)
            {
                char cTemp = strOrgText[i];
                if ((bIsFull == true) && (0x30 <= cTemp && cTemp <= 0x39))
                {
                    // The offset keeps the digit's position: '7' is 0x37, so 0xFF10 + 0x37 - 0x30
                    // = 0xFF17, the full-width seven.
                    strResult += Convert.ToChar(0xFF10 + cTemp - 0x30);
                    continue;
                }
                else if ((bIsFull == false) && (0xFF10 <= cTemp && cTemp <= 0xFF19))
                {
                    // Reverse offset: U+FF13 minus 0xFF10 is 3, and 0x30 + 3 gives '3'.
                    strResult += Convert.ToChar(0x30 + (cTemp - 0xFF10));
                    continue;
                }
                else if ((bIsFull == true) && ((int)'.' == cTemp))
                {
                    strResult += '．';
                    continue;
                }
                else if ((bIsFull == false) && ((int)'．' == cTemp))
                {
                    strResult += '.';
                    continue;
                }
                // Characters that are already in the target form fall through unchanged, so
                // running the conversion twice with the same flag gives the same result as running
                // it once.
                strResult += cTemp;
            }
            return strResult;
        }

        #region function definitions


        /// <summary>
        /// Returns the numerical value formatted by UnifiedTextFormat when m_strNumerical is
        /// neither null nor empty. Otherwise it returns TextFormat unchanged.
        /// </summary>
        public string OriginalText()
        {
            if (m_strNumerical != null && m_strNumerical != "")
            {
                return UnifiedTextFormat(m_strNumerical);
            }
            else
            {
                return TextFormat;
            }
        }

        /// <summary>
        /// The disposed flag makes a second call do nothing. The per-character lists and both clip
        /// lists are cleared and nulled, so any later use of them after disposal meets null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (m_listFontBound != null) m_listFontBound.Clear();
                m_listFontBound = null;
                if (m_listFontColor != null) m_listFontColor.Clear();
                m_listFontColor = null;
                if (m_listFontName != null) m_listFontName.Clear();
                m_listFontName = null;
                if (m_listFontSize != null) m_listFontSize.Clear();
                m_listFontSize = null;

                if (m_rtlistClips != null) m_rtlistClips.Clear();
                m_rtlistClips = null;
                if (m_rtlistFixClips != null) m_rtlistFixClips.Clear();
                m_rtlistFixClips = null;

                if (m_listFontStyle != null) m_listFontStyle.Clear();
                m_listFontStyle = null;

                // GDI font handles are native objects that the garbage collector does not free.
                // Each one is deleted and then set to zero. Because Resize and the setters store
                // the same ItiFont at several indexes, zeroing it ensures a shared handle is
                // deleted only once while the loop visits it again.
                if (m_listTempFont != null)
                {
                    foreach (ItiFont itiFont in m_listTempFont)
                    {
                        if (itiFont.hFont != (IntPtr)0)
                        {
                            Win32.GDI.DeleteObject(itiFont.hFont);
                            itiFont.hFont = (IntPtr)0;
                        }
                    }
                    m_listTempFont.Clear();
                }
                m_listTempFont = null;
                disposed = true;
            }
        }


        /// <summary>
        /// Tells callers which property sheet type edits this object: ItiPrpRect.
        /// </summary>
        public override Type GetPropertyType() { return typeof(ItiPrpRect); }

        /// <summary>
        /// The base class moves or scales the geometry first, so the text layout below works from
        /// the new extent.
        /// </summary>
        public override void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            base.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, nIsMovingMode);

            if (_bautofontsize)
            {   //reserve auto size parameters based upon object's extent
                // AutoSizingFont runs before the font list is built, so the GDI fonts created
                // below use the newly chosen sizes.
                AutoSizingFont();
                m_listTempFont = null;
                // The three per-character lists are indexed by character position up to
                // _text.Length, so they must have at least that many entries whenever
                // m_listFontSize is non-empty. If m_listFontSize is empty, no fonts are built and
                // m_listTempFont stays null.
                if (m_listFontSize.Count > 0)
                {
                    m_listTempFont = new List<ItiFont>();
                    for (int i = 0; i < _text.Length; i++)
                    {
                        // Consecutive characters with the same size, name and style reuse the
                        // previous ItiFont instead of creating a new handle. Example: "ABC" all in
                        // one face and size creates one font shared by three entries. Sizes 12
                        // then 14 create two fonts.
                        if ((i >= 1) && (m_listFontSize[i] == m_listFontSize[i - 1]) &&
                        (m_listFontName[i] == m_listFontName[i - 1]) &&
                        (m_listFontStyle[i] == m_listFontStyle[i - 1]))
                        {
                            m_listTempFont.Add(m_listTempFont[i - 1]);
                        }
                        else
                        {
                            // When _bvertical is set, the '@' prefix asks Windows for the
                            // vertical-writing variant of the face. Convert.ToInt32 turns the
                            // stored size into the whole number that CreateItiFont takes.
                            m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                        }
                    }

                }
                // Once ArrangeText has run, the temporary fonts are no longer needed, so their
                // handles are deleted. The return skips the fixed-size path below.
                ArrangeText();
                if (m_listTempFont != null)
                {
                    foreach (ItiFont itiFont in m_listTempFont)
                    {
                        if (itiFont.hFont != (IntPtr)0)
                        {
                            Win32.GDI.DeleteObject(itiFont.hFont);
                            itiFont.hFont = (IntPtr)0;
                        }
                    }
                    m_listTempFont.Clear();
                }
                m_listTempFont = null;
                return;
            }

            // The fixed-size path builds the same per-character font list, using the sizes already
            // stored instead of newly chosen ones.
            m_listTempFont = null;
            if (m_listFontSize.Count > 0)
            {
                m_listTempFont = new List<ItiFont>();
                for (int i = 0; i < _text.Length; i++)
                {
                    if ((i >= 1) && (m_listFontSize[i] == m_listFontSize[i - 1]) &&
                    (m_listFontName[i] == m_listFontName[i - 1]) &&
                    (m_listFontStyle[i] == m_listFontStyle[i - 1]))
                    {
                        m_listTempFont.Add(m_listTempFont[i - 1]);
                    }
                    else
                    {
                        m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                    }
                }

            }

            // This point is reached only when _bautofontsize was false at the earlier check.
            // MeasureFontSize must run before ConfirmRegion, which depends on the measured sizes,
            // and both must run before ArrangeText.
            if (!_bautofontsize)
            {
                MeasureFontSize();
                ConfirmRegion();
                ArrangeText();
            }



            // Frees the handles built for this pass, so each Resize call leaves no GDI fonts
            // behind.
            if (m_listTempFont != null)
            {
                foreach (ItiFont itiFont in m_listTempFont)
                {
                    if (itiFont.hFont != (IntPtr)0)
                    {
                        Win32.GDI.DeleteObject(itiFont.hFont);
                        itiFont.hFont = (IntPtr)0;
                    }
                }
                m_listTempFont.Clear();
            }
            m_listTempFont = null;
        }

        #region property definitions

        /// <summary>
        /// The getter passes straight through to the base class. All the relayout work happens in
        /// the setter.
        /// </summary>
        public override RectangleF Region
        {
            get
            {
                return base.Region;
            }
            set
            {
                // Assigning a rectangle equal to _Position does nothing at all, so setting the
                // same region again costs no font creation or text layout.
                if (_Position != value)
                {
                    base.Region = value;
                    // This is the same auto-size sequence as in Resize, applied after base.Region
                    // has taken the new rectangle.
                    if (_bautofontsize)
                    {   //reserve auto size parameters based upon object's extent 
                        AutoSizingFont();
                        m_listTempFont = null;
                        if (m_listFontSize.Count > 0)
                        {
                            m_listTempFont = new List<ItiFont>();
                            for (int i = 0; i < _text.Length; i++)
                            {
                                if ((i >= 1) && (m_listFontSize[i] == m_listFontSize[i - 1]) &&
                                (m_listFontName[i] == m_listFontName[i - 1]) &&
                                (m_listFontStyle[i] == m_listFontStyle[i - 1]))
                                {
                                    m_listTempFont.Add(m_listTempFont[i - 1]);
                                }
                                else
                                {
                                    m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                                }
                            }

                        }
                        ArrangeText();
                        if (m_listTempFont != null)
                        {
                            foreach (ItiFont itiFont in m_listTempFont)
                            {
                                if (itiFont.hFont != (IntPtr)0)
                                {
                                    Win32.GDI.DeleteObject(itiFont.hFont);
                                    itiFont.hFont = (IntPtr)0;
                                }
                            }
                            m_listTempFont.Clear();
                        }
                        m_listTempFont = null;
                        return;
                    }

                    // Fixed-size relayout: per-character fonts are built here, used by the
                    // measure, confirm and arrange steps below, and freed at the end of the
                    // setter.
                    m_listTempFont = null;
                    if (m_listFontSize.Count > 0)
                    {
                        m_listTempFont = new List<ItiFont>();
                        for (int i = 0; i < _text.Length; i++)
                        {
                            if ((i >= 1) && (m_listFontSize[i] == m_listFontSize[i - 1]) &&
                            (m_listFontName[i] == m_listFontName[i - 1]) &&
                            (m_listFontStyle[i] == m_listFontStyle[i - 1]))
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                            {
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                            }
                        }

                    }


                    if (!_bautofontsize)
                    {
                        MeasureFontSize();//collect exact Font size           
                        ConfirmRegion();  //confirm region after measure fontsize
                        ArrangeText();//arrange strings properly
                    }

                    // Deletes the handles created above, so the setter leaves m_listTempFont null
                    // in every branch.
                    if (m_listTempFont != null)
                    {
                        foreach (ItiFont itiFont in m_listTempFont)
                        {
                            if (itiFont.hFont != (IntPtr)0)
                            {
                                Win32.GDI.DeleteObject(itiFont.hFont);
                                itiFont.hFont = (IntPtr)0;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }
            }
        }

        /// <summary>
        /// The getter returns _szfsize directly. The setter does a relayout only when the new size
        /// differs from _szfsize.
        /// </summary>
        public override SizeF Size
        {
            set
            {
                if (_szfsize != value)
                {
                    base.Size = value;
                    // The new size reaches the base class before AutoSizingFont runs, so the
                    // chosen font sizes fit the new extent.
                    if (_bautofontsize)
                    {   //reserve auto size parameters based upon object's extent 
                        AutoSizingFont();
                        m_listTempFont = null;
                        if (m_listFontSize.Count > 0)
                        {
                            m_listTempFont = new List<ItiFont>();
                            for (int i = 0; i < _text.Length; i++)
                            {
                                if ((i >= 1) && (m_listFontSize[i] == m_listFontSize[i - 1]) &&
                                (m_listFontName[i] == m_listFontName[i - 1]) &&
                                (m_listFontStyle[i] == m_listFontStyle[i - 1]))
                                {
                                    m_listTempFont.Add(m_listTempFont[i - 1]);
                                }
                                else
                                {
                                    m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                                }
                            }

                        }

                        ArrangeText();
                        if (m_listTempFont != null)
                        {
                            foreach (ItiFont itiFont in m_listTempFont)
                            {
                                if (itiFont.hFont != (IntPtr)0)
                                {
                                    Win32.GDI.DeleteObject(itiFont.hFont);
                                    itiFont.hFont = (IntPtr)0;
                                }
                            }
                            m_listTempFont.Clear();
                        }
                        m_listTempFont = null;
                        return;
                    }


                    // Same per-character font building as in the Region setter, here after a size
                    // change.
                    m_listTempFont = null;
                    if (m_listFontSize.Count > 0)
                    {
                        m_listTempFont = new List<ItiFont>();
                        for (int i = 0; i < _text.Length; i++)
                        {
                            if ((i >= 1) && (m_listFontSize[i] == m_listFontSize[i - 1]) &&
                            (m_listFontName[i] == m_listFontName[i - 1]) &&
                            (m_listFontStyle[i] == m_listFontStyle[i - 1]))
                            {
                                m_listTempFont.Add(m_listTempFont[i - 1]);
                            }
                            else
                            {
                                m_listTempFont.Add(ItiFont.CreateItiFont((_bvertical ? "@" : "") + m_listFontName[i], Convert.ToInt32(m_listFontSize[i]), m_listFontStyle[i]));
                            }
                        }

                    }


                    if (!_bautofontsize)
                    {
                        MeasureFontSize();//collect exact Font size           
                        ConfirmRegion();  //confirm region after measure fontsize
                        ArrangeText();//arrange strings properly
                    }
                    // Frees the temporary handles once ArrangeText has finished with the new size.
                    if (m_listTempFont != null)
                    {
                        foreach (ItiFont itiFont in m_listTempFont)
                        {
                            if (itiFont.hFont != (IntPtr)0)
                            {
                                Win32.GDI.DeleteObject(itiFont.hFont);
                                itiFont.hFont = (IntPtr)0;
                            }
                        }
                        m_listTempFont.Clear();
                    }
                    m_listTempFont = null;
                }

            }
            get
            {
                return _szfsize;
            }
        }

        #endregion property

        /// <summary>
        /// Draws the selection decorations in screen pixels: a hatched border band, an edge
        /// rectangle, eight resize handles and a rotation knob. Everything happens inside a
        /// graphics container, so the changes to transform, smoothing and page unit are undone at
        /// EndContainer and do not leak to the caller.
        /// </summary>
        public override void DrawOutline(object sender, Graphics graphics)
        {
            GraphicsContainer gcontainer = graphics.BeginContainer();
            // Anti-aliasing is turned on only for angles that are not multiples of 90 degrees,
            // where the edges run diagonally across pixels.
            if (_fcurl % 90 != 0)
                graphics.SmoothingMode = SmoothingMode.HighQuality;
            // The caller's transform is dropped, so every coordinate below is built by hand in
            // device pixels.
            graphics.ResetTransform();
            graphics.PageUnit = GraphicsUnit.Pixel;

            int alpha = 255;  // setting for outline color
            int MinSizePixel = m_nTrackPointOffset;
            // If rtOldRegion has a non-empty location or size while the object is selected, alpha
            // becomes m_nMovingClrTrans instead of 255. Further down, that same state draws no
            // handles when not copying.
            if (!(rtOldRegion.Location.IsEmpty && rtOldRegion.Size.IsEmpty) && SetSelection)
            {
                alpha = m_nMovingClrTrans;
            }

            // Without DisplaySystemPixelUnit, document units are treated as 1/72 inch and scaled
            // by screen DPI and zoom. Example: 96 DPI at zoom 1.5 gives 96/72*1.5 = 2.0 pixels per
            // unit. With DisplaySystemPixelUnit set, only the zoom applies.
            SizeF szScale;
            if (!ItiHankoDocument.DisplaySystemPixelUnit)
            {
                PointF ptDPIA = Selnodor.ItiApp.ScreenResolution;
                szScale = new SizeF((ptDPIA.X / 72.0f) * Selnodor.ItiApp.HankoDlg.Document.m_fZoom, (Selnodor.ItiApp.ScreenResolution.Y / 72.0f) * Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            }
            else
            {
                szScale = new SizeF(Selnodor.ItiApp.HankoDlg.Document.m_fZoom, Selnodor.ItiApp.HankoDlg.Document.m_fZoom);
            }
            // The rect is built from the centre and size. Example: centre X 50, width 20 and scale
            // 2 give a left edge of (50-10)*2 = 40 and a width of 40. Convert.ToInt32 rounds each
            // value to whole pixels.
            Rectangle rect = new Rectangle( Convert.ToInt32((_ptfcenter.X - _szfsize.Width / 2) * szScale.Width),
            Convert.ToInt32(((_ptfcenter.Y - _szfsize.Height / 2) * szScale.Height)),
            Convert.ToInt32(_szfsize.Width * szScale.Width), Convert.ToInt32(_szfsize.Height * szScale.Height));

            //--- RotateTransform
            graphics.TranslateTransform((_Position.X + _Position.Width / 2) * szScale.Width,
            (_Position.Y + _Position.Height / 2) * szScale.Height);
            // Together with the translations on either side, this rotates by _fcurl degrees about
            // the centre of _Position instead of about the origin.
            graphics.RotateTransform(_fcurl);
            graphics.TranslateTransform(-(_Position.X + _Position.Width / 2) * szScale.Width,
            -(_Position.Y + _Position.Height / 2) * szScale.Height);
            Point loc = Selnodor.ItiApp.HankoDlg.WorkspaceLocation;
            // Appended, so it is applied after the rotation. It moves the origin to the scaled
            // centre of the background image plus the workspace location, which means document
            // coordinates are measured from the image centre.
            graphics.TranslateTransform(Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Width / 2 * szScale.Width + loc.X,
                    Selnodor.ItiApp.HankoDlg.Document.BackgroundImage.Height / 2 * szScale.Height + loc.Y,
                    MatrixOrder.Append);

            // The border band is four strips, each 2*MinSizePixel thick. The top and bottom strips
            // also cover the corners. The band is drawn only when fully opaque, selected and not
            // copying.
            if (alpha == 255 && SetSelection)
            {
                RectangleF[] rcfBorderRects = new RectangleF[] { 
                        new RectangleF(rect.Left - 2 * MinSizePixel, rect.Top - 2 * MinSizePixel, rect.Width + 4 * MinSizePixel, 2 * MinSizePixel),
						new RectangleF(rect.Left - 2 * MinSizePixel, rect.Top, 2 * MinSizePixel, rect.Height),
						new RectangleF(rect.Left - 2 * MinSizePixel, rect.Top + rect.Height, rect.Width + 4 * MinSizePixel, 2 * MinSizePixel),
						new RectangleF(rect.Left + rect.Width, rect.Top, 2 * MinSizePixel, rect.Height)
						};

                // Percent25 hatch: grey pixels over a fully transparent background, so the content
                // under the band shows through.
                HatchBrush s = new HatchBrush(HatchStyle.Percent25, Color.FromArgb(255, 147, 147, 147), Color.FromArgb(0, 255, 255, 255));
                if (SetCopying == false)
                {
                    graphics.FillRectangles(s, rcfBorderRects);
                    if (_fcurl % 90 == 0)
                    {
                        byte nTransAlpha = (byte)(((double)(100 - m_nTransparent) / 100) * 255);
                        Pen p = new Pen(Color.FromArgb(Math.Min((int)alpha, (int)nTransAlpha), 147, 147, 147));
                        // A locked region gets a red edge. Otherwise the edge uses EdgeColor's RGB
                        // with the current alpha.
                        if (SetLockRegion)
                            p = new Pen(Color.FromArgb(alpha, 255, 0, 0));
                        else
                            p = new Pen(Color.FromArgb(alpha, EdgeColor.R, EdgeColor.G, EdgeColor.B));
                        graphics.DrawRectangle(p, rect);
                    }
                }
            }

            // This grey pen outlines the copy rectangle, the knob line, the knob and every handle.
            Pen weakPen = new Pen(Color.FromArgb(alpha, 147, 147, 147));
            // While copying, only a plain grey rectangle is drawn, with no handles or knob.
            if (SetCopying)
            {
                graphics.DrawRectangle(weakPen, rect);
            }
            else
            {
                if (!(rtOldRegion.Location.IsEmpty && rtOldRegion.Size.IsEmpty))
                {
                    if (SetSelection)
                    {
                        // The container must be ended before this early return, or the pixel unit
                        // and transform set above would stay on the caller's Graphics.
                        graphics.EndContainer(gcontainer);
                        return;
                    }
                }

                SolidBrush brushHandle = new SolidBrush(Color.White);

                // Eight square handles, each 2*MinSizePixel wide, run clockwise from the top left,
                // with the corner handles sitting outside rect. Example: MinSizePixel 3 and rect
                // (100,50,40,20) put the top-left handle at (94,44,6,6) and the top-middle one at
                // (117,44,6,6).
                RectangleF[] rectsMarker = new RectangleF[]{
                        new RectangleF(rect.Left - 2 * MinSizePixel, rect.Top - 2 * MinSizePixel, 2 * MinSizePixel, 2 * MinSizePixel),
                        new RectangleF(rect.Left + rect.Width / 2 - MinSizePixel, rect.Top - 2 * MinSizePixel, 2 * MinSizePixel, 2* MinSizePixel),
                        new RectangleF(rect.Right  , rect.Top - 2 * MinSizePixel, 2 * MinSizePixel, 2 * MinSizePixel),
                        new RectangleF(rect.Right  , rect.Top + rect.Height / 2 - MinSizePixel, 2 * MinSizePixel, 2*MinSizePixel),
                        new RectangleF(rect.Right  , rect.Bottom, 2 * MinSizePixel, 2 * MinSizePixel),
                        new RectangleF(rect.Left + rect.Width / 2 - MinSizePixel, rect.Bottom, 2 * MinSizePixel, 2 *MinSizePixel),
                        new RectangleF(rect.Left - 2 * MinSizePixel, rect.Bottom, 2 * MinSizePixel, 2 * MinSizePixel), 
                        new RectangleF(rect.Left - 2 * MinSizePixel, rect.Top + rect.Height / 2 - MinSizePixel, 2 * MinSizePixel, 2 *MinSizePixel)
						};

                // A 9-pixel circle centred RotateHeight pixels above the middle of the top edge.
                // The offset of 4.5 centres the circle on that point.
                RectangleF rectRotateKnob = new RectangleF((Single)(rect.X + rect.Width / 2 - 4.5), (Single)(rect.Y - RotateHeight - 4.5), 9, 9);
                // The knob and its connecting line appear only when exactly one object is
                // selected. The handles are drawn whatever the selection count.
                if (ItiApp.HankoDlg.View.SelctedObjectAll.Count == 1)
                {   //  the following set of line codes will show Marker to cursor or switch off according as object number selected
                    graphics.DrawLine(weakPen, new PointF(rect.X + rect.Width / 2, rect.Y - RotateHeight), new PointF(rect.X + rect.Width / 2, rect.Y));
                    graphics.FillEllipse(Brushes.Yellow, rectRotateKnob);
                    graphics.DrawEllipse(weakPen, rectRotateKnob);
                }
                foreach (RectangleF r in rectsMarker)
                {
                    graphics.FillRectangle(brushHandle, r);
                    graphics.DrawRectangle(weakPen, r.Left, r.Top, r.Width, r.Height);
                }
            }
            graphics.EndContainer(gcontainer);
        }

        /// <summary>
        /// Builds the copy on m_pCloneDocument when it is set, and on this object's own document
        /// otherwise.
        /// </summary>
        public override object Clone()
        {
            ItiHankoRect pIHObject = null;
            if (m_pCloneDocument == null)
                pIHObject = new ItiHankoRect(this.m_pDocument);
            else
                pIHObject = new ItiHankoRect(m_pCloneDocument);

            // Index and Name are copied only when the matching ItiApp flags are set. Otherwise the
            // copy keeps the values its constructor gave it.
            if (ItiApp.bNoIncreaseIndex == true)
            {
                pIHObject.Index = this.Index;
            }
            if (ItiApp.bDuplicateName == true)
            {
                pIHObject.Name = this.Name;
            }

            // m_pCloneDocument is used for one clone only. It is reset right after the new object
            // exists, so the next Clone falls back to m_pDocument.
            m_pCloneDocument = null;
            // The ID is carried over only while m_bPreserveID is set. The flag is cleared on this
            // object near the end, so just one clone shares the ID.
            if (m_bPreserveID)
            {
                pIHObject.ID = ID;
            }

            pIHObject.SetPreview = this.SetPreview;
            pIHObject.m_bCopying = this.m_bCopying;
            pIHObject.SetLockRate = this.SetLockRate;
            pIHObject.SetLockRegion = this.SetLockRegion;
            pIHObject._fcurl = this._fcurl;
            pIHObject._ptfcenter = this._ptfcenter;
            pIHObject._szfsize = this._szfsize;
            pIHObject._Position = this._Position;
            pIHObject.fObjectHW = this.fObjectHW;
            pIHObject.m_enumCurrencyIdx = this.m_enumCurrencyIdx;
            pIHObject.m_enumNumPoint = this.m_enumNumPoint;
            pIHObject.m_enumRound = this.m_enumRound;
            pIHObject.m_bUseComma = this.m_bUseComma;
            pIHObject._bautofontsize = this.FontAutoSize;
            pIHObject._defaultfontsizeautolimit = this._defaultfontsizeautolimit;
            pIHObject._defaultfontsizeautomin = this._defaultfontsizeautomin;
            pIHObject._defaultfontsizeautomax = this._defaultfontsizeautomax;

            // Clear and AddRange give the clone its own list objects, so adding or removing
            // entries on either object does not change the other's lists.
            pIHObject.m_listFontStyle.Clear();
            pIHObject.m_listFontStyle.AddRange(this.m_listFontStyle);
            pIHObject._defaultfont = this._defaultfont;
            pIHObject._defaultfontstyle = this._defaultfontstyle;
            pIHObject._defaultfontname = this._defaultfontname;
            pIHObject._defaultfontsize = this._defaultfontsize;

            pIHObject.m_listFontSize.Clear();
            pIHObject.m_listFontSize.AddRange(this.m_listFontSize);
            pIHObject.m_listFontBound.Clear();
            pIHObject.m_listFontBound.AddRange(this.m_listFontBound);
            pIHObject.m_listFontName.Clear();
            pIHObject.m_listFontName.AddRange(this.m_listFontName);
            pIHObject.m_listFontColor.Clear();
            pIHObject.m_listFontColor.AddRange(this.m_listFontColor);
            pIHObject.colorDefault = colorDefault;

            // The clip lists are copied the same way, so the clone starts with the same text
            // layout before any relayout.
            pIHObject.m_rtlistClips.Clear();
            pIHObject.m_rtlistClips.AddRange(this.m_rtlistClips);
            pIHObject.m_rtlistFixClips.Clear();
            pIHObject.m_rtlistFixClips.AddRange(this.m_rtlistFixClips);

            pIHObject.m_strNumerical = m_strNumerical;
            pIHObject._format = TextFormat;
            pIHObject.Margin7 = new RectangleF(this.Margin7.Left, this.Margin7.Top, this.Margin7.Width, this.Margin7.Height);
            pIHObject._usertext = _usertext;
            pIHObject._text = _text;
            pIHObject.m_rtTxtBound = this.m_rtTxtBound;
            pIHObject.m_nColumns = m_nColumns;
            pIHObject.m_nRows = m_nRows;
            pIHObject._enumHorzontal = AlignTextHorizon;
            pIHObject._enumVertical = AlignTextVertical;
            pIHObject._linespace = this.LineSpace;
            pIHObject._chardis = this.CharDistance;

            pIHObject._bnowrap = NoWrap;

            pIHObject.IsNoBackColor = this.IsNoBackColor;
            pIHObject.m_nTransparent = this.m_nTransparent;
            pIHObject._bvertical = Vertical;
            pIHObject._is_trimmed = _is_trimmed;

            pIHObject._fixCharNum = _fixCharNum;
            pIHObject._numOfRows = _numOfRows;
            pIHObject._numPerRows = _numPerRows;

            pIHObject._hideText = _hideText;//text that giving '@'&invisible effect
            pIHObject._useHideChar = _useHideChar;

            pIHObject.IsCloning = true;
            pIHObject.IsCloning = false;
            //initialize forcely after setting variables
            if (m_hideTextArray.Length > 0)
            {
                // The clone gets an array of the same length with every entry set to true, not
                // copies of this object's values. With an empty source array, the clone keeps
                // whatever its constructor created.
                pIHObject.m_hideTextArray = new bool[m_hideTextArray.Length];
                for (int i = 0; i < m_hideTextArray.Length; i++)
                {
                    pIHObject.m_hideTextArray[i] = true;
                }
            }

            //duplicated ID caused by default constructor
            this.m_bPreserveID = false;

            // Refresh is skipped for preview rectangles and while ItiApp.DontRefresh is set.
            // EndResize runs in every case before the clone is returned.
            if (pIHObject.m_bIsPreviewRect == false && ItiApp.DontRefresh == false)
                pIHObject.Refresh();

            pIHObject.EndResize();

            return pIHObject;
        }
        #endregion function
    }
}
