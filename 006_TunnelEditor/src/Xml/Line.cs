/*
 * Serializable straight segment; Length is the distance between its two points and is not written
 * to XML, and ToSegment copies both points into a LineSegment.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

using TunnelEditor.Xml;
using ZENLARIX.Geometry;

namespace TunnelEditor.Xml
{
  [Serializable]
  [XmlRoot(ElementName = "Line")]
  public class Line : XmlSegment
  {
    #region XmlSegment  Members

    [XmlIgnore]
    public double Length
    {
      get { return StartPoint.ClosestDistance(EndPoint, true); }
    }


    public override Segment ToSegment()
    {
      Segment line = new LineSegment();
      line.StartPoint = StartPoint;
      line.EndPoint = EndPoint;
      return line;
    }
    #endregion
  }
}
