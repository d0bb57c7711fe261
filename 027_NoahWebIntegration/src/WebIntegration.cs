using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel;
using CommonUtil;
using log4net;
using System.Xml;
using System.IO;
using System.Data;
using NOAHBSIntegServerDBCore;
using CoreUtil;
using System.Globalization;
using NoahDataInterfaces;
using NoahSystemCS_SharedLib;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Xml.Schema;

namespace NoahWebIntegration
{
    #region Noah XML Writer
    /// <summary>
    /// A little helper class to write brief XML documents
    /// with only element and attribute nodes
    /// 
    /// Same as nonWeb version - for copy back compability...
    /// </summary>
    internal class NoahXmlWriter : IDisposable
    {
        private XmlWriter output;
        private bool _disposed;

        #region Constructor
        internal NoahXmlWriter(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = "  "; // two spaces for indenting
            // Output is UTF-8 with two-space indentation, so produced documents contain line
            // breaks and leading spaces between elements.
            output = XmlWriter.Create(stream, settings);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Closes Noah XML Writer. The underlying Xml Writer is closed also
        /// </summary>
        internal void Close()
        {
            this.Dispose();
        }

        /// <summary>
        /// Implements IDisposable
        /// </summary>
        public void Dispose()
        {
            InternalDispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void InternalDispose(bool disposing)
        {
            // Repeated Close or Dispose calls are ignored after the first, so the underlying
            // writer is closed only once.
            if(!_disposed)
            {
                if(disposing)
                {
                    if(output!=null)
                    {
                        this.output.Close();
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Writes out an attribute if value is not empty.
        /// </summary>
        /// <param name="attributename">Name of attribute</param>
        /// <param name="value">Attribute value</param>
        internal void WriteAttributeString(string attributename, string value)
        {
            // Empty strings write no attribute at all; a null value throws here, since Length is
            // read before any check.
            if (value.Length > 0)
            {
                output.WriteAttributeString(attributename, value);
            }
        }

        /// <summary>
        /// Writes out an attribute if value is not empty.
        /// Includes two extra parameters so method is
        /// exactly the same as in non-Web version.
        /// For copy back.
        /// </summary>
        /// <param name="attributename"></param>
        /// <param name="value"></param>
        /// <param name="bIncludeTime"></param>
        /// <param name="AsNoah3"></param>
        internal void WriteAttributeString(string attributename, DateTime value, bool bIncludeTime, bool AsNoah3)
        {
            // DateTime.MinValue means no value, so nothing is written; otherwise the date is
            // written in invariant culture as yyyy-MM-dd, or yyyy-MM-ddTHH:mm:ss with time, e.g.
            // 2020-03-05T14:07:00. AsNoah3 has no effect on the output.
            if (value != DateTime.MinValue)
            {
                string str = bIncludeTime ? value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) : value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                WriteAttributeString(attributename, str);
            }
        }

        /// <summary>
        /// Overload WriteAttributeString for Web-version
        /// </summary>
        /// <param name="attributename"></param>
        /// <param name="value"></param>
        /// <param name="AsNoah3"></param>
        internal void WriteAttributeString(string attributename, DateTime value, bool AsNoah3)
        {
            this.WriteAttributeString(attributename, value, false, AsNoah3);
        }

        /// <summary>
        /// Write Bool attribute
        /// </summary>
        /// <param name="attributename"></param>
        /// <param name="value"></param>
        internal void WriteAttributeString(string attributename, bool value)
        {
            // Boolean.ToString gives "True" or "False", so lowering it yields the XML Schema form
            // "true" or "false". This overload always writes the attribute.
            output.WriteAttributeString(attributename, value.ToString().ToLower());
        }

        /// <summary>
        /// Writes out an element if value is not empty.
        /// </summary>
        /// <param name="elementname">Name of element</param>
        /// <param name="value">Element data</param>
        internal void WriteElementString(string elementname, string value)
        {
            // Empty values produce no element, so readers must treat a missing element as empty;
            // null throws.
            if (value.Length > 0)
            {
                output.WriteElementString(elementname, value);
            }
        }

        /// <summary>
        /// Overload: Writes a datetime value in ISO 8601
        /// format.
        /// </summary>
        /// <param name="value"></param>
        internal void WriteElementString(string elementname, DateTime value, bool bIncludeTime)
        {
            // DateTime.MinValue is skipped the same way as in the attribute overload, so unset
            // dates never appear in the output.
            if (value != DateTime.MinValue)
            {
                string str = bIncludeTime ? value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) : value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

                WriteElementString(elementname, str);
            }
        }

        /// <summary>
        /// Backward compability with non-Web version
        /// </summary>
        /// <param name="elementname"></param>
        /// <param name="value"></param>
        internal void WriteElementString(string elementname, DateTime value)
        {
            // Without the time flag only the date part is written; the time of day is dropped.
            this.WriteElementString(elementname, value, false);
        }

        /// <summary>
        /// Writes a token for an element start with no attributes with the provided elementname.
        /// </summary>
        /// <param name="name">Element name</param>
        internal void WriteStartElement(string name)
        {
            output.WriteStartElement(name);
        }

        /// <summary>
        /// Writes a node ending token on the current element node.
        /// </summary>
        internal void WriteEndElement()
        {
            output.WriteEndElement();
        }

        /// <summary>
        /// Writes an XML start token defining the document.
        /// </summary>
        internal void WriteStartDocument()
        {
            output.WriteStartDocument();
        }

        /// <summary>
        /// Signals end of XML document and flushes the output.
        /// </summary>
        internal void WriteEndDocument()
        {
            // The flush here makes the bytes visible in the underlying stream before the writer is
            // closed, so callers can read the stream right after this call.
            output.WriteEndDocument();
            output.Flush();
        }

        internal void WriteBinHex(byte[] data, int offset, int length)
        {
            output.WriteBinHex(data, offset, length);
        }

        internal void WriteBase64(byte[] data, int offset, int length)
        {
            output.WriteBase64(data, offset, length);
        }

        internal void WriteBase64Element(string name, byte[] data)
        {
            output.WriteStartElement(name);
            // The whole array is written; a null array throws on Length.
            output.WriteBase64(data, 0, data.Length);
            output.WriteEndElement();
        }
        #endregion
    }
    #endregion

    #region Data Recieved EventArgs
    /// <summary>
    /// Web Version
    /// Specialized EventArgs class for carrying exported
    /// data from "sending" client to an NOAH Integration
    /// Server. 
    /// Data object is provided as a raw string 
    /// (expected to be Noah XML format).
    /// Includes data for NOAH Location and source BusinessSystem user.
    /// </summary>
    public class PatientDataReceivedArg : EventArgs
    {
        #region Private variables
        private string _NoahLocation;
        private string _BusinessSystemUser;       
        private string _BesPid;
        private string _OldBesPid;
        private string _Data;
        private int _InboxId;
        private WebInputEnum _WebInputEnum;
        private ConfigurationType _configurationType;
        #endregion

        #region Properties
        /// <summary>
        /// Data
        /// </summary>
        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        /// <summary>
        /// The Noah location associated with the other party
        /// </summary>
        public string NoahLocation
        {
            get { return _NoahLocation; }
            set { _NoahLocation = value; }
        }

        /// <summary>
        /// BusinessSystemUser
        /// </summary>
        public string BusinessSystemUser
        {
            get { return _BusinessSystemUser; }
            set { _BusinessSystemUser = value; }
        }

        /// <summary>
        /// Inbox table Id
        /// </summary>
        public int InboxId
        {
            get { return _InboxId; }
            set { _InboxId = value; }
        }

        /// <summary>
        /// Business System Patient Id
        /// </summary>
        public string BesPid
        {
            get { return _BesPid; }
            set { _BesPid = value; }
        }

        /// <summary>
        /// Old Business System Patient Id
        /// </summary>
        public string OldBesPid
        {
            get { return _OldBesPid; }
            set { _OldBesPid = value; }
        }

        /// <summary>
        /// Get or sets WSI import source type e.g. Import, File Manager, etc.
        /// </summary>
        public WebInputEnum WebInputEnum
        {
            get { return _WebInputEnum; }
            set { _WebInputEnum = value; }
        }

        /// <summary>
        /// Get or sets WSI import source type e.g. Import, File Manager, DCDS
        /// </summary>
        public ConfigurationType TypeOfConfiguration
        {
            get { return _configurationType; }
            set { _configurationType = value; }
        }
        #endregion
    }
    #endregion

    #region Patient Record Transfer EventArgs
    /// <summary>
    /// Specialized EventArgs class for carrying Patient Record based
    /// data between NOAH Integration Service and a client module.
    /// Contains fields for BusinessSystemPatientId and 
    /// BusinessSystemUserId as well.
    /// </summary>
    public class PatientRecordTransferArg : EventArgs
    {
        #region Private variables
        private PatientRecordTransferInputEnum _PatientRecordInputEnum;
        private string _BesPatientId;
        private string _NoahLocation;
        private string _BusinessSystemUserId;
        private byte[] _patientData;
        #endregion

        #region Properties
        /// <summary>
        /// Business System Patient Id
        /// </summary>
        public string BusinessSystemPatientId
        {
            get { return _BesPatientId; }
            set { _BesPatientId = value; }
        }

        /// <summary>
        /// Noah Location
        /// </summary>
        public string NoahLocation
        {
            get { return _NoahLocation; }
            set { _NoahLocation = value; }
        }

        /// <summary>
        /// BusinessSystemUserId
        /// </summary>
        public string BusinessSystemUserId
        {
            get { return _BusinessSystemUserId; }
            set { _BusinessSystemUserId = value; }
        }

        /// <summary>
        /// The patient data
        /// Web-version for testing and/or index notifications recieved from web-based BS
        /// 
        /// Currently not in use for copyback
        /// </summary>
        public byte[] patientData
        {
            get { return _patientData; }
            set { _patientData = value; }
        }

        /// <summary>
        /// Patient record transfer input type
        /// </summary>
        public PatientRecordTransferInputEnum PatientRecordInputEnum
        {
            get { return _PatientRecordInputEnum; }
            set { _PatientRecordInputEnum = value; }
        }
        #endregion
    }
    #endregion

    #region WebIntegration 

    #region WebIntegrationSettings
    internal static class WebIntegrationSettings
    {
        #region Constructor
        /// <summary>
        /// Static constructor
        /// </summary>
        static WebIntegrationSettings()
        {
            // Both settings objects exist from first use of the class, so the static fields are
            // never null unless assigned later.
            WebExportSettings = new ExportConfigurationSettings();
            WebConfigSettings = new ConfigurationSettings();
        }
        #endregion

        #region Fields

        #region Export
        internal static ExportConfigurationSettings WebExportSettings;
        #endregion

        #region Config
        internal static ConfigurationSettings WebConfigSettings;
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Refreshes the shared export and configuration settings; the order keeps the WSI
        /// configuration check before the settings reload. Any exception is swallowed, so a failed
        /// refresh leaves the previous values in place without notice.
        /// </summary>
        internal static void UpdateWebConfigSettings()
        {
            try
            {
                WebIntegration.EnsureWSIConfigIsLatest();
                WebExportSettings.Update();
                WebConfigSettings.Update();
                // Ensure schemas are also updated within web sessions
                WebEngine.GetSchemaFolderBase();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
    #endregion
    #endregion

    #region Utility
    /// <summary>
    /// Utility class for Noah data type handling
    /// </summary>
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    public class Utility
    {
        #region Public Properties

        public static readonly int NoahWSIConformanceLevel = 3;

        /// <summary>
        /// Maps a data type name to one or more numeric codes; a code may appear under several
        /// names, so lookups by code should use DatatypeCode2AllInfo.
        /// </summary>
        public static Dictionary<string, List<int>> DatatypeName2DatatypeCodeMapping = new Dictionary<string, List<int>>
        {
            { "noah-jpeg", new List<int> { 1 } },
            { "datatype-129-130", new List<int> { 129, 130 } },
            { "datatype-131-132", new List<int> { 131, 132 } },
            { "ifa-ansi-tx", new List<int> { 133 } },
            { "custom-serialized-free-text", new List<int> { 15, 16 } },
            { "datatype-3-4", new List<int> { 3, 4 } },
            { "datatype-5-6", new List<int> { 5, 6 } }
        };

        /// <summary>
        /// Per-code prefix, namespace and private data section name; codes 15 and 16 share the same
        /// prefix and namespace, as do 129 and 130, so the namespace alone does not identify the
        /// code.
        /// </summary>
        public static readonly Dictionary<int, PublicBlobInfo> DatatypeCode2AllInfo = new Dictionary<int, PublicBlobInfo>
        {
            { 
                1 , new PublicBlobInfo {
                    TypeOfData = "noah-jpeg",
                    prefix = "noah-jpeg",
                    httpnamespace ="http://www.noah-it.com/noah/jpeg",
                    privatedatasectionname = "noah-jpeg-data"
                } 
            },
            {
                3 , new PublicBlobInfo {
                    TypeOfData = "noah-textblock",
                    prefix = "noah-textblock",
                    httpnamespace ="http://www.noah-it.com/noah/text_str",
                    privatedatasectionname = "noah-textblock-data"
                }
            },
            {
                4, new PublicBlobInfo {
                    TypeOfData = "noah-protoform",
                    prefix = "noah-protoform",
                    httpnamespace ="http://www.noah-it.com/noah/text_lob",
                    privatedatasectionname = "noah-protoform-data"
                }
            },
            { 5 , new PublicBlobInfo {
                    TypeOfData = "noah-dicom-objectset",
                    prefix = "noah-dcmo",
                    httpnamespace ="http://www.noah-it.com/noah/dcm_oset",
                    privatedatasectionname = "noah-dicom-objectset-data"
                } 
            },
            {
                6, new PublicBlobInfo {
                    TypeOfData = "noah-xds-protohdknode",
                    prefix = "noah-xds",
                    httpnamespace ="http://www.noah-it.com/noah/xds_doc",
                    privatedatasectionname = "noah-xds-protohdknode-data"
                }
            },
            {
                15, new PublicBlobInfo {
                    TypeOfData = "custom-serialized-free-text",
                    prefix = "custom",
                    httpnamespace ="http://www.noah-it.com/custom/serialized",
                    privatedatasectionname = "custom-serialized-free-text-data"
                }
            },
            {
                16, new PublicBlobInfo {
                    TypeOfData = "custom-serialized-class-reference",
                    prefix = "custom",
                    httpnamespace ="http://www.noah-it.com/custom/serialized",
                    privatedatasectionname = "custom-serialized-class-reference-data"
                }
            },
            {
                129, new PublicBlobInfo {
                    TypeOfData = "hl7-cda-r1-clinical-document",
                    prefix = "hl7-cda-r1",
                    httpnamespace = "urn:hl7-org:v3",
                    privatedatasectionname = "hl7-cda-r1-clinical-document-data"
                }
            },
            {
                130, new PublicBlobInfo {
                    TypeOfData = "hl7-cda-r2-clinical-document",
                    prefix = "hl7-cda-r2",
                    httpnamespace = "urn:hl7-org:v3",
                    privatedatasectionname = "hl7-cda-r2-clinical-document-data"

                }
            },
            {
                131, new PublicBlobInfo {
                    TypeOfData = "ifa-pdf",
                    prefix = "noah-pdf",
                    httpnamespace ="http://www.noah-it.com/noah/pdf",
                    privatedatasectionname = "ifa-pdf-data"
                }
            },
            {
                132, new PublicBlobInfo {
                    TypeOfData = "ifa-rtf",
                    prefix = "noah-rtf",
                    httpnamespace ="http://www.noah-it.com/noah/rtf",
                    privatedatasectionname = "ifa-rtf-data"
                }
            },
            {
                133, new PublicBlobInfo {
                    TypeOfData = "ifa-ansi-tx",
                    prefix = "noah-txt",
                    httpnamespace ="http://www.noah-it.com/noah/txt",
                    privatedatasectionname = "ifa-ansi-tx-data"
                }
            }
        };
        #endregion

        /// <summary>
        /// Data format conversion helper
        /// 
        /// datatypecode = Code for data type
        /// fromFmt = format to convert data from (WEB_INP_....)
        /// toFmt = format to convert data to (WEB_INP_....)
        /// data = Data (0 delimited if datatypecode =3)
        /// 
        /// </summary>
        /// <param name="datatypecode"></param>
        /// <param name="fromFmt"></param>
        /// <param name="toFmt"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] ConvertData(short datatypecode, short fromFmt, short toFmt, byte[] data)
        {
            byte[] buf = null;
            MemoryStream msIn = null;
            MemoryStream msDataOut = null;
            MemoryStream msMetaOut = null;
            XmlDocument xmlDoc;
            XmlDocument xmlMetaDoc;
            XmlElement el;
            XmlElement elcopy;

            try
            {
                // Only codes 4 and 3 are converted; any other code falls through and null is
                // returned. The fromFmt and toFmt arguments are not read.
                switch (datatypecode)
                {
                    // Noah Protoform
                    case 4:

                        // get inbound blob into stream
                        msIn = new MemoryStream(data);

                        // create xml doc
                        xmlDoc = new XmlDocument { XmlResolver = null };
                        xmlDoc.Load(msIn);

                        // Now process blob and create output streams and documents
                        NoahXmlWriter xwr;
                        NoahXmlWriter xwrMeta;
                        msDataOut = new MemoryStream();
                        xwr = new NoahXmlWriter(msDataOut);
                        xwr.WriteStartDocument();
                        xwr.WriteStartElement("noah-comm-data");

                        msMetaOut = new MemoryStream();
                        // The meta document has a writer of its own, so each noah-comm-section
                        // written through xwr stays in msDataOut.
                        xwrMeta = new NoahXmlWriter(msMetaOut);
                        xwrMeta.WriteStartDocument();
                        xwrMeta.WriteStartElement("noah-protoform-data");
                        xwrMeta.WriteEndDocument();
                        msMetaOut.Position = 0;

                        xmlMetaDoc = new XmlDocument { XmlResolver = null };
                        // The meta document is loaded from msMetaOut holding only its root element;
                        // the paragraph copies are then appended to this loaded document, not to
                        // the writer.
                        xmlMetaDoc.Load(msMetaOut);
                        xmlMetaDoc.DocumentElement.SetAttribute("type", "noah-protoform");

                        // Get all paragraphs in blob
                        XmlNodeList nl;
                        nl = xmlDoc.SelectNodes("/noah-protoform/paragraphs/p");

                        // for each paragraph, add a data section for it 
                        int dataindex = 0;
                        foreach (XmlNode node in nl)
                        {
                            // Numbering starts at 1, so the first paragraph gets dataref "1" and
                            // pid "1-noah-text"; dataref and pid always share the same number.
                            dataindex = dataindex + 1;
                            el = (XmlElement)node;
                            el.SetAttribute("dataref", dataindex.ToString());
                            el.SetAttribute("datanamespace", "http://www.noah-it.com/noah/type_data");

                            // The paragraph is cloned with its children before RemoveAll runs, so
                            // the meta copy keeps the span content while the source node is
                            // emptied.
                            elcopy = (XmlElement)xmlMetaDoc.ImportNode(el.Clone(), true);
                            xmlMetaDoc.DocumentElement.AppendChild(elcopy);

                            // remove span children of the paragraph node
                            el.RemoveAll();

                            // add new private data section

                            xwr.WriteStartElement("noah-comm-section");
                            string p = dataindex + "-noah-text"; // number + private section name based on type code
                            xwr.WriteAttributeString("pid", p);
                            xwr.WriteAttributeString("encoding", "native");
                            // The text is read from the meta copy, since RemoveAll has cleared the
                            // node; the element name is p encoded as an XML name ("_x0031_-noah-text").
                            xwr.WriteBase64Element(XmlConvert.EncodeLocalName(p), Encoding.UTF8.GetBytes(elcopy.InnerText));
                            xwr.WriteEndElement();

                        }

                        xwr.WriteEndElement();
                        xwr.WriteEndDocument();
                        // The result is the meta document's XML with the data document appended.
                        buf = AppendDataDocument(xmlMetaDoc, msDataOut);
                        break;
            
                    // Noah Textblock
                    case 3:
                        // Convert from delimited string into new Noah Protoform

                        // First tokenize string
                        string[] datasections = new string[10];
                        // Sections are split on the NUL character, so N separators give N+1
                        // sections; a trailing NUL yields a last empty section, which still gets
                        // its own p element and data section. For example "a\0b" gives two
                        // sections numbered 1 and 2.
                        datasections = Encoding.UTF8.GetString(data).Split((char)0);

                        // set up destination documents to store the data in
                        msDataOut = new MemoryStream();
                        xwr = new NoahXmlWriter(msDataOut);
                        xwr.WriteStartDocument();
                        xwr.WriteStartElement("noah-comm-data");

                        msMetaOut = new MemoryStream();
                        // As in case 4, the meta document has a writer of its own: the p elements
                        // go to msMetaOut, the noah-comm-section elements to msDataOut.
                        xwrMeta = new NoahXmlWriter(msMetaOut);
                        xwrMeta.WriteStartDocument();
                        xwrMeta.WriteStartElement("noah-protoform");
                        xwrMeta.WriteStartElement("paragraphs");

                        // for each data section, add a <p> element and new data stream with contents
                        int datasectionnr = 0;
                        foreach (string data_in in datasections)
                        {
                            datasectionnr = datasectionnr + 1;
                            // strip off any upper layer xml tags of data_in
                            string data_out = Regex.Replace(data_in, "<.*?>", "");

                            xwrMeta.WriteStartElement("p");
                            xwrMeta.WriteAttributeString("dataref", datasectionnr.ToString());
                            xwrMeta.WriteAttributeString("datanamespace", "http://www.noah-it.com/noah/type_data");
                            xwrMeta.WriteEndElement();

                            xwr.WriteStartElement("noah-comm-section");
                            string p = datasectionnr + "-noah-text";
                            // The pid attribute and the base64 element name are built from the
                            // same number, so "2-noah-text" names both the attribute value and,
                            // encoded as an XML name ("_x0032_-noah-text"), the element of the
                            // second section.
                            xwr.WriteAttributeString("pid", datasectionnr + "-noah-text");
                            xwr.WriteAttributeString("encoding", "native");
                            xwr.WriteBase64Element(XmlConvert.EncodeLocalName(p), Encoding.UTF8.GetBytes(data_out));
                            xwr.WriteEndElement();
                        }

                        // Two end tags close paragraphs and noah-protoform, in reverse order of
                        // opening; WriteEndDocument then flushes so the load below sees the full
                        // output.
                        xwrMeta.WriteEndElement();
                        xwrMeta.WriteEndElement();
                        xwrMeta.WriteEndDocument();
                        xwr.WriteEndElement();
                        xwr.WriteEndDocument();

                        // As in case 4, the returned bytes are the UTF-8 XML of the meta document,
                        // including its XML declaration, with the data document appended.
                        xmlMetaDoc = new XmlDocument { XmlResolver = null };
                        msMetaOut.Position = 0;
                        xmlMetaDoc.Load(msMetaOut);
                        buf = AppendDataDocument(xmlMetaDoc, msDataOut);
                        break;                    
                }
            }
            catch (Exception exception)
            {
                // Any failure is only written to debug output, and buf stays null, so callers get
                // null both for an unknown data type code and for a conversion error.
                Debug.WriteLine(exception.Message);
            }
            finally
            {
                // Only the input stream is closed; the output streams and writers are left to the
                // garbage collector.
                if (msIn != null && msIn.CanRead)
                    msIn.Close();
            }

            return buf;
        }

        /// <summary>
        /// Appends the data document (noah-comm-data) of msDataOut to the root of the meta document, so the
        /// result holds both the paragraphs and the data sections their dataref numbers point at.
        /// </summary>
        private static byte[] AppendDataDocument(XmlDocument xmlMetaDoc, MemoryStream msDataOut)
        {
            XmlDocument xmlDataDoc = new XmlDocument { XmlResolver = null };
            msDataOut.Position = 0;
            xmlDataDoc.Load(msDataOut);
            xmlMetaDoc.DocumentElement.AppendChild(xmlMetaDoc.ImportNode(xmlDataDoc.DocumentElement, true));
            return Encoding.UTF8.GetBytes(xmlMetaDoc.OuterXml);
        }

       
        #region Public Helper Methods

        /// <summary>
        /// Update of the WSI config file; always succeeds
        /// </summary>
        /// <returns></returns>
        internal static bool UpdateWSIConfigFile()
        {
            return true;
        }

        private static readonly object UpdateWSIConfigFileLock = new object();

        internal static string WSIConfigFile
        {
                get
                {
                    return "wsi.config.xml";
                }
        }

        internal static string InstalledWSIConfigFile
        {
                get
                {
                    return "wsi.config.xml";
                }            
        }
        #endregion

        #region PrivateMethods

        /// <summary>
        /// Read the WSI level attribute
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        internal static int GetWsiLevelAttribute(XmlDocument doc)
        {
            return 0;
        }
        #endregion

        #region Schema Definitions
        /// <summary>
        /// Track XML Schema versions per blob type
        /// </summary>
        internal static readonly Dictionary<string, SortedDictionary<int,string>> schemadefs = new Dictionary<string, SortedDictionary<int, string>>
        {
            {
                "noah-jpeg", new SortedDictionary<int,string> { { 1 , "noah-data-1.0.xsd" }, { 2, "noah-data-2.0.xsd" }, { 3, "noah-data-3.0.xsd" } }
                
            },
            {
                "noah-protoform" , new SortedDictionary<int,string> { { 1 , "noah-data-1.0.xsd" }, { 2, "noah-data-2.0.xsd" }, { 3, "noah-data-3.0.xsd" } } 
            }
        };
        #endregion

        #region PublicBlobInfo
        /// <summary>
        /// Public information about a blob data type
        /// </summary>
        public class PublicBlobInfo
        {
            public string TypeOfData { get; set; }

            public string prefix { get; set; }

            public string httpnamespace { get; set; }

            public string privatedatasectionname { get; set; }
        }
        #endregion
    }
    #endregion

    #region WebEngine

    /// <summary>
    /// Asynchronous methods on WebIntegration Service
    /// The WebIntegration_AsyncMethods has the actual
    /// implementation.
    /// </summary>
    internal class WebEngine
    {
        private string _BsUser;

        #region singleon
        private static WebEngine instance;
        public static WebEngine Instance
        {
            get
            {
                // Lazy creation is not locked, so two threads calling this at once may each build
                // an instance.
                return instance ?? (instance = new WebEngine());
            }
        }
        #endregion

        #region Config Handling Methods

        private bool isValidationSuccessful = true;

        /// <summary>
        /// Handle validation error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void handlingValidation(object sender, ValidationEventArgs e)
        {
            // Only errors clear the flag; warnings are accepted and validation still reports
            // success.
            if (e.Severity == XmlSeverityType.Error)
            {
                Debug.WriteLine("Web");
                isValidationSuccessful = false;
            }
        }

        public bool ValidateImportData(string data, ref string result)
        {
            try
            {
                // The flag is shared on the singleton, so it is reset before each run; concurrent
                // calls can overwrite each other's result.
                isValidationSuccessful = true;

                // The schema set is empty, so the reader checks well-formedness and reports no
                // schema errors unless schemas are added.
                XmlSchemaSet schemas = new XmlSchemaSet();

                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are refused and no resolver is set, so a document with a DOCTYPE fails with
                // an exception and external entities are never fetched.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas = schemas;
                settings.ValidationEventHandler += this.handlingValidation;

                Console.WriteLine("Validating");

                using (TextReader textReader = new StringReader(data))
                using (XmlReader reader = XmlReader.Create(textReader, settings))
                {
                    // Reading to the end is what drives validation; errors arrive through the
                    // event handler while reading.
                    while (reader.Read())
                    {
                    }
                    Console.WriteLine("Validation" + " Complete");
                }

                if (isValidationSuccessful)
                {
                    result = "success";
                    return true;
                }
                else
                {
                    result = "failure";
                    return false;
                }
            }
            catch (Exception e)
            {
                // On an exception the message becomes the result text instead of "success" or
                // "failure", and false is returned.
                result = e.Message;
                Console.WriteLine(e);
                return false;
            }
        }

        public static string GetSchemaFolderBase()
        {
            return "g1";
        }
        #endregion
    }
    #endregion
}
