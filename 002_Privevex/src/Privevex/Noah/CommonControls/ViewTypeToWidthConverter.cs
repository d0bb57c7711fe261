/*
 * Maps a ViewType value plus a string parameter to a star-sized GridLength, for use as a one-way
 * WPF binding converter on grid widths.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Privevex.Noah.CommonControls
{
    public class ViewTypeToWidthConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // This cast is unchecked, so a value that is not a ViewType throws
            // InvalidCastException.
            ViewType viewType = (ViewType) value;
            String converterParam = (String)parameter;
            
            // This 1* default is returned for unrecognised parameters and for any unlisted view
            // type.
            GridLength gridWidth = new GridLength(1, GridUnitType.Star);

            if (String.IsNullOrWhiteSpace(converterParam))
            {
                // An empty or whitespace parameter yields null, not a width.
                return null;
            }
            else if (converterParam == "ActionList")
            {
                switch (viewType)
                {
                    case ViewType.Mixed:
                        gridWidth = new GridLength(1, GridUnitType.Star);
                        break;

                    // Beside a 3.5* column, 1* takes 1/4.5 of the space, while 0.1* takes only
                    // 0.1/3.6.
                    case ViewType.Detail:
                        gridWidth = new GridLength(.1, GridUnitType.Star);
                        break;
                }
            }
            else if (converterParam == "ContentArea")
            {
                // Both listed cases give 3.5*, so this width does not change with the view type.
                switch (viewType)
                {
                    case ViewType.Mixed:
                        gridWidth = new GridLength(3.5, GridUnitType.Star);
                        break;

                    case ViewType.Detail:
                        gridWidth = new GridLength(3.5, GridUnitType.Star);
                        break;
                }
            }

            return gridWidth;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // There is no reverse mapping, so bindings must not write back through this converter.
            throw new NotSupportedException();
        }
    }
}
