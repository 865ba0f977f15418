namespace Selnodor
{
    /// <summary>
    /// Handle of an object under the mouse. The values 1 to 8 run round the frame in the order of
    /// GetHandlePoint (left-top first, clockwise), so a handle index i maps to (ItiEnumResize)(i + 1)
    /// and a rotation by 45 degrees shifts the value by one.
    /// </summary>
    public enum ItiEnumResize
    {
        none = 0,
        resizeLeftTop,
        resizeTop,
        resizeRightTop,
        resizeRight,
        resizeRightBottom,
        resizeBottom,
        resizeLeftBottom,
        resizeLeft,
        resizeRotate,
        /// <summary>
        /// The view's name for none: a plain move compares equal to none in the snap code.
        /// </summary>
        resizeNone = none,
        resizeRound
    }
}
