/*
 * Writes XML to a stream through an XmlTextWriter, with the option to write parts into nested
 * in-memory buffers first and later keep or drop them. Begin pushes a buffer, and every write
 * method goes through output, which targets the newest buffer, or the stream when no buffer is
 * open. Commit copies the newest buffer's text into the buffer beneath it or into the stream, and
 * Rollback discards it, so each Begin is paired with one Commit, Rollback or EndBegin. The value
 * writers usually skip empty values, replace characters that XML cannot hold, and format dates and
 * numbers with InvariantCulture to match NoahXmlReader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;
using log4net;
using NoahDataInterfaces;

namespace Privevex.Noah.ActionConverters.Utility
{
    public class NoahXmlWriter : IDisposable
    {
        /// <summary>Value of a 16-bit field that holds no data; such fields are left out of the XML.</summary>
        public const short NoahOptionalDataMissing = -32767;
        /// <summary>
        /// Stack of open buffers with the innermost one last; when it is empty, writes go straight
        /// to baseoutput.
        /// </summary>
        private readonly List<MyWriter> writers;
        bool _disposed = false;
        public void Begin()
        {
            var newwriter = new MyWriter();
            writers.Add(newwriter);
        }
        private XmlTextWriter baseoutput;
        
        /// <summary>
        /// Every write goes through this property, to the innermost buffer's writer or else to the
        /// stream writer. After Close or Dispose baseoutput is null, so writing then with no buffer
        /// open fails with a NullReferenceException.
        /// </summary>
        private XmlTextWriter output
        {
            get
            {
                if (writers.Count > 0)
                    return writers[writers.Count - 1].outputter;
                return baseoutput;
            }
            
        }
        /// <summary>
        /// A StringWriter that reports the given encoding instead of its built-in UTF-16; the
        /// buffers use it so that they report UTF-8 like the stream writer.
        /// </summary>
        public class StringWriterWithEncoding : StringWriter
        {
            private readonly Encoding encoding;

            public StringWriterWithEncoding(StringBuilder builder, Encoding encoding)
                : base(builder)
            {
                this.encoding = encoding;
            }

            public override Encoding Encoding
            {
                get
                {
                    return encoding;
                }
            }
        }

        /// <summary>
        /// One buffer: an XmlTextWriter writing into an in-memory string. Disposing it closes that
        /// writer, and ToString returns the text written so far, which Commit copies.
        /// </summary>
        public class MyWriter : IDisposable
        {
            
            public XmlTextWriter outputter { get; private set; }
            private bool disposed = false;
            private readonly StringWriterWithEncoding stringWriter;
            public void Dispose()
            {
                InternalDispose(true);
                GC.SuppressFinalize(this);
            }

            protected virtual void InternalDispose(bool disposing)
            {
                if (!disposed)
                {
                    if (disposing)
                    {
                        if (outputter != null)
                            outputter.Close();

                    }
                }
                disposed = true;
            }

            ~MyWriter()
            {
                InternalDispose(false);
            }
            public MyWriter()
            {
                stringWriter = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                outputter = new XmlTextWriter(stringWriter);
            }
            public string ToString()
            {
                return stringWriter.ToString();
            }
        }


        /// <summary>
        /// Copies the innermost buffer's text unchanged with WriteRaw into the next buffer out, or
        /// into the stream when it is the only buffer, then closes and removes it. WriteRaw does
        /// not parse the copied text, so the outer writer does not track elements written inside
        /// the buffer. Does nothing when no buffer is open.
        /// </summary>
        public void Commit()
        {
            if (writers.Count > 0)
            {
                if (writers.Count > 1)
                {
                    writers[writers.Count - 2].outputter.WriteRaw(writers[writers.Count - 1].ToString());
                }
                else
                {
                    baseoutput.WriteRaw(writers[writers.Count - 1].ToString());
                }
                writers[writers.Count - 1].Dispose();
                writers.RemoveAt(writers.Count - 1);
            }
        }
        /// <summary>
        /// Closes and removes the innermost buffer without copying it, dropping everything written
        /// since its Begin. Does nothing when no buffer is open.
        /// </summary>
        public void Rollback()
        {
            if (writers.Count > 0)
            {
                writers[writers.Count - 1].Dispose();
                writers.RemoveAt(writers.Count - 1);
            }
        }
        /// <summary>
        /// Ends the innermost Begin. The buffer is kept when bCommit is true or
        /// Definitions.bDontStripUnusedData is set, and dropped otherwise. The return value says
        /// whether it was kept.
        /// </summary>
        public bool EndBegin(bool bCommit)
        {
            if (bCommit || Definitions.bDontStripUnusedData)
                Commit();
            else
                Rollback();
            return bCommit || Definitions.bDontStripUnusedData;
        }
        /// <summary>
        /// The stream receives UTF-8 output, and no buffer is open until Begin is called.
        /// </summary>
        public NoahXmlWriter(Stream stream)
        {            
            writers= new List<MyWriter>();
            baseoutput = new XmlTextWriter(stream, Encoding.UTF8);
        }
        #region duh
        /// <summary>
        /// Flushes and closes the stream writer and clears the field, so a second call does
        /// nothing. Open buffers are left as they are.
        /// </summary>
        public void Close()
        {
            if (baseoutput != null)
            {
                baseoutput.Flush();
                baseoutput.Close();
                baseoutput = null;
            }
        }
        public void Dispose()
        {
            publicDispose(true);
        }
        /// <summary>
        /// Closes the stream writer unless Close already did. Once _disposed is set, later calls do
        /// nothing.
        /// </summary>
        private void publicDispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Suppress finalization.
                    GC.SuppressFinalize(this);
                    if (baseoutput != null)
                    {
                        baseoutput.Close();
                        baseoutput = null;
                    }
                }
                _disposed = true;
            }
        }
        #endregion
        public void WriteComment(string comment)
        {

            output.WriteComment(comment);
        }
        public string DefaultNameSpace
        {
            get;
            set;
        }
        public string Prefix
        {
            get;
            set;
        }
        /// <summary>
        /// Declares a namespace on the current start element as xmlns:prefix="ns".
        /// </summary>
        public void WriteNS(string prefix, string ns)
        {
            output.WriteAttributeString("xmlns", prefix, null, ns);
        }
        /// <summary>
        /// Null or empty values are skipped entirely, so no attribute is written. Invalid
        /// characters become '?', and a marker comment is written before the attribute unless a
        /// start tag is open.
        /// </summary>
        public void WriteAttributeString(string attributename, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                bool bHadInvalid;
                value = CleanInvalidXmlChars(value, out bHadInvalid);
                if (bHadInvalid && output.WriteState != WriteState.Element)
                {
                    output.WriteComment("XML Tags translated attribute ");
                }
                if (string.IsNullOrWhiteSpace(DefaultNameSpace))
                {
                    output.WriteAttributeString(attributename, value);

                }
                else
                {
                    output.WriteAttributeString(Prefix, attributename, DefaultNameSpace, value);
                }
            }
        }
        /// <summary>
        /// Only formats [0] and [2] are used. With bIncludeTime false the attribute gets just the
        /// date "yyyy-MM-dd", or date and time with AsNoah3. MinValue writes nothing.
        /// </summary>
        public void WriteAttributeString(string attributename, DateTime value, bool bIncludeTime, bool AsNoah3)
        {
            if (value == DateTime.MinValue)
            {
                return;
            }
            string[] dateformat = { "yyyy-MM-ddTHH:mm:ss", "HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss" };
            if (AsNoah3)
            {
                dateformat = new[] { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ssZ", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ssZ" };
            }
            if (bIncludeTime)
            {
                WriteAttributeString(attributename, value.ToString(dateformat[0], System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                WriteAttributeString(attributename, value.ToString(dateformat[2], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
        public void WriteAttributeString(string attributename, DateTime value, bool AsNoah3)
        {
            WriteAttributeString(attributename, value, true, AsNoah3);
        }

        /// <summary>
        /// Booleans are written as lowercase "true" or "false", which both getBoolean and
        /// bool.Parse accept.
        /// </summary>
        public void WriteAttributeString(string attributename, bool value)
        {
            WriteAttributeString(attributename, value ? "true" : "false");
        }

        
        public void WriteAttributeString(string attributename, int value)
        {
            WriteAttributeString(attributename, value.ToString());
        }
        /// <summary>
        /// Because | does not short-circuit, evennull forces output: with evennull set, a null or
        /// empty value writes an empty element, and without it such values write nothing. The
        /// marker comment for replaced characters is written before the element.
        /// </summary>
        public void WriteElementString(string elementname, string value, bool evennull = false)
        {
            if (!string.IsNullOrEmpty(value) | evennull)
            {
                if (value == null)
                    value = "";
                else
                {
                    bool bHadInvalid;
                    value = CleanInvalidXmlChars(value, out bHadInvalid);
                    if (bHadInvalid)
                    {
                        output.WriteComment("XML Tags translated element ");
                    }
                }
                if (string.IsNullOrWhiteSpace(DefaultNameSpace))
                {
                    output.WriteElementString(elementname, value);

                }
                else
                {
                    output.WriteElementString(Prefix, elementname, DefaultNameSpace, value);
                }
            }
        }
        /// <summary>
        /// MinValue counts as no date and writes an empty element only when evennull is true. Any
        /// other date is written as "yyyy-MM-ddTHH:mm:ss", or as "yyyy-MM-dd" when bIncludeTime is
        /// false.
        /// </summary>
        public void WriteElementString(string elementname, DateTime value,
            bool bIncludeTime = true, bool evennull = false)
         {
            if (value != DateTime.MinValue)
            {
                string[] dateformat = { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd" };
                if (bIncludeTime)
                {
                    WriteElementString(elementname, value.ToString(dateformat[0], System.Globalization.CultureInfo.InvariantCulture),
                        false);
                }
                else
                {
                    WriteElementString(elementname, value.ToString(dateformat[1], System.Globalization.CultureInfo.InvariantCulture),
                        false);
                }
            }
            else
            {
                WriteElementString(elementname, "", evennull);
            }
        }
        public void WriteElementString(string elementname, DateTime value, bool evennull = false)
        {
            WriteElementString(elementname, value, true, evennull);
        }
        /// <summary>
        /// -32767 equals NoahOptionalDataMissing. It is dropped only when bOmmitUndefIntValues is
        /// true and Definitions.bDontStripUndefinedData is false; every other value, 0 included, is
        /// written.
        /// </summary>
        public void WriteElementString(string elementname, int value, bool bOmmitUndefIntValues = false)
        {
            if (bOmmitUndefIntValues)
            {
                if (value == -32767 && !Definitions.bDontStripUndefinedData)
                {
                    return;
                }
            }
            WriteElementString(elementname, value.ToString(), false);
        }
        /// <summary>
        /// Builds a fixed-point pattern with the given number of decimals. For example, decimals 2
        /// gives "0.00", so 3.14159 is written as "3.14" with '.' as the separator regardless of
        /// culture.
        /// </summary>
        public void WriteElementString(string elementname, double value, int decimals)
        {
            WriteElementString(elementname, value.ToString("0." + "".PadLeft(decimals, '0'),
                            System.Globalization.CultureInfo.InvariantCulture), false);
        }
        public void WriteStartElement(string name)
        {
            if (string.IsNullOrWhiteSpace(DefaultNameSpace))
            {
                output.WriteStartElement(name);
            }
            else
            {
                output.WriteStartElement(Prefix, name, DefaultNameSpace);
            }
        }
        public void WriteEndElement()
        {
            output.WriteEndElement();
        }
        public void WriteStartDocument()
        {
            output.WriteStartDocument();
        }
        public void WriteEndDocument()
        {

            output.WriteEndDocument();
        }
        public void WriteBinHex(byte[] data, int offset, int length)
        {
            output.WriteBinHex(data, offset, length);
        }
        public void WriteBase64(byte[] data, int offset, int length)
        {
            output.WriteBase64(data, offset, length);
        }
        /// <summary>
        /// Writes the whole array as the base64 content of one element, which gets a namespace like
        /// WriteStartElement does when DefaultNameSpace is set. An empty array gives an empty
        /// element.
        /// </summary>
        public void WriteBase64Element(string name,byte[] data)
        {
            if (string.IsNullOrWhiteSpace(DefaultNameSpace))
            {
                output.WriteStartElement(name);
                output.WriteBase64(data, 0, data.Length);
                output.WriteEndElement();
            }
            else
            {
                output.WriteStartElement(Prefix, name, DefaultNameSpace);
                output.WriteBase64(data, 0, data.Length);
                output.WriteEndElement();
            }
        }
        /// <summary>
        /// Keeps tab, LF, CR and the ranges 0x20-0xD7FF and 0xE000-0xFFFD, and replaces every other
        /// UTF-16 code unit with '?'. For example, "a", U+0001, "b" becomes "a?b" with bHadInvalid
        /// true. Surrogates fall outside both ranges, so a character beyond U+FFFF becomes "??".
        /// </summary>
        private static string CleanInvalidXmlChars(string Xml, out bool bHadInvalid)
        {
            bHadInvalid = false;
            if (Xml == null)
                return null;
            var sb = new StringBuilder();
            var src = Xml;
            for (int i = 0; i < src.Length; i++)
            {
                var ch = src[i];
                if ((ch >= 0x0020 && ch <= 0xD7FF) || (ch >= 0xE000 && ch <= 0xFFFD) || ch == 0x0009 || ch == 0x000A || ch == 0x000D )
                {
                    sb.Append(ch);
                }
                else
                {
                    sb.Append('?');
                    bHadInvalid = true;
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Copies the XML from input into a new UTF-8 document, indented by one space per level.
        /// MoveToContent first skips the declaration, comments and white space before the root. The
        /// returned stream stays open but is positioned at its end, so the caller must reset
        /// Position before reading it.
        /// </summary>
        public static MemoryStream Reformat(Stream input)
        {
            XmlReader xr = XmlReader.Create(input);
            xr.MoveToContent();
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.Indent = true;
            xws.IndentChars = " ";
            xws.Encoding = Encoding.UTF8;
            MemoryStream output = new MemoryStream();
            XmlWriter xw = XmlWriter.Create(output, xws);
            xw.WriteNode(xr, true);
            xw.Close();
            return output;
        }
    }
}
