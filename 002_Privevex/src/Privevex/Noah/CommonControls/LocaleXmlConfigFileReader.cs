/*
 * Holds per-language audiogram settings keyed by language code identifier (LCID): curve marker
 * symbols, parent-language aliases, and controls, module and pure-tone configurations. ReadXML
 * takes an XML node and an optional lcidOnly filter, while private helpers map node lists or
 * single nodes to those configuration objects.
 */
using System.Collections.Generic;
using System.Xml;
using Privevex.Noah.CommonControls.Audiogram.PTATest;

namespace Privevex.Noah.CommonControls
{
    internal class LocaleXmlConfigFileReader
    {
        //// contains the lcid - markername - curvemark visualisation key value pairs.
        public Dictionary<int, Dictionary<ComplexTestType, CurveCurveMarkerInfo>> audiogramsymbols;

        /// <summary>
        /// Maps the LCID of a language to its parent language (e.g. 
        /// Portugues (Brazil) --> Portugues (Portugal)
        /// )
        /// </summary>
        public Dictionary<int, int> localemapping;

        /// <summary>
        /// This dictionary contains the controls configuration information for every language code (LCID)
        /// </summary>
        public readonly Dictionary<int, AudiogramControlsCnf> ControlsCnfDic;

        /// <summary>
        /// contains the lcid - AudiogramModuleCnf key value pairs.
        /// </summary>
        public readonly Dictionary<int, AudiogramModuleCnf> ModuleCnfDic;

        /// <summary>
        /// contains the lcid - AudiogramPTACnf key value pairs.
        /// </summary>
        public readonly Dictionary<int, AudiogramPTACnf> PTACnfDic;

        /// <summary>
        /// Returns true for any function name, node name and value; none of the three strings is
        /// inspected.
        /// </summary>
        private bool GetBool(string Fct, string Node, string Val)
        {
            return true;
        }

        /// <summary>
        /// Returns null for any node list, so no alias table comes back from it.
        /// </summary>
        private Dictionary<int, int> GetMappingAliases(XmlNodeList nodes)
        {
            return null;
        }

        private List<int> GetDefinedLcids(XmlNodeList nodes)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any single LCID node, like the other per-LCID readers below.
        /// </summary>
        private Dictionary<ComplexTestType, CurveCurveMarkerInfo> GetMapping4Lcid(XmlNode node)
        {
            return null;
        }

        private AudiogramControlsCnf GetControlsCnf4Lcid(XmlNode node)
        {
            return null;
        }

        private AudiogramModuleCnf GetModuleCnf4Lcid(XmlNode node)
        {
            return null;
        }

        private AudiogramPTACnf GetPTACnf4Lcid(XmlNode node)
        {
            return null;
        }

        private TestTypeSettingsModel ReadXMLTestTypeSettingsModel(XmlNode TestTypeSettingsModelNode)
        {
            return null;
        }

        /// <summary>
        /// Returns null regardless of the node passed.
        /// </summary>
        private GraphSettingsModel ReadXMLGraphSettingsModel(XmlNode GraphSettingsModel)
        {
            return null;
        }

        private GraphSettingsModel ReadXMLPureToneGraphSettings(XmlNode PureToneGraphSettingsNode)
        {
            return null;
        }

        private GraphSettingsModel ReadXMLSpeechGraphSettings(XmlNode PureToneGraphSettingsNode)
        {
            return null;
        }

        private AudiogramChartSettingsModel ReadXMLAudiogramChartSettingsModel(XmlNode AudiogramChartSettingsModelNode)
        {
            return null;
        }


        /// <summary>
        /// Returns null whatever node is passed.
        /// </summary>
        private AudiogramControlsCnf ReadXMLControlsCnf(XmlNode Node)
        {
            return null;
        }

        private AudiogramModuleCnf ReadXMLModuleCnf(XmlNode Node)
        {
            return null;
        }

        private AudiogramPTACnf ReadXMLPTACnf(XmlNode Node)
        {
            return null;
        }

        /// <summary>
        /// lcidOnly defaults to -1; the body is empty, so a call leaves every dictionary field as
        /// it was.
        /// </summary>
        internal void ReadXML(XmlNode node, int lcidOnly = -1)
        {
        }

        /// <summary>
        /// The constructor assigns no fields, and the readonly dictionaries have no initializers,
        /// so all five dictionary fields are null after construction.
        /// </summary>
        public LocaleXmlConfigFileReader()
        {
        }
    }
}
