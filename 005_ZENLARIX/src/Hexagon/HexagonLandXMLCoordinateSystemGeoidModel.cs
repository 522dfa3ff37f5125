/*
 * Maps a geoid model entry: a document-file reference element in the LandXML namespace, a name,
 * and two enum attributes for datum kind and coordinate kind.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemGeoidModel
    {
        [XmlElement(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
        public DocFileRef DocFileRef {get; set;}
        
        [XmlAttribute()]
        public string name {get; set;}
        
        /// <summary>
        /// Neither enum attribute has a Specified flag, so both are always written, and a missing
        /// attribute leaves the enum's zero value.
        /// </summary>
        [XmlAttribute()]
        public GeodeticDatumKindType geodeticDatumKind {get; set;}
        
        [XmlAttribute()]
        public CoordinateKindType coordinateSystemKind {get; set;}
    }
}
