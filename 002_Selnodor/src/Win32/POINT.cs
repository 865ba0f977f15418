using System.Runtime.InteropServices;

namespace Win32
{
    /// <summary>
    /// The Win32 POINT structure, as the IME structures in Selnodor.Objects embed it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public int x;
        public int y;
    }
}
