/*
 * Maps a height-transfer result as repeated backsight result elements followed by one height
 * results element.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyInstrumentSetupTPSSetupResultHeightTransferResults
    {
        /// <summary>
        /// Results are written as bare repeated BacksightResults elements with no wrapper.
        /// </summary>
        [XmlElement("BacksightResults")]
        public BacksightResultsType[] BacksightResults {get; set;}
        
        public HexagonLandXMLSurveyInstrumentSetupTPSSetupResultHeightTransferResultsHeightResults HeightResults {get; set;}
    }
}
