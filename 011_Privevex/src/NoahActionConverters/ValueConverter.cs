/*
 * Converts between stored integers and doubles according to a unit string: dC, ml, L and cm3 use a
 * factor of 100, s uses 10, and any other unit passes through unscaled. The 501 method divides and
 * rounds, while the 500 overloads multiply and convert to int. The GetValueOrNull helpers parse
 * text with the invariant culture.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace NoahActionConverters
{
    class ValueConverter
    {
        public static double GetFormat501ComplianceValue(int val, string valueType)
        {
            // valueType must not be null, since Equals is called on it; for example, 1234 in ml
            // gives 12.34 and in s gives 123.4.
            if (valueType.Equals("dC") || valueType.Equals("ml") || valueType.Equals("L") || valueType.Equals("cm3"))
            {
                return Math.Round(val / 100d, 2);
            }
            else if (valueType.Equals("s"))
            {
                return Math.Round(val / 10d, 1);
            }

            return val;
        }

        public static int GetFormat500ComplianceValue(double val, string valueType)
        {
            if (valueType.Equals("dC") || valueType.Equals("ml") || valueType.Equals("L") || valueType.Equals("cm3"))
            {
                return Convert.ToInt32(val * 100d);
            }
            else if (valueType.Equals("s"))
            {
                return Convert.ToInt32(val * 10d);
            }

            // Convert.ToInt32 rounds halves to even and throws OverflowException outside the int
            // range, so 2.5 with an unlisted unit gives 2.
            return Convert.ToInt32(val);
        }

        public static int? GetFormat500ComplianceValue(XElement elm, string valueType)
        {
            // A missing element or empty text yields 0 rather than null; non-numeric text throws
            // from the parse.
            if (elm == null)
            {
                return 0;
            }

            double? value = GetValueOrNull<double>(elm.Value);

            if (value == null)
            {
                return 0;
            }

            if (valueType.Equals("dC") || valueType.Equals("ml") || valueType.Equals("L") || valueType.Equals("cm3"))
            {
                return Convert.ToInt32(value * 100d);
            }
            else if (valueType.Equals("s"))
            {
                return Convert.ToInt32(value * 10d);
            }

            return Convert.ToInt32(value);
        }

        public static double GetDoubleValue(string valueStr)
        {
            // The invariant culture makes the decimal separator independent of machine settings;
            // null or non-numeric input throws.
            return Double.Parse(valueStr, CultureInfo.InvariantCulture);
        }

        public static T? GetValueOrNull<T>(string valueAsString) where T : struct
        {
            // Only null and empty strings map to null; whitespace or non-numeric text reaches
            // ChangeType, which throws.
            if (string.IsNullOrEmpty(valueAsString))
            {
                return null;
            }
            else
            {
                return (T)Convert.ChangeType(valueAsString, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        public static T? GetValueOrNull<T>(XElement element) where T : struct
        {
            if (element == null)
            {
                return null;
            }

            string valueAsString = element.Value;

            if (string.IsNullOrEmpty(valueAsString))
            {
                return null;
            }
            else
            {
                return (T)Convert.ChangeType(valueAsString, typeof(T), CultureInfo.InvariantCulture);
            }
        }
    }
}
