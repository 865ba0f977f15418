namespace Selnodor
{
    /// <summary>
    /// Corner or edge of an object that snaps to the grid. Old files store it as a number
    /// (m_nSnapOrient), so the order is fixed.
    /// </summary>
    public enum ItiGridSnapDirection
    {
        NONE = 0,
        LeftTop,
        RightTop,
        LeftBottom,
        RightBottom,
        Left,
        Right,
        Top,
        Bottom
    }
}
