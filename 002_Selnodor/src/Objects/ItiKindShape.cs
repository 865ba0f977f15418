namespace Selnodor.Objects
{
    /// <summary>
    /// 描画図形列挙
    /// "とまれ"等特殊図形
    /// </summary>
    public enum ItiKindShape
    {
        /// <summary>
        /// none is 0, so an unset shape kind means no shape.
        /// </summary>
        none=0,//無し
        line,//直線
        rectangle,//長方形
        ellipse,//楕円
        roundedrectangle,//角丸長方形
        star,//☆
        diamond,//◆
        heart,//♡
        check1,//〇
        check2,//□
        check3,//☆
        /// <summary>
        /// Not a drawable kind; it is used only as a counting marker.
        /// </summary>
        rectangle4Preview1click//ShowPreviewWithTotalCopyCountでカウント用
    }
}
