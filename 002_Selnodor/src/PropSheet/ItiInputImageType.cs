/*
 * Image update states: none, new input, change, or always ask.
 */
namespace Selnodor.PropSheet
{
    /// <summary>
    /// 画像ファイルの更新状態
    /// </summary>
    public enum ItiInputImageType
    {
        INPUT_NONE,
        INPUT_IMAGE,
        CHANGE_IMAGE,
        INPUT_IMAGE_TYPE_ALWAYS_ASK
    }
}
