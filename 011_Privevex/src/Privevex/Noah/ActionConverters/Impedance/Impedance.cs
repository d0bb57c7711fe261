using System;
using Privevex.Noah.ActionConverters.Utility;

namespace Privevex.Noah.ActionConverters.Impedance
{
  public class Impedance
  {
    /// <summary>
    /// Converts impedance data (dataType 15 or 16) between the XML formats 500 and 501; any other format
    /// pair gives null. The converters are those of NoahActionConverters.Impedance, not the older copies in
    /// ActionConverters.cs.
    /// </summary>
    public static byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] publicData)
    {
      if (dataType != 15
        && dataType != 16)
      {
        throw new ArgumentOutOfRangeException(String.Format("The method 'Impedance.ConvertData()' does not support the dataType {0}.", dataType));
      }

      if (publicData == null
        || publicData.Length == 0)
      {
        return null;
      }

      if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) && toFormat == NoahDataFormats.Format_501)
      {
        return new global::NoahActionConverters.Impedance.Converter500To501().Convert(publicData);
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_501) && toFormat == NoahDataFormats.Format_500)
      {
        return new global::NoahActionConverters.Impedance.Converter501To500().Convert(publicData);
      }
      else
      {
        return null;
      }
    }
  }
}
