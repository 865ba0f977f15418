namespace Selnodor
{
    /// <summary>
    /// Members carry no explicit values, so their order is their stored number; append new units at
    /// the end.
    /// </summary>
    public enum ItiUnit
    {
        //ミリメートル
        Milimeter,
        //インチ
        Inch,
        //ポイント
        Point,
        //センチメートル
        Centimeter,
        //ピクセル
        Pixel
    }
}
