using System.Windows.Forms;

namespace Selnodor.PropSheet
{
    /// <summary>
    /// Property panel of text objects.
    /// </summary>
    public class ItiPrpRect : UserControl
    {
        /// <summary>
        /// False while a text entry has not been settled; pasting is refused meanwhile.
        /// </summary>
        public static bool m_bInputSettle = true;
    }

    /// <summary>
    /// Property panel of shapes.
    /// </summary>
    public class ItiPrpShape : UserControl
    {
    }

    /// <summary>
    /// Property panel of images.
    /// </summary>
    public class ItiPrpImage : UserControl
    {
    }

    /// <summary>
    /// Property panel of check boxes.
    /// </summary>
    public class ItiPrpCheck : UserControl
    {
    }

    /// <summary>
    /// Property panel of QR codes.
    /// </summary>
    public class ItiPrpQRCode : UserControl
    {
    }
}
