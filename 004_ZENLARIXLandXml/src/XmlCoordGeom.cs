/*
 * Reads a CoordGeom element into an ordered collection of Line, IrregularLine, Curve and Spiral
 * segments, then writes, draws and geometrically combines them. Segments keep document order, and
 * Write and GetGeometry both preserve that order. GetGeometry builds one polyline from the
 * segments' geometries on first call and caches it in m_Geometry. FindNearest projects a plan
 * point onto each segment's geometry and returns the segment at the smallest projection distance
 * together with that distance.
 */
using System.Xml;
using System.Drawing;

using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
 // Contained in Alignment
 public sealed class XmlCoordGeom : XmlSegment
 {
  public const string CoordGeomTag = "CoordGeom";

   // ATTRIBUTES:
   //		<CoordGeom> (Required)
   //			chainFile
   //			surfaceFile
   //			inXSectionFlag
   //			name
   //			state = "proposed | existing | abandoned | revised"
   //			lpC1 = "chain | arc | near | far | tan" 
   //			elevC1
   //			groundTypeC1
   //			conditionC1
   //			structureC1
   //			lpC2 = "chain | arc | near | far | tan"
   //			elevC2
   //			groundTypeC2
   //			conditionC2
   //			structureC2
   //			lpC3 = "chain | arc | near | far | tan"
   //			elevC3
   //			groundTypeC3
   //			conditionC3
   //			structureC3
   //			prefix
   //			suffix
   //			orientation
   //			xAdjustment
   //			yAdjustment
   //			chainAdjustment
   //
   // ELEMENTS:
   //		<Feature>
   //		<RoadFeature>
   //
   // CONTAINERS:
   //		<Line> (128)
   //		<Curve> (..?)
   //		<IrregularLine> (128)
   //		<Spiral> (128)
   //

   private XmlGeometryCollection m_GeometryCollection;

   public override string Tag { get {	return CoordGeomTag;} }

   public XmlGeometryCollection GeometryCollection { get { return m_GeometryCollection; } }

   public XmlCoordGeom()
   {
    m_GeometryCollection = new XmlGeometryCollection();
   }

   //////////////////////////////////////////////////////////////////////
   public XmlCoordGeom(XmlReader oNode) : this()
   {
    Read(oNode);
   } //XmlCoordGeom(XmlReader oNode)

   //////////////////////////////////////////////////////////////////////
   public XmlCoordGeom(XmlCoordGeom other) : base(other)
   {
    if (other.GeometryCollection != null)
    {
     this.m_GeometryCollection = (XmlGeometryCollection)other.GeometryCollection.Clone();
    }
   } //XmlCoordGeom

   public override object Clone()
   {
    return new XmlCoordGeom(this);
   }

   //////////////////////////////////////////////////////////////////////
   public override void Read(XmlReader oNode)
   {
    base.Read(oNode);

    // A self-closing <CoordGeom/> has no children and no end tag for the loop to stop on.
    if (oNode.IsEmptyElement)
    {
     return;
    } //if

    // The first pass sees the CoordGeom start node and matches nothing. Names other than the four
    // listed here, including Feature, are ignored. Each child's Parent is set after its
    // constructor has read.
    do
    {
     switch (oNode.Name)
     {
      case "Line":
       {
        XmlLine xmlLine = new XmlLine(oNode);
        m_GeometryCollection.Add(xmlLine);
        xmlLine.Parent = this;
        break;
       } //case
      case "IrregularLine":
       {
        XmlIrregularLine xmlIrregularLine = new XmlIrregularLine(oNode);
        m_GeometryCollection.Add(xmlIrregularLine);
        xmlIrregularLine.Parent = this;
        break;
       } //case
      case "Curve":
       {
        XmlCurve xmlCurve = new XmlCurve(oNode);
        m_GeometryCollection.Add(xmlCurve);
        xmlCurve.Parent = this;
        break;
       } //case
      case "Spiral":
       {
        XmlSpiral xmlSpiral = new XmlSpiral(oNode);
        m_GeometryCollection.Add(xmlSpiral);
        xmlSpiral.Parent = this;
        break;
       } //case
     } //switch
    } while (oNode.Read() && oNode.Name != XmlCoordGeom.CoordGeomTag);

    // The bounds cover the collected segments only.
    m_BoundRect = m_GeometryCollection.BoundRect;
   } //Read

   //////////////////////////////////////////////////////////////////////
   public override void Write(XmlWriter writer, XmlElement.WriteMethod method)
   {
    // Write emits only the name attribute and the children, and does not call base.WriteHeader as
    // WriteHeader does.
    writer.WriteStartElement(XmlCoordGeom.CoordGeomTag);
    // A null name omits the attribute entirely.
    if (this.m_Name != null)
    {
     writer.WriteStartAttribute(XmlGeometry.NameAttr, null);
     writer.WriteString(this.m_Name);
     writer.WriteEndAttribute();
    }

    if (this.m_GeometryCollection != null)
    {
     foreach (XmlGeometry xmlGeo in this.m_GeometryCollection)
     {
      xmlGeo.Write(writer, method);
     } //for
    }

    writer.WriteEndElement();
   } //Write

   //////////////////////////////////////////////////////////////////////
   public override void WriteHeader(XmlWriter writer, XmlElement.WriteMethod method)
   {
    //Write element header
    writer.WriteStartElement(XmlCoordGeom.CoordGeomTag);
    // Leaves the CoordGeom element open; the caller must write the children and call
    // WriteEndElement.
    base.WriteHeader(writer, method);
   } //WriteHeader

   //////////////////////////////////////////////////////////////////////
   public override void Draw(Graphics g, XmlDrawProperties properties)
   {
    foreach (XmlGeometry xmlGeo in m_GeometryCollection)
    {
     xmlGeo.Draw(g, properties);
    }
   } //Draw

   //////////////////////////////////////////////////////////////////////
   public override ZENLARIX.Geometry.IGeometry GetGeometry()
   {
    // Once cached, later changes to the collection are not reflected until m_Geometry is cleared.
    if (m_Geometry == null)
    {
     Polyline polyline = new Polyline();
     foreach (XmlGeometry xmlGeo in m_GeometryCollection)
     {
      // The explicit cast throws InvalidCastException if a child's geometry is not an ISegment.
      polyline.Add((ZENLARIX.Geometry.ISegment)xmlGeo.GetGeometry());
     }
     m_Geometry = polyline;
    }
    return m_Geometry;
   } //GetGeometry

   //////////////////////////////////////////////////////////////////////
   public override void SetDirty()
   {
    // Adds nothing to the base behaviour; in particular, it does not clear the cached polyline
    // here.
    base.SetDirty();
   } //SetDirty

   //////////////////////////////////////////////////////////////////////
   public XmlSegment FindNearest(out double offsetClosest, double x, double y)
   {
    // With an empty collection, or no child yielding an ISegment, the method returns null and
    // offsetClosest stays double.MaxValue.
    XmlSegment closest = null;
    offsetClosest = double.MaxValue;

    ZENLARIX.Geometry.Point3D pnt = new ZENLARIX.Geometry.Point3D();
    ZENLARIX.Geometry.Point3D pnt_query = new ZENLARIX.Geometry.Point3D(x, y);
    double fraction;
    double distClosest = double.MaxValue;
    ZENLARIX.Geometry.ISegment segment;

    // The foreach casts each member to XmlSegment and throws if a member is some other
    // XmlGeometry.
    foreach (XmlSegment srcSeg in m_GeometryCollection)
    {
     // The 'as' cast skips segments whose geometry is not an ISegment instead of throwing.
     segment = srcSeg.GetGeometry() as ZENLARIX.Geometry.ISegment;
     if (segment != null)
     {
      // Only the distance output is used; the projected point and the fraction along the segment
      // are discarded.
      segment.ProjectPoint(out  pnt, out  fraction, out distClosest, pnt_query);
      // Strict less-than keeps the earlier segment on ties. For example, distances 3.0, 1.5 and
      // 1.5 return the second segment with offsetClosest 1.5.
      if (distClosest < offsetClosest)
      {
       offsetClosest = distClosest;
       closest = srcSeg;
      } //if
     } //if
    } //for
    return closest;
   } //FindNearest
 } //XmlCoordGeom
} //LandXml
