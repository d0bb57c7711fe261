/*
 * Reads one string from a locale-specific .resx file embedded as a raw stream in an assembly's
 * resources. GetEmbeddedResource picks the assembly, opens its ".g" resource set and asks
 * GetResxFile for the entry name that matches the culture ID. If that entry is absent, it falls
 * back to the en-us entry name. It then parses the entry as XML to find the data element whose
 * name attribute equals the requested ID. GetResxFile maps several LCIDs onto a shared file and
 * sends any unlisted LCID to the neutral localeresources.resx.
 */
using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Xml.Linq;
using System.Resources;
using System.Linq;
using System.Windows;

namespace Privevex.Noah.CommonControls
{
    public class LocaleResourceReader
    {
        /// <summary>
        /// Returns the trimmed text of the value child of the first data element named resourceId,
        /// or an empty string when no such element or value exists. cultureId selects both the
        /// culture for the resource set and the .resx entry name.
        /// </summary>
        public static string GetEmbeddedResource(string resourceId, int cultureId, System.Reflection.Assembly executingAssembly)
        {
            string resVaule = "";

            // CultureInfo(int) throws for an LCID the system does not recognise, before any
            // assembly is loaded.
            System.Globalization.CultureInfo uiCulture = new System.Globalization.CultureInfo(cultureId);

            System.Reflection.Assembly CurrAssembly;

            // With no assembly given, a fixed DLL name is resolved in the directory of the
            // assembly containing this code; AssemblyName.GetAssemblyName throws if that file is
            // not there.
            if (executingAssembly == null)
            {
                string DLLnameUIModule = "AudiogramModuleControlsLibrary.dll";
                string CurAssemPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), DLLnameUIModule);
                AssemblyName ANParent = AssemblyName.GetAssemblyName(CurAssemPath);

                CurrAssembly = Assembly.Load(ANParent);
            }
            else
            {
                CurrAssembly = executingAssembly;
            }
            if (null == CurrAssembly) return string.Empty;

            // WPF places compiled resources in a resource named after the assembly with ".g"
            // appended, and the .resx files sit there as streams keyed by their relative path.
            string resName = CurrAssembly.GetName().Name + ".g";
            ResourceManager rm = new ResourceManager(resName, CurrAssembly);
            // createIfNotExists and tryParents are both true, so a culture without its own
            // resource set falls back through parent cultures to the neutral resources.
            ResourceSet resourceSet = rm.GetResourceSet(uiCulture, true, true);
            string sExt = GetResxFile(cultureId);
            Stream s = null;

            // Scans every entry and compares the key string with ==, so the match must be exact
            // and case-sensitive.
            foreach (DictionaryEntry entry in resourceSet)
            {
                if (entry.Key.ToString() == sExt)
                {
                    s = (Stream)entry.Value;

                }
            }
            if (s == null)
            {
                // 1033 equals 0x409, so this second pass looks for the en-us file name that
                // GetResxFile returns for that case.
                sExt = GetResxFile(1033);

                foreach (DictionaryEntry entry in resourceSet)
                {
                    if (entry.Key.ToString() == sExt)
                    {
                        s = (Stream)entry.Value;

                    }
                }
            }

