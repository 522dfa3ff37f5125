/*
 * Models the units section of the XML: Units holds one UnitTypes, written as a Metric or Imperial
 * element according to its runtime type, and each subclass stores its choice in the linearUnit
 * attribute and maps it to the library's LinearUnit.
 */
using System;
using System.Xml.Serialization;
using static ZENLARIX.Units;
using TunnelEditor.Xml;

namespace TunnelEditor.Xml
{
	[Serializable]
	[XmlRoot(ElementName="Units")]
	public class Units
	{
    public const String Tag = "Units";

    private UnitTypes _unit;

		#region Properties

		/// <summary>
		/// The two XmlElement attributes let the serializer pick the element name from the object's
		/// type and create the matching subclass when reading; a null Unit writes no element.
		/// </summary>
		[XmlElement(ElementName="Imperial", Type=typeof(Imperial))]
		[XmlElement(ElementName="Metric", Type=typeof(Metric))]
		public UnitTypes Unit
		{
			get { return _unit; }
			set { _unit = value; }
		}

		#endregion
	}

	/// <summary>
	/// XmlInclude registers both subclasses so the serializer accepts them wherever a UnitTypes is
	/// expected.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(Imperial)),
	 XmlInclude(typeof(Metric))]
	public abstract class UnitTypes
	{
    public const String AttrLinear = "linearUnit"; 

		#region Properties

    /// <summary>
    /// Return the ZENLARIX.Units.LinearUnit enum value
    /// </summary>
    public abstract LinearUnit LinearUnit { get; }

		#endregion
	}

	[Serializable]
  [XmlRoot(ElementName="Metric")]
	public class Metric : UnitTypes
	{
    public enum MetLinear
    {
      [XmlEnum(Name = "millimeter")]
      Millimeter,
      [XmlEnum(Name = "centimeter")]
      Centimeter,
      [XmlEnum(Name = "meter")]
      Meter,
      [XmlEnum(Name = "kilometer")]
      Kilometer
    }

    public const String Tag = "Metric"; 
    
    private MetLinear _linear;

		#region Properties

    [XmlAttribute(AttributeName=AttrLinear)]
		public MetLinear Linear
		{
			get { return _linear; }
			set { _linear = value; }
		}

    public override LinearUnit LinearUnit
    {
      get 
      {
        // Maps each metric choice one to one; a value outside the enum, such as one cast from an
        // int, gives Unknown.
        switch (_linear)
        {
          case MetLinear.Millimeter:
            return LinearUnit.Millimeter ;
          case MetLinear.Centimeter:
            return LinearUnit.Centimeter;
          case MetLinear.Meter:
            return LinearUnit.Meter;
          case MetLinear.Kilometer:
            return LinearUnit.Kilometer;
          default: 
            return LinearUnit.Unknown;
        }
        
      }
    }
		#endregion
	}

	[Serializable]
  [XmlRoot(ElementName="Imperial")]
	public class Imperial : UnitTypes
	{
    public enum ImpLinear
    {
      [XmlEnum(Name = "foot")]
      Foot,
      [XmlEnum(Name = "USSurveyFoot")]
      USSurveyFoot,
      [XmlEnum(Name = "inch")]
      Inch,
      [XmlEnum(Name = "mile")]
      Mile
    }

    public const String Tag = "Imperial";

    private ImpLinear _linear;

		#region Properties

    [XmlAttribute(AttributeName=AttrLinear)]
    public ImpLinear Linear
		{
			get { return _linear; }
			set { _linear = value; }
		}

    public override LinearUnit LinearUnit
    {
      get 
      {
        // Same mapping for imperial units; when the attribute is absent the field stays at Foot,
        // the first member, just as metric stays at Millimeter.
        switch (_linear)
        {
          case ImpLinear.Inch:
            return LinearUnit.Inch;
          case ImpLinear.Foot:
            return LinearUnit.Foot;
          case ImpLinear.USSurveyFoot:
            return LinearUnit.USSurveyFoot;
          case ImpLinear.Mile:
            return LinearUnit.Mile;
          default: 
            return LinearUnit.Unknown;;
        }
      }
    }

		#endregion
	}
}
