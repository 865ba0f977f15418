namespace Selnodor.Objects
{
    /// <summary>
    /// 文字寄せ方向列挙型
    /// </summary>
    /// <summary xml:lang="en">
    /// ItiDrawText text direction
    /// </summary>
    internal enum ItiTextAlignment
    {
        /// <summary xml:lang="ja">
        /// 指定なし
        /// </summary>
        /// <summary xml:lang="en">
        /// 指定なし
        /// </summary>
        none = -1,
        /// <summary xml:lang="ja">
        /// 左寄せ
        /// </summary>
        /// <summary xml:lang="en">
        /// 左寄せ
        /// </summary>
        left = 0,
        /// <summary xml:lang="ja">
        /// 中央
        /// </summary>
        /// <summary xml:lang="en">
        /// ItiDrawText text center
        /// </summary>
        centre = 1,
        /// <summary xml:lang="ja">
        /// 右寄せ
        /// </summary>
        /// <summary xml:lang="en">
        /// ItiDrawText text right
        /// </summary>
        right = 2,
        /// <summary xml:lang="ja">
        /// 均等仕上げ
        /// </summary>
        /// <summary xml:lang="en">
        /// ItiDrawText text justify
        /// </summary>
        justify = 3
    }
}
