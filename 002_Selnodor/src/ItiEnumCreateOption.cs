namespace Selnodor
{
    /// <summary>
    /// What a mouse drag on the work area does: select, or create an object of a kind.
    /// </summary>
    public enum ItiEnumCreateOption
    {
        select = 0,
        createNone,
        createShap,
        ITI_RECT_CREATE_NORMAL
    }
}
