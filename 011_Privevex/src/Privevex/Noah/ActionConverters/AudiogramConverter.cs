/*
 * Converts XML payloads of data type 1 between formats 500 and 502 by editing a parsed XDocument
 * in place. Audiogram.ConvertData checks the input and picks a direction. Each converter then
 * parses the bytes, resets the default namespace, applies its edits to that one document and
 * serializes it without formatting. The 500-to-502 path rewrites root version attributes and
 * appends a zero AdditionalStimulusLevel to speech point elements. The 502-to-500 path folds each
 * Stimulus block's values into its parent point, deletes 502-only elements, maps listed Transducer
 * and MeasurementPosition values to one value, and rewrites root attributes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Privevex.Noah.ActionConverters.Utility;

namespace Privevex.Noah.ActionConverters
{
    /// <summary>
    /// Entry point for data type 1; callers get null both for empty input and for a format pair it
    /// does not handle, so a null result alone does not tell those cases apart.
    /// </summary>
    public class Audiogram
    {
        /// <summary>
        /// Converts XDoc from 500 to 502 and vice versa based on the fromFormat and toFormat.
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="fromFormat"></param>
        /// <param name="toFormat"></param>
        /// <param name="publicData"></param>
        /// <returns></returns>
        public static byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] publicData)
        {
            // Only data type 1 is accepted; any other value throws rather than returning null,
            // unlike the empty-input and unsupported-pair cases below.
            if (dataType != 1)
            {
                throw new System.ArgumentOutOfRangeException(string.Format("Wrong dataType stored: {0}", dataType));
            }

            // Null or empty payloads yield null without any parsing.
            if (publicData == null || publicData.Length == 0)
            {
                return null;
            }

            // The source side is tested through Utils.IsOfDataFormat while the target must equal
            // the exact code, so only a target of 502 can reach this branch.
            if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) &&
                toFormat == 502)
            {
                Converter500To502 clc = new Converter500To502();
                return clc.Convert(publicData);
            }

            if (Utils.IsOfDataFormat(fromFormat, 502) &&
                toFormat == NoahDataFormats.Format_500)
            {
                Converter502To500 clc = new Converter502To500();
                return clc.Convert(publicData);
            }

            // Any pair not matched by the two branches above returns null.
            return null;
        }
    }

    /// <summary>
    /// Upgrades a payload to 502: namespace reset, root attribute rewrite, then speech point
    /// extension, all on the same document before serializing.
    /// </summary>
    internal class Converter500To502
    {
        /// <summary>
        /// Converts The input XDoc(byte array) to 502 and returns the byte arary.
        /// </summary>
        /// <param name="publicData"></param>
        /// <returns></returns>
        internal byte[] Convert(byte[] publicData)
        {
            // The namespace is reset first because the elements added by ExtendSpeechPoints take
            // the root's default namespace as it stands after this call.
            XDocument doc = XDocumentUtils.UpdateDefaultNamespace(XDocumentUtils.GetXDocument(publicData), Privevex.Noah.ActionConverters.Resources.NameSpace502);
            UpdateRootElementAttributes(doc);
            ExtendSpeechPoints(doc);

            return XDocumentUtils.GetByteArray(doc, SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Extend SpeechPoints stimulus element by adding one more element as <AdditionalStimulus>0</AdditionalStimulus>.
        /// </summary>
        /// <param name="doc"></param>
        private void ExtendSpeechPoints(XDocument doc)
        {
            // A document without a root is serialized back as parsed.
            if (doc.Root == null)
            { return; }
            XNamespace currentNamespace = doc.Root.GetDefaultNamespace();

            // Only elements with these three local names gain the extra child; matching ignores
            // the namespace, so it works regardless of the namespace set above.
            var currentElementList = new string[] { Resources.MCLSPLElement, Resources.UCLSPLElement, Resources.WUELSPLElement };
            foreach (var currentParentElement in currentElementList)
            {
                foreach (XElement item in doc.Descendants().Where(p => p.Name.LocalName == currentParentElement))
                {
                    if (item != null)
                    {
                        // The child is appended last with text 0, once per matching element; an
                        // element that already has one ends up with a second.
                        item.Add(new XElement(currentNamespace + Resources.AdditionalStimulusLevel, "0"));
                    }
                }
            }
        }

        /// <summary>
        /// Updates the Root Elements attributes
        /// </summary>
        /// <param name="doc"></param>

        private void UpdateRootElementAttributes(XDocument doc)
        {
            if (doc.Root == null)
            { return; }
            // ToList snapshots the attributes before any SetValue; matching is by local name only,
            // so a prefixed attribute with the same local name is rewritten too, and attributes
            // with other names stay unchanged.
            foreach (var att in doc.Root.Attributes().ToList())
            {
                if (att.Name.LocalName.Equals(Resources.StandardVersion))
                {
                    att.SetValue(Resources.Standard502Version);
                }
                else if (att.Name.LocalName.Equals(Resources.SchemaLocation))
                {
                    att.SetValue(Resources.SchemaLocation502);
                }
                else if (att.Name.LocalName.Equals(Resources.vendorExtension))
                {
                    att.SetValue(Resources.vendorExtension502);
                }
            }
        }
    }

    /// <summary>
    /// Steps are order dependent: the Stimulus blocks are folded into their parents first, then
    /// 502-only elements are deleted, then enum values, root attributes and namespace declarations
    /// are rewritten.
    /// </summary>
    internal class Converter502To500
    {
        /// <summary>
        /// Maps a Stimulus parent's local name to the status element used both as the anchor for
        /// inserting MaskingLevel and as the target of the additional status; the three tone-style
        /// point types share one status name.
        /// </summary>
        private readonly Dictionary<string, string> _statusNameDictionary;

        public Converter502To500()
        {
            _statusNameDictionary = new Dictionary<string, string>
            {
                { Resources.TonePoints, Resources.TonePointStatus },
                { Resources.UCLPoints, Resources.TonePointStatus },
                { Resources.MCLPoints, Resources.TonePointStatus },
                { Resources.SpeechDiscriminationPoints, Resources.SpeechDiscriminationPointStatus },
                { Resources.SpeechReceptionPoints, Resources.SpeechReceptionPointStatus }
            };
        }

        internal byte[] Convert(byte[] publicData)
        {
            XDocument doc = XDocumentUtils.UpdateDefaultNamespace(XDocumentUtils.GetXDocument(publicData), Privevex.Noah.ActionConverters.Resources.NameSpace500);
            // ComplexUpdates502Elements must run before Delete502Elements, because it reads the
            // AdditionalStimulusLevel values that the deletion removes.
            ComplexUpdates502Elements(doc);
            Delete502Elements(doc);
            Update502EnumValues(doc);
            UpdateRootElementAttributes(doc);
            UpdateRootNameSpaces(doc);

            return XDocumentUtils.GetByteArray(doc, SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Deletes all the 502 elements.
        /// </summary>
        /// <param name="doc"></param>
        private void Delete502Elements(XDocument doc)
        {
            var removeElementList = new string[] { Resources.InformationCovering, Resources.DistortionToleranceThreshold, 
            Resources.SRTwithCompetingSpeechTop, Resources.SRTwithCompetingSpeechBottom, Resources.SpectralDegreeOfFreedom, 
            Resources.MCL, Resources.UCL, Resources.AdditionalStimulusLevel };

            foreach (var removeElementName in removeElementList)
            {
                // Matches by local name at any depth; Extensions.Remove copies the matches into a
                // list before removing them, so the removals do not disturb the enumeration.
                doc.Descendants().Where(p => p.Name.LocalName == removeElementName).Remove();
            }
        }

        private void ComplexUpdates502Elements(XDocument doc)
        {
            // Each Stimulus element's descendants are scanned; if a name occurs more than once the
            // last value wins, and a name that is not found leaves its property null.
            foreach (var stimulusElement in doc.Descendants().Where(e => e.Name.LocalName == Resources.Stimulus))
            {
                //Add the additional stimulus elements

                AdditionalMaskingPoint additionalMaskingPoint = new AdditionalMaskingPoint();
                foreach (var additionalMaskingPointElement in stimulusElement.Descendants())
                {
                    if (additionalMaskingPointElement.Name.LocalName == Resources.AdditionalStimulusLevel)
                    {
                        additionalMaskingPoint.AdditionalStimulusLevel = additionalMaskingPointElement.Value;
                    }

                    if (additionalMaskingPointElement.Name.LocalName == Resources.AdditionalMaskingLevel)
                    {
                        additionalMaskingPoint.AdditionalMaskingLevel = additionalMaskingPointElement.Value;
                    }

                    if (additionalMaskingPointElement.Name.LocalName == Resources.AdditionalMaskingPointStatus)
                    {
                        additionalMaskingPoint.AdditionalMaskingPointStatus = additionalMaskingPointElement.Value;
                    }
                }

                AddorUpdateAdditionalMaskingData(stimulusElement, additionalMaskingPoint);
            }

            // The Stimulus elements are removed only after every block has been folded into its
            // parent.
            Extensions.Remove(from p in doc.Descendants() where p.Name.LocalName == Resources.Stimulus select p);
        }

        /// <summary>
        /// Folds one Stimulus block into its parent point. For example, a Stimulus under a
        /// TonePoints-keyed parent holding levels 40 and 55 sets the parent's StimulusLevel to 40
        /// and its MaskingLevel to 55, inserting MaskingLevel before the status element if it was
        /// absent.
        /// </summary>
        private void AddorUpdateAdditionalMaskingData(XElement element, AdditionalMaskingPoint additionalMaskingPoint)
        {
            if (element.Parent == null)
            { return; }

            string statusTargetElement;
            var currentElement = element.Parent.Name.LocalName;
            // TryGetValue leaves statusTargetElement null for unlisted parents; comparing a local
            // name with null never matches, so neither the status anchor nor the status update
            // applies.
            _statusNameDictionary.TryGetValue(currentElement, out statusTargetElement);

            // Descendants returns a lazy sequence, so the ToList branch runs and later lookups
            // search a snapshot of every element below the parent, including those inside the
            // Stimulus block; elements inserted below are not in it.
            var siblingElements = (element.Parent.Descendants() as IList<XElement>) ?? element.Parent.Descendants().ToList();

            // SingleOrDefault throws InvalidOperationException if the parent holds more than one
            // StimulusLevel at any depth.
            var stimulusAdditional = siblingElements.SingleOrDefault(x => x.Name.LocalName == Resources.StimulusLevel);

            if (stimulusAdditional != null)
            {
                stimulusAdditional.SetValue(additionalMaskingPoint.AdditionalStimulusLevel);
            }

            var additionalMasking = siblingElements.SingleOrDefault(x => x.Name.LocalName == Resources.MaskingLevel);

            if (additionalMasking != null)
            {
                // A Stimulus block without AdditionalMaskingLevel removes the parent's existing
                // MaskingLevel rather than leaving it.
                if (additionalMaskingPoint.AdditionalMaskingLevel != null)
                {
                    additionalMasking.SetValue(additionalMaskingPoint.AdditionalMaskingLevel);
                }
                else
                {
                    additionalMasking.Remove();
                }
            }
            else
            {
                // With no MaskingLevel present, the new one goes before the status element,
                // otherwise after SNR, otherwise after StimulusLevel; if none of these exist,
                // nothing is added. Its content is the additional masking level, or empty when
                // that is null.
                var prevSibling = siblingElements.FirstOrDefault(i => i.Name.LocalName == statusTargetElement);
                if (prevSibling != null)
                {
                    // The inserted element takes the Stimulus element's default namespace.
                    prevSibling.AddBeforeSelf(new XElement(element.GetDefaultNamespace() + Resources.MaskingLevel, additionalMaskingPoint.AdditionalMaskingLevel));
                }
                else
                {
                    var nextSibling = siblingElements.FirstOrDefault(i => i.Name.LocalName == Resources.SNR);
                    if (nextSibling != null)
                    {
                        nextSibling.AddAfterSelf(new XElement(element.GetDefaultNamespace() + Resources.MaskingLevel, additionalMaskingPoint.AdditionalMaskingLevel));
                    }
                    else
                    {
                        nextSibling = siblingElements.FirstOrDefault(i => i.Name.LocalName == Resources.StimulusLevel);
                        if (nextSibling != null)
                        {
                            nextSibling.AddAfterSelf(new XElement(element.GetDefaultNamespace() + Resources.MaskingLevel, additionalMaskingPoint.AdditionalMaskingLevel));
                        }
                    }
                }
            }

            var status = siblingElements.SingleOrDefault(x => x.Name.LocalName == statusTargetElement);
            if (status != null)
            {
                // A missing additional status keeps the parent's existing status value.
                if (additionalMaskingPoint.AdditionalMaskingPointStatus != null)
                {
                    status.SetValue(additionalMaskingPoint.AdditionalMaskingPointStatus);
                }
            }
        }

        /// <summary>
        /// Updates the Root Elements attributes
        /// </summary>
        /// <param name="doc"></param>
        private void UpdateRootElementAttributes(XDocument doc)
        {
            if (doc.Root == null)
            { return; }
            // Mirrors the 500-to-502 rewrite with the 500 values: matching by local name over a
            // snapshot, with at most one replacement per attribute.
            foreach (var att in doc.Root.Attributes().ToList())
            {
                if (att.Name.LocalName.Equals(Resources.StandardVersion))
                {
                    att.SetValue(Resources.Standard500Version);
                }
                else if (att.Name.LocalName.Equals(Resources.SchemaLocation))
                {
                    att.SetValue(Resources.SchemaLocation500);
                }
                else if (att.Name.LocalName.Equals(Resources.vendorExtension))
                {
                    att.SetValue(Resources.vendorExtension500);
                }
            }
        }

        private void UpdateRootNameSpaces(XDocument doc)
        {
            if (doc.Root == null)
            { return; }
            foreach (var att in doc.Root.Attributes().ToList())
            {
                // Removes any root attribute whose local name equals the NameSpace502 resource,
                // such as a prefixed declaration with that name; the default namespace is handled
                // by UpdateDefaultNamespace in Convert.
                if (att.Name.LocalName.Equals(Resources.NameSpace502))
                {
                    att.Remove();
                }
            }
        }

        private void Update502EnumValues(XDocument doc)
        {
            var elementUpdateList = new string[] { Resources.Transducer, Resources.MeasurementPosition };
            var enumNeedsConversion = new string[] { Resources.Tuk1Speaker, Resources.Tuk2Speaker, Resources.CcSource, Resources.WinEarPhone, Resources.DinEarPhone, Resources.WinInsert, Resources.DinInsert, Resources.Sail56a, Resources.BoneVibrator, Resources.TuCanalMic };
            foreach (var updateElementName in elementUpdateList)
            {
                foreach (var updateElement in doc.Descendants().Where(p => p.Name.LocalName == updateElementName))
                {
                    // Only exact, case-sensitive matches of the whole element text against the
                    // listed values are replaced with the HATSElement value; all other values are
                    // kept.
                    if (enumNeedsConversion.Contains(updateElement.Value))
                    {
                        updateElement.SetValue(Resources.HATSElement);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Values gathered from one Stimulus block; a null property means that element was not found.
    /// </summary>
    internal class AdditionalMaskingPoint
    {
        public string AdditionalStimulusLevel { get; set; }
        public string AdditionalMaskingLevel { get; set; }
        public string AdditionalMaskingPointStatus { get; set; }
    }
}
