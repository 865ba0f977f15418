/*
 * Capture targets numbered 0 to 2: desktop, one window, or a region.
 */
using System.Windows.Forms;
using System.IO.Compression;

namespace Selnodor
{
    /// <summary>
    /// ウィンドウスナップショット取得方法
    /// </summary>
    public enum eSnapType
    {
        CT_DESKTOP = 0,
        CT_WINDOW = 1,
        CT_REGION = 2,
    }
}
