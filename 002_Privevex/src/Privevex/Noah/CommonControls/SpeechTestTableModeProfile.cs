/*
 * Groups ten WPF Visibility settings, for a headline and nine numbered text boxes, as plain
 * auto-properties that raise no change notifications; each defaults to Visible until set.
 */
namespace Privevex.Noah.CommonControls
{
    using System.Windows;

    public class SpeechTestTableModeProfile
    {
        public Visibility HeadLineVisiblity { get; set; }
        public Visibility IsTextBox1Visible { get; set; }
        public Visibility IsTextBox2Visible { get; set; }
        public Visibility IsTextBox3Visible { get; set; }
        public Visibility IsTextBox4Visible { get; set; }
        public Visibility IsTextBox5Visible { get; set; }
        public Visibility IsTextBox6Visible { get; set; }
        public Visibility IsTextBox7Visible { get; set; }
        public Visibility IsTextBox8Visible { get; set; }
        public Visibility IsTextBox9Visible { get; set; }
    }
}
