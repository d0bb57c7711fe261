/*
 * Reads typed values out of XML nodes. Each getter takes raw text from a named attribute
 * (getAttributeData) or from an XPath-selected child element (getElementData), trims spaces, line
 * feeds and carriage returns, and parses it. A missing or empty value gives back the caller's
 * default. Parse failures in the numeric, boolean and Guid getters are logged at debug level and
 * rethrown, while the two date getters log and return DateTime.MinValue instead.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using log4net;
using System.Globalization;

namespace Privevex.Noah.NoahObjects4DataStandards
{
    public class NoahXmlReader
    {
        /// <summary>
        /// en-US culture for both date getters, so matching the ':' in the patterns does not depend
        /// on the machine's culture.
        /// </summary>
        static readonly CultureInfo MyCultureInfo = new CultureInfo("en-US");

        public static string getText(XmlNode objNode)
        {
            return objNode.Value;
        }

        /// <summary>
        /// A node without an attribute map (Attributes is null, as for text nodes) or a missing
        /// attribute gives null when bAllownull is true and "" otherwise. MaxLength 0 means no
        /// limit, and a positive limit truncates: "abcdef" with MaxLength 3 returns "abc".
        /// </summary>
        public static string getAttributeData(XmlNode objNode, string AttributeName, bool bAllownull = true, int MaxLength = 0)
        {
            XmlNamedNodeMap objMap = objNode.Attributes;
            if (objMap != null)
            {
                XmlNode attrib = objMap.GetNamedItem(AttributeName);
                if (attrib != null)
                {
                    string ret = getText(attrib);
                    if (MaxLength != 0 && !string.IsNullOrEmpty(ret) && ret.Length > MaxLength)
                    {
                        return ret.Substring(0, MaxLength);
                    }

                    return ret;
                }
            }
            return bAllownull ? null : "";
        }

        /// <summary>
        /// Same lookup with a length limit, returning null for a missing attribute.
        /// </summary>
        public static string getAttributeData(XmlNode objNode, string AttributeName, int MaxLength)
        {
            return getAttributeData(objNode, AttributeName, true, MaxLength);
        }

        /// <summary>
        /// A null or whitespace ElementName reads the node's own InnerText. Otherwise ElementName
        /// is an XPath relative to objNode, with prefixes resolved through nsmgr. A missing element
        /// yields "" rather than null, so the element getters below fall back to their default
        /// through their empty-text check.
        /// </summary>
        public static string getElementData(XmlNode objNode, string ElementName, XmlNamespaceManager nsmgr)
        {
            if (string.IsNullOrWhiteSpace(ElementName))
            {
                return objNode.InnerText;
            }
            else
            {
                XmlNode node = objNode.SelectSingleNode(ElementName, nsmgr);
                return node == null ? "" : node.InnerText;
            }
        }

        /// <summary>
        /// Empty or whitespace text gives null. Other text is decoded as Base64, and malformed
        /// Base64 throws FormatException out of this method.
        /// </summary>
        public static byte[] GetBlobData(XmlNode objNode, string ElementName, XmlNamespaceManager nsmgr)
        {
            string blob = getElementData(objNode, ElementName, nsmgr);
            return string.IsNullOrWhiteSpace(blob) == false ? Convert.FromBase64String(blob) : null;
        }

        /// <summary>
        /// Returns DateTime.MinValue for a missing or empty element and also on any parse failure,
        /// since every exception is caught and only logged. Callers cannot tell a bad date from an
        /// absent one.
        /// </summary>
        public static DateTime getDateElement(XmlNode objNode, string ElementName, XmlNamespaceManager nsmgr)
        {
            DateTime retVal = DateTime.MinValue;
            try
            {
                string strVal = getElementData(objNode, ElementName, nsmgr);
                if (!string.IsNullOrWhiteSpace(strVal))
                {
                    // Only these three characters are trimmed, and DateTimeStyles.None below
                    // allows no other surrounding whitespace, so a leading tab makes the parse
                    // fail.
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    // The text must match one of these patterns in full: compact or dashed, date
                    // only or with time. Only the last pattern accepts a time zone suffix (K).
                    string[] dateFormats = { "yyyyMMddTHH:mm:ss", "yyyyMMdd", "dd.MM.yy", "yyyyMMddTHH:mm:ss:fff" , "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss:fff", "yyyy-MM-ddTHH:mm:ss.fffK"};
                    retVal = DateTime.ParseExact(strVal, dateFormats, MyCultureInfo, DateTimeStyles.None);
                }
            }
            catch (Exception ex)
            {
                log4net.l.log.Debug(ex);
            }
            return retVal;
        }
        /// <summary>
        /// If objNode is itself an attribute, its Value is used and token is ignored; otherwise the
        /// attribute named token is read from objNode. A missing attribute or any failure leaves
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime getDate(XmlNode objNode, string token)
        {
            // Starts as "Empty" so that the catch block logs this marker when the failure happened
            // before any text was read.
            string strVal = "Empty";
            DateTime retVal = DateTime.MinValue;
            try
            {
                if (objNode.NodeType == XmlNodeType.Attribute)
                {
                    strVal = objNode.Value;
                }
                else
                {
                    strVal = getAttributeData(objNode, token);
                }
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    string[] dateFormats = { "yyyyMMddTHH:mm:ss", "yyyyMMdd", "dd.MM.yy", "yyyyMMddTHH:mm:ss:fff", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd",
                        "yyyy-MM-ddTHH:mm:ss:fff" , "yyyy-MM-ddTHH:mm:ss.fffK"
                    };
                    retVal = DateTime.ParseExact(strVal, dateFormats, MyCultureInfo, DateTimeStyles.None);
                    // The one calendar day checked here is turned into DateTime.MinValue, so
                    // callers see it the same as an absent date.
                    if (retVal.Year == 1899 && retVal.Month == 12 && retVal.Day == 30)
                    {
                        retVal = DateTime.MinValue;
                    }
                }
            }
            catch (Exception ex)
            {
                log4net.l.log.Debug(strVal);
                log4net.l.log.Debug(ex);
            }
            return retVal;
        }
        /// <summary>
        /// After trimming, "true"/"t" and "false"/"f" match in any letter case. Other non-empty
        /// text is parsed as a short, with non-zero meaning true: "1" gives true, "0" gives false,
        /// and "yes" throws FormatException after logging. A missing attribute or empty text
        /// returns def.
        /// </summary>
        public static bool getBoolean(XmlNode objNode, string token, bool def)
        {
            string strVal = "";
            bool retVal = def;
            try
            {
                strVal = getAttributeData(objNode, token);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    switch (strVal.ToLower())
                    {
                        case "false":
                        case "f":
                            retVal = false;
                            break;
                        case "t":
                        case "true":
                            retVal = true;
                            break;
                        default:
                            if (strVal.Length > 0)
                            {
                                // Text outside the short range, such as "40000", throws
                                // OverflowException instead of counting as true.
                                retVal = (short.Parse(strVal) != 0);
                            }
                            break;
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getBoolean() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }
        /// <summary>
        /// A missing or empty attribute returns def. Otherwise the text must be an integer from
        /// -32768 to 32767, or short.Parse throws and the exception is logged and rethrown.
        /// </summary>
        public static short getShort(XmlNode objNode, string token, short def)
        {
            string strVal = "Empty";
            short retVal = def;
            try
            {
                strVal = getAttributeData(objNode, token);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    if (strVal.Length > 0)
                    {
                        retVal = short.Parse(strVal);
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getShort() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// A missing or empty attribute returns a newly generated Guid, not Guid.Empty, so two
        /// calls on the same node give different values. Text that is not a Guid throws
        /// FormatException after logging.
        /// </summary>
        public static Guid getGuid(XmlNode objNode, string token)
        {
            string strVal = "Empty";
            Guid retVal = Guid.NewGuid();
            try
            {
                strVal = getAttributeData(objNode, token);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    if (strVal.Length > 0)
                    {
                        retVal = new Guid(strVal);
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getGuid() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }
        public static int getInt(XmlNode objNode, string token, int def)
        {
            string strVal = "Empty";
            int retVal = def;
            try
            {
                strVal = getAttributeData(objNode, token);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    if (strVal.Length > 0)
                    {
                        retVal = int.Parse(strVal);
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getInt() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// Parses the text as an invariant-culture double and casts it to int, which truncates
        /// toward zero: "12.7" gives 12 and "-3.9" gives -3.
        /// </summary>
        public static int getIntElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, int def = 0)
        {
            string strVal = "Empty";
            int retVal = def;
            try
            {
                strVal = getElementData(objNode, token, nsmgr);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    if (strVal.Length > 0)
                    {
                        retVal = (int)double.Parse(strVal, NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getInt() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// The parsed double is multiplied by Mulfactor before truncating to short, so decimals can
        /// be kept as a scaled integer: "2.5" with Mulfactor 10 gives 25, and with the default of 1
        /// it gives 2.
        /// </summary>
        public static short getShortElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, short def = 0, short Mulfactor = 1)
        {
            string strVal = "Empty";
            short retVal = def;
            try
            {
                strVal = getElementData(objNode, token, nsmgr);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    if (strVal.Length > 0)
                    {
                        retVal = (short)(double.Parse(strVal, NumberFormatInfo.InvariantInfo) * Mulfactor);
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getShort() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }
        /// <summary>
        /// A negative value such as "-1", or one above 65535, throws OverflowException, which is
        /// logged and rethrown.
        /// </summary>
        public static ushort getUShortElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, ushort def = 0)
        {
            string strVal = "Empty";
            ushort retVal = def;
            try
            {
                strVal = getElementData(objNode, token, nsmgr);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    if (strVal.Length > 0)
                    {
                        retVal = ushort.Parse(strVal);
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getShort() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// Unlike getBoolean, this uses bool.Parse, which accepts only "true" or "false" in any
        /// letter case. "1", "0" or "t" throw FormatException.
        /// </summary>
        public static bool getBooleanElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, bool def)
        {
            string strVal = "Empty";
            bool retVal = def;
            try
            {
                strVal = getElementData(objNode, token, nsmgr);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    if (strVal.Length > 0)
                    {
                        retVal = bool.Parse(strVal);
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getBoolean() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }

        /// <summary>
        /// Invariant culture means '.' is always the decimal point, so "1.5" reads as one and a
        /// half on any machine.
        /// </summary>
        public static double getDoubleElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, double def = 0)
        {
            string strVal = "Empty";
            double retVal = def;
            try
            {
                strVal = getElementData(objNode, token, nsmgr);
                if (strVal != null)
                {
                    char[] cs = { ' ', '\x0A', '\x0D' };
                    strVal = strVal.Trim(cs);
                    if (strVal.Length > 0)
                    {
                        retVal = double.Parse(strVal, NumberFormatInfo.InvariantInfo);
                    }
                }
            }
            catch
            {
                log4net.l.log.DebugFormat("Import exception in getDouble() Element {0} had value {1}", token, strVal);
                throw;
            }
            return retVal;
        }
    }
}
