/*
 * Reads typed values out of an XML DOM, either from a node's attributes (getAttributeData and the
 * get* helpers built on it) or from child elements found by an XPath name with a namespace manager
 * (getElementData and the get*Element helpers). Each typed helper follows the same path: fetch the
 * raw string, trim spaces, CR and LF, return the caller's default if nothing is left, and
 * otherwise parse it. Numbers that can carry decimals are parsed with InvariantCulture, which
 * matches how NoahXmlWriter formats them. The numeric, boolean and Guid helpers log a parse
 * failure and rethrow it, while the two date readers log the failure and return DateTime.MinValue.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Reflection;
using log4net;
using NoahDataInterfaces;

namespace Privevex.Noah.ActionConverters.Utility
{
    public class NoahXmlReader
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// The writers format numbers with InvariantCulture, so they are parsed back with it.
        /// </summary>
        private static readonly CultureInfo MyCultureInfo = CultureInfo.InvariantCulture;
        /// <summary>
        /// For an attribute node, Value is the attribute's text.
        /// </summary>
        public static string getText(XmlNode objNode)
        {
            return objNode.Value;
        }

        /// <summary>
        /// The attribute is looked up by name; Attributes is null for nodes that are not elements,
        /// and that case is treated like a missing attribute. A MaxLength of 0 means no limit;
        /// otherwise longer text is cut, so "abcdef" with MaxLength 4 gives "abcd". A missing
        /// attribute yields null, or "" when bAllownull is false.
        /// </summary>
        public static string getAttributeData(XmlNode objNode, string AttributeName, bool bAllownull = true,
            int MaxLength = 0)
        {
            XmlNamedNodeMap objAttributes = (objNode.Attributes);
            if (objAttributes != null)
            {
                XmlNode objAttribNode;
                objAttribNode = objAttributes.GetNamedItem(AttributeName);
                if (objAttribNode != null)
                {
                    var retval = getText(objAttribNode);
                    if (MaxLength != 0 && !string.IsNullOrEmpty(retval) && retval.Length > MaxLength)
                    {
                        return retval.Substring(0, MaxLength);
                    }

                    return retval;
                }
            }

            if (!bAllownull)
                return "";
            return null;
        }

        /// <summary>
        /// Same as the main overload with bAllownull true, so a missing attribute gives null.
        /// </summary>
        public static string getAttributeData(XmlNode objNode, string AttributeName, int MaxLength)
        {
            return getAttributeData(objNode, AttributeName, true, MaxLength);
        }
        /// <summary>
        /// Get an element's content string.
        /// </summary>
        /// <param name="objNode">the source node</param>
        /// <param name="ElementName">the element name to lookup in source node</param>
        /// <returns>string</returns>

        public static string getElementData(XmlNode objNode, string ElementName, XmlNamespaceManager nsmgr)
        {            
                // A null node yields "" rather than throwing, and a blank ElementName returns the
                // node's own text.
                if (objNode == null)
                    return "";
                if (string.IsNullOrWhiteSpace(ElementName))
                    return objNode.InnerText;

                XmlNode objElement;
                // ElementName is evaluated as an XPath expression relative to objNode. The first
                // match's InnerText is returned, which includes the text of all its descendants.
                // No match gives "", so this method never returns null.
                objElement = objNode.SelectSingleNode(ElementName,nsmgr);
                if (objElement != null)
                    return objElement.InnerText;
                else
                    return "";
        }
        /// <summary>
        /// Decodes the element's base64 text, and blank or missing text gives null. Text that is
        /// not valid base64 makes Convert.FromBase64String throw a FormatException, which is not
        /// caught here.
        /// </summary>
        public static byte[] GetBlobData(XmlNode objNode, string ElementName, XmlNamespaceManager nsmgr)
        {
            var base64= getElementData(objNode, ElementName, nsmgr);
            if (!string.IsNullOrWhiteSpace(base64))
                return Convert.FromBase64String(base64);
            return null;
        }
        /// <summary>
        /// Returns DateTime.MinValue when the element is missing or blank, or when its text matches
        /// none of the patterns.
        /// </summary>
        public static DateTime getDateElement(XmlNode objNode, string ElementName, XmlNamespaceManager nsmgr)
        {            
            DateTime thevalue = DateTime.MinValue;
            try
            {
                var elementData = getElementData(objNode, ElementName, nsmgr);
                if (!string.IsNullOrWhiteSpace(elementData))
                {
                    // Only spaces, CR and LF are trimmed. A tab left at either end makes every
                    // pattern fail, because DateTimeStyles.None allows no surrounding white space.
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    elementData = elementData.Trim(charsToTrim);

                    // The patterns with a trailing space can never match, because the value was
                    // already trimmed of spaces. For example, "20240131" matches "yyyyMMdd",
                    // "2024-01-31" (a date the writer wrote without time) "yyyy-MM-dd" and
                    // "2024-01-31T08:15:00" matches "yyyy-MM-ddTHH:mm:ss".
                    var myFormats2 = new[] { "yyyy-MM-ddTHH:mm:ss ", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd", "yyyy-MM-ddT00:00:00 ", "yyyy-MM-ddT00:00:00", "yyyyMMdd", "yyyy-MM-dd HH:mm:ss" };
                    // In these custom patterns ':' is the culture's time separator while '-' and
                    // 'T' are literals, so the CurrentCulture retry can accept a separator that
                    // InvariantCulture rejects. If both tries fail, ParseExact throws and the
                    // catch below handles it; thevalue is then MinValue, because a failed
                    // TryParseExact sets it to that.
                    if (!DateTime.TryParseExact(elementData, myFormats2, MyCultureInfo, DateTimeStyles.None, out thevalue)
                        && !DateTime.TryParseExact(elementData, myFormats2, System.Globalization.CultureInfo.CurrentCulture, DateTimeStyles.None, out thevalue))
                        thevalue = DateTime.ParseExact(elementData, myFormats2, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None);
                }
            }

            catch (Exception ex)
            {
                log.ErrorFormat("Error on DateParsing:", ex);
            }
            return thevalue;
        }
        /// <summary>
        /// Reads a date from the attribute named token, or from objNode itself when objNode is an
        /// attribute node, in which case token is ignored. A missing attribute leaves MinValue.
        /// Unlike getDateElement, any failure here, including a null objNode, is caught, logged and
        /// turned into MinValue.
        /// </summary>
        public static DateTime getDate(XmlNode objNode, string token)
        {
            string dataValue = "";
            DateTime result = DateTime.MinValue;
            try
            {
                if (objNode.NodeType == XmlNodeType.Attribute)
                {
                    dataValue = objNode.Value;
                }
                else
                {
                    dataValue = getAttributeData(objNode, token);
                }
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    // The unquoted Z in some patterns is matched as a literal character, and
                    // DateTimeStyles.None does no time-zone conversion. A value ending in Z
                    // therefore parses to the same clock time with an Unspecified Kind. Patterns
                    // ending in a space never match after the trim.
                    var myFormats2 = new[] { "yyyy-MM-ddTHH:mm:ss ", "yyyy-MM-ddTHH:mm:ssZ ", "yyyy-MM-ddTHH:mm:ss ", "yyyy-MM-ddTHH:mm:ssZ", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss" };
                    if (!DateTime.TryParseExact(dataValue, myFormats2, MyCultureInfo, DateTimeStyles.None, out result)
                        && !DateTime.TryParseExact(dataValue, myFormats2, System.Globalization.CultureInfo.CurrentCulture, DateTimeStyles.None, out result))
                        result = DateTime.ParseExact(dataValue, myFormats2, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None);
                    // Any parsed date falling on 30 December 1899 is treated as no date and
                    // becomes MinValue, whatever its time part.
                    if (result.Year == 1899 && result.Month == 12 && result.Day == 30)
                    {
                        result = DateTime.MinValue;
                    }

                }
                
            }
            catch (Exception ex)
            {
                log.ErrorFormat("DE={0}, Error on DateParsing:", dataValue, ex);
            }
            return result;
        }
        /// <summary>
        /// "true" and "false" in any letter case, and "1" and "0", are mapped directly. Any other
        /// non-empty text is parsed as a short, so "2" or "-1" give true and "00" gives false,
        /// while text such as "yes" or "70000" throws. A missing or blank attribute returns def.
        /// Errors are logged and rethrown.
        /// </summary>
        public static bool getBoolean(XmlNode objNode, string token, bool def)
        {
            string dataValue = "";
            bool returnValue = def;
            try
            {
                dataValue = getAttributeData(objNode, token);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    switch (dataValue.ToLower())
                    {
                        case "false":
                        case "0":
                            returnValue = false;
                            break;
                        case "true":
                        case "1":
                            returnValue = true;
                            break;
                        default:
                            if (dataValue.Length > 0)
                            {
                                returnValue = short.Parse(dataValue) == 0 ? false : true;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("token={0}, DE={1} , Error:", token, dataValue, ex);
                throw;
            }
            return returnValue;
        }        
        /// <summary>
        /// A missing or blank attribute returns def. Otherwise short.Parse runs with the current
        /// culture, so a value outside -32768..32767 or with decimals throws, and the error is
        /// logged and rethrown.
        /// </summary>
        public static short getShort(XmlNode objNode, string token, short def)
        {
            string dataValue = "";
            short returnValue = def;
            try
            {
                dataValue = getAttributeData(objNode, token);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    if (dataValue.Length > 0)
                    {
                        returnValue = short.Parse(dataValue);
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("token={0}, DE={1}, Error={2}", token, dataValue, ex);
                throw;
            }
            return returnValue;
        }
        /// <summary>
        /// There is no default parameter here: a missing or blank attribute yields a newly
        /// generated Guid, so two calls on the same node give different values. Malformed text is
        /// logged and the exception from Guid.Parse is rethrown.
        /// </summary>
        public static Guid getGuid(XmlNode objNode, string token)
        {
            string dataValue = "";
            Guid returnValue = Guid.NewGuid();
            try
            {
                dataValue = getAttributeData(objNode, token);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    if (dataValue.Length > 0)
                    {
                        returnValue = Guid.Parse(dataValue);
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("token={0}, DE={1}, Error={2}", token, dataValue, ex);
                throw;
            }
            return returnValue;
        }
        /// <summary>
        /// Same contract as getShort but with int.Parse, so "  42\n" gives 42 and "4.2" throws.
        /// </summary>
        public static int getInt(XmlNode objNode, string token, int def)
        {
            string dataValue = "";
            int returnValue = def;
            try
            {
                dataValue = getAttributeData(objNode, token);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    if (dataValue.Length > 0)
                    {
                        returnValue = int.Parse(dataValue);
                    }
                }
            }
            catch (Exception ex)
            {
                log.DebugFormat("token={0}, dataValue={1}", token, dataValue);
                log.ErrorFormat("token={0}, DE={1}, Error={2}", token, dataValue, ex);
                throw;
            }
            return returnValue;
        }
        /// <summary>
        /// Element counterpart of getInt. getElementData returns "" rather than null for a missing
        /// element, so a missing or empty element gives def.
        /// </summary>
        public static int getIntElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, int def = 0)
        {
            string dataValue = "";
            int returnValue = def;
            try
            {
                dataValue = getElementData(objNode, token, nsmgr);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    if (dataValue.Length > 0)
                    {
                        returnValue = int.Parse(dataValue);
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("token={0}, DE={1}, Error={2}", token, dataValue, ex);
                throw;
            }
            return returnValue;
        }
        /// <summary>
        /// The text is parsed as a double with InvariantCulture, multiplied by Mulfactor and cast
        /// to short, which drops the fraction toward zero. For example, "1.57" with Mulfactor 10
        /// gives 15.7 and then 15, and "-0.9" with the default factor gives 0. A missing element
        /// gives def.
        /// </summary>
        public static short getShortElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, short def = 0, short Mulfactor = 1)
        {
            string dataValue = "";
            short returnValue = def;
            try
            {
                dataValue = getElementData(objNode, token, nsmgr);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    if (dataValue.Length > 0)
                    {
                        returnValue = (short)(double.Parse(dataValue, MyCultureInfo) * Mulfactor);
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("token={0}, DE={1}, Error={2}", token, dataValue, ex);
                throw;
            }
            return returnValue;
        }
        /// <summary>
        /// Uses the same scaling and truncation as getShortElement, but casts the result to ushort.
        /// </summary>
        public static ushort getUShortElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr,
            ushort def = 0, short Mulfactor = 1)
        {
            string dataValue = "";
            ushort returnValue = def;
            try
            {
                dataValue = getElementData(objNode, token, nsmgr);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    if (dataValue.Length > 0)
                    {
                        returnValue = (ushort)(double.Parse(dataValue, MyCultureInfo) * Mulfactor);
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("token={0}, DE={1}, Error={2}", token, dataValue, ex);
                throw;
            }
            return returnValue;
        }
        /// <summary>
        /// Uses bool.Parse, which accepts only "true" or "false" in any letter case. Unlike
        /// getBoolean, "1" and "0" throw here. The failing token and value are written at debug
        /// level before the exception is rethrown.
        /// </summary>
        public static bool getBooleanElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, bool def)
        {
            string dataValue = "";
            bool returnValue = def;
            try
            {
                dataValue = getElementData(objNode, token, nsmgr);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    if (dataValue.Length > 0)
                    {
                        returnValue = bool.Parse(dataValue);
                    }
                }
            }
            catch
            {
                log.DebugFormat("token={0}, dataValue={1}", token, dataValue);
                throw;
            }
            return returnValue;
        }
        /// <summary>
        /// Parsing with InvariantCulture makes '.' the decimal separator whatever the machine's
        /// culture, which matches the writer's number formatting. Missing or blank text gives def.
        /// </summary>
        public static double getDoubleElement(XmlNode objNode, string token, XmlNamespaceManager nsmgr, double def = 0)
        {
            string dataValue = "";
            double returnValue = def;
            try
            {
                dataValue = getElementData(objNode, token, nsmgr);
                if (dataValue != null)
                {
                    char[] charsToTrim = { ' ', '\n', '\r' };
                    dataValue = dataValue.Trim(charsToTrim);
                    if (dataValue.Length > 0)
                    {
                        returnValue = double.Parse(dataValue, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("token={0}, DE={1}, Error={2}", token, dataValue, ex);
                throw;
            }
            return returnValue;
        }
    }
}
