/*
 * Entry point for device data types 129 and 130. It converts a format 100 binary blob into a
 * format 500 XML document, or back, with HIDev100 holding the record in between. It follows the
 * same pattern as the fit converter, except that the XML path also maps the BA and DV prefixes
 * HIDev100 needs. Unsupported format pairs return null, and other data types throw.
 */
using System;
using Privevex.Noah.ActionConverters.Utility;
using log4net;
using System.IO;
using System.Xml;

namespace Privevex.Noah.ActionConverters.HearInstSelect
{
	public class HearInstSelect
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(HearInstSelect));

		public static byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] publicData)
		{
			if (dataType != 129 && dataType != 130)
			{
				throw new ArgumentOutOfRangeException(
					string.Format("dataType が対象外です(dataType={0})", dataType));
			}

			if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_100) && toFormat == NoahDataFormats.Format_500)
			{
				using (BlobReader reader = new BlobReader(new MemoryStream(publicData)))
				{
					HIDev100 dev = new HIDev100();
					dev.Decode(reader);
					using (MemoryStream stream = new MemoryStream())
					{
						using (NoahXmlWriter writer = new NoahXmlWriter(stream))
						{
							writer.WriteStartDocument();
							writer.WriteStartElement("DF");
							writer.WriteNS("DF", @"http://www.privevex.com/ahs/NOAH/format/");
							writer.WriteAttributeString("FormatVersion", 500);
							writer.WriteAttributeString("EmptyFlag", false);
							// FormatCode keeps the source format value passed in, while
							// FormatVersion is fixed at 500.
							writer.WriteAttributeString("FormatCode", fromFormat);
							dev.Encode(writer);
							writer.WriteEndElement();
							writer.WriteEndDocument();
							writer.Close();
						}
						// The writer is closed and disposed before ToArray, so the full document
						// is captured.
						return stream.ToArray();
					}
				}
			}
			else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) && toFormat == NoahDataFormats.Format_100)
			{
				HIDev100 dev = new HIDev100();
				using (MemoryStream stream = new MemoryStream(publicData))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(stream);
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
					nsmgr.AddNamespace("DF", "http://www.privevex.com/ahs/NOAH/format/");
					// HIDev100 reads some names as BA:... and DV:..., written like all others in no namespace.
					nsmgr.AddNamespace("BA", "");
					nsmgr.AddNamespace("DV", "");
					XmlNode srcnode = doc.SelectSingleNode("/DF", nsmgr);
					// A missing DF root is only logged. Decode skips the null node, and the blob
					// is built from HIDev100 defaults.
					if (srcnode == null)
					{
						log.WarnFormat("Xml形式から変換される morch タグがみつかりません(DataType={0} fromFormat={1} toFormat{2})",
							dataType, fromFormat, toFormat);
					}
					dev.Decode(srcnode, nsmgr);
				}
				using (MemoryStream stream = new MemoryStream())
				{
					using (BlobWriter writer = new BlobWriter(stream))
					{
						dev.Encode(writer);
					}
					return stream.ToArray();
				}
			}
			else
			{
				return null;
			}
		}
	}
}
