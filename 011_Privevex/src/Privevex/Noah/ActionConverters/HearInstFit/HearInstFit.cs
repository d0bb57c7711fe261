/*
 * Entry point for fit data types 131 and 132. It converts a format 100 binary blob to a format 500
 * XML document, or back, with HIFit100 holding the record in between. The source format is tested
 * with Utils.IsOfDataFormat and the target by equality. Any other format pair returns null, and
 * other data types throw.
 */
using System;
using Privevex.Noah.ActionConverters.Utility;
using log4net;
using System.IO;
using System.Xml;

namespace Privevex.Noah.ActionConverters.HearInstFit
{
	public class HearInstFit
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(HearInstFit));

		public static byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] publicData)
		{
			if (dataType != 131 && dataType != 132)
			{
				throw new ArgumentOutOfRangeException(
					string.Format("dataType が対象外です(dataType={0})", dataType));
			}

			if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_100) && toFormat == NoahDataFormats.Format_500)
			{
				using (BlobReader reader = new BlobReader(new MemoryStream(publicData)))
				{
					HIFit100 fit = new HIFit100();
					fit.Decode(reader);
					using (MemoryStream stream = new MemoryStream())
					{
						using (NoahXmlWriter writer = new NoahXmlWriter(stream))
						{
							writer.WriteStartDocument();
							writer.WriteStartElement("DF");
							writer.WriteNS("DF", @"http://www.privevex.com/ahs/NOAH/format/");
							writer.WriteAttributeString("FormatVersion", 500);
							writer.WriteAttributeString("EmptyFlag", false);
							// FormatCode records the source format passed in by the caller, while
							// FormatVersion is fixed at 500.
							writer.WriteAttributeString("FormatCode", fromFormat);
							fit.Encode(writer);
							writer.WriteEndElement();
							writer.WriteEndDocument();
							// ToArray runs only after the writer has been closed and disposed, so
							// all buffered XML is in the stream.
							writer.Close();
						}
						return stream.ToArray();
					}
				}
			}
			else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) && toFormat == NoahDataFormats.Format_100)
			{
				HIFit100 fit = new HIFit100();
				using (MemoryStream stream = new MemoryStream(publicData))
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(stream);
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
					nsmgr.AddNamespace("DF", "http://www.privevex.com/ahs/NOAH/format/");
					XmlNode srcnode = doc.SelectSingleNode("/DF", nsmgr);
					// A missing DF root only logs a warning. Decode then ignores the null node, so
					// fit keeps its defaults and a binary blob is still produced.
					if (srcnode == null)
					{
						log.WarnFormat("Xml形式から変換される morch タグがみつかりません(DataType={0} fromFormat={1} toFormat{2})",
							dataType, fromFormat, toFormat);
					}
					fit.Decode(srcnode, nsmgr);
				}
				using (MemoryStream stream = new MemoryStream())
				{
					using (BlobWriter writer = new BlobWriter(stream))
					{
						fit.Encode(writer);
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
