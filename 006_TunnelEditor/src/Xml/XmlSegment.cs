/*
 * Base for XML line and arc segments: points are held as Point3D and serialized through string
 * properties, and subclasses build the matching geometry segment.
 */
using System;
using System.Xml.Serialization;
using ZENLARIX.Geometry;
using static ZENLARIX.Units;
using System.Xml;
using System.ComponentModel.Design;
using System.Xml.Schema;

namespace TunnelEditor.Xml
{
  [Serializable]
  public abstract class XmlSegment
  {
    private const int SerializationPrecision = 6;

    private Point3D _StartPoint;
    private Point3D _EndPoint;

    public abstract Segment ToSegment();


    [XmlIgnore]
    public Point3D StartPoint
    {
      get { return _StartPoint; }
      set { _StartPoint = value; }
    }
    [XmlElement(ElementName = "Start")]
    public String Start
    {
      get { return ConvertPoint(StartPoint); }
      set { StartPoint = ConvertPoint(value); }
    }

    [XmlIgnore]
    public Point3D EndPoint
    {
      get { return _EndPoint; }
      set { _EndPoint = value; }
    }
    [XmlElement(ElementName = "End")]
    public String End
    {
      get { return ConvertPoint(EndPoint); }
      set { EndPoint = ConvertPoint(value); }
    }

    /// <summary>
    /// Splits on single spaces and passes the second token as the first Point3D argument, the
    /// reverse of the writer's order; fewer than two tokens throws.
    /// </summary>
    internal static Point3D ConvertPoint(String xmlPoint)
    {
      String[] coords = xmlPoint.Split(' ');
      return new Point3D(XmlConvert.ToDouble(coords[1]), XmlConvert.ToDouble(coords[0]));
    }
    /// <summary>
    /// Writes Y then X, each rounded to six decimals, e.g. X 1.23456789 and Y 2 give "2 1.234568";
    /// no third coordinate is written.
    /// </summary>
    internal static String ConvertPoint(Point3D point)
    {
      return String.Format("{0} {1}", XmlConvert.ToString(Math.Round(point.Y, SerializationPrecision)),
        XmlConvert.ToString(Math.Round(point.X, SerializationPrecision)));
    }
  }
}
