/*
 * Small helpers for numeric data-format codes, which are grouped in blocks of 100, and for turning
 * raw numbers or strings into enum values without throwing on undefined input.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using log4net;

namespace Privevex.Noah.ActionConverters.Utility
{
    public static class Utils
    {
        /// <summary>
        /// True when datatype lies in the block of 100 codes starting at dt; for example, 1234 with
        /// dt 1200 is true.
        /// </summary>
        public static bool IsOfDataFormat(this short datatype, short dt)
        {
            return (datatype >= dt && datatype <= (dt + 99));
           
        }
        /// <summary>
        /// Rounds down to a multiple of 100: 1234 gives 1200, and -5 gives -100 because Math.Floor
        /// rounds toward negative infinity.
        /// </summary>
        public static short TruncDataFormatCode(short dt)
        {
            return Convert.ToInt16(Math.Floor(dt / 100d) * 100d);
        }
        /// <summary>
        /// Enum.IsDefined requires the boxed value to match TEnum's underlying type, so TEnum must
        /// be int-based here. When the value is not defined, retVal is default(TEnum).
        /// </summary>
        public static bool TryParseEnum<TEnum>(this int enumValue, out TEnum retVal)
        {
            retVal = default(TEnum);
            var isDefined = Enum.IsDefined(typeof(TEnum), enumValue);
            if (isDefined)
            {
                retVal = (TEnum)Enum.ToObject(typeof(TEnum), enumValue);
            }
            return isDefined;
        }
        /// <summary>
        /// For the same reason as TryParseEnum, TEnum must be short-based here. Undefined 0 and
        /// -32767 return defVal silently. Any other undefined value returns defaultValueIfError
        /// when it is given, without recording anything; otherwise a message is added to errors if
        /// the list is not null, and defVal is returned.
        /// </summary>
        public static TEnum TryParseEnumWithDefault<TEnum>(this short enumValue, TEnum defVal, ref List<string> errors, short? defaultValueIfError=null)
        {
            if (Enum.IsDefined(typeof(TEnum), enumValue))
            {
                return (TEnum)Enum.ToObject(typeof(TEnum), enumValue);
            }
            else if (enumValue != 0 && enumValue != -32767)
            {
                string msg = string.Format("DE value not in conversion list: Dataformat:{0}, is \"{1}\"",
                        typeof(TEnum).ToString(), enumValue);
                if (defaultValueIfError.HasValue)
                {
                    return (TEnum)Enum.ToObject(typeof(TEnum), defaultValueIfError.Value);
                }
                else if (errors != null)
                {
                    errors.Add(msg);
                }
            }
            return defVal;
        }
        /// <summary>
        /// Accepts only names or values defined in T, or in the underlying type when T is Nullable.
        /// Blank input or an undefined value returns false and gives back theEnum, the value the caller
        /// had. The message built below is never used.
        /// </summary>
        public static bool Try2Parse<T>(this Enum theEnum, String valueToParse, out T returnValue)
        {
            returnValue = (T)(object)theEnum;
            if (String.IsNullOrWhiteSpace(valueToParse))
                return false;
            var myDataType = typeof(T);
            if (myDataType.IsGenericType && myDataType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                NullableConverter nullableConverter = new NullableConverter(typeof(T));
                myDataType = nullableConverter.UnderlyingType;
            }

            // Enum.IsDefined with a string matches constant names only, case-sensitively, so a
            // numeric string such as "1" makes this method return false.
            if (Enum.IsDefined(myDataType, valueToParse))
            {
                var conv = TypeDescriptor.GetConverter(myDataType);
                if (conv != null)
                {
                    returnValue = (T)conv.ConvertFromString(valueToParse);

                    return true;
                }
            }
            string myException = string.Format("DE value not in conversion list: Dataformat:{0}, is \"{1}\"",
                            typeof(T).ToString(), valueToParse);
            
            
            return false;
        }



    }

}
