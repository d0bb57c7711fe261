/*
 * Keeps one shared LocaleMapperConfig, built when the class is first used, and writes its tables
 * out as XML. The private constructor fills the per-locale symbol sets and the locale aliases.
 * CreateXML reads the shared instance, not any object passed in. Inside the localemapper root it
 * writes every mapping element first, then one symbols element per locale id, each holding one
 * symbol child per test type.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Privevex.Noah.CommonControls
{
    /// <summary>
    /// The single configuration LocaleMapper reads: the symbol set of each locale id (audiogramsymbols) and the
    /// locale ids that reuse another id's set (localemapping), filled by InitializeDefault.
    /// </summary>
    public partial class LocaleMapperConfig
    {
        /// <summary>
        /// The static initializer runs once, so InitializeDefault fills the tables a single time
        /// for the whole program.
        /// </summary>
        private static readonly LocaleMapperConfig instance = new LocaleMapperConfig();

        public static LocaleMapperConfig Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Keyed first by locale id and then by test type. readonly fixes only the dictionary
        /// reference, so code in this assembly can still add or replace entries.
        /// </summary>
        internal readonly Dictionary<int, Dictionary<ComplexTestType, CurveCurveMarkerInfo>> audiogramsymbols = new Dictionary<int, Dictionary<ComplexTestType, CurveCurveMarkerInfo>>();

        /// <summary>
        /// Maps an alias locale id to the locale id whose symbol set it reuses; CreateXML writes
        /// each pair as the lcid and to attributes.
        /// </summary>
        internal readonly Dictionary<int, int> localemapping = new Dictionary<int, int>();

        private LocaleMapperConfig()
        {
            InitializeDefault();
        }

        /// <summary>
        /// Writes the mappings and every locale's symbol set as XML.
        /// </summary>
        internal static void CreateXML(StreamWriter output)
        {
            // Disposing the writer flushes the XML. CloseOutput keeps its default of false, so the
            // StreamWriter stays open and the caller must close it.
            using (XmlWriter xml = XmlWriter.Create(output, new XmlWriterSettings { Indent = true }))
            {
                xml.WriteStartElement("localemapper");
                foreach (KeyValuePair<int, int> alias in Instance.localemapping)
                {
                    xml.WriteStartElement("mapping");
                    xml.WriteAttributeString("lcid", alias.Key.ToString());
                    xml.WriteAttributeString("to", alias.Value.ToString());
                    xml.WriteEndElement();
                }
                foreach (KeyValuePair<int, Dictionary<ComplexTestType, CurveCurveMarkerInfo>> locale in Instance.audiogramsymbols)
                {
                    xml.WriteStartElement("symbols");
                    xml.WriteAttributeString("lcid", locale.Key.ToString());
                    foreach (KeyValuePair<ComplexTestType, CurveCurveMarkerInfo> symbol in locale.Value)
                    {
                        xml.WriteStartElement("symbol");
                        xml.WriteAttributeString("test", symbol.Key.ToString());
                        xml.WriteAttributeString("marker", symbol.Value.marker.ToString());
                        xml.WriteAttributeString("curve", symbol.Value.DrawCurve.ToString());
                        xml.WriteAttributeString("forcedrightcurvelinesame", symbol.Value.ForcedRightCurveLineSame.ToString());
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
        }
    }
}
