/*
 * Values equal the GDI SetGraphicsMode constants GM_COMPATIBLE (1) and GM_ADVANCED (2).
 */
namespace Selnodor.Objects
{
    /// <summary>
    /// 描画対象のグラフィックモード
    /// </summary>
    internal enum ItiGraphicsMode
    {
        GM_COMPATIBLE = 1,
        GM_ADVANCED = 2
    }
}
