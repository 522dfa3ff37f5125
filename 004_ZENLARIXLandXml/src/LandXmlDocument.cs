/*
 * Reads, writes and draws LandXML-style geometry, and keeps connections between cross-section
 * vertices. CrConnections holds three lists of vertex pairs, which Connect, Continue, Disconnect
 * and Break edit and the query methods filter by vertex. CrossSectionLayers regroups the layers of
 * every chainage by layer name and tracks the largest left and right vertex counts per layer.
 * XmlUtils parses and formats coordinate text, swapping the first two numbers between the text and
 * Point3D. XmlSpiral and XmlDefinition use XmlUtils while they walk an XmlReader through their
 * child elements. XmlSpiral turns a spiral element into a Clothoid and draws it as a curve through
 * sampled points, and XmlDefinition builds a TerrainModel from point and face elements and draws
 * its edges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
	#region CrConnections
	
	/// <summary>
	/// Groups vertex connections into three lists: interpolated pairs, link pairs that share an end
	/// with an existing interpolated pair, and continuations that carry only a back vertex. Each
	/// list stays null until it is first needed, so callers of the getters must handle null.
	/// </summary>
	public class CrConnections
		: ICloneable
	{
        #region Properties

        /// <summary>
        /// Null until Connect runs; Clear sets it back to null.
        /// </summary>
        private List<CrVertexConnection> m_InterpolateCollection;
        public List<CrVertexConnection> InterpolateCollection {
            get {
                return(m_InterpolateCollection);
            }
            set {
                m_InterpolateCollection= value;
            }
        }

        private List<CrVertexConnection> m_LinkCollection;
        public List<CrVertexConnection> LinkCollection {
            get {
                return(m_LinkCollection);
            }
            set {
                m_LinkCollection= value;
            }
        }

        private List<CrVertexConnection> m_ContinueCollection;
        public List<CrVertexConnection> ContinueCollection {
            get {
                return(m_ContinueCollection);
            }
            set {
                m_ContinueCollection= value;
            }
        }
        #endregion

        public CrConnections() {
        }

		/// <summary>
		/// Deep copy: each connection is cloned, and a list that is null on the source stays null
		/// here, so HasConnections gives the same answer on both objects.
		/// </summary>
		public CrConnections(CrConnections other)
		{
			if (other.InterpolateCollection != null)
			{
				m_InterpolateCollection = new List<CrVertexConnection>(other.InterpolateCollection.Count);
				foreach (CrVertexConnection connec in other.InterpolateCollection)
					m_InterpolateCollection.Add((CrVertexConnection)connec.Clone());
			}

			if (other.ContinueCollection != null)
			{
				m_ContinueCollection = new List<CrVertexConnection>(other.ContinueCollection.Count);
				foreach (CrVertexConnection connec in other.ContinueCollection)
					m_ContinueCollection.Add((CrVertexConnection)connec.Clone());
			}

			if (other.LinkCollection != null)
			{
				m_LinkCollection = new List<CrVertexConnection>(other.LinkCollection.Count);
				foreach (CrVertexConnection connec in other.LinkCollection)
					m_LinkCollection.Add((CrVertexConnection)connec.Clone());
			}
		}

		public object Clone()
		{
			return(new CrConnections(this));
		}
	
        /// <summary>
        /// Empties and drops all three lists, so HasConnections returns false afterwards and the
        /// next Connect or Continue allocates fresh lists.
        /// </summary>
        public void Clear() {
			if(m_InterpolateCollection != null) {
				m_InterpolateCollection.Clear();
				m_InterpolateCollection = null;
			}
			if(m_LinkCollection != null) {
				m_LinkCollection.Clear();
				m_LinkCollection = null;
			}
			if(m_ContinueCollection != null) {
				m_ContinueCollection.Clear();
				m_ContinueCollection = null;
			}
        }

		/// <summary>
		/// Removes at most one connection, matched by vertex names through SearchConnection. The
		/// link list is tried first, and a hit there returns without touching the interpolated
		/// list.
		/// </summary>
		public void Disconnect(CrVertex vertexFront, CrVertex vertexBack)
		{ int pos;
			if (m_LinkCollection != null)
			{
				pos = SearchConnection(vertexFront, vertexBack, m_LinkCollection);
				if (pos >= 0)
				{
					m_LinkCollection.RemoveAt(pos);
					return;
				}
			}
			if (m_InterpolateCollection != null)
			{
				pos = SearchConnection(vertexFront, vertexBack, m_InterpolateCollection);
				if (pos >= 0)
					m_InterpolateCollection.RemoveAt(pos);
			}
		}

		/// <summary>
		/// Adds the pair to the interpolated list unless an existing interpolated pair has the same
		/// front vertex or the same back vertex, compared by reference; in that case the pair goes
		/// to the link list instead. Example: with A-B interpolated, Connect(A, C) lands in the
		/// links while Connect(C, D) is interpolated.
		/// </summary>
		public void Connect(CrVertex vertexFront, CrVertex vertexBack)
		{int i;
		 bool isLink = false;
			if (m_InterpolateCollection != null)
				for (i= 0; i < m_InterpolateCollection.Count; i++)
				{
				 CrVertexConnection cnx = m_InterpolateCollection[i];
					if ((cnx.CrVertexFront == vertexFront)
						|| (cnx.CrVertexBack == vertexBack))
					{
						isLink = true;
						break;
					}
				}
			else
				m_InterpolateCollection = new List<CrVertexConnection>();
			if (isLink)
			{
				if (m_LinkCollection == null)
					m_LinkCollection = new List<CrVertexConnection>(2);
				m_LinkCollection.Add(new CrVertexConnection(vertexFront, vertexBack));
			}
			else
				m_InterpolateCollection.Add(new CrVertexConnection(vertexFront, vertexBack));
		}

        /// <summary>
        /// Stores the vertex as the back end of a pair whose front is null, which is the form
        /// SearchConnection and the string output expect for continuations.
        /// </summary>
        public void Continue(CrVertex vertex)
        {
            if (m_ContinueCollection == null)
                m_ContinueCollection = new List<CrVertexConnection>(2);
            m_ContinueCollection.Add(new CrVertexConnection(null, vertex));
        }

		/// <summary>
		/// Passes the vertex as both ends because SearchConnection matches a null-front entry by
		/// back name alone; only the first match is removed.
		/// </summary>
		public void Break(CrVertex vertex)
		{int pos;
			if (m_ContinueCollection != null)
			{
				pos = SearchConnection(vertex, vertex, m_ContinueCollection);
				if (pos >= 0)
					m_ContinueCollection.RemoveAt(pos);
			}
		}

        #region ToString
		/// <summary>
		/// Interpolated and link pairs are written back vertex first and continuations front first,
		/// which leaves only the back name when the front is null.
		/// </summary>
		public string InterpolateToString() {
			return(CollectionToString(m_InterpolateCollection, false));
		}

		public string LinkToString() {
			return(CollectionToString(m_LinkCollection, false));
		}

		public string ContinueToString() {
			return(CollectionToString(m_ContinueCollection, true));
		}
        #endregion

        /// <summary> Return true if there are some connection </summary>
        public bool HasConnections() {
            // True as soon as any list exists, even an empty one, because Disconnect and Break
            // remove entries but leave the list in place.
            if(InterpolateCollection != null || LinkCollection != null  || ContinueCollection != null) {
                return (true);
            } else {
                return (false);
            }
        }

        /// <summary> Return connection of the vertex </summary>
        public IList<CrVertexConnection> GetConnections(CrVertex vertex) {
            return (GetConnectionsRear(vertex, this));
        }

        /// <summary>
        /// Collects pairs leaving the vertex: interpolated and link pairs whose front is the
        /// vertex, plus continuations whose back is the vertex. Returns a new list, which is empty
        /// for a null vertex; connections itself must not be null.
        /// </summary>
        public static IList<CrVertexConnection> GetConnectionsRear(CrVertex vertex, CrConnections connections) {
            List<CrVertexConnection> cnxCollection = new List<CrVertexConnection>();

            if (vertex == null)
                return (cnxCollection);

            if (connections.InterpolateCollection != null) {
                foreach (CrVertexConnection cnx in connections.InterpolateCollection) {
                    if (cnx.CrVertexFront == vertex)
                        cnxCollection.Add(cnx);
                }
            }
            if (connections.LinkCollection != null) {
                foreach (CrVertexConnection cnx in connections.LinkCollection) {
                    if (cnx.CrVertexFront == vertex)
                        cnxCollection.Add(cnx);
                }
            }
            if (connections.ContinueCollection != null) {
                foreach (CrVertexConnection cnx in connections.ContinueCollection) {
                    if (cnx.CrVertexBack == vertex)
                        cnxCollection.Add(cnx);
                }
            }
            return (cnxCollection);
        }

        /// <summary>
        /// Collects pairs whose back is the vertex from all three lists, so a continuation of the
        /// vertex is returned by both this method and GetConnectionsRear.
        /// </summary>
        public static IList<CrVertexConnection> GetConnectionsFront(CrVertex vertex, CrConnections connections) {
            List<CrVertexConnection> cnxCollection = new List<CrVertexConnection>();

            if(vertex == null)
                return(cnxCollection);

            if(connections.InterpolateCollection != null) {
                foreach(CrVertexConnection cnx in connections.InterpolateCollection) {
                    if(cnx.CrVertexBack == vertex)
                        cnxCollection.Add(cnx);
                }
            }
            if(connections.LinkCollection != null) {
                foreach(CrVertexConnection cnx in connections.LinkCollection) {
                    if(cnx.CrVertexBack == vertex)
                        cnxCollection.Add(cnx);
                }
            }
            if(connections.ContinueCollection != null) {
                foreach(CrVertexConnection cnx in connections.ContinueCollection) {
                    if(cnx.CrVertexBack == vertex)
                        cnxCollection.Add(cnx);
                }
            }
            return(cnxCollection);
        }

        /// <summary>
        /// Matches by Name, not by reference as Connect does, and returns the first index, or -1
        /// for a null list or no match. An entry with a null front matches on the back name alone,
        /// whatever vertexFront is.
        /// </summary>
        public static int SearchConnection(CrVertex vertexFront, CrVertex vertexBack, List<CrVertexConnection> connecCollection)
		{ int i;
			if (connecCollection == null)
				return(-1);
			for (i= 0; i < connecCollection.Count; i++)
			{
			 CrVertexConnection cnx = connecCollection[i];

				if(cnx.CrVertexFront == null) {
                    if(cnx.CrVertexBack.Name == vertexBack.Name)
                        return(i);
                } else if ((cnx.CrVertexFront.Name == vertexFront.Name)
					&& (cnx.CrVertexBack.Name == vertexBack.Name))
					return(i);
			}
			return(-1);
		}

		/// <summary>
		/// Joins vertex names with commas and skips null ends. For a pair with front A and back B
		/// and frontFirst false, the text is B,A, and two such pairs give B,A,D,C. A null list
		/// gives an empty string.
		/// </summary>
		private static string CollectionToString(List<CrVertexConnection> collection, bool frontFirst)
		{
			if(collection != null) {
			 System.Text.StringBuilder builder = new System.Text.StringBuilder();
			 CrVertex first, second;

				foreach(CrVertexConnection cnx in collection) {
					if(frontFirst) {
						first = cnx.CrVertexFront;
						second = cnx.CrVertexBack;
					} else {
						first = cnx.CrVertexBack;
						second = cnx.CrVertexFront;
					}
					if(first != null) {
						builder.Append(first.Name);
						builder.Append(",");
					}
					if(second != null) {
						builder.Append(second.Name);
						builder.Append(",");
					}
				}
				if(builder.Length > 0)
					builder.Remove(builder.Length-1, 1); // remove last comma ","
				return(builder.ToString());
            } else
				// else return empty string
				return(string.Empty);
		}
	}
	
	#endregion

	/// <summary> Read the layers of each defined XmlCrossSections </summary>
	public class CrossSectionLayers
	{
		#region LayerInfo

		/// <summary> Class that describe one layer </summary>
		public class ChainageInfo
		{
            private double _Chainage;
            public double Chainage { get { return (_Chainage); } }

            private IList<CrVertex> _CrVertexCollection;
            public IList<CrVertex> CrVertexCollection { get { return (_CrVertexCollection); } }

            private CrLayer _CrLayer;
            public CrLayer Layer { get { return (_CrLayer); } }

            private int _LeftCount = 0, _RightCount = 0, _CenterCount = 0;
            public int LeftCount { get { return (_LeftCount); } }
            public int RightCount { get { return (_RightCount); } }
            public int CenterCount { get { return (_CenterCount); } }

            /// <summary>
            /// Counts vertices before the first positive offset: zero offsets go to the center
            /// count and the others to the left, while the first positive vertex and all after it
            /// go to the right. Example: offsets -3, -1, 0, 2, 5 stop the loop at index 3, giving
            /// center 1, left 2 and right 2.
            /// </summary>
            private ChainageInfo(double chainage, IList<CrVertex> vertexCollection) {
                this._Chainage = chainage;
                this._CrVertexCollection = vertexCollection;

                int i = 0;
                foreach (CrVertex vertex in vertexCollection) {
                    if (Math.Sign(vertex.Offset) == 0) {
                        _CenterCount++;
                    }
                    if (Math.Sign(vertex.Offset) > 0)
                        break;
                    i++;
                }
                _LeftCount = i - _CenterCount;
                _RightCount = vertexCollection.Count - i;
            }

            /// <summary>
            /// The layer supplies both the vertex list and the reference kept in Layer; only this
            /// constructor is public, so every ChainageInfo carries its layer.
            /// </summary>
            public ChainageInfo(double chainage, CrLayer layer)
                : this(chainage, layer.CrVertexCollection) {
                this._CrLayer = layer;
            }
		}

		/// <summary> Class containing all ChainageInfos </summary>
		public class LayerInfo : System.Collections.ObjectModel.KeyedCollection<double,ChainageInfo> 
		{
            /// <summary>
            /// Largest left and right counts over all inserted chainages, updated only on insert.
            /// </summary>
            private int _VertexLeftCount = 0;
            private int _VertexRightCount = 0;

            public int VertexLeftCount { get { return (_VertexLeftCount); } }
            public int VertexRightCount { get { return (_VertexRightCount); } }

            /// <summary>
            /// Keyed by chainage, so adding two ChainageInfo objects with equal chainage throws
            /// ArgumentException from KeyedCollection.
            /// </summary>
            protected override double GetKeyForItem(ChainageInfo item) {
                return item.Chainage;
            }

            /// <summary>
            /// Runs for Add and Insert alike; the base insertion comes first, so a duplicate key
            /// throws before the maxima change.
            /// </summary>
            protected override void InsertItem(int index, ChainageInfo newItem) {
                base.InsertItem(index, newItem);

                _VertexLeftCount = Math.Max(newItem.LeftCount, _VertexLeftCount);
                _VertexRightCount = Math.Max(newItem.RightCount, _VertexRightCount);
            }
		}

		#endregion

        public IDictionary<string, LayerInfo> LayerCollection { get { return (_LayerCollection); } }
        private Dictionary<string, LayerInfo> _LayerCollection;

        /// <summary>
        /// Builds one LayerInfo per distinct layer name, holding one ChainageInfo per chainage
        /// where that layer appears; a layer absent from some chainage simply has no entry for it.
        /// </summary>
        public CrossSectionLayers(XmlCrossSects crossSections) {
            _LayerCollection = new Dictionary<string, LayerInfo>(crossSections.LayerNameCollection.Count);

            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            // init layers and chainage info
            foreach (CrChainage chainage in crossSections.ChainageCollection) {
                foreach (CrLayer layer in chainage.CrLayerCollection) {
                    // create layer if does not exist
                    if (!_LayerCollection.ContainsKey(layer.Name))
                        _LayerCollection.Add(layer.Name, new LayerInfo());
                    // set chainage info with vertex
                    _LayerCollection[layer.Name].Add(new ChainageInfo(chainage.Chainage, layer));
                }
            }

            sw.Stop();
        }
	}

    #region XmlUtils
    public static class XmlUtils {

        #region ReadNode
        /// <summary>
        /// Returns null for an empty element, or when the reader reaches an end element before any
        /// text. Otherwise it leaves the reader on the text node and returns its value, stepping
        /// over whitespace and other non-text nodes.
        /// </summary>
        public static string ReadText(XmlReader oNode) {
            if(oNode.IsEmptyElement)
                return(null);
            while(XmlNodeType.Text != oNode.NodeType && XmlNodeType.EndElement != oNode.NodeType)
                oNode.Read();
            if(!oNode.HasValue)
                return(null);
            return(oNode.Value);
        }
        #endregion

        #region SearchNode
        /// <summary>
        /// Copies the input into a List only to use Find; returns the first feature whose Code
        /// equals codeFeature with ordinal comparison, or null.
        /// </summary>
        public static XmlFeature SearchFeature(IList<XmlFeature> featureCollection, string codeFeature) {
            List<XmlFeature> objectList= new List<XmlFeature>(featureCollection);
            XmlFeature feature = objectList.Find(delegate(XmlFeature f) { return(f.Code == codeFeature); });
            if(feature != null)
                return(feature);
            return(null);
        }
        #endregion

        #region SearchProperty
        /// <summary>
        /// Labels compare case-insensitively; the result is a new list, empty when nothing matches.
        /// </summary>
        public static IList<XmlProperty> SearchProperties(List<XmlProperty> propertyCollection, string labelProperty)
		{
            IList<XmlProperty> properties = propertyCollection.FindAll(delegate(XmlProperty p) { return (p.Label.Equals(labelProperty, StringComparison.OrdinalIgnoreCase)); });
            return (properties);
		}

		/// <summary>
		/// Same match as SearchProperties, but returns only the first hit, or null.
		/// </summary>
		public static XmlProperty SearchProperty(List<XmlProperty> propertyCollection, string labelProperty)
		{
			XmlProperty property = propertyCollection.Find(delegate(XmlProperty p) { return (p.Label.Equals(labelProperty, StringComparison.OrdinalIgnoreCase)); });
            if(property != null)
                return(property);
            return(null);
		}
        #endregion

        #region DecodePoint
        /// <summary>
        /// The text holds Y before X, the order GetPoint(Point3D) writes, so the first two tokens
        /// are swapped into Point3D. Example: "100.5 200.25 10" passes 200.25, 100.5, 10. Fewer
        /// than two tokens give null; because the split is capped at three, any extra tokens stay
        /// joined in the third string.
        /// </summary>
        internal static Point3D GetPoint(String sCoordinates) {
			sCoordinates = sCoordinates.Trim();
			string[] infoCoord= sCoordinates.Split(new char[] {' '}, 3, StringSplitOptions.RemoveEmptyEntries);
			if(infoCoord.Length == 2)
				return(new Point3D(XmlConvert.ToDouble(infoCoord[1]), XmlConvert.ToDouble(infoCoord[0])));
			if(infoCoord.Length == 3)
				return(new Point3D(XmlConvert.ToDouble(infoCoord[1]), XmlConvert.ToDouble(infoCoord[0]), XmlConvert.ToDouble(infoCoord[2])));
			return(null);
		}
		
		/// <summary>
		/// For a non-empty element, reads forward to the text node, parses it, then reads once more
		/// so the caller's loop resumes past the text. An empty element is resolved by its pntRef
		/// attribute against the names in XmlGeometry.CgPointCollection; without pntRef the result
		/// is null.
		/// </summary>
		internal static Point3D GetPoint(XmlReader oNode) {
            Point3D point = null;
            if(!oNode.IsEmptyElement) {
                while(XmlNodeType.Text != oNode.NodeType)
                    oNode.Read();
				point = GetPoint(oNode.Value);
				oNode.Read();
            } else {
                string pntRef = oNode.GetAttribute("pntRef");
                if (!string.IsNullOrEmpty(pntRef)) {
                    var pointTest = XmlGeometry.CgPointCollection.Find(delegate(XmlCgPoint pnt) { return (pnt.Name == pntRef);});
                    point = pointTest.GetGeometry() as Point3D;
                }
            }
			return(point);
		}

		/// <summary>
		/// Writes Y then X, the order the parsers read back.
		/// </summary>
		internal static string GetPoint(Point3D point)
		{
			return(string.Format("{0} {1}", XmlElement.ToString(point.Y), XmlElement.ToString(point.X)));
		}

        internal static string GetPoint3D(Point3D point)
		{
			return(string.Format("{0} {1} {2}", XmlElement.ToString(point.Y), XmlElement.ToString(point.X), XmlElement.ToString(point.Z)));
		}

		/// <summary>
		/// Consumes tokens in pairs, Y then X, and appends one point per pair to the given
		/// collection, which is also returned. Example: "1 2 3 4" appends points with X 2, Y 1 and
		/// with X 4, Y 3.
		/// </summary>
		internal static Point3DCollection GetPointCollection2D(Point3DCollection vertexCollection, string sCoordinates)
		{
		 Point3D point;
			string[] infoCoord= sCoordinates.Trim().Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			System.Collections.IEnumerator coordEnum = infoCoord.GetEnumerator();
			while(coordEnum.MoveNext())
			{
				if(((string)coordEnum.Current).Length < 1)
					continue;
				point= new Point3D();
				point.Y = XmlConvert.ToDouble((string)coordEnum.Current);
				coordEnum.MoveNext();

				point.X = XmlConvert.ToDouble((string)coordEnum.Current);
				vertexCollection.Add(point);
			}
			return(vertexCollection);
		}
			
		/// <summary>
		/// Same as GetPointCollection2D, but with triples in the order Y, X, Z.
		/// </summary>
		internal static Point3DCollection GetPointCollection3D(Point3DCollection vertexCollection, string sCoordinates)
		{
		 Point3D point;
			string[] infoCoord= sCoordinates.Trim().Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			System.Collections.IEnumerator coordEnum = infoCoord.GetEnumerator();
			while(coordEnum.MoveNext())
			{
				if(((string)coordEnum.Current).Length < 1)
					continue;
				point= new Point3D();
				point.Y = XmlConvert.ToDouble((string)coordEnum.Current);
				coordEnum.MoveNext();

				point.X = XmlConvert.ToDouble((string)coordEnum.Current);
				coordEnum.MoveNext();

				point.Z = XmlConvert.ToDouble((string)coordEnum.Current);
				vertexCollection.Add(point);
			}
			return(vertexCollection);
		}
        #endregion
		
        #region DecodeFace
        /// <summary>
        /// Reads three integers and passes them in the order second, first, third, the same swap
        /// the point parser applies; fewer than three tokens give null.
        /// </summary>
        internal static Face GetFace(string sCoordinates)
		{
			sCoordinates = sCoordinates.Trim();
			
			string[] infoCoord = sCoordinates.Split(new char[] {' '}, 3, StringSplitOptions.RemoveEmptyEntries);
			if(infoCoord.Length == 3) {
                return (new Face(XmlConvert.ToInt32(infoCoord[1]), XmlConvert.ToInt32(infoCoord[0]), XmlConvert.ToInt32(infoCoord[2])));
            }
			return (null);
		}
        #endregion

        // write to writer the attibutes and the text of the XmlReader
        public static void WriteTag(XmlWriter writer, XmlReader node)
        {
            // Opens an element named after the reader's node and copies its attributes and value.
            // The element is closed here only when the source is empty; otherwise the caller must
            // write the end element.
            writer.WriteStartElement(node.LocalName);
            if(node.HasAttributes)
                writer.WriteAttributes(node, false);
            if(node.HasValue)
                writer.WriteString(node.Value);
            if(node.IsEmptyElement)
                writer.WriteEndElement();
        }
	}
    #endregion

    //***** <Spiral>
	public sealed class XmlSpiral: XmlSegment
	{
		/// <summary>
		/// Element and attribute names specific to the spiral; the remaining tags and attributes
		/// come from the base types.
		/// </summary>
		public const string SpiralTag = "Spiral";
		public const string SpiTypeAttr= "spiType";
		public const string DirStartAttr= "dirStart";
		public const string ConstantAttr= "constant";

		public override string Tag { get { return(SpiralTag); }}

		/// <summary>
		/// Typed view of the shared m_Geometry field; the constructors here and this setter store a
		/// Clothoid there.
		/// </summary>
		public Clothoid Geometry {
			get {
				return((Clothoid)m_Geometry);
			}
			set {
				m_Geometry = value;
			}
		}

		private SpiralType m_SpiType;
		public SpiralType SpiType {
			get {
				return(m_SpiType);
			}
			set {
				m_SpiType = value;
			}
		}

		/// <summary>
		/// Null until Read meets a non-empty element, then a Point3D that stays empty unless a PI
		/// child is found.
		/// </summary>
		private Point3D m_PointPI;
		public Point3D PointPI { get { return(m_PointPI); }}
		
		public XmlSpiral() {
			m_Geometry = new Clothoid();
		}

		public XmlSpiral(XmlReader oNode)
            : this() {
			Read(oNode);
		}

		/// <summary>
		/// Geometry, PI and spiral type are copied only when the source has a geometry; the PI is
		/// cloned when present.
		/// </summary>
		public XmlSpiral(XmlSpiral other) : base((XmlSegment)other)
		{
			if(other.Geometry != null)
			{
				m_Geometry = (Clothoid)other.Geometry.Clone();
				m_PointPI = other.PointPI != null ? (Point3D)other.PointPI.Clone() : null;
				m_SpiType = other.SpiType;
			}
		}

		public override object Clone()
		{
			return(new XmlSpiral(this));
		}
	
		/// <summary>
		/// Attributes are parsed before the children, because whether a PI child exists decides the
		/// direction after the loop. Rotation is clockwise only when the attribute equals CwValue,
		/// and a radius equal to InfValue becomes positive infinity.
		/// </summary>
		public override void Read(XmlReader oNode) {
		 double dirStart= double.NaN;
			base.Read(oNode);
			if(oNode.HasAttributes) {
			 string sRot;

				sRot= oNode.GetAttribute(SpiTypeAttr);
				if(!string.IsNullOrEmpty(sRot))
					m_SpiType= (SpiralType)Enum.Parse(typeof(SpiralType), sRot);
				if(oNode.GetAttribute(RotAttr) == CwValue)
					Geometry.IsClockwise = true;
				else
					Geometry.IsClockwise = false;
				Geometry.Length = XmlConvert.ToDouble(oNode.GetAttribute(LengthAttr));
				if(oNode.GetAttribute(RadiusStartAttr) == InfValue)
					Geometry.RadiusStart = double.PositiveInfinity;
				else
					Geometry.RadiusStart = XmlConvert.ToDouble(oNode.GetAttribute(RadiusStartAttr));
				if(oNode.GetAttribute(RadiusEndAttr) == InfValue)
					Geometry.RadiusEnd = double.PositiveInfinity;
				else
					Geometry.RadiusEnd = XmlConvert.ToDouble(oNode.GetAttribute(RadiusEndAttr));

				sRot= oNode.GetAttribute(DirStartAttr);
				if(!string.IsNullOrEmpty(sRot))
					dirStart= XmlConvert.ToDouble(sRot);
				sRot= oNode.GetAttribute(ConstantAttr);
				if(!string.IsNullOrEmpty(sRot))
					Geometry.Parameter= XmlConvert.ToDouble(sRot);
			}
			// An empty element leaves the direction untouched and the PI null.
			if(oNode.IsEmptyElement)
				return;
			// A non-null empty point lets the IsEmpty test below run even when no PI child
			// appears.
			m_PointPI = new Point3D();
			// Stops at the closing Spiral tag. Start and End get Z set to NaN, so only their plan
			// position is kept.
			while(oNode.Read() && oNode.Name != SpiralTag) {
				switch(oNode.Name) {
				case StartTag:
					Geometry.PointStart = XmlUtils.GetPoint(oNode);
					Geometry.PointStart.Z = double.NaN;
					break;
				case EndTag:
					Geometry.PointEnd = XmlUtils.GetPoint(oNode);
					Geometry.PointEnd.Z = double.NaN;
					break;
				case PiTag:
					m_PointPI = XmlUtils.GetPoint(oNode);
					break;
				default:
					break;
				}
			}
			// Direction order of preference: azimuth from start to PI, then the dirStart
			// attribute, then 0.0.
			if(!m_PointPI.IsEmpty)
				Geometry.Direction = Geometry.PointStart.AzimutTo(m_PointPI);
			else if(!Double.IsNaN(dirStart))
				Geometry.Direction = dirStart;
			else	// no direction
				Geometry.Direction = 0.0;
		}
		
		/// <summary>
		/// WriteHeader opens the element that the final WriteEndElement closes; the children follow
		/// in Start, PI, End order.
		/// </summary>
		public override void Write(XmlWriter writer, XmlElement.WriteMethod method) {
			WriteHeader(writer, method);
			writer.WriteElementString(StartTag, XmlUtils.GetPoint(Geometry.PointStart));
			// The PI written is the one read; a spiral built without reading keeps a null PI and
			// writes none.
			if(m_PointPI != null)
				writer.WriteElementString(PiTag, XmlUtils.GetPoint(m_PointPI));
			writer.WriteElementString(EndTag, XmlUtils.GetPoint(Geometry.PointEnd));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes type, rotation, length and both radii; dirStart and constant are not written, so
		/// on a later read the direction comes from the PI or falls back to 0.0.
		/// </summary>
		public override void WriteHeader(XmlWriter writer, XmlElement.WriteMethod method) {
			writer.WriteStartElement(SpiralTag);
			base.WriteHeader(writer, method);
			writer.WriteAttributeString(SpiTypeAttr, m_SpiType.ToString());
			writer.WriteAttributeString(RotAttr, Geometry.IsClockwise ? CwValue : CCwValue);
			writer.WriteAttributeString(LengthAttr, XmlElement.ToString(Geometry.Length));
			writer.WriteAttributeString(RadiusStartAttr, XmlElement.ToString(Geometry.RadiusStart));
			writer.WriteAttributeString(RadiusEndAttr, XmlElement.ToString(Geometry.RadiusEnd));
		}
		
		/// <summary>
		/// Samples the clothoid at equal steps along its length, draws a curve through the
		/// resulting screen points, then lets the base draw its line.
		/// </summary>
		public override void Draw(System.Drawing.Graphics g, XmlDrawProperties prop)
		{
		 double minRadius, x= 0.0;
		 Point3D point;
		 System.Drawing.Pen pen = prop.GetPen(this.LGOColor);
		
			// Uses the tighter radius to choose the sample count, and falls back to the other
			// radius when that one is zero. Example: radii of infinity and 500 give 500.
			minRadius = Math.Min(Math.Abs(this.Geometry.RadiusStart), Math.Abs(this.Geometry.RadiusEnd));
			if(minRadius == 0.0)
				minRadius= Math.Max(Math.Abs(this.Geometry.RadiusStart), Math.Abs(this.Geometry.RadiusEnd));
			// Screen pixels per ground unit along Y, measured by transforming a span of minRadius.
			double ratio= (prop.TransformY.Invoke(Geometry.PointStart.Y + minRadius) - prop.TransformY.Invoke(Geometry.PointStart.Y)) / minRadius;
			int divisions= XmlCurve.CalcDivisions(ratio, minRadius, Geometry.Length);

			// With two or fewer divisions, a straight XmlLine between the end points is drawn
			// instead, carrying this spiral's start station and color, and the base drawing is
			// skipped.
			if(divisions <= 2)
			{
			 XmlLine lineApprox= new XmlLine();
				lineApprox.Geometry.PointStart = Geometry.PointStart;
				lineApprox.Geometry.PointEnd = Geometry.PointEnd;
				lineApprox.StaStart = this.StaStart;
				lineApprox.LGOColor = this.LGOColor;
				lineApprox.Draw(g, prop);
				return;
			}
			// Holds divisions + 1 points: both ends come from the stored points and the interior
			// ones from ComputePointAlong. Example: length 120 with 4 divisions samples at 30, 60
			// and 90.
			System.Drawing.Point[] points = new System.Drawing.Point[divisions + 1];
			points[0].X = (int)prop.TransformX.Invoke(Geometry.PointStart.X);
			points[0].Y = (int)prop.TransformY.Invoke(Geometry.PointStart.Y);
			double length = Geometry.Length / divisions;
			for(int i= 1; i < divisions; i++) {
				x += length;
				point = Geometry.ComputePointAlong(x);
				if (!Double.IsNaN(point.X)) {
					points[i].X = (int)prop.TransformX.Invoke(point.X);
					points[i].Y = (int)prop.TransformY.Invoke(point.Y);
				} else {
					// A point that cannot be computed repeats the previous screen point, so the
					// array has no gaps.
					points[i].X = points[i - 1].X;
					points[i].Y = points[i - 1].Y;
				}
			}
			points[divisions].X = (int)prop.TransformX.Invoke(Geometry.PointEnd.X);
			points[divisions].Y = (int)prop.TransformY.Invoke(Geometry.PointEnd.Y);
			g.DrawCurve(pen, points);
			
			//draw base line
			base.Draw(g, prop);
		}
		
		/// <summary>
		/// The names match the spiType attribute text that Read parses and WriteHeader writes; None
		/// is the default value.
		/// </summary>
		public enum SpiralType {
			None,
			biquadratic,
			bloss,
			clothoid,
			cosine,
			cubic,
			sinusoid,
			revBiquadratic,
			revBloss,
			revCosine,
			revSinusoid,
			sineHalfWave,
			biquadraticParabola,
			cubicParabola,
			japaneseCubic,
			radioid,
			weinerBogen
		}

		public override IGeometry GetGeometry() {
			return Geometry;
		}

		public override void SetDirty() {
		}
	}
	//***** </Spiral>

	//***** <Definition>
	public sealed class XmlDefinition: XmlGeometry
	{
		public const string DefinitionTag = "Definition";
		
		public override string Tag { get { return(DefinitionTag); }}

		public TerrainModel Geometry {
			get {
				return((TerrainModel)m_Geometry);
			}
			set {
				m_Geometry = value;
			}
		}

		public XmlDefinition() {
			m_Geometry = new TerrainModel();
		}
		
		public XmlDefinition(XmlReader oNode)
            : this() {
			Read(oNode);
		}
		
		/// <summary>
		/// The copy gets its own clone of the terrain model when the source has one.
		/// </summary>
		public XmlDefinition(XmlDefinition other) : base((XmlGeometry)other)
		{
			if(other.Geometry != null)
				m_Geometry = (TerrainModel)other.Geometry.Clone();
		}

		public override object Clone()
		{
			return(new XmlDefinition(this));
		}
	
		/// <summary>
		/// Only TIN surfaces are accepted: when the element has attributes, any other surfType,
		/// including a missing one, throws ArgumentException.
		/// </summary>
		public override void Read(XmlReader oNode) {
			base.Read(oNode);
			if(oNode.HasAttributes) {
				m_Name = oNode.GetAttribute(NameAttr);
				if(oNode.GetAttribute("surfType") != "TIN")
					throw(new ArgumentException());
			}
			if(oNode.IsEmptyElement)
				return;
			bool isSorted = false;
			// Reads until the closing Definition tag; children other than P and F are passed over.
			while(oNode.Read() && oNode.Name != Tag) {
				switch(oNode.Name) {
				// Each P element adds a vertex carrying its id attribute; a point that parses to
				// null is skipped through continue, which resumes the read loop.
				case "P": {
						int id = XmlConvert.ToInt32(oNode.GetAttribute("id"));
						Point3D point= XmlUtils.GetPoint(oNode);
						if(point == null)
							continue;
						Vertex vertex = new Vertex(point);
						vertex.Id = id;
						Geometry.AddVertex(vertex);
						break; }
				case "F": {
						// The vertex list is sorted once, at the first F; vertices added by P
						// elements after that are not part of the sort.
						if(isSorted == false)
						{
							// Sort Vertices
							Geometry.SortVertexCollection();
							isSorted = true;
						}
						
						// Get Face
						Face face = XmlUtils.GetFace(oNode.ReadString());
						if(face == null)
							continue;
						// Face numbers in the file are vertex ids; they are turned into positions
						// in the vertex list, and a face for which any lookup returns -1 is
						// dropped.
						face.Pt1 = Geometry.VertexCollection.GetVertexIndex(face.Pt1);
						face.Pt2 = Geometry.VertexCollection.GetVertexIndex(face.Pt2);
						face.Pt3 = Geometry.VertexCollection.GetVertexIndex(face.Pt3);
						
						if(face.Pt1 != -1 && face.Pt2 != -1 && face.Pt3 != -1)
							Geometry.AddFace(face);
						break;}
				default:
					break;
				}
			}
		}

        /// <summary>
        /// Draws one segment per entry of the model's line table, looking up both ends by index in
        /// the vertex list and transforming them to screen coordinates with the shared pen.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, XmlDrawProperties properties) {
            Point3D beg, end;
            LineDict line;
            System.Collections.IDictionaryEnumerator lineHash = Geometry.m_LineHash.GetEnumerator();
            while (lineHash.MoveNext()) {
                line = (LineDict)lineHash.Value;
                beg = Geometry.VertexCollection[line.BegLine];
                end = Geometry.VertexCollection[line.EndLine];
                g.DrawLine(properties.Pen, (int)properties.TransformX.Invoke(beg.X), (int)properties.TransformY.Invoke(beg.Y),
                           (int)properties.TransformX.Invoke(end.X), (int)properties.TransformY.Invoke(end.Y));
            }
        }

        public override IGeometry GetGeometry() {
            return Geometry;
        }
    }
    //***** </Definition>
}
