/*
 * Serializes an arc segment with start, end and center points, a clockwise flag and a radius, and
 * turns it into a CurveSegment carrying the points and the computed radius.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using TunnelEditor.Xml;
using ZENLARIX.Geometry;

namespace TunnelEditor.Xml
{
  [Serializable]
  [XmlRoot(ElementName="Curve")]
  public class Curve: XmlSegment
  {
    #region Members

    private const string ArcType = "arc";

    private Types.Clockwises _Rotation;
    private Point3D _CenterPoint;

    #endregion


    #region XmlSegment Members


    public override Segment ToSegment()
    {
      return new CurveSegment()
        {
          StartPoint = StartPoint, 
          EndPoint = EndPoint,
          CenterPoint = CenterPoint,
          Radius = Radius
        };
    }
    #endregion

    [XmlAttribute(AttributeName="rot")]
    public Types.Clockwises Rotation
    {
      get { return _Rotation;}
      set { _Rotation = value;}
    }

    /// <summary>
    /// Radius and CrvType are written, but their setters discard what is read: the radius is
    /// recomputed from the points each time and the type always reads "arc".
    /// </summary>
    [XmlAttribute(AttributeName="radius" )]
    public double Radius
    {
      get { return ComputeRadius(); }
      set { }
    }

    [XmlAttribute(AttributeName="crvType")]
    public String CrvType
    {
      get { return ArcType; }
      set {}
    }


    [XmlIgnore]
    public Point3D CenterPoint
    {
      get { return _CenterPoint; }
      set { _CenterPoint = value; }
    }

    [XmlElement(ElementName="Center")]
    public String Center
    {
      get { return ConvertPoint(CenterPoint);}
      set { CenterPoint = ConvertPoint(value); }
    }

    /// <summary>
    /// Distance from center to start, negated when PointPosition puts the center on the negative
    /// side of the start-to-end line; e.g. distance 5 on that side gives -5.
    /// </summary>
    private double ComputeRadius()
    {
      double distance = CenterPoint.ClosestDistance(StartPoint, true);
      ZENLARIX.Geometry.Line datum = new ZENLARIX.Geometry.Line(StartPoint, EndPoint);
      return distance * ( datum.PointPosition(CenterPoint) >= 0 ? 1 : -1);
    }
  }
}
