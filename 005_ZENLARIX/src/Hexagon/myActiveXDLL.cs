/*
 * Classes that XmlSerializer maps to and from XML for GNSS position records, plan features,
 * parcels, alignments, cross sections and tunnel profiles. Each class holds private fields behind
 * plain get/set properties and has no logic of its own. The attributes decide the XML shape: which
 * members become XML attributes and which become child elements, which arrays get a wrapper
 * element, which namespace each element uses, and which value-type attributes can be left out.
 * Object graphs link top-down, for example alignment collection to alignment to tunnel profiles to
 * layer to geometry items. Every reference field starts null until it is set or read from XML.
 */
namespace ZENLARIX.Hexagon {
    /// <summary>
    /// Serializable makes the private fields, including each Specified flag, the state that
    /// binary-style serializers copy, while XmlSerializer works through the public properties.
    /// AnonymousType=true maps this class to an inline schema type that has no XSD type name of its
    /// own.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyGPSSetupGPSPosition {
        
        /// <summary>
        /// GPSQuality, SatelliteInfo and RTKInfo carry no XML attribute, so XmlSerializer writes
        /// them as child elements named after their properties, in declaration order. It leaves out
        /// each one whose reference is null.
        /// </summary>
        private HexagonLandXMLSurveyGPSSetupGPSPositionGPSQuality gPSQualityField;
        
        private HexagonLandXMLSurveyGPSSetupGPSPositionSatelliteInfo satelliteInfoField;

        private HexagonLandXMLSurveyGPSSetupGPSPositionRTKInfo rTKInfoField;
        
        /// <summary>
        /// Backs the targetPntRef XML attribute; no check ties this text to any other point in the
        /// document.
        /// </summary>
        private string targetPntRefField;
        
        public HexagonLandXMLSurveyGPSSetupGPSPositionGPSQuality GPSQuality {
            get {
                return this.gPSQualityField;
            }
            set {
                this.gPSQualityField = value;
            }
        }
        
        public HexagonLandXMLSurveyGPSSetupGPSPositionSatelliteInfo SatelliteInfo {
            get {
                return this.satelliteInfoField;
            }
            set {
                this.satelliteInfoField = value;
            }
        }

