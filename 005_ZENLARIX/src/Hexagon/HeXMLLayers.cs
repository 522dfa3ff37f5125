/*
 * Classes that XmlSerializer maps to and from parts of a HeXML document: free codes, string line
 * and tunnel layers, tunnel profiles and rotation tables in the HeXML namespace, and the LandXML
 * Line and Curve geometry in the LandXML namespace. Each class keeps private fields behind plain
 * get/set properties, and the XML attributes on those properties decide whether a value becomes an
 * XML attribute or a child element. Optional value-type attributes come paired with a bool whose
 * name ends in Specified. The serializer reads that flag to decide whether to write the attribute,
 * and sets it when the attribute is present on reading. A rotation table nests its rows as
 * repeated elements, and a curve keeps its points in two parallel arrays.
 */
namespace ZENLARIX.Hexagon {
    using System.Xml.Serialization;

    /// <summary>
    /// One entry of the FreeCodes list of a HexagonLandXML block.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLFreeCode {
        
        /// <summary>
        /// A null value leaves the code attribute out when writing, and an absent attribute reads
        /// back as null.
        /// </summary>
        private string codeField;
        
        private string descField;
        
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
    /// A string line layer: its centre line and the string lines it includes or excludes, as
    /// comma separated alignment names.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsRRStringLineLayer {
        
        /// <summary>
        /// Attribute names in these classes are the property names as they stand, so renaming a
        /// public property changes the XML it reads and writes.
        /// </summary>
        private string nameField;
        
        private string centreLineField;
        
        private string inclStringlinesField;
        
        private string excludedField;
        
        /// <summary>
        /// Holds false both when sorted was written as false and when it was absent; only
        /// sortedSpecified tells the two cases apart.
        /// </summary>
        private bool sortedField;
        
