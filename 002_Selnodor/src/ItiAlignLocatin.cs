namespace Selnodor
{
    /// <summary>
    /// Reference for aligning objects: the first selected, the last selected, or the box round all.
    /// </summary>
    public enum ItiAlignLocatin
    {
        First = 0,
        Last,
        Most
    }
}
