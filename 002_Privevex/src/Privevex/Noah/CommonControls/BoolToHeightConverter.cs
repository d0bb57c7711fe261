/*
 * Chooses the pixel height of a grid row from three bound values: two section visibility flags and
 * an ActionType. The row is 140 pixels when its own section is visible and 35 pixels when that
 * section is hidden. Other action types always get 140 pixels.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Privevex.Noah.CommonControls
{
    //Used to calculate the row height based on the section visibility and action type
    public class BoolToHeightConverter : IMultiValueConverter
    {
        public Object Convert(object[] values, System.Type targetType,
            Object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value count other than three returns null.
            if (values == null || values.Length != 3) return null;

            // These casts throw if a binding supplies an unset or mistyped value; for example,
            // DependencyProperty.UnsetValue cast to bool raises InvalidCastException.
            bool isPTVisible = (bool)values[0];
            bool isSpeechVisible = (bool)values[1];
            ActionType actionType = (ActionType)values[2];

            GridLength gridLength = new GridLength(140, GridUnitType.Pixel);

            // For example, PureTone with isPTVisible false gives 35 pixels, and PureTone with
            // isPTVisible true keeps 140 pixels.
            switch(actionType)
            {
                case ActionType.PureTone:
                    gridLength = isPTVisible ? gridLength : new GridLength(35, GridUnitType.Pixel);
                    break;
                case ActionType.Speech:
                    gridLength = isSpeechVisible ? gridLength : new GridLength(35, GridUnitType.Pixel);
                    break;
            }
            return gridLength;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back from a height to the flags is not supported.
            throw new NotSupportedException();
        }
    }
}
