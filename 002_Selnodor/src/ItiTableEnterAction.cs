namespace Selnodor
{
    /// <summary>
    /// 表内EnterKey動作方向
    /// </summary>
    internal enum ItiTableEnterAction
    {
        /// <summary>
        /// Zero means Enter does not move the active cell.
        /// </summary>
        none = 0,//無し
        up,//上
        right,//右
        down,//下
        left//左
    }
}
