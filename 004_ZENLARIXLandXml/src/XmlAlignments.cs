/*
 * Parses an Alignments element into child XmlAlignment objects and XmlFeature objects, each
 * parented to this container, and serves them for drawing, name lookup and geometry. Read reads
 * the name attribute, then walks the reader and dispatches on node name until a node named
 * Alignments or the end of input. The bounding rectangle comes from the alignments alone.
 * GetGeometry combines every alignment's geometry into one polyline, built on first call and
 * cached in m_Geometry. The copy constructor clones alignments and features, but assigns
 * HeAlignments directly rather than cloning it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

using ZENLARIX.Hexagon;

namespace ZENLARIX.LandXml
{
 //Contained in <LandXML>
 public sealed class XmlAlignments : XmlGeometry, IFeatureCollection
 {
  public const string AlignmentsTag = "Alignments";

#region Rail Road

   public const string RRStringlineLayersValue = "RR Stringline Layers";
   public const string RRStringlineLayerValue = "RR Stringline Layer";
   public const string RRLayerNameValue = "name";
   public const string RRLayerCenterLineValue = "centerline";
   /// <summary>
   /// Alternative spelling of the centre-line value, kept alongside RRLayerCenterLineValue.
   /// </summary>
   public const string RRLayerCenterLineValue2 = "centreline";
   public const string RRLayerSortedValue = "sorted";
   public const string RRLayerExcludeValue = "excluded";
#endregion

  // ATTRIBUTES:
  //	<Alignments>
  //		@name
  //		@staStart
  //		@lengthUnits
  //
  //		@PVAlignment(s)
  //		@Fault  
  //		@ReversePVAlignments
  //		@normal(s)
  //		@chainageStationSystemName
  //		@state
  //		@start
  //
  // ELEMENTS:
  //		<Feature> (129)
  //		<RoadFeature> (<RoadFeature> is not in the dtd description.)
  //
  // CONTAINERS:
  //		<Alignment>  (200)

  public override string Tag { get { return AlignmentsTag; } }

  /// <summary>
  /// Created by the parameterless constructor; the copy constructor chains to base, not this(), so
  /// it stays null when the source collection is null.
  /// </summary>
  private XmlGeometryCollection m_AlignmentCollection;
  public XmlGeometryCollection AlignmentCollection { get { return m_AlignmentCollection; } }

  private HexagonLandXMLAlignments _HeAlignments;
  public HexagonLandXMLAlignments HeAlignments { get { return _HeAlignments; } set { _HeAlignments = value; } }

  /// <summary>
  /// Initialised at declaration so that both the reading and the copying constructor paths have a
  /// list to add to.
  /// </summary>
  private List<XmlFeature> _featureColection = new List<XmlFeature>();
  public IList<XmlFeature> FeatureCollection { get { return _featureColection; } }

  //////////////////////////////////////////////////////////////////////
  public XmlAlignments()
   : base()
  {
   m_AlignmentCollection = new XmlGeometryCollection();
  }

  public XmlAlignments(XmlReader oNode): this()
  {
   Read(oNode);
  } //XmlAlignments()

  //////////////////////////////////////////////////////////////////////
  public XmlAlignments(XmlAlignments other)
   : base(other)
  {
   if (other.AlignmentCollection != null)
   {
    this.m_AlignmentCollection = (XmlGeometryCollection)other.AlignmentCollection.Clone();
   }

   XmlFeature cloneFeature;
   foreach (XmlFeature feature in other.FeatureCollection)
   {
    cloneFeature = (XmlFeature)feature.Clone();
    // Clones are re-parented so they point at this container instead of the source.
    cloneFeature.Parent = this;
    _featureColection.Add(cloneFeature);
   } //foreach

   _HeAlignments = other.HeAlignments;
  } //XmlAlignments

  public override object Clone()
  {
   return new XmlAlignments(this);
  }

  //////////////////////////////////////////////////////////////////////
  public override void Read(XmlReader oNode)
  {
   base.Read(oNode);

   if (oNode.HasAttributes)
   {
    // Read while the reader is still on the Alignments start element; once the loop advances,
    // these attributes are no longer reachable.
    m_Name = oNode.GetAttribute("name");
   }

   // A self-closing <Alignments/> has no end tag, so the loop, which stops only at a node named
   // Alignments, would run on into later nodes.
   if (oNode.IsEmptyElement)
   {
    return;
   } //if

   // The first pass sees the Alignments start node itself, which matches no case. Each child case
   // passes the reader to the child's constructor, which reads from there, and unlisted names are
   // skipped.
   do
   {
    switch (oNode.Name)
    {
     case "Alignment":
      {
       XmlAlignment xmlAlignment = new XmlAlignment(oNode);
       m_AlignmentCollection.Add(xmlAlignment);
       // Parent is set after the child has finished reading, so it is not available during the
       // child's own Read.
       xmlAlignment.Parent = this;
       break;
      } //case

     case "Feature":
      {
       XmlFeature feature = new XmlFeature(oNode);
       feature.Parent = this;
       _featureColection.Add(feature);
       break;
      } //case
    } //switch
   } while (oNode.Read() && oNode.Name != AlignmentsTag);
   // Features do not contribute to the bounds.
   m_BoundRect = m_AlignmentCollection.BoundRect;
  } //Read

  //////////////////////////////////////////////////////////////////////
  public override void Draw(System.Drawing.Graphics g, XmlDrawProperties properties)
  {
   foreach (XmlGeometry xmlGeo in m_AlignmentCollection)
   {
    xmlGeo.Draw(g, properties);
   }
  } //Draw

  //////////////////////////////////////////////////////////////////////
  public override ZENLARIX.Geometry.IGeometry GetGeometry()
  {
   // Every alignment's polyline is added as one segment of the combined polyline, built once and
   // cached.
   if (m_Geometry == null)
   {
    ZENLARIX.Geometry.Polyline polyline = new ZENLARIX.Geometry.Polyline();
    foreach (XmlAlignment alignment in m_AlignmentCollection)
    {
     polyline.Add((ZENLARIX.Geometry.ISegment)alignment.GetGeometry());
    }
    m_Geometry = polyline;
   }
   return m_Geometry;
  } //GetGeometry

  //////////////////////////////////////////////////////////////////////
  public XmlAlignment GetAlignment(string name)
  {
   // Returns the first alignment whose name matches exactly, or null when none does.
   foreach (XmlAlignment alignment in m_AlignmentCollection)
   {
    if (alignment.Name == name)
     return alignment;
   }
   return null;
  } //GetAlignment

  //////////////////////////////////////////////////////////////////////
  public bool HasCrossSections()
  {
   foreach (XmlAlignment alignment in m_AlignmentCollection)
   {
    // A non-null CrossSects or TunnelProfiles counts, even if it holds nothing.
    if (alignment.CrossSects != null || alignment.TunnelProfiles != null)
    {
     return true;
    } //if
   } //foreach
   return false;
  } //HasCrossSections
 } //XmlAlignments
} //LandXml
