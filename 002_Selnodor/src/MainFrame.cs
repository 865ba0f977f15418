/*
 * Declares the fields and native imports of MainFrame, a Windows Forms window that also implements
 * IMessageFilter: once registered with Application.AddMessageFilter, it sees each message posted
 * to its thread before dispatch, and returning true from PreFilterMessage swallows that message.
 * Five native functions are imported: two from user32 for window order and cursor position, and
 * three from FileOpenWithPreview.dll that take two ANSI strings and return an int. The rest is
 * state shared by the class's methods: menu, ribbon, toolbar, status-bar and context-menu items,
 * dialogs and property panels, cursors, and flags for keys, mouse, loading and closing. Spreads,
 * rulers, scroll bars, workspace panels and toolbar buttons are held in List fields, so several
 * instances of each can be tracked at once. Each field starts at its initializer or its type's
 * default (false, 0, null or a zeroed struct), and reference fields stay null until assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Windows.Forms;
using Crownwood.Magic.Menus;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.SheetViewSerializable;
using Selnodor.PropSheet.Commons;

namespace Selnodor
{
	internal partial class MainFrame : System.Windows.Forms.Form, IMessageFilter
	{
		/// <summary>
		/// Win32 call that raises the window behind hWnd to the top of the Z order. It returns
		/// false on failure, and that return value is the only failure signal this declaration
		/// exposes, since SetLastError isn't requested.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern bool BringWindowToTop(System.IntPtr hWnd);

		/// <summary>
		/// Bound lazily: the DLL is located on the first call, not when the class loads, so a
		/// missing DLL surfaces as DllNotFoundException and a missing export as
		/// EntryPointNotFoundException at that call. CharSet.Ansi makes the marshaller pass each
		/// String as a temporary null-terminated copy in the system ANSI code page, so characters
		/// outside that code page are converted, and native writes into either buffer never reach
		/// the caller's strings.
		/// </summary>
		[DllImportAttribute("FileOpenWithPreview.dll", CharSet = CharSet.Ansi)]
		private static extern int GetFileOpenNameWithPreview(String strOutXML, String strInputXML);

		/// <summary>
		/// Fills lpPoint with the cursor position in screen coordinates. System.Drawing.Point is a
		/// sequential struct of two ints, X then Y, so it lines up with the Win32 POINT and can be
		/// passed by ref. Control.PointToClient turns the result into client coordinates; on a
		/// false return the point's contents shouldn't be relied on.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern bool GetCursorPos(ref System.Drawing.Point lpPoint);
		
		/// <summary>
		/// Same DLL and ANSI string marshalling as GetFileOpenNameWithPreview, with the same lazy
		/// binding and the same rule that native writes to the string arguments aren't seen by the
		/// caller; the int result is whatever the native side returns.
		/// </summary>
		[DllImport("FileOpenWithPreview.dll", CharSet = CharSet.Ansi)]
		private static extern int GetPrintDialog(String lpstrReadXmlPath, String lpstrWriteXmlPath);

		/// <summary>
		/// Third export from FileOpenWithPreview.dll, declared with the same ANSI marshalling and
		/// lazy binding as the two above.
		/// </summary>
		[DllImport("FileOpenWithPreview.dll", CharSet = CharSet.Ansi)]
		private static extern int GetItiproFileSave(String lpstrReadXmlPath, String lpstrWriteXmlPath);

		/// <summary>
		/// A const, so the compiler substitutes true at every use, including uses in other
		/// assemblies, which keep the old value until they're rebuilt; branches tested on it are
		/// decided at compile time.
		/// </summary>
		public const bool INITIAL_PROPERTY_WND = true;
		#region member variables
		private bool bIsTablePreview = false;
		/// <summary>
		/// No initializer, so the list is null until created; as a List&lt;int&gt; it keeps
		/// insertion order and accepts duplicate page numbers.
		/// </summary>
		private List<int> m_lstPrintPage;
		/// <summary>
		/// The only bool instance field here with an initializer of true; every other flag in this
		/// class starts false.
		/// </summary>
		public bool m_bIsTablePanelDocked = true;
		private int  m_nVerLength ;
		private int  m_nHorLength;

		/// <summary>
		/// With no access modifier a class member defaults to private, so this flag is private like
		/// its explicitly marked neighbours.
		/// </summary>
		bool _UpdateToolStripIsRunning;
		private bool msgfilter;
		private bool bUseItiproLinker;
		private bool bRenzokuScanner;
		/// <summary>
		/// Public and initialized explicitly, so a new frame starts with
		/// INPUT_IMAGE_TYPE_ALWAYS_ASK whatever member the enum's zero value happens to be.
		/// </summary>
		public Selnodor.PropSheet.ItiInputImageType iInputImageType = Selnodor.PropSheet.ItiInputImageType.INPUT_IMAGE_TYPE_ALWAYS_ASK;
		public bool _bIsHoldView;
		private bool m_bDblClk;
		public StartUpDialog startupdlg;
		/// <summary>
		/// A field rather than a const, so unlike INITIAL_PROPERTY_WND its starting value of 33 can
		/// be changed at run time.
		/// </summary>
		private int m_nMaxBitmapSize = 33;
		
		// CD領域の最大表示のための変数群
		public MainClasses.Background m_bkMaxSize = null;
		/// <summary>
		/// m_bkMaxSize and this view start null, but m_ptCDMaxSize below is a PointF struct: it can
		/// never be null and starts at (0, 0), so null can't serve as its "not set" marker.
		/// </summary>
		public ItiObjectView m_viewMaxSize = null;
		public System.Drawing.PointF m_ptCDMaxSize;

		private string strOldTxtName;
		private bool bIsUserMouseClick;
		private string strFontName;
		private float fIncrement;
		public bool bHoldRotater;
		private bool bClicked;
		/// <summary>
		/// The explicit zeros on deltaX and deltaY match what int fields get by default anyway.
		/// </summary>
		private int	deltaX = 0;
		private int deltaY = 0;
		private Selnodor.Extension.ToolTipEx m_ToolTipControl;
		/// <summary>
		/// The explicit null matches the default for a reference field; the document object is
		/// reached through this public field, so other classes can read or replace it directly.
		/// </summary>
		public  Iti6Document _iti6document = null;	// alpha ver3.1
		public  ItiHankoDocument DocumentHanko = null;
		private bool m_bShowRuler;
		/// <summary>
		/// A plain int array with no initializer; it stays null until assigned, and its length is
		/// whatever the assigning code chooses.
		/// </summary>
		public int[] userCustomColors;

		/// <summary>
		/// Cursor implements IDisposable, and cursors built from files or resources hold native
		/// handles until disposed; both hand cursors are public instance fields, so any code
		/// holding the frame can swap them.
		/// </summary>
		public Cursor m_cursorHandHold;
		public Cursor m_cursorHandUnhold;

		public bool bIsPropertyPanelFocused;
		public bool bIsTablePanelFocused;

		/// <summary>
		/// The three zoom cursors are private and start null; a Cursor field that is still null has
		/// nothing to assign to Control.Cursor yet.
		/// </summary>
		private Cursor m_cursorZoomIn;
		private Cursor m_cursorZoomOut;
		private Cursor m_cursorZoom;
		
		private Cursor cursorPre;
		/// <summary>
		/// Static, so one Cursor object is shared by every MainFrame instance and reached as
		/// MainFrame.m_cursorRotate without an instance; assigning it from any frame changes it for
		/// all of them, and m_cursorDragTab below works the same way.
		/// </summary>
		public static Cursor m_cursorRotate;
		public static Cursor m_cursorDragTab;

		//to preview
		private System.Collections.Generic.List<ItiObjectView> _lstitiobject_viewer;
		/// <summary>
		/// These window and panel fields are public, so other classes can reach the object list,
		/// fix-sub tab, text-object dialog and favourite panel through the frame; each is null
		/// until created.
		/// </summary>
		public Selnodor.PropSheet.Commons.ItiObjectList form_view_objects;
		public Selnodor.PropSheet.Commons.ItiFixSubTab  form_view_fixsub;
		public PropSheet.Commons.DlgViewRectObject form_view_text_object;
		public PropSheet.ItiPrpRect wnd_favourite;			// add for ver2.0
		/// <summary>
		/// listWidth and listHeight are two independent public lists with no initializer; nothing
		/// in their types keeps their lengths equal, so code pairing entry i of one with entry i of
		/// the other depends on whoever fills them.
		/// </summary>
		public List<int> listWidth;
		public List<int> listHeight;
		
		/// <summary>
		/// Popup menu type from Crownwood.Magic.Menus, separate from the Windows Forms
		/// ContextMenuStrip fields declared further down.
		/// </summary>
		private PopupMenu _popupMenu;

		// to editor
		public Selnodor.Objects.ItiLabelTable ForcedEdit_LabelTable;
		/// <summary>
		/// Public and starting at ITI_RECT_CREATE_NORMAL rather than relying on the enum's default
		/// member.
		/// </summary>
		public ItiEnumCreateOption enumPreCreateState = ItiEnumCreateOption.ITI_RECT_CREATE_NORMAL;
		public bool m_bIsShown;
		private bool bIsOnlyTextAssign;
		/// <summary>
		/// bCtrlPressed and bShiftPressed are stored copies, so they can differ from the keyboard
		/// if a key change is missed; Control.ModifierKeys reads the live modifier state when that
		/// matters.
		/// </summary>
		private bool bCtrlPressed;
		private bool bShiftPressed;
		public PropSheet.ControlMenuForTextObj controlMenuForTextObj;
		public PropSheet.PoperContainer contextMenuForTextObj;
		private bool bMouseIncontextObjectView;

        /// <summary>
        /// No access modifier, so this preview form field is private.
        /// </summary>
        PreviewForm frmPreview;
		public bool bTempFlag;

		/// <summary>
		/// Public and starting at 0; as an int it wraps to int.MinValue past int.MaxValue in
		/// unchecked code rather than throwing.
		/// </summary>
		public int m_nUndoRedoCounter = 0;
		private bool  m_bCancel = false;
		private bool  bMouseCaptured;

		public  bool textOneClickMode;
		
        private Selnodor.PropSheet.Commons.ItiProgSortingData m_ProgSortingData;

		#endregion

		/// <summary>
		/// Container for components that need disposal along with the form; IContainer.Dispose
		/// disposes every component that was added to it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Cursor spreadNormalCursor;

		/// <summary>
		/// The status bar is a StatusStrip; the statusXxx fields further down are
		/// ToolStripStatusLabel items and show only once added to its Items collection.
		/// </summary>
		private System.Windows.Forms.StatusStrip itiStatusBar;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator41;
		private System.Windows.Forms.MenuStrip itiMenuBar;
		
		//New Menu Item
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuSetting;
		/// <summary>
		/// Most menu commands are CustomToolStripItem from Selnodor.PropSheet.Commons; the order of
		/// these field declarations has no effect on menu order, which comes from the Items
		/// collections the items are added to.
		/// </summary>
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFile;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileNew;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileOpen;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileSave;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileSaveAs;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileSaveToImage;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileSaveToPDF;
                /// <summary>
                /// A plain ToolStripMenuItem rather than CustomToolStripItem like its neighbours,
                /// so members that exist only on CustomToolStripItem aren't available through this
                /// field.
                /// </summary>
                private System.Windows.Forms.ToolStripMenuItem menuFileSaveToTemplate;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileSetTwain;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFilePrintAdjust;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFilePrintWithBackground;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileSetUpPrint;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFilePrintPreview;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFilePrint;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorBeforeRecent;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorBeforeHanko;
		
		/// <summary>
		/// Menu item named for the recent-file list; the separators declared just above sit on
		/// either side of it.
		/// </summary>
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileMRU;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuFileAppExit;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEdit;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditUndo;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditRedo;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditCut;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditCopy;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditPaste;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditDelete;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditCopyText;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditPasteText;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditDeleteText;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditFindText;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditReplaceText;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditSelectAll;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditSelect;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditSelectText;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditSelectShape;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditSelectImage;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditSelectCheck;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditSelectQrcode;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuView;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewMainToolbar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewEditToolbar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewObjectToolbar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewCreateShapeToolbar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewArrangeToolbar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewControlToolbar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewStatusBar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewSwitchToolbarIcon;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewObjectProperty;		
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewResetToolbar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewRuler;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGrid;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGuide;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewNewGuide;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewDeleteAllGuide;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewLockGuide;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGuideSnap;
		/// <summary>
		/// The four menuViewGrideSnapDirection items below are separate fields, so nothing in their
		/// types makes one of them exclusive of the others.
		/// </summary>
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGrideSnap;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGrideSnapDirection;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGrideSnapDirectionLeftTop;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGrideSnapDirectionRightTop;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGrideSnapDirectionLeftBottom;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuViewGrideSnapDirectionRightBottom;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObject;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewText;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewMatrix;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewShape;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewImage;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewTableLinker;		// add at ver 2.0
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectSelectObject;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectTransparency;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectLock;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectRotateImage;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectRotateImageCCW90;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectRotateCW90;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectRotateImageFlip;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlign;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignTop;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignBottom;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignLeft;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignRight;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignCenter;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignMiddle;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignEqualizeVertSpace;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignEqualizeHorzSpace;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignEqualizeHeight;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignEqualizeWidth;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectAlignEqualizeSize;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectFieldInfo;		
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectLockAll;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObectTransparentAll;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectOrderTop;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectOrderBottom;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectOrderFront;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectOrderBack;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectRecognizeTable;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewRecogRegion;
		/// <summary>
		/// Declared among the object menu items though its name starts with menuSetting; again,
		/// declaration order doesn't place it in any menu.
		/// </summary>
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuSettingDefaultProperty;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectDeleteOutdoor;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackground;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundInitAngle;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundAdjustAngle;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundFromScanner;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundFromFile;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundExpert;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundEdit;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundRotate;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundRotateCCW;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundRotateFlip;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundRotateCW;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundZoom;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundZoomIn;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundZoomOut;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundZoomNormal;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundZoomAll;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuBackgroundSetDPI;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTable;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableNew;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableOpen;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableSave;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableInit;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableAutoSize;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableSize;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableZoomOut;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableZoomIn;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableMovingDirection;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableMovingDirectionDown;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableMovingDirectionRight;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableMovingDirectionUp;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableMovingDirectionLeft;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableViewField;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableSetUpPrint;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTablePrintPreview;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTablePrint;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableLink;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableLinkUpdate;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuWindow;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuWindowObjectView;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuWindowTable;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuWindowBoth;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuWindowAtTop;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuHelp;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuHelpSearch;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuHelpTutorial;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuHelpRegister;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuHelpUpdate;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuHelpAbout;

		/// <summary>
		/// A ToolStripContainer holds tool strips in its edge panels; ContentPanel below is the
		/// ToolStripContentPanel that fills the remaining centre area.
		/// </summary>
		private System.Windows.Forms.ToolStripContainer toolStripContainer;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
		private PropSheet.Commons.CustomToolStripItem menuStripTitlebarProperty;

		// Print Redefine
		public System.Drawing.Printing.PrintDocument printDocument;

		/// <summary>
		/// Context menu whose items are MyToolStripMenuItem from Selnodor.PropSheet, whereas the
		/// table context menus declared later use CustomToolStripItem.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextObjectView;
		private Selnodor.PropSheet.MyToolStripMenuItem contextUndo;		
		private Selnodor.PropSheet.MyToolStripMenuItem contextRedo;
		private Selnodor.PropSheet.MyToolStripMenuItem contextCut;
		private Selnodor.PropSheet.MyToolStripMenuItem contextCopy;
		private Selnodor.PropSheet.MyToolStripMenuItem contextPaste;
		private Selnodor.PropSheet.MyToolStripMenuItem contextDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator53;
		private Selnodor.PropSheet.MyToolStripMenuItem contextCopyString;
		private Selnodor.PropSheet.MyToolStripMenuItem contextPasteString;
		private Selnodor.PropSheet.MyToolStripMenuItem contextDeleteString;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparator54;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator55;
		
		/// <summary>
		/// Eight status-bar labels are declared here, with statusPaperSize added much further down;
		/// each is a ToolStripStatusLabel whose Text is set separately.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel statusHelp;
		private System.Windows.Forms.ToolStripStatusLabel statusImageSize;
		private System.Windows.Forms.ToolStripStatusLabel statusImageDPI;
		private System.Windows.Forms.ToolStripStatusLabel statusTableSize;
		private System.Windows.Forms.ToolStripStatusLabel statusIsKANA;
		private System.Windows.Forms.ToolStripStatusLabel statusCAPSLOCK;
		private System.Windows.Forms.ToolStripStatusLabel statusNUM;
		private System.Windows.Forms.ToolStripStatusLabel statusSCROLL;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAfterRecent;
		/// <summary>
		/// toolEditGroup and toolEditUnGroup have the tool prefix but the same CustomToolStripItem
		/// type as the menu items around them.
		/// </summary>
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditGroup;
		private Selnodor.PropSheet.Commons.CustomToolStripItem toolEditGroup;
		private Selnodor.PropSheet.Commons.CustomToolStripItem toolEditUnGroup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditCopyFormat;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditPasteFormat;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private Selnodor.PropSheet.MyToolStripMenuItem contextPasteFormat;
		private Selnodor.PropSheet.MyToolStripMenuItem contextCopyFormat;
		/// <summary>
		/// contextChkObjectPrint and contextChkObjectLock are MyToolStripMenuItem instances like
		/// the other object-view context items.
		/// </summary>
		private Selnodor.PropSheet.MyToolStripMenuItem contextChkObjectPrint;
		private Selnodor.PropSheet.MyToolStripMenuItem contextChkObjectLock;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator99;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditClearSelection;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuEditInvertSelection;

		private Selnodor.PropSheet.MyToolStripMenuItem contextHold;
		private Selnodor.PropSheet.MyToolStripMenuItem context1Click;

		/// <summary>
		/// Column, row and cell each get a separate ContextMenuStrip with its own undo, redo, copy,
		/// paste, clear and cut items; a ToolStripItem belongs to one ToolStrip at a time, and
		/// adding it to a second Items collection removes it from the first, so items can't be
		/// shared.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextTableColumn;
		private System.Windows.Forms.ContextMenuStrip contextTableRow;
		private System.Windows.Forms.ContextMenuStrip contextTableCell;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextCellUndo;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextCellRedo;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator56;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextCellCopy;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextCellPaste;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextCellClear;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextCellCut;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowUndo;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowRedo;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator57;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowAdd;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowInsert;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowDelete;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator58;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowCopy;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowPaste;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowClear;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextRowCut;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnUndo;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnRedo;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator59;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnAdd;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnInsert;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnDelete;
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator60;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnCopy;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnPaste;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnClear;
		private Selnodor.PropSheet.Commons.CustomToolStripItem contextColumnCut;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparator49;
		/// <summary>
		/// Table menu item, a CustomToolStripItem like the other table commands.
		/// </summary>
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuTableUseSeperator;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator61;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator62;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorHelpUpdate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator50;
		
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectManager;

		/// <summary>
		/// Split container of the CustomSplitConatiner type; the field name and type name are kept
		/// as they are.
		/// </summary>
		private Selnodor.Objects.CustomSplitConatiner splitContainerView;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewLabelTableLnk;	// add at ver 3.0
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewQrcode;	// add at ver3.0
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuRectObjectManager;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectNewCheck;	// add at version 5
		
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator64;		
		
		private Selnodor.PropSheet.MyToolStripMenuItem context_everyword;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeNewLine;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeRect;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeRound;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeRoundRect;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeStar;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeDiamond;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeHeart;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeCheck1;
		private Selnodor.PropSheet.Commons.CustomToolStripItem menuObjectShapeCheck2;
		/// <summary>
		/// Object-view context items for grouping and ordering; contextGoupSet keeps its spelling,
		/// and all nine are PropSheet.MyToolStripMenuItem.
		/// </summary>
		private PropSheet.MyToolStripMenuItem contextGoupSet;
		private PropSheet.MyToolStripMenuItem contextGroup;
		private PropSheet.MyToolStripMenuItem contextUnGroup;
		private PropSheet.MyToolStripMenuItem contextArrangeFront;
		private PropSheet.MyToolStripMenuItem contextArrangeBack;
		private PropSheet.MyToolStripMenuItem contextOrderTop;
		private PropSheet.MyToolStripMenuItem contextOrderBottom;
		private PropSheet.MyToolStripMenuItem contextOrderForward;
		private PropSheet.MyToolStripMenuItem contextOrderBackward;
		private ToolStripSeparator toolStripSeparator65;
		
		/// <summary>
		/// A single CollapsibleSplitter, while lsthorzSpliter further down holds a list of the same
		/// type.
		/// </summary>
		private Selnodor.Extension.CollapsibleSplitter horzSpliterAll;	
		/// <summary>
		/// A Windows Forms Timer raises Tick on the UI thread through the message loop, so its
		/// handler can touch controls directly, but ticks are not precise and are delayed while the
		/// UI thread is busy.
		/// </summary>
		private System.Windows.Forms.Timer timerDrag;
		/// <summary>
		/// Public tab control from Crownwood.Magic.Controls, a different type from
		/// System.Windows.Forms.TabControl; tabPage further down is a Crownwood TabPage to match.
		/// </summary>
		public Crownwood.Magic.Controls.TabControl tabControl;
		private TextBox txtRenameTab;
		private PropSheet.Commons.CustomToolStripItem menuFilePrintAll;
		private PropSheet.Commons.CustomToolStripItem menuFilePrintCustom;
		private PropSheet.Commons.CustomToolStripItem menuFilePrintAllCustom;
		private PropSheet.Commons.CustomToolStripItem menuFileLaunchHanko;
		private PropSheet.Commons.CustomToolStripItem menuBackgroundFromScannerRenzoku;
		/// <summary>
		/// The three collapsible panels are public, but m_prpPanelBar, the bar type from the same
		/// namespace, is private.
		/// </summary>
		public Extension.ItiCollapsePanel.ItiCollapsiblePanel m_prpObjListCollapsePanel;
		public Extension.ItiCollapsePanel.ItiCollapsiblePanel m_prpPanelCollapsePanel;
		private Extension.ItiCollapsePanel.ItiCollapsiblePanelBar m_prpPanelBar;
		public Extension.ItiCollapsePanel.ItiCollapsiblePanel m_prpFixSubCollapsePanel;
		// RIBBON
		private System.Windows.Forms.Panel panel100;
		/// <summary>
		/// The digits in the ribbon panel names don't set their layout; the panels are declared
		/// here as 3, 2, 4, 1, 5, 6, 7, 8.
		/// </summary>
		private RibbonStyle.RibbonPanel ribbonPanel3;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignRight;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignBottom;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignTop;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignLeft;
		private RibbonStyle.RibbonPanel ribbonPanel2;
		private RibbonStyle.RibbonMenuButton toolRibbonBackgroundFromScanner;
		private RibbonStyle.RibbonMenuButton toolRibbonBackgroundExport;
		private RibbonStyle.RibbonMenuButton toolRibbonBackgroundImport;
		private RibbonStyle.RibbonPanel ribbonPanel4;
		private RibbonStyle.RibbonPanel ribbonPanel1;
		private RibbonStyle.RibbonMenuButton toolRibbonFileNew;
		private RibbonStyle.RibbonMenuButton toolRibbonFileSave;
		private RibbonStyle.RibbonMenuButton toolRibbonFileOpen;
		private RibbonStyle.RibbonMenuButton toolRibbonFileSaveToPDF;
		private RibbonStyle.RibbonPanel ribbonPanel5;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignCenter;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignEqualizeHorzSpace;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignMiddle;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignEqualizeVertSpace;
		private RibbonStyle.RibbonPanel ribbonPanel6;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignEqualizeHeight;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignEqualizeWidth;
		private RibbonStyle.RibbonMenuButton toolRibbonObjectAlignEqualizeSize;
		private RibbonStyle.RibbonPanel ribbonPanel7;
		private RibbonStyle.RibbonMenuButton toolRibbonFilePrint;
		private RibbonStyle.RibbonMenuButton toolRibbonFilePrintPosition;
		private RibbonStyle.RibbonMenuButton toolRibbonFilePrintPreview;
		/// <summary>
		/// A RibbonMenuCheckBox among RibbonMenuButton items, so it carries a checked state;
		/// toolRibbonEditRecog below is the other check box in the ribbon.
		/// </summary>
		private RibbonStyle.RibbonMenuCheckBox toolRibbonFilePrintBackground;
		private RibbonStyle.RibbonPanel ribbonPanel8;
		private RibbonStyle.RibbonMenuCheckBox toolRibbonEditRecog;
		private RibbonStyle.RibbonMenuButton toolRibbonEditAutoTable;
		private RibbonStyle.RibbonMenuButton toolRibbonEditReplace;
		private RibbonStyle.RibbonMenuButton toolRibbonEditSearch;
        /// <summary>
        /// Public MozPane with public MozItem entries for the object-creation commands, so other
        /// classes can reach these toolbar items through the frame.
        /// </summary>
        public Pabo.MozBar.MozPane mozToolbar;
        public Pabo.MozBar.MozItem toolStripObjectNewText;
		public Pabo.MozBar.MozItem toolStripObjectNewMatrix;
        public Pabo.MozBar.MozItem toolStripObjectNewCheck;
        public Pabo.MozBar.MozItem toolStripObjectNewShape;
		public Pabo.MozBar.MozItem toolStripObjectNewImage;
		public Pabo.MozBar.MozItem toolStripObjectNewQrcode;
		public Pabo.MozBar.MozItem toolStripObjectNewTableLinker;
        public Pabo.MozBar.MozItem toolStripObjectNewLabelTableLnk;
		private ToolStripSeparator toolStripSeparator35;
		/// <summary>
		/// menuSettingRestoreProperty and contextMergeObject are plain ToolStripMenuItem rather
		/// than the custom item types used elsewhere.
		/// </summary>
		private ToolStripMenuItem menuSettingRestoreProperty;
		private ToolStripMenuItem contextMergeObject;
		private ToolStripSeparator toolStripSeparatorMergeObject;
        private ToolStripStatusLabel statusPaperSize;
		/// <summary>
		/// Both search dialogs start null, so code reaching them through these fields has to handle
		/// the case where no instance has been created yet.
		/// </summary>
		private Selnodor.PropSheet.Commons.FindString finddlg = null;
        private Selnodor.PropSheet.Commons.ReplaceString replacedlg = null;
        public ItiPrpDlgFrame form_property;
        /// <summary>
        /// Bitmap wraps a GDI+ image and implements IDisposable, so each bitmap stored here holds
        /// native memory until disposed.
        /// </summary>
        private Bitmap bmpCollap;
        private Bitmap bmpExpand;
        public bool m_bItiRectIsRotatingByAngleNumeric;
        /// <summary>
        /// Property panels for shape, rect, image, check and QR code are public, so other classes
        /// can reach them through the frame; each is null until created.
        /// </summary>
        public PropSheet.ItiPrpShape m_prpShape;
        public PropSheet.ItiPrpRect m_prpRect;
        public PropSheet.ItiPrpImage m_prpImage;
        public PropSheet.ItiPrpCheck m_prpCheck;
        public PropSheet.ItiPrpQRCode m_prpQRCode;
        private int _nNewMode;
        /// <summary>
        /// An int starting at 0; the name is kept as it stands.
        /// </summary>
        private int m_nIdentificationOfDocumentinClipboad;
	
        /// <summary>
        /// Page counters start at 0 and are plain ints, so no range between them is enforced by the
        /// field types.
        /// </summary>
        private int m_nCurrentPage;
        private int m_nPageCount;
        

		private ItiToolStripButton toolStripBackgroundFromScanner;
		private ItiToolStripButton toolStripBackgroundFromFile;
		/// <summary>
		/// None of the List fields from here on has an initializer, so each is null until
		/// constructed, and touching one earlier throws NullReferenceException.
		/// </summary>
		private List<ItiToolStripButton> lsttoolStripBackgroundExpert;
		private ToolStripSeparator toolStripSeparator37;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundObjFieldInfo;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundSelectObj;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundEditUndo;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundEditRedo;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundEditDelete;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundEditPaste;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundEditCut;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundEditCopy;
		/// <summary>
		/// The zoom controls are held in lists of PropSheet.ItiToolStripComboBox, parallel in
		/// naming to lsttoolStripComboBoxTableZoom further down.
		/// </summary>
		private List<PropSheet.ItiToolStripComboBox> lsttoolStripComboBoxZoom;
		private List<PropSheet.ItiToolStripBackgroundPanel> lsttoolStripBackgroundZoomPanel;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripTableRefresh;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripTableLink;
		private List<PropSheet.ItiToolStripTablePanel> lsttoolStripTableZoomPanel;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundZoomNormal;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundZoomAll;
		private ToolStripSeparator toolStripSeparator38;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolstripBackgroundAdjustOffset;
		private List<ItiToolStripButton> lsttoolStripBackgroundAdjustAngle;
		private List<ItiToolStripButton> lsttoolStripBackgroundRotateCCW;
		private List<ItiToolStripButton> lsttoolStripBackgroundRotateFlip;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripBackgroundRotateCW;
		private ToolStripSeparator toolStripSeparator36;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripViewRuler;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripViewGrid;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripTableNew;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripTableOpen;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripTableSave;
		private List<ItiToolStripButton> lsttoolStripTableAutoSize;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripTableSize;
		private ToolStripSeparator toolStripSeparator40;
		private List<PropSheet.ItiToolStripComboBox> lsttoolStripComboBoxTableZoom;
		private List<PropSheet.ItiToolStripRibbonButton> lsttoolStripTableDock;
		private List<Objects.ItiEditBox> lstm_itiInBox;
		private int nRefreshDrawCount;
		/// <summary>
		/// A Point struct, so it is never null and starts at (0, 0).
		/// </summary>
		private Point ptWorkspaceLocation;

		/// <summary>
		/// View-level controls (backgrounds, spreads, rulers, scroll bars, workspace panels,
		/// splitters, layout panels and tool strips) are each held in their own List; nothing in
		/// the types ties entry i of one list to entry i of another.
		/// </summary>
		private List<MainClasses.Background> lstpicturebox;
		private List<FarPoint.Win.Spread.SheetView> lstfpSheetForFormula;
		private List<ItiFpSpread> lstfpSpreadForPrint;
		private List<ItiPictureBox> lstpanelOriginRuler;
		/// <summary>
		/// A single PictureBox, while lstpreviewPanel holds a list of panels.
		/// </summary>
		private System.Windows.Forms.PictureBox previewBox;
		private List<ItiPictureBox> lstpanelHRuler;
		private List<ItiPictureBox> lstpanelVRuler;
		private List<MainClasses.ItiVScrollBar> lstvscrollObjectView;
		private List<System.Windows.Forms.Panel> lstpreviewPanel;
		private List<MainClasses.ParentPanel> lstworkspacePanel;
		private List<MainClasses.ItiHScrollBar> lsthscrollObjectView;
		private List<Objects.CustomSplitConatiner> lstsplitContainerAll;
		private List<Extension.CollapsibleSplitter> lsthorzSpliter;
		private List<ItiTableLayoutPanel> lsttableLayoutPane;
		private List<MainClasses.CustomToolStrip> lsttoolStripBackground;
		private List<ItiFpSpread> lstfpSpread;
		private List<MainClasses.CustomToolStrip> lsttoolStripTable;
		
		/// <summary>
		/// Two more spread lists, each null until created like the lists above.
		/// </summary>
		private List<ItiFpSpread> lstfpTempSpread;
		private List<ItiFpSpread> lstfpSpreadForFormula;
		private Crownwood.Magic.Controls.TabPage tabPage;
		/// <summary>
		/// Private load flag, false until set.
		/// </summary>
		private bool IsLoading;
		private bool bIsApplyedEditorChange;
		private bool bIsColumnWidthChanged;
		private bool bIsSawChangeWH;
		/// <summary>
		/// Public and starting at 0, which is also a valid first-row index, so this field alone
		/// can't tell "no row yet" from row 0.
		/// </summary>
		public  int nActiveRowIdx;
		private bool bIsDownColumnHeader;
		
		/// <summary>
		/// bDragDropProcessed and isOpening are private and start false.
		/// </summary>
		private bool bDragDropProcessed;
		private bool isOpening;
		/// <summary>
		/// Public, so other classes can read or set it through the frame.
		/// </summary>
		public  bool isFileClosing;
    }
}
