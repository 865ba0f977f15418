namespace Selnodor.Objects
{
    /// <summary>
    /// 型定義:日本語エディタの選択候補ウィンドウと変換候補ウィンドウの状態
    /// </summary>
    internal enum EDITOR_STATE
    {
        /// <summary>
        /// HIDE is 0, so a new field starts hidden without being set.
        /// </summary>
        HIDE,       // 非表示（初期値）
        CANDIDATING,// 選択候補ウィンドウ/変換候補ウィンドウを開いている状態 
        EDITING     // 編集中＝ひらなな状態
    }
}
