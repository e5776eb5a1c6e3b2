// Part of the replacement for the outside WobbrockLib library: geometry and trigonometry helpers.
// Angles are in radians, in screen coordinates (y grows downward).
using System;
using System.Drawing;

namespace WobbrockLib.Extensions
{
    public static class GeotrigEx
    {
        public static double Distance(PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// The angle of the line from start to end: right is 0, down is PI/2. With positive, the angle lies in [0, 2*PI).
        /// </summary>
        public static double Angle(PointF start, PointF end, bool positive)
        {
            double angle = Math.Atan2(end.Y - start.Y, end.X - start.X);
            if (positive && angle < 0.0)
                angle += 2.0 * Math.PI;
            return angle;
        }

        public static PointF PointFromVector(PointF start, double length, double angle)
        {
            return new PointF((float)(start.X + length * Math.Cos(angle)), (float)(start.Y + length * Math.Sin(angle)));
        }

        /// <summary>
        /// The smallest angle between two directions, in [0, PI].
        /// </summary>
        public static double RadiansBetween(double a, double b)
        {
            double diff = Math.Abs(a - b) % (2.0 * Math.PI);
            return (diff > Math.PI) ? 2.0 * Math.PI - diff : diff;
        }

        public static double PinValue(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// Maps value linearly from [fromMin, fromMax] onto [toMin, toMax]; with pin, the result is kept inside the target range.
        /// </summary>
        public static double MapValue(double value, double fromMin, double fromMax, double toMin, double toMax, bool pin)
        {
            double mapped = toMin + (value - fromMin) / (fromMax - fromMin) * (toMax - toMin);
            return pin ? PinValue(mapped, Math.Min(toMin, toMax), Math.Max(toMin, toMax)) : mapped;
        }

        public static double Degrees2Radians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double Radians2Degrees(this double radians)
        {
            return radians * 180.0 / Math.PI;
        }
    }
}
