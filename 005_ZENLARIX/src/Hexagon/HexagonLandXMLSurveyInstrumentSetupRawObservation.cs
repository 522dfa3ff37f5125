/*
 * Maps one raw observation as attributes only: a target point reference, a correction reference
 * and optional measurement settings, with each optional value-type setting paired with a Specified
 * flag.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyInstrumentSetupRawObservation
    {
        [XmlAttribute()]
        public string targetPntRef {get; set;}
        
        /// <summary>
        /// The schema type is integer, but the value is held as a string, in the same form as the
        /// correction's uniqueID.
        /// </summary>
        [XmlAttribute(DataType = "integer")]
        public string tpsCorrectionRef {get; set;}
        
        /// <summary>
        /// Each Specified flag below controls whether the value just before it is written; while a
        /// flag is false, that attribute is left out and the property keeps its default, such as
        /// false, 0 or the enum's zero value.
        /// </summary>
        [XmlAttribute()]
        public bool meanFace {get; set;}
        
        [XmlIgnore]
        public bool meanFaceSpecified {get; set;}
        
        [XmlAttribute()]
        public EDMType edmKind {get; set;}
        
        [XmlIgnore]
        public bool edmKindSpecified {get; set;}
        
        [XmlAttribute()]
        public EDMMode edmMode {get; set;}
        
        [XmlIgnore]
        public bool edmModeSpecified {get; set;}
        
        [XmlAttribute()]
        public ATRMode atrMode {get; set;}
        
        [XmlIgnore]
        public bool atrModeSpecified {get; set;}
        
        /// <summary>
        /// As a string, this is left out when null and needs no Specified flag.
        /// </summary>
        [XmlAttribute()]
        public string reflectorName {get; set;}
        
        [XmlAttribute()]
        public double reflectorConstant {get; set;}
        
        [XmlIgnore]
        public bool reflectorConstantSpecified {get; set;}
    }
}
