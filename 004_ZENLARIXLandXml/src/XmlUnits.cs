/*
 * Reads a LandXml Units element and keeps one setting from it, the linear unit. Read walks the
 * Metric or Imperial child and maps its linearUnit attribute to a Units.LinearUnit value, falling
 * back to Meter for any text it does not know. The constructor without arguments is private, so an
 * instance comes only from a reader or as a copy of another one.
 */
using System.Xml;

using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
    #region Class.XmlUnits

    /// <summary>
    /// This class contains settings for survey data in the form of Xml.
    /// </summary>
    public class XmlUnits : XmlElement
    {
        #region Methods

        #region U-T-Ors

        public const string UnitsTag = "Units";
        public const string MetricTag = "Metric";
        public const string ImperialTag = "Imperial";

        public const string AreaUnitAttr = "areaUnit";
        public const string LinearUnitAttr = "linearUnit";
        public const string VolumeUnitAttr = "volumeUnit";
        public const string TemperatureUnitAttr = "temperatureUnit";
        public const string PressureUnitAttr = "pressureUnit";

        #endregion

        #region Overriden methods

        public override string Tag
        {
            get { return UnitsTag; }
        }

        #endregion

        #endregion

        private Units.LinearUnit m_LinearUnit;

        /// <summary>
        /// An enum-code specifing the unit of measurement used for linear
        /// quantities.
        /// </summary>
        public Units.LinearUnit Linear
        {
            // Stays at the enum's default value when the Units element has no Metric or Imperial
            // child.
            get { return m_LinearUnit; }
            set { m_LinearUnit = value;  }
        }

        #region Constructors

        private XmlUnits() { }

        public XmlUnits(XmlReader oNode) : this()
        {
            Read(oNode);
        }

        public XmlUnits(XmlUnits other) : base(other)
        {
            m_LinearUnit = other.Linear;
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            return new XmlUnits(this);
        }

        public override void Read(XmlReader oNode)
        {
            base.Read(oNode);
            // A self-closing Units element has no children, so the linear unit is left unchanged.
            if (oNode.IsEmptyElement) return;

            // The do-while tests the current node first, which is the Units start tag itself and
            // matches no case, before it moves to the children.
            do // mess around inside the Units node
            {
                switch (oNode.Name)
                {
                    case XmlUnits.MetricTag:
                    // Both systems accept every unit name, so an Imperial element with "meter"
                    // still gives Meter; if both elements appear, the later one wins.
                    case XmlUnits.ImperialTag:
                        switch (oNode.GetAttribute(XmlUnits.LinearUnitAttr))
                        {
                            case "foot":
                                m_LinearUnit = Units.LinearUnit.Foot;
                                break;
                            case "USSurveyFoot":
                                m_LinearUnit = Units.LinearUnit.USSurveyFoot;
                                break;
                            case "inch":
                                m_LinearUnit = Units.LinearUnit.Inch;
                                break;
                            case "mile":
                                m_LinearUnit = Units.LinearUnit.Mile;
                                break;
                            // metric tags...
                            case "millimeter":
                                m_LinearUnit = Units.LinearUnit.Millimeter;
                                break;
                            case "centimeter":
                                m_LinearUnit = Units.LinearUnit.Centimeter;
                                break;
                            case "meter":
                                m_LinearUnit = Units.LinearUnit.Meter;
                                break;
                            case "kilometer":
                                m_LinearUnit = Units.LinearUnit.Kilometer;
                                break;
                            // arbitrary default linear unit...
                            default:
                                // A missing attribute gives null, which also lands here, so the
                                // result is Meter whenever the text is absent or unknown.
                                m_LinearUnit = Units.LinearUnit.Meter;
                                break;
                        }
                        break;
                }
            }
            while (oNode.Read() && (oNode.Name != XmlUnits.UnitsTag && oNode.IsStartElement()));
        }

        #endregion
    }

    #endregion
}
