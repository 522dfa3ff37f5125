/*
 * Maps a named projected transformation whose only child element is a hybrid 3D transformation;
 * the name is written as an attribute and the child as a nested element.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectedTransformation
    {
        public HexagonLandXMLCoordinateSystemProjectedTransformationHybrid3DTransformation Hybrid3DTransformation {get; set;}

        [XmlAttribute()]
        public string name {get;set;}
    }
}
