using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using System.Linq;
using PRIVEVEX.Noah.Common;
using NoahDataInterfaces;

namespace PRIVEVEX.Noah.CommonUtil
{
  /// <summary>
  /// One converter registration: a data type and the format pair it converts between. For .NET
  /// converters isCOMConverter is false, ClassIDorPath holds the assembly path and ProgID the
  /// type's full name.
  /// </summary>
  public class CActionConverter
  {
    public bool isCOMConverter;
    public string ClassIDorPath;
    public string ProgID;
    public short DataType;
    public short FromDataFmt;
    public short ToDataFmt;
    public bool Validate;
    public CActionConverter(bool comconverter, string classidorpath, string progid, short datatype, short fromdatafmt, short todataformat, bool validate)
    {
      isCOMConverter = comconverter;
      ClassIDorPath = classidorpath;
      ProgID = progid;
      DataType = datatype;
      FromDataFmt = fromdatafmt;
      ToDataFmt = todataformat;
      Validate = validate;
    }

  }//eo class CActionConverter
  
  
  /// <summary>
  /// Formats is ordered. Convert walks between neighbouring entries in this order, so reordering it
  /// changes which converters are chained. A duplicated format is found at its first position.
  /// </summary>
  public class CDataType
  {
    public short Code { get; set; }

    public short[] Formats { get; set; }


  }//eo class CDataType
  
  public static class ActionConvert
  {
    private static readonly object ConvertDataLockObject = new object();


    // Static reference to the List of ActionConverters
    private static List<CActionConverter> ActionConvertersCOM;

    /// <summary>
    /// Overwritten by the static constructor from NoahSettings before any other member runs.
    /// </summary>
    private static bool UseCOMConverters = true;

    // Static reference to the List of ActionConverters, this collection is managed by the 'ActionConverterHost' and the converterd they point to are .NET assemblies
    private static List<CActionConverter> ActionConverters;

    // Here we store the DataTypeCode and it Xml-equivalent 
    private static Dictionary<short, short> XMLConverterDic;

    static readonly private object ActionConvertersNETLock = new object();
    /// <summary>
    /// Subscribes to the host so the .NET converter list and the XML mapping are rebuilt whenever
    /// the host's converter set changes. The subscription lasts for the life of the process.
    /// </summary>
    static ActionConvert()
    {
      global::CommonUtil.ActionConverterHost.Instance.Updated += ReloadActionConverterInfNET;
      UseCOMConverters = NoahSettings.UseCOMConverters;
      if(LogHolder.log.IsDebugEnabled) LogHolder.log.DebugFormat(@"[ActionConverter Config] NoahSettings.UseCOMConverters has been set to '{0}'", UseCOMConverters);
    }


    internal static List<CActionConverter> GetActionConverterInfCOM(bool reduceLoging)
    {
      return null;
    }

    /// <summary>
    /// Starts with an empty handler so Updated can be raised without a null check.
    /// </summary>
    public static event EventHandler Updated = (sender, e) => { };

    /// <summary>
    /// The list is replaced, not changed in place, so callers still holding the previous list keep
    /// a consistent snapshot. The XML mapping is rebuilt outside the lock because
    /// UpdateXMLConverterDic takes the same lock through GetActionConverterInfNET. Updated is
    /// raised last so subscribers see the new mapping.
    /// </summary>
    public static void ReloadActionConverterInfNET(object sender, EventArgs e)
    {
      lock (ActionConvertersNETLock)
      {
        ActionConverters = LoadActionConverterInfNET(true);
      }
      UpdateXMLConverterDic();
      Updated(null, EventArgs.Empty);
    }

