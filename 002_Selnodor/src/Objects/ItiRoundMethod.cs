namespace Selnodor.Objects
{
    /// <summary>
    /// 端数処理方法
    /// </summary>
    internal enum ItiRoundMethod
    {
        /// <summary>
        /// Round is 0 and so the default rounding method.
        /// </summary>
        Round,//四捨五入
        CutDown,//切り捨て
        CutUp//切り上げ
    }
}
