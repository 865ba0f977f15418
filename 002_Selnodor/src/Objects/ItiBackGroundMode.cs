/*
 * Values equal the GDI SetBkMode constants TRANSPARENT (1) and OPAQUE (2).
 */
namespace Selnodor.Objects
{
    /// <summary>
    /// 描画対象のバックグラウンドモード
    /// </summary>
    internal enum ItiBackGroundMode
    {
        TRANSPARENT = 1,
        OPAQUE = 2
    }
}
