/*
 * Check mark shapes; circle and rectangle each come in outline and filled forms.
 */
namespace Selnodor.Objects
{
    /// <summary>
    /// チェック形状
    /// </summary>
    internal enum CHECK_TYPE
    {
        CHECK,
        CROSS,
        CIRCLE,
        RECTANGLE,
        CIRCLE_FILL,
        RECTANGLE_FILL
    }
}
