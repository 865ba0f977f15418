namespace Selnodor
{
    /// <summary>
    /// Reference for giving objects the same size: the first or the last selected.
    /// </summary>
    public enum ItiEqualSize
    {
        First = 0,
        Last
    }
}
