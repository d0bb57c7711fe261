/*
 * Converts the public section of Hit and Rem measurement data between Noah data formats and
 * returns the result as a new byte array. Binary formats 100 and 200 are copied byte for byte into
 * each other. A binary blob bound for format 500 is decoded through a BlobReader into a data
 * object, which NoahXmlWriter then writes out as an XML document. Format 500 XML is parsed with
 * XmlDocument, its root node is found through a namespace manager, and it is decoded into the same
 * kind of object and written back with a BlobWriter. Rem also hands the 500/501 pairs to separate
 * converter objects, and an unsupported dataType throws while null or empty input and unhandled
 * format pairs return null.
 */
using System;
using System.IO;
using Privevex.Noah.ActionConverters.Utility;
using System.Xml;
using NoahActionConverters.RemHit;

namespace Privevex.Noah.ActionConverters.RemHit
{
  /// <summary>
  /// Handles data types 5 and 6; format 100 and 200 input are both read with the HitData200 layout,
  /// so the two binary formats are treated as the same here.
  /// </summary>
  public class Hit
  {

    /// <summary>
    /// Converts the data from one format to another in a new array.
    /// </summary>
    /// <param name="dataType">Type of the data.</param>
    /// <param name="fromFormat">From format.</param>
    /// <param name="toFormat">To format.</param>
    /// <param name="publicData">The public data.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">dataType</exception>
    public static byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] publicData)
    {
      // The dataType check runs before the null test, so an unsupported type throws even when
      // publicData is empty.
      if (dataType != 5
        && dataType != 6)
      {
        throw new ArgumentOutOfRangeException(String.Format("The method 'Hit.ConvertData()' does not support the dataType {0}.", dataType));
      }

      // Null or zero-length input returns null for every format pair, before any parsing is
      // attempted.
      if (publicData == null
        || publicData.Length == 0)
      {
        return null;
      }

      //  These two is an exact copy
      if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_100) == true && toFormat == NoahDataFormats.Format_200)
      {
        // Clone gives the caller a new array, so changing the result does not touch publicData.
        return (byte[])publicData.Clone();
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_200) == true && toFormat == NoahDataFormats.Format_100)
      {
        return (byte[])publicData.Clone();
      }
      else if ((Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_100) == true) || (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_200) == true))
      {
        // When the source is 100 or 200 but toFormat is not 500, this block does nothing and
        // control falls through to the format 500 checks below.
        if (toFormat == NoahDataFormats.Format_500)
        {
          using (BlobReader reader = new BlobReader(new MemoryStream(publicData)))
          {
            // Both binary formats decode through HitData200, matching the byte-for-byte copies
            // between 100 and 200 above.
            RemHit200.HitData200 hitdata = new RemHit200.HitData200();
            hitdata.Decode(reader);

            using (MemoryStream memStrm = new MemoryStream())
            {
              //  Get the public section data with Noah XML form
              using (NoahXmlWriter w = new NoahXmlWriter(memStrm))
              {
                // The namespace and the format, copy and original-format attributes must be
                // written before hitdata.Encode adds child elements, because an XML writer cannot
                // add attributes to an element once its content has started.
                w.WriteStartDocument();
                w.WriteStartElement(RemHit200.Xml500.ROOT_NODE);
                w.WriteNS("xfd", RemHit200.Xml500.NSURI_500);
                w.WriteAttributeString(RemHit200.Xml500.ATTR_FORMAT, NoahDataFormats.Format_500);
                w.WriteAttributeString(RemHit200.Xml500.ATTR_COPY, false);
                w.WriteAttributeString(RemHit200.Xml500.ATTR_ORIGFORMAT, fromFormat);

                hitdata.Encode(w);

                w.WriteEndElement();
                w.WriteEndDocument();
                // The writer is closed, and then disposed, before ToArray below, so everything it
                // produced is already in memStrm.
                w.Close();

              }

              return memStrm.ToArray();
            }
          }
        }
      }

      // Format 500 XML is turned back into binary; targets 100 and 200 produce identical bytes
      // because both branches use HitData200.
      if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) == true
        && toFormat == NoahDataFormats.Format_100)
      {
        RemHit200.HitData200 hitdata = new RemHit200.HitData200();

        using (System.IO.MemoryStream memStrm = new System.IO.MemoryStream(publicData))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(memStrm);
            //  Create node accessor to deal with name spaces
          var nsmgr = new XmlNamespaceManager(doc.NameTable);
          nsmgr.AddNamespace("xfd", RemHit200.Xml500.NSURI_500);
          System.Xml.XmlNode data_node = doc.SelectSingleNode(RemHit200.Xml500.ROOT_NODE, nsmgr);

          // A missing root node is only logged; Decode still receives the null node, and the
          // binary written below reflects whatever hitdata holds after that call.
          if (data_node == null)
          {
            log4net.Log.log.WarnFormat("Conversion Problem: data format type(0x0064), file type(0x{0:X4}), from format(0x{1:X4}), to format(0x{2:X4}), no data node present!", dataType, fromFormat, toFormat);
          }

          // hitdata is filled while doc and nsmgr are in scope, and the binary output is built
          // afterwards in a separate stream.
          hitdata.Decode(data_node, nsmgr);
        }
        
        using (System.IO.MemoryStream memStrm = new System.IO.MemoryStream())
        {
          using (BlobWriter bw = new BlobWriter(memStrm))
          {
            hitdata.Encode(bw);
          }
          // ToArray is read after the BlobWriter block ends, so all its writes are in the stream;
          // MemoryStream.ToArray still returns the data even if disposing the writer closed the
          // stream.
          return memStrm.ToArray();
        }
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) == true
        && toFormat == NoahDataFormats.Format_200)
      {
        // Same steps as the format 100 branch above; both targets share HitData200 and so yield
        // the same bytes.
        RemHit200.HitData200 hitdata = new RemHit200.HitData200();

        using (System.IO.MemoryStream memStrm = new System.IO.MemoryStream(publicData))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(memStrm);
            //  Create node accessor to deal with name spaces
          var nsmgr = new XmlNamespaceManager(doc.NameTable);
          nsmgr.AddNamespace("xfd", RemHit200.Xml500.NSURI_500);
          System.Xml.XmlNode data_node = doc.SelectSingleNode(RemHit200.Xml500.ROOT_NODE, nsmgr);

          if (data_node == null)
          {
            log4net.Log.log.WarnFormat("Conversion Problem: data format type(0x0064), file type(0x{0:X4}), from format(0x{1:X4}), to format(0x{2:X4}), no data node present!", dataType, fromFormat, toFormat);
          }

          hitdata.Decode(data_node, nsmgr);
        }

        using (System.IO.MemoryStream memStrm = new System.IO.MemoryStream())
        {
          using (BlobWriter bw = new BlobWriter(memStrm))
          {
            hitdata.Encode(bw);
          }
          return memStrm.ToArray();
        }
      }
      else
      {
        // Any other pair returns null rather than throwing.
        return null;
      }
    }
  }


  /// <summary>
  /// Handles data types 3 and 4; unlike Hit, formats 100 and 200 are decoded with separate
  /// RemData100 and RemData200 classes and their own Xml500 names, and the 500/501 pairs are also
  /// supported.
  /// </summary>
  public class Rem
  {

    /// <summary>
    /// Converts the data from one format to another in a new array.
    /// </summary>
    /// <param name="dataType">Type of the data.</param>
    /// <param name="fromFormat">From format.</param>
    /// <param name="toFormat">To format.</param>
    /// <param name="publicData">The public data.</param>
    /// <exception cref="System.ArgumentOutOfRangeException">dataType</exception>
    public static byte[] ConvertData(short dataType, short fromFormat, short toFormat, byte[] publicData)
    {
      if (dataType != 3
        && dataType != 4)
      {
        throw new ArgumentOutOfRangeException(String.Format("The method 'Rem.ConvertData()' does not support the dataType {0}.", dataType));
      }

      if (publicData == null
        || publicData.Length == 0)
      {
        return null;
      }

      //  These two is an exact copy
      if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_100) == true && toFormat == NoahDataFormats.Format_200)
      {
        return (byte[])publicData.Clone();
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_200) == true && toFormat == NoahDataFormats.Format_100)
      {
        return (byte[])publicData.Clone();
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_100) == true && toFormat == NoahDataFormats.Format_500)
      {
        // Format 100 input uses the RemHit100 layout and takes the root name, namespace and
        // attribute names from RemHit100.Xml500 rather than RemHit200.Xml500.
        using (BlobReader reader = new BlobReader(new MemoryStream(publicData)))
        {
          RemHit100.RemData100 remdata = new RemHit100.RemData100();
          remdata.Decode(reader);

          using (MemoryStream memStrm = new MemoryStream())
          {
            //  Get the public section data with Noah XML form
            using (NoahXmlWriter w = new NoahXmlWriter(memStrm))
            {
              w.WriteStartDocument();
              w.WriteStartElement(RemHit100.Xml500.ROOT_NODE);
              w.WriteNS("xfd", RemHit100.Xml500.NSURI_500);
              w.WriteAttributeString(RemHit100.Xml500.ATTR_FORMAT, NoahDataFormats.Format_500);
              w.WriteAttributeString(RemHit100.Xml500.ATTR_COPY, false);
              w.WriteAttributeString(RemHit100.Xml500.ATTR_ORIGFORMAT, fromFormat);

              remdata.Encode(w);

              w.WriteEndElement();
              w.WriteEndDocument();
              w.Close();

            }

            return memStrm.ToArray();
          }
        }
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_200) == true && toFormat == NoahDataFormats.Format_500)
      {
        using (BlobReader reader = new BlobReader(new MemoryStream(publicData)))
        {
          RemHit200.RemData200 remdata = new RemHit200.RemData200();
          remdata.Decode(reader);

          using (MemoryStream memStrm = new MemoryStream())
          {
            //  Get the public section data with Noah XML form
            using (NoahXmlWriter w = new NoahXmlWriter(memStrm))
            {
              w.WriteStartDocument();
              w.WriteStartElement(RemHit200.Xml500.ROOT_NODE);
              w.WriteNS("xfd", RemHit200.Xml500.NSURI_500);
              w.WriteAttributeString(RemHit200.Xml500.ATTR_FORMAT, NoahDataFormats.Format_500);
              w.WriteAttributeString(RemHit200.Xml500.ATTR_COPY, false);
              w.WriteAttributeString(RemHit200.Xml500.ATTR_ORIGFORMAT, fromFormat);

              remdata.Encode(w);

              w.WriteEndElement();
              w.WriteEndDocument();
              w.Close();

            }

            return memStrm.ToArray();
          }
        }
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) == true
        && toFormat == NoahDataFormats.Format_100)
      {
        RemHit100.RemData100 remdata = new RemHit100.RemData100();

        using (System.IO.MemoryStream memStrm = new System.IO.MemoryStream(publicData))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(memStrm);
            //  Create node accessor to deal with name spaces
          var nsmgr = new XmlNamespaceManager(doc.NameTable);
          nsmgr.AddNamespace("xfd", RemHit100.Xml500.NSURI_500);
          // The format-100 classes read some names as prg:..., written like all others in no namespace.
          nsmgr.AddNamespace("prg", "");
          // The root is selected with the xfd mapping added above, and RemData100.Decode gets the
          // same nsmgr, so both the xfd and prg prefixes resolve while it reads child nodes.
          System.Xml.XmlNode data_node = doc.SelectSingleNode(RemHit100.Xml500.ROOT_NODE, nsmgr);

          if (data_node == null)
          {
            log4net.Log.log.WarnFormat("Conversion Problem: data format type(0x0064), file type(0x{0:X4}), from format(0x{1:X4}), to format(0x{2:X4}), no data node present!", dataType, fromFormat, toFormat);
          }

          remdata.Decode(data_node, nsmgr);
        }
        
        using (System.IO.MemoryStream memStrm = new System.IO.MemoryStream())
        {
          using (BlobWriter bw = new BlobWriter(memStrm))
          {
            remdata.Encode(bw);
          }
          return memStrm.ToArray();
        }
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) == true
        && toFormat == NoahDataFormats.Format_200)
      {
        // Format 500 to 200 uses RemData200 with the RemHit200 names and registers no prg prefix.
        RemHit200.RemData200 remdata = new RemHit200.RemData200();

        using (MemoryStream memStrm = new MemoryStream(publicData))
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(memStrm);
            //  Create node accessor to deal with name spaces
          var nsmgr = new XmlNamespaceManager(doc.NameTable);
          nsmgr.AddNamespace("xfd", RemHit200.Xml500.NSURI_500);
          System.Xml.XmlNode data_node = doc.SelectSingleNode(RemHit200.Xml500.ROOT_NODE, nsmgr);

          if (data_node == null)
          {
            log4net.Log.log.WarnFormat("Conversion Problem: data format type(0x0064), file type(0x{0:X4}), from format(0x{1:X4}), to format(0x{2:X4}), no data node present!", dataType, fromFormat, toFormat);
          }

          remdata.Decode(data_node, nsmgr);
        }
        
        using (System.IO.MemoryStream memStrm = new System.IO.MemoryStream())
        {
          using (BlobWriter bw = new BlobWriter(memStrm))
          {
            remdata.Encode(bw);
          }
          return memStrm.ToArray();
        }
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_500) == true
        && toFormat == NoahDataFormats.Format_501)
      {
        // The 500/501 pairs skip the decode and encode steps and pass publicData straight to a
        // converter object, whose result is returned unchanged.
        ConvertRem500To501 converter = new ConvertRem500To501();
        return converter.Convert(publicData);
      }
      else if (Utils.IsOfDataFormat(fromFormat, NoahDataFormats.Format_501) == true
        && toFormat == NoahDataFormats.Format_500)
      {
        ConvertRem501To500 converter = new ConvertRem501To500();
        return converter.Convert(publicData);
      }
      else
      {
        return null;
      }
    }

  }


} // Privevex.Noah.ActionConverters.RemHit
