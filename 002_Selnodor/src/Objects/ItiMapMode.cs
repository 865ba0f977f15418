/*
 * Values equal the GDI SetMapMode constants MM_ISOTROPIC (7) and MM_ANISOTROPIC (8).
 */
namespace Selnodor.Objects
{
    /// <summary>
    /// マッピングモード
    /// </summary>
    internal enum ItiMapMode
    {
        MM_ISOTROPIC = 7,
        MM_ANISOTROPIC = 8
    }
}
