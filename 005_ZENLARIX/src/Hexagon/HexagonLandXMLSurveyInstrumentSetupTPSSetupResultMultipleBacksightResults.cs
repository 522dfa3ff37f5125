/*
 * Maps a multiple-backsight result: repeated backsight results, orientation and height results,
 * two flags, and an optional computed scale.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyInstrumentSetupTPSSetupResultMultipleBacksightResults
    {
        [XmlElement("BacksightResults")]
        public BacksightResultsType[] BacksightResults {get; set;}
        
        public OrientationResultsType OrientationResults {get; set;}
        
        public HeightResultsType HeightResults {get; set;}
        
        /// <summary>
        /// Neither bool has a Specified flag, so both are always written, and they read as false
        /// when absent.
        /// </summary>
        [XmlAttribute()]
        public bool useHgtTransfer {get; set;}
        
        [XmlAttribute()]
        public bool scaleUsed {get; set;}
        
        [XmlAttribute()]
        public double calcScale {get; set;}
        
        /// <summary>
        /// calcScale is written only while this is true, which keeps a scale of 0 apart from no
        /// scale at all.
        /// </summary>
        [XmlIgnore]
        public bool calcScaleSpecified {get; set;}
    }
}
