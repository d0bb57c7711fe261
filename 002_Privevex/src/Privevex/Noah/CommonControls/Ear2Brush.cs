/*
 * One-way WPF binding converter that maps an Ear value to a fixed colour brush. A null or non-Ear
 * input gives Yellow, and any Ear value the switch does not handle gives LightGray.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace Privevex.Noah.CommonControls
{
    public class Ear2Brush : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // The target type must be exactly Brush, so binding to a property typed as a Brush
            // subclass such as SolidColorBrush throws.
            if (targetType != typeof(Brush))
                throw new NotSupportedException();

            if (value == null || value.GetType() != typeof(Ear)) {
                return Brushes.Yellow;
            }

            Ear newear = (Ear)value;
            switch (newear) {
                case Ear.Left:
                    return Brushes.Blue;
                case Ear.Right:
                    return Brushes.Red;
                case Ear.BinAural:
                    return Brushes.Black;
            }

            return Brushes.LightGray;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
