/*
 * Carries up to four free-text annotations as attributes of one element; any slot left null is
 * omitted from the output.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLPointAnnotations
    {
        [XmlAttribute()]
        public string annotation1 {get;set;}
        
        [XmlAttribute()]
        public string annotation2 {get;set;}
        
        [XmlAttribute()]
        public string annotation3 {get;set;}
        
        [XmlAttribute()]
        public string annotation4 {get;set;}
    }
}
