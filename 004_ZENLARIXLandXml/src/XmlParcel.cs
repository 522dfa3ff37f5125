/*
 * Represents a LandXML Parcel element read from an XmlReader. Its CoordGeom children become the
 * geometry collection. Its Feature children are used only to fill the area code group and the
 * color and are then dropped. The bounding rectangle, the drawing and the combined geometry all
 * come from the CoordGeom collection; each curve draws itself before the parcel name is added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using ZENLARIX.Geometry;
using ZENLARIX.Hexagon;
using ZENLARIX.Diagnostic;

namespace ZENLARIX.LandXml
{
  public sealed class XmlParcel : ZENLARIX.LandXml.XmlGeometry
  {
    public const string ParcelTag = "Parcel";
    /// <summary>
    /// The parcel's curves in read order. It is never null after construction and is used for the
    /// bounds, for drawing and by GetGeometry.
    /// </summary>
    private ZENLARIX.LandXml.XmlGeometryCollection m_CoordGeomCollection = null;
    private ZENLARIX.Hexagon.HexagonLandXMLParcelAreaCode _AreaCode;
    /// <summary>
    /// Holds the Feature children only while Read runs; Read empties it after use.
    /// </summary>
    private List<ZENLARIX.LandXml.XmlFeature> _FeatureCollection = null;

    // Accessors
    public override string Tag
    {
      get { return ParcelTag; }
    }

    public ZENLARIX.LandXml.XmlGeometryCollection CoordGeomCollection
    {
      get { return m_CoordGeomCollection; }
    }

    public ZENLARIX.Hexagon.HexagonLandXMLParcelAreaCode AreaCode
    {
      get { return _AreaCode; }
      set { _AreaCode = value; }
    }

    public XmlParcel()
      : base()
    {
      m_CoordGeomCollection = new ZENLARIX.LandXml.XmlGeometryCollection();
      // A new parcel starts with the bounds of its empty collection; Read sets the bounds again
      // after loading.
      m_BoundRect = m_CoordGeomCollection.BoundRect;
    }

    public XmlParcel(System.Xml.XmlReader oNode)
      : this()
    {
      Read(oNode);
    }


    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="other"></param>
    public XmlParcel(XmlParcel other) : base(other)
    {
      // The curve collection is copied and the clone gets its own area code with the same code
      // group; the feature list is not set by this constructor.
      if (other.AreaCode != null)
      {
        _AreaCode = new HexagonLandXMLParcelAreaCode();
        _AreaCode.codeGroup = other.AreaCode.codeGroup;
      }
      if (other.CoordGeomCollection != null)
      {
        m_CoordGeomCollection = (XmlGeometryCollection)other.CoordGeomCollection.Clone();
      }
    }
    
    
    /// <summary>
    /// Get a clone of this XmlParcel.
    /// </summary>
    /// <returns>Object XmlParcel.</returns>
    public override object Clone()
    {
      return new XmlParcel(this);
    }

    public override void Read(System.Xml.XmlReader oNode)
    {
      base.Read(oNode);

      if (oNode.IsEmptyElement)
        return;

      // The loop ends at the first later node named Parcel or at the end of the input. Only
      // CoordGeom and Feature children are kept; other nodes are passed over.
      while (oNode.Read() && oNode.Name != ParcelTag)
      {
        switch (oNode.Name)
        {
          case "CoordGeom":
            XmlCoordGeom oCurve = new ZENLARIX.LandXml.XmlCoordGeom(oNode);
            m_CoordGeomCollection.Add(oCurve);
            oCurve.Parent = this;
            break;

          case "Feature":
            XmlFeature oFeature = new XmlFeature(oNode);
            oFeature.Parent = this;
            if (_FeatureCollection == null)
              _FeatureCollection = new List<XmlFeature>();
            _FeatureCollection.Add(oFeature);
            break;
        }
      }

      // The bounds are taken after every curve has been loaded.
      m_BoundRect = m_CoordGeomCollection.BoundRect;

      if (_FeatureCollection != null)
      {
        // An area code is created whenever at least one Feature was read. Its code group is set
        // only when ParseLayer returns a non-empty value.
        _AreaCode = new HexagonLandXMLParcelAreaCode();

        string tmp = ParseLayer(_FeatureCollection);
        if (!string.IsNullOrEmpty(tmp))
          _AreaCode.codeGroup = tmp;

        ReadDisplayAttributes(_FeatureCollection);
        // -1 means no color was found. Otherwise the parcel's color is pushed down to each curve
        // and to each of its segments.
        if (LGOColor != -1)
        {
          foreach (XmlCoordGeom geom in m_CoordGeomCollection)
          {
            geom.LGOColor = LGOColor;
            foreach (XmlSegment seg in geom.GeometryCollection)
            {
              seg.LGOColor = LGOColor;
            }
          }
        }
        _FeatureCollection.Clear();
      }
    }

    public override void Draw(System.Drawing.Graphics g, ZENLARIX.LandXml.XmlDrawProperties prop)
    {
      foreach (XmlGeometry geom in m_CoordGeomCollection)
      {
        geom.Draw(g, prop);
      }
      if (m_CoordGeomCollection.Count > 0 &&
          prop.XmlParcel.Visibility != DrawPropertySegment.VisibilityFlags.None &&
          (prop.XmlParcel.Visibility & DrawPropertySegment.VisibilityFlags.Name) == DrawPropertySegment.VisibilityFlags.Name)
      {
        // The name is drawn 5 pixels right of and below the top-left corner of the first
        // CoordGeom's bounds. No name is drawn if the parcel has no CoordGeom.
        XmlCoordGeom geom = (XmlCoordGeom)m_CoordGeomCollection[0];
        int x = (int)prop.TransformX(geom.GeometryCollection.BoundRect.Left);
        int y = (int)prop.TransformY(geom.GeometryCollection.BoundRect.Top);
        g.DrawString(this.Name, prop.Font, Brushes.Black, x + 5, y + 5);
      }
    }

    /// <summary>
    /// On the first call, builds one Polyline from each curve's geometry in order and caches it in
    /// m_Geometry. Later calls return the cached object for as long as that field stays set. Each
    /// curve's geometry must be an ISegment, or the cast throws.
    /// </summary>
    public override ZENLARIX.Geometry.IGeometry GetGeometry()
    {
      if (m_Geometry == null)
      {
        ZENLARIX.Geometry.Polyline geometry = new ZENLARIX.Geometry.Polyline();
        foreach (XmlCoordGeom xmlGeom in m_CoordGeomCollection)
        {
          geometry.Add((ZENLARIX.Geometry.ISegment)xmlGeom.GetGeometry());
        }
        m_Geometry = geometry;
      }
      return m_Geometry;
    }
  }
}
