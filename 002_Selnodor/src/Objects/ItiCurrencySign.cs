namespace Selnodor.Objects
{
    /// <summary>
    /// 通貨記号
    /// </summary>
    internal enum ItiCurrencySign
    {
        /// <summary>
        /// None is -1 so 0 to 3 can index per-sign data directly.
        /// </summary>
        None = -1,
        Yen = 0,//日本円・円
        Dollar = 1,//U.S.ドル
        Paund = 2,//Paund
        Yuro = 3//独ユーロ
    }
}
