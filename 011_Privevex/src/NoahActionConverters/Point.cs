/*
 * Holds one measurement sample; Y is the magnitude of G and B, computed once in the constructor,
 * so g 3 and b 4 give 5, and later changes to G or B leave Y unchanged.
 */
using System;

namespace NoahActionConverters
{
    /// <summary>
    /// Point which represents some measurement point.
    /// </summary>
    internal class Point
    {
        public Point(double presssure, double g, double b, int index)
        {
            Presssure = presssure;
            G = g;
            B = b;
            Y = Math.Sqrt((g * g) + (b * b));
            Index = index;
        }

        public double Presssure { get; set; }

        public double Y { get; set; }

        public double G { get; set; }

        public double B { get; set; }

        public double Index { get; set; }
    }
}
