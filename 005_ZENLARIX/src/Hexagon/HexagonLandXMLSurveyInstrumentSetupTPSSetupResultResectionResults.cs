/*
 * Maps a resection result: backsight, orientation, height and station results as child elements,
 * with scale, resection type and Helmert height method as attributes.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyInstrumentSetupTPSSetupResultResectionResults
    {
        [XmlElement("BacksightResults")]
        public BacksightResultsType[] BacksightResults {get; set;}
        
        public OrientationResultsType OrientationResults {get; set;}
        
        public HeightResultsType HeightResults {get; set;}
        
        public StationResultsType StationResults {get; set;}
        
        [XmlAttribute()]
        public bool scaleUsed {get; set;}
        
        [XmlAttribute()]
        public double calcScale {get; set;}
        
        [XmlIgnore]
        public bool calcScaleSpecified {get; set;}
        
        /// <summary>
        /// This has no Specified flag, so it is always written and falls back to the enum's zero
        /// value when absent.
        /// </summary>
        [XmlAttribute()]
        public ResectionType resectionType {get; set;}
        
        [XmlAttribute()]
        public HexagonLandXMLSurveyInstrumentSetupTPSSetupResultResectionResultsHelmertHgtMethod helmertHgtMethod {get; set;}
        
        /// <summary>
        /// helmertHgtMethod is written only while this is true; it is set on read when the
        /// attribute exists.
        /// </summary>
        [XmlIgnore]
        public bool helmertHgtMethodSpecified {get; set;}
    }
}
