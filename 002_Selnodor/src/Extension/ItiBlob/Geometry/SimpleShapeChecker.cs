using System;
using System.Collections.Generic;

namespace Selnodor.Extension.ItiBlob.Geometry
{
    /// <summary>
    /// The kind of a four-cornered polygon.
    /// </summary>
    public enum PolygonSubType
    {
        Unknown,
        /// <summary>
        /// Every corner is a right angle (squares included).
        /// </summary>
        Rectangle
    }

    /// <summary>
    /// Tells from a blob's edge points whether it is a quadrilateral, and what kind.
    /// </summary>
    public class SimpleShapeChecker
    {
        /// <summary>
        /// The mean distance of the edge points from the found shape that is still accepted, as a
        /// share of the shape's mean side of its bounding box. Never below MinAcceptableDistortion.
        /// </summary>
        public float RelativeDistortionLimit = 0.03f;

        private const float MinAcceptableDistortion = 0.5f;
        // A corner must lie this far (in pixels) from the diagonal through the other two.
        private const double MinCornerDistance = 1.0;
        // Edge points this far (in pixels) from a side found through the farthest points belong to it.
        private const double SideWidth = 2.0;
        // Largest difference from 90 degrees of a rectangle's corner.
        private const double AngleError = 7.0;

        /// <summary>
        /// Finds the four corners of the edge points (in order around the shape) and tells whether
        /// the edge points lie on the sides between them.
        /// </summary>
        public bool IsQuadrilateral(List<IntPoint> edgePoints, out List<IntPoint> corners)
        {
            corners = FindCorners(edgePoints);
            if (corners.Count != 4)
            {
                return false;
            }
            int nMinX = int.MaxValue, nMinY = int.MaxValue, nMaxX = int.MinValue, nMaxY = int.MinValue;
            double dSum = 0;
            foreach (IntPoint pt in edgePoints)
            {
                nMinX = Math.Min(nMinX, pt.X);
                nMaxX = Math.Max(nMaxX, pt.X);
                nMinY = Math.Min(nMinY, pt.Y);
                nMaxY = Math.Max(nMaxY, pt.Y);
                double dDistance = double.MaxValue;
                for (int i = 0; i < 4; i++)
                {
                    dDistance = Math.Min(dDistance, DistanceToSegment(pt, corners[i], corners[(i + 1) % 4]));
                }
                dSum += dDistance;
            }
            double dMeanSize = ((nMaxX - nMinX) + (nMaxY - nMinY)) / 2.0;
            double dLimit = Math.Max(MinAcceptableDistortion, RelativeDistortionLimit * dMeanSize);
            return dSum / edgePoints.Count <= dLimit;
        }

        /// <summary>
        /// Rectangle when all four corners (as IsQuadrilateral found them) are right angles within
        /// a few degrees.
        /// </summary>
        public PolygonSubType CheckPolygonSubType(List<IntPoint> corners)
        {
            for (int i = 0; i < 4; i++)
            {
                IntPoint pt = corners[i];
                IntPoint prev = corners[(i + 3) % 4];
                IntPoint next = corners[(i + 1) % 4];
                double dx1 = prev.X - pt.X, dy1 = prev.Y - pt.Y;
                double dx2 = next.X - pt.X, dy2 = next.Y - pt.Y;
                double dLength = Math.Sqrt(dx1 * dx1 + dy1 * dy1) * Math.Sqrt(dx2 * dx2 + dy2 * dy2);
                if (dLength == 0)
                {
                    return PolygonSubType.Unknown;
                }
                double dAngle = Math.Acos(Math.Max(-1.0, Math.Min(1.0, (dx1 * dx2 + dy1 * dy2) / dLength))) * 180.0 / Math.PI;
                if (Math.Abs(dAngle - 90.0) > AngleError)
                {
                    return PolygonSubType.Unknown;
                }
            }
            return PolygonSubType.Rectangle;
        }

