/*
 * Declares enumerations that XmlSerializer maps to text values in the LandXML 1.2 namespace named
 * by each XmlType attribute. Members without XmlEnum are written exactly as spelled, lowercase
 * included, and reading text that matches no member makes XmlSerializer throw.
 */
namespace ZENLARIX.Hexagon {
    using System.Xml.Serialization;

    /// <summary>
    /// This XML namespace differs from the one on the HeXML enums in the same C# namespace, so the
    /// two groups bind to different XML types.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    [System.SerializableAttribute()]
    public enum stateType {
        
        abandoned,
        
        destroyed,
        
        existing,
        
        proposed,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    [System.SerializableAttribute()]
    public enum pointGeometryType {
        
        point,
        
        curve,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    [System.SerializableAttribute()]
    public enum clockwise {
        
        cw,
        
        ccw,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    [System.SerializableAttribute()]
    public enum curveType {
        
        arc,
        
        chord,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    [System.SerializableAttribute()]
    public enum surveyRoleType {
        
        measured,
        
        /// <summary>
        /// Spaced phrases such as to stake out are mapped by XmlEnum; each identifier is the phrase
        /// with its spaces removed.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("to stake out")]
        tostakeout,
        
        [System.Xml.Serialization.XmlEnumAttribute("staked out")]
        stakedout,
        
        calculated,
        
        [System.Xml.Serialization.XmlEnumAttribute("assistance point")]
        assistancepoint,
        
        [System.Xml.Serialization.XmlEnumAttribute("user entered point")]
        userenteredpoint,
        
        [System.Xml.Serialization.XmlEnumAttribute("control point")]
        controlpoint,
    }
}
