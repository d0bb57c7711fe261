using System;
using System.Linq;
using AudiogramModule.ViewModel;
using Privevex.Noah.CommonHelpers;
using Privevex.Noah.NoahObjects4DataStandards;
using Xunit;

namespace AudiogramModule.Tests
{
    // ChartViewModel has a field of AudiogramChartControl.XAxisLocation, nested in a WPF UserControl: the class
    // loads only where WPF does (not under Mono), so these tests skip there.
    public class ChartTests
    {
        private static readonly bool WpfLoads =
            Type.GetType("System.Windows.Controls.UserControl, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null;

        private static TToneTHRAudiogram Curve(params short[] frequencyAndIntensity)
        {
            TToneTHRAudiogram audiogram = new TToneTHRAudiogram();
            for (int i = 0; i < frequencyAndIntensity.Length; i += 2)
            {
                audiogram.Curve[i / 2].Freq1 = frequencyAndIntensity[i];
                audiogram.Curve[i / 2].Intensity1 = frequencyAndIntensity[i + 1];
            }
            return audiogram;
        }

        [SkippableFact]
        public void DeletingAPointRemovesItFromTheChartData()
        {
            Skip.IfNot(WpfLoads, "WPF does not load here.");
            DeletePoint();
        }

        private static void DeletePoint()
        {
            ViewProperties viewProperties = new ViewProperties();
            TToneTHRAudiogram audiogram = Curve(1000, 400, 2000, 500, 4000, 600);
            viewProperties.Audiogram.ToneTHRAudiogram.Add(audiogram);
            ChartViewModel chart = new ChartViewModel(viewProperties);

            chart.RightClickValue = Tuple.Create((short)1000, (short)40);
            chart.DeletePointContextCommand.Execute(null);

            // The chart reads a curve up to its first empty point (Freq1 -32767); the curve keeps its 24 slots.
            Assert.Equal(new short[] { 2000, 4000 }, audiogram.Curve.TakeWhile(point => point.Freq1 != -32767).Select(point => point.Freq1));
            Assert.Equal(24, audiogram.Curve.Count);
            Assert.True(chart.DataPointUpdated);
        }

        [SkippableFact]
        public void DeletingACurveRemovesOnlyTheCurveWithTheRightClickedPoint()
        {
            Skip.IfNot(WpfLoads, "WPF does not load here.");
            DeleteCurve();
        }

        private static void DeleteCurve()
        {
            ViewProperties viewProperties = new ViewProperties();
            TToneTHRAudiogram kept = Curve(1000, 400);
            viewProperties.Audiogram.ToneTHRAudiogram.Add(kept);
            viewProperties.Audiogram.ToneTHRAudiogram.Add(Curve(500, 300, 1000, 455));
            ChartViewModel chart = new ChartViewModel(viewProperties);

            // The level is matched in whole dB as the chart shows it: 455 tenths is 45 dB.
            chart.RightClickValue = Tuple.Create((short)1000, (short)45);
            chart.DeleteCurveContextCommand.Execute(null);

            Assert.Same(kept, Assert.Single(viewProperties.Audiogram.ToneTHRAudiogram));
        }
    }
}