    /// <summary>
    /// One entry per data type of each NoahActionConverterInstall attribute of the converter classes the host
    /// found: the assembly's path as ClassIDorPath, the class name as ProgID.
    /// </summary>
    internal static List<CActionConverter> LoadActionConverterInfNET(bool reduceLoging)
    {
      var result = new List<CActionConverter>();
      foreach (Type type in global::CommonUtil.ActionConverterHost.Instance.ConverterTypes)
      {
        // Attributes inherited from base classes are ignored. A type without the attribute adds no
        // entry.
        foreach (NoahActionConverterInstallAttribute install in type.GetCustomAttributes(typeof(NoahActionConverterInstallAttribute), false))
        {
          foreach (short dataType in install.DataTypes)
          {
            result.Add(new CActionConverter(false, type.Assembly.Location, type.FullName, dataType, install.FromFormat, install.ToFormat, install.Validate));
          }
        }
      }
      if (!reduceLoging && LogHolder.log.IsDebugEnabled) LogHolder.log.DebugFormat(@"[ActionConverter Config] {0} .NET action converters loaded", result.Count);
      return result;
    }

    /// <summary>
    /// Loads on first use and returns the shared cached list, which callers must not modify.
    /// GetActionConverters hands out a copy instead.
    /// </summary>
    internal static List<CActionConverter> GetActionConverterInfNET(bool reducedLogging)
    {
      lock (ActionConvertersNETLock)
      {
        if (ActionConverters == null)
          ActionConverters = LoadActionConverterInfNET(reducedLogging);
        return ActionConverters;
      }
    }

    private static byte[] COMConvert(CActionConverter actionConverter, byte[] data)
    {
      return null;
    }

    private static byte[] NETConvert(CActionConverter actionConverter, byte[] data)
    {
      IConvert converter = global::CommonUtil.ActionConverterHost.Instance.GetConverter(actionConverter.ClassIDorPath, actionConverter.ProgID);
      // A converter the host cannot supply gives null, which also ends the chain in Convert.
      return converter == null ? null : converter.ConvertData(actionConverter.DataType, actionConverter.FromDataFmt, actionConverter.ToDataFmt, data);
    }

    /// <summary>
    /// One step: the converter registered for exactly this data type and format pair, a COM one first when
    /// COM converters are in use. Null when there is none.
    /// </summary>
    private static byte[] Convert2(short dataTypeCode, short fromFormat, short toFormat, byte[] data)
    {
      // All three values must match. With duplicates the first entry wins, in the host's
      // ConverterTypes order.
      Func<CActionConverter, bool> matches = c => c.DataType == dataTypeCode && c.FromDataFmt == fromFormat && c.ToDataFmt == toFormat;
      // Null when COM converters are not in use, so the lookup goes straight to the .NET list.
      CActionConverter actionConverter = ActionConvertersCOM == null ? null : ActionConvertersCOM.FirstOrDefault(matches);
      if (actionConverter != null)
        return COMConvert(actionConverter, data);
      actionConverter = GetActionConverterInfNET(true).FirstOrDefault(matches);
      if (actionConverter == null)
      {
        LogHolder.log.WarnFormat("[ActionConverter] No converter for data type {0} from format {1} to format {2}", dataTypeCode, fromFormat, toFormat);
        return null;
      }
      return NETConvert(actionConverter, data);
    }

    private static string GetText(int index)
    {
      return null;
    }

    /// <summary>
    /// Find the actionconverter startIndex and stopIndex
    /// for the specified data type
    /// </summary>
    /// <returns></returns>
    private static bool FindStartStopIndex(List<CDataType> dataTypes, short dataTypeCode, short fromFormat, short toFormat, out int startIndex, out int stopIndex, out CDataType dataType)
    {
      startIndex = 0;
      stopIndex = 0;
      dataType = null;

      // Single throws InvalidOperationException when no data type, or more than one, has this
      // code. It does not return false in that case.
      dataType = dataTypes.Single(dt => dt.Code == dataTypeCode);

      // The indexes of the two formats in the data type's list of formats.
      startIndex = Array.IndexOf(dataType.Formats, fromFormat);
      stopIndex = Array.IndexOf(dataType.Formats, toFormat);
      // False when either format is not in the data type's list, and Convert then returns null.
      return startIndex >= 0 && stopIndex >= 0;
    } // eo FindStartStopIndex

