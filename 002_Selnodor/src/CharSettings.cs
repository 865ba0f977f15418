namespace Selnodor
{
    /// <summary>
    /// GDI font character sets (the lfCharSet values of a LOGFONT).
    /// </summary>
    public enum CharSettings : byte
    {
        SHIFTJIS = 128
    }
}
