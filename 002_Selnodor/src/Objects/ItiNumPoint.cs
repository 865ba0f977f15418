/*
 * The first four values equal their digit count (0 to 3); the value 4 selects automatic placement.
 */
namespace Selnodor.Objects
{
    /// <summary>
    /// 小数点以下桁数
    /// </summary>
    internal enum ItiNumPoint
    {
        NumPoint0 = 0,
        NumPoint1 = 1,
        NumPoint2 = 2,
        NumPoint3 = 3,
        NumPointAuto = 4//通貨で壱阡円未満表示の場合
    }
}
