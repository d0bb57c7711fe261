/*
 * Converts one device record between a fixed-layout binary blob and XML. The binary Decode and
 * Encode read and write the same fields in the same order, which differs from the order the fields
 * are declared. The XML pair nests DeviceCategory and BatteryType inside wrapper elements. Any
 * bytes after the fixed fields travel through both forms as extension data.
 */
using System;
using Privevex.Noah.ActionConverters.Utility;
using System.Xml;

namespace Privevex.Noah.ActionConverters.HearInstSelect
{
	public class HIDev100
	{
		public short DeviceCategory;
		public string SerialNo;
		public short VentType;
		public short EarMoldForm;
		public string EarMoldText;
		public short SoundCanalType;
		public byte[] Reserved;
		public string TypeName;
		public short BatteryType;

		public byte[] extensiondata = null;

		/// <summary>
		/// Wire order is TypeName (length 41), then DeviceCategory, VentType, EarMoldForm,
		/// SoundCanalType and BatteryType as Int16 values, then EarMoldText (length 61), SerialNo
		/// (length 21), Reserved (length 11) and the rest of the stream. Encode must keep this
		/// exact order.
		/// </summary>
		internal void Decode(BlobReader br)
		{
			this.TypeName = br.ReadStringBytes(41);
			this.DeviceCategory = br.ReadInt16();
			this.VentType = br.ReadInt16();
			this.EarMoldForm = br.ReadInt16();
			this.SoundCanalType = br.ReadInt16();
			this.BatteryType = br.ReadInt16();
			this.EarMoldText = br.ReadStringBytes(61);
			this.SerialNo = br.ReadStringBytes(21);
			this.Reserved = br.ReadBytes(11);
			// Unread bytes after the fixed fields are kept whole, so Encode can append them
			// unchanged.
			long i = br.BaseStream.Length - br.BaseStream.Position;
			if (i > 0)
			{
				extensiondata = br.ReadBytes((int)i);
			}
			else
			{
				extensiondata = null;
			}

		}
		/// <summary>
		///取得した情報を XML からデコード
		/// </summary>
		internal void Decode(XmlNode srcnode, XmlNamespaceManager nsmgr)
		{
			// A null node leaves every field untouched.
			if (srcnode != null)
			{
				this.TypeName = NoahXmlReader.getElementData(srcnode, "TypeName", nsmgr);
				// In XML the serial number is stored under HIDevSerialNo, not SerialNo.
				this.SerialNo = NoahXmlReader.getElementData(srcnode, "HIDevSerialNo", nsmgr);
				this.VentType = NoahXmlReader.getShortElement(srcnode, "VentType", nsmgr, 0, 1);
				this.EarMoldForm = NoahXmlReader.getShortElement(srcnode, "EarMoldForm", nsmgr, 0, 1);
				this.EarMoldText = NoahXmlReader.getElementData(srcnode, "EarMoldText", nsmgr);
				this.SoundCanalType = NoahXmlReader.getShortElement(srcnode, "SoundCanalType", nsmgr, 0, 1);
				// BatteryType is nested as BatteryType/Type and read relative to that child,
				// defaulting to 0 when the child is missing. The BA and DV prefixes must be mapped
				// in the caller's nsmgr, because SelectSingleNode throws for an undefined prefix.
				if (null != srcnode.SelectSingleNode("BA:BatteryType", nsmgr))
				{
					this.BatteryType = NoahXmlReader.getShortElement(srcnode.SelectSingleNode("BA:BatteryType", nsmgr), "BA:Type", nsmgr, 0, 1);
				}
				else
				{
					this.BatteryType = 0;
				}
				if (null != srcnode.SelectSingleNode("DV:DeviceCategory", nsmgr))
				{
					this.DeviceCategory = NoahXmlReader.getShortElement(srcnode.SelectSingleNode("DV:DeviceCategory", nsmgr), "DV:HighFreqInstrument", nsmgr, 0, 1);
				}
				else
				{
					this.DeviceCategory = 0;
				}
				this.Reserved = NoahXmlReader.GetBlobData(srcnode, "Reserved", nsmgr);
				this.extensiondata = NoahXmlReader.GetBlobData(srcnode, "ExtensionData", nsmgr);
			}
		}

		/// <summary>
		///取得した情報を Binary でエンコード
		/// </summary>
		internal void Encode(BlobWriter bw)
		{
			bw.WriteStringBytes(this.TypeName, 41);
			bw.Write(this.DeviceCategory);
			bw.Write(this.VentType);
			bw.Write(this.EarMoldForm);
			bw.Write(this.SoundCanalType);
			bw.Write(this.BatteryType);
			bw.WriteStringBytes(this.EarMoldText, 61);
			bw.WriteStringBytes(this.SerialNo, 21);
			bw.WriteBytes(this.Reserved, 11);
			if (extensiondata != null)
			{
				bw.Write(this.extensiondata);
			}
		}

		/// <summary>
		///取得した情報を XML でエンコード
		/// </summary>
		internal bool Encode(NoahXmlWriter stream)
		{
			stream.WriteElementString("TypeName", this.TypeName, false);
			// DeviceCategory and BatteryType are written as wrapper elements so that Decode finds
			// DeviceCategory/HighFreqInstrument and BatteryType/Type.
			stream.WriteStartElement("DeviceCategory");
			stream.WriteElementString("HighFreqInstrument", DeviceCategory, true);
			stream.WriteEndElement();
			stream.WriteElementString("HIDevSerialNo", this.SerialNo, false);
			stream.WriteElementString("VentType", VentType, true);
			stream.WriteElementString("EarMoldForm", EarMoldForm, true);
			stream.WriteElementString("EarMoldText", this.EarMoldText, false);
			stream.WriteElementString("SoundCanalType", SoundCanalType, true);
			stream.WriteStartElement("BatteryType");
			stream.WriteElementString("Type", BatteryType, true);
			stream.WriteEndElement();
			// Reserved and ExtensionData are left out of the XML when they are null or empty.
			if (Reserved != null && Reserved.Length > 0)
			{
				stream.WriteBase64Element("Reserved", this.Reserved);
			}
			if (extensiondata != null && extensiondata.Length > 0)
			{
				stream.WriteBase64Element("ExtensionData", this.extensiondata);
			}
			return true;
		}
	}
}
