/*
 * Helpers shared by the data-standard objects: range checks on data-format codes, conversion of
 * numbers and strings into enum values with fallbacks, lists of enum members that count as no
 * data, and ArrayEncode. ArrayEncode opens one NoahXmlWriter buffer around a whole list and one
 * per item. It keeps an item only if its Encode returns true, and commits the list only if
 * something was kept, so an empty list leaves nothing in the output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public static class Utils
    {
        /// <summary>
        /// True when datatype lies in the hundred-code block that starts at dt, both ends included:
        /// dt 200 accepts 200 through 299.
        /// </summary>
        static public bool IsOfDataFormat(short datatype, short dt)
        {
            return (datatype >= dt) && (datatype <= dt + 99);
        }
        /// <summary>
        /// Rounds up to the next multiple of 100: 250 gives 300, 200 stays 200, and -150 gives
        /// -100. Codes above 32700 round past the short range, and Convert.ToInt16 throws
        /// OverflowException.
        /// </summary>
        static public short TruncDataFormatCode(short dt)
        {
            double d = dt;
            return Convert.ToInt16(Math.Ceiling(d / 100) * 100);
        }

        /// <summary>
        /// True when the enum's numeric value is the UndefInt value or equals def. Convert.ToInt16
        /// throws OverflowException for an enum value outside the short range.
        /// </summary>
        static public bool IsUndefined<TEnum>(TEnum enumValue, TEnum def)
        {
            return (Convert.ToInt16(enumValue) == Constants.UndefInt || enumValue.Equals(def));
        }
        /// <summary>
        /// Members listed here count as empty for the IsEmptyValue overloads below. TPresentType
        /// and TSpeechThresholdType each have a single such member.
        /// </summary>
        public static TPointStatus[] TPointStatusEmpty = { TPointStatus.Unknown, TPointStatus.Normal };
        public static TSignalType[] TSignalTypeEmpty = { TSignalType.Unknown, TSignalType.NoSignalApplied };
        public static TAUXParm[] TAUXParmEmpty = { TAUXParm.Unknown, TAUXParm.NoAuxiliaryParameter };
        public static TSignalOutput[] TSignalOutputEmpty = { TSignalOutput.Unknown, TSignalOutput.NoSignalOutput };
        public static TPresentType[] TPresentTypeEmpty = { TPresentType.NotPresentationRelated };
        public static TTransType[] TTransTypeEmpty = { TTransType.Unknown, TTransType.NoTransducerType };
        public static TTransCalStand[] TTransCalStandEmpty = { TTransCalStand.Unknown, TTransCalStand.NoTransducerCalibrationStandard };
        public static TdBWeighting[] TdBWeightingEmpty = { TdBWeighting.Unknown, TdBWeighting.NodBWeighting };
        public static THICondition[] THIConditionEmpty = { THICondition.Unknown, THICondition.NoCondition };
        public static TSpeechThresholdType[] TSpeechThresholdTypeEmpty = { TSpeechThresholdType.NotspeechApplicable };

        /// <summary>
        /// Enum.IsDefined receives a short, so TEnum must have short as its underlying type or it
        /// throws ArgumentException. An undefined value returns false and leaves retVal at default.
        /// </summary>
        public static bool TryParseEnum<TEnum>(short enumValue, out TEnum retVal)
        {
            retVal = default;
            bool isValid = Enum.IsDefined(typeof(TEnum), enumValue);
            if (isValid)
            {
                retVal = (TEnum)Enum.ToObject(typeof(TEnum), enumValue);
            }
            else if (enumValue != Constants.UndefInt)
            {
                var r = string.Format("Enum {0} does not have an enum for value {1}", typeof(TEnum).ToString(), enumValue);
            }
            return isValid;
        }
        /// <summary>
        /// Same check for int-backed enums, callable as an extension on int.
        /// </summary>
        public static bool TryParseEnum<TEnum>(this int enumValue, out TEnum retVal)
        {
            retVal = default;
            bool isValid = Enum.IsDefined(typeof(TEnum), enumValue);
            if (isValid)
            {
                retVal = (TEnum)Enum.ToObject(typeof(TEnum), enumValue);
            }
            return isValid;
        }

        /// <summary>
        /// Returns the matching member, or defVal when the value is not defined. An undefined value
        /// other than 0 and UndefInt also adds a message naming the enum and value to errors, if
        /// errors is not null. So 7 on an enum without 7 adds a message and returns defVal, while
        /// -32767 returns defVal silently.
        /// </summary>
        public static TEnum TryParseEnumWithDefault<TEnum>(this short enumValue, TEnum defVal, ref List<string> errors)
        {
            bool isValid = Enum.IsDefined(typeof(TEnum), enumValue);
            if (isValid)
            {
                return (TEnum)Enum.ToObject(typeof(TEnum), enumValue);
            }
            else if (enumValue != Constants.UnKnown && enumValue != Constants.UndefInt)
            {
                var r = string.Format("Enum {0} does not have an enum for value {1}", typeof(TEnum).ToString(), enumValue);
                if (errors != null)
                {
                    errors.Add(r);
                }
            }
            return defVal;
        }
        /// <summary>
        /// The extended enum instance is not read; T alone selects the enum, and a
        /// Nullable&lt;T&gt; is unwrapped to its underlying type. valueToParse must match a member
        /// name exactly, case included, so numeric text such as "3" returns false. A match is
        /// converted by the enum's TypeConverter.
        /// </summary>
        static public bool Try2Parse<T>(this System.Enum theEnum,
            string valueToParse, out T returnValue)
        {
            returnValue = default(T);
            if (string.IsNullOrWhiteSpace(valueToParse))
            {
                return false;
            }

            Type enumType = typeof(T);

            // Test for Nullable<> types
            // Nullable types are necessary when passing, for example, an Enum type as a parameter to the function
            // where the type parameter is setup like this:
            // function Foo<T>(string valueToParse, Nullable<T> enumValue) where T : struct, IConvertible
            if (enumType.IsGenericType && enumType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                var nc = new NullableConverter(typeof(T));
                enumType = nc.UnderlyingType;
            }

            bool isValid = Enum.IsDefined(enumType, valueToParse);
            if (isValid)
            {
                TypeConverter t = TypeDescriptor.GetConverter(enumType);
                if (t != null)
                {
                    returnValue = (T)t.ConvertFromString(valueToParse);
                    return true;
                }
            }
            else
            {
                string.Format("Enum {0} does not have an enum for value {1}", typeof(T).ToString(), valueToParse);
            }
            return false;
        }

        /// <summary>
        /// Writes each item wrapped in ElementName when that is non-empty. If three items' Encode
        /// returns false, true, false, only the second item's element reaches the output and
        /// bHasData becomes true. bHasData is only ever set to true, so a caller passing true also
        /// commits the outer buffer.
        /// </summary>
        internal static void ArrayEncode<T>(T[] o, NoahXmlWriter stream, String ElementName, ref bool bHasData) where T : NoahObjectsCommon
        {
            stream.Begin();
            for (int i = 0; i < o.Length; i++)
            {
                bool bCommit = false;
                // A separate buffer per item lets EndBegin drop the start and end tags written
                // around an item that encoded nothing.
                stream.Begin();

                if (ElementName != null && ElementName.Length > 0)
                {
                    stream.WriteStartElement(ElementName);
                }
                if (o[i].Encode(stream))
                {
                    bCommit = true;
                }
                if (ElementName != null && ElementName.Length > 0)
                {
                    stream.WriteEndElement();
                }
                if (stream.EndBegin(bCommit))
                {
                    bHasData = true;
                }
            }
            // Commits the list's buffer only if some item, or the caller's incoming flag, reported
            // data; otherwise discards it.
            stream.EndBegin(bHasData);
        }

        internal static void ArrayEncode<T>(T[] o, NoahXmlWriter stream, String ElementName) where T : NoahObjectsCommon
        {
            bool bHasData = false;
            ArrayEncode<T>(o, stream, ElementName, ref bHasData);
        }

        /// <summary>
        /// Same as the array version, reading items through the collection's Count and indexer.
        /// </summary>
        internal static void ArrayEncode<T>(NoahObservableCollectionEx<T> o, NoahXmlWriter stream, String ElementName, ref bool bHasData) where T : NoahObjectsCommon, new()
        {
            stream.Begin();
            for (int i = 0; i < o.Count; i++)
            {
                bool bCommit = false;
                stream.Begin();

                if (ElementName != null && ElementName.Length > 0)
                {
                    stream.WriteStartElement(ElementName);
                }
                T item = o[i];
                if (item.Encode(stream))
                {
                    bCommit = true;
                }
                if (ElementName != null && ElementName.Length > 0)
                {
                    stream.WriteEndElement();
                }
                if (stream.EndBegin(bCommit))
                {
                    bHasData = true;
                }
            }
            stream.EndBegin(bHasData);

        }
        internal static void ArrayEncode<T>(NoahObservableCollectionEx<T> o, NoahXmlWriter stream, String ElementName) where T : NoahObjectsCommon, new()
        {
            bool bHasData = false;
            ArrayEncode<T>(o, stream, ElementName, ref bHasData);
        }

        /// <summary>
        /// Linear search with Equals; an empty array returns false.
        /// </summary>
        public static bool IsValueInArray<T>(this T val, T[] array)
        {
            foreach (var arrayValue in array)
            {
                if (arrayValue.Equals(val))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True for the members in TPointStatusEmpty (Unknown and Normal). Each overload below
        /// tests its own list the same way.
        /// </summary>
        public static bool IsEmptyValue(this TPointStatus val)
        {
            return IsValueInArray(val, Utils.TPointStatusEmpty);
        }
        public static bool IsEmptyValue(this TSignalType val)
        {
            return IsValueInArray(val, Utils.TSignalTypeEmpty);
        }
        public static bool IsEmptyValue(this TAUXParm val)
        {
            return IsValueInArray(val, Utils.TAUXParmEmpty);
        }
        public static bool IsEmptyValue(this TSignalOutput val)
        {
            return IsValueInArray(val, Utils.TSignalOutputEmpty);
        }
        public static bool IsEmptyValue(this TPresentType val)
        {
            return IsValueInArray(val, Utils.TPresentTypeEmpty);
        }
        public static bool IsEmptyValue(this TTransType val)
        {
            return IsValueInArray(val, Utils.TTransTypeEmpty);
        }
        public static bool IsEmptyValue(this TTransCalStand val)
        {
            return IsValueInArray(val, Utils.TTransCalStandEmpty);
        }
        public static bool IsEmptyValue(this TdBWeighting val)
        {
            return IsValueInArray(val, Utils.TdBWeightingEmpty);
        }
        public static bool IsEmptyValue(this THICondition val)
        {
            return IsValueInArray(val, Utils.THIConditionEmpty);
        }
        public static bool IsEmptyValue(this TSpeechThresholdType val)
        {
            return IsValueInArray(val, Utils.TSpeechThresholdTypeEmpty);
        }
    }
}
