/*
 * Maps one instrument setup: its repeated raw observations, an optional setup result, an
 * IDREF-typed identifier and an optional setup-method attribute.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyInstrumentSetup
    {
        /// <summary>
        /// Observations appear as repeated RawObservation elements directly under the setup.
        /// </summary>
        [XmlElement("RawObservation")]
        public HexagonLandXMLSurveyInstrumentSetupRawObservation[] RawObservation {get; set;}
        
        public HexagonLandXMLSurveyInstrumentSetupTPSSetupResult TPSSetupResult {get; set;}
        
        [XmlAttribute(DataType = "IDREF")]
        public string uniqueID {get; set;}
        
        [XmlAttribute()]
        public TPSSetupMethodType tpsSetupMethod {get; set;}
        
        /// <summary>
        /// tpsSetupMethod is written only while this is true, because an enum cannot be null to
        /// mark it as absent.
        /// </summary>
        [XmlIgnore]
        public bool tpsSetupMethodSpecified {get; set;}
    }
}
