namespace Selnodor.Objects
{
    /// <summary>
    /// 全角半角変換
    /// </summary>
    internal enum CONVERT_HALF2FULL
    {
        /// <summary>
        /// NONE is 0, so a default value means no conversion.
        /// </summary>
        NONE,   //しない 
        HALF,   //半角に
        FULL    //全角に
    }
}
