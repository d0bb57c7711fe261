namespace Privevex.Noah.ActionConverters.RemoteControlSelect
{
  /// <summary>
  /// Names of the format-500 document of a remote control: the root carries the namespace as its default,
  /// so every element is in it (RCDev100 reads them as xfd:...).
  /// </summary>
  public partial class RemoteControlSelect
  {
    public const string ROOT_NODE = "RemoteControl";
    public const string NSURI_500 = "http://www.privevex.com/ahs/NOAH/format/";
    public const string ATTR_FORMAT = "FormatVersion";
    public const string ATTR_COPY = "Copy";
    public const string ATTR_ORIGFORMAT = "FormatCode";

    public const string Device_Type = "Type";
    public const string Device_SerialNumber = "SerialNumber";
    public const string Device_BatteryType = "BatteryType";
    public const string Device_UseDevicesBattery = "UseDevicesBattery";
    public const string Block_Reserved = "Reserved";
    public const string DEVICE_EXTENSION = "DeviceExtension";
  }
}
