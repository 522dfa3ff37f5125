/*
 * Maps one set of measurement correction parameters: an IDREF-typed instrument reference, an
 * integer-typed ID, and eleven optional numeric attributes for projection, temperature, pressure,
 * refraction and parts-per-million terms. Each numeric value sits in a private field next to a
 * private boolean, and each pair is exposed through two plain properties, so XmlSerializer sees a
 * value property and a matching Specified property. The properties do no checks or conversion, so
 * whatever is assigned is exactly what gets written.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLSurveyTPSCorrection
    {
        /// <summary>
        /// Backs the IDREF-typed instrument reference; a null value leaves the attribute out.
        /// </summary>
        private string instrumentDetailsIDField;

        /// <summary>
        /// Backs an integer-typed ID held as text, matching the form of an observation's
        /// tpsCorrectionRef.
        /// </summary>
        private string uniqueIDField;

        private double referenceRadiusField;

        /// <summary>
        /// Serialization does not see private fields; only the public property named
        /// referenceRadiusSpecified is matched to referenceRadius, so these backing flags may use
        /// any name.
        /// </summary>
        private bool referenceRadiusFieldSpecified;

        private double offsetCentralMeridianField;

        private bool offsetCentralMeridianFieldSpecified;

        private double scaleFactorCentralMeridianField;

        private bool scaleFactorCentralMeridianFieldSpecified;

        private double dryTemperatureField;

        private bool dryTemperatureFieldSpecified;

        private double wetTemperatureField;

        private bool wetTemperatureFieldSpecified;

        private double pressureField;

        private bool pressureFieldSpecified;

        /// <summary>
        /// This is the only decimal among these values; all the other numeric fields are double.
        /// </summary>
        private decimal refractionCoefficientField;

        private bool refractionCoefficientFieldSpecified;

        private double atmosphericPPMField;

        private bool atmosphericPPMFieldSpecified;

        private double projectionPPMField;

        private bool projectionPPMFieldSpecified;

        private double heightReductionPPMField;

        private bool heightReductionPPMFieldSpecified;

        private double individualPPMField;

        private bool individualPPMFieldSpecified;

        /// <summary>
        /// The schema type is IDREF, so the value should name an ID declared elsewhere in the same
        /// XML document.
        /// </summary>
        [XmlAttribute(DataType = "IDREF")]
        public string instrumentDetailsID {
            get {
                return this.instrumentDetailsIDField;
            }
            set {
                this.instrumentDetailsIDField = value;
            }
        }

        /// <summary>
        /// Held as a string even though the schema type is integer, so the text is kept as read and
        /// no numeric range applies here.
        /// </summary>
        [XmlAttribute(DataType = "integer")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }

        /// <summary>
        /// Each value property from here to the end is written only while its Specified partner is
        /// true; setting the value alone does not set the flag.
        /// </summary>
        [XmlAttribute()]
        public double referenceRadius {
            get {
                return this.referenceRadiusField;
            }
            set {
                this.referenceRadiusField = value;
            }
        }

        /// <summary>
        /// Deserializing sets this to true when referenceRadius is present; when it is false,
        /// referenceRadius stays 0 and is not written.
        /// </summary>
        [XmlIgnore]
        public bool referenceRadiusSpecified {
            get {
                return this.referenceRadiusFieldSpecified;
            }
            set {
                this.referenceRadiusFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double offsetCentralMeridian {
            get {
                return this.offsetCentralMeridianField;
            }
            set {
                this.offsetCentralMeridianField = value;
            }
        }

        /// <summary>
        /// Lets an offset of exactly 0 be written, rather than treated as absent, when this is set
        /// to true.
        /// </summary>
        [XmlIgnore]
        public bool offsetCentralMeridianSpecified {
            get {
                return this.offsetCentralMeridianFieldSpecified;
            }
            set {
                this.offsetCentralMeridianFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double scaleFactorCentralMeridian {
            get {
                return this.scaleFactorCentralMeridianField;
            }
            set {
                this.scaleFactorCentralMeridianField = value;
            }
        }

        /// <summary>
        /// While this is false, scaleFactorCentralMeridian is omitted, and its default of 0 is
        /// never written by mistake.
        /// </summary>
        [XmlIgnore]
        public bool scaleFactorCentralMeridianSpecified {
            get {
                return this.scaleFactorCentralMeridianFieldSpecified;
            }
            set {
                this.scaleFactorCentralMeridianFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double dryTemperature {
            get {
                return this.dryTemperatureField;
            }
            set {
                this.dryTemperatureField = value;
            }
        }

        /// <summary>
        /// Controls dryTemperature alone; wetTemperature and pressure each have their own flag, so
        /// any mix of the three can appear.
        /// </summary>
        [XmlIgnore]
        public bool dryTemperatureSpecified {
            get {
                return this.dryTemperatureFieldSpecified;
            }
            set {
                this.dryTemperatureFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double wetTemperature {
            get {
                return this.wetTemperatureField;
            }
            set {
                this.wetTemperatureField = value;
            }
        }

        /// <summary>
        /// wetTemperature is written only while this is true.
        /// </summary>
        [XmlIgnore]
        public bool wetTemperatureSpecified {
            get {
                return this.wetTemperatureFieldSpecified;
            }
            set {
                this.wetTemperatureFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double pressure {
            get {
                return this.pressureField;
            }
            set {
                this.pressureField = value;
            }
        }

        /// <summary>
        /// pressure is written only while this is true.
        /// </summary>
        [XmlIgnore]
        public bool pressureSpecified {
            get {
                return this.pressureFieldSpecified;
            }
            set {
                this.pressureFieldSpecified = value;
            }
        }

        /// <summary>
        /// The value is read and written as a decimal number, so it avoids the binary rounding that
        /// the double fields can have.
        /// </summary>
        [XmlAttribute()]
        public decimal refractionCoefficient {
            get {
                return this.refractionCoefficientField;
            }
            set {
                this.refractionCoefficientField = value;
            }
        }

        /// <summary>
        /// refractionCoefficient is written only while this is true.
        /// </summary>
        [XmlIgnore]
        public bool refractionCoefficientSpecified {
            get {
                return this.refractionCoefficientFieldSpecified;
            }
            set {
                this.refractionCoefficientFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double atmosphericPPM {
            get {
                return this.atmosphericPPMField;
            }
            set {
                this.atmosphericPPMField = value;
            }
        }

        /// <summary>
        /// Controls atmosphericPPM alone; each parts-per-million term below has its own independent
        /// flag.
        /// </summary>
        [XmlIgnore]
        public bool atmosphericPPMSpecified {
            get {
                return this.atmosphericPPMFieldSpecified;
            }
            set {
                this.atmosphericPPMFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double projectionPPM {
            get {
                return this.projectionPPMField;
            }
            set {
                this.projectionPPMField = value;
            }
        }

        /// <summary>
        /// projectionPPM is written only while this is true.
        /// </summary>
        [XmlIgnore]
        public bool projectionPPMSpecified {
            get {
                return this.projectionPPMFieldSpecified;
            }
            set {
                this.projectionPPMFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double heightReductionPPM {
            get {
                return this.heightReductionPPMField;
            }
            set {
                this.heightReductionPPMField = value;
            }
        }

        /// <summary>
        /// heightReductionPPM is written only while this is true.
        /// </summary>
        [XmlIgnore]
        public bool heightReductionPPMSpecified {
            get {
                return this.heightReductionPPMFieldSpecified;
            }
            set {
                this.heightReductionPPMFieldSpecified = value;
            }
        }

        [XmlAttribute()]
        public double individualPPM {
            get {
                return this.individualPPMField;
            }
            set {
                this.individualPPMField = value;
            }
        }

        /// <summary>
        /// individualPPM is written only while this is true, and deserializing sets it to true when
        /// the attribute is present.
        /// </summary>
        [XmlIgnore]
        public bool individualPPMSpecified {
            get {
                return this.individualPPMFieldSpecified;
            }
            set {
                this.individualPPMFieldSpecified = value;
            }
        }
    }
}
