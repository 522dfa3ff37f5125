/*
 * Declares enumerations that XmlSerializer reads and writes as text in the HeXML 1.2 namespace set
 * by each XmlType attribute. Members are written under their own identifiers unless an XmlEnum
 * attribute gives other text, which is how spaced or digit-led values are supported here. When
 * reading, the match is case-sensitive, and text that matches no member makes XmlSerializer throw.
 */
namespace ZENLARIX.Hexagon {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    [System.SerializableAttribute()]
    public enum profileTypeType {
        
        /// <summary>
        /// Written as the identifier itself, so renaming a member like this changes the XML text
        /// and stops existing files from deserializing.
        /// </summary>
        vertical,
        
        perpendicular,
        
        horizontal,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    [System.SerializableAttribute()]
    public enum SubClassType {
        
        none,
        
        TPS,
        
        /// <summary>
        /// C# identifiers cannot hold spaces, so XmlEnum maps GPScode to the spaced text; the other
        /// GPS members follow the same pattern.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("GPS code")]
        GPScode,
        
        [System.Xml.Serialization.XmlEnumAttribute("GPS float")]
        GPSfloat,
        
        [System.Xml.Serialization.XmlEnumAttribute("GPS phase")]
        GPSphase,
        
        level,
        
        [System.Xml.Serialization.XmlEnumAttribute("GPS hidden point")]
        GPShiddenpoint,
    
        coordGeom,
        
        heightOnly,
        
        positionOnly,
        
        positionAndHeight,
        
        [System.Xml.Serialization.XmlEnumAttribute("GPS phase xRTK")]
        GPSphasexRTK,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    [System.SerializableAttribute()]
    public enum TPSSetupMethodType {
        
        setOrientation,
        
        knownBacksight,
        
        multipleBacksights,
        
        heightTransfer,
        
        resection,
        
        orientateLine,
        
        unknown,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    [System.SerializableAttribute()]
    public enum TransformationModelType {
        
        bursaWolf,
        
        molodensky,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    [System.SerializableAttribute()]
    public enum UseKind {
        
        /// <summary>
        /// Identifiers cannot start with a digit, so the Item prefix plus XmlEnum yields the XML
        /// values 1d, 2d and 3d.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1d")]
        Item1d,
        
        [System.Xml.Serialization.XmlEnumAttribute("2d")]
        Item2d,
        
        [System.Xml.Serialization.XmlEnumAttribute("3d")]
        Item3d,
        
        none
    }
}
