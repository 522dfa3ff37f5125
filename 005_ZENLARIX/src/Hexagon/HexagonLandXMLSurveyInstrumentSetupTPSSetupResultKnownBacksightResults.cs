/*
 * Holds two double attributes for a known-backsight result; with no Specified flags, both are
 * always written and read as 0 when absent.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyInstrumentSetupTPSSetupResultKnownBacksightResults
    {
        [XmlAttribute()]
        public double deltaHzDist {get; set;}
        
        [XmlAttribute()]
        public double deltaHgt {get; set;}
   }
}
