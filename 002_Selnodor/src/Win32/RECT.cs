using System.Runtime.InteropServices;

namespace Win32
{
    /// <summary>
    /// The Win32 RECT structure, as the IME structures in Selnodor.Objects embed it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
