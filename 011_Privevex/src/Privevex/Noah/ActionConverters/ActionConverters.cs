/*
 * Converts impedance action-state XML between the 5.00 and 5.01 layouts and supplies shared
 * XDocument helpers. Each converter's Convert parses the input bytes and moves every element from
 * the root's default namespace into the target version's namespace. It then applies its
 * version-specific edits in place on that one document and serializes it back to UTF-8 bytes
 * without formatting. Going down to 5.00 deletes elements, folds the selected tympanometry source
 * into sibling source values, maps some enum values, resets root attributes and drops the root
 * xmlns. Going up resets root attributes and adds a speechPoint to prompt elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Privevex.Noah.ActionConverters
{
    /// <summary>
    /// Extension and static helpers that edit an XDocument in place; several of them return early,
    /// or return null, when the document has no root.
    /// </summary>
    internal static class XDocumentUtils
    {
        #region Methods

        /// <summary>
        /// The namespace the root declares as default is the one replaced, and the same document
        /// instance is edited and returned rather than a new one.
        /// </summary>
        internal static XDocument UpdateDefaultNamespace(XDocument xmlDocument, XNamespace newNamespace)
        {
            if (xmlDocument.Root != null)
                return GetUpdatedXDocument(xmlDocument, xmlDocument.Root.GetDefaultNamespace(), newNamespace);
            return null;
        }

        private static XDocument GetUpdatedXDocument(XDocument source, XNamespace originalNamespace, XNamespace newNamespace)
        {
            // Only element names change here, so the tree structure being walked by the lazy
            // Descendants sequence stays the same; elements in any other namespace keep their
            // names.
            foreach (XElement xElement in source.Descendants().Where(x => x.Name.Namespace == originalNamespace))
            {
                if (xElement.Name != null)
                    xElement.Name = newNamespace + xElement.Name.LocalName;
            }

            // Each element with an explicit xmlns attribute then gets the new namespace as its
            // value, so the declaration agrees with the renamed elements.
            foreach (XElement element in source.Descendants().Where(x => x.Attributes().Any(y => y.Name == "xmlns")))
            {
                element.Attribute("xmlns").SetValue(newNamespace);
            }

            return source;
        }

        /// <summary>
        /// Removes every descendant of the root whose text content is empty or whitespace, but
        /// keeps the root itself. This also drops elements that hold only attributes, and
        /// containers whose children are all blank: both &lt;a x="1"/&gt; and &lt;b&gt;&lt;c&gt;
        /// &lt;/c&gt;&lt;/b&gt; are removed.
        /// </summary>
        public static void RemoveEmptyElements(this XDocument doc)
        {
            if (doc.Root != null)
                doc.Root.Descendants().Where(e => e.IsEmpty || string.IsNullOrWhiteSpace(e.Value)).Remove();
        }

        /// <summary>
        /// Moves each no-namespace descendant into its parent's namespace and drops its explicit
        /// xmlns attribute. Descendants are visited in document order, so a parent is renamed
        /// before its children, and a chain of unqualified elements ends up in the root's
        /// namespace.
        /// </summary>
        public static void RemoveEmptyNamespaces(this XDocument doc)
        {
            if (doc.Root == null)
            {
                return;
            }

            foreach (var element in doc.Root.Descendants().Where(n => n.Name.NamespaceName.Equals("")))
            {
                element.Attributes("xmlns").Remove();
                if (element.Parent != null)
                {
                    element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
                }
            }
        }

        /// <summary>
        /// Parses the bytes as XML and disposes the stream once Load has read it; malformed input
        /// surfaces as the parser's exception.
        /// </summary>
        public static XDocument GetXDocument(this byte[] publicData)
        {
            using (MemoryStream stream = new MemoryStream(publicData))
                return XDocument.Load(stream);
        }

        /// <summary>
        /// StringWriter reports UTF-16 by default, and XDocument.Save writes that into the XML
        /// declaration; overriding Encoding makes the declaration say UTF-8, to match the bytes
        /// GetByteArray produces.
        /// </summary>
        private class StringWriterUtf8 : StringWriter
        {
            public StringWriterUtf8(StringBuilder sb)
                : base(sb)
            {
            }

            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        /// <summary>
        /// Saves straight to a memory stream and returns its bytes; unlike GetByteArray, it also
        /// rejects a document without a root, reporting it as a null argument.
        /// </summary>
        public static byte[] GetByteArray2(XDocument doc, SaveOptions options = SaveOptions.DisableFormatting)
        {
            if (doc == null || doc.Root == null)
                throw new ArgumentNullException("doc");

            using (MemoryStream ms = new MemoryStream())
            {
                doc.Save(ms, options);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Saves through the UTF-8-reporting writer into a string, then encodes that string with
        /// Encoding.UTF8.GetBytes. The resulting bytes therefore carry no byte-order mark and agree
        /// with the declaration. Both converters pass DisableFormatting, so no indentation is
        /// added.
        /// </summary>
        public static byte[] GetByteArray(this XDocument doc, SaveOptions saveOptions)
        {
            if (doc == null)
                throw new ArgumentNullException("doc");

            StringBuilder sb = new StringBuilder();
            using (var writer = new StringWriterUtf8(sb))
            {
                doc.Save(writer, saveOptions);
            }

            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// Builds an empty root carrying ap and bup prefix declarations and a convertedFromVersion
        /// attribute. Up to 500, the root keeps the fixed impedance namespace and the
        /// EnpActionStateConfig name. Above 500, the version number is appended to the impedance
        /// namespace base and the root is named ImpedanceActionStateConfig, so 501 also sets
        /// convertedFromVersion="501".
        /// </summary>
        internal static XDocument GetNewImpedanceDocument(int version)
        {
            XNamespace enp = "http://ixmerex.de/Noah/Impedance/3.63";
            XNamespace ap = "http://ixmerex.de/Noah/AuthenticationProtocol/2.48";
            XNamespace bup = "http://ixmerex.de/Noah/BaseUiProtocol/2.56";

            string enpElementName = "EnpActionStateConfig";

            if (version > 500)
            {
                enp = XNamespace.Get("http://ixmerex.de/Noah/Impedance/" + version);
            }
            if (version > 500)
            {
                enpElementName = "ImpedanceActionStateConfig";
            }

            XDocument emptyDoc = new XDocument(new XElement(enp + enpElementName,
                new XAttribute(XNamespace.Xmlns + "ap", ap),
                new XAttribute(XNamespace.Xmlns + "bup", bup),
                new XAttribute("convertedFromVersion", version.ToString())
                ));

            return emptyDoc;
        }

        /// <summary>
        /// Returns null both when there is no root and when the attribute is absent, so callers
        /// cannot tell those two cases apart.
        /// </summary>
        internal static string GetRootAttribute(this XDocument doc, string attributeName)
        {
            if (doc.Root == null)
                return null;
            var versionAttribute = doc.Root.Attribute(attributeName);
            return versionAttribute != null ? versionAttribute.Value : null;
        }

        /// <summary>
        /// Writes convertedFromDataStandard only when it is absent or empty, so the first recorded
        /// value survives: calling with "A" and then with "B" leaves "A".
        /// </summary>
        internal static void UpdateConvertedFromDataStandardAttribute(this XDocument doc, string attributeValue)
        {
            if (doc.Root == null)
                return;
            var convertedFromDataStandardAttribute = doc.Root.Attribute("convertedFromDataStandard");
            if (string.IsNullOrEmpty(convertedFromDataStandardAttribute != null ? convertedFromDataStandardAttribute.Value : null))
            {
                doc.Root.SetAttributeValue("convertedFromDataStandard", attributeValue);
            }
        }

        #endregion Methods
    }

    #region Converter

    internal class Converter501To500
    {
        internal byte[] Convert(byte[] publicData)
        {
            // Element lookups in the later steps match by local name only, so they find their
            // targets whatever namespace the elements end up in.
            XDocument publicDataDoc = XDocumentUtils.UpdateDefaultNamespace(XDocumentUtils.GetXDocument(publicData), "http://ixmerex.de/Noah/Impedance/5.00");

            // Deletion runs first, so the listed elements are gone before the source fold and the
            // enum mapping walk the tree.
            Delete501Elements(publicDataDoc);
            ComplexUpdates501Elements(publicDataDoc);
            Update501EnumValues(publicDataDoc);

            UpdateRootElementAttributes(publicDataDoc);
            UpdateRootNameSpaces(publicDataDoc);

            return XDocumentUtils.GetByteArray(publicDataDoc, SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Removes every element whose local name is in the list, at any depth and in any
        /// namespace, together with its content.
        /// </summary>
        private void Delete501Elements(XDocument doc)
        {
            foreach (string removeElementName in new string[] {"availableOtoscopeSourceList",
                "availableTympanometrySourceList",
                "otoscope",
                "overrideMidLevelTreshold",
                "pupilDistance",
                "deformationTreshold",
                "tipPressureDiameter",
                "selectedOtoscopeSource"})
            {
                doc.Descendants().Where(p => p.Name.LocalName == removeElementName).Remove();
            }
        }

        /// <summary>
        /// For each selectedTympanometrySource, the value of its last secondarySourceName
        /// descendant is copied into every leaf element named source under the same parent. With no
        /// secondarySourceName, nothing is overwritten. Example:
        /// &lt;parent&gt;&lt;source&gt;A&lt;/source&gt;&lt;selectedTympanometrySource&gt;&lt;secondarySourceName&gt;B&lt;/secondarySourceName&gt;&lt;/selectedTympanometrySource&gt;&lt;/parent&gt;
        /// ends as &lt;parent&gt;&lt;source&gt;B&lt;/source&gt;&lt;/parent&gt;.
        /// </summary>
        private void ComplexUpdates501Elements(XDocument doc)
        {
            //change selected tymp source
            foreach (XElement element in doc.Descendants().Where(e => e.Name.LocalName == "selectedTympanometrySource"))
            {
                String selectedSourceValue = null;
                foreach (XElement subElement in element.Descendants())
                {
                    if (subElement.Name.LocalName == "secondarySourceName")
                    {
                        selectedSourceValue = subElement.Value;
                    }
                }

                if (element.Parent != null)
                    foreach (XElement subElement in element.Parent.Descendants().Where(p => !p.HasElements))
                    {
                        if (subElement.Name.LocalName == "source" && selectedSourceValue != null)
                        {
                            subElement.SetValue(selectedSourceValue);
                        }
                    }
            }

            // The removal waits until the loop ends, so the lazily enumerated Descendants sequence
            // is not changed while it is being walked.
            doc.Descendants().Where(e => e.Name.LocalName == "selectedTympanometrySource").Remove();
        }

        /// <summary>
        /// Sets bodyWidth, bodyHeight and sessionName to 1920, 1080 and IMP, but only where those
        /// attributes already exist on the root; none are added.
        /// </summary>
        private void UpdateRootElementAttributes(XDocument doc)
        {
            if (doc.Root == null)
                return;
            foreach (XAttribute attribute in doc.Root.Attributes().ToList())
            {
                if (attribute.Name.LocalName.Equals("bodyWidth"))
                {
                    attribute.SetValue("1920");
                }
                else if (attribute.Name.LocalName.Equals("bodyHeight"))
                {
                    attribute.SetValue("1080");
                }
                else if (attribute.Name.LocalName.Equals("sessionName"))
                {
                    attribute.SetValue("IMP");
                }
            }
        }

        /// <summary>
        /// Drops only the root's own xmlns declaration; element names keep their namespace, and
        /// declarations on other elements stay as they are.
        /// </summary>
        private void UpdateRootNameSpaces(XDocument doc)
        {
            if (doc.Root == null)
                return;
            foreach (XAttribute attribute in doc.Root.Attributes().ToList())
            {
                if (attribute.Name.LocalName.Equals("xmlns"))
                {
                    attribute.Remove();
                }
            }
        }

        /// <summary>
        /// Values of degreeOfAdaptedFit or degreeOfAdaptedPressure that match a list entry exactly,
        /// case included, become ssiDegree, and other values are left alone. For example, a
        /// degreeOfAdaptedFit of otoscopeVcos becomes ssiDegree.
        /// </summary>
        private void Update501EnumValues(XDocument doc)
        {
            string[] updateElements = new string[] { "degreeOfAdaptedFit", "degreeOfAdaptedPressure" };
            string[] sourceValuesToUpdate = new string[] { "otoscopeNoahImage", "otoscopeVcos",
                "tympanometrySolidInstert", "tympanometrySolidInstertMulti", "tympanometryRealEar",
                "tympanometryRealEarMulti", "tymanometrySolidInstertNoahImage", "tymanometrySolidInstertNoahImageMulti",
                "tympanometryManualToMan", "tympanometrySolidInstertManualToMan" };

            foreach (var updateElementName in updateElements)
            {
                foreach (XElement element in doc.Descendants().Where(p => p.Name.LocalName == updateElementName))
                {
                    if (sourceValuesToUpdate.Contains(element.Value))
                    {
                        element.SetValue("ssiDegree");
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// After the namespace move, resets the existing root attributes to 1024, 768 and IMPV501, and
    /// gives each prompt element a speechPoint of 0[dB].
    /// </summary>
    internal class Converter500To501
    {
        internal byte[] Convert(byte[] publicData)
        {
            XDocument publicDataDoc = XDocumentUtils.UpdateDefaultNamespace(XDocumentUtils.GetXDocument(publicData), "http://ixmerex.de/Noah/Impedance/5.01");

            UpdateRootElementAttributes(publicDataDoc);
            ExtendSpeechPoints(publicDataDoc);

            byte[] public_data = XDocumentUtils.GetByteArray(publicDataDoc, SaveOptions.DisableFormatting);

            return public_data;
        }

        /// <summary>
        /// Appends a new speechPoint as the last child of each listed prompt element. An existing
        /// speechPoint is not looked for, so running this twice adds two.
        /// </summary>
        private void ExtendSpeechPoints(XDocument doc)
        {
            if (doc.Root == null)
                return;
            // Read after the namespace update, this is the default namespace the root declares by
            // then, so the new children match their renamed siblings whenever the root carries
            // such a declaration.
            XNamespace ns = doc.Root.GetDefaultNamespace();

            foreach (string currentParentElement in new string[] { "bobPrompt", "frequencySweepNoiseSpeechPrompt", "gapDetectionNoiseSpeechPrompt", "speechAudiometryNoiseSpeechPrompt" })
            {
                foreach (var element in doc.Descendants().Where(p => p.Name.LocalName == currentParentElement))
                {
                    if (element != null)
                        element.Add(new XElement(ns + "speechPoint", "0[dB]"));
                }
            }
        }

        private void UpdateRootElementAttributes(XDocument doc)
        {
            if (doc.Root == null)
                return;
            foreach (XAttribute attribute in doc.Root.Attributes().ToList())
            {
                if (attribute.Name.LocalName.Equals("bodyWidth"))
                {
                    attribute.SetValue("1024");
                }
                else if (attribute.Name.LocalName.Equals("bodyHeight"))
                {
                    attribute.SetValue("768");
                }
                else if (attribute.Name.LocalName.Equals("sessionName"))
                {
                    attribute.SetValue("IMPV501");
                }
            }
        }
    }
}
