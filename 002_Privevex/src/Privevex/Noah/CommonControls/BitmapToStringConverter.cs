/*
 * Converts a base64 string into an image for WPF bindings whose target is ImageSource, and returns
 * an empty string for a null value when the target is string. When the value is null and the
 * target is ImageSource, it returns a pack URI string for a logo resource in place of an image.
 * Every other combination gives an empty string, and converting back only yields a new blank
 * object.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;

namespace Privevex.Noah.CommonControls
{
    //Converts a base64 string into a bitmap image, useful when images are saved into XML
    public class BitmapToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value bound to a text target shows as empty text rather than null.
            if (targetType == typeof(string) && value == null) return "";
            if (targetType == typeof(ImageSource))
            {
                if (value == null)
                {
                    return "pack://application:,,,/AudiogramModuleControlsLibrary, Version=4.0.0.0, Culture=neutral, PublicKeyToken=53d06f3c4ff49355;Component/Icons/print_logo.png";
                }
                else if (value.GetType() == typeof(string))
                {
                    // StreamSource must be set between BeginInit and EndInit, because EndInit is
                    // the step that decodes the stream; FromBase64String throws FormatException on
                    // text that is not valid base64, and nothing here catches it.
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(System.Convert.FromBase64String((string)value));
                    image.EndInit();
                    return image;
                }
            }
            // This is reached for a non-string value or any target type other than string or
            // ImageSource.
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is ignored.
            return new object();
        }
        #endregion
    }
}
