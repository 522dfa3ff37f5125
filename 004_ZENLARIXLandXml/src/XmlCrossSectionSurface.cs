/*
 * Holds cross-section data in memory. A CrChainage holds the layers at one chainage; each CrLayer
 * has an ordered list of CrVertex, each with an offset and a height, plus its CrConnections; and a
 * CrVertexConnection pairs a back vertex with a front vertex. Every type copies deeply through
 * Clone. CrLayer splits its vertices into left (negative offset), centre (zero within MyMath.Equal
 * tolerance) and right (positive) through a cached centre index, and the split is meaningful only
 * when the vertices run in increasing offset. Name lookups return the first match, or write a
 * trace warning and return null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

using System.Xml;
using ZENLARIX.Hexagon;

namespace ZENLARIX.LandXml
{
 public class CrChainage : ICloneable
 {
  private double m_Chainage;
  public double Chainage { get { return m_Chainage; } set { m_Chainage = value; } }

  private List<CrLayer> m_CrLayerCollection;
  public List<CrLayer> CrLayerCollection { get { return m_CrLayerCollection; } set { m_CrLayerCollection = value; } }

  public CrChainage()
  {
   m_CrLayerCollection = new List<CrLayer>(6);
  } //CrChainage

  //////////////////////////////////////////////////////////////////////
  public CrChainage(CrChainage other)
   : this()
  {
   // Chains to this() so the list exists before the cloned layers are added.
   this.m_Chainage = other.Chainage;
   if (other.CrLayerCollection != null)
   {
    foreach (CrLayer cl in other.CrLayerCollection)
    {
     m_CrLayerCollection.Add((CrLayer)cl.Clone());
    }
   }
  } //CrChainage

  public object Clone()
  {
   return new CrChainage(this);
  }

  //////////////////////////////////////////////////////////////////////
  public CrLayer GetLayer(string layerName)
  {
   foreach (CrLayer layer in m_CrLayerCollection)
   {
    if (layer.Name == layerName)
     return layer;
   } //foreach
   // A missing layer is reported through Trace rather than an exception, so callers must check for
   // null.
   Trace.TraceWarning(" Layer {0} not found.", layerName);
   return null;
  } //GetLayer
 } //CrChainage

 public class CrLayer : ICloneable
 {
  private string m_Name;
  public string Name { get { return m_Name; } set { m_Name = value; } }

  private List<CrVertex> m_CrVertexCollection; //contained in <CrChainage>
  public List<CrVertex> CrVertexCollection { get { return m_CrVertexCollection; } set { m_CrVertexCollection = value; } }

  private CrConnections m_CrConnections; //contained in <CrChainage>
  public CrConnections CrConnections { get { return m_CrConnections; } set { m_CrConnections = value; } }

  /// <summary>
  /// Calls through CrConnections, which the constructors create but the setter can replace with
  /// null.
  /// </summary>
  public bool HasConnections { get { return m_CrConnections.HasConnections(); } }

  public CrLayer()
  {
   m_CrVertexCollection = new List<CrVertex>(16);
   m_CrConnections = new CrConnections();
  } //CrLayer

  //////////////////////////////////////////////////////////////////////
  public CrLayer(string name):this()
  {
   this.m_Name = name;
  } //CrLayer

  //////////////////////////////////////////////////////////////////////
  public CrLayer(CrLayer other)
   : this()
  {
   this.m_Name = (string)other.Name.Clone();
   if (other.CrVertexCollection != null)
   {
    foreach (CrVertex cv in other.CrVertexCollection)
    {
     m_CrVertexCollection.Add((CrVertex)cv.Clone());
    }
   }
   // When the source has no connections, the copy keeps the empty CrConnections created by this().
   if (other.CrConnections != null)
   {
    m_CrConnections = (CrConnections)other.CrConnections.Clone();
   }
  } //CrLayer

  public object Clone()
  {
   return new CrLayer(this);
  }

  //////////////////////////////////////////////////////////////////////
  public CrVertex GetCrVertex(string name)
  {
   foreach (CrVertex crVertex in m_CrVertexCollection)
   {
    if (crVertex.Name == name)
    {
     return crVertex;
    } //if
   } //foreach
   Trace.TraceWarning(" CrVertex {0} not found", name);
   return null;
  } //GetCrVertex

  //////////////////////////////////////////////////////////////////////
  public string VertexNamesToString()
  {
   // Produces names joined by commas with the trailing comma removed, such as "A,B,C"; an empty
   // layer gives "".
   StringBuilder sb = new StringBuilder();
   foreach (CrVertex crVex in m_CrVertexCollection)
   {
    sb.Append(crVex.Name);
    sb.Append(",");
   } //foreach
   if (sb.Length > 0)
    sb.Remove(sb.Length - 1, 1);
   return sb.ToString();
  } //VertexNamesToString

  //////////////////////////////////////////////////////////////////////
  public string VertexDatasToString()
  {
   // Each vertex contributes its offset and then its height, all separated by single spaces, with
   // the last space trimmed.
   StringBuilder sb = new StringBuilder();
   foreach (CrVertex crVex in m_CrVertexCollection)
   {
    sb.Append(XmlElement.ToString(crVex.Offset));
    sb.Append(" ");
    sb.Append(XmlElement.ToString(crVex.Height));
    sb.Append(" ");
   } //loop
   if (sb.Length > 0)
    sb.Remove(sb.Length - 1, 1);
   return sb.ToString();
  } //VertexDatasToString

  //////////////////////////////////////////////////////////////////////
  public IEnumerable<CrVertex> VertexIterator()
  {
   // Lazy enumeration over the live list; changing the list while iterating makes List's
   // enumerator throw InvalidOperationException.
   foreach (CrVertex v in m_CrVertexCollection)
   {
    yield return v;
   }
  } //VertexIterator

  //////////////////////////////////////////////////////////////////////
  public IEnumerable<CrVertex> VertexIterator(bool reverse)
  {
   // The reverse branch indexes directly, from the last vertex to the first.
   if (reverse)
   {
    for (int i = m_CrVertexCollection.Count - 1; i >= 0; --i)
    {
     yield return m_CrVertexCollection[i];
    }
   }
   else
   {
    foreach (CrVertex v in m_CrVertexCollection)
    {
     yield return v;
    }
   }
  }

  //////////////////////////////////////////////////////////////////////
  public IEnumerable<CrVertex> VertexLeftIterator()
  {
   // Walks outward from the centre. For offsets [-3, -1, 0, 2] the centre is index 2 (offset 0),
   // so the loop steps back to index 1 and yields -1 and then -3.
   int center = VertexCenter();
   if (center < 0)
   {
    yield break;
   }

   // Steps left past any zero or positive offsets at the centre. If every offset is negative, the
   // centre is already the last vertex and all vertices are yielded in reverse.
   while (center >= 0 && (m_CrVertexCollection[center].Offset > 0.0 || ZENLARIX.Geometry.MyMath.Equal(m_CrVertexCollection[center].Offset, 0.0)))
   {
    --center;
   } //while

   if (center >= 0)
   {
    for (int i = center; i >= 0; --i)
    {
     yield return m_CrVertexCollection[i];
    } //for
   } //if
  } //VertexLeftIterator

  //////////////////////////////////////////////////////////////////////
  public IEnumerable<CrVertex> VertexRightIterator()
  {
   int center = VertexCenter();
   // A negative offset at the centre means every vertex lies left of it, so there is nothing to
   // yield on the right.
   if (center < 0 || m_CrVertexCollection[center].Offset < 0.0)
   {
    yield break;
   }

   // Skips the zero-offset run. For [-3, -1, 0, 0, 2, 5] the index moves from 2 to 4, and the
   // method yields 2 and then 5.
   while (center < m_CrVertexCollection.Count && ZENLARIX.Geometry.MyMath.Equal(m_CrVertexCollection[center].Offset, 0.0))
   {
    ++center;
   } //while

   for (int i = center; i < m_CrVertexCollection.Count; ++i)
   {
    yield return m_CrVertexCollection[i];
   } //for
  } //VertexRightIterator

  //////////////////////////////////////////////////////////////////////
  public IEnumerable<CrVertex> VertexCenterIterator()
  {
   int center = VertexCenter();
   // Yields nothing unless the centre vertex sits at zero offset.
   if (center < 0 || !ZENLARIX.Geometry.MyMath.Equal(m_CrVertexCollection[center].Offset, 0.0))
   {
    yield break;
   }

   for (int i = center; i < m_CrVertexCollection.Count; ++i)
   {
    // Checks every vertex from the centre to the end, so a zero offset appearing later, out of
    // sorted order, is still yielded.
    if (ZENLARIX.Geometry.MyMath.Equal(m_CrVertexCollection[i].Offset, 0.0))
    {
     yield return m_CrVertexCollection[i];
    }
   } //for
  } //VertexCenterIterator

  /// <summary>
  /// -1 means not yet computed. Once set, the index is kept even if CrVertexCollection changes
  /// afterwards; for an empty list it stays -1 and is recomputed on each call.
  /// </summary>
  private int _Center = -1;
  //////////////////////////////////////////////////////////////////////
  public int VertexCenter()
  {
   if (_Center < 0)
    RefreshCenter();
   return _Center;
  } //VertexCenter

  //////////////////////////////////////////////////////////////////////
  private void RefreshCenter()
  {
   if (m_CrVertexCollection.Count <= 0)
   {
    _Center = -1;
    return;
   } //if
   int ii;
   for (ii = 0; ii < m_CrVertexCollection.Count; ++ii)
   {
    // Stops at the first vertex whose offset is zero or positive.
    if (ZENLARIX.Geometry.MyMath.Equal(m_CrVertexCollection[ii].Offset, 0.0) || m_CrVertexCollection[ii].Offset > 0.0)
    {
     break;
    }
   } //for
   // When no offset is zero or positive, the centre becomes the last vertex. For [-3, -1], ii ends
   // at 2 and is moved back to 1.
   if (ii == m_CrVertexCollection.Count)--ii;
   _Center = ii;
  } //RefreshCenter
 } //CrLayer

 public class CrVertex : ICloneable, IComparable<CrVertex>
 {
  private string m_Name;
  public string Name { get { return m_Name; } set { m_Name = value; } }

  private double m_Offset;
  public double Offset { get { return m_Offset; } set { m_Offset = value; } }

  private double m_Height;
  public double Height { get { return m_Height; } set { m_Height = value; } }

  private ZENLARIX.Geometry.Point3D m_Point;
  public ZENLARIX.Geometry.Point3D Point { get { return m_Point; } set { m_Point = value; } }

  public CrVertex()
  {
  } //CrVertex

  //////////////////////////////////////////////////////////////////////
  public CrVertex(string name, double offset)
  {
   this.m_Name = name;
   this.m_Offset = offset;
  } //CrVertex

  //////////////////////////////////////////////////////////////////////
  public CrVertex(CrVertex other)
  {
   if (other.Name != null) this.m_Name = (string)other.Name.Clone();
   if (other.Point != null) this.m_Point = (ZENLARIX.Geometry.Point3D)other.Point.Clone();
   this.m_Offset = other.Offset;
   this.m_Height = other.Height;
  } //CrVertex

  public object Clone()
  {
   return new CrVertex(this);
  }

  public override string ToString()
  {
   // May return null when no name was set.
   return m_Name;
  }

  //////////////////////////////////////////////////////////////////////
  public int CompareTo(CrVertex other)
  {
   // Null sorts first. Equals is not overridden here, so only the same instance gives 0 by that
   // test; otherwise the offsets decide, and equal offsets also give 0.
   if (other == null)
    return 1;
   else if (this.Equals(other))
    return 0;
   else
    return this.m_Offset.CompareTo(other.Offset);
  } //CompareTo
 } //CrVertex

 public class CrVertexConnection : ICloneable, IComparable<CrVertexConnection>
 {
  private CrVertex m_BackCrVertex;
  public CrVertex CrVertexBack { get { return m_BackCrVertex; } set { m_BackCrVertex = value; } }

  private CrVertex m_FrontCrVertex;
  public CrVertex CrVertexFront { get { return m_FrontCrVertex; } set { m_FrontCrVertex = value; } }

  public CrVertexConnection()
  {
  } //CrVertexConnection

  //////////////////////////////////////////////////////////////////////
  public CrVertexConnection(CrVertex vertexFront, CrVertex vertexBack)
  {
   // The parameter order is front then back, the reverse of the order used by ToString.
   this.m_FrontCrVertex = vertexFront;
   this.m_BackCrVertex = vertexBack;
  } //CrVertexConnection

  //////////////////////////////////////////////////////////////////////
  public CrVertexConnection(CrVertexConnection other)
  {
   // The copy holds cloned vertices, not the instances held in any layer's vertex list.
   if (other.CrVertexBack != null) this.m_BackCrVertex = (CrVertex)other.CrVertexBack.Clone();
   if (other.CrVertexFront != null) this.m_FrontCrVertex = (CrVertex)other.CrVertexFront.Clone();
  } //CrVertexConnection

  public object Clone()
  {
   return new CrVertexConnection(this);
  }

  public override string ToString()
  {
   // Formats as "back,front" using the vertex names.
   return m_BackCrVertex.ToString() + "," + m_FrontCrVertex.ToString();
  }

  //////////////////////////////////////////////////////////////////////
  public int CompareTo(CrVertexConnection other)
  {
   // Orders connections by the front vertex's offset and requires CrVertexFront to be non-null on
   // this instance.
   if (other == null)
    return 1;
   else if (this.Equals(other))
    return 0;
   else
    return this.CrVertexFront.CompareTo(other.CrVertexFront);
  } //CompareTo
 } //CrVertexConnection
} //LandXml
