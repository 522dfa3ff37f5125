/*
 * Groups a survey's corrections, instrument setups and GPS setups under one named element.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurvey
    {
        /// <summary>
        /// Each of the three arrays is written as bare repeated elements with no wrapper, so the
        /// child element names alone identify their lists.
        /// </summary>
        [XmlElement("TPSCorrection")]
        public HexagonLandXMLSurveyTPSCorrection[] TPSCorrection {get; set;}
        
        [XmlElement("InstrumentSetup")]
        public HexagonLandXMLSurveyInstrumentSetup[] InstrumentSetup {get; set;}
        
        [XmlElement("GPSSetup")]
        public HexagonLandXMLSurveyGPSSetup[] GPSSetup {get; set;}
        
        [XmlAttribute()]
        public string name {get; set;}
    }
}