        public HexagonLandXMLSurveyGPSSetupGPSPositionRTKInfo RTKInfo {
            get {
                return this.rTKInfoField;
            }
            set {
                this.rTKInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string targetPntRef {
            get {
                return this.targetPntRefField;
            }
            set {
                this.targetPntRefField = value;
            }
        }
    }
    
    /// <summary>
    /// Every DOP value is a double paired with a bool flag, so that an absent XML attribute can be
    /// told apart from a real 0.0.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyGPSSetupGPSPositionGPSQuality {
        
        /// <summary>
        /// Defaults to 0.0, a value the XML can also carry, which is why the flag below exists.
        /// </summary>
        private double hDOPField;
        
        /// <summary>
        /// XmlSerializer reads a public bool named HDOPSpecified as the presence switch for the
        /// HDOP attribute.
        /// </summary>
        private bool hDOPFieldSpecified;
        
        private double gDOPField;
        
        private bool gDOPFieldSpecified;
        
        private double pDOPField;
        
        private bool pDOPFieldSpecified;
        
        private double vDOPField;
        
        private bool vDOPFieldSpecified;
        
        private double tDOPField;
        
        private bool tDOPFieldSpecified;
        
        /// <summary>
        /// HDOP is written only while HDOPSpecified is true. For example, setting HDOP = 1.2 alone
        /// writes no attribute; setting HDOPSpecified = true as well writes HDOP="1.2". Reading an
        /// element that carries HDOP sets both the value and the flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double HDOP {
            get {
                return this.hDOPField;
            }
            set {
                this.hDOPField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the presence flag out of the XML itself; it only gates whether HDOP is
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HDOPSpecified {
            get {
                return this.hDOPFieldSpecified;
            }
            set {
                this.hDOPFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Uses the same pairing as HDOP: a caller that sets GDOP must also set GDOPSpecified, or
        /// the value is silently dropped on output.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double GDOP {
            get {
                return this.gDOPField;
            }
            set {
                this.gDOPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GDOPSpecified {
            get {
                return this.gDOPFieldSpecified;
            }
            set {
                this.gDOPFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written only while PDOPSpecified is true; a PDOP of 0.0 with the flag set is emitted as
        /// PDOP="0".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PDOP {
            get {
                return this.pDOPField;
            }
            set {
                this.pDOPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PDOPSpecified {
            get {
                return this.pDOPFieldSpecified;
            }
            set {
                this.pDOPFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written only while VDOPSpecified is true. After deserialization, a false flag means the
        /// attribute was missing, not that the value is zero.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double VDOP {
            get {
                return this.vDOPField;
            }
            set {
                this.vDOPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VDOPSpecified {
            get {
                return this.vDOPFieldSpecified;
            }
            set {
                this.vDOPFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Follows the HDOP pattern: the value is emitted and read back only together with
        /// TDOPSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TDOP {
            get {
                return this.tDOPField;
            }
            set {
                this.tDOPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TDOPSpecified {
            get {
                return this.tDOPFieldSpecified;
            }
            set {
                this.tDOPFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// These counts have no Specified flags or defaults, so all six attributes are always written.
    /// An untouched instance serializes as GPSSatTracked="0" through GLONASSSatUsed="0".
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyGPSSetupGPSPositionSatelliteInfo {
        
        /// <summary>
        /// ulong cannot hold negatives. Reading an attribute such as "-1" fails the conversion, and
        /// XmlSerializer reports it as an InvalidOperationException.
        /// </summary>
        private ulong gPSSatTrackedField;
        
        private ulong gPSSatUsedField;
        
        private ulong gALILEOSatTrackedField;
        
        private ulong gALILEOSatUsedField;
        
        private ulong gLONASSSatTrackedField;
        
        private ulong gLONASSSatUsedField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong GPSSatTracked {
            get {
                return this.gPSSatTrackedField;
            }
            set {
                this.gPSSatTrackedField = value;
            }
        }
        
        /// <summary>
        /// No code here checks that a used count stays at or below the matching tracked count.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong GPSSatUsed {
            get {
                return this.gPSSatUsedField;
            }
            set {
                this.gPSSatUsedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong GALILEOSatTracked {
            get {
                return this.gALILEOSatTrackedField;
            }
            set {
                this.gALILEOSatTrackedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong GALILEOSatUsed {
            get {
                return this.gALILEOSatUsedField;
            }
            set {
                this.gALILEOSatUsedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong GLONASSSatTracked {
            get {
                return this.gLONASSSatTrackedField;
            }
            set {
                this.gLONASSSatTrackedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ulong GLONASSSatUsed {
            get {
                return this.gLONASSSatUsedField;
            }
            set {
                this.gLONASSSatUsedField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds the RTK details for a GPS setup position: strings that are omitted when null, and
    /// value types gated by Specified flags.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyGPSSetupGPSPositionRTKInfo {
        
        /// <summary>
        /// An XML attribute holding the text of a reference; nothing here resolves it or checks
        /// that it exists.
        /// </summary>
        private string referenceRefField;
        
        /// <summary>
        /// A bool attribute written as "true" or "false", and only when networkSolutionSpecified is
        /// true.
        /// </summary>
        private bool networkSolutionField;
        
        private bool networkSolutionFieldSpecified;
        
        /// <summary>
        /// When networkTypeSpecified is true, the enum value is written as its member name. A value
        /// cast from an integer that matches no member makes serialization throw.
        /// </summary>
        private GNSSNetworkType networkTypeField;
        
        private bool networkTypeFieldSpecified;
        
        /// <summary>
        /// Follows the networkType rules, keyed by dataFormatSpecified.
        /// </summary>
        private GNSSRTKFormat dataFormatField;
        
        private bool dataFormatFieldSpecified;
        
        /// <summary>
        /// Free text with no format check; a null value omits the ipAddress attribute.
        /// </summary>
        private string ipAddressField;
        
        /// <summary>
        /// A long with no range check, written only with portSpecified. For example, port = 5000
        /// with the flag false produces no port attribute.
        /// </summary>
        private long portField;
        
        private bool portFieldSpecified;
        
        /// <summary>
        /// Plain string attribute; null omits it, while an empty string writes mountpoint="".
        /// </summary>
        private string mountpointField;
        
        /// <summary>
        /// Written as an enum member name only when insideRTKNetworkSpecified is true.
        /// </summary>
        private GNSSInsideNetwork insideRTKNetworkField;
        
        private bool insideRTKNetworkFieldSpecified;
        
        /// <summary>
        /// Backs the GPUID XML attribute; as a string it has no Specified flag and is omitted only
        /// when null.
        /// </summary>
        private string gPUIDField;
        
        /// <summary>
        /// An int, so negative values pass through unchecked; it is emitted only when
        /// numRefStationUsedSpecified is set.
        /// </summary>
        private int numRefStationUsedField;
        
        private bool numRefStationUsedFieldSpecified;
        
        /// <summary>
        /// Gated by numRTKPositionUsedSpecified; with the flag false, a value set here is lost on a
        /// write and read round trip.
        /// </summary>
        private int numRTKPositionUsedField;
        
        private bool numRTKPositionUsedFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string referenceRef {
            get {
                return this.referenceRefField;
            }
            set {
                this.referenceRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool networkSolution {
            get {
                return this.networkSolutionField;
            }
            set {
                this.networkSolutionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool networkSolutionSpecified {
            get {
                return this.networkSolutionFieldSpecified;
            }
            set {
                this.networkSolutionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GNSSNetworkType networkType {
            get {
                return this.networkTypeField;
            }
            set {
                this.networkTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool networkTypeSpecified {
            get {
                return this.networkTypeFieldSpecified;
            }
            set {
                this.networkTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GNSSRTKFormat dataFormat {
            get {
                return this.dataFormatField;
            }
            set {
                this.dataFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataFormatSpecified {
            get {
                return this.dataFormatFieldSpecified;
            }
            set {
                this.dataFormatFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool portSpecified {
            get {
                return this.portFieldSpecified;
            }
            set {
                this.portFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string mountpoint {
            get {
                return this.mountpointField;
            }
            set {
                this.mountpointField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GNSSInsideNetwork insideRTKNetwork {
            get {
                return this.insideRTKNetworkField;
            }
            set {
                this.insideRTKNetworkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool insideRTKNetworkSpecified {
            get {
                return this.insideRTKNetworkFieldSpecified;
            }
            set {
                this.insideRTKNetworkFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GPUID {
            get {
                return this.gPUIDField;
            }
            set {
                this.gPUIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int numRefStationUsed {
            get {
                return this.numRefStationUsedField;
            }
            set {
                this.numRefStationUsedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numRefStationUsedSpecified {
            get {
                return this.numRefStationUsedFieldSpecified;
            }
            set {
                this.numRefStationUsedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int numRTKPositionUsed {
            get {
                return this.numRTKPositionUsedField;
            }
            set {
                this.numRTKPositionUsedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numRTKPositionUsedSpecified {
            get {
                return this.numRTKPositionUsedFieldSpecified;
            }
            set {
                this.numRTKPositionUsedFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// A plan feature: an optional LineCode child element, a wrapped list of image references and a
    /// name attribute.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLPlanFeature {
        private HexagonLandXMLPlanFeatureLineCode lineCodeField;
        
        /// <summary>
        /// Null means no OnboardImages element at all. An empty array writes an empty OnboardImages
        /// wrapper, which reads back as an empty array rather than null.
        /// </summary>
        private DocFileRef[] onboardImagesField;
        
        private string nameField;
        
        public HexagonLandXMLPlanFeatureLineCode LineCode {
            get {
                return this.lineCodeField;
            }
            set {
                this.lineCodeField = value;
            }
        }
        
        /// <summary>
        /// XmlArrayItem puts each entry inside the OnboardImages wrapper as a DocFileRef element in
        /// the LandXML-1.2 namespace, while the wrapper stays in this type's namespace.
        /// IsNullable=false stops null entries from being written as xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("DocFileRef", Namespace="http://www.landxml.org/schema/LandXML-1.2", IsNullable=false)]
        public DocFileRef[] OnboardImages {
            get {
                return this.onboardImagesField;
            }
            set {
                this.onboardImagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <summary>
    /// A line code's display and attribute data. It has the same member set as
    /// HexagonLandXMLParcelAreaCode.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLPlanFeatureLineCode {
        
        /// <summary>
        /// Flattened: each entry is a sibling Attribute element directly under the LineCode
        /// element, with no wrapper.
        /// </summary>
        private AttributeType[] attributeField;
        
        private string codeField;
        
        private string codeDescField;
        
        /// <summary>
        /// Unvalidated text; the code gives no colour format.
        /// </summary>
        private string colorField;
        
        private LineStyleType styleField;
        
        private string codeGroupField;
        
        /// <summary>
        /// XmlSerializer does not apply DefaultValue when reading, so this assignment is what gives
        /// Solid to an element read without a style attribute.
        /// </summary>
        public HexagonLandXMLPlanFeatureLineCode() {
            this.styleField = LineStyleType.Solid;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Attribute")]
        public AttributeType[] Attribute {
            get {
                return this.attributeField;
            }
            set {
                this.attributeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeDesc {
            get {
                return this.codeDescField;
            }
            set {
                this.codeDescField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        /// <summary>
        /// DefaultValue(Solid) makes XmlSerializer omit style when it equals Solid. A Solid line
        /// writes no style attribute and reads back as Solid through the constructor. Removing the
        /// constructor assignment would read it back as the enum's zero-valued member instead.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(LineStyleType.Solid)]
        public LineStyleType style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        /// <summary>
        /// A string attribute that is omitted when null; no code links it to any group list.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeGroup {
            get {
                return this.codeGroupField;
            }
            set {
                this.codeGroupField = value;
            }
        }
    }
    
    /// <summary>
    /// A parcel with the same layout as HexagonLandXMLPlanFeature, except that its coded child is
    /// AreaCode instead of LineCode.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLParcel {
        private HexagonLandXMLParcelAreaCode areaCodeField;
        
        /// <summary>
        /// Same wrapper rules as the plan feature images: DocFileRef items in the LandXML-1.2
        /// namespace inside an OnboardImages element.
        /// </summary>
        private DocFileRef[] onboardImagesField;
        
        private string nameField;
        
        public HexagonLandXMLParcelAreaCode AreaCode {
            get {
                return this.areaCodeField;
            }
            set {
                this.areaCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("DocFileRef", Namespace="http://www.landxml.org/schema/LandXML-1.2", IsNullable=false)]
        public DocFileRef[] OnboardImages {
            get {
                return this.onboardImagesField;
            }
            set {
                this.onboardImagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <summary>
    /// Member for member the same as HexagonLandXMLPlanFeatureLineCode, including the Solid
    /// default.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLParcelAreaCode {
        private AttributeType[] attributeField;
        
        private string codeField;
        
        private string codeDescField;
        
        private string colorField;
        
        private LineStyleType styleField;
        
        private string codeGroupField;
        
        /// <summary>
        /// Needed for the same reason as the LineCode constructor: a missing style attribute must
        /// deserialize as Solid to match the DefaultValue below.
        /// </summary>
        public HexagonLandXMLParcelAreaCode() {
            this.styleField = LineStyleType.Solid;
        }
        
        /// <summary>
        /// Flattened into repeated Attribute elements; null or empty writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Attribute")]
        public AttributeType[] Attribute {
            get {
                return this.attributeField;
            }
            set {
                this.attributeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeDesc {
            get {
                return this.codeDescField;
            }
            set {
                this.codeDescField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        /// <summary>
        /// Left out of the XML whenever style is Solid, so the constructor default and this
        /// attribute must stay in step.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(LineStyleType.Solid)]
        public LineStyleType style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeGroup {
            get {
                return this.codeGroupField;
            }
            set {
                this.codeGroupField = value;
            }
        }
    }
    
    /// <summary>
    /// Mixes two array styles: Alignment elements sit directly under this element, while
    /// RRStringLineLayer items are grouped inside one RRStringLineLayers wrapper.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignments {
        
        /// <summary>
        /// Flattened: each alignment becomes a sibling Alignment element. When no such element is
        /// present, the array reads back as null.
        /// </summary>
        private HexagonLandXMLAlignmentsAlignment[] alignmentField;
        
        private HexagonLandXMLAlignmentsRRStringLineLayer[] rRStringLineLayersField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute("Alignment")]
        public HexagonLandXMLAlignmentsAlignment[] Alignment {
            get {
                return this.alignmentField;
            }
            set {
                this.alignmentField = value;
            }
        }
        
        /// <summary>
        /// The wrapper and item elements take this type's namespace because no Namespace is given.
        /// IsNullable=false keeps null entries from appearing as xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("RRStringLineLayer", IsNullable=false)]
        public HexagonLandXMLAlignmentsRRStringLineLayer[] RRStringLineLayers {
            get {
                return this.rRStringLineLayersField;
            }
            set {
                this.rRStringLineLayersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <summary>
    /// A named alignment with optional display settings, any number of cross sections and an
    /// optional tunnel-profile block, all written as child elements.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignment {
        
        private HexagonLandXMLAlignmentsAlignmentDisplayAttributes displayAttributesField;
        
        /// <summary>
        /// Written as repeated CrossSect elements in array order; nothing here sorts them by sta.
        /// </summary>
        private HexagonLandXMLAlignmentsAlignmentCrossSect[] crossSectField;
        
        private HexagonLandXMLAlignmentsAlignmentTunnelProfiles tunnelProfilesField;
        
        private string nameField;
        
        public HexagonLandXMLAlignmentsAlignmentDisplayAttributes DisplayAttributes {
            get {
                return this.displayAttributesField;
            }
            set {
                this.displayAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CrossSect")]
        public HexagonLandXMLAlignmentsAlignmentCrossSect[] CrossSect {
            get {
                return this.crossSectField;
            }
            set {
                this.crossSectField = value;
            }
        }
        
        public HexagonLandXMLAlignmentsAlignmentTunnelProfiles TunnelProfiles {
            get {
                return this.tunnelProfilesField;
            }
            set {
                this.tunnelProfilesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <summary>
    /// Line display settings for an alignment, all stored as XML attributes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentDisplayAttributes {
        
        private string lineNameField;
        
        private string lineColorField;
        
        /// <summary>
        /// DataType="integer" maps xsd:integer, which has no fixed size, onto a string, so the
        /// width is kept as text rather than as a bounded number.
        /// </summary>
        private string lineWidthField;
        
        /// <summary>
        /// Unlike LineCode.style, this has neither a default nor a Specified flag, so lineStyle is
        /// always written. An unset instance emits the enum's zero-valued member.
        /// </summary>
        private LineStyleType lineStyleField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lineName {
            get {
                return this.lineNameField;
            }
            set {
                this.lineNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string lineColor {
            get {
                return this.lineColorField;
            }
            set {
                this.lineColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string lineWidth {
            get {
                return this.lineWidthField;
            }
            set {
                this.lineWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LineStyleType lineStyle {
            get {
                return this.lineStyleField;
            }
            set {
                this.lineStyleField = value;
            }
        }
    }
    
    /// <summary>
    /// One cross section: the surfaces at a single sta value.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentCrossSect {
        
        private HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurf[] crossSectSurfField;
        
        /// <summary>
        /// A double with no Specified flag, so sta is always written and an unset section emits
        /// sta="0".
        /// </summary>
        private double staField;
        
        /// <summary>
        /// Flattened into sibling CrossSectSurf elements in array order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CrossSectSurf")]
        public HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurf[] CrossSectSurf {
            get {
                return this.crossSectSurfField;
            }
            set {
                this.crossSectSurfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double sta {
            get {
                return this.staField;
            }
            set {
                this.staField = value;
            }
        }
    }
    
    /// <summary>
    /// A named surface in a cross section. RRVertexName and RRVertexConnections carry no XML
    /// attribute, so they are child elements, not attributes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurf {
        
        /// <summary>
        /// Serialized as a text child element RRVertexName; null leaves the element out.
        /// </summary>
        private string rRVertexNameField;
        
        private HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurfRRVertexConnections rRVertexConnectionsField;
        
        private string nameField;
        
        public string RRVertexName {
            get {
                return this.rRVertexNameField;
            }
            set {
                this.rRVertexNameField = value;
            }
        }
        
        public HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurfRRVertexConnections RRVertexConnections {
            get {
                return this.rRVertexConnectionsField;
            }
            set {
                this.rRVertexConnectionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <summary>
    /// Three string properties with no attribute mapping, so each becomes a child element with text
    /// content, and each is omitted when null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurfRRVertexConnections {
        
        private string rRVertexInterpolateField;
        
        private string rRVertexLinkField;
        
        private string rRVertexContinueField;
        
        public string RRVertexInterpolate {
            get {
                return this.rRVertexInterpolateField;
            }
            set {
                this.rRVertexInterpolateField = value;
            }
        }
        
        public string RRVertexLink {
            get {
                return this.rRVertexLinkField;
            }
            set {
                this.rRVertexLinkField = value;
            }
        }
        
        public string RRVertexContinue {
            get {
                return this.rRVertexContinueField;
            }
            set {
                this.rRVertexContinueField = value;
            }
        }
    }
    
    /// <summary>
    /// Tunnel data for one alignment: TunnelProfile elements sit directly under this element, and
    /// three wrapped groups follow them in declaration order.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentTunnelProfiles {
        
        private HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile[] tunnelProfileField;
        
        /// <summary>
        /// Written as an RRTunnelLayers wrapper that holds RRTunnelLayer items.
        /// </summary>
        private HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelLayer[] rRTunnelLayersField;
        
        private HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelProfile[] rRTunnelProfilesField;
        
        private HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTable[] rRTunnelRotationsField;
        
        private string nameField;
        
        private string descField;
        
        [System.Xml.Serialization.XmlElementAttribute("TunnelProfile")]
        public HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile[] TunnelProfile {
            get {
                return this.tunnelProfileField;
            }
            set {
                this.tunnelProfileField = value;
            }
        }
        
        /// <summary>
        /// IsNullable=false: null entries are not written as nil elements inside the RRTunnelLayers
        /// wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("RRTunnelLayer", IsNullable=false)]
        public HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelLayer[] RRTunnelLayers {
            get {
                return this.rRTunnelLayersField;
            }
            set {
                this.rRTunnelLayersField = value;
            }
        }
        
        /// <summary>
        /// The wrapper name comes from the property and the item name from XmlArrayItem, both
        /// RRTunnelProfile-based here.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("RRTunnelProfile", IsNullable=false)]
        public HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelProfile[] RRTunnelProfiles {
            get {
                return this.rRTunnelProfilesField;
            }
            set {
                this.rRTunnelProfilesField = value;
            }
        }
        
        /// <summary>
        /// The wrapper element is named RRTunnelRotations, but each item inside it is named
        /// RRTunnelRotationTable, so code that reads the XML must look for both names.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("RRTunnelRotationTable", IsNullable=false)]
        public HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTable[] RRTunnelRotations {
            get {
                return this.rRTunnelRotationsField;
            }
            set {
                this.rRTunnelRotationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string desc {
            get {
                return this.descField;
            }
            set {
                this.descField = value;
            }
        }
    }
    
    /// <summary>
    /// A tunnel profile at one sta value. Its layers use a List, while its sibling classes use
    /// arrays.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile {
        
        /// <summary>
        /// The field starts null, so a caller must assign a new List before calling Add. Flattening
        /// via XmlElement writes each layer as a sibling TunnelProfileLayer element.
        /// </summary>
        private System.Collections.Generic.List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayer> tunnelProfileLayerField;
        
        private double staField;
        
        [System.Xml.Serialization.XmlElementAttribute("TunnelProfileLayer")]
        public System.Collections.Generic.List<HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayer> TunnelProfileLayer {
            get {
                return this.tunnelProfileLayerField;
            }
            set {
                this.tunnelProfileLayerField = value;
            }
        }
        
        /// <summary>
        /// Always written; an unset profile emits sta="0".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double sta {
            get {
                return this.staField;
            }
            set {
                this.staField = value;
            }
        }
    }
    
    /// <summary>
    /// One layer of a tunnel profile: optional geometry, name and desc attributes, and a state
    /// attribute that can be left out.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayer {
        
        private HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayerTunnelCoordGeom tunnelCoordGeomField;
        
        private string nameField;
        
        private string descField;

        /// <summary>
        /// Defaults to the enum's zero-valued member, and is written as an attribute only while
        /// stateSpecified is true.
        /// </summary>
        private stateType stateField;
        
        private bool stateFieldSpecified;
        
        public HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayerTunnelCoordGeom TunnelCoordGeom {
            get {
                return this.tunnelCoordGeomField;
            }
            set {
                this.tunnelCoordGeomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string desc {
            get {
                return this.descField;
            }
            set {
                this.descField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public stateType state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <summary>
        /// Hidden from XML by XmlIgnore. Deserialization sets it true only when a state attribute
        /// is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stateSpecified {
            get {
                return this.stateFieldSpecified;
            }
            set {
                this.stateFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Geometry for a tunnel layer: a mixed sequence of Curve and Line elements held in a single
    /// object array.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfileTunnelProfileLayerTunnelCoordGeom {
        
        /// <summary>
        /// Kept as object[] so that Curve and Line entries keep their document order within one
        /// array.
        /// </summary>
        private object[] itemsField;
        
        private string nameField;
        
        /// <summary>
        /// On reading, the element name chooses the type: Curve creates a Curve and Line creates a
        /// Line, both in the LandXML-1.2 namespace. On writing, an entry of any other type makes
        /// serialization throw, and on reading, elements with other names are skipped through
        /// XmlSerializer's unknown-element handling.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Curve", typeof(Curve), Namespace="http://www.landxml.org/schema/LandXML-1.2")]
        [System.Xml.Serialization.XmlElementAttribute("Line", typeof(Line), Namespace="http://www.landxml.org/schema/LandXML-1.2")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <summary>
        /// The geometry's name attribute; null omits it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
