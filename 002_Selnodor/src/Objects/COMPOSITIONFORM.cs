/*
 * Interop layout of the Win32 IME COMPOSITIONFORM structure, laid out sequentially with 2-byte
 * packing.
 */
using System.Runtime.InteropServices;


namespace Selnodor.Objects
{
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Auto)]
    internal struct COMPOSITIONFORM 
    {
        public uint dwStyle;
        public Win32.POINT ptCurrentPos;
        public Win32.RECT rcArea;
    }
}
