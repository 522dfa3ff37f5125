/*
 * Wraps the result of a setup: exactly one of four result kinds, chosen by element name, plus an
 * IDREF-typed identifier.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyInstrumentSetupTPSSetupResult
    {
        /// <summary>
        /// On read, the element name selects the concrete class; on write, the object's runtime
        /// type selects the element name, so Item must hold one of these four types or null.
        /// </summary>
        [XmlElement("MultipleBacksightResults", typeof(HexagonLandXMLSurveyInstrumentSetupTPSSetupResultMultipleBacksightResults))]
        [XmlElement("ResectionResults", typeof(HexagonLandXMLSurveyInstrumentSetupTPSSetupResultResectionResults))]
        [XmlElement("HeightTransferResults", typeof(HexagonLandXMLSurveyInstrumentSetupTPSSetupResultHeightTransferResults))]
        [XmlElement("KnownBacksightResults", typeof(HexagonLandXMLSurveyInstrumentSetupTPSSetupResultKnownBacksightResults))]
        public object Item {get; set;}
        
        [XmlAttribute(DataType = "IDREF")]
        public string uniqueID {get; set;}
    }
}
