/*
 * Reduces an ordered point list to a requested count by repeated chord splitting, with Presssure
 * as x and Y as y. A list of Polynom segments is kept in point order. Each segment caches its
 * point farthest from its end-to-end chord. The segment with the largest such distance is split at
 * that point, and the segment endpoints form the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NoahActionConverters
{
    internal static class DataReduction
    {
        // Variant of the Ramer-Douglas-Peucker curve simplification algorithm.

        public static List<Point> DpReductionVariant(List<Point> points, int nPoints)
        {
            if ((points == null) || (points.Count < 3) || (points.Count <= nPoints))
            {
                return points;
            }

            var result = new List<Point>();
            var polynoms = new List<Polynom> { new Polynom(points) };
            // Each pass adds one segment, so nPoints-2 passes leave nPoints-1 segments and nPoints
            // endpoints; with nPoints of 2 or less the loop is skipped and only the first and last
            // points are returned.
            for (int i = 0; i < nPoints - 2; i++)
            {
                var maxDistancePolynom = polynoms.OrderByDescending(x => x.MaxDistance).First();
                // Inserting the front part just before the trimmed segment keeps the segments in
                // point order, which the endpoint collection below relies on.
                polynoms.Insert(polynoms.IndexOf(maxDistancePolynom), maxDistancePolynom.SplitAtMaxDistance());
            }

            result.Add(polynoms[0].FirstPoint);
            result.AddRange(polynoms.Select(polynom => polynom.LastPoint));
            return result;
        }

        private static double PerpendicularDistance(Point firstPoint, Point lastPoint, Point currentPoint)
        {
            // The height is twice the shoelace triangle area over the base: first (0,0), last
            // (4,0) and current (2,3) give area 6, base 4 and distance 3.
            var triangleArea = Math.Abs(0.5 * ((firstPoint.Presssure * lastPoint.Y) + (lastPoint.Presssure * currentPoint.Y) + (currentPoint.Presssure * firstPoint.Y) - (lastPoint.Presssure * firstPoint.Y) - (currentPoint.Presssure * lastPoint.Y) - (firstPoint.Presssure * currentPoint.Y)));
            var baseLength = Math.Sqrt(Math.Pow(firstPoint.Presssure - lastPoint.Presssure, 2) + Math.Pow(firstPoint.Y - lastPoint.Y, 2));
            return (triangleArea / baseLength) * 2;
        }

        private class Polynom
        {
            private readonly List<Point> _polynompoints;

            public Point FirstPoint => _polynompoints.First();

            public Point LastPoint => _polynompoints.Last();

            private int MaxDistancePointIndex { get; set; }

            public double MaxDistance { get; private set; }

            public Polynom(IEnumerable<Point> polynomPoints)
            {
                _polynompoints = new List<Point>();
                _polynompoints.AddRange(polynomPoints);
                CalcDistance();
            }

            private void CalcDistance()
            {
                MaxDistance = 0;
                for (int i = 0; i < _polynompoints.Count - 1; i++)
                {
                    double dist = PerpendicularDistance(FirstPoint, LastPoint, _polynompoints[i]);
                    if (dist > MaxDistance)
                    {
                        MaxDistancePointIndex = i;
                        MaxDistance = dist;
                    }
                }
            }

            public Polynom SplitAtMaxDistance()
            {
                // Both parts share the split point: with seven points and index 3, the new segment
                // holds points 0 to 3 and this one keeps points 3 to 6 before its distance is
                // recomputed.
                var polynomNegative = _polynompoints.GetRange(0, MaxDistancePointIndex + 1);
                _polynompoints.RemoveRange(0, MaxDistancePointIndex);
                CalcDistance();
                return new Polynom(polynomNegative);
            }
        }
    }
}
