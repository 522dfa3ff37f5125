/*
 * Object model that XmlSerializer maps to and from a field-book XML document. The root class holds
 * a coordinate system and repeated point, survey, plan feature, parcel, alignment and free-code
 * collections, and the other classes describe nested elements and groups of attributes. Each class
 * keeps a private backing field per property and has no logic beyond one constructor default, so
 * reading and writing are controlled entirely by the serialization attributes. Optional
 * value-typed attributes use the paired XxxSpecified convention: an ignored bool property decides
 * whether the attribute is written, and records whether it was present when read. The types are
 * spread over two XML namespaces, so a class's namespace setting has to match the documents it
 * reads.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace ZENLARIX.Hexagon 
{
	/// <remarks/>
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2", IsNullable=false)]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXML
    {
        /// <summary>
        /// Holds the single CoordinateSystem child element. It stays null when the document has
        /// none, and a null value writes no element.
        /// </summary>
        private HexagonLandXMLCoordinateSystem coordinateSystemField;

        /// <summary>
        /// Backing array for the repeated Point elements. Because the property uses XmlElement
        /// rather than XmlArray, each item sits directly under the root with no wrapper element,
        /// and a null array writes no Point elements.
        /// </summary>
        private HexagonLandXMLPoint[] pointField;

        private HexagonLandXMLSurvey[] surveyField;

        /// <summary>
        /// Plan features, parcels, surveys and alignments follow the same unwrapped,
        /// repeated-element layout as the points above.
        /// </summary>
        private HexagonLandXMLPlanFeature[] planFeatureField;

        private HexagonLandXMLParcel[] parcelField;

        private HexagonLandXMLAlignments[] alignmentsField;

        /// <summary>
        /// Unlike the other collections, FreeCodes has no XmlElement attribute, so the serializer
        /// treats it as an array: one FreeCodes wrapper element holds one FreeCode element per
        /// item.
        /// </summary>
        private HexagonLandXMLFreeCode[] freeCodesField;

        /// <summary>
        /// Public field rather than property, written as the xsi:schemaLocation attribute of the
        /// root. Because it starts with a value, every serialized document carries it unless a
        /// caller sets it to null. Reading a document that has the attribute replaces the initial
        /// value with the file's own.
        /// </summary>
        [XmlAttribute("schemaLocation", Namespace = "http://www.w3.org/2001/XMLSchema-instance")]
        public string xsiSchemaLocation = "http://xml.hexagon.com/schema/HeXML-1.2.xsd";

        /// <remarks/>
        public HexagonLandXMLCoordinateSystem CoordinateSystem
        {
            get
            {
                // Returns the stored reference itself, so changes made through it change what is
                // serialized next.
                return this.coordinateSystemField;
            }
            set
            {
                this.coordinateSystemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Point")]
        public HexagonLandXMLPoint[] Point
        {
            get
            {
                // The array is returned as it is, not copied, so editing an entry edits this
                // document; changing the number of points means assigning a new array through the
                // setter.
                return this.pointField;
            }
            set
            {
                // Assigning null removes every Point element from the next serialization.
                this.pointField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Survey")]
        public HexagonLandXMLSurvey[] Survey
        {
            get
            {
                return this.surveyField;
            }
            set
            {
                this.surveyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PlanFeature")]
        public HexagonLandXMLPlanFeature[] PlanFeature
        {
            get
            {
                return this.planFeatureField;
            }
            set
            {
                this.planFeatureField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Parcel")]
        public HexagonLandXMLParcel[] Parcel
        {
            get
            {
                // Same shared-array behaviour as Point: a caller holding this array sees later
                // edits to its entries.
                return this.parcelField;
            }
            set
            {
                this.parcelField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Alignments")]
        public HexagonLandXMLAlignments[] Alignments
        {
            get
            {
                return this.alignmentsField;
            }
            set
            {
                this.alignmentsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("FreeCode", IsNullable=false)]
        public HexagonLandXMLFreeCode[] FreeCodes
        {
            get
            {
                // Returns the array that becomes the children of the FreeCodes wrapper; when it is
                // null the wrapper element is left out.
                return this.freeCodesField;
            }
            set
            {
                this.freeCodesField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystem
    {
        /// <summary>
        /// Ellipsoid child element, whose name and axis values are held in
        /// HexagonLandXMLCoordinateSystemEllipsoid.
        /// </summary>
        private HexagonLandXMLCoordinateSystemEllipsoid ellipsoidField;

        private HexagonLandXMLCoordinateSystemDatumTransformation datumTransformationField;

        private HexagonLandXMLCoordinateSystemProjection projectionField;

        private HexagonLandXMLCoordinateSystemProjectedTransformation projectedTransformationField;

        private HexagonLandXMLCoordinateSystemGeoidModel geoidModelField;

        private HexagonLandXMLCoordinateSystemCsCsModel csCsModelField;

        private string nameField;

        /// <summary>
        /// Enum value for the type attribute. An enum cannot be null to show that it is absent, so
        /// it is written only when typeFieldSpecified is true.
        /// </summary>
        private CoordinateSystemType typeField;

        /// <summary>
        /// Partner flag of typeField in the Specified convention. It is false after construction,
        /// so a new object writes no type attribute until a caller sets typeSpecified; when
        /// reading, the serializer sets it to true if the attribute was present.
        /// </summary>
        private bool typeFieldSpecified;

        /// <summary>
        /// Has no Specified partner. Its absence is handled by the constructor default together
        /// with the DefaultValue attribute on its property.
        /// </summary>
        private ResidualDistrKindType residualDistributionKindField;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor like this one to create the
        /// object before filling it from the document.
        /// </summary>
        public HexagonLandXMLCoordinateSystem()
        {
            // Starts from the same value named in DefaultValue on residualDistributionKind. The
            // serializer skips an attribute equal to its declared default and does not assign one
            // that is missing, so this line keeps a document without the attribute reading back as
            // nodistribution. Changing one of the two values without the other would make a
            // written and re-read object differ.
            this.residualDistributionKindField = ResidualDistrKindType.nodistribution;
        }

        /// <remarks/>
        public HexagonLandXMLCoordinateSystemEllipsoid Ellipsoid
        {
            get
            {
                return this.ellipsoidField;
            }
            set
            {
                this.ellipsoidField = value;
            }
        }

        /// <remarks/>
        public HexagonLandXMLCoordinateSystemDatumTransformation DatumTransformation
        {
            get
            {
                return this.datumTransformationField;
            }
            set
            {
                this.datumTransformationField = value;
            }
        }

        /// <remarks/>
        public HexagonLandXMLCoordinateSystemProjection Projection
        {
            get
            {
                return this.projectionField;
            }
            set
            {
                this.projectionField = value;
            }
        }

        /// <remarks/>
        public HexagonLandXMLCoordinateSystemProjectedTransformation ProjectedTransformation
        {
            get
            {
                return this.projectedTransformationField;
            }
            set
            {
                this.projectedTransformationField = value;
            }
        }

        /// <remarks/>
        public HexagonLandXMLCoordinateSystemGeoidModel GeoidModel
        {
            get
            {
                return this.geoidModelField;
            }
            set
            {
                this.geoidModelField = value;
            }
        }

        /// <remarks/>
        public HexagonLandXMLCoordinateSystemCsCsModel CsCsModel
        {
            get
            {
                return this.csCsModelField;
            }
            set
            {
                this.csCsModelField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                // String attribute with no Specified partner; null means the attribute is neither
                // written nor was present.
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CoordinateSystemType type
        {
            get
            {
                // Returned even when typeSpecified is false. In that case it holds the enum's zero
                // value or whatever was last assigned, and says nothing about the document.
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                // Has to be set to true together with type for the attribute to be written;
                // setting type alone leaves the attribute out.
                this.typeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ResidualDistrKindType.nodistribution)]
        public ResidualDistrKindType residualDistributionKind
        {
            get
            {
                return this.residualDistributionKindField;
            }
            set
            {
                // Assigning nodistribution here means the attribute is not written at all, because
                // it equals the declared default.
                this.residualDistributionKindField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemEllipsoid
    {
        private string nameField;

        /// <summary>
        /// Plain double with no Specified partner, so SemiMajorAxis is always written, as 0 if
        /// never assigned, and reads as 0 when the document omits it.
        /// </summary>
        private double semiMajorAxisField;

        /// <summary>
        /// Same always-written behaviour as the semi-major axis; a missing attribute leaves 0 here.
        /// </summary>
        private double reciprocFlatteningField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double SemiMajorAxis
        {
            get
            {
                return this.semiMajorAxisField;
            }
            set
            {
                this.semiMajorAxisField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ReciprocFlattening
        {
            get
            {
                return this.reciprocFlatteningField;
            }
            set
            {
                this.reciprocFlatteningField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.landxml.org/schema/LandXML-1.2")]
    public class PointType
    {
        private string nameField;

        private string descField;

        private string codeField;

        /// <summary>
        /// State enum with a Specified partner, as with every value-typed attribute of PointType.
        /// The string attributes name, desc, code, pntRef, featureRef and zone need no partner,
        /// because null already means absent.
        /// </summary>
        private stateType stateField;

        private bool stateFieldSpecified;

        private string pntRefField;

        private string featureRefField;

        private pointGeometryType pointGeometryField;

        private bool pointGeometryFieldSpecified;

        private DTMAttributeType dTMAttributeField;

        private bool dTMAttributeFieldSpecified;

        /// <summary>
        /// DateTime attribute, written in xs:dateTime form and only when timeStampFieldSpecified is
        /// true.
        /// </summary>
        private System.DateTime timeStampField;

        private bool timeStampFieldSpecified;

        private surveyRoleType roleField;

        private bool roleFieldSpecified;

        private System.DateTime determinedTimeStampField;

        private bool determinedTimeStampFieldSpecified;

        private double ellipsoidHeightField;

        private bool ellipsoidHeightFieldSpecified;

        private double latitudeField;

        /// <summary>
        /// Latitude and longitude each have their own Specified flag, so a point can carry one
        /// without the other. A caller setting both coordinates has to set both flags.
        /// </summary>
        private bool latitudeFieldSpecified;

        private double longitudeField;

        private bool longitudeFieldSpecified;

        private string zoneField;

        /// <summary>
        /// The standard errors here are doubles, whereas StationResultsType keeps its standard
        /// deviations as strings, so values moved between the two need explicit formatting or
        /// parsing.
        /// </summary>
        private double northingStdErrorField;

        private bool northingStdErrorFieldSpecified;

        private double eastingStdErrorField;

        private bool eastingStdErrorFieldSpecified;

        private double elevationStdErrorField;

        private bool elevationStdErrorFieldSpecified;

        /// <summary>
        /// Receives the text content of the element through XmlText rather than a child element; on
        /// write, its entries are output as the element's text.
        /// </summary>
        private string[] textField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string desc
        {
            get
            {
                return this.descField;
            }
            set
            {
                this.descField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public stateType state
        {
            get
            {
                return this.stateField;
            }
            set
            {
                this.stateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stateSpecified
        {
            get
            {
                return this.stateFieldSpecified;
            }
            set
            {
                // Set to true by the serializer when a state attribute was read; a caller building
                // a point sets it itself.
                this.stateFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string pntRef
        {
            get
            {
                return this.pntRefField;
            }
            set
            {
                this.pntRefField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string featureRef
        {
            get
            {
                return this.featureRefField;
            }
            set
            {
                this.featureRefField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public pointGeometryType pointGeometry
        {
            get
            {
                return this.pointGeometryField;
            }
            set
            {
                this.pointGeometryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool pointGeometrySpecified
        {
            get
            {
                return this.pointGeometryFieldSpecified;
            }
            set
            {
                // Setting pointGeometry alone does not make it appear in output; this flag also
                // has to be true.
                this.pointGeometryFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DTMAttributeType DTMAttribute
        {
            get
            {
                return this.dTMAttributeField;
            }
            set
            {
                this.dTMAttributeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DTMAttributeSpecified
        {
            get
            {
                return this.dTMAttributeFieldSpecified;
            }
            set
            {
                this.dTMAttributeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime timeStamp
        {
            get
            {
                return this.timeStampField;
            }
            set
            {
                this.timeStampField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timeStampSpecified
        {
            get
            {
                return this.timeStampFieldSpecified;
            }
            set
            {
                // Left false, the timeStamp value is ignored on write even if it was assigned.
                this.timeStampFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public surveyRoleType role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool roleSpecified
        {
            get
            {
                return this.roleFieldSpecified;
            }
            set
            {
                this.roleFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime determinedTimeStamp
        {
            get
            {
                return this.determinedTimeStampField;
            }
            set
            {
                this.determinedTimeStampField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool determinedTimeStampSpecified
        {
            get
            {
                return this.determinedTimeStampFieldSpecified;
            }
            set
            {
                this.determinedTimeStampFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ellipsoidHeight
        {
            get
            {
                return this.ellipsoidHeightField;
            }
            set
            {
                // A height of 0 is written only when this flag is true, which tells an explicit
                // zero apart from an absent value.
                this.ellipsoidHeightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ellipsoidHeightSpecified
        {
            get
            {
                return this.ellipsoidHeightFieldSpecified;
            }
            set
            {
                this.ellipsoidHeightFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double latitude
        {
            get
            {
                return this.latitudeField;
            }
            set
            {
                this.latitudeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool latitudeSpecified
        {
            get
            {
                return this.latitudeFieldSpecified;
            }
            set
            {
                this.latitudeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double longitude
        {
            get
            {
                return this.longitudeField;
            }
            set
            {
                this.longitudeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool longitudeSpecified
        {
            get
            {
                return this.longitudeFieldSpecified;
            }
            set
            {
                this.longitudeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string zone
        {
            get
            {
                return this.zoneField;
            }
            set
            {
                this.zoneField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double northingStdError
        {
            get
            {
                return this.northingStdErrorField;
            }
            set
            {
                this.northingStdErrorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool northingStdErrorSpecified
        {
            get
            {
                return this.northingStdErrorFieldSpecified;
            }
            set
            {
                this.northingStdErrorFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double eastingStdError
        {
            get
            {
                return this.eastingStdErrorField;
            }
            set
            {
                this.eastingStdErrorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool eastingStdErrorSpecified
        {
            get
            {
                return this.eastingStdErrorFieldSpecified;
            }
            set
            {
                this.eastingStdErrorFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double elevationStdError
        {
            get
            {
                return this.elevationStdErrorField;
            }
            set
            {
                this.elevationStdErrorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool elevationStdErrorSpecified
        {
            get
            {
                return this.elevationStdErrorFieldSpecified;
            }
            set
            {
                this.elevationStdErrorFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }
            set
            {
                this.textField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class StationResultsType
    {
        /// <summary>
        /// Standard deviations are held as raw attribute text. The serializer does no number
        /// parsing here, so the document's string, including an empty one, passes through
        /// unchanged, and null means the attribute is absent.
        /// </summary>
        private string stdDevNorthField;

        private string stdDevEastField;

        private string stdDevHgtField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stdDevNorth
        {
            get
            {
                return this.stdDevNorthField;
            }
            set
            {
                this.stdDevNorthField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stdDevEast
        {
            get
            {
                return this.stdDevEastField;
            }
            set
            {
                this.stdDevEastField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stdDevHgt
        {
            get
            {
                return this.stdDevHgtField;
            }
            set
            {
                this.stdDevHgtField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HeightResultsType
    {
        /// <summary>
        /// The heights in this class are strings as well; no relation between the calculated,
        /// difference and previous heights is computed or checked here.
        /// </summary>
        private string calcHgtField;

        private string diffHgtField;

        private string previousHgtField;

        private string stdDevHgtField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string calcHgt
        {
            get
            {
                return this.calcHgtField;
            }
            set
            {
                this.calcHgtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string diffHgt
        {
            get
            {
                return this.diffHgtField;
            }
            set
            {
                this.diffHgtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string previousHgt
        {
            get
            {
                return this.previousHgtField;
            }
            set
            {
                this.previousHgtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string stdDevHgt
        {
            get
            {
                return this.stdDevHgtField;
            }
            set
            {
                this.stdDevHgtField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class OrientationResultsType
    {
        /// <summary>
        /// Unlike the string fields of the other result types, this is a double with no Specified
        /// partner, so it is always written and reads as 0 when it is absent.
        /// </summary>
        private double stdDevHzOrientationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double stdDevHzOrientation
        {
            get
            {
                return this.stdDevHzOrientationField;
            }
            set
            {
                this.stdDevHzOrientationField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class UseObservations
    {
        /// <summary>
        /// Each of the four observation flags is a bool with its own Specified flag, which gives
        /// three states per observation: absent, true and false.
        /// </summary>
        private bool bUseHzField;

        /// <summary>
        /// While this is false, bUseHz is not written even when it holds true, so a caller sets
        /// both.
        /// </summary>
        private bool bUseHzFieldSpecified;

        private bool bUseHzDistField;

        private bool bUseHzDistFieldSpecified;

        private bool bUseVzField;

        private bool bUseVzFieldSpecified;

        private bool bUseVzDistField;

        private bool bUseVzDistFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool bUseHz
        {
            get
            {
                return this.bUseHzField;
            }
            set
            {
                // Reading a document without the attribute leaves this false, which looks the same
                // as an explicit false unless bUseHzSpecified is checked.
                this.bUseHzField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bUseHzSpecified
        {
            get
            {
                return this.bUseHzFieldSpecified;
            }
            set
            {
                this.bUseHzFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool bUseHzDist
        {
            get
            {
                return this.bUseHzDistField;
            }
            set
            {
                this.bUseHzDistField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bUseHzDistSpecified
        {
            get
            {
                return this.bUseHzDistFieldSpecified;
            }
            set
            {
                this.bUseHzDistFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool bUseVz
        {
            get
            {
                return this.bUseVzField;
            }
            set
            {
                this.bUseVzField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bUseVzSpecified
        {
            get
            {
                return this.bUseVzFieldSpecified;
            }
            set
            {
                this.bUseVzFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool bUseVzDist
        {
            get
            {
                return this.bUseVzDistField;
            }
            set
            {
                this.bUseVzDistField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool bUseVzDistSpecified
        {
            get
            {
                return this.bUseVzDistFieldSpecified;
            }
            set
            {
                this.bUseVzDistFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class BacksightResultsType
    {
        /// <summary>
        /// Nested UseObs element; a null value leaves it out of the output.
        /// </summary>
        private UseObservations useObsField;

        private string idField;

        /// <summary>
        /// The useKind enum has no Specified partner, so it is always written with whatever value
        /// the field holds, which is the enum's zero value if never set.
        /// </summary>
        private UseKind useKindField;

        private double deltaHzField;

        /// <summary>
        /// deltaHz is a double with a Specified flag, while deltaHzDist and deltaHgt are strings,
        /// where null alone marks them as absent.
        /// </summary>
        private bool deltaHzFieldSpecified;

        private string deltaHzDistField;

        private string deltaHgtField;

        /// <remarks/>
        public UseObservations UseObs
        {
            get
            {
                return this.useObsField;
            }
            set
            {
                this.useObsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UseKind useKind
        {
            get
            {
                return this.useKindField;
            }
            set
            {
                this.useKindField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double deltaHz
        {
            get
            {
                return this.deltaHzField;
            }
            set
            {
                this.deltaHzField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deltaHzSpecified
        {
            get
            {
                return this.deltaHzFieldSpecified;
            }
            set
            {
                this.deltaHzFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deltaHzDist
        {
            get
            {
                return this.deltaHzDistField;
            }
            set
            {
                this.deltaHzDistField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string deltaHgt
        {
            get
            {
                return this.deltaHgtField;
            }
            set
            {
                this.deltaHgtField = value;
            }
        }
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class AttributeType
    {
        /// <summary>
        /// Name and value pair held as two string attributes; either one left null is omitted on
        /// write.
        /// </summary>
        private string nameField;

        private string valueField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                // Inside this setter, value is the incoming argument, not the property of the same
                // name, so this stores the new string in the backing field.
                this.valueField = value;
            }
        }
    }
}
