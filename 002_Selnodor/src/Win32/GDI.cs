// Managed version of the gdi32 font calls the text layout makes (SelectObject, DeleteObject).
// Under Mono there are no gdi32 font handles: ItiFont measures with System.Drawing (and keeps the
// fonts), takes a handle from here as a token, and this class keeps the font selected in each
// device context as GDI would.
using System;
using System.Collections.Generic;

namespace Win32
{
    internal static class GDI
    {
        /// <summary>
        /// What every device context holds before a font is selected into it, as GDI's stock font.
        /// </summary>
        internal static readonly IntPtr StockFont = new IntPtr(1);

        private static readonly Dictionary<IntPtr, IntPtr> m_dicSelected = new Dictionary<IntPtr, IntPtr>();
        private static long m_nLastHandle = StockFont.ToInt64();

        /// <summary>
        /// Hands out a new object handle.
        /// </summary>
        internal static IntPtr CreateObject()
        {
            return new IntPtr(++m_nLastHandle);
        }

        /// <summary>
        /// Selects the object into the device context and returns the one selected before it
        /// (the stock font for a context that had none). Zero selects nothing and returns zero, as
        /// GDI does.
        /// </summary>
        public static IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj)
        {
            if (hgdiobj == IntPtr.Zero)
                return IntPtr.Zero;

            IntPtr hOld;
            if (!m_dicSelected.TryGetValue(hdc, out hOld))
                hOld = StockFont;
            // A context back on its stock font needs no entry.
            if (hgdiobj == StockFont)
                m_dicSelected.Remove(hdc);
            else
                m_dicSelected[hdc] = hgdiobj;
            return hOld;
        }

        /// <summary>
        /// Ends the handle; nothing is held behind it. False for zero and the stock font, which
        /// cannot be deleted.
        /// </summary>
        public static bool DeleteObject(IntPtr hObject)
        {
            return hObject != IntPtr.Zero && hObject != StockFont;
        }
    }
}
