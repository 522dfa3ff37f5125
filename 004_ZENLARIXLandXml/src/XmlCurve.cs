/*
 * Reads a LandXML Curve element into a CircularArc built from its Start, Center and End points and
 * its rotation. It writes the arc back with rotation, radius and length attributes, and draws it
 * as screen points whose count comes from CalcDivisions. The arc lives in the base class's
 * m_Geometry, which the Geometry property casts. If a length attribute is given, start equals end
 * and the length is below 1e-9, SetEmptyCurve moves the end point a tiny distance along the arc so
 * the two no longer coincide.
 */
using System;
using System.Drawing;

using System.Xml;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
 public sealed class XmlCurve : XmlSegment
 {
  public const string CurveTag = "Curve";

   // ATTRIBUTES: attribute
   //    <Curve> (Required)
   //    <radius></radius>
   //    <length></length>
   //    <delta></delta>
   //    <chord></chord>
   //    <tangent></tangent>
   //    <degreeOfCurve></degreeOfCurve>
   //    <midOrdinate></midOrdinate>
   //    <external></external>
   //    <normalTangentLines></normalTangentLines>
   //    <spiralType></spiralType>
   //    <spiralDefinition></spiralDefinition>
   //    <spiralTangent></spiralTangent>
   //    <spiralOffset></spiralOffset>
   //    <spiralLength></spiralLength>
   //    <spiralShiftOffset></spiralShiftOffset>
   //    <spiralShiftAdvance></spiralShiftAdvance>
   //    <spiralOutTangent></spiralOutTangent>
   //    <spiralOutNormal></spiralOutNormal>
   //    <radiusA></radiusA>
   //    <radiusB></radiusB>
   //    <radiusBPointOnC></radiusBPointOnC>
   //    <radiusAOrientation></radiusAOrientation>
   //    <lengthA></lengthA>
   //    <lengthB></lengthB>
   //    <beginSpiralStationA></beginSpiralStationA>
   //    <beginSpiralStationB></beginSpiralStationB>
   //    <rotAtA></rotAtA>
   //    <rotAtB></rotAtB>
   //    <rotAtC></rotAtC>
   //    <beginSpiralXA></beginSpiralXA>
   //    <beginSpiralYA></beginSpiralYA>
   //    <beginSpiralXB></beginSpiralXB>
   //    <beginSpiralYB></beginSpiralYB>
   //    <spiralLengthA></spiralLengthA>
   //    <spiralLengthB></spiralLengthB>
   //    <totalLength></totalLength>
   //    <pointOfCompoundCurve></pointOfCompoundCurve>
   //    <inDirectionAtA></inDirectionAtA>
   //    <outDirectionAtB></outDirectionAtB>

   // ELEMENTS:
   //    <Start>String</Start> (Required)
   //    <Center>String</Center> (Required)
   //    <End>String</End> (Required)
   //    <PI></PI>
   //    <SimpleCompoundCurve></SimpleCompoundCurve>
   //    <SimpleReverseCurve></SimpleReverseCurve>
   //    <RevarsePIcurve></RevarsePIcurve>
   //    <Normal></Normal>

   // CONTAINERS:
   //    None

   public override string Tag { get { return CurveTag; } }

   public CircularArc Geometry
   {
    get
    {
     // The cast throws InvalidCastException if m_Geometry holds anything other than a CircularArc.
     return (CircularArc)this.m_Geometry;
    }
    set
    {
     this.m_Geometry = value;
    }
   }

   public XmlCurve():base()
   {
    m_Geometry = new CircularArc();
   }

   //////////////////////////////////////////////////////////////////////
   public XmlCurve(XmlReader oNode)
   {
    Read(oNode);
   } //XmlCurve(XmlReader oNode)

   //////////////////////////////////////////////////////////////////////
   public XmlCurve(XmlCurve other):base(other)
   {
    if (other.Geometry != null)
    {
     this.m_Geometry = (CircularArc)other.Geometry.Clone();
     this.Geometry.ComputeAngles();
    }
   } //xmlCurve

   public override object Clone()
   {
    return new XmlCurve(this);
   }

   //////////////////////////////////////////////////////////////////////
   public override void Read(XmlReader oNode)
   {
    base.Read(oNode);

    ZENLARIX.Geometry.Point3D pntStart = null;
    ZENLARIX.Geometry.Point3D pntEnd = null;
    ZENLARIX.Geometry.Point3D pntCenter = null;
    // Clockwise only when the rotation attribute matches CwValue exactly; a missing attribute
    // gives counter-clockwise.
    bool clockwise = oNode.GetAttribute(RotAttr) == CwValue;
    double length = double.NaN;
    string str = oNode.GetAttribute(LengthAttr);
    if (!String.IsNullOrEmpty(str))
    {
     length = XmlConvert.ToDouble(str);
    } //IF
    if (oNode.IsEmptyElement)
    {
     this.Geometry = new CircularArc();
     return;
    } //if

    do
    {
     switch (oNode.Name)
     {
      case XmlCurve.StartTag:
       // Z is set to NaN so that only plan X and Y are carried into the arc.
       pntStart = XmlUtils.GetPoint(oNode);
       pntStart.Z = double.NaN;
       break;
      case XmlCurve.EndTag:
       pntEnd = XmlUtils.GetPoint(oNode);
       pntEnd.Z = double.NaN;
       break;
      case XmlCurve.CenterTag:
       pntCenter = XmlUtils.GetPoint(oNode);
       pntCenter.Z = double.NaN;
       break;
     } //switch
    } while (oNode.Read() && oNode.Name != XmlCurve.CurveTag);

    // If any of Start, End or Center is missing, a default arc is used and the empty-curve check
    // is skipped.
    if (pntStart != null && pntEnd != null && pntCenter != null)
    {
     Geometry = new CircularArc(pntStart, pntEnd, pntCenter, clockwise);
    } //if
    else
    {
     this.Geometry = new CircularArc();
     return;
    }
    // empty curve
    if (!Double.IsNaN(length) && pntStart.Equals(pntEnd) && Math.Abs(length) < 1.0E-9)
    {
     // Reached only when a length was given, start equals end and the absolute length is under
     // 1e-9.
     SetEmptyCurve();
    } //if
   } //Read

   //////////////////////////////////////////////////////////////////////
   public override void Write(XmlWriter writer, XmlElement.WriteMethod method)
   {
    // WriteHeader opens the Curve element, which the WriteEndElement below closes.
    WriteHeader(writer, method);

    // Points are written in Start, Center, End order, matching the three tags Read accepts.
    writer.WriteElementString(XmlCurve.StartTag, XmlUtils.GetPoint(Geometry.PointStart));
    writer.WriteElementString(XmlCurve.CenterTag, XmlUtils.GetPoint(Geometry.Center));
    writer.WriteElementString(XmlCurve.EndTag, XmlUtils.GetPoint(Geometry.PointEnd));

    writer.WriteEndElement();
   } //Write

   //////////////////////////////////////////////////////////////////////
   public override void WriteHeader(XmlWriter writer, XmlElement.WriteMethod method)
   {
    writer.WriteStartElement(CurveTag);

    // Base attributes come first, followed by rotation, radius and length.
    base.WriteHeader(writer, method);

    writer.WriteStartAttribute(XmlCurve.RotAttr, null);
    writer.WriteString((this.Geometry.IsClockwise ? XmlCurve.CwValue : XmlCurve.CCwValue));
    writer.WriteEndAttribute();

    // Radius and length are taken from the current arc, not from the attributes originally read.
    writer.WriteStartAttribute(XmlCurve.RadiusAttr, null);
    writer.WriteString(XmlElement.ToString(this.Geometry.Radius));
    writer.WriteEndAttribute();

    writer.WriteStartAttribute(XmlCurve.LengthAttr, null);
    writer.WriteString(XmlElement.ToString(this.Geometry.Length));
    writer.WriteEndAttribute();
   } //WriteHeader

   //////////////////////////////////////////////////////////////////////
   public override void Draw(Graphics g, XmlDrawProperties prop)
   {
    // Screen pixels per ground unit, measured by transforming two Y values one radius apart. If
    // TransformY maps y to 2y+c, scale = 2R/R = 2.
    double scale = (prop.TransformY(this.Geometry.PointStart.Y + this.Geometry.Radius) - prop.TransformY(this.Geometry.PointStart.Y)) / this.Geometry.Radius;
    int divisions = XmlCurve.CalcDivisions(scale, this.Geometry.Radius, this.Geometry.Length);

    // Too few divisions are drawn as a straight XmlLine between the endpoints. That line's Draw is
    // used instead of base.Draw.
    if (divisions <= 2)
    {
     XmlLine xmlLine = new XmlLine();
     xmlLine.Geometry.PointStart = Geometry.PointStart;
     xmlLine.Geometry.PointEnd = Geometry.PointEnd;
     xmlLine.StaStart = this.StaStart;
     xmlLine.LGOColor = this.LGOColor;
     xmlLine.Draw(g, prop);
     return;
    } //if

    // Holds divisions + 1 points: the exact endpoints, with interior points every Length/divisions
    // along the arc. For length 100 and 4 divisions, these fall at 25, 50 and 75.
    Point[] pnts = new Point[divisions + 1];
    pnts[0].X = (int)prop.TransformX(this.Geometry.PointStart.X);
    pnts[0].Y = (int)prop.TransformY(this.Geometry.PointStart.Y);
    double step = this.Geometry.Length / divisions;
    double distAlong = 0.0;
    for (int i = 1; i < divisions; ++i)
    {
     distAlong += step;
     ZENLARIX.Geometry.Point3D pnt = this.Geometry.ComputePointAlong(distAlong);
     pnts[i].X = (int)prop.TransformX(pnt.X);
     pnts[i].Y = (int)prop.TransformY(pnt.Y);
    } //for
    pnts[divisions].X = (int)prop.TransformX(this.Geometry.PointEnd.X);
    pnts[divisions].Y = (int)prop.TransformY(this.Geometry.PointEnd.Y);
    Pen pen = prop.GetPen(this.LGOColor);
    // DrawCurve fits a cardinal spline through the sampled points.
    g.DrawCurve(pen, pnts);

    base.Draw(g, prop);
   } //Draw

   //////////////////////////////////////////////////////////////////////
   public override ZENLARIX.Geometry.IGeometry GetGeometry()
   {
    return Geometry;
   } //GetGeometry

   //////////////////////////////////////////////////////////////////////
   public override void SetDirty()
   {
   } //SetDirty

   // Calc the number of divisions to use in drawing of the arc.
   //////////////////////////////////////////////////////////////////////
   public static int CalcDivisions(double scale, double radius, double length)
   {
    // Restrict num pnts used in drawing to get intervals <= 2 display pixels
    int divisions = 2;

    // A zero scale keeps the minimum of 2 divisions.
    if (scale != 0)
    {
     // Radius and arc length converted to screen pixels.
     float r = (float)Math.Abs((float)(radius * scale)); // screen units
     float arclen = (float)Math.Abs((float)(length * scale)); // screen units

     // Compute angle in radians subtended by separation distance "2.0f".
     double angle = 2.0 * Math.Acos(1.0f - ((2.0f / r)));

     // Get estimate of arc separation distance.
     double approx_dist = r * angle;
     // For r = 100 px, acos(0.98) ≈ 0.2003, so angle ≈ 0.4006 and approx_dist ≈ 40.06; an arclen
     // of 200 gives 2 + 4 = 6 divisions. When r < 1, the Acos argument falls below -1 and gives
     // NaN, both tests fail, and the result stays 2.
     if (approx_dist > 0 && approx_dist < arclen)
     {
      divisions = 2 + (int)(arclen / approx_dist);
     } //if
    } // if scale
    return divisions;
   } //CalcDivisions

   //////////////////////////////////////////////////////////////////////
   public void SetEmptyCurve()
   {
    // emtpy Curve
    if (Geometry.PointStart.Equals(Geometry.PointEnd))
    {
     // create a fake curve
     double dist = 1.0E-11 * this.Geometry.Radius;

     // The end point is placed 1e-11 × radius along the arc; for a radius of 500, that is 5e-9.
     // The angles are then recomputed from the new end point.
     ZENLARIX.Geometry.Point3D pnt = Geometry.ComputePointAlong(dist);
     Geometry.PointEnd = pnt;
     Geometry.ComputeAngles();
    } //if
   } //SetEmptyCurve
 } //XmlCurve
} //LandXml
