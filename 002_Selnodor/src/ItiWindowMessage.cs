namespace Selnodor
{
    /// <summary>
    /// Iti-Pro専用ウィンドウメッセージ　7.0.5.55523用
    /// </summary>
    public enum ItiWindowMessage
    {
        /// <summary>
        /// These two equal the standard Win32 mouse messages.
        /// </summary>
        LBUTTONDOWN = 0x0201,
        LBUTTONUP = 0x0202,
        /// <summary>
        /// Custom messages start at 0x0401, just above WM_USER (0x0400), to avoid clashing with
        /// system messages.
        /// </summary>
        SCANNER_SCANNED = 0x0401,
        PRINT_FILE = 0x0403,//印刷ファイルを指定ウィンドウに表示
        SCANNER_SELECT = 0x0404,
        GET_TAB_TITLE= 0x0405,//Iti-Pro SDIのTab文字取得
        SET_TAB_TITLE = 0x0406,//Iti-Pro SDIのTab文字設定
        SET_ADD_TAB = 0x0407,//Iti-Pro SDIのTabを再設定
        REMOVE_SOURCE_TAB=0x0408//指定Tabファイルを削除　参照文書など
    }
}
