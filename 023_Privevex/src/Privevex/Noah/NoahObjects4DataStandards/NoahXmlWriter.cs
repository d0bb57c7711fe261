/*
 * Writes XML to a stream and adds nestable buffering. Begin pushes a string-backed writer, and
 * every later write goes to the innermost buffer. Commit copies that buffer's text one level down,
 * and Rollback drops it. Each Begin must be closed by one Commit, Rollback or EndBegin in
 * last-in-first-out order. Because each buffer has its own XmlTextWriter, an element opened inside
 * a buffer must be closed inside it. The typed overloads skip empty or undefined values, format
 * dates in patterns the reader accepts, and replace characters XML cannot hold with '?'.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using log4net;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class NoahXmlWriter : IDisposable
    {
        private XmlTextWriter baseoutput;
        private bool _disposed;
        /// <summary>
        /// StringWriter whose Encoding property reports the given encoding rather than UTF-16.
        /// XmlTextWriter takes the encoding it declares from this property.
        /// </summary>
        public class StringWriterWithEncoding : StringWriter
        {
            private readonly Encoding encoding;

            public StringWriterWithEncoding(StringBuilder builder, Encoding encoding)
                : base(builder) =>
                this.encoding = encoding;

            public override Encoding Encoding => encoding;
        }
        // Adding MyWriter so we can buffer writings, and only commit when ready.
        public class MyWriter : IDisposable
        {
            private bool disposed = false;

            private readonly StringWriterWithEncoding stringWriter;

            public XmlTextWriter outputter { get; private set; }

            public MyWriter()
            {
                stringWriter = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
                outputter = new XmlTextWriter(stringWriter);
            }
            public void Dispose()
            {
                this.InternalDispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Closes the buffer's XmlTextWriter only on an explicit Dispose, not from the
            /// finalizer. Repeated calls do nothing.
            /// </summary>
            protected virtual void InternalDispose(bool disposing)
            {
                if (this.disposed == false)
                {
                    if (disposing && outputter != null)
                    {
                        outputter.Close();
                    }
                }

                this.disposed = true;
            }

            ~MyWriter()
            {
                this.InternalDispose(false);
            }
            /// <summary>
            /// Hides object.ToString with new, so only a call through a MyWriter-typed reference,
            /// as in Commit, returns the buffered XML text.
            /// </summary>
            public new String ToString()
            {
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Stack of open buffers, innermost last. When it is empty, writes go straight to the
        /// stream writer.
        /// </summary>
        readonly List<MyWriter> writers = new List<MyWriter>();


        private XmlTextWriter output => writers.Count == 0 ? baseoutput : writers[writers.Count - 1].outputter;

        public void Begin()
        {
            MyWriter newWriter = new();
            writers.Add(newWriter);
        }

        /// <summary>
        /// Copies the innermost buffer's text with WriteRaw into the buffer below it, or into the
        /// stream writer if none is left, then disposes and pops it. WriteRaw is used because the
        /// buffer's own writer has already escaped the text. With no open buffer this does nothing.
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
        /// Discards the innermost buffer and all that was written to it.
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
        /// Returns bCommit so callers can test the outcome in one expression, as ArrayEncode in
        /// Utils does.
        /// </summary>
        public bool EndBegin(bool bCommit)
        {
            if (bCommit)
            {
                Commit();
            }
            else
            {
                Rollback();
            }
            return bCommit;
        }
        public NoahXmlWriter(Stream stream)
        {
            baseoutput = new XmlTextWriter(stream, Encoding.UTF8);
        }

        /// <summary>
        /// Flushes and closes the stream writer, and with it the stream, then clears it so later
        /// Close or Dispose calls do nothing. Open buffers are not committed.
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

        private void publicDispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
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

        public void WriteComment(string comment)
        {
            output.WriteComment(comment);
        }

        public string DefaultNameSpace { get; set; }
        public string Prefix { get; set; }

        /// <summary>
        /// The prefix argument becomes the attribute's local name and ns its value, so
        /// WriteNS("xmlns", uri) writes xmlns="uri" on the open element.
        /// </summary>
        public void WriteNS(string prefix, string ns)
        {
            output.WriteAttributeString(prefix, null, ns);
        }

        /// <summary>
        /// Null or empty values write no attribute. An attribute needs an open start tag on the
        /// same writer, so it must follow WriteStartElement at the same buffer level.
        /// </summary>
        public void WriteAttributeString(string attributename, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                bool bHadInvalid;
                value = CleanInvalidXmlChars(value, out bHadInvalid);
                if (bHadInvalid && output.WriteState != WriteState.Element)
                {
                    // The comment goes into the current output before the attribute. It is skipped
                    // while an element start tag is still open, since it would close the tag.
                    output.WriteComment("Invalid characters replaced by ?");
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
        /// DateTime.MinValue writes nothing. Only the first two patterns of either list are used,
        /// one with time and one without. AsNoah3 picks the compact form without dashes; both forms
        /// are among those NoahXmlReader.getDate accepts.
        /// </summary>
        public void WriteAttributeString(string attributename, DateTime value, bool bIncludeTime, bool AsNoah3)
        {
            if (value != DateTime.MinValue)
            {
                string[] dateFormats = { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd", "dd.MM.yy", "yyyy-MM-ddTHH:mm:ss:fff" };
                if (AsNoah3)
                {
                    dateFormats = new string[] { "yyyyMMddTHH:mm:ss", "yyyyMMdd", "dd.MM.yy", "yyyyMMddTHH:mm:ss:fff" };
                }
                if (bIncludeTime)
                {
                    WriteAttributeString(attributename, value.ToString(dateFormats[0]));
                }
                else
                {
                    WriteAttributeString(attributename, value.ToString(dateFormats[1]));
                }
            }
        }
        public void WriteAttributeString(string attributename, DateTime value, bool AsNoah3)
        {
            WriteAttributeString(attributename, value, true, AsNoah3);
        }
        /// <summary>
        /// Lowercase "true"/"false", which NoahXmlReader.getBoolean reads back.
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
        /// Writes xml element string if the given string value is not empty or the evennull parameter is true
        /// </summary>
        /// <param name="elementname">Name of element</param>
        /// <param name="value">Value</param>
        /// <param name="evennull">Even write elements with null or empty value</param>
        public void WriteElementString(string elementname, string value, bool evennull = false)
        {
            // With evennull, a null value becomes an empty element. Without it, null and empty
            // values write nothing.
            if (!string.IsNullOrEmpty(value) || evennull)
            {
                if (value == null)
                {
                    value = "";
                }
                else
                {
                    bool bHadInvalid;
                    value = CleanInvalidXmlChars(value, out bHadInvalid);
                    if (bHadInvalid)
                    {
                        // Written without a state check, unlike the attribute version. If a start
                        // tag is still open, the writer closes it first, which suits a child
                        // element.
                        output.WriteComment("Invalid characters replaced by ?");
                    }
                }

                // Without a DefaultNameSpace the element is unqualified; otherwise it carries
                // Prefix and that namespace.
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
        /// DateTime.MinValue writes an empty element only when evennull is true. Other dates use
        /// the dashed pattern, with or without time.
        /// </summary>
        public void WriteElementString(string elementname, DateTime value, bool bIncludeTime = true, bool evennull = false)
        {
            if (value != DateTime.MinValue)
            {
                string[] dateFormats = { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd", "dd.MM.yy", "yyyy-MM-ddTHH:mm:ss:fff" };
                if (bIncludeTime)
                {
                    WriteElementString(elementname, value.ToString(dateFormats[0]));
                }
                else
                {
                    WriteElementString(elementname, value.ToString(dateFormats[1]));
                }
            }
            else
            {
                WriteElementString(elementname, "", evennull);
            }
        }
        /// <summary>
        /// A call with one bool argument binds here, because C# prefers the candidate that needs no
        /// defaulted parameters. That bool is therefore evennull, and the time is always included.
        /// </summary>
        public void WriteElementString(string elementname, DateTime value, bool evennull = false)
        {
            WriteElementString(elementname, value, true, evennull);

        }

        /// <summary>
        /// With bOmmitUndefIntValues set, the UndefInt value -32767 writes nothing. Every other
        /// value, 0 included, is written because its text is never empty.
        /// </summary>
        public void WriteElementString(string elementname, int value, bool bOmmitUndefIntValues = false)
        {

            if (!bOmmitUndefIntValues || value != Constants.UndefInt)
            {
                WriteElementString(elementname, value.ToString(), false);
            }

        }

        /// <summary>
        /// Builds a format of "0." followed by decimals zeros: decimals 3 gives "0.000", and
        /// 1.23456 is written as "1.235". Invariant culture keeps '.' as the separator.
        /// </summary>
        public void WriteElementString(string elementname, double value, int decimals)
        {
            WriteElementString(elementname, value.ToString($"0.{"".PadLeft(decimals, '0')}", System.Globalization.CultureInfo.InvariantCulture));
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
        /// Qualified the same way as WriteStartElement. data must not be null, since its Length is
        /// read.
        /// </summary>
        public void WriteBase64Element(string name, byte[] data)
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
        private static string CleanInvalidXmlChars(string Xml, out bool bHadInvalid)
        {
            bHadInvalid = false;
            if (Xml == null)
            {
                return null;
            }

            // From xml spec valid chars: 
            // #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF]     
            // any Unicode character, excluding the surrogate blocks, FFFE, and FFFF.
            // XML 1.1 can actually allow many of the ones stripped below, but 
            // but XmlTextWriter doesn't support it even if you set the XmlVersion
            // to 1.1
            StringBuilder sb = new StringBuilder();

            foreach (char c in Xml)
            {
                if ((c >= 0x0020 && c <= 0xD7FF) ||
                    (c >= 0xE000 && c <= 0xFFFD) ||
                    c == 0x9 || c == 0xA || c == 0xD)
                {
                    sb.Append(c);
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
        /// Re-serializes the input with tab indentation into a new MemoryStream. Comments and
        /// processing instructions before the root are skipped by MoveToContent and not copied. The
        /// returned stream stays open, since CloseOutput defaults to false, and sits at its end, so
        /// a caller must seek to 0 before reading.
        /// </summary>
        public static MemoryStream Reformat(Stream input)
        {
            XmlReader reader = XmlReader.Create(input);

            // Move to root element
            reader.MoveToContent();

            // Create a writer that includes the 
            // default XML declaration. 
            XmlWriterSettings settings = new()
            {
                Indent = true,
                IndentChars = "\t",
                Encoding = Encoding.UTF8
            };

            MemoryStream retMstream = new MemoryStream();

            XmlWriter w = XmlWriter.Create(retMstream, settings);

            // Write the root element 
            w.WriteNode(reader, true);

            w.Close();
            return retMstream;
        }
    }
}