    /// <summary>
    /// Converts data of the data type from one of its formats to another, one step per neighbouring pair of
    /// its formats in between (for formats {100, 500, 501}, 100 to 501 goes 100-500-501). Null when a format
    /// is not one of the data type's or a step has no converter.
    /// </summary>
    public static byte[] Convert(List<CDataType> dataTypes, short dataTypeCode, short fromFmt, short toFmt, byte[] data)
    {
      int startIndex, stopIndex;
      CDataType dataType;
      if (!FindStartStopIndex(dataTypes, dataTypeCode, fromFmt, toFmt, out startIndex, out stopIndex, out dataType))
        return null;

      // Serialises conversions with the one-time loading of the COM list and the XML mapping.
      lock (ConvertDataLockObject)
      {
        UpdateActionConverterInf(true);
        // Walks backwards when the target comes first. For {100, 500, 501}, 501 to 100 runs
        // 501-500 and then 500-100. When both formats are the same, no step runs and the data is
        // returned unchanged.
        int step = startIndex < stopIndex ? 1 : -1;
        // Stops at the first step that returns null, and that null is returned.
        for (int i = startIndex; i != stopIndex && data != null; i += step)
        {
          data = Convert2(dataTypeCode, dataType.Formats[i], dataType.Formats[i + step], data);
        }
        return data;
      }
    } // eo Convert

    public static bool IsPublicBlobXmlDataValid(byte[] publicData)
    {
      return true;
    }

    private static bool IsUtf8CompatibleEncoding(byte[] bytes)
    {
      return true;
    }

    private static bool DoElementsHaveNamespacePrefixes(byte[] publicData)
    {
      return true;
    }


    public static int ActionConverterPackageVersion { get { return 0; } }

    /// <summary>
    /// For each data type that a converter takes from a binary format (below 500) to XML (500 and up): the
    /// lowest such XML format.
    /// </summary>
    private static void UpdateXMLConverterDic()
    {
      var dic = new Dictionary<short, short>();
      // Only binary-to-XML converters count. For data type 7 with converters 100->502 and
      // 200->500, the entry is 7 -> 500.
      foreach (CActionConverter c in (ActionConvertersCOM ?? new List<CActionConverter>()).Concat(GetActionConverterInfNET(true)).Where(c => c.FromDataFmt < 500 && c.ToDataFmt >= 500))
      {
        short xmlFormat;
        if (!dic.TryGetValue(c.DataType, out xmlFormat) || c.ToDataFmt < xmlFormat)
          dic[c.DataType] = c.ToDataFmt;
      }
      // Built separately and assigned in one go, so readers never see a half-filled dictionary.
      XMLConverterDic = dic;
    }

    private static void UpdateActionConverterInf(bool reduceLogging)
    {
      if (UseCOMConverters && ActionConvertersCOM == null)
        ActionConvertersCOM = GetActionConverterInfCOM(reduceLogging);
      GetActionConverterInfNET(reduceLogging);
      // Built once here. After that only ReloadActionConverterInfNET rebuilds it.
      if (XMLConverterDic == null)
        UpdateXMLConverterDic();
    }

    /// <summary>
    /// The XML format the data type can be converted to, 0 when there is none.
    /// </summary>
    public static short ConvertionToXMLExists(short dataType)
    {
      // Makes sure XMLConverterDic is set before it is read.
      UpdateActionConverterInf(true);
      short xmlFormat;
      return XMLConverterDic.TryGetValue(dataType, out xmlFormat) ? xmlFormat : (short)0;
    }

    /// <summary>
    /// The COM converters (when in use) and the .NET converters.
    /// </summary>
    public static List<CActionConverter> GetActionConverters(bool reduceLogging)
    {
      UpdateActionConverterInf(reduceLogging);
      // A new list, so changes made by callers never reach the cached lists. COM entries come
      // first, the same priority Convert2 uses.
      var result = new List<CActionConverter>(ActionConvertersCOM ?? new List<CActionConverter>());
      result.AddRange(GetActionConverterInfNET(reduceLogging));
      return result;
    }
  }
} // eo namespace PRIVEVEX.Noah.CommonUtil
