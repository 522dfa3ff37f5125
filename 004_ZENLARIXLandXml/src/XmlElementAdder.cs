using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;

using ZENLARIX.Diagnostic;

namespace ZENLARIX.LandXml
{
    /// <summary>
    /// Inserts new xml elements into a LandXml file.
    /// </summary>
    public sealed class XmlElementAdder
    {
        /// <summary>
        /// _element is only serving as a marker for the location to insert new xml.
        /// It is only used by CreateNewFile to find the previous xml.
        /// </summary>
        XmlElement _element;

        /// <summary>
        /// NewTagCollection is the new xml we want to insert into the file.
        /// </summary>
        public List<XmlElement> NewTagCollection
        {
            get { return _newTagCollection; }
        }
        List<XmlElement> _newTagCollection = new List<XmlElement>();

        public XmlElementAdder(XmlElement element)
        {
            _element = element;
        }

        /// <summary>
        /// The original LandXml file + the NewTags are both written into a
        /// temporary file.
        /// </summary>
        /// <returns>The filename of the newly written LandXml File.</returns>
        public string CreateNewFile(string landXmlFile)
        {
            // An empty string is the failure value for a missing input file as well as for any
            // exception below, so callers can test one result.
            string newFile = string.Empty;
            if (!File.Exists(landXmlFile))
                return newFile;

            // GetTempFileName creates a zero-byte file on disk; it is left behind when the copy
            // fails and an empty name is returned.
            newFile = Path.GetTempFileName();

            XmlTextWriter tw = null;
            XmlTextReader tr = null;

            try
            {
                tw = new XmlTextWriter(newFile, null);
                tr = new XmlTextReader(landXmlFile);

                tw.Formatting = Formatting.Indented;
                tw.Indentation = 1;

                // If the writer's element indicates the start of the element's
                // writing, then dump the contents of the NewTagCollection into
                // the reader stream before reading the EndElementTag.
                bool bStartElement = false;
                int markerDepth = -1;
                while (tr.Read())
                {
                    switch (tr.NodeType)
                    {
                        case XmlNodeType.Element:
                                // The marker is matched by the line and column it was read at, so
                                // _element must come from a reader over this same file, unchanged
                                // since.
                                if (tr.LineNumber == _element.LineNumber &&
                                    tr.LinePosition == _element.LinePosition)
                                {
                                    if (tr.IsEmptyElement)
                                    {
                                        tw.WriteStartElement(tr.Prefix, tr.LocalName, tr.NamespaceURI);
                                        tw.WriteAttributes(tr, false);
                                        foreach (XmlElement xmlElement in _newTagCollection)
                                        {
                                            xmlElement.Write(tw, XmlElement.WriteMethod.SaveXml);
                                        }
                                        tw.WriteEndElement();
                                        break;
                                    }
                                    bStartElement = true;
                                    markerDepth = tr.Depth;
                                }
                            XmlUtils.WriteTag(tw, tr);
                            break;
                        case XmlNodeType.EndElement:
                                // Only an end tag whose name equals the marker's tag can flush,
                                // and bStartElement with markerDepth limits this to the marker's
                                // own close, so a nested child with the same tag name is skipped.
                                if (tr.Name == _element.Tag && tr.Depth == markerDepth)
                                {
                                    if (bStartElement)
                                    {
                                        foreach (XmlElement xmlElement in _newTagCollection)
                                        {
                                            xmlElement.Write(tw, XmlElement.WriteMethod.SaveXml);
                                        }
                                        bStartElement = false;
                                    }
                                }
                            // Every end element is written, whether or not the new tags were
                            // inserted, so the output keeps the input's nesting.
                            tw.WriteEndElement();
                            break;
                        case XmlNodeType.Text:
                            tw.WriteString(tr.Value);
                            break;
                        // Declarations, attributes and entity ends are dropped here; attributes
                        // are expected to be copied by XmlUtils.WriteTag together with their
                        // element.
                        case XmlNodeType.Attribute:
                            break;
                        case XmlNodeType.EndEntity:
                            break;
                        case XmlNodeType.XmlDeclaration:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "XmlElementAdder: CreateNewFile");
                return string.Empty;
            }
            finally
            {
                // Writer and reader are both closed even on failure, so the temporary file and the
                // source are not left locked.
                if (tw != null) tw.Close();
                if (tr != null) tr.Close();
            }
            return newFile;
        }
    }
}
