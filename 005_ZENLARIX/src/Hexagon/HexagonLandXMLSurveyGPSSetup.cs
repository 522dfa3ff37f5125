/*
 * Links a GPS position element to a setup through a uniqueID attribute typed as an XML IDREF.
 */
namespace ZENLARIX.Hexagon
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyGPSSetup
    {
        public HexagonLandXMLSurveyGPSSetupGPSPosition GPSPosition {get; set;}
        
        [XmlAttribute(DataType = "IDREF")]
        public string uniqueID {get; set;}
    }
}
