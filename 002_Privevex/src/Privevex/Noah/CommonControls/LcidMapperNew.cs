using System;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Privevex.Noah.CommonControls
{

    /// <summary>
    /// This is a container class for the lcidsymbols xml file.
    /// It contains the Language Code Identifier (e.g. 1031 == German) and a listoff mapping of
    /// idte*, idtc* and other Markers that are used in this testing regions language.
    /// </summary>
    [Serializable]
    public class LcidMapperNew
    {
        /// <summary>
        /// Serialized as the "lcid" attribute on the element, not as a child element, so the XML
        /// file must use that exact lowercase attribute name.
        /// </summary>
        [XmlAttribute(AttributeName = "lcid")]
        public int lcid;
        public List<TestTypeSettingsModel> symbols;
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build this type while reading
        /// the file.
        /// </summary>
        public LcidMapperNew()
        {

        }
    }
}
