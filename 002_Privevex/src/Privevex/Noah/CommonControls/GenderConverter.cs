/*
 * Turns a GenderEnum value and a language ID into a localized gender label, read from this
 * assembly's embedded resources. Conversion back is not supported.
 */
using System;
using System.Windows.Data;

using System.Reflection;
using System.Resources;
using System.Globalization;

namespace Privevex.Noah.CommonControls
{
    public class GenderConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both unboxing casts throw if the bound values are not a GenderEnum and an int in
            // that order.
            GenderEnum selectedValue = (GenderEnum)values[0];
            int languageID = (int)values[1];

            // Language ID 0 falls back to 1033, the en-US LCID.
            languageID = languageID == 0 ? 1033 : languageID;

            return GetGender(selectedValue, languageID);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private string GetGender(GenderEnum sex, int languageID)
        {
            string gender = string.Empty;
            switch (sex)
            {
                case GenderEnum.Male:
                    gender = LocaleResourceReader.GetEmbeddedResource("Male", languageID, Assembly.GetExecutingAssembly());
                    break;
                case GenderEnum.Female:
                    gender = LocaleResourceReader.GetEmbeddedResource("Female", languageID, Assembly.GetExecutingAssembly());
                    break;
                // Unknown, and any value not listed, returns the empty string set above.
                case GenderEnum.Unknown:
                    break;
            }
            return gender;
        }
    }
}