        /// <summary>
        /// The point farthest from the centre (A) and the point farthest from it (B) span a
        /// diagonal; the farthest point on each side of AB (C and D) are the other two corners.
        /// Returns A, C, B, D, or fewer points when a side has no point far enough from AB. Four
        /// corners are then moved to where the lines fitted through their sides meet.
        /// </summary>
        private static List<IntPoint> FindCorners(List<IntPoint> points)
        {
            List<IntPoint> corners = new List<IntPoint>();
            if (points.Count < 4)
            {
                return corners;
            }
            double dCx = 0, dCy = 0;
            foreach (IntPoint pt in points)
            {
                dCx += pt.X;
                dCy += pt.Y;
            }
            dCx /= points.Count;
            dCy /= points.Count;

            IntPoint a = points[0];
            double dMax = -1;
            foreach (IntPoint pt in points)
            {
                double d = (pt.X - dCx) * (pt.X - dCx) + (pt.Y - dCy) * (pt.Y - dCy);
                if (d > dMax)
                {
                    dMax = d;
                    a = pt;
                }
            }
            IntPoint b = a;
            dMax = -1;
            foreach (IntPoint pt in points)
            {
                double d = (double)(pt.X - a.X) * (pt.X - a.X) + (double)(pt.Y - a.Y) * (pt.Y - a.Y);
                if (d > dMax)
                {
                    dMax = d;
                    b = pt;
                }
            }
            double dLength = Math.Sqrt(dMax);
            if (dLength == 0)
            {
                return corners;
            }
            IntPoint c = a, d2 = a;
            double dMaxC = 0, dMaxD = 0;
            foreach (IntPoint pt in points)
            {
                // Signed distance of pt from the line AB.
                double dSide = ((double)(b.X - a.X) * (pt.Y - a.Y) - (double)(b.Y - a.Y) * (pt.X - a.X)) / dLength;
                if (dSide > dMaxC)
                {
                    dMaxC = dSide;
                    c = pt;
                }
                if (-dSide > dMaxD)
                {
                    dMaxD = -dSide;
                    d2 = pt;
                }
            }
            corners.Add(a);
            if (dMaxC >= MinCornerDistance)
            {
                corners.Add(c);
            }
            corners.Add(b);
            if (dMaxD >= MinCornerDistance)
            {
                corners.Add(d2);
            }
            if (corners.Count == 4)
            {
                // A rounded corner lies inside the corner of its sides, so the farthest points tilt
                // the sides: each corner is taken again where its two sides' fitted lines meet.
                double[][] sides = new double[4][];
                for (int i = 0; i < 4; i++)
                {
                    sides[i] = FitSide(points, corners[i], corners[(i + 1) % 4]);
                }
                for (int i = 0; i < 4; i++)
                {
                    double[] s1 = sides[(i + 3) % 4], s2 = sides[i];
                    double dDet = s1[2] * s2[3] - s1[3] * s2[2];
                    if (Math.Abs(dDet) > 1e-9)
                    {
                        double dT = ((s2[0] - s1[0]) * s2[3] - (s2[1] - s1[1]) * s2[2]) / dDet;
                        corners[i] = new IntPoint((int)Math.Round(s1[0] + dT * s1[2]), (int)Math.Round(s1[1] + dT * s1[3]));
                    }
                }
            }
            return corners;
        }

        /// <summary>
        /// The line (a point and a direction) fitted through the edge points of the middle half of
        /// the side from p1 to p2, those within SideWidth of it; the side itself with too few.
        /// </summary>
        private static double[] FitSide(List<IntPoint> points, IntPoint p1, IntPoint p2)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            double n = 0, dSx = 0, dSy = 0, dSxx = 0, dSyy = 0, dSxy = 0;
            foreach (IntPoint pt in points)
            {
                double t = ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) / (dx * dx + dy * dy);
                if (t >= 0.25 && t <= 0.75 && DistanceToSegment(pt, p1, p2) <= SideWidth)
                {
                    n++;
                    dSx += pt.X;
                    dSy += pt.Y;
                    dSxx += (double)pt.X * pt.X;
                    dSyy += (double)pt.Y * pt.Y;
                    dSxy += (double)pt.X * pt.Y;
                }
            }
            if (n < 2)
            {
                return new double[] { p1.X, p1.Y, dx, dy };
            }
            double dMx = dSx / n, dMy = dSy / n;
            double dAngle = 0.5 * Math.Atan2(2 * (dSxy / n - dMx * dMy), (dSxx / n - dMx * dMx) - (dSyy / n - dMy * dMy));
            return new double[] { dMx, dMy, Math.Cos(dAngle), Math.Sin(dAngle) };
        }

        private static double DistanceToSegment(IntPoint pt, IntPoint p1, IntPoint p2)
        {
            double dx = p2.X - p1.X, dy = p2.Y - p1.Y;
            double dLength2 = dx * dx + dy * dy;
            double t = dLength2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) / dLength2));
            double ex = p1.X + t * dx - pt.X, ey = p1.Y + t * dy - pt.Y;
            return Math.Sqrt(ex * ex + ey * ey);
        }
    }
}
