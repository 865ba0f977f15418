/*
 * Represents a drawable shape (a line, rectangle, ellipse, rounded rectangle, star, heart, diamond
 * or check mark) together with its pen, fill, dash and line-cap style. Two geometry models
 * coexist. A line keeps its endpoints as the corners (Left, Top) and (Right, Bottom) of _Position,
 * whose width and height may be negative, and derives its angle from them. Every other kind keeps
 * a centre, size and angle in _ptfcenter, _szfsize and _fcurl; GetItiShapeGraphicsPath builds it
 * around the origin and Draw then translates and rotates it. ParsingItiXML or deserialization fill
 * the fields, and handle hit-testing, outlines and Resize implement line editing here while
 * handing every other kind to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Selnodor.PropSheet;
using System.Drawing;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using FarPoint.Win.Spread;

namespace Selnodor.Objects
{
	/// <summary>
	/// Binary-serializable: every field takes part, including the private _fAngle and _sizeShape.
	/// OnDeserialized at the end of the class rebuilds the centre and falls back to those two
	/// fields when _fcurl is zero or _szfsize is empty.
	/// </summary>
	[Serializable()]
	class ItiHankoShape : ItiHankoDrawObject
	{
		/// <summary>
		/// Number of star tips. GetItiShapeGraphicsPath builds 2 × this many vertices, so the
		/// default 5 gives a ten-vertex star outline.
		/// </summary>
		public int m_nNumberOfBorn = 5;
		/// <summary>
		/// Corner size for rounded rectangles, used as the width and height of each corner arc's
		/// box. GetItiShapeGraphicsPath clamps it to at least 5 and at most one less than the
		/// shorter side; ParsingItiXML clamps it to half the shorter side.
		/// </summary>
		public int m_nRoundedSize = 20;
		/// <summary>
		/// Draw rewrites the alpha of both colours on every call, so any alpha stored here is
		/// overwritten before drawing.
		/// </summary>
		public Color m_colorPen = Color.FromArgb(77, 115, 153);
		public Color m_colorBrush = Color.FromArgb(79, 129, 189);

		/// <summary>
		/// Stroke width in page units. CreateItiShapePen also divides the dash lengths by it.
		/// </summary>
		public float m_fPenWidth = 7;
		/// <summary>
		/// ItiKindShape.line switches Center, Curl, Size, the handles, the outline and Resize to
		/// the endpoint model. none makes DrawOutline draw nothing and makes ParsingItiXML fail for
		/// the shape.
		/// </summary>
		public ItiKindShape m_shape;
		/// <summary>
		/// Width scales of the start and end line caps, applied as CustomLineCap.WidthScale. For
		/// the open-arrow style 2 they are divided by 2.2.
		/// </summary>
		public float m_fSizeBeginPt = 1f;
		public float m_fSizeEndPt = 1f;
		/// <summary>
		/// Dash length and gap, in the same units as the pen width. CreateItiShapePen turns them
		/// into a width-relative GDI+ dash pattern and applies it only when both are non-zero and
		/// m_bDashLine is set.
		/// </summary>
		public float m_fDash1 = 1f;
		public float m_fDash2 = 1f;
		/// <summary>
		/// Cap styles for the two line ends: 0 for none, 1 to 5 for custom caps. Any other value
		/// makes CreateItiShapePen return null.
		/// </summary>
		public int m_nLineStyleBegin = 0;
		public int m_nLineStyleEnd = 0;
		public bool m_bDashLine = false;
		/// <summary>
		/// Draw ignores m_bFilled for lines and check marks, and m_bEdged gates the stroke.
		/// m_nFillPattern picks solid (0) or one of six hatch styles (1 to 6) in
		/// CreateItiShapeBrush.
		/// </summary>
		public bool m_bFilled = false;
		public bool m_bEdged = true;
		public int m_nFillPattern = 0;
		private PointF _centre = new PointF();
		/// <summary>
		/// _fAngle and _sizeShape feed OnDeserialized, which copies them into _fcurl and _szfsize
		/// when those are zero or empty.
		/// </summary>
		private float _fAngle = 0;
		private SizeF _sizeShape = new SizeF();

		/// <summary>
		/// For non-lines, setting the centre re-centres _Position and keeps its size. For a line
		/// only _ptfcenter changes, and _Position, which holds the endpoints, is left as it is.
		/// </summary>
		public override PointF Center
		{
			get { return _ptfcenter; }
			set
			{
				_ptfcenter = value;
				if (m_shape != ItiKindShape.line)
				{
					_Position = new RectangleF(_ptfcenter.X - _Position.Width / 2, _ptfcenter.Y - _Position.Height / 2, _Position.Width, _Position.Height);
				}
			}
		}
		public override float Curl
		{
			// A line's angle is not stored; it is read from the vector from (Left, Top) to (Right,
			// Bottom) and normalised to [0, 360). For example, width 10 and height −10 give
			// atan2(−10, 10) = −45°, and adding 360 gives 315. A line spanning no more than 1 unit
			// on both axes reports 0.
			get
			{
				if (m_shape == ItiKindShape.line)
				{
					if (Math.Abs(_Position.Bottom - _Position.Top) > 1f || Math.Abs(_Position.Right - _Position.Left) > 1f)
					{
						return Convert.ToSingle((Math.Atan2(_Position.Bottom - _Position.Top, _Position.Right - _Position.Left) * 180f / Math.PI + 360f) % 360);
					}
					return 0;
				}
				return _fcurl;
			}
			// Rotating a line keeps its midpoint and length: half the diagonal of _Position
			// becomes fLength, and the endpoints go to ±fLength in the new direction. For example,
			// a 6×8 line has fLength 5, and value 0 gives a horizontal line from centre.X−5 to
			// centre.X+5 with height 0. Other shapes store the angle and call ResetRegion.
			set
			{
				if (m_shape == ItiKindShape.line)
				{
					PointF ptCenter = new PointF((_Position.Left + _Position.Right) / 2, (_Position.Top + _Position.Bottom) / 2), ptMoved = new PointF(_Position.Width, _Position.Height);
					float fLength = Convert.ToSingle(Math.Sqrt(ptMoved.X * ptMoved.X + ptMoved.Y * ptMoved.Y) / 2);
					ptMoved.X = fLength * Convert.ToSingle(Math.Cos(value * Math.PI / 180)); ptMoved.Y = fLength * Convert.ToSingle(Math.Sin(value * Math.PI / 180));
					_Position = new RectangleF(ptCenter.X - ptMoved.X, ptCenter.Y - ptMoved.Y, 2 * ptMoved.X, 2 * ptMoved.Y);
				}
				else
				{
					_fcurl = value; ResetRegion();
				}
			}
		}
		public override SizeF Size
		{
			get
			{
				return _szfsize;
			}
			set
			{
				// A line's size follows from its endpoints, so assigning Size to a line is
				// ignored.
				if (m_shape != ItiKindShape.line)
				{
					_szfsize = value; ResetRegion();
				}
			}
		}

		public ItiHankoShape(ItiHankoDocument itiDoc)
			: base(itiDoc)
		{
			m_shape = ItiKindShape.none;
		}

		/// <summary>
		/// Copies into a new shape of m_pCloneDocument when one is set, and of m_pDocument
		/// otherwise. Afterwards m_pCloneDocument and m_bPreserveID are cleared on this object, so
		/// each applies to a single clone. Index is copied only when ItiApp.bNoIncreaseIndex is
		/// true, and ID only when m_bPreserveID is set.
		/// </summary>
		public override object Clone()
		{
			ItiHankoShape itiCopied = null;
			if (m_pCloneDocument == null)
			{
				itiCopied = new ItiHankoShape(m_pDocument);
			}
			else
			{
				itiCopied = new ItiHankoShape(m_pCloneDocument);
			}

			if (ItiApp.bNoIncreaseIndex == true)
				itiCopied.Index = Index;
			itiCopied.Name = Name;
			m_pCloneDocument = null;

			if (m_bPreserveID)
				itiCopied.ID = ID;

			itiCopied.SetPreview = SetPreview;
			itiCopied.m_bCopying = m_bCopying;
			itiCopied.SetLockRate = SetLockRate;
			itiCopied.SetLockRegion = SetLockRegion;
			itiCopied.rtOldRegion = rtOldRegion;
			itiCopied.fObjectHW = fObjectHW;
			itiCopied.m_shape = m_shape;
			itiCopied.m_bDashLine = m_bDashLine;
			itiCopied.m_fDash1 = m_fDash1; itiCopied.m_fDash2 = m_fDash2;
			itiCopied.m_fPenWidth = m_fPenWidth;
			itiCopied.m_colorPen = m_colorPen;
			itiCopied.m_colorBrush = m_colorBrush;
			itiCopied.m_bFilled = m_bFilled;
			itiCopied.m_nFillPattern = this.m_nFillPattern;
			itiCopied.m_bEdged = m_bEdged;
			itiCopied.m_nNumberOfBorn = m_nNumberOfBorn;
			itiCopied.m_nRoundedSize = m_nRoundedSize;
			itiCopied.m_nLineStyleBegin = m_nLineStyleBegin;
			itiCopied.m_nLineStyleEnd = m_nLineStyleEnd;
			itiCopied.m_fSizeBeginPt = m_fSizeBeginPt;
			itiCopied.m_fSizeEndPt = m_fSizeEndPt;

			// Geometry is copied through the backing fields, which bypasses the Curl and Size
			// setters and their ResetRegion calls. EndResize is then called on the copy.
			itiCopied._Position = this._Position;
			itiCopied._fcurl = this._fcurl;
            itiCopied._ptfcenter = this._ptfcenter;
			itiCopied._szfsize = this._szfsize;

			m_bPreserveID = false;
			itiCopied.m_nTransparent = m_nTransparent;
			itiCopied.IsNoBackColor = IsNoBackColor;
			itiCopied.SetSelection = SetSelection;
			itiCopied.EndResize();

			return itiCopied;
		}

		public override Type GetPropertyType()
		{
			return typeof(ItiPrpShape);
		}

		/// <summary>
		/// Skips shapes being copied. All drawing happens inside a graphics container, so the page
		/// unit, smoothing and transforms set here are undone at EndContainer.
		/// </summary>
		public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
		{
			if (SetCopying == true)
				return;

			GraphicsContainer container = graphics.BeginContainer();

            if (ItiHankoDocument.DisplaySystemPixelUnit == false)
				graphics.PageUnit = GraphicsUnit.Point;
			else
				graphics.PageUnit = GraphicsUnit.Pixel;

			graphics.SmoothingMode = SmoothingMode.HighQuality;

            // While a selected shape is being moved or resized (rtOldPos not empty), both colours
            // take the moving alpha; otherwise alpha returns to 255. The stored fields themselves
            // change, so the pen built next uses the new alpha.
            if ((!rtOldPos.Location.IsEmpty || !rtOldPos.Size.IsEmpty) && SetSelection)
            {
                m_colorBrush = Color.FromArgb(m_nMovingClrTrans, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
                m_colorPen = Color.FromArgb(m_nMovingClrTrans, m_colorPen.R, m_colorPen.G, m_colorPen.B);
            }
            else
            {
                m_colorBrush = Color.FromArgb(255, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
                m_colorPen = Color.FromArgb(255, m_colorPen.R, m_colorPen.G, m_colorPen.B);
            }
			Pen drawPen = GetItiShapePen(false);
			// Lines are drawn straight between the corners of _Position in document coordinates.
			// Other shapes are built around the origin and placed by transforms.
			if (m_shape == ItiKindShape.line)
			{
				// When printing to a printer rather than PDF, the print scale is appended to the
				// transform. The endpoints are also multiplied by the scale, or divided by it when
				// m_bPrintBackImage is set.
				if (bprint == true && bPDF == false)
				{
					graphics.ScaleTransform(ItiApp.HankoDlg.Document.m_szfPrintScale.Width, ItiApp.HankoDlg.Document.m_szfPrintScale.Height, MatrixOrder.Append);

					if (ItiApp.HankoDlg.Document.m_bPrintBackImage == false)
                        graphics.DrawLine(drawPen, _Position.Left * ItiApp.HankoDlg.Document.m_szfPrintScale.Width, _Position.Top * ItiApp.HankoDlg.Document.m_szfPrintScale.Height, _Position.Right * ItiApp.HankoDlg.Document.m_szfPrintScale.Width, _Position.Bottom * ItiApp.HankoDlg.Document.m_szfPrintScale.Height);
                    else
						graphics.DrawLine(drawPen, _Position.Left / ItiApp.HankoDlg.Document.m_szfPrintScale.Width, _Position.Top / ItiApp.HankoDlg.Document.m_szfPrintScale.Height, _Position.Right / ItiApp.HankoDlg.Document.m_szfPrintScale.Width, _Position.Bottom / ItiApp.HankoDlg.Document.m_szfPrintScale.Height);
				}
				else
				{
					if (m_bEdged == true)
					{
						// On screen the document origin sits at the centre of the background
						// image, so half its size is appended as a translation.
						if (bprint == false)
						{
							graphics.TranslateTransform(ItiApp.HankoDlg.Document.BackgroundImage.Width / 2, ItiApp.HankoDlg.Document.BackgroundImage.Height / 2, MatrixOrder.Append);
						}
						graphics.DrawLine(drawPen, _Position.Left, _Position.Top, _Position.Right, _Position.Bottom);
					}
				}
			}
			else
			{
				// Size the path is built at: the stored size on screen and for PDF, or scaled like
				// the line endpoints when printing.
				SizeF drawShapeSize = new SizeF();
				if (bprint == true && bPDF == false)
				{
					graphics.ScaleTransform(ItiApp.HankoDlg.Document.m_szfPrintScale.Width, ItiApp.HankoDlg.Document.m_szfPrintScale.Height, MatrixOrder.Append);

					if (ItiApp.HankoDlg.Document.m_bPrintBackImage == false)
					{
                        graphics.TranslateTransform(_ptfcenter.X * ItiApp.HankoDlg.Document.m_szfPrintScale.Width, _ptfcenter.Y * ItiApp.HankoDlg.Document.m_szfPrintScale.Height);

                        drawShapeSize.Width = _szfsize.Width * ItiApp.HankoDlg.Document.m_szfPrintScale.Width;
                        drawShapeSize.Height = _szfsize.Height * ItiApp.HankoDlg.Document.m_szfPrintScale.Height;
                    }
                    else
                    {
                        graphics.TranslateTransform(_ptfcenter.X / ItiApp.HankoDlg.Document.m_szfPrintScale.Width, _ptfcenter.Y / ItiApp.HankoDlg.Document.m_szfPrintScale.Height);

                        drawShapeSize.Width = _szfsize.Width / ItiApp.HankoDlg.Document.m_szfPrintScale.Width;
                        drawShapeSize.Height = _szfsize.Height / ItiApp.HankoDlg.Document.m_szfPrintScale.Height;
                    }
				}
				else
				{
					if (bprint == false)
					{
						graphics.TranslateTransform(ItiApp.HankoDlg.Document.BackgroundImage.Width / 2, ItiApp.HankoDlg.Document.BackgroundImage.Height / 2, MatrixOrder.Append);
					}
					graphics.TranslateTransform(_ptfcenter.X, _ptfcenter.Y, MatrixOrder.Append);
					drawShapeSize = _szfsize;
				}

                // RotateTransform prepends by default, so the rotation acts on the origin-centred
                // path before the translations above move it. The shape therefore turns about its
                // own centre.
                graphics.RotateTransform(_fcurl);

                GraphicsPath drawPath = GetItiShapeGraphicsPath(m_shape, drawShapeSize, m_nRoundedSize, m_nNumberOfBorn);
                // Check marks and lines are open paths and are never filled.
                if (m_bFilled && m_shape != ItiKindShape.check1 && m_shape != ItiKindShape.check2 && m_shape != ItiKindShape.line)
                {
                    graphics.FillPath(GetItiShapeBrush(), drawPath);
                }

                if (m_bEdged == true)
                {

                    // check2 alone is the left half of an X. The mirrored check3 half is stroked
                    // with it so the pair forms the full X.
                    if (m_shape == ItiKindShape.check2)
                    {
                        GraphicsPath drawPath1 = GetItiShapeGraphicsPath(ItiKindShape.check3, drawShapeSize, m_nRoundedSize, m_nNumberOfBorn);
                        graphics.DrawPath(drawPen, drawPath1);
                        drawPath1.Dispose();
                        drawPath1 = null;
                    }

                    graphics.DrawPath(drawPen, drawPath);
                }

				drawPath.Dispose();
                drawPath = null;
            }
			drawPen.Dispose();
            drawPen = null;
            graphics.EndContainer(container);
		}

		/// <summary>
		/// For lines, returns three document-space rectangles: index 0 at the start (Left, Top), 1
		/// at the end (Right, Bottom) and 2 for the rotation knob. IsMouseOnHandle relies on this
		/// order. Other shapes use the base handles.
		/// </summary>
		public override RectangleF[] GetHandlePoint()
		{
			if (m_shape != ItiKindShape.line)
				return base.GetHandlePoint();

			SizeF sizeScreenRes;

			if (ItiHankoDocument.DisplaySystemPixelUnit == false)
				sizeScreenRes = new SizeF(ItiApp.ScreenResolution.X / 72f * ItiApp.HankoDlg.Document.m_fZoom, ItiApp.ScreenResolution.Y / 72f * ItiApp.HankoDlg.Document.m_fZoom);
			else
				sizeScreenRes = new SizeF(ItiApp.HankoDlg.Document.m_fZoom, ItiApp.HankoDlg.Document.m_fZoom);

			PointF ptCenter = _ptfcenter;
			SizeF sizeShape = _szfsize;
			// hSize is 4 × m_nTrackPointOffset / zoom on each side; for example, offset 4 at zoom
			// 1 gives a 16-unit square.
			float fHandleSize = m_nTrackPointOffset / ItiApp.HankoDlg.Document.m_fZoom;
			fHandleSize *= 2f;
			SizeF hSize = new SizeF(2 * fHandleSize, 2 * fHandleSize);
			float fLine = Convert.ToSingle(Math.Sqrt(sizeShape.Width * sizeShape.Width / 4 + sizeShape.Height * sizeShape.Height / 4));
			float angle = Convert.ToSingle(Math.Atan2(_szfsize.Height, _szfsize.Width));
			float curl = Convert.ToSingle(((double)_fcurl) * Math.PI / 180);

			RectangleF rt = _Position;
			ptCenter = new PointF((rt.Left + rt.Right) / 2, (rt.Top + rt.Bottom) / 2);
			// The knob lies on the perpendicular to the line, RotateHeight / zoom from the
			// midpoint, at the midpoint minus (cos, sin) of Curl + 90°. For Curl 0 that is (cx, cy
			// − RotateHeight / zoom), straight above a horizontal line. From here fHandleSize is
			// the raw offset, so each square starts one offset (1.5 for the knob) up and left of
			// its point.
			curl = Convert.ToSingle((Curl + 90) * Math.PI / 180);
			fHandleSize = m_nTrackPointOffset;
			RectangleF[] rectHnadle = {
										  new RectangleF(new PointF(rt.Left - fHandleSize, rt.Top - fHandleSize), hSize),
										  new RectangleF(new PointF(rt.Right - fHandleSize, rt.Bottom - fHandleSize), hSize),
										  new RectangleF(new PointF(ptCenter.X - Convert.ToSingle(RotateHeight / ItiApp.HankoDlg.Document.m_fZoom * Math.Cos(curl)) - 1.5f * fHandleSize, ptCenter.Y - Convert.ToSingle(RotateHeight / ItiApp.HankoDlg.Document.m_fZoom * Math.Sin(curl)) - 1.5f * fHandleSize), new SizeF(6f * fHandleSize, 6f * fHandleSize))
										  };

			return rectHnadle;
		}
		/// <summary>
		/// Nothing is drawn for a selected shape in mid-move unless it is being copied, nor for
		/// kind none; non-lines use the base outline. For lines the handles are rebuilt here in
		/// screen pixels instead of being taken from GetHandlePoint.
		/// </summary>
		public override void DrawOutline(object sender, Graphics graphics)
		{
            if ((!rtOldRegion.Location.IsEmpty || !rtOldRegion.Size.IsEmpty) && SetSelection && !SetCopying)
                return;

			Pen outLinePen = new Pen(Color.FromArgb(255, 147, 147, 147));
			if (m_shape == ItiKindShape.none)
				return;

			if (m_shape != ItiKindShape.line)
			{
				base.DrawOutline(sender, graphics);
				return;
			}

			// The current transform is saved because the workspace offset is added to it. It is
			// restored on both exits.
			Matrix m = graphics.Transform;
			graphics.TranslateTransform(ItiApp.HankoDlg.WorkspaceLocation.X, ItiApp.HankoDlg.WorkspaceLocation.Y);
			graphics.SmoothingMode = SmoothingMode.HighQuality;

			SizeF sizeScreenRes;
			// Converts document units to screen pixels: screen DPI / 72 × zoom when the document
			// works in points, or zoom alone in pixel mode. For example, 96 DPI at zoom 1 gives
			// 1.333.
			if (ItiHankoDocument.DisplaySystemPixelUnit == false)
				sizeScreenRes = new SizeF(ItiApp.ScreenResolution.X / 72f * ItiApp.HankoDlg.Document.m_fZoom, ItiApp.ScreenResolution.Y / 72f * ItiApp.HankoDlg.Document.m_fZoom);
			else
				sizeScreenRes = new SizeF(ItiApp.HankoDlg.Document.m_fZoom, ItiApp.HankoDlg.Document.m_fZoom);

			PointF ptCenter = new PointF((_ptfcenter.X + ItiApp.HankoDlg.Document.BackgroundImage.Width / 2) * sizeScreenRes.Width, (_ptfcenter.Y + ItiApp.HankoDlg.Document.BackgroundImage.Height / 2) * sizeScreenRes.Height);
			SizeF sizeShape = new SizeF(_szfsize.Width * sizeScreenRes.Width, _szfsize.Height * sizeScreenRes.Height);
			float fHandleSize = m_nTrackPointOffset;
			SizeF hSize = new SizeF(2 * fHandleSize, 2 * fHandleSize);
			// Each coordinate is shifted by half the background image, since the document origin
			// is the image centre, and then scaled. For example, Left 0 with a 600-wide image
			// gives (0 + 300) × 1.333 = 400.
			RectangleF rtRegion = new RectangleF((_Position.Left + ItiApp.HankoDlg.Document.BackgroundImage.Width / 2) * sizeScreenRes.Width, (_Position.Top + ItiApp.HankoDlg.Document.BackgroundImage.Height / 2) * sizeScreenRes.Height, _Position.Width * sizeScreenRes.Width, _Position.Height * sizeScreenRes.Height);
			RectangleF[] rectHnadle = null;
			float fLine = Convert.ToSingle(Math.Sqrt(sizeShape.Width * sizeShape.Width / 4 + sizeShape.Height * sizeShape.Height / 4));
			float angle = Convert.ToSingle(Math.Atan2(_szfsize.Height, _szfsize.Width));
			float curl = Convert.ToSingle(((double)_fcurl) * Math.PI / 180);

			ptCenter = new PointF((rtRegion.Left + rtRegion.Right) / 2, (rtRegion.Top + rtRegion.Bottom) / 2);
			// The angle is recomputed from the screen rectangle instead of read from Curl, so
			// different X and Y scales are reflected. It is then turned by 90° to point at the
			// knob.
			curl = Convert.ToSingle((Math.Atan2(rtRegion.Bottom - rtRegion.Top, rtRegion.Right - rtRegion.Left) * 180 / Math.PI + 360) % 360);
			curl = Convert.ToSingle((curl + 90) * Math.PI / 180);
			// Four handles: start, end, midpoint, and a knob 3 offsets wide. The knob is placed
			// RotateHeight × scale / zoom from the midpoint, which is RotateHeight pixels in pixel
			// mode.
			rectHnadle = new RectangleF[] 
										{
											new RectangleF(new PointF(rtRegion.Left - fHandleSize, rtRegion.Top - fHandleSize), hSize), 
											new RectangleF(new PointF(rtRegion.Right - fHandleSize, rtRegion.Bottom - fHandleSize), hSize),
										   new RectangleF(new PointF(ptCenter.X - fHandleSize, ptCenter.Y- fHandleSize), hSize),
                                            new RectangleF(new PointF(ptCenter.X - Convert.ToSingle(RotateHeight * sizeScreenRes.Width / ItiApp.HankoDlg.Document.m_fZoom * Math.Cos(curl)) - 1.5f * fHandleSize, ptCenter.Y - Convert.ToSingle(RotateHeight * sizeScreenRes.Height / ItiApp.HankoDlg.Document.m_fZoom * Math.Sin(curl)) - 1.5f * fHandleSize), new SizeF(3f * fHandleSize, 3f * fHandleSize))
										};

			// While copying, a plain grey line is drawn between handle positions as a preview and
			// the method returns early.
			if (SetCopying)
			{
				PointF ptFrom = new PointF(rectHnadle[0].Left + rectHnadle[0].Width / 2, rectHnadle[0].Top + rectHnadle[0].Height / 2);
				PointF ptTo = new PointF(rectHnadle[1].Right + rectHnadle[1].Width / 2, rectHnadle[1].Bottom + rectHnadle[1].Height / 2);
				graphics.DrawLine(outLinePen, ptFrom, ptTo);
				graphics.Transform = m;
				return;
			}
			else
			{
				// The rotation stem and yellow knob appear only when this is the sole selected
				// object.
				if (ItiApp.HankoDlg.View.SelctedObjectAll.Count == 1)
				{
					graphics.DrawLine(outLinePen, rectHnadle[2].Left + rectHnadle[2].Width / 2, rectHnadle[2].Top + rectHnadle[2].Height / 2, rectHnadle[3].Left + rectHnadle[3].Width / 2, rectHnadle[3].Top + rectHnadle[3].Height / 2);
					graphics.FillEllipse(Brushes.Yellow, rectHnadle[3]);
					graphics.DrawEllipse(outLinePen, rectHnadle[3]);
				}
			}

			outLinePen.Dispose();
			graphics.Transform = m;
		}

		/// <summary>
		/// Hit-tests a 1×1 rectangle at the mouse against GetHandlePoint in the order start, end,
		/// knob, so an endpoint overlapping the knob wins. Non-lines defer to the base class.
		/// </summary>
		public override ItiEnumResize IsMouseOnHandle(PointF ptMouseLocation, ref Cursor cursor)
		{
			if (m_shape != ItiKindShape.line)
				return base.IsMouseOnHandle(ptMouseLocation, ref cursor);

			RectangleF rectMouse = new RectangleF(ptMouseLocation, new SizeF(1, 1));
			RectangleF[] rectHandle = GetHandlePoint();

			// As a side effect, the stored angle is folded toward [0, 360); for example, −30
			// becomes 330 and 725 becomes 5.
			_fcurl = _fcurl < 0 ? _fcurl + 360 : _fcurl;
			_fcurl = _fcurl >= 360 ? _fcurl % 360 : _fcurl;

			// The view's m_itiRealResizePos is reset to none on every line hit test, whatever is
			// returned.
			ItiApp.HankoDlg.View.m_itiRealResizePos = ItiEnumResize.none;

			if (rectMouse.IntersectsWith(rectHandle[0]))
			{
				cursor = Cursors.SizeAll;
				// The diagonal cursor follows the handle's quadrant around the centre: down-right
				// or up-left gives NWSE, and the other two give NESW. A handle level with the
				// centre on either axis keeps SizeAll.
				if (rectHandle[0].X > _ptfcenter.X && rectHandle[0].Y > _ptfcenter.Y)
				{ cursor = Cursors.SizeNWSE; }
				else if (rectHandle[0].X < _ptfcenter.X && rectHandle[0].Y < _ptfcenter.Y)
				{ cursor = Cursors.SizeNWSE; }
				else if (rectHandle[0].X > _ptfcenter.X && rectHandle[0].Y < _ptfcenter.Y)
				{ cursor = Cursors.SizeNESW; }
				else if (rectHandle[0].X < _ptfcenter.X && rectHandle[0].Y > _ptfcenter.Y)
				{ cursor = Cursors.SizeNESW; }

				return ItiEnumResize.resizeLeftTop;
			}

			if (rectMouse.IntersectsWith(rectHandle[1]))
			{
				cursor = Cursors.SizeAll;
				if (rectHandle[1].X > _ptfcenter.X && rectHandle[1].Y > _ptfcenter.Y)
				{ cursor = Cursors.SizeNWSE; }
				else if (rectHandle[1].X < _ptfcenter.X && rectHandle[1].Y < _ptfcenter.Y)
				{ cursor = Cursors.SizeNWSE; }
				else if (rectHandle[1].X > _ptfcenter.X && rectHandle[1].Y < _ptfcenter.Y)
				{ cursor = Cursors.SizeNESW; }
				else if (rectHandle[1].X < _ptfcenter.X && rectHandle[1].Y > _ptfcenter.Y)
				{ cursor = Cursors.SizeNESW; }

				return ItiEnumResize.resizeRightBottom;
			}

			//Rotate resize
			if (rectMouse.IntersectsWith(rectHandle[2]) && m_bIsSelecting == true)
			{
				// The knob responds only while m_bIsSelecting is true. The cursor falls back to
				// SizeAll when MainFrame.m_cursorRotate is null.
				cursor = MainFrame.m_cursorRotate != null ? MainFrame.m_cursorRotate : Cursors.SizeAll;

				return ItiEnumResize.resizeRotate;
			}

			cursor = Cursors.Default;
			return ItiEnumResize.none;
		}


        /// <summary>
        /// 주어진 도형 정보를 해독하여 각각의 변수에 대입한다.
        /// </summary>
        /// <param name="strItiRect">ItiRect XML 문자열</param>
        /// <returns>해독 성공여부</returns>
        public override bool ParsingItiXML(string strItiRect)
		{
			// Both invert flags default to false, so a line with no PosW_Invert_BJY or
			// PosH_Invert_BJY tag is mirrored on that axis after parsing.
			bool bRightRotateX = false, bRightRotateY = false;
			int nPos = -1;

			try
			{
				// Unknown tags are ignored.
				ItiObjectGeometry.ParseItiXml(strItiRect, (rectProperty, rectValue) =>
				{
					// Tags are applied as they arrive, so order matters where one tag reads
					// another's result. m_ptRound clamps against the size set by m_fWidth and
					// m_fHeight earlier in the text.
					switch (rectProperty)
					{
						// m_curPos is "x,y,cx,cy" as integers. Negative extents are made positive
						// and the centre is derived from the result; for example, "10,20,-30,40"
						// gives a 30×40 rectangle at (10, 20) centred at (25, 40).
						case "m_curPos":
							{
								nPos = rectValue.IndexOf(",");
								int x = Convert.ToInt32(rectValue.Substring(0, nPos));
								int nPos1 = rectValue.IndexOf(",", nPos + 1);
								int y = Convert.ToInt32(rectValue.Substring(nPos + 1, nPos1 - nPos - 1));
								int nPos2 = rectValue.IndexOf(",", nPos1 + 1);
								int cx = Convert.ToInt32(rectValue.Substring(nPos1 + 1, nPos2 - nPos1 - 1));
								int cy = Convert.ToInt32(rectValue.Substring(nPos2 + 1, rectValue.Length - nPos2 - 1));
								_Position = new Rectangle(new Point(x, y), new Size(Math.Abs(cx), Math.Abs(cy)));
								_ptfcenter = new PointF(_Position.Left + _Position.Width / 2, _Position.Top + _Position.Height / 2); 
							}
							break;
						case "PosW_Invert_BJY":
							bRightRotateX = (Convert.ToInt32(rectValue) == 1);
							break;
						case "PosH_Invert_BJY":
							bRightRotateY = (Convert.ToInt32(rectValue) == 1);
							break;
						// The stored shape number is one lower than the ItiKindShape value it maps
						// to.
						case "m_nShape":
							m_shape = (ItiKindShape)(Convert.ToInt32(rectValue) + 1);
							break;
						case "m_fHeight":
							_szfsize = new SizeF(_szfsize.Width, Convert.ToSingle(rectValue));
							break;
						case "m_fWidth":
							_szfsize = new SizeF(Convert.ToSingle(rectValue), _szfsize.Height);
							break;
						// The value holds two "x,y" points inside <m_realRect0> and <m_realRect1>
						// tags, and 13 is the length of an opening tag. Text already read is
						// removed so later searches start past it. The angle is the direction from
						// the first point to the second plus 180°: (0,0) to (10,10) is 45°, stored
						// as 225.
						case "m_realRect":
							{
								PointF ptRPoint1 = new PointF();
								PointF ptRPoint2 = new PointF();

								int nPos1 = rectValue.IndexOf("<m_realRect0>") + 13;
								int nPos2 = rectValue.IndexOf(",", nPos1 + 1);
								string strP1 = rectValue.Substring(nPos1, nPos2 - nPos1);
								ptRPoint1.X = Convert.ToSingle(strP1);
								rectValue = rectValue.Remove(0, nPos2 + 1);
								int nPos3 = rectValue.IndexOf("</m_realRect0>");
								string strP2 = rectValue.Substring(0, nPos3);
								ptRPoint1.Y = Convert.ToSingle(strP2);
								rectValue = rectValue.Remove(0, nPos3);

								nPos1 = rectValue.IndexOf("<m_realRect1>") + 13;
								nPos2 = rectValue.IndexOf(",", nPos1 + 1);
								string strP3 = rectValue.Substring(nPos1, nPos2 - nPos1);
								ptRPoint2.X = Convert.ToSingle(strP3);
								rectValue = rectValue.Remove(0, nPos2 + 1);
								nPos3 = rectValue.IndexOf("</m_realRect1>");
								string strP4 = rectValue.Substring(0, nPos3);
								ptRPoint2.Y = Convert.ToSingle(strP4);

								_fcurl = Convert.ToSingle(180 + Math.Atan2((ptRPoint2.Y - ptRPoint1.Y), (ptRPoint2.X - ptRPoint1.X)) * 180 / Math.PI) % 360;
							}
							break;
						// Only the X component is used. It becomes the corner size, clamped to [0,
						// half the shorter side]; for example, size 100×40 with X 30 gives min(20,
						// 50, 30) = 20.
						case "m_ptRound":
							nPos = rectValue.IndexOf(",");
							float ptXRound = Convert.ToSingle(rectValue.Substring(0, nPos));
							float ptYRound = Convert.ToSingle(rectValue.Substring(nPos + 1, rectValue.Length - nPos - 1));
							m_nRoundedSize = Convert.ToInt32(Math.Min(_szfsize.Height / 2, Math.Min(_szfsize.Width / 2, Math.Max(0, ptXRound))));
							break;
						case "m_nVertex":
							m_nNumberOfBorn = Convert.ToInt32(rectValue);
							break;
						// m_logpen is "R,G,B,widthX,widthY,dashed". The colour becomes opaque, the
						// width becomes the larger of the two and at least 1, and any non-zero
						// dash value turns dashing on.
						case "m_logpen":
							nPos = rectValue.IndexOf(",");
							int nColorR = Convert.ToInt32(rectValue.Substring(0, nPos));
							int nPos1_7 = rectValue.IndexOf(",", nPos + 1);
							int nColorG = Convert.ToInt32(rectValue.Substring(nPos + 1, nPos1_7 - nPos - 1));
							int nPos2_7 = rectValue.IndexOf(",", nPos1_7 + 1);
							int nColorB = Convert.ToInt32(rectValue.Substring(nPos1_7 + 1, nPos2_7 - nPos1_7 - 1));
							int nPos3_7 = rectValue.IndexOf(",", nPos2_7 + 1);
							float nWidthX = Convert.ToSingle(rectValue.Substring(nPos2_7 + 1, nPos3_7 - nPos2_7 - 1));
							int nPos4_7 = rectValue.IndexOf(",", nPos3_7 + 1);
							float nWidthY = Convert.ToSingle(rectValue.Substring(nPos3_7 + 1, nPos4_7 - nPos3_7 - 1));
							int nIsDashedLine = Convert.ToInt32(rectValue.Substring(nPos4_7 + 1, rectValue.Length - nPos4_7 - 1));

							m_colorPen = Color.FromArgb(255, nColorR, nColorG, nColorB);
							m_fPenWidth = Math.Max(1f, Math.Max(nWidthX, nWidthY));
							m_bDashLine = (nIsDashedLine == 0) ? false : true;
							break;
						// m_logbrush is "R,G,B,hatch,flag". Hatch −1 or lower maps to solid
						// pattern 0, and 0 to 5 map to patterns 1 to 6; for example, 2 becomes 3,
						// ForwardDiagonal. A flag of exactly 1 leaves the shape unfilled.
						case "m_logbrush":
							nPos = rectValue.IndexOf(",");
							nColorR = Convert.ToInt32(rectValue.Substring(0, nPos));
							nPos1_7 = rectValue.IndexOf(",", nPos + 1);
							nColorG = Convert.ToInt32(rectValue.Substring(nPos + 1, nPos1_7 - nPos - 1));
							nPos2_7 = rectValue.IndexOf(",", nPos1_7 + 1);
							nColorB = Convert.ToInt32(rectValue.Substring(nPos1_7 + 1, nPos2_7 - nPos1_7 - 1));
							nPos3_7 = rectValue.IndexOf(",", nPos2_7 + 1);
							int nHachStyle = Convert.ToInt32(rectValue.Substring(nPos2_7 + 1, nPos3_7 - nPos2_7 - 1));
							nIsDashedLine = Convert.ToInt32(rectValue.Substring(nPos3_7 + 1, rectValue.Length - nPos3_7 - 1));

							m_colorBrush = Color.FromArgb(255, nColorR, nColorG, nColorB);
							m_nFillPattern = Math.Max(0, nHachStyle + 1);
							m_bFilled = (nIsDashedLine == 1) ? false : true;
							break;
						case "m_bOutline":
							m_bEdged = (Convert.ToInt32(rectValue) == 0) ? false : true;
							break;
						case "m_bDashLine":
							m_bDashLine = (Convert.ToInt32(rectValue) == 0) ? false : true;
							break;
						case "m_nDashLength":
							m_fDash1 = Convert.ToSingle(rectValue);
							break;
						case "m_nDashGap":
							m_fDash2 = Convert.ToSingle(rectValue);
							break;
						case "m_nLineSizeEnd":
							m_fSizeEndPt = Convert.ToSingle(rectValue);
							break;
						case "m_nLineSizeStart":
							m_fSizeBeginPt = Convert.ToSingle(rectValue);
							break;
						case "m_nLineStyleEnd":
							m_nLineStyleEnd = Convert.ToInt32(rectValue);
							break;
						case "m_nLineStyleStart":
							m_nLineStyleBegin = Convert.ToInt32(rectValue);
							break;
					}

				});
			}
			catch (System.Exception e)
			{
				// Any conversion or substring error ends parsing: it is logged and false is
				// returned, and the fields assigned before the error keep their values.
				Selnodor.ItiApp.WriteBJYLogFile(e.ToString());
				return false;
			}
			// Without its invert flag a line is mirrored on that axis, making the signed width or
			// height negative. For example, (10, 20, 30, 40) without PosW_Invert_BJY becomes X 40,
			// width −30, so the line runs from x 40 to x 10.
			if (m_shape == ItiKindShape.line)
			{
				if (bRightRotateX == false)
					_Position = new RectangleF(_Position.Right, _Position.Top, -_Position.Width, _Position.Height);		//pos invert에 대한 계산
				if (bRightRotateY == false)
					_Position = new RectangleF(_Position.Left, _Position.Bottom, _Position.Width, -_Position.Height);
			}

			// Non-lines are rejected if the rectangle has a width or height of zero or less, the
			// kind is none, the size is zero, or the centre is exactly (0, 0).
			if (m_shape != ItiKindShape.line)
			{
				if (_Position.IsEmpty || m_shape == ItiKindShape.none || _szfsize.IsEmpty || _ptfcenter.IsEmpty)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Non-lines use the base class, and lines act only when nIsMovingMode is 2. Every call
		/// works from a snapshot taken on the first call of a drag, so ptMove is the total offset
		/// from the mouse-down point rather than one step.
		/// </summary>
		public override void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
		{
			if (m_shape != ItiKindShape.line)
			{
				base.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, nIsMovingMode);
				return;
			}

			if (nIsMovingMode != 2)//moving
				return;

			PointF ptMove = new PointF(ptMousePoint.X - ptMouseDown.X, ptMousePoint.Y - ptMouseDown.Y);
			PointF ptMoveReverse = new PointF(ptMouseDown.X - ptMousePoint.X, ptMouseDown.Y - ptMousePoint.Y);

			float fLine = 0;
			RectangleF rtMoveNew = new RectangleF();
			rtMoveNew.X = 0; rtMoveNew.Y = 0; rtMoveNew.Width = 0; rtMoveNew.Height = 0;
            // The snapshot is taken only while rtOldPos is empty. Later calls in the same drag
            // reuse rtOldRegion as their base.
            if (rtOldPos.Location.IsEmpty && rtOldPos.Size.IsEmpty)
            {
                rtOldPos = new RectangleF(new PointF(_ptfcenter.X, _ptfcenter.Y), _szfsize);
                fOldAngle = _fcurl;

                rtOldRegion = _Position;
            }

			PointF ptCenter = new PointF((_Position.Left + _Position.Right) / 2, (_Position.Top + _Position.Bottom) / 2);
			// Positions are kept within [−W/2, 3W/2] horizontally and [−H/2, 3H/2] vertically,
			// where W and H are the background image size. For example, an 800-wide image allows
			// −400 to 1200.
			RectangleF rectRegionTemp = new RectangleF(0, 0, (float)m_pDocument.BackgroundImage.Width, (float)m_pDocument.BackgroundImage.Height);
			RectangleF rectMoveResize = new RectangleF();
			// The snapshot-time slope |height / width|, kept when Shift is held during an endpoint
			// drag.
			float fRatio = Math.Abs((float)_Position.Height / (float)_Position.Width);
			float fCurrentRatio = 1f;
			bool bIsCenteredRotate = false;
			bool bShapeOver = false;

			switch (m_itiResizeState)
			{
				// Dragging the start moves Left and Top by the offset and shrinks the size by the
				// same amount, so the snapshot's end point (Right, Bottom) stays put.
				case ItiEnumResize.resizeLeftTop:
					{
						bIsCenteredRotate = true;
						rectMoveResize = rtOldRegion;
						rectMoveResize.Location = new PointF(rectMoveResize.Location.X + ptMove.X, rectMoveResize.Location.Y + ptMove.Y);
						rectMoveResize.Size = new SizeF(rectMoveResize.Width + ptMoveReverse.X, rectMoveResize.Height + ptMoveReverse.Y);

						rtMoveNew.Location = new PointF(rectMoveResize.Left, rectMoveResize.Top);
						rtMoveNew = new RectangleF(rtMoveNew.X, rtMoveNew.Y, rectMoveResize.Right - rtMoveNew.X, -rtMoveNew.Y + rectMoveResize.Bottom);

						// Shift keeps the original slope by cutting back the axis that grew
						// relatively more. For example, a 100×50 snapshot (ratio 0.5) dragged to
						// 80×60 (ratio 0.75) gets height 80 × 0.5 = 40, and the start is
						// re-anchored from the fixed end point.
						if (!(Control.ModifierKeys == Keys.Shift && rtMoveNew.Width != 0))
							break;

						if (Region.Width == 0) break;

						fCurrentRatio = Math.Abs(rtMoveNew.Height / rtMoveNew.Width);
						if (fCurrentRatio < fRatio)
						{
							if (fRatio != 0)
								rtMoveNew.Width = Math.Abs(rtMoveNew.Height) / fRatio * Math.Sign(rtMoveNew.Width);
						}
						else
						{
							rtMoveNew.Height = Math.Abs(rtMoveNew.Width) * fRatio * Math.Sign(rtMoveNew.Height);
						}
						rtMoveNew.Location = new PointF(rtOldRegion.Right - rtMoveNew.Width, rtOldRegion.Bottom - rtMoveNew.Height);
					}
					break;
				// Dragging the end grows the size by the offset from the fixed start (Left, Top).
				// Shift constrains the slope as for the start, anchored at the snapshot's start.
				case ItiEnumResize.resizeRightBottom:
					{
						bIsCenteredRotate = true;
						rectMoveResize = rtOldRegion;
						rectMoveResize.Size = new SizeF(rectMoveResize.Width + ptMove.X, rectMoveResize.Height + ptMove.Y);

						rtMoveNew.Location = new PointF(rectMoveResize.Right, rectMoveResize.Bottom);
						rtMoveNew = new RectangleF(rectMoveResize.Left, rectMoveResize.Top, rtMoveNew.X - rectMoveResize.Left, rtMoveNew.Y - rectMoveResize.Top);

						if (!(Control.ModifierKeys == Keys.Shift && rtMoveNew.Width != 0))
							break;

						if (Region.Width == 0) break;

						fCurrentRatio = Math.Abs(rtMoveNew.Height / rtMoveNew.Width);

						if (fCurrentRatio < fRatio)
						{
							if (fRatio != 0)
								rtMoveNew.Width = Math.Abs(rtMoveNew.Height) / fRatio * Math.Sign(rtMoveNew.Width);
						}
						else
						{
							rtMoveNew.Height = Math.Abs(rtMoveNew.Width) * fRatio * Math.Sign(rtMoveNew.Height);
						}
						rtMoveNew.Location = new PointF(rtOldRegion.Left, rtOldRegion.Top);
					}
					break;
				// The mouse angle is measured clockwise from straight up as atan2(dx, −dy), so a
				// mouse directly right of the midpoint gives 90. The knob sits at Curl + 90° (see
				// GetHandlePoint), so setting Curl to this angle keeps the knob under the cursor:
				// Curl 90 makes the line vertical and puts the knob to the right.
				case ItiEnumResize.resizeRotate:
					{
						fLine = Convert.ToSingle(Math.Atan2(ptMousePoint.X - ptCenter.X, -ptMousePoint.Y + ptCenter.Y) * 180 / Math.PI);
						if (Control.ModifierKeys == Keys.Shift)
						{
							// Shift snaps to 15° steps. Convert.ToInt32 rounds to nearest with
							// ties to even, so 52° gives 3.47, which rounds to 3, giving 45°.
							fLine = Convert.ToInt32(fLine / 15) * 15;
						}
						float oldCurl = Curl;
						Curl = fLine;

                        // If the rotated line reaches past the limits, its old angle is restored.
                        // Between 0° and 180° the line points down, so Top and Bottom are in
                        // order; otherwise the height is negative and Top + Height is the upper
                        // end. The X checks work the same way between 90° and 270°.
                        RectangleF temp = Region;
						if ((Curl > 0 && Curl < 180) && ((temp.Top < -rectRegionTemp.Height * 1 / 2 || temp.Bottom > rectRegionTemp.Height * 3 / 2)))
						{
							bShapeOver = true;
						}
                        temp = Region;
						if ((Curl > 180 && Curl < 360) && ((temp.Top + Region.Height < -rectRegionTemp.Height * 1 / 2 || temp.Top > rectRegionTemp.Height * 3 / 2)))
						{
							bShapeOver = true;
						}

                        temp = Region;
						if ((Curl > 90 && Curl < 270) && ((temp.Left + Region.Width < -rectRegionTemp.Width * 1 / 2 || temp.Left > rectRegionTemp.Width * 3 / 2)))
						{
							bShapeOver = true;
						}
                        temp = Region;
						if ((Curl < 90 || Curl > 270) && ((temp.Left < -rectRegionTemp.Width * 1 / 2 || temp.Right > rectRegionTemp.Width * 3 / 2)))
						{
							bShapeOver = true;
						}

						if (bShapeOver)
						{
							Curl = oldCurl;
						}
					}
					// The Curl setter has already rebuilt _Position, so rotation skips the final
					// Region assignment.
					return;
				// A move shifts the whole snapshot, and a line that would leave the limits is slid
				// back without changing its length. For example, with an 800-wide image and Curl
				// 0, Left 1100 with width 200 gives Right 1300, so X drops by 100 to 1000.
				default:
					rtMoveNew = rtOldRegion;
					if (Control.ModifierKeys == Keys.Shift)
					{
						// With Shift only the larger axis of the move is kept. Equal magnitudes
						// zero X, so the line moves vertically.
						ptMove.X = (Math.Abs(ptMove.X) > Math.Abs(ptMove.Y)) ? ptMove.X : 0;
						ptMove.Y = (Math.Abs(ptMove.Y) > Math.Abs(ptMove.X)) ? ptMove.Y : 0;
					}
					rtMoveNew.Offset(ptMove);

					// For 90 < Curl < 270 the width is negative, so Left + Width is the leftmost x
					// and Left is the rightmost. At other angles Left and Right are used as they
					// are.
					if (Curl > 90 && Curl < 270)//90보다 크고 270보다 작으면 
					{
						if (rtMoveNew.Left + rtMoveNew.Width < -rectRegionTemp.Width * 1 / 2)
						{
							rtMoveNew.X = rtMoveNew.X + (-rectRegionTemp.Width * 1 / 2 - (rtMoveNew.Left + rtMoveNew.Width));
						}
						if (rtMoveNew.Left > rectRegionTemp.Width * 3 / 2)
						{
							rtMoveNew.X = rtMoveNew.X - (rtMoveNew.Left - rectRegionTemp.Width * 3 / 2);
						}
					}
					else
					{
						if (rtMoveNew.Left < -rectRegionTemp.Width * 1 / 2)
						{
							rtMoveNew.X = rtMoveNew.X + (-rectRegionTemp.Width * 1 / 2 - rtMoveNew.Left);
						}
						if (rtMoveNew.Right > rectRegionTemp.Width * 3 / 2)
						{
							rtMoveNew.X = rtMoveNew.X - (rtMoveNew.Right - rectRegionTemp.Width * 3 / 2);
						}
					}
					// The same applies vertically: outside (0, 180) the height is negative, so Top
					// + Height is the upper end.
					if (Curl > 0 && Curl < 180)
					{
						if (rtMoveNew.Top < -rectRegionTemp.Height * 1 / 2)
						{
							rtMoveNew.Y = rtMoveNew.Y + (-rectRegionTemp.Height * 1 / 2 - (rtMoveNew.Top));
						}
						if (rtMoveNew.Bottom > rectRegionTemp.Height * 3 / 2)
						{
							rtMoveNew.Y = rtMoveNew.Y - (rtMoveNew.Bottom - rectRegionTemp.Height * 3 / 2);
						}
					}
					else
					{
						if (rtMoveNew.Top + rtMoveNew.Height < -rectRegionTemp.Height * 1 / 2)
						{
							rtMoveNew.Y = rtMoveNew.Y + (-rectRegionTemp.Height * 1 / 2 - (rtMoveNew.Top + rtMoveNew.Height));
						}
						if (rtMoveNew.Top > rectRegionTemp.Height * 3 / 2)
						{
							rtMoveNew.Y = rtMoveNew.Y - (rtMoveNew.Top - rectRegionTemp.Height * 3 / 2);
						}
					}
					break;
			}

			// Endpoint drags are clamped by trimming rather than sliding: the edge past the limit
			// is pulled back and the width or height shrinks by the same amount, leaving the other
			// end in place. For example, a start dragged to Left −450 with limit −400 gets X −400
			// and its width reduced by 50.
			if (bIsCenteredRotate)
			{
				if (Curl > 90 && Curl < 270)//90보다 크고 270보다 작으면 
				{
					if (rtMoveNew.Left + rtMoveNew.Width < -rectRegionTemp.Width * 1 / 2)
					{
						fLine = -rectRegionTemp.Width * 1 / 2 - (rtMoveNew.Left + rtMoveNew.Width);
						rtMoveNew.Width = rtMoveNew.Width + fLine;
					}
					if (rtMoveNew.Left > rectRegionTemp.Width * 3 / 2)
					{
						fLine = rtMoveNew.Left - rectRegionTemp.Width * 3 / 2;
						rtMoveNew.X = rtMoveNew.X - fLine;
						rtMoveNew.Width = rtMoveNew.Width + fLine;
					}
				}
				else
				{
					if (rtMoveNew.Left < -rectRegionTemp.Width * 1 / 2)
					{
						fLine = -rectRegionTemp.Width * 1 / 2 - rtMoveNew.Left;
						rtMoveNew.X = rtMoveNew.X + fLine;
						rtMoveNew.Width = rtMoveNew.Width - fLine;
					}
					if (rtMoveNew.Right > rectRegionTemp.Width * 3 / 2)
					{
						fLine = rtMoveNew.Right - rectRegionTemp.Width * 3 / 2;
						rtMoveNew.Width = rtMoveNew.Width - fLine;
					}
				}
				if (Curl > 0 && Curl < 180)
				{
					if (rtMoveNew.Top < -rectRegionTemp.Height * 1 / 2)
					{
						fLine = -rectRegionTemp.Height * 1 / 2 - rtMoveNew.Top;
						rtMoveNew.Y = rtMoveNew.Y + fLine;
						rtMoveNew.Height = rtMoveNew.Height - fLine;
					}
					if (rtMoveNew.Bottom > rectRegionTemp.Height * 3 / 2)
					{
						fLine = rtMoveNew.Bottom - rectRegionTemp.Height * 3 / 2;
						rtMoveNew.Height = rtMoveNew.Height - fLine;
					}
				}
				else
				{
					if (rtMoveNew.Top + rtMoveNew.Height < -rectRegionTemp.Height * 1 / 2)
					{
						fLine = -rectRegionTemp.Height * 1 / 2 - (rtMoveNew.Top + rtMoveNew.Height);
						rtMoveNew.Height = rtMoveNew.Height + fLine;
					}
					if (rtMoveNew.Top > rectRegionTemp.Height * 3 / 2)
					{
						fLine = rtMoveNew.Top - rectRegionTemp.Height * 3 / 2;
						rtMoveNew.Y = rtMoveNew.Y - fLine;
						rtMoveNew.Height = rtMoveNew.Height + fLine;
					}
				}
			}

			Region = rtMoveNew;
		}

		#region operators
		/// <summary>
		/// Always reports shapes as different.
		/// </summary>
		public override bool IsEquals(ItiHankoDrawObject itiObj)
		{
			return false;
		}
		#endregion
		#region public functions
		/// <summary>
		/// Maps the path points through the graphics' current world transform into page space and
		/// returns their bounding box, rounded with Convert.ToInt32 (ties to even). Width comes
		/// from the unrounded difference, so left 1.5 and right 4.5 give X 2 and width 3. On any
		/// failure the error is logged and _Position is returned.
		/// </summary>
		public RectangleF MeasureItiShapeRegion(Graphics graphics, GraphicsPath grppathDrawSahpe)
		{
			PointF[] ptdrawShapes;

			try
			{
				ptdrawShapes = grppathDrawSahpe.PathPoints;
				graphics.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, ptdrawShapes);
				float fleft = float.MaxValue, fright = float.MinValue, ftop = float.MaxValue, fbottom = float.MinValue;

				foreach (PointF ptdrawShape in ptdrawShapes)
				{
					fleft = Math.Min(ptdrawShape.X, fleft);
					fright = Math.Max(ptdrawShape.X, fright);
					ftop = Math.Min(ptdrawShape.Y, ftop);
					fbottom = Math.Max(ptdrawShape.Y, fbottom);
				}

				return new Rectangle(Convert.ToInt32(fleft), Convert.ToInt32(ftop), Convert.ToInt32(fright - fleft), Convert.ToInt32(fbottom - ftop));
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
			return _Position;
		}

		public Brush GetItiShapeBrush()
		{
			return CreateItiShapeBrush(m_bFilled, m_nFillPattern, m_colorBrush);
		}

		/// <summary>
		/// Fill brush of a shape; also used by the form shapes (ItiShape).
		/// </summary>
		internal static Brush CreateItiShapeBrush(bool m_bFilled, int m_nFillPattern, Color m_colorBrush)
		{
			// Unfilled shapes and patterns outside 0 to 6 get the shared Brushes.White, which must
			// not be disposed; every other case returns a new brush that the caller owns. Hatches
			// draw m_colorBrush over white.
			Brush drawBrush = Brushes.White;
			if (m_bFilled == true)
				switch (m_nFillPattern)
				{
					case 0:
						drawBrush = new SolidBrush(m_colorBrush);
						break;
					case 1:
						drawBrush = new HatchBrush(HatchStyle.Horizontal, m_colorBrush, Color.White);
						break;
					case 2:
						drawBrush = new HatchBrush(HatchStyle.Vertical, m_colorBrush, Color.White);
						break;
					case 3:
						drawBrush = new HatchBrush(HatchStyle.ForwardDiagonal, m_colorBrush, Color.White);
						break;
					case 4:
						drawBrush = new HatchBrush(HatchStyle.BackwardDiagonal, m_colorBrush, Color.White);
						break;
					case 5:
						drawBrush = new HatchBrush(HatchStyle.Cross, m_colorBrush, Color.White);
						break;
					case 6:
						drawBrush = new HatchBrush(HatchStyle.OutlinedDiamond, m_colorBrush, Color.White);
						break;
				}
			return drawBrush;
		}

		/// <summary>
		/// For hit-testing an unfilled shape, the pen is widened: at zoom 1 or above to at least
		/// 10, and below zoom 1 to 5 / zoom whatever the real width (10 at zoom 0.5). The real
		/// m_fPenWidth is still passed for dash scaling, and zoom defaults to 1 when
		/// ItiApp.HankoDlg is null.
		/// </summary>
		public Pen GetItiShapePen(bool bIsUsedForSelect)
		{
			float penWidth = m_fPenWidth;
			if (bIsUsedForSelect == true && m_bFilled == false)
			{
				if (ItiApp.HankoDlg.Document.m_fZoom >= 1f)
				{
					penWidth = (m_fPenWidth >= 10) ? m_fPenWidth : 10;
				}
				else
				{
					penWidth = (1 / ItiApp.HankoDlg.Document.m_fZoom * 5);
				}
			}
			float zoom = 1.0f;
			if (ItiApp.HankoDlg != null)
			{
				zoom = ItiApp.HankoDlg.Document.m_fZoom;
			}
			return CreateItiShapePen(m_shape, m_colorPen, penWidth, m_fPenWidth, m_nLineStyleBegin, m_fSizeBeginPt, m_nLineStyleEnd, m_fSizeEndPt, m_bDashLine, m_fDash1, m_fDash2, zoom);
		}

		/// <summary>
		/// Pen of a shape with its line caps and dashes at the given zoom; also used by the form
		/// shapes (ItiShape). Returns null for an unknown cap style.
		/// </summary>
		internal static Pen CreateItiShapePen(ItiKindShape m_shape, Color m_colorPen, float penWidth, float m_fPenWidth, int m_nLineStyleBegin, float m_fSizeBeginPt,
			int m_nLineStyleEnd, float m_fSizeEndPt, bool m_bDashLine, float m_fDash1, float m_fDash2, float zoom)
		{
			Pen drawPen = new Pen(m_colorPen, penWidth);

			if (m_shape == ItiKindShape.line)
				switch (m_nLineStyleBegin)
				{
					// Caps are added only for lines. Style 0 keeps the default end; 1 is a filled
					// triangle with a base inset of 2; 2 is an open arrowhead built as a stroke
					// path; 3 is a notched arrow; 4 is a diamond; 5 is a circle. All are sized in
					// pen widths times WidthScale, and any other style returns null before the pen
					// is finished.
					case 0:
						break;
					case 1:
						{
							Point[] p = new Point[]{
							new Point(-1, -2),
							new Point(0, 0),
							new Point(+1, -2),
							new Point(-1, -2)
						};

							GraphicsPath d = new GraphicsPath();
							d.AddPolygon(p);

							CustomLineCap e = new CustomLineCap(d, null, LineCap.Custom, 2f);
							e.WidthScale = m_fSizeBeginPt;
							drawPen.CustomStartCap = e;
						}
						break;
					case 2:
						{
							PointF[] p ={ 
							new PointF(-2f, -4f), 
							new PointF (0f, 0f), 
							new PointF(+2f, -4f) 
						   };

							GraphicsPath d = new GraphicsPath();
							d.AddLines(p);

							CustomLineCap e = new CustomLineCap(null, d, LineCap.Triangle);
							e.WidthScale = m_fSizeBeginPt / 2.2f;
							drawPen.CustomStartCap = e;
						}
						break;
					case 3:
						{
							Point[] p ={ 
							new Point(-1, -2),
							new Point(0, 0),
							new Point(+1, -2),
							new Point(0, -1),
							new Point(-1, -2)
						   };

							GraphicsPath d = new GraphicsPath();
							d.AddPolygon(p);
							d.AddPolygon(p);

							CustomLineCap e = new CustomLineCap(d, null, LineCap.Custom, 1f);
							e.WidthScale = m_fSizeBeginPt;
							drawPen.CustomStartCap = e;
						}
						break;
					case 4:
						{
							Point[] p = new Point[]{
							new Point(-1, -1),
							new Point(0, 0),
							new Point(+1, -1),
							new Point(0, -2),
							new Point(-1, -1)
						};

							GraphicsPath d = new GraphicsPath();
							d.AddPolygon(p);
							d.AddPolygon(p);

							CustomLineCap e = new CustomLineCap(d, null, LineCap.Custom, 1f);
							e.WidthScale = m_fSizeBeginPt;
							drawPen.CustomStartCap = e;
						}
						break;
					case 5:
						{
							GraphicsPath d = new GraphicsPath();
							d.AddEllipse(-1, -2, 2, 2);

							CustomLineCap e = new CustomLineCap(d, null, LineCap.Custom, 1f);
							e.WidthScale = m_fSizeBeginPt;
							drawPen.CustomStartCap = e;
						}
						break;
					default:
						return null;
				}

			if (m_shape == ItiKindShape.line)
				switch (m_nLineStyleEnd)
				{
					// The end cap offers the same styles as the start, sized by m_fSizeEndPt.
					case 0:
						break;
					case 1:
						{
							Point[] p = new Point[]{
							new Point(-1, -2),
							new Point(0, 0),
							new Point(+1, -2),
							new Point(-1, -2)
						};

							GraphicsPath d = new GraphicsPath();
							d.AddPolygon(p);

							CustomLineCap e = new CustomLineCap(d, null, LineCap.Custom, 2f);
							e.WidthScale = m_fSizeEndPt;
							drawPen.CustomEndCap = e;
						}
						break;
					case 2:
						{
							PointF[] p ={ 
							new PointF(-2f, -4f), 
							new PointF (0f, 0f), 
							new PointF(+2f, -4f) 
						   };

							GraphicsPath d = new GraphicsPath();
							d.AddLines(p);

							CustomLineCap e = new CustomLineCap(null, d, LineCap.Triangle);
							e.WidthScale = m_fSizeEndPt / 2.2f;
							drawPen.CustomEndCap = e;
						}
						break;
					case 3:
						{
							Point[] p ={ 
							new Point(-1, -2),
							new Point(0, 0),
							new Point(+1, -2),
							new Point(0, -1),
							new Point(-1, -2)
						   };

							GraphicsPath d = new GraphicsPath();
							d.AddPolygon(p);
							d.AddPolygon(p);

							CustomLineCap e = new CustomLineCap(d, null, LineCap.Custom, 1f);
							e.WidthScale = m_fSizeEndPt;
							drawPen.CustomEndCap = e;
						}
						break;
					case 4:
						{
							Point[] p = new Point[]{
							new Point(-1, -1),
							new Point(0, 0),
							new Point(+1, -1),
							new Point(0, -2),
							new Point(-1, -1)
						};

							GraphicsPath d = new GraphicsPath();
							d.AddPolygon(p);
							d.AddPolygon(p);

							CustomLineCap e = new CustomLineCap(d, null, LineCap.Custom, 1f);
							e.WidthScale = m_fSizeEndPt;
							drawPen.CustomEndCap = e;
						}
						break;
					case 5:
						{
							GraphicsPath d = new GraphicsPath();
							d.AddEllipse(-1, -2, 2, 2);

							CustomLineCap e = new CustomLineCap(d, null, LineCap.Custom, 1f);
							e.WidthScale = m_fSizeEndPt;
							drawPen.CustomEndCap = e;
						}
						break;
					default:
						return null;
				}

			// GDI+ dash lengths are multiples of the pen width, so dividing by it turns m_fDash1
			// and m_fDash2 into absolute lengths; below 1 / zoom that value is used instead. For
			// example, dash 6 with width 2 gives 3, which a pen of that width draws 6 units long;
			// width 0.3 at zoom 2 divides by 0.5 to give 12.
			float[] dashPattern;
			if (1 / zoom < m_fPenWidth)
			{
				dashPattern = new float[2] { m_fDash1 / m_fPenWidth, m_fDash2 / m_fPenWidth };
			}
			else
			{
				dashPattern = new float[2] { m_fDash1 / (1 / zoom), m_fDash2 / (1 / zoom) };
			}
			if (m_fDash1 != 0 && m_fDash2 != 0 && m_bDashLine == true)
				drawPen.DashPattern = dashPattern;
			drawPen.Alignment = PenAlignment.Center;
			return drawPen;
		}

		/// <summary>
		/// Builds every kind centred on the origin at the given size; Draw supplies position and
		/// rotation by transforms. Errors are logged, and whatever was added so far is returned.
		/// </summary>
		public static GraphicsPath GetItiShapeGraphicsPath(ItiKindShape shape, SizeF sizeShape, float fRoundedSize, int nNumberOfBorn)
		{
			GraphicsPath pathDrawObj = new GraphicsPath();

			try
			{
				switch (shape)
				{
					case ItiKindShape.line:
						pathDrawObj.AddLine(-sizeShape.Width / 2, 0, sizeShape.Width / 2, 0);
						break;
					case ItiKindShape.rectangle:
						pathDrawObj.AddRectangle(new RectangleF(-sizeShape.Width / 2, -sizeShape.Height / 2, sizeShape.Width, sizeShape.Height));
						break;
					case ItiKindShape.ellipse:
						pathDrawObj.AddEllipse(-sizeShape.Width / 2, -sizeShape.Height / 2, sizeShape.Width, sizeShape.Height);
						break;
					case ItiKindShape.roundedrectangle:
						// The corner size is clamped to at least 5, then to one less than the
						// shorter side, then to at least 1, and serves as each arc's diameter. For
						// example, 100×4 with 20 gives min(20, 3) = 3. The arcs run clockwise from
						// the top-right corner, with straight edges joining them.
						fRoundedSize = Math.Max(5, fRoundedSize);
						fRoundedSize = Math.Min(fRoundedSize, Math.Min(sizeShape.Height - 1, sizeShape.Width - 1));
						pathDrawObj.StartFigure();

						if (fRoundedSize <= 0)
							fRoundedSize = 1;
						pathDrawObj.AddArc(sizeShape.Width / 2 - fRoundedSize, -sizeShape.Height / 2, fRoundedSize, fRoundedSize, 270, 90);
						pathDrawObj.AddArc(sizeShape.Width / 2 - fRoundedSize, sizeShape.Height / 2 - fRoundedSize, fRoundedSize, fRoundedSize, 0, 90);
						pathDrawObj.AddArc(-sizeShape.Width / 2, sizeShape.Height / 2 - fRoundedSize, fRoundedSize, fRoundedSize, 90, 90);
						pathDrawObj.AddArc(-sizeShape.Width / 2, -sizeShape.Height / 2, fRoundedSize, fRoundedSize, 180, 90);
						pathDrawObj.CloseFigure();
						break;
					case ItiKindShape.star:
						pathDrawObj.StartFigure();
						// The star is laid out on an integer rectangle, so half sizes use integer
						// division; for example, width 101 gives an outer radius of 50. Tips lie
						// on an ellipse of half the width and height, and inner vertices on one
						// scaled by 0.4.
						Rectangle rectShape = new Rectangle(Convert.ToInt32(-sizeShape.Width / 2), Convert.ToInt32(-sizeShape.Height / 2), Convert.ToInt32(sizeShape.Width), Convert.ToInt32(sizeShape.Height));
						float fRatio = 0.4f;
						float fCenterX = rectShape.Width / 2;
						float fCenterY = rectShape.Height / 2;
						float fInsideR = fCenterX * fRatio;
						float fInsideR2 = fCenterY * fRatio;
						// Vertices alternate tip and inner point. The first tip is at 90°, which
						// with the negated sine is straight up, and each inner point lies π / n
						// after its tip: 5 tips are 72° apart, with the first inner point at 126°.
						PointF[] ptStar = new PointF[2 * nNumberOfBorn];

						int nTip = 0;
						float initialAngle = Convert.ToSingle(Math.PI / 2);
						while (nTip < nNumberOfBorn)
						{
							ptStar[nTip * 2].X = fCenterX * Convert.ToSingle(Math.Cos(initialAngle));
							ptStar[nTip * 2].Y = -fCenterY * Convert.ToSingle(Math.Sin(initialAngle));

							ptStar[nTip * 2 + 1].X = fInsideR * Convert.ToSingle(Math.Cos(initialAngle + Math.PI / nNumberOfBorn));
							ptStar[nTip * 2 + 1].Y = -fInsideR2 * Convert.ToSingle(Math.Sin(initialAngle + Math.PI / nNumberOfBorn));
							initialAngle += Convert.ToSingle(2 * Math.PI / nNumberOfBorn);
							nTip++;
						}
						pathDrawObj.AddPolygon(ptStar);
						pathDrawObj.CloseFigure();
						break;
					case ItiKindShape.heart:
						pathDrawObj.StartFigure();
						// The 19 points are one start point plus six cubic Bézier segments, as
						// AddBeziers needs 3n + 1 points. Points 0 to 9 trace the left half from
						// the top dip through the lobe to the bottom tip, points 10 to 17 mirror
						// points 8 down to 1 across the rectangle, and point 18 repeats 0 to
						// close. All coordinates are integers.
						Rectangle rectHeart = new Rectangle(Convert.ToInt32(-sizeShape.Width / 2), Convert.ToInt32(-sizeShape.Height / 2), Convert.ToInt32(sizeShape.Width), Convert.ToInt32(sizeShape.Height));
                        Point[] ptHeart = new Point[19];

						ptHeart[0] = new Point(0, rectHeart.Top + rectHeart.Height / 5);
						ptHeart[3] = new Point(rectHeart.Left + rectHeart.Width / 5, rectHeart.Top);
						ptHeart[1] = new Point(ptHeart[0].X - (ptHeart[0].X - ptHeart[3].X) * 4 / 9, ptHeart[3].Y + (ptHeart[0].Y - ptHeart[3].Y) / 6);
						ptHeart[2] = new Point(ptHeart[0].X - (ptHeart[0].X - ptHeart[3].X) * 2 / 3, ptHeart[3].Y);

						ptHeart[6] = new Point(rectHeart.Left, rectHeart.Top + rectHeart.Height * 4 / 15);
						ptHeart[4] = new Point(ptHeart[3].X - (ptHeart[3].X - ptHeart[6].X) / 3, ptHeart[3].Y);
						ptHeart[5] = new Point(ptHeart[6].X, ptHeart[3].Y + (ptHeart[6].Y - ptHeart[3].Y) / 5);

						ptHeart[9] = new Point(0, rectHeart.Bottom);
						ptHeart[7] = new Point(ptHeart[6].X, ptHeart[6].Y + (ptHeart[9].Y - ptHeart[6].Y) * 6 / 22);
						ptHeart[8] = new Point(ptHeart[6].X + (ptHeart[9].X - ptHeart[6].X) / 5, ptHeart[6].Y + (ptHeart[9].Y - ptHeart[6].Y) * 14 / 22);

						for (int nHeartPoints = 10; nHeartPoints < 18; nHeartPoints++)
						{
							ptHeart[nHeartPoints].X = rectHeart.Right - (ptHeart[18 - nHeartPoints].X - rectHeart.Left);
							ptHeart[nHeartPoints].Y = ptHeart[18 - nHeartPoints].Y;
						}
						ptHeart[18] = ptHeart[0];

						pathDrawObj.AddBeziers(ptHeart);
						pathDrawObj.CloseFigure();
						break;
					// Both lines share one figure, so GDI+ joins the top vertex to the right one
					// between them, and CloseFigure joins the bottom back to the left: four edges
					// in all.
					case ItiKindShape.diamond:
						pathDrawObj.StartFigure();
						pathDrawObj.AddLine(-sizeShape.Width / 2, 0, 0, -sizeShape.Height / 2);
						pathDrawObj.AddLine(sizeShape.Width / 2, 0, 0, sizeShape.Height / 2);
						pathDrawObj.CloseFigure();
						break;
					// Check marks are open paths. check1 is a tick, while check2 and check3 are
					// the left and right halves of an X meeting at the centre, and Draw strokes
					// both for check2.
					case ItiKindShape.check1:
						pathDrawObj.AddLine(-sizeShape.Width / 2, sizeShape.Height / 6, -sizeShape.Width / 6, sizeShape.Height / 2);
						pathDrawObj.AddLine(-sizeShape.Width / 6, sizeShape.Height / 2, sizeShape.Width / 2, -sizeShape.Height / 2);
						break;
					case ItiKindShape.check2:
						pathDrawObj.AddLine(-sizeShape.Width / 2, -sizeShape.Height / 2, 0, 0);
						pathDrawObj.AddLine(0, 0, -sizeShape.Width / 2, sizeShape.Height / 2);
						break;
					case ItiKindShape.check3:
						pathDrawObj.AddLine(sizeShape.Width / 2, sizeShape.Height / 2, 0, 0);
						pathDrawObj.AddLine(0, 0, sizeShape.Width / 2, -sizeShape.Height / 2);
						break;
				}
			}
			catch (System.Exception ex)
			{
				ItiApp.WriteBJYLogFile(ex.ToString());
			}
			return pathDrawObj;
		}
		#endregion

		#region serializable
		[OnDeserializing]
		void OnDeserializing(StreamingContext context)
		{
		}
		/// <summary>
		/// Rebuilds the centre from _Position, and takes _sizeShape when _szfsize is empty and
		/// _fAngle when _fcurl is 0. An object with Index −1 gets the next free index from
		/// m_pDocument, which must already be set. An empty name becomes the default shape name
		/// followed by that index.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			// For a line this is the midpoint of its endpoints, since half a negative width is
			// negative; for example, X 40 with width −30 gives centre x 25.
			_ptfcenter = new PointF(_Position.Left + _Position.Width / 2, _Position.Top + _Position.Height / 2);
			if (_szfsize.IsEmpty && !_sizeShape.IsEmpty)
				_szfsize = _sizeShape;

			if (Index == -1)
			{
				Index = m_pDocument.GetAvailableObjectIndex(typeof(ItiHankoShape));
			}
			if (Name == "")
			{
				Name = ItiHankoDrawObject.ObjectDefaultNameArrray[(int)EDrawObjectType.DrawShape] + Index.ToString();
			}

			if (_fAngle != 0 && _fcurl == 0)
				_fcurl = _fAngle;
		}

		[OnSerializing]
		void OnSerializing(StreamingContext context)
		{
		}
		[OnSerialized]
		void OnSerialized(StreamingContext context)
		{
		}
		#endregion
	}
}
