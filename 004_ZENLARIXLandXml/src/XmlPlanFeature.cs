/*
 * Reads a PlanFeature element into its CoordGeom children. Any Feature children are used only
 * during Read: they set the line code's codeGroup from a parsed layer name and apply display
 * attributes, and a resulting LGOColor is pushed down to every CoordGeom and its segments before
 * the feature list is cleared. Drawing delegates to the CoordGeoms, and GetGeometry joins their
 * polylines into one cached polyline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

using ZENLARIX.Hexagon;

namespace ZENLARIX.LandXml
{
 public sealed class XmlPlanFeature : XmlGeometry
 {

  public override string Tag { get { return "PlanFeature"; } }

  //////////////////////////////////////////////////////////////////////
  // CONTAINERS:
  //  <CoordGeom>	Collit 128.  Contained in <PlanFeature>, <Alignment>, <DTM>
  private XmlGeometryCollection m_CoordGeomCollection;

  private List<XmlFeature> _FeatureCollection;

  public XmlGeometryCollection CoordGeomCollection { get { return m_CoordGeomCollection; } }

  /// <summary>
  /// Initialised at declaration so that the copy constructor, which chains only to base(other), has
  /// an instance to set codeGroup on.
  /// </summary>
  private HexagonLandXMLPlanFeatureLineCode _LineCode = new HexagonLandXMLPlanFeatureLineCode();
  public HexagonLandXMLPlanFeatureLineCode LineCode { get { return _LineCode; } set { _LineCode = value; } }

  public XmlPlanFeature()
   : base()
  {
   m_CoordGeomCollection = new XmlGeometryCollection();
   m_BoundRect = m_CoordGeomCollection.BoundRect;
  }

  //////////////////////////////////////////////////////////////////////
  public XmlPlanFeature(XmlReader oNode)
   : this()
  {
   Read(oNode);
  } //XmlPlanFeature(XmlReader oNode)

  //////////////////////////////////////////////////////////////////////
  public XmlPlanFeature(XmlPlanFeature other)
   : base(other)
  {
   if (other.CoordGeomCollection != null)
   {
    this.m_CoordGeomCollection = (XmlGeometryCollection)other.CoordGeomCollection.Clone();
   }
   if (other._LineCode != null)
   {
    // Only codeGroup is copied; the copy's other line-code members keep their defaults.
    this._LineCode.codeGroup = other._LineCode.codeGroup;
   }
  } //XmlPlanFeature

  public override object Clone()
  {
   return new XmlPlanFeature(this);
  }

  // Create from reader input
  //////////////////////////////////////////////////////////////////////
  public override void Read(XmlReader oNode)
  {
   base.Read(oNode);

   if (oNode.IsEmptyElement)
   {
    return;
   } //if

   do
   {
    switch (oNode.Name)
    {
     case "CoordGeom":
      {
       XmlCoordGeom xmlCoordGeom = new XmlCoordGeom(oNode);
       xmlCoordGeom.Parent = this;

       m_CoordGeomCollection.Add(xmlCoordGeom);

       break;
      } //case
     case "Feature":
      {
       XmlFeature feature = new XmlFeature(oNode);
       feature.Parent = this;

       // Created only when the first Feature appears, so null afterwards means none were present.
       if (_FeatureCollection == null)
       {
        _FeatureCollection = new List<XmlFeature>();
       } //if

       _FeatureCollection.Add(feature);
       break;
      } //case
    } //switch
   } while (oNode.Read() && oNode.Name != Tag);
   // The bounds cover the CoordGeoms only.
   m_BoundRect = m_CoordGeomCollection.BoundRect;

   if (_FeatureCollection != null)
   {
    // Replaced only when features were read; otherwise the instance from the field initialiser
    // remains.
    _LineCode = new HexagonLandXMLPlanFeatureLineCode();
    string layerName = ParseLayer(_FeatureCollection);
    if (!String.IsNullOrEmpty(layerName))
    {
     _LineCode.codeGroup = layerName;
    }

    ReadDisplayAttributes(_FeatureCollection);

    // -1 is treated as no colour, and the existing child colours are left as they are.
    if (this.LGOColor != -1)
    {
     foreach (XmlCoordGeom coordGeom in this.m_CoordGeomCollection)
     {
      coordGeom.LGOColor = this.LGOColor;
      foreach (XmlSegment seg in coordGeom.GeometryCollection)
      {
       seg.LGOColor = this.LGOColor;
      } //foreach
     } //foreach
    }
    // Features are discarded after use, so they are neither kept nor copied.
    _FeatureCollection.Clear();
   } //if
  } //Read

  //Draw
  //////////////////////////////////////////////////////////////////////
  public override void Draw(Graphics g, XmlDrawProperties properties)
  {
   foreach (XmlGeometry xmlGeo in m_CoordGeomCollection)
   {
    xmlGeo.Draw(g, properties);
   } //for
  } //Draw

  //////////////////////////////////////////////////////////////////////
  public override ZENLARIX.Geometry.IGeometry GetGeometry()
  {
   if (m_Geometry == null)
   {
    ZENLARIX.Geometry.Polyline polyline = new ZENLARIX.Geometry.Polyline();
    // The cast to XmlCoordGeom holds because Read adds only XmlCoordGeom objects to this
    // collection.
    foreach (XmlCoordGeom coordGeom in m_CoordGeomCollection)
    {
     polyline.Add((ZENLARIX.Geometry.ISegment)coordGeom.GetGeometry());
    }
    m_Geometry = polyline;
   }

   return m_Geometry;
  } //GetGeometry
 } //XmlPlanFeature
} //LandXml
