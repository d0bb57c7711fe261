/*
 * Draws one ear's pure-tone curves on a fixed 400 by 360 canvas. Refresh groups the session's
 * points through AudiogramCurves and keeps the curves of ShowEar. It maps frequency on a log-two
 * scale starting at 125 Hz and level linearly from -10. It hands each curve to DrawCurve, which
 * colours it by ear and asks the locale whether to join its points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Pure-tone audiogram of one ear: the tone curves of AudiogramAction drawn over frequency (log scale) and
    /// hearing level, with the curve style the locale gives each test type. Refresh draws it anew.
    /// </summary>
    public class AudiogramChartControl : UserControl
    {
        public enum XAxisLocation
        {
            Top,
            Bottom
        }

        /// <summary>
        /// Fixed canvas size in device-independent units; MainWindow's right-click hit test reads
        /// it back as the canvas size, so both mappings agree.
        /// </summary>
        internal const double ChartWidth = 400, ChartHeight = 360;

        public TAudioSession200 AudiogramAction { get; set; }

        public bool AutoSizeOnWidthHeight { get; set; }

        public Ear ShowEar { get; set; }

        public int RegionCode { get; set; }

        public void Refresh()
        {
            var canvas = new Canvas { Width = ChartWidth, Height = ChartHeight };
            // A new canvas replaces the previous content on each call, so old curves are dropped;
            // with no session the chart stays empty.
            Content = new Viewbox { Stretch = AutoSizeOnWidthHeight ? Stretch.Uniform : Stretch.None, Child = canvas };
            if (AudiogramAction == null)
                return;

            var curves = new AudiogramCurves(AudiogramAction);
            // The two flags of AudiogramCurves pick the wider axis ends, 16000 Hz and 130, in
            // place of 8000 and 120.
            double maxFreq = curves.bHasMeassuremtsAbove8K ? 16000 : 8000;
            double maxLevel = curves.bHasMeassuremtsAbove120Db ? 130 : 120;
            foreach (AudiogramMeassurements curve in curves.meassurements.Where(c => c.ear == ShowEar))
            {
                // 125 Hz maps to x 0 and maxFreq to the right edge, so 250 Hz on an 8000 Hz scale
                // gives 400 × 1/6 ≈ 66.7. Level -10 maps to the top and maxLevel to the bottom, so
                // 20 on a 120 scale gives 360 × 30/130 ≈ 83.1.
                var points = curve.Meassurements.Select(m => new Point(
                    ChartWidth * Math.Log(m.Key / 125.0, 2) / Math.Log(maxFreq / 125.0, 2),
                    ChartHeight * (m.Value.Key + 10) / (maxLevel + 10))).ToList();
                // The curve's style comes from the test type of its first entry.
                DrawCurve(canvas, points, curve.ear, curve.Meassurements.First().Value.Value, RegionCode);
            }
        }

        /// <summary>
        /// Marks each point and joins them when the locale draws a line for the test type.
        /// </summary>
        internal static void DrawCurve(Canvas canvas, IList<Point> points, Ear ear, ComplexTestType testType, int regionCode)
        {
            var brush = (Brush)new Ear2Brush().Convert(ear, typeof(Brush), null, null);
            CurveType? forcedRight;
            if (LocaleMapper.Instance.LookupDrawCurveForLocale(testType, regionCode, out forcedRight) != CurveType.None)
                canvas.Children.Add(new Polyline { Points = new PointCollection(points), Stroke = brush, StrokeThickness = 1 });
            foreach (Point point in points)
            {
                // Each marker is a 6 by 6 circle moved back by half its size so its centre sits on
                // the point.
                var marker = new Ellipse { Width = 6, Height = 6, Stroke = brush };
                Canvas.SetLeft(marker, point.X - 3);
                Canvas.SetTop(marker, point.Y - 3);
                canvas.Children.Add(marker);
            }
        }
    }
}
