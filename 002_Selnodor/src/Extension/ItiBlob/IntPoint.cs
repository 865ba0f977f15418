/*
 * Two public, mutable integer fields X and Y, which the constructor sets together.
 */
namespace Selnodor.Extension.ItiBlob
{
    /// <summary>
    /// A pixel position.
    /// </summary>
    public struct IntPoint
    {
        public int X;
        public int Y;

        public IntPoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