            using (System.IO.StreamReader reader = new System.IO.StreamReader(s))
            {
                string result = reader.ReadToEnd();

                XDocument doc = XDocument.Parse(result);
                // Only data elements that carry a name attribute are considered; when several
                // match, First below takes the earliest in document order.
                var list = doc.Descendants("data")
                 .Where(e => e.Attribute("name") != null && e.Attribute("name").Value == resourceId).ToList();

                if (list.Count > 0)
                {
                    var element = list.First();
                    if (element != null)
                    {
                        var valueElement = element.Element("value");
                        if (valueElement != null)
                        {
                            // Trimming removes the whitespace and line breaks that commonly
                            // surround the value text inside the XML element.
                            resVaule = valueElement.Value.Trim();
                        }
                        return resVaule;
                    }
                }
            }
            return resVaule;
        }



        /// <summary>
        /// Maps an LCID to the path of its .resx entry inside the resource set. Regional variants
        /// that share a language file fall through to one case; for example, 0x807 returns the
        /// de-de path. Any LCID not listed, including 0, returns the neutral path with no culture
        /// suffix.
        /// </summary>
        private static string GetResxFile(int cultureId)
        {
            string sExt;
            switch (cultureId)
            {
                case 0x804:   //chinese
                    sExt = "localeresources/localeresources.zh-cn.resx";
                    break;
                case 0x404:     //chinees taiwan
                    sExt = "localeresources/localeresources.zh-tw.resx";
                    break;
                case 0x406:		//danish
                    sExt = "localeresources/localeresources.da-dk.resx";
                    break;
                case 0x413:		//dutch
                    sExt = "localeresources/localeresources.nl-nl.resx";
                    break;
                case 0xc09:		//english australia
                    sExt = "localeresources/localeresources.en-au.resx";
                    break;
                case 0x1009:		//english can
                    sExt = "localeresources/localeresources.en-ca.resx";
                    break;
                case 0x809:		//english great britain
                    sExt = "localeresources/localeresources.en-gb.resx";
                    break;
                case 0x409:		//english usa
                    sExt = "localeresources/localeresources.en-us.resx";
                    break;
                case 0x1409:		//english nz
                    sExt = "localeresources/localeresources.en-nz.resx";
                    break;
                case 0x40b:		//finnish
                    sExt = "localeresources/localeresources.fi-fi.resx";
                    break;
                case 0xc0c:		//french CAN
                    // The key is compared with ==, which is case-sensitive, so this name is
                    // lower-case to match the stored key.
                    sExt = "localeresources/localeresources.fr-ca.resx";
                    break;
                case 0x40c:		//french 
                case 0x100c:	//french luxembourg
                    sExt = "localeresources/localeresources.fr-fr.resx";
                    break;
                case 0x407:		//german ger
                case 0x807:		//german switzerland
                    sExt = "localeresources/localeresources.de-de.resx";
                    break;
                case 0x40e:		//hungarian
                    sExt = "localeresources/localeresources.hu-hu.resx";
                    break;
                case 0x410:		//italian
                case 0x810:		//italian switzerland
                    sExt = "localeresources/localeresources.it-it.resx";
                    break;
                case 0x411:		//japanese
                    sExt = "localeresources/localeresources.ja-jp.resx";
                    break;
                case 0x414:		//norwegian
                    sExt = "localeresources/localeresources.nb-no.resx";
                    break;
                case 0x415:		//polnish
                    sExt = "localeresources/localeresources.pl-pl.resx";
                    break;
                case 0x816:		//portuguese
                case 0x416:		//portuguese brazil
                    sExt = "localeresources/localeresources.pt-pt.resx";
                    break;
                case 0x419:		//russian
                    sExt = "localeresources/localeresources.ru-ru.resx";
                    break;
                case 0x41b:		//slovak
                    sExt = "localeresources/localeresources.sk-sk.resx";
                    break;
                case 0xc0a:		//spanish
                case 0x40a:		//spanish traditional sort
                    sExt = "localeresources/localeresources.es-es.resx";
                    break;
                case 0x41d:		//swedish
                    sExt = "localeresources/localeresources.sv-se.resx";
                    break;
                case 0x412:		//korean
                    sExt = "localeresources/localeresources.ko-kr.resx";
                    break;
                case 0x427:		//lithuanian
                    sExt = "localeresources/localeresources.lt-lt.resx";
                    break;
                case 0x41f:		//turkish
                    sExt = "localeresources/localeresources.tr-tr.resx";
                    break;
                default:
                    sExt = "localeresources/localeresources.resx";
                    break;

            }
            return sExt;
        }





    }
}
