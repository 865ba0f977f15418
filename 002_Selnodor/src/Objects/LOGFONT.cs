/*
 * Interop layout of the Win32 LOGFONT structure, so a font description can be handed to GDI.
 */
using System.Runtime.InteropServices;

namespace Selnodor.Objects
{
    /// <summary>
    /// LogFontは、WindowsのAPIです。
    /// フォントの作成に必要な情報を作成します。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Auto)]
    internal struct LOGFONT
    {
        public int lfHeight ;			//フォントの高さ
        public int lfWidth ;			//フォントの横幅
        /// <summary>
        /// Escapement and orientation follow Win32 LOGFONT units, tenths of a degree.
        /// </summary>
        public int lfEscapement ;
        public int lfOrientation ;
        public int lfWeight ;			//文字の太さ
        /// <summary>
        /// The flag bytes are 0 for off and nonzero for on.
        /// </summary>
        public byte lfItalic ;			//イタリック体ならTRUE
        public byte lfUnderline ;		//下線
        public byte lfStrikeOut ;		//取り消し線
        public byte lfCharSet ;			//文字のキャラクタセット
        public byte lfOutPrecision ;	//文字の出力精度
        public byte lfClipPrecision ;	//クリッピング精度
        public byte lfQuality ;			//出力の品質
        public byte lfPitchAndFamily ;	//フォントピッチおよびフォントファミリ
        /// <summary>
        /// The face name is marshalled into a fixed 32-character buffer, matching LF_FACESIZE,
        /// which includes the terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName ;		//フォント名
	}
}
