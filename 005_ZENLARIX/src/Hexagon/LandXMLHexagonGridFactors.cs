/*
 * Declares plain data classes that XmlSerializer maps to and from XML for coordinates, datum
 * transformations, map projections and a document file reference. Each class pairs private backing
 * fields with public get/set properties, and the serialization attributes on those properties
 * decide whether a value becomes an XML attribute or a child element, and which namespace it
 * belongs to. Coordinates nest as CoordinateType, then Coordinates, then WGS84 or Local, then
 * Cartesian, Geodetic or Grid. A projection holder carries one of eleven projection parameter
 * classes in a single Item slot, picked by element name. No class validates, converts or computes
 * anything; values pass through exactly as read or assigned.
 */
namespace ZENLARIX.Hexagon
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Holds the four optional attributes of a Local Grid element, each with a Specified partner.
    /// When writing, XmlSerializer emits an attribute only if its partner flag is true. When
    /// reading, it sets the flag to true if the attribute is present. For example, an instance with
    /// e = 100 and eSpecified = false is written with no e attribute. The flags are not tied to the
    /// setters, so a caller that sets e must also set eSpecified for the value to reach the output.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class GridCoordinateType {
        
        /// <summary>
        /// Left at 0 when the e attribute is missing from the input, so a real 0 and an absent
        /// value can only be told apart by eFieldSpecified.
        /// </summary>
        private double eField;
        
        /// <summary>
        /// Not changed by the e setter; only the eSpecified setter or the serializer writes it.
        /// </summary>
        private bool eFieldSpecified;
        
        private double nField;
        
        private bool nFieldSpecified;
        
        private double hghtEField;
        
        private bool hghtEFieldSpecified;
        
        private double hghthOField;
        
        private bool hghthOFieldSpecified;
        
        /// <summary>
        /// The property name is used as the attribute name, so renaming e changes which XML
        /// attribute is read and written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double e {
            get {
                return this.eField;
            }
            set {
                this.eField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. The serializer links it to e only
        /// through the name e plus "Specified", so the two names must change together or e will
        /// always be written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eSpecified {
            get {
                return this.eFieldSpecified;
            }
            set {
                this.eFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written only when nSpecified is true. Reads as 0 with nSpecified false when the
        /// attribute is absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double n {
            get {
                return this.nField;
            }
            set {
                this.nField = value;
            }
        }
        
        /// <summary>
        /// Partner of n under the same naming rule. Setting n alone leaves this false and the value
        /// unwritten.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nSpecified {
            get {
                return this.nFieldSpecified;
            }
            set {
                this.nFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Attribute named hghtE exactly as spelled. It is optional in the same way as e and n.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double hghtE {
            get {
                return this.hghtEField;
            }
            set {
                this.hghtEField = value;
            }
        }
        
        /// <summary>
        /// Controls whether hghtE is emitted. A reader should check it before trusting a hghtE of
        /// 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hghtESpecified {
            get {
                return this.hghtEFieldSpecified;
            }
            set {
                this.hghtEFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Attribute named hghthO exactly as spelled, so input using any other spelling is not
        /// bound here and leaves this at 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double hghthO {
            get {
                return this.hghthOField;
            }
            set {
                this.hghthOField = value;
            }
        }
        
        /// <summary>
        /// Partner flag for hghthO. Renaming hghthO without renaming this flag breaks the link, and
        /// hghthO is then written unconditionally.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hghthOSpecified {
            get {
                return this.hghthOFieldSpecified;
            }
            set {
                this.hghthOFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// Same optional-attribute pattern as GridCoordinateType, with lat and lon in place of e and n.
    /// It is used directly as Local.Geodetic and is also the base of
    /// CoordinateTypeCoordinatesWGS84Geodetic, so any member added or renamed here changes both
    /// elements.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class GeodeticCoordinateType {
        
        /// <summary>
        /// Stored as the raw double from the attribute. No range check or unit conversion happens
        /// anywhere in these classes.
        /// </summary>
        private double latField;
        
        /// <summary>
        /// True only after the serializer has seen a lat attribute, or after a caller sets
        /// latSpecified.
        /// </summary>
        private bool latFieldSpecified;
        
        private double lonField;
        
        private bool lonFieldSpecified;
        
        private double hghtEField;
        
        private bool hghtEFieldSpecified;
        
        private double hghthOField;
        
        private bool hghthOFieldSpecified;
        
        /// <summary>
        /// Emitted as attribute lat only when latSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lat {
            get {
                return this.latField;
            }
            set {
                this.latField = value;
            }
        }
        
        /// <summary>
        /// Hidden from XML by XmlIgnore. It is bound to lat purely by its name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool latSpecified {
            get {
                return this.latFieldSpecified;
            }
            set {
                this.latFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Emitted as attribute lon only when lonSpecified is true. It is 0 when absent on read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lon {
            get {
                return this.lonField;
            }
            set {
                this.lonField = value;
            }
        }
        
        /// <summary>
        /// Must be set alongside lon. Otherwise lon silently disappears from the output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lonSpecified {
            get {
                return this.lonFieldSpecified;
            }
            set {
                this.lonFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Same attribute name as GridCoordinateType.hghtE, but a separate field. Nothing keeps the
        /// two in step.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double hghtE {
            get {
                return this.hghtEField;
            }
            set {
                this.hghtEField = value;
            }
        }
        
        /// <summary>
        /// Partner of hghtE under the Specified convention.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hghtESpecified {
            get {
                return this.hghtEFieldSpecified;
            }
            set {
                this.hghtEFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional attribute hghthO with the same rules as in GridCoordinateType.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double hghthO {
            get {
                return this.hghthOField;
            }
            set {
                this.hghthOField = value;
            }
        }
        
        /// <summary>
        /// Partner of hghthO. A missing attribute leaves this false and hghthO at 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool hghthOSpecified {
            get {
                return this.hghthOFieldSpecified;
            }
            set {
                this.hghthOFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Unlike the grid and geodetic types, x, y and z have no Specified partners. XmlSerializer
    /// therefore always writes all three, writing 0 for any never assigned, and reads a missing
    /// attribute as 0. The class is used for the Cartesian child of both WGS84 and Local.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class CartesianCoordinateType {
        
        /// <summary>
        /// Holds whatever double was parsed or assigned. A missing attribute and an explicit 0 look
        /// identical here.
        /// </summary>
        private double xField;
        
        private double yField;
        
        private double zField;
        
        /// <summary>
        /// Always written as attribute x, because it has no Specified flag and no default-value
        /// marker.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        /// <summary>
        /// Always written as attribute y. The same 0-when-absent rule as x applies.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        /// <summary>
        /// Always written as attribute z, so output carries a z of 0 even for points that have no
        /// z.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double z {
            get {
                return this.zField;
            }
            set {
                this.zField = value;
            }
        }
    }
    
    /// <summary>
    /// Outer wrapper whose only content is the Coordinates child. A null Coordinates yields an
    /// empty element on write, and reading an element with no Coordinates child leaves the property
    /// null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class CoordinateType {
        
        /// <summary>
        /// Null until deserialization finds a Coordinates child or a caller assigns one. Code
        /// walking the tree must null-check it before reaching WGS84 or Local.
        /// </summary>
        private CoordinateTypeCoordinates coordinatesField;
        
        /// <summary>
        /// Has no attribute marker, so it maps to a child element named Coordinates in the class's
        /// namespace.
        /// </summary>
        public CoordinateTypeCoordinates Coordinates {
            get {
                return this.coordinatesField;
            }
            set {
                this.coordinatesField = value;
            }
        }
    }
    
    /// <summary>
    /// AnonymousType=true marks this as a type with no named schema type of its own, matching an
    /// element defined inline. It holds up to two coordinate frames, WGS84 and Local, as child
    /// elements, plus three enum attributes. Those enums have no Specified flags, so they are
    /// always written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class CoordinateTypeCoordinates {
        
        /// <summary>
        /// Null unless a WGS84 child element was read or assigned. Either frame may be present
        /// without the other.
        /// </summary>
        private CoordinateTypeCoordinatesWGS84 wGS84Field;
        
        /// <summary>
        /// Null unless a Local child element was read or assigned. Only this frame offers a Grid
        /// representation.
        /// </summary>
        private CoordinateTypeCoordinatesLocal localField;
        
        /// <summary>
        /// Defaults to the enum value with underlying 0 when the attribute is absent on read, and
        /// that value is what gets written if a caller never sets it.
        /// </summary>
        private CoordSysKind originalCoordSysKindField;
        
        /// <summary>
        /// Same default-to-zero rule as originalCoordSysKind. An unset value still appears in the
        /// output.
        /// </summary>
        private GeodeticDatumKind originalGeodeticDatumKindField;
        
        /// <summary>
        /// Same default-to-zero rule. The HeightKindType enum is shared with the transformation
        /// classes below.
        /// </summary>
        private HeightKindType originalHeightKindField;

        /// <summary>
        /// Serialized as child element WGS84, and omitted when null.
        /// </summary>
        public CoordinateTypeCoordinatesWGS84 WGS84 {
            get {
                return this.wGS84Field;
            }
            set {
                this.wGS84Field = value;
            }
        }
        
        /// <summary>
        /// Serialized as child element Local, and omitted when null.
        /// </summary>
        public CoordinateTypeCoordinatesLocal Local {
            get {
                return this.localField;
            }
            set {
                this.localField = value;
            }
        }
        
        /// <summary>
        /// The enum member name, or its XmlEnum override, becomes the attribute text. An input
        /// value that matches no member makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CoordSysKind originalCoordSysKind {
            get {
                return this.originalCoordSysKindField;
            }
            set {
                this.originalCoordSysKindField = value;
            }
        }
        
        /// <summary>
        /// Always serialized as an attribute. See originalCoordSysKind for how unmatched text is
        /// handled.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GeodeticDatumKind originalGeodeticDatumKind {
            get {
                return this.originalGeodeticDatumKindField;
            }
            set {
                this.originalGeodeticDatumKindField = value;
            }
        }
        
        /// <summary>
        /// Always serialized as an attribute, because it has no Specified partner.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HeightKindType originalHeightKind {
            get {
                return this.originalHeightKindField;
            }
            set {
                this.originalHeightKindField = value;
            }
        }
    }
    
    /// <summary>
    /// WGS84 frame with an optional Cartesian child and an optional Geodetic child. Each is omitted
    /// from output when null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class CoordinateTypeCoordinatesWGS84 {
        
        /// <summary>
        /// Shares CartesianCoordinateType with the Local frame, so its x, y and z attributes are
        /// always written whenever this child exists.
        /// </summary>
        private CartesianCoordinateType cartesianField;
        
        /// <summary>
        /// Typed as the derived CoordinateTypeCoordinatesWGS84Geodetic. A plain
        /// GeodeticCoordinateType instance cannot be assigned here, although the derived instance
        /// can be passed wherever the base is expected.
        /// </summary>
        private CoordinateTypeCoordinatesWGS84Geodetic geodeticField;
        
        /// <summary>
        /// Child element Cartesian. It is null when absent in the input.
        /// </summary>
        public CartesianCoordinateType Cartesian {
            get {
                return this.cartesianField;
            }
            set {
                this.cartesianField = value;
            }
        }
        
        /// <summary>
        /// Child element Geodetic. Its lat, lon, hghtE and hghthO attributes follow the inherited
        /// Specified rules.
        /// </summary>
        public CoordinateTypeCoordinatesWGS84Geodetic Geodetic {
            get {
                return this.geodeticField;
            }
            set {
                this.geodeticField = value;
            }
        }
    }
    
    /// <summary>
    /// Adds no members. It serializes exactly the four attributes and Specified flags inherited
    /// from GeodeticCoordinateType, but as an anonymous type distinct from its base.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class CoordinateTypeCoordinatesWGS84Geodetic : GeodeticCoordinateType {
    }
    
    /// <summary>
    /// Local frame with up to three optional child elements, Cartesian, Geodetic and Grid. Grid
    /// exists only in this frame.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class CoordinateTypeCoordinatesLocal {
        
        /// <summary>
        /// Null unless a Local Cartesian child was read or assigned.
        /// </summary>
        private CartesianCoordinateType cartesianField;
        
        /// <summary>
        /// Declared as the base GeodeticCoordinateType, unlike the WGS84 frame, so any instance of
        /// that type or a subclass fits here.
        /// </summary>
        private GeodeticCoordinateType geodeticField;
        
        /// <summary>
        /// The only place in these classes where GridCoordinateType is used.
        /// </summary>
        private GridCoordinateType gridField;
        
        /// <summary>
        /// Child element Cartesian, omitted when null.
        /// </summary>
        public CartesianCoordinateType Cartesian {
            get {
                return this.cartesianField;
            }
            set {
                this.cartesianField = value;
            }
        }
        
        /// <summary>
        /// Child element Geodetic, omitted when null.
        /// </summary>
        public GeodeticCoordinateType Geodetic {
            get {
                return this.geodeticField;
            }
            set {
                this.geodeticField = value;
            }
        }
        
        /// <summary>
        /// Child element Grid, omitted when null. Its individual attributes still depend on their
        /// Specified flags.
        /// </summary>
        public GridCoordinateType Grid {
            get {
                return this.gridField;
            }
            set {
                this.gridField = value;
            }
        }
    }

    /// <summary>
    /// Five double parameters and a height kind, all plain attributes with no Specified flags.
    /// Every value is written on output, and any missing on input reads as 0 or the enum's zero
    /// value. The class only stores parameters and applies nothing.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class Approx1DTransformationType {
        
        /// <summary>
        /// Raw double from attribute parA, 0 if absent.
        /// </summary>
        private double parAField;
        
        private double parBField;
        
        private double parCField;
        
        private double x0Field;
        
        private double y0Field;
        
        private HeightKindType heightKindField;
        
        /// <summary>
        /// Attribute name parA. XML names are case sensitive, so the spelling here must match the
        /// input exactly.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double parA {
            get {
                return this.parAField;
            }
            set {
                this.parAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double parB {
            get {
                return this.parBField;
            }
            set {
                this.parBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double parC {
            get {
                return this.parCField;
            }
            set {
                this.parCField = value;
            }
        }
        
        /// <summary>
        /// Attribute name is X0 with a capital X, unlike most lower-case names in this file, so an
        /// input attribute spelled x0 would not bind and the value would stay 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double X0 {
            get {
                return this.x0Field;
            }
            set {
                this.x0Field = value;
            }
        }
        
        /// <summary>
        /// Attribute name is Y0 with a capital Y. The same case-sensitivity caveat as X0 applies.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Y0 {
            get {
                return this.y0Field;
            }
            set {
                this.y0Field = value;
            }
        }
        
        /// <summary>
        /// Always written. An unset field produces the HeightKindType value with underlying 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HeightKindType heightKind {
            get {
                return this.heightKindField;
            }
            set {
                this.heightKindField = value;
            }
        }
    }
    
    /// <summary>
    /// Seven attributes for a 2D Helmert parameter set: rotation, a rotation origin, two shifts,
    /// scale and a model kind. None has a Specified flag, so all seven are always emitted and
    /// missing ones read as 0. No units or angle conventions are enforced here; values pass through
    /// unchanged.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class Helmert2DTransformationType {
        
        /// <summary>
        /// Stored exactly as parsed, with no normalisation of the angle range.
        /// </summary>
        private double rotationField;
        
        /// <summary>
        /// Paired with rotationOriginalYField as the X and Y of one origin. The two are independent
        /// fields, so nothing forces both to be set together.
        /// </summary>
        private double rotationOriginalXField;
        
        private double rotationOriginalYField;
        
        /// <summary>
        /// Attribute shiftdX, spelled with a lower-case d between shift and X.
        /// </summary>
        private double shiftdXField;
        
        private double shiftdYField;
        
        /// <summary>
        /// Reads as 0 when absent, not 1, so code applying this scale must decide how to treat a
        /// missing value.
        /// </summary>
        private double scaleField;
        
        /// <summary>
        /// Always written. It holds the TransformationModelType value with underlying 0 if never
        /// set.
        /// </summary>
        private TransformationModelType transformationModelField;
        
        /// <summary>
        /// Attribute rotation, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotation {
            get {
                return this.rotationField;
            }
            set {
                this.rotationField = value;
            }
        }
        
        /// <summary>
        /// Attribute rotationOriginalX, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotationOriginalX {
            get {
                return this.rotationOriginalXField;
            }
            set {
                this.rotationOriginalXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotationOriginalY {
            get {
                return this.rotationOriginalYField;
            }
            set {
                this.rotationOriginalYField = value;
            }
        }
        
        /// <summary>
        /// Attribute name keeps the shiftd spelling, so renaming the property changes the XML
        /// contract.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double shiftdX {
            get {
                return this.shiftdXField;
            }
            set {
                this.shiftdXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double shiftdY {
            get {
                return this.shiftdYField;
            }
            set {
                this.shiftdYField = value;
            }
        }
        
        /// <summary>
        /// Attribute scale, always written even when 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
            }
        }
        
        /// <summary>
        /// Enum attribute. Input text that matches no member of TransformationModelType makes
        /// deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TransformationModelType transformationModel {
            get {
                return this.transformationModelField;
            }
            set {
                this.transformationModelField = value;
            }
        }
    }
    
    /// <summary>
    /// 3D counterpart of Helmert2DTransformationType, with three rotations, a three-part rotation
    /// origin, three shifts, scale, a height kind and a model kind. All twelve attributes are
    /// always written and default to 0 or the enum's zero value when absent. It is the type carried
    /// by HexagonLandXMLCoordinateSystemDatumTransformation.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class Helmert3DTransformationType {
        
        /// <summary>
        /// One of three independent rotation components. No angle unit or rotation order is encoded
        /// here.
        /// </summary>
        private double rotationXField;
        
        private double rotationYField;
        
        private double rotationZField;
        
        /// <summary>
        /// Together with the Y and Z fields this forms one origin point, though each component is
        /// set separately.
        /// </summary>
        private double rotationOriginalXField;
        
        private double rotationOriginalYField;
        
        private double rotationOriginalZField;
        
        /// <summary>
        /// Attribute shiftdX, again spelled with the lower-case d.
        /// </summary>
        private double shiftdXField;
        
        private double shiftdYField;
        
        private double shiftdZField;
        
        /// <summary>
        /// Like the 2D case, this reads as 0, not 1, when the attribute is missing.
        /// </summary>
        private double scaleField;
        
        /// <summary>
        /// Present here but not on Helmert2DTransformationType, so the 3D form also carries a
        /// height kind.
        /// </summary>
        private HeightKindType heightKindField;
        
        private TransformationModelType transformationModelField;
        
        /// <summary>
        /// Attribute rotationX, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotationX {
            get {
                return this.rotationXField;
            }
            set {
                this.rotationXField = value;
            }
        }
        
        /// <summary>
        /// Attribute rotationY, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotationY {
            get {
                return this.rotationYField;
            }
            set {
                this.rotationYField = value;
            }
        }
        
        /// <summary>
        /// Attribute rotationZ, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotationZ {
            get {
                return this.rotationZField;
            }
            set {
                this.rotationZField = value;
            }
        }
        
        /// <summary>
        /// Attribute rotationOriginalX, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotationOriginalX {
            get {
                return this.rotationOriginalXField;
            }
            set {
                this.rotationOriginalXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotationOriginalY {
            get {
                return this.rotationOriginalYField;
            }
            set {
                this.rotationOriginalYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double rotationOriginalZ {
            get {
                return this.rotationOriginalZField;
            }
            set {
                this.rotationOriginalZField = value;
            }
        }
        
        /// <summary>
        /// Attribute shiftdX, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double shiftdX {
            get {
                return this.shiftdXField;
            }
            set {
                this.shiftdXField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double shiftdY {
            get {
                return this.shiftdYField;
            }
            set {
                this.shiftdYField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double shiftdZ {
            get {
                return this.shiftdZField;
            }
            set {
                this.shiftdZField = value;
            }
        }
        
        /// <summary>
        /// Attribute scale, always written even when 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
            }
        }
        
        /// <summary>
        /// Always written. It holds the HeightKindType value with underlying 0 if never set.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HeightKindType heightKind {
            get {
                return this.heightKindField;
            }
            set {
                this.heightKindField = value;
            }
        }
        
        /// <summary>
        /// Same enum as in the 2D type. Unmatched input text makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TransformationModelType transformationModel {
            get {
                return this.transformationModelField;
            }
            set {
                this.transformationModelField = value;
            }
        }
    }

    /// <summary>
    /// Unlike every other class in this file, it is bound to the LandXML-1.2 namespace, so its
    /// attributes are matched within that schema's element. All four members are strings.
    /// XmlSerializer omits a string attribute whose value is null, so unset members simply do not
    /// appear.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    public class DocFileRef {
        
        /// <summary>
        /// Null when the name attribute is absent on read.
        /// </summary>
        private string nameField;
        
        private string locationField;
        
        private string fileTypeField;
        
        private string fileFormatField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <summary>
        /// DataType anyURI still maps to a plain string. The text is kept as given and is not
        /// parsed into a Uri object.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <summary>
        /// Free-text attribute fileType, null when absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
        
        /// <summary>
        /// Free-text attribute fileFormat, null when absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fileFormat {
            get {
                return this.fileFormatField;
            }
            set {
                this.fileFormatField = value;
            }
        }
    }
    
    /// <summary>
    /// Pairs one Helmert3DTransformation child element with a name attribute. Either may be null
    /// and is then left out of the output.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemDatumTransformation {
        
        /// <summary>
        /// Null unless a Helmert3DTransformation child was read or assigned.
        /// </summary>
        private Helmert3DTransformationType helmert3DTransformationField;
        
        private string nameField;
        
        /// <summary>
        /// Child element Helmert3DTransformation. All twelve of its attributes are written whenever
        /// this child exists.
        /// </summary>
        public Helmert3DTransformationType Helmert3DTransformation {
            get {
                return this.helmert3DTransformationField;
            }
            set {
                this.helmert3DTransformationField = value;
            }
        }
        
        /// <summary>
        /// String attribute name, omitted when null.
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
    
    /// <summary>
    /// Holds a projection as a name attribute plus exactly one projection element stored in Item.
    /// Because several XmlElement attributes share the one object-typed property, the element name
    /// chosen on read decides the runtime class, and the runtime class chosen on write decides the
    /// element name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjection {
        
        /// <summary>
        /// Typed as object, so callers must type-test or cast it to one of the eleven listed
        /// classes to read parameters. It is null when no projection element is present.
        /// </summary>
        private object itemField;
        
        private string nameField;
        
        /// <summary>
        /// The element name comes from the attribute, not the class: a Cassini-SoldnerProjection
        /// element, hyphen included, yields a
        /// HexagonLandXMLCoordinateSystemProjectionCassiniSoldnerProjection instance, and a
        /// UTMProjection element yields the UTM class. Assigning any object whose type is not in
        /// this list makes serialization throw, because the serializer cannot pick an element name
        /// for it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Cassini-SoldnerProjection", typeof(HexagonLandXMLCoordinateSystemProjectionCassiniSoldnerProjection))]
        [System.Xml.Serialization.XmlElementAttribute("CustomizedProjection", typeof(HexagonLandXMLCoordinateSystemProjectionCustomizedProjection))]
        [System.Xml.Serialization.XmlElementAttribute("DoubleStereographicProjection", typeof(HexagonLandXMLCoordinateSystemProjectionDoubleStereographicProjection))]
        [System.Xml.Serialization.XmlElementAttribute("LambertConformalConicProjection", typeof(HexagonLandXMLCoordinateSystemProjectionLambertConformalConicProjection))]
        [System.Xml.Serialization.XmlElementAttribute("LambertProjectionWithoutScale", typeof(HexagonLandXMLCoordinateSystemProjectionLambertProjectionWithoutScale))]
        [System.Xml.Serialization.XmlElementAttribute("MercatorProjection", typeof(HexagonLandXMLCoordinateSystemProjectionMercatorProjection))]
        [System.Xml.Serialization.XmlElementAttribute("ObliqueMercator", typeof(HexagonLandXMLCoordinateSystemProjectionObliqueMercator))]
        [System.Xml.Serialization.XmlElementAttribute("PolarStereographicProjection", typeof(HexagonLandXMLCoordinateSystemProjectionPolarStereographicProjection))]
        [System.Xml.Serialization.XmlElementAttribute("RectifiedSkewedOrthometricProjection", typeof(HexagonLandXMLCoordinateSystemProjectionRectifiedSkewedOrthometricProjection))]
        [System.Xml.Serialization.XmlElementAttribute("TransverseMercatorProjection", typeof(HexagonLandXMLCoordinateSystemProjectionTransverseMercatorProjection))]
        [System.Xml.Serialization.XmlElementAttribute("UTMProjection", typeof(HexagonLandXMLCoordinateSystemProjectionUTMProjection))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <summary>
        /// String attribute name, omitted when null.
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
    
    /// <summary>
    /// Four double attributes (falseE, falseN, lambda0, phi0) with no Specified flags. All four are
    /// always written and any missing on read becomes 0.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionCassiniSoldnerProjection {
        
        /// <summary>
        /// Reads as 0 when absent. The same holds for every falseE and falseN field in the
        /// projection classes below.
        /// </summary>
        private double falseEField;
        
        private double falseNField;
        
        /// <summary>
        /// Raw double for lambda0. No angle unit is imposed here.
        /// </summary>
        private double lambda0Field;
        
        private double phi0Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi0 {
            get {
                return this.phi0Field;
            }
            set {
                this.phi0Field = value;
            }
        }
    }
    
    /// <summary>
    /// Carries only an enum attribute. It is always written, using the CustomizedProjectionKind
    /// value with underlying 0 if never set, and unmatched input text makes deserialization fail.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionCustomizedProjection {
        
        private CustomizedProjectionKind customizedProjectionKindField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CustomizedProjectionKind customizedProjectionKind {
            get {
                return this.customizedProjectionKindField;
            }
            set {
                this.customizedProjectionKindField = value;
            }
        }
    }
    
    /// <summary>
    /// Same four parameters as the Cassini-Soldner class plus scale0. All five are always written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionDoubleStereographicProjection {
        
        private double falseEField;
        
        private double falseNField;
        
        private double lambda0Field;
        
        private double phi0Field;
        
        /// <summary>
        /// Reads as 0, not 1, when scale0 is missing from the input. A caller using it as a scale
        /// factor must handle that case.
        /// </summary>
        private double scale0Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi0 {
            get {
                return this.phi0Field;
            }
            set {
                this.phi0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale0 {
            get {
                return this.scale0Field;
            }
            set {
                this.scale0Field = value;
            }
        }
    }
    
    /// <summary>
    /// Double-stereographic parameters plus a sixth double, phi, all always written. It shares no
    /// base class with the other projection classes, so each falseE or lambda0 is a separate member
    /// per type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionLambertConformalConicProjection {
        
        private double falseEField;
        
        private double falseNField;
        
        private double lambda0Field;
        
        private double phi0Field;
        
        private double scale0Field;
        
        /// <summary>
        /// Separate from phi0Field. Both are plain doubles with no relation enforced between them.
        /// </summary>
        private double phiField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi0 {
            get {
                return this.phi0Field;
            }
            set {
                this.phi0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale0 {
            get {
                return this.scale0Field;
            }
            set {
                this.scale0Field = value;
            }
        }
        
        /// <summary>
        /// Attribute phi, distinct from attribute phi0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi {
            get {
                return this.phiField;
            }
            set {
                this.phiField = value;
            }
        }
    }
    
    /// <summary>
    /// Has no scale0. It carries phi1 and phi2 alongside phi0, all six doubles always written.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionLambertProjectionWithoutScale {
        
        private double falseEField;
        
        private double falseNField;
        
        private double lambda0Field;
        
        private double phi0Field;
        
        /// <summary>
        /// Independent of phi2Field. Nothing checks their order or that they differ.
        /// </summary>
        private double phi1Field;
        
        private double phi2Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi0 {
            get {
                return this.phi0Field;
            }
            set {
                this.phi0Field = value;
            }
        }
        
        /// <summary>
        /// Attribute phi1, 0 when absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi1 {
            get {
                return this.phi1Field;
            }
            set {
                this.phi1Field = value;
            }
        }
        
        /// <summary>
        /// Attribute phi2, 0 when absent.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi2 {
            get {
                return this.phi2Field;
            }
            set {
                this.phi2Field = value;
            }
        }
    }
    
    /// <summary>
    /// The smallest numeric projection class, with only falseE, falseN and lambda0. It has no phi0
    /// or scale0.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionMercatorProjection {
        
        private double falseEField;
        
        private double falseNField;
        
        private double lambda0Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
    }
    
    /// <summary>
    /// Seven attributes: the four common doubles, angle, an AngleChoiceType enum and scale0. All
    /// are always written, so the enum goes out as its zero value if never set.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionObliqueMercator {
        
        private double falseEField;
        
        private double falseNField;
        
        private double lambda0Field;
        
        private double phi0Field;
        
        /// <summary>
        /// The meaning of this value is selected by angleChoiceField. The class itself does not
        /// interpret either.
        /// </summary>
        private double angleField;
        
        /// <summary>
        /// Enum attribute angleChoice. Unmatched input text makes deserialization fail.
        /// </summary>
        private AngleChoiceType angleChoiceField;
        
        private double scale0Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi0 {
            get {
                return this.phi0Field;
            }
            set {
                this.phi0Field = value;
            }
        }
        
        /// <summary>
        /// Attribute angle, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double angle {
            get {
                return this.angleField;
            }
            set {
                this.angleField = value;
            }
        }
        
        /// <summary>
        /// Always emitted with the angle, even when unset.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AngleChoiceType angleChoice {
            get {
                return this.angleChoiceField;
            }
            set {
                this.angleChoiceField = value;
            }
        }
        
        /// <summary>
        /// Attribute scale0, 0 when absent on read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale0 {
            get {
                return this.scale0Field;
            }
            set {
                this.scale0Field = value;
            }
        }
    }
    
    /// <summary>
    /// Same five doubles as the double-stereographic class (falseE, falseN, lambda0, phi0, scale0),
    /// declared again here as a separate type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionPolarStereographicProjection {
        
        private double falseEField;
        
        private double falseNField;
        
        private double lambda0Field;
        
        private double phi0Field;
        
        /// <summary>
        /// Reads as 0, not 1, when missing, like the other scale0 fields.
        /// </summary>
        private double scale0Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi0 {
            get {
                return this.phi0Field;
            }
            set {
                this.phi0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale0 {
            get {
                return this.scale0Field;
            }
            set {
                this.scale0Field = value;
            }
        }
    }
    
    /// <summary>
    /// The oblique Mercator set of seven attributes plus the bool rectify. The bool has no
    /// Specified flag, so it is always written, as false if never set, and reads as false when
    /// absent.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionRectifiedSkewedOrthometricProjection {
        
        private double falseEField;
        
        private double falseNField;
        
        private double lambda0Field;
        
        private double phi0Field;
        
        private double angleField;
        
        private AngleChoiceType angleChoiceField;
        
        private double scale0Field;
        
        /// <summary>
        /// The serializer writes this as the XML boolean text true or false.
        /// </summary>
        private bool rectifyField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi0 {
            get {
                return this.phi0Field;
            }
            set {
                this.phi0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double angle {
            get {
                return this.angleField;
            }
            set {
                this.angleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AngleChoiceType angleChoice {
            get {
                return this.angleChoiceField;
            }
            set {
                this.angleChoiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale0 {
            get {
                return this.scale0Field;
            }
            set {
                this.scale0Field = value;
            }
        }
        
        /// <summary>
        /// Attribute rectify, always written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool rectify {
            get {
                return this.rectifyField;
            }
            set {
                this.rectifyField = value;
            }
        }
    }
    
    /// <summary>
    /// The four common doubles plus zoneWidth and scale0, all always written and 0 when absent.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionTransverseMercatorProjection {
        
        private double falseEField;
        
        private double falseNField;
        
        private double lambda0Field;
        
        private double phi0Field;
        
        /// <summary>
        /// A plain double for zoneWidth. No relation to lambda0Field is computed or checked here.
        /// </summary>
        private double zoneWidthField;
        
        private double scale0Field;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseE {
            get {
                return this.falseEField;
            }
            set {
                this.falseEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double falseN {
            get {
                return this.falseNField;
            }
            set {
                this.falseNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double lambda0 {
            get {
                return this.lambda0Field;
            }
            set {
                this.lambda0Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double phi0 {
            get {
                return this.phi0Field;
            }
            set {
                this.phi0Field = value;
            }
        }
        
        /// <summary>
        /// Attribute zoneWidth, 0 when absent on read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double zoneWidth {
            get {
                return this.zoneWidthField;
            }
            set {
                this.zoneWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double scale0 {
            get {
                return this.scale0Field;
            }
            set {
                this.scale0Field = value;
            }
        }
    }
    
    /// <summary>
    /// Describes a UTM zone by hemisphere and zone number only, with no false origin or scale
    /// fields.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectionUTMProjection {
        
        /// <summary>
        /// Always written. It holds the HemisphereType value with underlying 0 if never set.
        /// </summary>
        private HemisphereType hemisphereField;
        
        /// <summary>
        /// Kept as a string because XmlSerializer maps the unbounded schema integer type to string.
        /// Callers must parse it to get a number, and null means the attribute is absent.
        /// </summary>
        private string zoneNumberField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HemisphereType hemisphere {
            get {
                return this.hemisphereField;
            }
            set {
                this.hemisphereField = value;
            }
        }
        
        /// <summary>
        /// DataType integer makes the schema type xs:integer while the value stays a string. A null
        /// value leaves the attribute out of the output.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string zoneNumber {
            get {
                return this.zoneNumberField;
            }
            set {
                this.zoneNumberField = value;
            }
        }
    }
}
