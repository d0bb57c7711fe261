using System.Linq;
using System.Windows.Controls;
using Privevex.Noah.NoahObjects4DataStandards;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Table of the speech thresholds and comfort levels (SRT, MCL, UCL) of AudiogramAction: test, ear, level in
    /// dB. Built anew whenever AudiogramAction or RegionCode is set.
    /// </summary>
    public class SpeechAudioTable : UserControl
    {
        private TAudioSession200 _audiogramAction;
        private int _regionCode;

        public TAudioSession200 AudiogramAction
        {
            get { return _audiogramAction; }
            set { _audiogramAction = value; Fill(); }
        }

        public int RegionCode
        {
            get { return _regionCode; }
            set { _regionCode = value; Fill(); }
        }

        /// <summary>
        /// True for the word recognition table: it lists the speech discrimination points instead, with their score.
        /// </summary>
        protected virtual bool ShowsWordRecognition => false;

        private void Fill()
        {
            var rows = new StackPanel();
            Content = rows;
            if (_audiogramAction == null)
                return;

            foreach (AudiogramSpeechMeassurements curve in new AudiogramCurves(_audiogramAction).speechmeassurements)
                foreach (var point in curve.Meassurements.Where(m => (m.Value.Value.TestValue() == SimpleTestType.SD) == ShowsWordRecognition))
                    rows.Children.Add(new TextBlock { Text = LocaleMapper.Instance.LookupActualLegendTextForLocale(point.Value.Value, _regionCode) + "  " + curve.ear + "  " + point.Key + " dB"
                        + (ShowsWordRecognition ? "  " + (100 - point.Value.Key) + " %" : "") });
        }
    }
}
