using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Selnodor.Objects
{
    /// <summary>
    /// Geometry shared by the stamp objects (ItiHankoDrawObject) and the form objects
    /// (ItiDrawObject). A shape is a center, an unrotated size and an angle in degrees; its region
    /// is the axis-aligned box round the rotated shape. Handles are numbered as ItiEnumResize:
    /// 0 left-top, 1 top, 2 right-top, 3 right, 4 right-bottom, 5 bottom, 6 left-bottom, 7 left,
    /// 8 rotate.
    /// </summary>
    internal static class ItiObjectGeometry
    {
        /// <summary>
        /// Box round the shape turned by curl degrees about its center.
        /// </summary>
        public static RectangleF GetBoundingBox(PointF ptCenter, SizeF szSize, float fCurl)
        {
            float radiusSize = Convert.ToSingle(Math.Sqrt(szSize.Width * szSize.Width / 4 + szSize.Height * szSize.Height / 4));

            float rad1 = Convert.ToSingle(Math.Atan2(szSize.Height, szSize.Width));
            float rad2 = Convert.ToSingle(fCurl * Math.PI / 180);

            PointF[] vertex = new PointF[]{new PointF(ptCenter.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)), ptCenter.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2))),
                                           new PointF(ptCenter.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)), ptCenter.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2))),
                                           new PointF(ptCenter.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)), ptCenter.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2))),
                                           new PointF(ptCenter.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)), ptCenter.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)))};

            // Width and height temporarily hold the right and bottom edges. The next line turns
            // them into sizes.
            RectangleF rt = new RectangleF(Math.Min(Math.Min(vertex[0].X, vertex[2].X), Math.Min(vertex[1].X, vertex[3].X)), Math.Min(Math.Min(vertex[0].Y, vertex[2].Y), Math.Min(vertex[1].Y, vertex[3].Y)), Math.Max(Math.Max(vertex[0].X, vertex[2].X), Math.Max(vertex[1].X, vertex[3].X)), Math.Max(Math.Max(vertex[0].Y, vertex[2].Y), Math.Max(vertex[1].Y, vertex[3].Y)));
            rt.Size = new SizeF(rt.Width - rt.Left, rt.Height - rt.Top);
            return rt;
        }

        /// <summary>
        /// Stores a new region. Returns true when the shape is rotated, so the caller must rebuild
        /// the region from center, size and angle (the result may then differ from value).
        /// </summary>
        public static bool SetRegion(RectangleF value, ref RectangleF position, ref PointF center, ref SizeF size, float fCurl)
        {
            // Setting the same box does nothing.
            if (position == value)
                return false;

            // Same size means a pure move: only the center follows the box.
            if (position.Size == value.Size)
            {
                position = value;
                center = new PointF(Math.Min(position.Left, position.Right) + Math.Abs(position.Width) / 2, Math.Min(position.Top, position.Bottom) + Math.Abs(position.Height) / 2);
                return false;
            }

            // Scale factors against the old box. Example: a box going from 100x50 to 200x50
            // gives 2 and 1.
            float widthRate = value.Width / position.Width;
            float heightRate = value.Height / position.Height;
            position = new RectangleF(Math.Min(value.Left, value.Right), Math.Min(value.Top, value.Bottom), Math.Abs(value.Right - value.Left), Math.Abs(value.Top - value.Bottom));

            float szfSizeRate = size.Height / size.Width;
            float positionRate = position.Height / position.Width;
            // Unrotated or degenerate shapes take the box as their size directly.
            if (fCurl == 0 || size.IsEmpty || szfSizeRate == 0 || positionRate == 0)
            {
                size = new SizeF(Math.Abs(position.Width), Math.Abs(position.Height));
                center = new PointF(Math.Min(position.Left, position.Right) + Math.Abs(size.Width) / 2, Math.Min(position.Top, position.Bottom) + Math.Abs(size.Height) / 2);
                return false;
            }

            // A rotated shape scales its own size by the box ratios. The box is then rebuilt
            // from the rotation, so it may differ from the value assigned.
            size = new SizeF(size.Width * widthRate, size.Height * heightRate);
            center = new PointF(Math.Min(position.Left, position.Right) + Math.Abs(position.Width) / 2, Math.Min(position.Top, position.Bottom) + Math.Abs(position.Height) / 2);
            return true;
        }

        /// <summary>
        /// Corner or edge midpoint of the rotated shape that snaps to the grid.
        /// </summary>
        public static PointF GetCornerPoint(PointF ptMarker, SizeF sz, float fCurl, ItiGridSnapDirection enumSnapDirection)
        {
            float radiusSize = Convert.ToSingle(Math.Sqrt(sz.Width * sz.Width / 4 + sz.Height * sz.Height / 4));

            float rad1 = Convert.ToSingle(Math.Atan2(sz.Height, sz.Width));
            float rad2 = Convert.ToSingle(fCurl * Math.PI / 180);

            switch (enumSnapDirection)
            {
                case ItiGridSnapDirection.LeftTop:
                    return new PointF(ptMarker.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)), ptMarker.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)));
                case ItiGridSnapDirection.RightTop:
                    return new PointF(ptMarker.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)), ptMarker.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)));
                case ItiGridSnapDirection.LeftBottom:
                    return new PointF(ptMarker.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)), ptMarker.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)));
                case ItiGridSnapDirection.RightBottom:
                    return new PointF(ptMarker.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)), ptMarker.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)));
                case ItiGridSnapDirection.Left:
                    return new PointF(ptMarker.X - Convert.ToSingle((sz.Width / 2) * Math.Cos(rad2)), ptMarker.Y - Convert.ToSingle((sz.Width / 2) * Math.Sin(rad2)));
                case ItiGridSnapDirection.Right:
                    return new PointF(ptMarker.X + Convert.ToSingle((sz.Width / 2) * Math.Cos(rad2)), ptMarker.Y + Convert.ToSingle((sz.Width / 2) * Math.Sin(rad2)));
                case ItiGridSnapDirection.Top:
                    return new PointF(ptMarker.X + Convert.ToSingle((sz.Height / 2) * Math.Sin(rad2)), ptMarker.Y - Convert.ToSingle((sz.Height / 2) * Math.Cos(rad2)));
                case ItiGridSnapDirection.Bottom:
                    return new PointF(ptMarker.X - Convert.ToSingle((sz.Height / 2) * Math.Sin(rad2)), ptMarker.Y + Convert.ToSingle((sz.Height / 2) * Math.Cos(rad2)));
            }
            return PointF.Empty;
        }

        /// <summary>
        /// The nine handle squares round a shape at pt with size sz (rad1 is the angle of the
        /// shape's diagonal). Each square has half-side offset; the rotate handle is
        /// rotateDistance above the top edge and 3 * offset wide.
        /// </summary>
        public static RectangleF[] GetHandleRects(PointF pt, SizeF sz, float rad1, float fCurl, float offset, SizeF rotateDistance)
        {
            SizeF innerSize = new SizeF(2.0f * offset, 2.0f * offset);
            float radiusSize = Convert.ToSingle(Math.Sqrt(sz.Width * sz.Width / 4 + sz.Height * sz.Height / 4));
            float rad2 = Convert.ToSingle(fCurl * Math.PI / 180);

            return new RectangleF[]{new RectangleF(new PointF(pt.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)) - offset, pt.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)) - offset), innerSize),
                                    new RectangleF(new PointF(pt.X + Convert.ToSingle(sz.Height * Math.Sin(rad2) / 2) - offset, pt.Y - Convert.ToSingle(sz.Height * Math.Cos(rad2) / 2) - offset), innerSize),
                                    new RectangleF(new PointF(pt.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)) - offset, pt.Y - Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)) - offset), innerSize),
                                    new RectangleF(new PointF(pt.X + Convert.ToSingle(sz.Width * Math.Cos(rad2) / 2) - offset, pt.Y + Convert.ToSingle(sz.Width * Math.Sin(rad2) / 2) - offset), innerSize),
                                    new RectangleF(new PointF(pt.X + Convert.ToSingle(radiusSize * Math.Cos(rad1 + rad2)) - offset, pt.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 + rad2)) - offset), innerSize),
                                    new RectangleF(new PointF(pt.X - Convert.ToSingle(sz.Height * Math.Sin(rad2) / 2) - offset, pt.Y + Convert.ToSingle(sz.Height * Math.Cos(rad2) / 2) - offset), innerSize),
                                    new RectangleF(new PointF(pt.X - Convert.ToSingle(radiusSize * Math.Cos(rad1 - rad2)) - offset, pt.Y + Convert.ToSingle(radiusSize * Math.Sin(rad1 - rad2)) - offset), innerSize),
                                    new RectangleF(new PointF(pt.X - Convert.ToSingle(sz.Width * Math.Cos(rad2) / 2) - offset, pt.Y - Convert.ToSingle(sz.Width * Math.Sin(rad2) / 2) - offset), innerSize),
                                    new RectangleF(new PointF(pt.X + Convert.ToSingle((sz.Height / 2 + rotateDistance.Width) * Math.Sin(rad2)) - 1.5f * offset
                                                            , pt.Y - Convert.ToSingle((sz.Height / 2 + rotateDistance.Height) * Math.Cos(rad2)) - 1.5f * offset)
                                                  , new SizeF(3 * offset, 3 * offset))};
        }

        /// <summary>
        /// Handle under the mouse. The angle is normalized into [0, 360) as a side effect.
        /// realPos gets the direction the handle now faces on screen (none for rotate and for no
        /// handle), which picks the cursor.
        /// </summary>
        private static ItiEnumResize HitHandle(RectangleF[] rtList, PointF ptMouseLocation, ref float fCurl, out ItiEnumResize realPos)
        {
            RectangleF rt = new RectangleF(ptMouseLocation, new SizeF(1, 1));
            ItiEnumResize en = ItiEnumResize.none;
            realPos = ItiEnumResize.none;

            fCurl = fCurl < 0 ? fCurl + 360f : fCurl;
            fCurl = fCurl >= 360 ? fCurl % 360 : fCurl;
            // Number of 45° steps the shape is turned, rounded to the nearest step. Example: 100°
            // gives 2.
            int offset = Convert.ToInt32(fCurl / 45.0f);

            for (int i = 0; i < rtList.Length; i++)
            {
                if (rt.IntersectsWith(rtList[i]))
                {
                    // The handle at array index i maps to enum value i + 1.
                    en = (ItiEnumResize)(i + 1);
                    break;
                }
            }
            if (en == ItiEnumResize.none || en == ItiEnumResize.resizeRotate)
                return en;

            // Shifts the handle by the turned steps to get the direction it now faces on screen,
            // with 0 wrapped to 8. Example: the top handle (2) at 90° gives 4, the right handle.
            int ofstResult = ((Convert.ToInt32(en) + offset) % 8);
            realPos = (ItiEnumResize)(ofstResult == 0 ? 8 : ofstResult);
            return en;
        }

        /// <summary>
        /// Handle under the mouse and its cursor. Rotation is refused (none) when the shape cannot
        /// rotate or several objects are selected; realPos as in HitHandle.
        /// </summary>
        public static ItiEnumResize GetHandleUnderMouse(RectangleF[] rtList, PointF ptMouseLocation, ref float fCurl, bool bCanRotate, int nSelected, out ItiEnumResize realPos, ref Cursor cursor)
        {
            ItiEnumResize en = HitHandle(rtList, ptMouseLocation, ref fCurl, out realPos);
            if (en == ItiEnumResize.resizeRotate && bCanRotate && nSelected <= 1)
            {
                cursor = MainFrame.m_cursorRotate != null ? MainFrame.m_cursorRotate : Cursors.SizeAll;
                return ItiEnumResize.resizeRotate;
            }
            Cursor resizeCursor = GetResizeCursor(realPos);
            cursor = resizeCursor != null ? resizeCursor : Cursors.Default;
            return resizeCursor != null ? en : ItiEnumResize.none;
        }

        /// <summary>
        /// Sizing cursor for a screen direction; null when the direction is no handle.
        /// </summary>
        private static Cursor GetResizeCursor(ItiEnumResize realPos)
        {
            switch (realPos)
            {
                case ItiEnumResize.resizeLeftTop:
                case ItiEnumResize.resizeRightBottom:
                    return Cursors.SizeNWSE;
                case ItiEnumResize.resizeRightTop:
                case ItiEnumResize.resizeLeftBottom:
                    return Cursors.SizeNESW;
                case ItiEnumResize.resizeTop:
                case ItiEnumResize.resizeBottom:
                    return Cursors.SizeNS;
                case ItiEnumResize.resizeRight:
                case ItiEnumResize.resizeLeft:
                    return Cursors.SizeWE;
            }
            return null;
        }

        /// <summary>
        /// Height/width ratio kept while an object is being created: mode 0 gives 1, mode 1
        /// gives 0, mode 2 takes the box ratio once, any other mode every time.
        /// </summary>
        public static float CalcHW(int nIsMovingMode, float fObjectHW, RectangleF position)
        {
            if (nIsMovingMode == 0)
                return 1;
            if (nIsMovingMode == 1)
                return 0;
            if (nIsMovingMode == 2 && fObjectHW != 0)
                return fObjectHW;
            return position.Height / position.Width;
        }

        /// <summary>
        /// One step of a drag (mode 2 only): moves, resizes or rotates the shape from the snapshot
        /// taken at the first step (oldPos holds the old center and size). A step that leaves
        /// area is undone, and a move is pushed back inside. resetRegion rebuilds the region from
        /// center, size and angle; region reads it.
        /// </summary>
        public static void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, bool bLockRate,
            ref PointF center, ref SizeF size, ref float curl, ref RectangleF rtOldPos, ref float fOldAngle, ref RectangleF rtOldRegion,
            RectangleF position, RectangleF pArea, Action resetRegion, Func<RectangleF> region)
        {
            PointF diffPoint = new PointF(ptMousePoint.X - ptMouseDown.X, ptMousePoint.Y - ptMouseDown.Y);

            float degreeValue = 0.0f;
            PointF resizeSizeValue = new PointF();
            RectangleF rt = new RectangleF();

            //大きさ変更・移動が始まる前に、一度だけの操作
            if (rtOldPos.Location.IsEmpty == true && rtOldPos.Size.IsEmpty == true)
            {
                rtOldPos = new RectangleF(new PointF(center.X, center.Y), size);
                fOldAngle = curl;
                rtOldRegion = position;
            }

            // Turns the screen delta into the shape's own axes. Example: at 90°, a delta of (0,
            // 10) becomes (10, 0), which widens the shape.
            resizeSizeValue.X = Convert.ToSingle(Math.Sqrt(diffPoint.X * diffPoint.X + diffPoint.Y * diffPoint.Y) * Math.Cos(Math.Atan2(diffPoint.Y, diffPoint.X) - curl * Math.PI / 180));
            resizeSizeValue.Y = Convert.ToSingle(Math.Sqrt(diffPoint.X * diffPoint.X + diffPoint.Y * diffPoint.Y) * Math.Sin(Math.Atan2(diffPoint.Y, diffPoint.X) - curl * Math.PI / 180));

            // rt.Location holds a center here, not a corner.
            rt.Location = new PointF(rtOldPos.X, rtOldPos.Y);
            rt.Size = rtOldPos.Size;

            degreeValue = curl;

            // Original height/width ratio for locked resizing. A zero width gives Infinity or NaN,
            // not an exception; the width checks below avoid using it.
            float cntRate = (float)rtOldPos.Height / rtOldPos.Width;
            // Only Shift on its own locks the ratio here. The move case below tests the Shift bit
            // instead, so Shift works there with other modifiers too.
            bool frag_lock = (Control.ModifierKeys == Keys.Shift);
            int frag_modeType = 0;

            switch (m_itiResizeState)
            {
                case ItiEnumResize.resizeRotate:
                    frag_modeType = 1;
                    // atan2(dx, -dy) measures the angle clockwise from straight up, where the
                    // rotate handle sits. Example: mouse directly right of the center gives 90.
                    degreeValue = Convert.ToSingle(Math.Atan2(ptMousePoint.X - center.X, center.Y - ptMousePoint.Y) * 180 / Math.PI);

                    //15°単位で回転する
                    if (Control.ModifierKeys == Keys.Shift)
                        degreeValue = Convert.ToInt32(degreeValue / 15) * 15;
                    break;
                case ItiEnumResize.resizeLeftTop:
                    rt.Location = new PointF(rt.X + diffPoint.X / 2, rt.Y + diffPoint.Y / 2);
                    rt.Size = new SizeF(rt.Width - resizeSizeValue.X, rt.Height - resizeSizeValue.Y);
                    // A zero width keeps the unconstrained size.
                    if ((bLockRate || frag_lock) && rt.Width != 0 && rtOldPos.Width != 0)
                        KeepRate(ref rt, rtOldPos, cntRate, 1.5707963267948966 - (-curl * Math.PI / 180 + Math.Atan2(rtOldPos.Width, rtOldPos.Height)), 1, 1);
                    break;
                case ItiEnumResize.resizeRightBottom:
                    rt.Location = new PointF(rt.Location.X + diffPoint.X / 2, rt.Location.Y + diffPoint.Y / 2);
                    rt.Size = new SizeF(rt.Width + resizeSizeValue.X, rt.Height + resizeSizeValue.Y);
                    if ((bLockRate || frag_lock) && rt.Width != 0 && rtOldPos.Width != 0)
                        KeepRate(ref rt, rtOldPos, cntRate, 1.5707963267948966 - (-curl * Math.PI / 180 + Math.Atan2(rtOldPos.Width, rtOldPos.Height)), -1, -1);
                    break;
                case ItiEnumResize.resizeLeftBottom:
                    rt.Location = new PointF(rt.Location.X + diffPoint.X / 2, rt.Location.Y + diffPoint.Y / 2);
                    rt.Size = new SizeF(rt.Width - resizeSizeValue.X, rt.Height + resizeSizeValue.Y);
                    if ((bLockRate || frag_lock) && rt.Width != 0 && rtOldPos.Width != 0)
                        KeepRate(ref rt, rtOldPos, cntRate, 1.5707963267948966 - Math.Atan2(rtOldPos.Width, rtOldPos.Height) + -curl * Math.PI / 180, 1, -1);
                    break;
                case ItiEnumResize.resizeRightTop:
                    rt.Location = new PointF(rt.Location.X + diffPoint.X / 2, rt.Location.Y + diffPoint.Y / 2);
                    rt.Size = new SizeF(rt.Width + resizeSizeValue.X, rt.Height - resizeSizeValue.Y);
                    if ((bLockRate || frag_lock) && rt.Width != 0 && rtOldPos.Width != 0)
                        KeepRate(ref rt, rtOldPos, cntRate, 1.5707963267948966 - Math.Atan2(rtOldPos.Width, rtOldPos.Height) + -curl * Math.PI / 180, -1, 1);
                    break;
                case ItiEnumResize.resizeTop:
                    // Edge drags move the center by half the local delta along the rotated axis
                    // and change only one dimension.
                    rt.Location = new PointF(rt.Location.X - Convert.ToSingle(Math.Sin(curl * Math.PI / 180) * resizeSizeValue.Y / 2), rt.Location.Y + Convert.ToSingle(Math.Cos(curl * Math.PI / 180) * resizeSizeValue.Y / 2));
                    rt.Size = new SizeF(rt.Width, rt.Height - resizeSizeValue.Y);
                    break;
                case ItiEnumResize.resizeBottom:
                    rt.Location = new PointF(rt.Location.X - Convert.ToSingle(Math.Sin(curl * Math.PI / 180) * resizeSizeValue.Y / 2), rt.Location.Y + Convert.ToSingle(Math.Cos(curl * Math.PI / 180) * resizeSizeValue.Y / 2));
                    rt.Size = new SizeF(rt.Width, rt.Height + resizeSizeValue.Y);
                    break;
                case ItiEnumResize.resizeLeft:
                    rt.Location = new PointF(rt.Location.X + Convert.ToSingle(Math.Cos(curl * Math.PI / 180) * resizeSizeValue.X / 2), rt.Location.Y + Convert.ToSingle(Math.Sin(curl * Math.PI / 180) * resizeSizeValue.X / 2));
                    rt.Size = new SizeF(rt.Width - resizeSizeValue.X, rt.Height);
                    break;
                case ItiEnumResize.resizeRight:
                    rt.Location = new PointF(rt.Location.X + Convert.ToSingle(Math.Cos(curl * Math.PI / 180) * resizeSizeValue.X / 2), rt.Location.Y + Convert.ToSingle(Math.Sin(curl * Math.PI / 180) * resizeSizeValue.X / 2));
                    rt.Size = new SizeF(rt.Width + resizeSizeValue.X, rt.Height);
                    break;
                default:
                    frag_modeType = 2;

                    // Constrains a move to the dominant axis. When both components are equal, X
                    // becomes 0 and the move stays vertical.
                    if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        diffPoint.X = Math.Abs(diffPoint.X) > Math.Abs(diffPoint.Y) ? diffPoint.X : 0;
                        diffPoint.Y = Math.Abs(diffPoint.Y) > Math.Abs(diffPoint.X) ? diffPoint.Y : 0;
                    }

                    rt.Location = new PointF(rt.X + diffPoint.X, rt.Y + diffPoint.Y);
                    break;
            }

            // Any width or height below 1 in absolute value becomes +1, so a small negative size
            // also ends up positive.
            if (Math.Abs(rt.Width) < 1)
                rt.Width = 1;
            if (Math.Abs(rt.Height) < 1)
                rt.Height = 1;

            // Values before this step, not the drag snapshot, so a rejected step leaves the last
            // valid state.
            PointF oldPt = center;
            SizeF oldSz = size;
            float oldCrv = curl;
            center = rt.Location;
            // Absolute values let a drag past the opposite edge flip the shape without storing a
            // negative size.
            size = new SizeF(Math.Abs(rt.Width), Math.Abs(rt.Height));
            // Whole degrees in [0, 360). Example: -30.6 gives 329.4, floored to 329.
            curl = Convert.ToSingle(Math.Floor((degreeValue + 360) % 360));
            resetRegion();

            // Rotate and resize steps that leave the area are undone. A move is pushed back by
            // exactly the amount it overshoots.
            RectangleF rtRegion = region();
            if (rtRegion.Left < pArea.Left || rtRegion.Right > pArea.Right || rtRegion.Top < pArea.Top || rtRegion.Bottom > pArea.Bottom)
            {
                if (frag_modeType == 2)
                {
                    if (rtRegion.Left < pArea.Left)
                        center.X += pArea.Left - rtRegion.Left;
                    if (rtRegion.Top < pArea.Top)
                        center.Y += pArea.Top - rtRegion.Top;
                    if (rtRegion.Right > pArea.Right)
                        center.X -= rtRegion.Right - pArea.Right;
                    if (rtRegion.Bottom > pArea.Bottom)
                        center.Y -= rtRegion.Bottom - pArea.Bottom;
                }
                else
                {
                    center = oldPt;
                    size = oldSz;
                    curl = oldCrv;
                }
                resetRegion();
            }
        }

        /// <summary>
        /// Corner drag with the ratio kept (Shift or a locked rate): the side that changed less
        /// against the snapshot's height/width ratio cntRate is adjusted, and the center is
        /// rebuilt from how far the size moved, along the direction val1 (which depends on the
        /// angle and the snapshot's diagonal); nSignX and nSignY say which way the dragged
        /// corner moves the center.
        /// </summary>
        private static void KeepRate(ref RectangleF rt, RectangleF rtOldPos, float cntRate, double val1, int nSignX, int nSignY)
        {
            if (Math.Abs(rt.Height / rt.Width) < cntRate)
            {
                if (cntRate != 0)
                    rt.Width = rt.Height / cntRate;
            }
            else
                rt.Height = rt.Width * cntRate;

            double val2 = Math.Sqrt((rt.Width - rtOldPos.Width) * (rt.Width - rtOldPos.Width) + (rt.Height - rtOldPos.Height) * (rt.Height - rtOldPos.Height));
            float fMoveX = (float)(val2 * Math.Cos(val1));
            float fMoveY = (float)(val2 * Math.Sin(val1));
            rt.Location = new PointF(rtOldPos.X + nSignX * Math.Sign(rtOldPos.Width - rt.Width) * fMoveX / 2, rtOldPos.Y + nSignY * Math.Sign(rtOldPos.Height - rt.Height) * fMoveY / 2);
        }

        /// <summary>
        /// Draws the selection handles of rtList (screen pixels). While copying only the frame
        /// through the corners is drawn. The rotate knob is drawn when bDrawRotate.
        /// </summary>
        public static void DrawHandles(Graphics graphics, RectangleF[] rtList, Pen selectedPen, bool bCopying, bool bDrawRotate, float fCurl)
        {
            if (bCopying)
            {
                // Corner centres 0→2→4→6, and i % 8 closes the loop back to 0.
                for (int i = 2; i <= 8; i += 2)
                {
                    PointF old = new PointF((rtList[i - 2].Left + rtList[i - 2].Right) / 2, (rtList[i - 2].Top + rtList[i - 2].Bottom) / 2);
                    PointF act = new PointF((rtList[i % 8].Left + rtList[i % 8].Right) / 2, (rtList[i % 8].Top + rtList[i % 8].Bottom) / 2);
                    graphics.DrawLine(selectedPen, old, act);
                }
                return;
            }

            if (bDrawRotate)
            {
                graphics.DrawLine(selectedPen, rtList[1].Left + rtList[1].Width / 2, rtList[1].Top + rtList[1].Height / 2, rtList[rtList.Length - 1].Left + rtList[rtList.Length - 1].Width / 2, rtList[rtList.Length - 1].Top + rtList[rtList.Length - 1].Height / 2);
                graphics.FillEllipse(Brushes.Yellow, rtList[rtList.Length - 1]);
                graphics.DrawEllipse(selectedPen, rtList[rtList.Length - 1]);
            }

            // Stops before the last entry, which is the rotate handle. Unrotated shapes mark the
            // edge handles yellow, rotated ones all handles, when align handles are shown.
            for (int i = 0; i < rtList.Length - 1; i++)
            {
                if (ItiRegistry.AutoValue.ItiShowAlignHandle && (fCurl != 0 || i % 2 != 0))
                    graphics.FillRectangle(Brushes.Yellow, rtList[i]);
                else
                    graphics.FillRectangle(Brushes.White, rtList[i]);

                graphics.DrawRectangle(selectedPen, new Rectangle(Convert.ToInt32(rtList[i].X), Convert.ToInt32(rtList[i].Y), Convert.ToInt32(rtList[i].Width), Convert.ToInt32(rtList[i].Height)));
            }

            //境界ボックスのハンドルを表示させておく。
            if (ItiRegistry.AutoValue.ItiShowSizeHandle)
                graphics.DrawRectangle(Pens.Red, new Rectangle(Convert.ToInt32(rtList[0].X), Convert.ToInt32(rtList[0].Y), Convert.ToInt32(rtList[0].Width), Convert.ToInt32(rtList[0].Height)));
        }

        /// <summary>
        /// Splits an old-format record list ("&lt;tag&gt;value&lt;/tag&gt;" records separated by
        /// "\r\r\n") and hands each tag and value on; a record without "&lt;" or "&gt;" ends the list.
        /// A value may run into later records up to its closing tag; those records are still read
        /// on their own.
        /// </summary>
        public static void ParseItiXml(string strItiRect, Action<string, string> onTag)
        {
            string strlRect = strItiRect;
            while (strlRect.Length > 0)
            {
                int nPosEnd = strlRect.IndexOf("\r\r\n");
                if (nPosEnd < 0)
                    nPosEnd = strlRect.Length;

                string strLine = strlRect.Substring(0, nPosEnd);
                strlRect = strlRect.Remove(0, Math.Min(strlRect.Length, nPosEnd + 3));

                int nPosStart = strLine.IndexOf("<");
                if (nPosStart < 0)
                    break;
                nPosEnd = strLine.IndexOf(">", nPosStart);
                if (nPosEnd < 0)
                    break;

                string rectProperty = strLine.Substring(nPosStart + 1, nPosEnd - nPosStart - 1);
                nPosStart = strLine.IndexOf("<" + rectProperty + ">") + rectProperty.Length + 2;
                nPosEnd = strLine.IndexOf("</" + rectProperty + ">");
                string rectValue;
                if (nPosEnd < 0)
                {
                    if (strlRect.IndexOf("</" + rectProperty + ">") < 0)
                        continue;
                    rectValue = strLine.Substring(nPosStart, strLine.Length - nPosStart) + strlRect.Substring(0, strlRect.IndexOf("</" + rectProperty + ">"));
                }
                else
                {
                    rectValue = strLine.Substring(nPosStart, nPosEnd - nPosStart);
                }

                if (rectValue != "")
                    onTag(rectProperty, rectValue);
            }
        }

        /// <summary>
        /// Reads the position tags every old object has: m_curPos "x,y,cx,cy" gives the box and
        /// its center, m_fWidth / m_fHeight the unrotated size. Returns false for another tag.
        /// </summary>
        public static bool ParseGeometryTag(string rectProperty, string rectValue, ref RectangleF position, ref PointF center, ref SizeF size)
        {
            switch (rectProperty)
            {
                case "m_curPos":
                    string[] values = rectValue.Split(',');
                    position = new RectangleF(Convert.ToSingle(values[0]), Convert.ToSingle(values[1]), Math.Abs(Convert.ToSingle(values[2])), Math.Abs(Convert.ToSingle(values[3])));
                    center = new PointF(position.Left + position.Width / 2, position.Top + position.Height / 2);
                    if (size.IsEmpty)
                        size = position.Size;
                    return true;
                case "m_fWidth":
                    size = new SizeF(Convert.ToSingle(rectValue), size.Height);
                    return true;
                case "m_fHeight":
                    size = new SizeF(size.Width, Convert.ToSingle(rectValue));
                    return true;
            }
            return false;
        }
    }
}
