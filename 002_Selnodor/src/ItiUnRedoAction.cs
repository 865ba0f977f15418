namespace Selnodor
{
    /// <summary>
    /// 表の元に戻す/やり直し操作の種類
    /// </summary>
    public enum ItiUnRedoAction
    {
        /// <summary>
        /// None is -1 so every real action starts at 0 and stays a valid index.
        /// </summary>
        None = -1,
        InsertColumns = 0,//列挿入
        AddColumns,//列追加
        DeleteColumns,//列削除
        InsertRows,//行挿入
        AddRows,//行追加
        DeleteRows,//行削除
        ChangeCells,//セル変更
        ChangeCellSizes,//セルサイズ変更
        ChangeHeaderName//ヘッダー名変更
    }
}
