namespace Selnodor.Objects
{
    /// <summary>
    /// 上部スタイル形式
    /// </summary>
    public enum ItiHankoStyleType
    {
        /// <summary>
        /// Members have implicit values 0 to 12; the trailing comma lets new styles be appended,
        /// and inserting one renumbers every later style.
        /// </summary>
        None,//なし
        NormalEllipseCenterTwoLine,//通常スタイル楕円・中央2分割
        NormalEllipseCenterOneLine,//通常スタイル楕円・中央1分割
        NormalEllipse,//通常スタイル楕円
        FillNormalEllipse,//通常スタイル楕円枠塗りつぶし
        LongishEllipse,//縦型スタイル
        FillLongishEllipse,//縦型スタイル塗りつぶし
        RoundRectangle,//通常スタイル角丸
        FillRoundRectangle,//通常スタイル角丸塗りつぶし
        LongishRoundRectangle,//縦型スタイル角丸
        FillLongishRoundRectangle,//縦型スタイル角丸塗りつぶし
        LandscapeRoundRectangle,//横型スタイル角丸
        FillLandscapeRoundRectangle,//横型スタイル角丸塗りつぶし
    }
}
