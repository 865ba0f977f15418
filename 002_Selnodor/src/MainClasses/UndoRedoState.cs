namespace Selnodor.MainClasses
{
    /// <summary>
    /// ヒストリー状態
    /// </summary>
    internal enum UndoRedoState
    {
        /// <summary>
        /// Order sets the implicit values 0 to 5; append rather than insert.
        /// </summary>
        Change,//値を変更
        Delete,//図形を削除
        Create,//図形を作成
        Group,//グループ化
        Ungroup,//グループ解除
        AllState//全てオプション
    }

}
