/*
 * Converts one fit record between a fixed-layout binary blob and XML elements: a date, a reserved
 * block and any trailing extension bytes. The binary Decode and Encode mirror each other field by
 * field, as do the XML pair, so a record read in one form can be written in the other; HearInstFit
 * pairs them up.
 */
using System;
using Privevex.Noah.ActionConverters.Utility;
using System.Xml;

namespace Privevex.Noah.ActionConverters.HearInstFit
{
	public class HIFit100
	{
		/// <summary>
		/// DateTime.MinValue means no date in both directions: Encode writes it as an empty date
		/// field, and Decode returns it for any field shorter than eight characters.
		/// </summary>
		public DateTime DateOfAudiogram;
		public byte[] Reserved;
		public string Reserved2;

		public byte[] extensiondata = null;

		public HIFit100()
		{
			this.DateOfAudiogram = DateTime.MinValue;
		}

		internal void Decode(BlobReader br)
		{
			string dt = br.ReadStringBytes(9);
			if (dt.Length < 8)
			{
				this.DateOfAudiogram = DateTime.MinValue;
			}
			else
			{
				// Expects the digits YYYYMMDD at the start of the field, split at offsets 0-4, 4-6
				// and 6-8. Non-digit text, or an impossible month or day, makes Int16.Parse or the
				// DateTime constructor throw.
				System.DateTime dateinfo = new System.DateTime(Int16.Parse(dt.Substring(0, 4)), Int16.Parse(dt.Substring(4, 2)), Int16.Parse(dt.Substring(6, 2)));
				this.DateOfAudiogram = dateinfo;
			}
			this.Reserved = br.ReadBytes(11);

			// Whatever follows the fixed fields is kept whole in extensiondata, so Encode can
			// append it unchanged.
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
			if (srcnode != null)
			{
				this.DateOfAudiogram = NoahXmlReader.getDateElement(srcnode, "DateOfAudiogram", nsmgr);
				this.Reserved = NoahXmlReader.GetBlobData(srcnode, "Reserved", nsmgr);
				this.extensiondata = NoahXmlReader.GetBlobData(srcnode, "ExtensionData", nsmgr);
			}
		}

		/// <summary>
		///取得した情報を Binary でエンコード
		/// </summary>
		internal void Encode(BlobWriter bw)
		{
			string writesraw;
			if (DateOfAudiogram == DateTime.MinValue)
			{
				writesraw = "";
			}
			else
			{
				writesraw = DateOfAudiogram.Year.ToString("0000")
					+ DateOfAudiogram.Month.ToString("00")
					+ DateOfAudiogram.Day.ToString("00");
			}
			bw.WriteStringBytes(writesraw, 9);
			bw.WriteBytes(this.Reserved, 11);
			if (extensiondata != null)
			{
				bw.Write(extensiondata);
			}
		}
		/// <summary>
		///取得した情報を XML でエンコード
		/// </summary>
		internal bool Encode(NoahXmlWriter stream)
		{
			stream.WriteElementString("DateOfAudiogram", DateOfAudiogram, false, false);
			if (Reserved != null && Reserved.Length != 0)
			{
				stream.WriteBase64Element("Reserved", this.Reserved);
			}
			if (extensiondata != null && extensiondata.Length != 0)
			{
				stream.WriteBase64Element("ExtensionData", this.extensiondata);
			}
			return true;
		}
	}
}
