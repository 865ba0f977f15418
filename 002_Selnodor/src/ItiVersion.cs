/*
 * Product edition kinds; NONE is zero, so it is the default value.
 */
namespace Selnodor
{
    /// <summary>
    /// Iti-Pro製品版種類
    /// </summary>
    public enum ItiVersion
    {
        NONE,
        TD2,
        TP2,
        TP3,
        TP4,
        TP5,
        TP6,
        TP7,
        TP8,
        TP9
    }
}
