/*
 * Content kinds for rectangle text, numbered from zero: Text, Field, Formula and Date.
 */
using System.Windows.Forms;

namespace Selnodor.Objects
{
    /// <summary>
    /// 文字タイプ:テキスト,フィールド,関数
    /// </summary>
    internal enum ItiRectTextMode
    {
        Text=0,
        Field,
        Formula,
        Date
    }
}
