using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using log4net;
using System.Linq;
using PRIVEVEX.Noah.Common;

namespace PRIVEVEX.Noah.CommonUtil
{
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

    private static bool UseCOMConverters = true;

    // Static reference to the List of ActionConverters, this collection is managed by the 'ActionConverterHost' and the converterd they point to are .NET assemblies
    private static List<CActionConverter> ActionConverters;

    // Here we store the DataTypeCode and it Xml-equivalent 
    private static Dictionary<short, short> XMLConverterDic;

    static readonly private object ActionConvertersNETLock = new object();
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

    public static event EventHandler Updated = (sender, e) => { };

    public static void ReloadActionConverterInfNET(object sender, EventArgs e)
    {

    }

    internal static List<CActionConverter> LoadActionConverterInfNET(bool reduceLoging)
    {
      return null;
    }

    internal static List<CActionConverter> GetActionConverterInfNET(bool reducedLogging)
    {
      return null;
    }

    private static byte[] COMConvert(CActionConverter actionConverter, byte[] data)
    {
      return null;
    }

    private static byte[] NETConvert(CActionConverter actionConverter, byte[] data)
    {
      return null;
    }

    private static byte[] Convert2(short dataTypeCode, short fromFormat, short toFormat, byte[] data)
    {
      return null;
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

      dataType = dataTypes.Single(dt => dt.Code == dataTypeCode);

      return true;
    } // eo FindStartStopIndex

    public static byte[] Convert(List<CDataType> dataTypes, short dataTypeCode, short fromFmt, short toFmt, byte[] data)
    {
      return null;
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

    private static void UpdateXMLConverterDic()
    {
    }

    private static void UpdateActionConverterInf(bool reduceLogging)
    {
    }

    public static short ConvertionToXMLExists(short dataType)
    {
      return 0;
    }

    public static List<CActionConverter> GetActionConverters(bool reduceLogging)
    {
      return null;
    }
  }
} // eo namespace PRIVEVEX.Noah.CommonUtil
