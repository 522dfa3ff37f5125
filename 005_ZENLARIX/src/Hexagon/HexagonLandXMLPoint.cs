/*
 * Extends the base coordinate type with the point's code, onboard image references, annotations
 * and identifying attributes, so a point is serialized as its coordinate plus these extras in one
 * element.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLPoint : CoordinateType
    {
        public HexagonLandXMLPointPointCode PointCode {get; set;}
        
        /// <summary>
        /// Written as an OnboardImages wrapper element that holds DocFileRef items in the LandXML
        /// namespace.
        /// </summary>
        [XmlArrayItem("DocFileRef", Namespace="http://www.landxml.org/schema/LandXML-1.2", IsNullable = false)]
        public DocFileRef[] OnboardImages {get; set;}
        
        public HexagonLandXMLPointAnnotations Annotations {get; set;}
        
        [XmlAttribute()]
        public string uniqueID {get; set;}
        
        /// <summary>
        /// The leading @ lets a C# keyword be used as the name; the XML attribute is still named
        /// class.
        /// </summary>
        [XmlAttribute()]
        public PointClassType @class {get; set;}
        
        [XmlAttribute()]
        public SubClassType subclass {get; set;}
        
        /// <summary>
        /// subclass is written only while this is true, and deserializing sets it to true when the
        /// attribute is present.
        /// </summary>
        [XmlIgnore]
        public bool subclassSpecified {get; set;}
        
        [XmlAttribute()]
        public string lineworkFlag {get; set;}
    }
}
