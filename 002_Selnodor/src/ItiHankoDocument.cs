/*
 * Holds one stamp-layout document: its drawing objects, its background bitmap, its zoom, print
 * scale and offset settings, and its current and previous measurement units, all kept through
 * runtime serialization. The constructor fills the print settings from the registry auto-values
 * and builds an image-extension list from the decoder's filter string. Serialization hooks
 * re-encode the background image through temp files in the work path before writing, restore
 * defaults for optional fields before reading, and link each object back to this document after
 * reading. Static helpers convert points between the document unit (centimetre, inch, millimetre,
 * point, pixel) and screen or background-image pixels. They read the unit from the dialog's
 * document, or from the command-line document when ItiApp.IsProcessCommandLine is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Imaging;

using Selnodor.Extension;
using Selnodor.PropSheet;


namespace Selnodor
{
	/// <summary>
	/// NonSerialized fields come back as type defaults after a load, because field initializers do
	/// not run on that path. OptionalField fields let streams that lack them still load.
	/// </summary>
	[Serializable]
	public class ItiHankoDocument : IDisposable
	{
		/// <summary>
		/// GetAvailableObjectIndex sizes its scratch array as MaxObjects + 1, so every object's
		/// Index must stay within 0..MaxObjects.
		/// </summary>
		public const int MaxObjects = 2000;
		public const int MaxColumns = 500;
		/// <summary>
		/// Extensions are comma-separated and have no dots, the same shape the constructor gives
		/// FileExtentionImage.
		/// </summary>
		public const string FileExtentionDocument = "tp9,tp8,tp7,tp6,tp5,tp4,tp3,tp2";
		public const string FileExtentionTable = "sid,xls,xlsx,csv";
		public bool IsModified { get; set; }
		public Selnodor.Objects.ItiHankoStyle m_hankoStyle;
		/// <summary>
		/// m_enumUnit selects the conversion in every unit helper; m_prevenumUnit is read only by
		/// GetPrevValueInUnitCurrent, and through it by ConvertPrevCoordinateValue.
		/// </summary>
		public ItiUnit m_enumUnit;
		public ItiUnit m_prevenumUnit;
		[NonSerialized]
		public string m_strFileName;
		/// <summary>
		/// Field initializers such as 0.5f and 4 do not run on the deserialization path, so
		/// OnDeserializing sets those defaults for streams that lack these OptionalField fields.
		/// </summary>
		[OptionalField(VersionAdded = 6)]
		private float		m_fHPositionRatio = 0.5f;
		public float HPositionRatio
		{
			get { return m_fHPositionRatio; }
			set { m_fHPositionRatio = value; }
		}
		[OptionalField(VersionAdded = 6)]
		private float		m_fVPositionRatio = 0.5f;
		public float VPositionRatio
		{
			get { return m_fVPositionRatio; }
			set { m_fVPositionRatio = value; }
		}
		/// <summary>
		/// Not stored, so a loaded document has (0,0) here.
		/// </summary>
		[NonSerialized]
		public PointF m_DPIforAdjust = new PointF();
		/// <summary>
		/// This list is not stored, so OnDeserializing creates it empty.
		/// </summary>
		[NonSerialized]
		public List<Selnodor.Objects.ItiHankoDrawObject> m_lstNotSelected_Objects = new List<Selnodor.Objects.ItiHankoDrawObject>();
		/// <summary>
		/// Each object's m_pDocument points back here, and OnDeserialized restores that link.
		/// Dispose clears the list and sets it to null, so code that enumerates it must not run
		/// after Dispose.
		/// </summary>
		public List<Selnodor.Objects.ItiHankoDrawObject> m_listObjects = new List<Selnodor.Objects.ItiHankoDrawObject>();
		public float m_fZoom = 1.0f;
		public PointF m_ptViewOffset = new PointF();
		public SizeF m_szfPrintScale = new SizeF((float)1.0, (float)1.0);
		public PointF m_ptCoordinate = new PointF(0, 0);
		public PointF m_ptPrivCoordinate = new Point(0, 0);
		private Bitmap m_bmpBackImage;
		/// <summary>
		/// Outside command-line mode, the setter flags the dialog to redraw the workspace
		/// background over two draw passes before it stores the bitmap. It does not dispose the
		/// previous bitmap, so callers dispose it first, as OnSerializing and Dispose do.
		/// </summary>
		public Bitmap BackgroundImage
		{
			get { return m_bmpBackImage; }
			set
			{
				if (!ItiApp.IsProcessCommandLine)
				{
					if (null != ItiApp.HankoDlg)
					{
						ItiApp.HankoDlg.IsRefreshWorkspaceBack = true;
						ItiApp.HankoDlg.RefreshDrawCount = 2;
					}
				}
				m_bmpBackImage = value;
			}
		}
		public float m_fAngle;
		public bool m_bPrintBackImage;
		[NonSerialized]
		public bool m_bObjListFocused;
		public bool m_bIsAllView = true;
		[NonSerialized]
		public bool m_bIsAdjustingPrint;
		public bool m_bStretchToPage;
		public bool SetLockRate;
		[NonSerialized]
		public bool m_bUpdate;
		[NonSerialized]
		public bool m_bIsFieldObject;
		public bool m_bIsBookPrintMode;
		[NonSerialized]
		public string FileExtentionImage = "";
		/// <summary>
		/// OnSerializing re-encodes the background as BMP for 0, JPEG for 1 and PNG for any other
		/// value, so the default of 2 means PNG.
		/// </summary>
		public int nBackImageSaveType = 2;
		[OptionalField(VersionAdded = 5)]
		public PointF m_ptfOffset = new PointF();
		[OptionalField(VersionAdded = 5)]
		public bool m_bAppliedOffsetToObjects;
		[OptionalField(VersionAdded = 6)]
		public bool m_bNowAdjustOffsetPrint;
		[OptionalField(VersionAdded = 6)]
		public bool IsSelectObjectModeForFormulaEdit;
		[OptionalField(VersionAdded = 6)]
		public string SelectedObjectIdx = "";
		[OptionalField(VersionAdded = 6)]
		public string SelectedObjectName = "";
		/// <summary>
		/// Older streams lack this field, so documents loaded from them have ID 0 until it is
		/// assigned.
		/// </summary>
		[OptionalField(VersionAdded = 6)]
		public int m_nIdentificationOfDocument;
		public int ID
		{
			get { return m_nIdentificationOfDocument; }
			set { m_nIdentificationOfDocument = value; }
		}
		[OptionalField(VersionAdded = 6)]
		public int m_nindexZoom = 4;
		public bool m_bShowField = true;

		public ItiHankoDocument()
		{
			ClearPgSetFiles();
			// The ID is a nonnegative value from Random.Next, and nothing here checks it for
			// uniqueness.
			Random wrnd = new Random();
			m_nIdentificationOfDocument = wrnd.Next();
			m_bmpBackImage = null;
			m_fZoom = 1.0f;
			m_bStretchToPage = ItiRegistry.AutoValue.PrintStretch;
			m_szfPrintScale.Width = (float)ItiRegistry.AutoValue.PrintWidthRate;
			m_szfPrintScale.Height = (float)ItiRegistry.AutoValue.PrintHeightRate;
			m_ptCoordinate.X = (float)ItiRegistry.AutoValue.PrintVertMove;
			m_ptCoordinate.Y = (float)ItiRegistry.AutoValue.PrintHorizMove;
			SetLockRate = ItiRegistry.AutoValue.PrintLock;
			// If the filter string were "Images (*.bmp;*.png)|...", the text between the first
			// parentheses becomes "bmp,png", and ",pdf" is then appended to give "bmp,png,pdf".
			FileExtentionImage = ImageCodec.DecodeFilterString;
			int nTemp = FileExtentionImage.IndexOf("(");
			// When the filter string has no "(" or no later ")", the constructor returns early.
			// FileExtentionImage then keeps the raw filter string, and ",pdf" and
			// ItiPrpRect.m_bInputSettle are skipped.
			if (nTemp < 0) { return; }
			int eTemp = FileExtentionImage.IndexOf(")", nTemp);
			if (eTemp < 0 || eTemp < nTemp) { return; }
			FileExtentionImage = FileExtentionImage.Substring(nTemp + 1, eTemp - nTemp- 1);
			FileExtentionImage = FileExtentionImage.Replace("*.", "");
			FileExtentionImage = FileExtentionImage.Replace(";", ",");
			FileExtentionImage += ",pdf";
			ItiPrpRect.m_bInputSettle = true;
		}

		/// <summary>
		/// Dispose(false) still releases the bitmap and the object list, because Dispose(bool) does
		/// not branch on its flag. Exceptions are logged so that none escapes the finalizer thread.
		/// </summary>
		~ItiHankoDocument()
		{
			try
			{
				Dispose(false);
			}
			catch (Exception e)
			{
				ItiApp.WriteBJYLogFile(e.ToString());
			}
		}

		/// <summary>
		/// Runs before the stored values are filled in, so values present in the stream overwrite
		/// these. Only fields missing from older streams keep these defaults.
		/// </summary>
		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			m_fHPositionRatio = 0.5f;
			m_fVPositionRatio = 0.5f;
			m_nindexZoom = 4;
			SelectedObjectIdx = "";
			SelectedObjectName = "";
			m_lstNotSelected_Objects = new List<Selnodor.Objects.ItiHankoDrawObject>();
		}

		/// <summary>
		/// After the whole graph is read, each drawing object's m_pDocument is set to this
		/// instance. A failure, such as a null list in the stream, is logged instead of thrown.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			try
			{
				foreach (Selnodor.Objects.ItiHankoDrawObject arrayoftemp in m_listObjects)
				{
					arrayoftemp.m_pDocument = this;
				}
				GC.Collect();
			}
			catch (Exception e)
			{
				ItiApp.WriteBJYLogFile(e.ToString());
			}
		}

		/// <summary>
		/// Runs before the fields are written. The bitmap is saved to a fixed temp name in the
		/// format nBackImageSaveType selects and copied to a name with the matching extension. The
		/// original is then disposed and replaced by a bitmap decoded from that copy, so the stored
		/// image is the re-encoded one; with JPEG, each save re-applies lossy compression.
		/// </summary>
		[OnSerializing]
		private void OnSerializing(StreamingContext context)
		{
			if (BackgroundImage == null) return;
			string strTempImage = ItiApp.WorkPath + "bmpBackSave";
			if (nBackImageSaveType == 0)
			{
				BackgroundImage.Save(ItiApp.WorkPath + "bmpTempBackSave", ImageFormat.Bmp);
				strTempImage = strTempImage + ".bmp";
			}
			else if (nBackImageSaveType == 1)
			{
				BackgroundImage.Save(ItiApp.WorkPath + "bmpTempBackSave", ImageFormat.Jpeg);
				strTempImage = strTempImage + ".jpg";
			}
			else
			{
				BackgroundImage.Save(ItiApp.WorkPath + "bmpTempBackSave", ImageFormat.Png);
				strTempImage = strTempImage + ".png";
			}
			// Deleting first clears any leftover copy; File.Delete does not throw when the file is
			// absent.
			File.Delete(strTempImage);
			File.Copy(ItiApp.WorkPath + "bmpTempBackSave", strTempImage, true);
			BackgroundImage.Dispose();

			// Both assignments go through the property setter, so outside command-line mode each
			// also sets the dialog's redraw flags.
			BackgroundImage = null;
			BackgroundImage = ImageCodec.Decode(strTempImage);
			GC.Collect(2, GCCollectionMode.Forced);
			File.Delete(strTempImage);
		}

		/// <summary>
		/// No work is needed after writing, so the bitmap stays the decoded copy made in
		/// OnSerializing.
		/// </summary>
		[OnSerialized]
		private void OnSerialized(StreamingContext context)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// An ItiHankoRect takes the DrawText entry of the default-name array, an ItiHankoShape or
		/// ItiHankoStyle takes the DrawShape entry, and any other type takes entry 0. The index is
		/// then appended, so index 3 gives that prefix plus "3".
		/// </summary>
		public string GetProperName(Type objType, int nIndex)
		{
			int i = 0;
			if (objType == typeof(Selnodor.Objects.ItiHankoRect))
			{
				i = (int)EDrawObjectType.DrawText;
			}
			else if (objType == typeof(Selnodor.Objects.ItiHankoShape) || objType == typeof(Selnodor.Objects.ItiHankoStyle))
			{
				i = (int)EDrawObjectType.DrawShape;
			}
			return Selnodor.Objects.ItiHankoDrawObject.ObjectDefaultNameArrray[i] + nIndex.ToString();
		}

		[NonSerialized]
		private bool disposed;
		/// <summary>
		/// The disposed flag makes the cleanup run only once, whether it is reached from Dispose()
		/// or from the finalizer.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (BackgroundImage != null) BackgroundImage.Dispose();
				BackgroundImage = null;
				if (m_listObjects != null) m_listObjects.Clear();
				m_listObjects = null;
				disposed = true;
			}
		}

		/// <summary>
		/// The one display-unit flag of the program, ItiDocument's, which the stamp objects also read.
		/// </summary>
		public static bool DisplaySystemPixelUnit { get { return ItiDocument.DisplaySystemPixelUnit; } set { ItiDocument.DisplaySystemPixelUnit = value; } }
		/// <summary>
		/// Static, so all documents share it and it is never part of a stored document.
		/// </summary>
		[NonSerialized]
		public static System.Drawing.Rectangle AdjustOffsetRect = new Rectangle(200, 200, 200, 300);
		/// <summary>
		/// Converts a value in the document unit to screen pixels by turning it into inches and
		/// multiplying by the screen DPI. For example, 2.54 cm at 96 DPI gives 1 inch and so 96 px.
		/// With bConsiderBackImage set and a non-pixel unit, the result is rescaled to the
		/// background image's DPI, so 96 px becomes 300 for a 300-dpi image; that image must not be
		/// null. A unit matching no case yields (0,0).
		/// </summary>
		internal static PointF GetValueInUnitCurrent(PointF ptPointUnit, bool bConsiderBackImage)
		{
			PointF ptPointDPI = new PointF();
			if (!ItiApp.IsProcessCommandLine)
			{
				switch (ItiApp.HankoDlg.Document.m_enumUnit)
				{
					case ItiUnit.Centimeter:
						ptPointDPI = new PointF(ptPointUnit.X / 2.54f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 2.54f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptPointDPI = new PointF(ptPointUnit.X * ItiApp.ScreenResolution.X, ptPointUnit.Y * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptPointDPI = new PointF(ptPointUnit.X / 25.4f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 25.4f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptPointDPI = ptPointUnit;
						break;
					case ItiUnit.Point:
						ptPointDPI = new PointF(ptPointUnit.X / 72f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 72f * ItiApp.ScreenResolution.Y);
						break;
				}

				if (bConsiderBackImage && ItiApp.HankoDlg.Document.m_enumUnit != ItiUnit.Pixel)
					ptPointDPI = new PointF(ptPointDPI.X / ItiApp.ScreenResolution.X * ItiApp.HankoDlg.Document.BackgroundImage.HorizontalResolution,
											ptPointDPI.Y / ItiApp.ScreenResolution.Y * ItiApp.HankoDlg.Document.BackgroundImage.VerticalResolution);
			}

			else
			{
				switch (ItiApp.itiDoc.m_enumUnit)
				{
					case ItiUnit.Centimeter:
						ptPointDPI = new PointF(ptPointUnit.X / 2.54f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 2.54f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptPointDPI = new PointF(ptPointUnit.X * ItiApp.ScreenResolution.X, ptPointUnit.Y * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptPointDPI = new PointF(ptPointUnit.X / 25.4f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 25.4f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptPointDPI = ptPointUnit;
						break;
					case ItiUnit.Point:
						ptPointDPI = new PointF(ptPointUnit.X / 72f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 72f * ItiApp.ScreenResolution.Y);
						break;
				}

				if (bConsiderBackImage && ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
					ptPointDPI = new PointF(ptPointDPI.X / ItiApp.ScreenResolution.X * ItiApp.itiDoc.TabDocument.BackgroundImage.HorizontalResolution,
											ptPointDPI.Y / ItiApp.ScreenResolution.Y * ItiApp.itiDoc.TabDocument.BackgroundImage.VerticalResolution);
			}
			return ptPointDPI;
		}

		/// <summary>
		/// Works like GetValueInUnitCurrent but converts using m_prevenumUnit. The background-image
		/// rescale is still gated on m_enumUnit.
		/// </summary>
		internal static PointF GetPrevValueInUnitCurrent(PointF ptPointUnit, bool bConsiderBackImage)
		{
			PointF ptPointDPI = new PointF();
			if (!ItiApp.IsProcessCommandLine)
			{
				switch (ItiApp.HankoDlg.Document.m_prevenumUnit)
				{
					case ItiUnit.Centimeter:
						ptPointDPI = new PointF(ptPointUnit.X / 2.54f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 2.54f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptPointDPI = new PointF(ptPointUnit.X * ItiApp.ScreenResolution.X, ptPointUnit.Y * ItiApp.ScreenResolution.Y); ;
						break;
					case ItiUnit.Milimeter:
						ptPointDPI = new PointF(ptPointUnit.X / 25.4f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 25.4f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptPointDPI = ptPointUnit;
						break;
					case ItiUnit.Point:
						ptPointDPI = new PointF(ptPointUnit.X / 72f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 72f * ItiApp.ScreenResolution.Y);
						break;
				}

				if (bConsiderBackImage && ItiApp.HankoDlg.Document.m_enumUnit != ItiUnit.Pixel)
					ptPointDPI = new PointF(ptPointDPI.X / ItiApp.ScreenResolution.X * ItiApp.HankoDlg.Document.BackgroundImage.HorizontalResolution,
											ptPointDPI.Y / ItiApp.ScreenResolution.Y * ItiApp.HankoDlg.Document.BackgroundImage.VerticalResolution); ;
			}
			else
			{
				switch (ItiApp.itiDoc.m_prevenumUnit)
				{
					case ItiUnit.Centimeter:
						ptPointDPI = new PointF(ptPointUnit.X / 2.54f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 2.54f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Inch:
						ptPointDPI = new PointF(ptPointUnit.X * ItiApp.ScreenResolution.X, ptPointUnit.Y * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Milimeter:
						ptPointDPI = new PointF(ptPointUnit.X / 25.4f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 25.4f * ItiApp.ScreenResolution.Y);
						break;
					case ItiUnit.Pixel:
						ptPointDPI = ptPointUnit;
						break;
					case ItiUnit.Point:
						ptPointDPI = new PointF(ptPointUnit.X / 72f * ItiApp.ScreenResolution.X, ptPointUnit.Y / 72f * ItiApp.ScreenResolution.Y);
						break;
				}

				if (bConsiderBackImage && ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
					ptPointDPI = new PointF(ptPointDPI.X / ItiApp.ScreenResolution.X * ItiApp.itiDoc.TabDocument.BackgroundImage.HorizontalResolution,
											ptPointDPI.Y / ItiApp.ScreenResolution.Y * ItiApp.itiDoc.TabDocument.BackgroundImage.VerticalResolution); ;
			}
			return ptPointDPI;
		}

		/// <summary>
		/// The reverse of GetValueInUnitCurrent: it turns screen pixels into the document unit,
		/// using the screen DPI rounded to an integer. For example, 96 px at 96 DPI in millimetres
		/// gives 96 * 25.4 / 96 = 25.4 mm.
		/// </summary>
		internal static PointF GetValueInCurrentUnit(PointF ptPointUnit, bool bConsiderBackImage)
		{
			PointF ptPointDPI = new PointF();

			int XSR = (int)Math.Round(ItiApp.ScreenResolution.X);
			int YSR = (int)Math.Round(ItiApp.ScreenResolution.Y);

			if (!ItiApp.IsProcessCommandLine)
			{
				switch (ItiApp.HankoDlg.Document.m_enumUnit)
				{
					case ItiUnit.Centimeter:
						ptPointDPI = new PointF(ptPointUnit.X * 2.54f / XSR, ptPointUnit.Y * 2.54f / YSR);
						break;
					case ItiUnit.Inch:
						ptPointDPI = new PointF(ptPointUnit.X / XSR, ptPointUnit.Y / YSR); ;
						break;
					case ItiUnit.Milimeter:
						ptPointDPI = new PointF(ptPointUnit.X * 25.4f / XSR, ptPointUnit.Y * 25.4f / YSR);
						break;
					case ItiUnit.Pixel:
						ptPointDPI = ptPointUnit;
						break;
					case ItiUnit.Point:
						ptPointDPI = new PointF(ptPointUnit.X * 72f / XSR, ptPointUnit.Y * 72f / YSR);
						break;
				}

				// Multiplies by the screen DPI over the image DPI, both rounded, so a value
				// measured in image pixels is first brought back to screen scale.
				if (bConsiderBackImage && ItiApp.HankoDlg.Document.m_enumUnit != ItiUnit.Pixel)
				{
					int nHorizontalResolution = (int)Math.Round(ItiApp.HankoDlg.Document.BackgroundImage.HorizontalResolution);
					int nVerticalResolution = (int)Math.Round(ItiApp.HankoDlg.Document.BackgroundImage.VerticalResolution);
					ptPointDPI = new PointF(ptPointDPI.X * XSR / nHorizontalResolution, ptPointDPI.Y * YSR / nVerticalResolution);
				}
			}

			else
			{
				switch (ItiApp.itiDoc.m_enumUnit)
				{
					case ItiUnit.Centimeter:
						ptPointDPI = new PointF(ptPointUnit.X * 2.54f / XSR, ptPointUnit.Y * 2.54f / YSR);
						break;
					case ItiUnit.Inch:
						ptPointDPI = new PointF(ptPointUnit.X / XSR, ptPointUnit.Y / YSR); ;
						break;
					case ItiUnit.Milimeter:
						ptPointDPI = new PointF(ptPointUnit.X * 25.4f / XSR, ptPointUnit.Y * 25.4f / YSR);
						break;
					case ItiUnit.Pixel:
						ptPointDPI = ptPointUnit;
						break;
					case ItiUnit.Point:
						ptPointDPI = new PointF(ptPointUnit.X * 72f / XSR, ptPointUnit.Y * 72f / YSR);
						break;
				}

				if (bConsiderBackImage && ItiApp.itiDoc.m_enumUnit != ItiUnit.Pixel)
				{
					int nHorizontalResolution = (int)Math.Round(ItiApp.itiDoc.TabDocument.BackgroundImage.HorizontalResolution);
					int nVerticalResolution = (int)Math.Round(ItiApp.itiDoc.TabDocument.BackgroundImage.VerticalResolution);
					ptPointDPI = new PointF(ptPointDPI.X * XSR / nHorizontalResolution, ptPointDPI.Y * YSR / nVerticalResolution);
				}
			}
			return ptPointDPI;
		}

		/// <summary>
		/// Converts a value in the document unit to points at 72 per inch; 1 inch gives 72 and 10
		/// mm gives about 28.35. Pixels go through the screen DPI. It always reads the dialog's
		/// document, so it needs ItiApp.HankoDlg.
		/// </summary>
		internal static PointF GetValueInPoint(PointF ptNowUnit)
		{
			PointF ptPointDPI = new PointF();
			switch (ItiApp.HankoDlg.Document.m_enumUnit)
			{
				case ItiUnit.Centimeter:
					ptPointDPI = new PointF(ptNowUnit.X * 72 / 2.54f, ptNowUnit.Y * 72 / 2.54f);
					break;
				case ItiUnit.Inch:
					ptPointDPI = new PointF(ptNowUnit.X * 72f, ptNowUnit.Y * 72f);
					break;
				case ItiUnit.Milimeter:
					ptPointDPI = new PointF(ptNowUnit.X * 72f / 25.4f, ptNowUnit.Y * 72f / 25.4f);
					break;
				case ItiUnit.Pixel:
					ptPointDPI = new PointF(ptNowUnit.X * 72f / ItiApp.ScreenResolution.X, ptNowUnit.Y * 72f / ItiApp.ScreenResolution.Y);
					break;
				case ItiUnit.Point:
					ptPointDPI = ptNowUnit;
					break;
			}
			return ptPointDPI;
		}

		/// <summary>
		/// Same conversion as GetValueInUnitCurrent, but always from the dialog's document. It
		/// rescales to the background image's DPI whenever that image exists and the unit is not
		/// pixels, with no flag to turn this off.
		/// </summary>
		internal static PointF GetValueInPixel(PointF pointUnit)
		{
			PointF ptPointDPI = new PointF();
			switch (ItiApp.HankoDlg.Document.m_enumUnit)
			{
				case ItiUnit.Centimeter:
					ptPointDPI = new PointF(pointUnit.X * ItiApp.ScreenResolution.X / 2.54f, pointUnit.Y * ItiApp.ScreenResolution.Y / 2.54f);
					break;
				case ItiUnit.Inch:
					ptPointDPI = new PointF(pointUnit.X * ItiApp.ScreenResolution.X, pointUnit.Y * ItiApp.ScreenResolution.Y);
					break;
				case ItiUnit.Milimeter:
					ptPointDPI = new PointF(pointUnit.X * ItiApp.ScreenResolution.X / 25.4f, pointUnit.Y * ItiApp.ScreenResolution.Y / 25.4f);
					break;
				case ItiUnit.Pixel:
					ptPointDPI = pointUnit;
					break;
				case ItiUnit.Point:
					ptPointDPI = new PointF(pointUnit.X * ItiApp.ScreenResolution.X / 72f, pointUnit.Y * ItiApp.ScreenResolution.Y / 72f);
					break;
			}
			if (ItiApp.HankoDlg.Document.m_enumUnit != ItiUnit.Pixel && ItiApp.HankoDlg.Document.BackgroundImage != null)
				ptPointDPI = new PointF(ptPointDPI.X * ItiApp.HankoDlg.Document.BackgroundImage.HorizontalResolution / ItiApp.ScreenResolution.X, ptPointDPI.Y * ItiApp.HankoDlg.Document.BackgroundImage.VerticalResolution / ItiApp.ScreenResolution.Y);
			return ptPointDPI;
		}

		/// <summary>
		/// When DisplaySystemPixelUnit is set, the source is taken as screen pixels and first
		/// turned into points (x * 72 / DPI) before the unit conversion. For example, 96 px at 96
		/// DPI gives 72, which in Point unit converts back to 96 px.
		/// </summary>
		internal static PointF ConvertCoordinateValue(PointF ptSource)
		{
			PointF convert;
			if (!DisplaySystemPixelUnit)
			{
				convert = GetValueInUnitCurrent(ptSource, false);
			}


			else
			{
				convert = GetValueInUnitCurrent(new System.Drawing.PointF(ptSource.X * 72.0f / ItiApp.ScreenResolution.X, ptSource.Y * 72.0f / ItiApp.ScreenResolution.Y), false);
			}
			return convert;
		}

		/// <summary>
		/// Same as ConvertCoordinateValue, but it goes through GetPrevValueInUnitCurrent.
		/// </summary>
		internal static PointF ConvertPrevCoordinateValue(PointF ptSource)
		{
			PointF convert;
			if (!DisplaySystemPixelUnit)
			{
				convert = GetPrevValueInUnitCurrent(ptSource, false);
			}


			else
			{
				convert = GetPrevValueInUnitCurrent(new System.Drawing.PointF(ptSource.X * 72.0f / ItiApp.ScreenResolution.X, ptSource.Y * 72.0f / ItiApp.ScreenResolution.Y), false);
			}
			return convert;
		}

		public static void ClearPgSetFiles()
		{
		}

		[NonSerialized]
		private int[] nCalcIdArr;
		internal int GetRecogRegionCount()
		{
			int cnt = 0;
			foreach (Selnodor.Objects.ItiHankoDrawObject tarObj in this.m_listObjects)
			{
			}
			return cnt;
		}

		/// <summary>
		/// The scratch array is kept per document and zeroed on each call. Only objects whose exact
		/// runtime type equals objType mark their Index; subclasses do not count. The smallest
		/// unmarked index from 1 is returned, so used indices 1, 2 and 4 give 3. Index 0 is never
		/// returned, and when all of 1..MaxObjects are taken the result is 1, which is already in
		/// use.
		/// </summary>
		internal int GetAvailableObjectIndex(Type objType)
		{
			if (nCalcIdArr == null) nCalcIdArr = new int[MaxObjects + 1];
			for (int i = 0; i < MaxObjects + 1; i++) { nCalcIdArr[i] = 0; }

			int nDefValue = 1;

			foreach (Selnodor.Objects.ItiHankoDrawObject tarObj in m_listObjects)
			{
				if (tarObj.GetType() != objType) continue;
				nCalcIdArr[tarObj.Index] = 1;
			}
			for (int i = 1; i < MaxObjects + 1; i++)
			{
				if (nCalcIdArr[i] == 1) continue;
				return i;
			}
			return nDefValue;
		}

		/// <summary>
		/// Counts by enumerating the list, which gives the same value as listObject.Count; a null
		/// list throws.
		/// </summary>
		public static int GetObjectsCount(List<Selnodor.Objects.ItiHankoDrawObject> listObject)
		{
			int count = 0;
			foreach (Selnodor.Objects.ItiHankoDrawObject item in listObject)
			{
				count++;
			}
			return count;
		}
	}
}
