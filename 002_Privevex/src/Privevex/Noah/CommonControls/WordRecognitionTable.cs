namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// Table of the word recognition scores (speech discrimination) of AudiogramAction: test, ear, level in dB,
    /// score in percent. Built anew whenever AudiogramAction or RegionCode is set.
    /// </summary>
    public class WordRecognitionTable : SpeechAudioTable
    {
        protected override bool ShowsWordRecognition => true;
    }
}
