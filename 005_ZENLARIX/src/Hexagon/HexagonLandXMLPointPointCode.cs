/*
 * Describes a point's code as text attributes for code, description, information, color and group,
 * plus repeated typed Attribute elements and an optional linework enum.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLPointPointCode
    {
        /// <summary>
        /// Each entry becomes an Attribute element placed directly under the point code, with no
        /// wrapper element.
        /// </summary>
        [XmlElement("Attribute")]
        public AttributeType[] Attribute {get;set;}
        
        [XmlAttribute()]
        public string code {get;set;}
        
        [XmlAttribute()]
        public string codeDesc {get;set;}
        
        [XmlAttribute()]
        public string codeInformation {get;set;}
        
        [XmlAttribute()]
        public string color {get;set;}
        
        [XmlAttribute()]
        public string codeGroup {get;set;}
        
        [XmlAttribute()]
        public CodeLineworkType codeLinework {get;set;}
        
        /// <summary>
        /// codeLinework is emitted only while this is true; on read it becomes true when the
        /// attribute is present.
        /// </summary>
        [XmlIgnore]
        public bool codeLineworkSpecified {get;set;}
    }
}