        private bool sortedFieldSpecified;
        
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
        public string centreLine {
            get {
                return this.centreLineField;
            }
            set {
                this.centreLineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string inclStringlines {
            get {
                return this.inclStringlinesField;
            }
            set {
                this.inclStringlinesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string excluded {
            get {
                return this.excludedField;
            }
            set {
                this.excludedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool sorted {
            get {
                return this.sortedField;
            }
            set {
                this.sortedField = value;
            }
        }
        
        /// <summary>
        /// XmlSerializer links this flag to sorted through the Specified suffix, and XmlIgnore
        /// keeps the flag itself out of the XML; code that sets sorted must also set this to true,
        /// or the value is dropped when writing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sortedSpecified {
            get {
                return this.sortedFieldSpecified;
            }
            set {
                this.sortedFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// A tunnel design layer: its profile type, rotation table and visibility.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelLayer {
        
        /// <summary>
        /// AnonymousType=true ties each HeXML class to an inline type of its element in the schema
        /// rather than to a named schema type.
        /// </summary>
        private string nameField;
        
        /// <summary>
        /// Written as the XML name of the enum value, and only when profileTypeSpecified is true.
        /// </summary>
        private profileTypeType profileTypeField;
        
        private bool profileTypeFieldSpecified;
        
        private bool rotateField;
        
        /// <summary>
        /// rotate with rotateSpecified and show with showSpecified follow the same pairing as
        /// profileType.
        /// </summary>
        private bool rotateFieldSpecified;
        
        private string rotationTableField;
        
        private bool showField;
        
        private bool showFieldSpecified;
        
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
        public profileTypeType profileType {
            get {
                return this.profileTypeField;
            }
            set {
                this.profileTypeField = value;
            }
        }
        
        /// <summary>
        /// Set by the serializer when profileType is present on reading; leaving it false writes no
        /// profileType attribute even though the field holds a value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool profileTypeSpecified {
            get {
                return this.profileTypeFieldSpecified;
            }
            set {
                this.profileTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool rotate {
            get {
                return this.rotateField;
            }
            set {
                this.rotateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rotateSpecified {
            get {
                return this.rotateFieldSpecified;
            }
            set {
                this.rotateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string rotationTable {
            get {
                return this.rotationTableField;
            }
            set {
                this.rotationTableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool show {
            get {
                return this.showField;
            }
            set {
                this.showField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool showSpecified {
            get {
                return this.showFieldSpecified;
            }
            set {
                this.showFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// A named theoretical tunnel profile.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelProfile {
        
        /// <summary>
        /// An instance with a null name serializes with no attributes at all.
        /// </summary>
        private string nameField;
        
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
    /// A named table of tunnel rotations, one row per start station.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTable {
        
        /// <summary>
        /// Each array entry becomes one RRTunnelRotation element placed directly inside the table
        /// element, in array order and with no wrapper element; a null array writes no rows.
        /// </summary>
        private HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTableRRTunnelRotation[] rRTunnelRotationField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute("RRTunnelRotation")]
        public HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTableRRTunnelRotation[] RRTunnelRotation {
            get {
                return this.rRTunnelRotationField;
            }
            set {
                this.rRTunnelRotationField = value;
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
    /// One rotation row: from staStart on, the profile turns by Rotation about the point offset
    /// by RotateOffsetHz and RotateOffsetVt.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTableRRTunnelRotation {
        
        /// <summary>
        /// None of the four doubles has a Specified partner, so each is always written, as 0 when
        /// never set, and an absent attribute reads back as 0.
        /// </summary>
        private double staStartField;
        
        private double rotateOffsetHzField;
        
        private double rotateOffsetVtField;
        
        private double rotationField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double staStart {
            get {
                return this.staStartField;
            }
            set {
                this.staStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double RotateOffsetHz {
            get {
                return this.rotateOffsetHzField;
            }
            set {
                this.rotateOffsetHzField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double RotateOffsetVt {
            get {
                return this.rotateOffsetVtField;
            }
            set {
                this.rotateOffsetVtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Rotation {
            get {
                return this.rotationField;
            }
            set {
                this.rotationField = value;
            }
        }
    }
    
    /// <summary>
    /// LandXML Line: a straight segment from Start to End.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    public class Line {
        
        /// <summary>
        /// With no XML attribute on the property, Start and End become child elements named after
        /// the properties; a null point writes no element.
        /// </summary>
        private PointType startField;
        
        private PointType endField;
        
        public PointType Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        public PointType End {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }
    }
    
    /// <summary>
    /// LandXML Curve: an arc given by its Start, Center, End or PI points; ItemsElementName names
    /// the role of the point at the same index of Items.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    public class Curve {
        
        /// <summary>
        /// Items and ItemsElementName run in parallel: the point at Items[i] is written under the
        /// element name in ItemsElementName[i]. For example, Items {a, b, c} with names {Start,
        /// Center, End} writes Start, Center and End elements in that order, and reading fills both
        /// arrays the same way.
        /// </summary>
        private object[] itemsField;
        
        private ItemsChoiceType[] itemsElementNameField;
        
        /// <summary>
        /// No Specified partner, so rot is always written, with the enum's default value when it
        /// was never set.
        /// </summary>
        private clockwise rotField;
        
        private curveType crvTypeField;
        
        private bool crvTypeFieldSpecified;
        
        /// <summary>
        /// radius and crvType are optional: each is written only when its Specified flag is true,
        /// so setting radius alone writes nothing for it.
        /// </summary>
        private double radiusField;
        
        private bool radiusFieldSpecified;
        
        /// <summary>
        /// Every name maps to PointType, so each item must be a PointType; since the type alone
        /// cannot pick the element name, the choice identifier does.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Center", typeof(PointType))]
        [System.Xml.Serialization.XmlElementAttribute("End", typeof(PointType))]
        [System.Xml.Serialization.XmlElementAttribute("PI", typeof(PointType))]
        [System.Xml.Serialization.XmlElementAttribute("Start", typeof(PointType))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the name array out of the XML because it only steers Items; any change
        /// to Items needs a matching entry here at the same index.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public clockwise rot {
            get {
                return this.rotField;
            }
            set {
                this.rotField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public curveType crvType {
            get {
                return this.crvTypeField;
            }
            set {
                this.crvTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool crvTypeSpecified {
            get {
                return this.crvTypeFieldSpecified;
            }
            set {
                this.crvTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double radius {
            get {
                return this.radiusField;
            }
            set {
                this.radiusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool radiusSpecified {
            get {
                return this.radiusFieldSpecified;
            }
            set {
                this.radiusFieldSpecified = value;
            }
        }
    }
}
