/*
 * Enumerations that XmlSerializer uses to read and write attribute values of a survey exchange
 * format. Each type is Serializable and is mapped by XmlTypeAttribute to a schema namespace;
 * DTMAttributeType and ItemsChoiceType use a different namespace from the rest. A member's XML
 * text is its XmlEnumAttribute string when one is present and otherwise its identifier exactly, so
 * renaming an unattributed member changes what is written and which documents can be read. XML
 * text that matches no member makes deserialization throw.
 */
namespace ZENLARIX.Hexagon {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum ATRMode {
        
        /// <summary>
        /// The XML text contains a space, which an identifier cannot, so the member name drops it
        /// and the attribute restores it.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("ATR on")]
        ATRon,
        
        [System.Xml.Serialization.XmlEnumAttribute("ATR off")]
        ATRoff,
        
        [System.Xml.Serialization.XmlEnumAttribute("ATR lock")]
        ATRlock,
        
        /// <summary>
        /// unknown has no attribute, so it is read and written as the lower-case word itself.
        /// </summary>
        unknown,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum AngleChoiceType {
        
        /// <summary>
        /// Plain members; the XML text is gamma or alpha exactly as spelled.
        /// </summary>
        gamma,
        
        alpha,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum CodeLineworkType {
        
        /// <summary>
        /// none is written as-is; the other two members map to spaced text through their
        /// attributes.
        /// </summary>
        none,
        
        [System.Xml.Serialization.XmlEnumAttribute("open line")]
        openline,
        
        [System.Xml.Serialization.XmlEnumAttribute("open area")]
        openarea,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum CoordSysKind {
        
        /// <summary>
        /// The capitalised names are the XML values here, unlike the lower-case members of
        /// CoordinateKindType, so text valid for one type does not parse as the other.
        /// </summary>
        Cartesian,
        
        Ellipsoidal,
        
        Grid,
        
        Vertical,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum CoordinateKindType {
        
        /// <summary>
        /// undefined is first and so is 0, the value a fresh field of this type holds.
        /// </summary>
        undefined,
        
        cartesian,
        
        ellipsoidal,
        
        grid,
        
        vertical,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum CoordinateSystemType {
        
        /// <summary>
        /// An identifier cannot begin with a digit, so these members get an Item prefix and the
        /// attribute supplies the digit-led text.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1step")]
        Item1step,
        
        [System.Xml.Serialization.XmlEnumAttribute("2step")]
        Item2step,
        
        classic,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum CscsModelKindType {
        
        /// <summary>
        /// Four plain lower-case values, written exactly as the identifiers.
        /// </summary>
        cartesian,
        
        geodetic,

        grid,
        
        ellipsoidal,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum CustomizedProjectionKind {
        
        /// <summary>
        /// Swiss, Hungarian and Dutch are written as their names. Every other member relies on its
        /// attribute for text with spaces or hyphens.
        /// </summary>
        Swiss,
        
        [System.Xml.Serialization.XmlEnumAttribute("New Zealand")]
        NewZealand,
        
        [System.Xml.Serialization.XmlEnumAttribute("Malayan RSO")]
        MalayanRSO,
        
        Hungarian,
        
        Dutch,
        
        [System.Xml.Serialization.XmlEnumAttribute("Finish KKJ")]
        FinishKKJ,
        
        [System.Xml.Serialization.XmlEnumAttribute("Swiss 95")]
        Swiss95,
        
        [System.Xml.Serialization.XmlEnumAttribute("DK Bornholm")]
        DKBornholm,
        
        [System.Xml.Serialization.XmlEnumAttribute("DK Jylland")]
        DKJylland,
        
        [System.Xml.Serialization.XmlEnumAttribute("DK Sjelland")]
        DKSjelland,
        
        [System.Xml.Serialization.XmlEnumAttribute("SK Krovak")]
        SKKrovak,
        
        [System.Xml.Serialization.XmlEnumAttribute("Romania ST70")]
        RomaniaST70,
        
        [System.Xml.Serialization.XmlEnumAttribute("DK S34 Bornholm")]
        DKS34Bornholm,
        
        [System.Xml.Serialization.XmlEnumAttribute("DK S34 Jylland")]
        DKS34Jylland,
        
        [System.Xml.Serialization.XmlEnumAttribute("DK S34 Sjelland")]
        DKS34Sjelland,
        
        [System.Xml.Serialization.XmlEnumAttribute("Czech S-JTSK")]
        CzechSJTSK,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    public enum DTMAttributeType {
        
        /// <summary>
        /// Maps to the other schema namespace in the type attribute, not the one most enums here
        /// use.
        /// </summary>
        determinebyfeature,
        
        donotinclude,
        
        spot,
        
        spotandbreak,
        
        /// <summary>
        /// The @ lets the keyword void serve as the member name; the XML text is void without the
        /// @.
        /// </summary>
        @void,
        
        drapevoid,
        
        breakvoid,
        
        island,
        
        boundary,
        
        contour,
        
        feature,
        
        ground,
        
        xsection,
        
        user,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum EDMMode {
        
        /// <summary>
        /// standard is 0, the default for an unset value of this type.
        /// </summary>
        standard,
        
        fast,
        
        tracking,
        
        /// <summary>
        /// The only member here whose XML text differs from its identifier.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("rapid tracking")]
        rapidtracking,
        
        averaging,
        
        syncrotrack,
        
        precise,
        
        unknown,
        
        none,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum EDMType {
        
        /// <summary>
        /// The camel-case longRange is the exact XML text.
        /// </summary>
        reflector,
        
        reflectorless,
        
        longRange,
        
        unknown,
        
        none,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum GNSSInsideNetwork {
        
        /// <summary>
        /// Capitalised values, matched exactly when reading.
        /// </summary>
        Inside,
        
        Outside,
        
        Unknown,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum GNSSNetworkType {
        
        None,
        
        VRS,
        
        FKP,
        
        /// <summary>
        /// The hyphen cannot appear in an identifier, so the attribute carries it.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("i-MAX")]
        iMAX,
        
        MAC,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum GNSSRTKFormat {
        
        None,
        
        Alrinor4G,
        
        Alrinor,
        
        [System.Xml.Serialization.XmlEnumAttribute("RTCM v3")]
        RTCMv3,
        
        /// <summary>
        /// The spaces, hyphen and plus of the XML text are dropped from the identifier.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("CMR - CMR+")]
        CMRCMR,
        
        /// <summary>
        /// The message numbers and commas in the XML text collapse into the identifier, so RTCMv212
        /// and RTCMv292 differ only by one digit.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("RTCM v2 1,2")]
        RTCMv212,
        
        [System.Xml.Serialization.XmlEnumAttribute("RTCM v2 9,2")]
        RTCMv292,
        
        [System.Xml.Serialization.XmlEnumAttribute("RTCM v2 18,19")]
        RTCMv21819,
        
        [System.Xml.Serialization.XmlEnumAttribute("RTCM v2 20,21")]
        RTCMv22021,
        
        SBAS,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum GeodeticDatumKind {
        
        /// <summary>
        /// Holds the same two values as GeodeticDatumKindType but is a separate type; converting
        /// between them needs a cast or a match by name.
        /// </summary>
        WGS84,
        
        Local,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum GeodeticDatumKindType {
        
        WGS84,
        
        Local,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum HeightKindType {
        
        /// <summary>
        /// undefined is 0, the default when no height kind is set.
        /// </summary>
        undefined,
        
        ellipsoidal,
        
        orthometric,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum HemisphereType {
        
        north,
        
        south,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum HexagonLandXMLSurveyInstrumentSetupTPSSetupResultResectionResultsHelmertHgtMethod {
        
        EqualWeight,
        
        /// <summary>
        /// Item prefix because the text starts with a digit; the slash and caret live only in the
        /// attribute string.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1/Distance")]
        Item1Distance,
        
        [System.Xml.Serialization.XmlEnumAttribute("1/Distance^2")]
        Item1Distance2,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        Center,
        
        End,
        
        Feature,
        
        /// <summary>
        /// The upper-case PI is the exact XML text.
        /// </summary>
        PI,
        
        Start,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum LineStyleType {
        
        /// <summary>
        /// Mixed-case names such as DashDotDot are written exactly as shown.
        /// </summary>
        Solid,
        
        Dash,
        
        Dot,
        
        DashDot,
        
        DashDotDot,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum PointClassType {
        
        /// <summary>
        /// Eight plain values; the XML text is the lower-case identifier.
        /// </summary>
        control,
        
        adjusted,
        
        reference,
        
        averaged,
        
        measured,
        
        navigated,
        
        estimated,
        
        indefinite,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum ResectionType {
        
        /// <summary>
        /// The capitalised names and the lower-case none are each written exactly as spelled.
        /// </summary>
        LeastSqare,
        
        Robust,
        
        Helmert,
        
        none,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public enum ResidualDistrKindType {
        
        /// <summary>
        /// Every member has an attribute; the identifiers drop the spaces, slashes, carets and
        /// parentheses of the XML text.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("no distribution")]
        nodistribution,
        
        [System.Xml.Serialization.XmlEnumAttribute("distribution with 1/distance")]
        distributionwith1distance,
        
        [System.Xml.Serialization.XmlEnumAttribute("distribution with 1/distance^2")]
        distributionwith1distance2,
        
        [System.Xml.Serialization.XmlEnumAttribute("distribution with 1/distance^(3/2)")]
        distributionwith1distance32,
        
        [System.Xml.Serialization.XmlEnumAttribute("multi quadratic distribution")]
        multiquadraticdistribution,
    }
}
