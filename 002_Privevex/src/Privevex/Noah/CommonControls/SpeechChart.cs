/*
 * Redraws the speech chart from scratch each time a property is set. A fixed-size canvas inside a
 * Viewbox replaces the previous content. Each speech curve from AudiogramCurves is mapped to
 * canvas points and passed to AudiogramChartControl.DrawCurve with its ear and the region code.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Speech audiogram: the speech curves of AudiogramAction drawn over level (0 to 120 dB) and the stored
    /// 100 - score value. Drawn anew whenever AudiogramAction or RegionCode is set.
    /// </summary>
    public class SpeechChart : UserControl
    {
        private TAudioSession200 _audiogramAction;
        private int _regionCode;

        public TAudioSession200 AudiogramAction
        {
            get { return _audiogramAction; }
            set { _audiogramAction = value; Draw(); }
        }

        public int RegionCode
        {
            get { return _regionCode; }
            set { _regionCode = value; Draw(); }
        }

        private void Draw()
        {
            var canvas = new Canvas { Width = AudiogramChartControl.ChartWidth, Height = AudiogramChartControl.ChartHeight };
            Content = new Viewbox { Child = canvas };
            if (_audiogramAction == null)
                return;

            foreach (AudiogramSpeechMeassurements curve in new AudiogramCurves(_audiogramAction).speechmeassurements)
            {
                // For example, a point at 60 dB with a stored value of 30 lands at half the width
                // and 30% of the way down. Canvas y grows downward, so higher stored values are
                // drawn lower.
                var points = curve.Meassurements.Select(m => new Point(
                    AudiogramChartControl.ChartWidth * m.Key / 120.0,
                    AudiogramChartControl.ChartHeight * m.Value.Key / 100.0)).ToList();
                // The test of the curve's first point chooses the legend drawing for the whole
                // curve.
                AudiogramChartControl.DrawCurve(canvas, points, curve.ear, curve.Meassurements.First().Value.Value, _regionCode);
            }
        }
    }
}
