/*
 * Converts data type 133 between binary format 100 and XML format 500. RCDev100 holds the decoded
 * fields and has a Decode and Encode pair for each form; ConvertData decodes the input with one
 * form and encodes it with the other, using BlobReader and BlobWriter for binary and XmlDocument
 * and NoahXmlWriter for XML. Any other format pair returns null.
 */
using System;
using System.IO;
using Privevex.Noah.ActionConverters.Utility;
using System.Xml;

namespace Privevex.Noah.ActionConverters.RemoteControlSelect
{
  /// <summary>
  /// NOAH Binary Format: RC Device
  /// </summary>
  public class RCDev100
  {
    public short BatteryType;
    public byte[] extensiondata;
    public byte[] Reserved;
    public string SerialNo;
    public string TypeName;

    /// <summary>
    /// The binary layout is fixed-width: 41 bytes of type name, 21 of serial number, the Int16
    /// battery type and 11 reserved bytes, and whatever remains to the end of the stream becomes
    /// extensiondata. For example, with a two-byte Int16 a 100-byte blob leaves 100 - 75 = 25
    /// extension bytes.
    /// </summary>
    internal void Decode(BlobReader br)
    {
      TypeName = br.ReadStringBytes(41);
      SerialNo = br.ReadStringBytes(21);
      BatteryType = br.ReadInt16();
      Reserved = br.ReadBytes(11);
      long i = br.BaseStream.Length - br.BaseStream.Position;
      if (i > 0)
      {
        extensiondata = br.ReadBytes((int)i);
      }
      else
      {
        // null rather than an empty array, so Encode(BlobWriter) appends nothing and
        // Encode(NoahXmlWriter) writes no extension element.
        extensiondata = null;
      }
    }

    internal void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
    {
      // A null node leaves every field as it was, so after a failed root lookup BatteryType keeps
      // the constructor's -32767 and the other fields stay null.
      if (srcnode != null)
      {
        TypeName = NoahXmlReader.getElementData(srcnode, "xfd:Type", nsmgr);
        SerialNo = NoahXmlReader.getElementData(srcnode, "xfd:SerialNumber", nsmgr);
        // The battery type is read from UseDevicesBattery nested inside BatteryType, the same
        // wrapper that Encode(NoahXmlWriter) writes.
        BatteryType = NoahXmlReader.getShortElement(srcnode.SelectSingleNode("xfd:BatteryType", nsmgr), "xfd:UseDevicesBattery", nsmgr, 0, 1);
        Reserved = NoahXmlReader.GetBlobData(srcnode, "xfd:Reserved", nsmgr);
        extensiondata = NoahXmlReader.GetBlobData(srcnode, "xfd:DeviceExtension", nsmgr);
      }
    }

    internal void Encode(Privevex.Noah.ActionConverters.Utility.BlobWriter bw)
    {
      // The field widths match Decode(BlobReader) so the two round-trip; extension bytes go last,
      // unpadded.
      bw.WriteStringBytes(TypeName, 41);
      bw.WriteStringBytes(SerialNo, 21);
      bw.Write(BatteryType);
      bw.WriteBytes(Reserved, 11);

      // Extended Data
      if( extensiondata != null )
      {
        bw.Write(this.extensiondata);
      }
    }

    internal bool Encode(NoahXmlWriter stream)
    {
      stream.WriteElementString(RemoteControlSelect.Device_Type, TypeName, false);
      stream.WriteElementString(RemoteControlSelect.Device_SerialNumber, SerialNo, false);

      stream.WriteStartElement(RemoteControlSelect.Device_BatteryType);
      stream.WriteElementString(RemoteControlSelect.Device_UseDevicesBattery, BatteryType, true);
      stream.WriteEndElement(); // RemoteControlSelect.Device_BatteryType

      // Reserved and extension data are written only when non-empty, so a null or empty array
      // produces no element.
      if (Reserved != null && Reserved.Length > 0)
      {
        stream.WriteBase64Element(RemoteControlSelect.Block_Reserved, Reserved);
      }

      if( extensiondata != null && extensiondata.Length > 0 )
      {
        stream.WriteBase64Element(RemoteControlSelect.DEVICE_EXTENSION, extensiondata);
      }

      return true;
    }

    public RCDev100()
    {
      BatteryType = -32767;
    }

  } // class RCDev100

  public partial class RemoteControlSelect
  {

    /// <summary>
    /// Converts the data from one format to another in a new array.
    /// </summary>
    /// <param name="dataType">Type of the data.</param>
    /// <param name="fromFormat">From format.</param>
    /// <param name="toFormat">To format.</param>
    /// <param name="publicData">The public data.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">dataType</exception>
    public static byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] publicData)
    {
      // publicData is not checked for null here; a null array makes the MemoryStream constructor
      // throw ArgumentNullException.
      if (dataType != 133)
      {
        throw new ArgumentOutOfRangeException(String.Format("The method 'RemoteControlSelect.ConvertData()' does not support the dataType {0}.", dataType));
      }

      if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_100) == true
        && toFormat == NoahDataFormats.Format_500)
      {
        using (BlobReader reader = new BlobReader(new MemoryStream(publicData)))
        {
          RCDev100 rc_data = new RCDev100();
          rc_data.Decode(reader);

          using (MemoryStream memStrm = new MemoryStream())
          {
            //  Get the public section data with Noah XML form
            using (NoahXmlWriter w = new NoahXmlWriter(memStrm))
            {
              w.WriteStartDocument();
              w.WriteStartElement(RemoteControlSelect.ROOT_NODE);
              // Elements are written under NSURI_500 with an empty prefix, while the reading
              // branch maps xfd to the same URI; XPath matches namespaced elements only through a
              // prefix, so every lookup there uses xfd:.
              w.WriteNS("", RemoteControlSelect.NSURI_500);
              w.WriteAttributeString(RemoteControlSelect.ATTR_FORMAT, NoahDataFormats.Format_500);
              w.WriteAttributeString(RemoteControlSelect.ATTR_COPY, false);
              w.WriteAttributeString(RemoteControlSelect.ATTR_ORIGFORMAT, fromFormat);

              rc_data.Encode(w);

              w.WriteEndElement();
              w.WriteEndDocument();
              w.Close();

            }

            return memStrm.ToArray();
          }
        }
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) == true
        && toFormat == NoahDataFormats.Format_100)
      {
        RCDev100 rc_data = new RCDev100();

        using (MemoryStream memStrm = new MemoryStream(publicData))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(memStrm);
            //  Create node accessor to deal with name spaces
          var nsmgr = new XmlNamespaceManager(doc.NameTable);
          nsmgr.AddNamespace("xfd", NSURI_500);
          var data_node = doc.SelectSingleNode("xfd:" + RemoteControlSelect.ROOT_NODE, nsmgr);

          // A missing root is only logged; Decode then gets null and leaves rc_data at its
          // defaults, which are still encoded to binary below.
          if (data_node == null)
          {
            log4net.Log.log.WarnFormat("Conversion Problem: data format type(0x0064), file type(0x{0:X4}), from format(0x{1:X4}), to format(0x{2:X4}), no data node present!", dataType, fromFormat, toFormat);
          }

          rc_data.Decode(data_node, nsmgr);
        }

        using (MemoryStream memStrm = new MemoryStream())
        {
          using (BlobWriter bw = new BlobWriter(memStrm))
          {
            rc_data.Encode(bw);
          }
          return memStrm.ToArray();
        }
      }
      else
      {
        return null;
      }
    }

  }

} // Privevex.Noah.ActionConverters.RemoteControlSelect
