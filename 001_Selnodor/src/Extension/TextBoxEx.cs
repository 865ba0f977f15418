using System.Windows.Forms;

namespace Selnodor.Extension
{
    /// <summary>
    /// プロパティシートとセル編集で使うテキストボックス
    /// </summary>
    public class TextBoxEx : TextBox
    {
    }
}
