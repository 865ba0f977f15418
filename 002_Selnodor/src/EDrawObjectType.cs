namespace Selnodor
{
    /// <summary>
    /// Kind of drawing object; the value indexes ObjectDefaultNameArrray.
    /// </summary>
    public enum EDrawObjectType
    {
        None = 0,
        DrawText,
        DrawShape,
        DrawImage
    }
}
