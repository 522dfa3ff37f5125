/*
 * Inherits every member of HeightResultsType unchanged and maps it as an anonymous type in this
 * namespace.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyInstrumentSetupTPSSetupResultHeightTransferResultsHeightResults : HeightResultsType
    {
    }
}
