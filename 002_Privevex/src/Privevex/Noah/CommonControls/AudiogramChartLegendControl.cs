using System.Linq;
using System.Windows.Controls;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Legend of the audiogram charts: one line per test type found in AudiogramAction, with the legend text the
    /// locale gives it. Refresh builds it anew.
    /// </summary>
    public class AudiogramChartLegendControl : UserControl
    {
        public TAudioSession200 AudiogramAction { get; set; }

        public int RegionCode { get; set; }

        public void Refresh()
        {
            var lines = new StackPanel();
            Content = lines;
            if (AudiogramAction == null)
                return;

            var curves = new AudiogramCurves(AudiogramAction);
            var testTypes = curves.meassurements.SelectMany(c => c.Meassurements.Values)
                .Concat(curves.speechmeassurements.SelectMany(c => c.Meassurements.Values))
                .Select(m => m.Value).Distinct();
            foreach (ComplexTestType testType in testTypes)
            {
                TestTypeText text = LocaleMapper.Instance.LookupActualLegendTextForLocale(testType, RegionCode);
                if (text != TestTypeText.None)
                    lines.Children.Add(new TextBlock { Text = testType.EarValue() + " " + text });
            }
        }
    }
}
