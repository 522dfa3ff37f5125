/*
 * Holds one coordinate-system model entry for XmlSerializer: a document-file reference element in
 * the LandXML namespace, plus name and model-kind attributes.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemCsCsModel
    {
        [XmlElement(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
        public DocFileRef DocFileRef {get; set;}
        
        [XmlAttribute()]
        public string name {get; set;}
        
        /// <summary>
        /// This is an enum with no Specified partner, so it is always written, and it keeps the
        /// enum's zero value when the attribute is absent on read.
        /// </summary>
        [XmlAttribute()]
        public CscsModelKindType csCsModelKind {get; set;}
    }
}
