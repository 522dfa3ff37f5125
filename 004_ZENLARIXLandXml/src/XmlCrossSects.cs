/*
 * Holds an alignment's cross sections as a list of stations, each with named surface layers of
 * vertices, and reads and writes them as a LandXML CrossSects element. Read walks the XML reader
 * to build stations, layers and vertices, then attaches the RoadRanger Feature data: vertex names
 * first, then interpolate, link and continue connections, whose back vertices are found in earlier
 * stations. Write emits the same structure. When the parent alignment carries Hexagon
 * cross-section data, UpdateHexagonExtension pushes names and connections into that data and the
 * inline Features are left out. Further methods iterate stations by range or layer, build point
 * and line geometry for plotting, and rename vertices and layers. Range iteration and Hexagon
 * matching expect stations in ascending order.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.Forms;
using ZENLARIX.Hexagon;

namespace ZENLARIX.LandXml
{
	public sealed class XmlCrossSects : XmlGeometry
	{
		/// <summary>
		/// Root element name, returned by Tag; Read also stops its loop when it meets this name
		/// again at the closing tag.
		/// </summary>
		public const string CrossSectsTag = "CrossSects";

		public const string CrossSectTag = "CrossSect";
		public const string StaAttr = "sta";
		public const string CrossSectSurfTag = "CrossSectSurf";

		/// <summary>
		/// Feature "code" values for the vertex data. Write uses the Connections value only as a
		/// wrapper around the Interpolate, Link and Continue features. Read has no case for it, so
		/// those inner features are handled as they are met.
		/// </summary>
		public const string RRVertexNameValue = "RR Vertex Name";
		public const string RRVertexConnectionsValue = "RR Vertex Connections";
		public const string RRVertexInterpolateValue = "RR Vertex Interpolate";
		public const string RRVertexLinkValue = "RR Vertex Link";
		public const string RRVertexContinueValue = "RR Vertex Continue";

		/// <summary>
		/// Stations in document order. Read appends a station only when its CrossSect end tag
		/// closes with at least one layer.
		/// </summary>
		private List<CrChainage> m_ChainageCollection;
		/// <summary>
		/// Distinct surface names in first-seen order, filled by Read and updated by
		/// RenameLayerName.
		/// </summary>
		private List<string> m_LayerNameCollection;
		/// <summary>
		/// Layer filter for Write and UpdateHexagonExtension. Empty means every layer is exported,
		/// except that for LANDXML_1_0 an empty list makes Write emit nothing.
		/// </summary>
		private List<string> m_LayersToExportCollection;
		private XmlCrossSectsHelper _Helper = null;
		#region Public Properties

		public override string Tag
		{
			get
			{
				return CrossSectsTag;
			}
		}

		public List<CrChainage> ChainageCollection
		{
			get
			{
				return m_ChainageCollection;
			}
			set
			{
				m_ChainageCollection = value;
			}
		}

		public List<string> LayerNameCollection
		{
			get
			{
				return m_LayerNameCollection;
			}
		}

		public List<string> LayersToExportCollection
		{
			get
			{
				return m_LayersToExportCollection;
			}
		}

		/// <summary>
		/// Gets the UI of the class
		/// </summary>
		public XmlCrossSectsHelper Helper
		{
			get
			{
				// Built on first access with this instance and reused afterwards.
				if (_Helper == null)
				{
					_Helper = new XmlCrossSectsHelper(this);
				}
				return _Helper;
			}
		}

		#endregion
		#region Public Methods

		public XmlCrossSects()
			: base()
		{
			// These are only starting capacities; the lists grow as Read adds names and stations.
			this.m_LayerNameCollection = new List<string>(5);
			this.m_LayersToExportCollection = new List<string>(5);
			this.m_ChainageCollection = new List<CrChainage>(50);
		}

		public XmlCrossSects(XmlReader oNode)
			: this()
		{
			Read(oNode);
		}

		public XmlCrossSects(XmlCrossSects other)
			: base(other)
		{
			this.m_LayerNameCollection = new List<string>(5);
			this.m_LayersToExportCollection = new List<string>(5);
			this.m_ChainageCollection = new List<CrChainage>(50);

			// GetRange over the full count gives this object its own list holding the same
			// strings, so adding to or removing from either list leaves the other alone.
			if (other.LayersToExportCollection != null)
				this.m_LayersToExportCollection = other.LayersToExportCollection.GetRange(0, other.LayersToExportCollection.Count);

			if (other.LayerNameCollection != null)
				this.m_LayerNameCollection = other.LayerNameCollection.GetRange(0, other.LayerNameCollection.Count);

			if (other.ChainageCollection != null)
			{
				// Each station is stored as the object returned by its Clone, not as the source
				// instance.
				foreach (CrChainage ch in other.ChainageCollection)
				{
					this.m_ChainageCollection.Add((CrChainage)ch.Clone());
				}
			}
		}

		public override object Clone()
		{
			return new XmlCrossSects(this);
		}

		public override void Read(XmlReader oNode)
		{
			base.Read(oNode);
			if (oNode.HasAttributes)
				this.m_Name = oNode.GetAttribute(NameAttr);

			// An empty CrossSects element has no children and no end tag, so reading further would
			// consume the elements that follow it.
			if (oNode.IsEmptyElement)
				return;

			// State shared across loop passes: the open station, the open surface, and the open
			// station's value, used for vertex 3D positions and log messages.
			CrChainage chainage = null;
			CrLayer layer = null;
			String layerName = String.Empty;
			double ChainageValue = 0;
			// Children are recognised by name and node type. Start tags open objects and end tags
			// attach them to their parent, until the CrossSects end tag or end of input.
			while (oNode.Read() && oNode.Name != CrossSectsTag)
			{
				switch (oNode.Name)
				{
					case CrossSectSurfTag:
						// A start tag opens a new layer and records its name once; the matching
						// end tag attaches the layer to the open station.
						if (oNode.NodeType == XmlNodeType.Element)
						{
							layerName = oNode.GetAttribute(NameAttr);
							layer = new CrLayer(layerName);
							if (!this.LayerNameCollection.Contains(layerName))
								this.LayerNameCollection.Add(layerName);
						}
						else
						{
							chainage.CrLayerCollection.Add(layer);
							layer = null;
						}
						break;
					case CrossSectTag:
						if (oNode.NodeType == XmlNodeType.Element)
						{
							chainage = new CrChainage();
							ChainageValue = XmlConvert.ToDouble(oNode.GetAttribute(StaAttr));
							chainage.Chainage = ChainageValue;
						}
						else
						{
							// A station with no surfaces is not added; the next CrossSect start
							// tag replaces it.
							if (chainage.CrLayerCollection.Count > 0)
							{
								this.ChainageCollection.Add(chainage);
								chainage = null;
							}
						}
						break;
					case "PntList2D":
						if (!oNode.IsEmptyElement)
						{
							// Skips forward to the text node that holds the coordinate list.
							do
							{
								oNode.Read();
							}
							while (XmlNodeType.Text != oNode.NodeType);
							Point3DCollection points = new Point3DCollection();
							XmlUtils.GetPointCollection2D(points, oNode.Value);
							// Each parsed point's X becomes Height and Y becomes Offset. The 3D
							// point puts offset on X, station on Y and height on Z. For example,
							// X=12.5, Y=-3 at station 100 gives Point3D(-3, 100, 12.5).
							foreach (Point3D pt in points)
							{
								CrVertex vertex = new CrVertex();
								vertex.Offset = pt.Y;
								vertex.Height = pt.X;
								/// Initialiste the three dimencial location
								vertex.Point = new Point3D(vertex.Offset, ChainageValue, vertex.Height);
								layer.CrVertexCollection.Add(vertex);

							}
							// Steps past the text so the loop resumes at the closing PntList2D.
							oNode.Read();
						}
						break;
					// Features apply to the open layer, so names must follow PntList2D and
					// connections must follow names, because front vertices are looked up by name;
					// Write emits them in that order. Passing -1 starts the back-vertex search at
					// the last stored station. While reading, that is the previous station, since
					// the open one is only added at its end tag.
					case "Feature":
						switch (oNode.GetAttribute("code"))
						{
							case XmlCrossSects.RRVertexNameValue:
								string txtName = XmlUtils.ReadText(oNode);
								SetVertexNames(layer, ChainageValue, txtName);
								break;
							case XmlCrossSects.RRVertexInterpolateValue:
								string txtInterpolate = XmlUtils.ReadText(oNode);
								SetInterpolations(layer, txtInterpolate, -1);
								break;
							case XmlCrossSects.RRVertexLinkValue:
								string txtLink = XmlUtils.ReadText(oNode);
								SetLinks(layer, txtLink, -1);
								break;
							case XmlCrossSects.RRVertexContinueValue:
								string txtContinue = XmlUtils.ReadText(oNode);
								SetContinue(layer, txtContinue, -1);
								break;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Each comma-separated name becomes a connection with no front vertex. Its back vertex is
		/// that name in the nearest earlier station holding this layer, or null if absent. The
		/// result replaces the layer's continue list.
		/// </summary>
		public void SetContinue(CrLayer layer, string str, int idxCh)
		{
			if (string.IsNullOrEmpty(str))
				return;
			string[] s = str.Split(new char[] { ',' });
			List<CrVertexConnection> continueCollection = new List<CrVertexConnection>(s.GetLength(0));

			foreach (string name in s)
			{
				CrVertexConnection connection = new CrVertexConnection();
				connection.CrVertexBack = GetVertexInLastChainage(layer.Name, name, idxCh);
				connection.CrVertexFront = null;
				continueCollection.Add(connection);
			}
			layer.CrConnections.ContinueCollection = continueCollection;
		}

		/// <summary>
		/// Reads the comma list as back,front pairs. For example, "A,B,C,D" gives A to B and C to
		/// D. A and C are looked up in the nearest earlier station holding this layer, and B and D
		/// in this layer. The result replaces the link list.
		/// </summary>
		public void SetLinks(CrLayer layer, string str, int idxCh)
		{
			if (string.IsNullOrEmpty(str))
				return;
			string[] s = str.Split(new char[] { ',' });
			List<CrVertexConnection> linkCollection = new List<CrVertexConnection>(s.GetLength(0) / 2);

			System.Collections.IEnumerator oEnum = s.GetEnumerator();
			while (oEnum.MoveNext())
			{
				CrVertexConnection connection = new CrVertexConnection();
				connection.CrVertexBack = GetVertexInLastChainage(layer.Name, (string)oEnum.Current, idxCh);

				oEnum.MoveNext();
				connection.CrVertexFront = layer.GetCrVertex((string)oEnum.Current);

				linkCollection.Add(connection);
			}
			layer.CrConnections.LinkCollection = linkCollection;
		}

		/// <summary>
		/// Same pair parsing as SetLinks, stored as the layer's interpolations.
		/// </summary>
		public void SetInterpolations(CrLayer layer, string str, int idxCh)
		{
			if (string.IsNullOrEmpty(str))
				return;
			string[] s = str.Split(new char[] { ',' });
			List<CrVertexConnection> interpolateCollection = new List<CrVertexConnection>(s.GetLength(0) / 2);

			System.Collections.IEnumerator oEnum = s.GetEnumerator();
			while (oEnum.MoveNext())
			{
				CrVertexConnection connection = new CrVertexConnection();
				connection.CrVertexBack = GetVertexInLastChainage(layer.Name, (string)oEnum.Current, idxCh);

				oEnum.MoveNext();
				connection.CrVertexFront = layer.GetCrVertex((string)oEnum.Current);

				interpolateCollection.Add(connection);
			}
			layer.CrConnections.InterpolateCollection = interpolateCollection;
		}

		/// <summary>
		/// Assigns names to vertices by position. A count mismatch logs one error; extra vertices
		/// keep their names and extra names are ignored. For example, three vertices with "P1,P2"
		/// log the error, name the first two and leave the third unchanged.
		/// </summary>
		public static void SetVertexNames(CrLayer layer, double sta, string str)
		{
			if (string.IsNullOrEmpty(str))
				return;
			string[] s = str.Split(new char[] { ',' });

			if (layer.CrVertexCollection.Count != s.GetLength(0))
				ReadLog.Instance.Add(
					new ReadLogItem(
					   string.Format("There are vertex without name in station {0}", sta),
					   ReportItem.MessageType.Error));
			System.Collections.IEnumerator oEnum = s.GetEnumerator();
			bool warWarning = false;
			foreach (CrVertex v in layer.CrVertexCollection)
			{
				if (oEnum.MoveNext())
				{
					v.Name = (string)oEnum.Current;
					// A name that StringHelper.Count finds more than once in the full list sets
					// the flag, and one warning is logged after the loop.
					if (StringHelper.Count(str, v.Name, ",") > 1)
						warWarning = true;
				}
			}
			if (warWarning)
				ReadLog.Instance.Add( 
					new ReadLogItem(
					   string.Format("There are duplicated vertex names in station {0}", sta),
					   ReportItem.MessageType.Warnig));
		}

		public override void Write(XmlWriter writer, XmlGeometry.WriteMethod method)
		{
			// With no stations nothing is written, not even an empty CrossSects element.
			if (m_ChainageCollection.Count <= 0)
				return;
			if ((method == XmlGeometry.WriteMethod.LANDXML_1_0)
				&& (LayersToExportCollection.Count <= 0))
			{
				return;
			}
			writer.WriteStartElement(CrossSectsTag);

			#region Write Attributes

			if (this.m_Name != null)
			{
				writer.WriteStartAttribute(NameAttr, null);
				writer.WriteString(this.m_Name);
				writer.WriteEndAttribute();
			}
			#endregion Attributes
			
			// Must run before the stations are written. When it returns true the names and
			// connections have gone into the Hexagon data, so the inline Features below are
			// skipped.
			bool bsucess = UpdateHexagonExtension();

			foreach (CrChainage chainage in m_ChainageCollection)
			{
				// Stations without layers get no CrossSect element.
				if (chainage.CrLayerCollection.Count > 0)
				{
					writer.WriteStartElement(XmlCrossSects.CrossSectTag);
					writer.WriteAttributeString(XmlCrossSects.StaAttr, XmlGeometry.ToString(chainage.Chainage));

					foreach (CrLayer layer in chainage.CrLayerCollection)
					{
						// Uses the same filter rule as UpdateHexagonExtension: an empty export
						// list lets every layer through.
						if ((m_LayersToExportCollection.Count > 0)
							&& (m_LayersToExportCollection.Contains(layer.Name) == false))
						{
							continue;
						}
						writer.WriteStartElement(XmlCrossSects.CrossSectSurfTag);
						writer.WriteAttributeString(NameAttr, layer.Name);
						// Read parses this text back into vertices.
						writer.WriteElementString("PntList2D", layer.VertexDatasToString());

						/// Write the RoadRanger Extensions
						if (!bsucess)
						{
							writer.WriteStartElement("Feature");
							writer.WriteStartAttribute("code", null);
							writer.WriteString(RRVertexNameValue);
							writer.WriteEndAttribute();
							writer.WriteString(layer.VertexNamesToString());
							writer.WriteEndElement();

							// One outer Feature wraps each non-empty Interpolate, Link and
							// Continue feature.
							if (layer.HasConnections)
							{
								writer.WriteStartElement("Feature");
								writer.WriteAttributeString("code", RRVertexConnectionsValue);

								if (layer.CrConnections.InterpolateCollection != null)
									if (layer.CrConnections.InterpolateCollection.Count > 0)
									{
										writer.WriteStartElement("Feature");
										writer.WriteStartAttribute("code", null);
										writer.WriteString(RRVertexInterpolateValue);
										writer.WriteEndAttribute();
										writer.WriteString(layer.CrConnections.InterpolateToString());
										writer.WriteEndElement();
									}
								if (layer.CrConnections.LinkCollection != null)
									if (layer.CrConnections.LinkCollection.Count > 0)
									{
										writer.WriteStartElement("Feature");
										writer.WriteStartAttribute("code", null);
										writer.WriteString(RRVertexLinkValue);
										writer.WriteEndAttribute();
										writer.WriteString(layer.CrConnections.LinkToString());
										writer.WriteEndElement();
									}
								if (layer.CrConnections.ContinueCollection != null)
									if (layer.CrConnections.ContinueCollection.Count > 0)
									{
										writer.WriteStartElement("Feature");
										writer.WriteStartAttribute("code", null);
										writer.WriteString(RRVertexContinueValue);
										writer.WriteEndAttribute();
										writer.WriteString(layer.CrConnections.ContinueToString());
										writer.WriteEndElement();
									}
								writer.WriteEndElement();
							}

							/// End writing the RoadRanger Extensions
						}

						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Draws each station's layers as a line through their vertices in plan; the vertex points
		/// are placed by XmlAlignment.ComputeCrossSection.
		/// </summary>
		public override void Draw(Graphics g, XmlDrawProperties properties)
		{
			foreach (CrChainage chainage in m_ChainageCollection)
			{
				foreach (CrLayer layer in chainage.CrLayerCollection)
				{
					List<Point> pts = new List<Point>(layer.CrVertexCollection.Count);
					foreach (CrVertex vertex in layer.CrVertexCollection)
					{
						// Vertices without a 3D point are left out of the polyline.
						if (vertex.Point == null)
							continue;
						pts.Add(new Point((int)properties.TransformX(vertex.Point.X), (int)properties.TransformY(vertex.Point.Y)));
					}
					// DrawLines needs at least two points, so a layer with fewer usable vertices
					// draws nothing.
					if (pts.Count > 1)
						g.DrawLines(properties.Pen, pts.ToArray());
				}
			}
		}

		/// <summary>
		/// The cross sections have no single geometry of their own; GenerateCrossSections gives
		/// their lines and points.
		/// </summary>
		public override IGeometry GetGeometry()
		{
			return m_Geometry;
		}

		#region Hexagon extensions

		/// <summary>
		/// Walks the Hexagon cross sections and the stations together in one forward pass, matching
		/// station values within 1e-05. For example, with stations 0, 10, 20 and Hexagon stations
		/// 10, 20, it skips 0 and then matches both. An unmatched Hexagon station exhausts the
		/// walk, so no later one matches. Returns true whenever the Hexagon array exists, even if
		/// nothing matched.
		/// </summary>
		private bool UpdateHexagonExtension()
		{
			HexagonLandXMLAlignmentsAlignmentCrossSect[] cSects = null;
			XmlAlignment xmlAlignment = Parent as XmlAlignment;
			if (xmlAlignment != null && xmlAlignment.HexAlignment != null)
				cSects = xmlAlignment.HexAlignment.CrossSect;
			if (cSects == null)
				return false;

			IEnumerator<CrChainage> chainagesIte = this.ChainagesIterator().GetEnumerator();
			bool hasCurrent = chainagesIte.MoveNext();
			CrChainage chainage = null;
			string txtInterpolate;
			string txtLink;
			string txtContinue;
			CrLayer crLayer;
			foreach (HexagonLandXMLAlignmentsAlignmentCrossSect cSect in cSects)
			{
				// The enumerator is not advanced after a match, so repeated Hexagon entries at one
				// station match the same station.
				while (hasCurrent && chainagesIte.Current != null && Math.Abs(chainagesIte.Current.Chainage - cSect.sta) > 1e-05)
				{
					hasCurrent = chainagesIte.MoveNext();
				}
				chainage = hasCurrent ? chainagesIte.Current : null;
				if (chainage != null && cSect.CrossSectSurf != null)
				{
					foreach (HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurf cSectSurf in cSect.CrossSectSurf)
					{
						// Surfaces and layers are paired by ordinal name match, which is why
						// RenameLayerName also renames the Hexagon surfaces.
						crLayer = chainage.CrLayerCollection.Find(laye => cSectSurf.name.Equals(laye.Name, StringComparison.Ordinal));
						if (crLayer != null)
						{
							if (m_LayersToExportCollection.Count > 0 && m_LayersToExportCollection.Contains(crLayer.Name) == false)
								continue;
							cSectSurf.RRVertexName = crLayer.VertexNamesToString();
							txtInterpolate = crLayer.CrConnections.InterpolateToString();
							txtLink = crLayer.CrConnections.LinkToString();
							txtContinue = crLayer.CrConnections.ContinueToString();
							// With no connections of any kind the connections object is cleared;
							// otherwise each empty kind is set to null and the others are filled.
							if (string.IsNullOrEmpty(txtInterpolate) && string.IsNullOrEmpty(txtLink) && string.IsNullOrEmpty(txtContinue))
							{
								cSectSurf.RRVertexConnections = null;
							}
							else
							{
								if (cSectSurf.RRVertexConnections == null)
								{
									cSectSurf.RRVertexConnections = new HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurfRRVertexConnections();
								}
								if (string.IsNullOrEmpty(txtInterpolate))
									cSectSurf.RRVertexConnections.RRVertexInterpolate = null;
								else
									cSectSurf.RRVertexConnections.RRVertexInterpolate = txtInterpolate;
								if (string.IsNullOrEmpty(txtLink))
									cSectSurf.RRVertexConnections.RRVertexLink = null;
								else
									cSectSurf.RRVertexConnections.RRVertexLink = txtLink;
								if (string.IsNullOrEmpty(txtContinue))
									cSectSurf.RRVertexConnections.RRVertexContinue = null;
								else
									cSectSurf.RRVertexConnections.RRVertexContinue = txtContinue;
							}
						}
					}
				}
			}
			return true;
		}

		#endregion
		#endregion Public Methods

		#region Tunnel integration

		/// <summary>
		/// Plain enumeration in stored order, used for the Hexagon walk.
		/// </summary>
		public IEnumerable<CrChainage> ChainagesIterator()
		{
			foreach (CrChainage ch in m_ChainageCollection)
				yield return ch;
		}

		/// <summary>
		/// The range is inclusive at both ends, and the loop stops at the first station past the
		/// end, so it assumes ascending order. For example, stations 0, 10, 20, 30 with range 5..20
		/// yield 10 and 20.
		/// </summary>
		public IEnumerable<CrChainage> ChainagesIterator(double chainageStart, double chainageEnd)
		{
			foreach (CrChainage ch in m_ChainageCollection)
			{
				if (ch.Chainage < chainageStart)
					continue;
				if (ch.Chainage > chainageEnd)
					yield break;
				yield return ch;
			}
		}

		/// <summary>
		/// Yields one Layer per station. Its CrLayer is null where that station has no layer with
		/// this ordinal name.
		/// </summary>
		public IEnumerable<Layer> ChainagesIterator(string layerName)
		{
			CrLayer layer;
			foreach (CrChainage ch in m_ChainageCollection)
			{
				layer = ch.CrLayerCollection.Find(l => string.Equals(l.Name, layerName, StringComparison.Ordinal));
				yield return new Layer(ch.Chainage, layer);
			}
		}

		/// <summary>
		/// Same as above, limited to the inclusive station range.
		/// </summary>
		public IEnumerable<Layer> ChainagesIterator(string layerName, double chainageStart, double chainageEnd)
		{
			CrLayer layer;
			foreach (CrChainage ch in ChainagesIterator(chainageStart, chainageEnd))
			{
				layer = ch.CrLayerCollection.Find(l => string.Equals(l.Name, layerName, StringComparison.Ordinal));
				yield return new Layer(ch.Chainage, layer);
			}
		}

		/// <summary>
		/// Pairs a station value with that station's layer for the iterators above.
		/// </summary>
		public class Layer
		{
			public readonly double Chainage;
			public readonly CrLayer CrLayer;
			public Layer(double chainage, CrLayer layer)
			{
				Chainage = chainage;
				this.CrLayer = layer;
			}
			public override string ToString()
			{
				return string.Format("Ch:{0:F3} Layer:{1}", Chainage, this.CrLayer.Name);
			}
		}

		#endregion

		#region Chainage

		/// <summary>
		/// Returns the station after the one whose value equals sta exactly. For example, with
		/// stations 0, 10, 20: sta 10 gives 20, while sta 20 or sta 5 gives null.
		/// </summary>
		public CrChainage GetChainageNext(double sta)
		{
			IEnumerator oEnum = (IEnumerator)m_ChainageCollection.GetEnumerator();
			while (oEnum.MoveNext())
			{
				if (((CrChainage)oEnum.Current).Chainage == sta && oEnum.MoveNext())
					return (CrChainage)oEnum.Current;
			}
			return null;
		}

		#endregion Chainage

		#region Plot

		/// <summary>
		/// Builds section-view points, X = offset and Y = height, for a station matched by exact
		/// equality. Every layer with that name at the station contributes.
		/// </summary>
		public XmlGeometryCollection GenerateCrossSection(string layerName, double chainage)
		{
			XmlGeometryCollection col = new XmlGeometryCollection();
			foreach (CrChainage chand in this.m_ChainageCollection)
			{
				if (chainage == chand.Chainage)
				{
					foreach (CrLayer layer in chand.CrLayerCollection)
					{
						if (layer.Name == layerName)
						{
							foreach (CrVertex vertex in layer.CrVertexCollection)
							{
								XmlCgPoint v = new XmlCgPoint();
								v.Geometry.X = vertex.Offset;
								v.Geometry.Y = vertex.Height;
								v.Name = vertex.Name;
								col.Add(v);
							}
						}
					}
				}
			}
			return col;
		}

		/// <summary>
		/// For each station, adds plan points for the named layer's vertices, with Z set from
		/// height, plus a line from the smallest-offset vertex to the largest-offset vertex.
		/// </summary>
		public XmlGeometryCollection GenerateCrossSections(string layerName)
		{
			XmlGeometryCollection col = new XmlGeometryCollection();
			foreach (CrChainage chain in this.m_ChainageCollection)
			{
				CrVertex minOffsetVertex = new CrVertex();
				CrVertex maxOffsetVertex = new CrVertex();
				// Sentinels: any real offset replaces them, so they stay unchanged only when no
				// vertex was seen.
				minOffsetVertex.Offset = double.MaxValue;
				maxOffsetVertex.Offset = double.MinValue;
				foreach (CrLayer layer in chain.CrLayerCollection)
				{
					if (layer.Name == layerName)
					{
						foreach (CrVertex vertex in layer.CrVertexCollection)
						{
							XmlCgPoint v = new XmlCgPoint();
							v.Geometry = vertex.Point;
							v.Name = vertex.Name;
							v.Geometry.Z = vertex.Height;
							col.Add(v);
							if (vertex.Offset > maxOffsetVertex.Offset)
							{
								maxOffsetVertex = vertex;
							}
							if (vertex.Offset < minOffsetVertex.Offset)
							{
								minOffsetVertex = vertex;
							}
						}
						// A layer with no vertices gives no line, and a single vertex gives a line
						// whose start and end are the same point. The extremes are reset per
						// station, not per layer.
						if (minOffsetVertex.Offset != double.MaxValue
							   && maxOffsetVertex.Offset != double.MinValue)
						{
							XmlLine line = new XmlLine();
							line.StaStart = chain.Chainage;
							line.Geometry.PointStart = minOffsetVertex.Point;
							line.Geometry.PointEnd = maxOffsetVertex.Point;
							col.Add(line);
						}
					}
				}
			}
			return col;
		}

		/// <summary>
		/// Builds plan points for the named layer, plus a line from back vertex to front vertex for
		/// each interpolation and link connection.
		/// </summary>
		public XmlGeometryCollection GenerateStringLines(string layerName)
		{
			XmlGeometryCollection col = new XmlGeometryCollection();
			foreach (CrChainage chain in this.m_ChainageCollection)
			{
				foreach (CrLayer layer in chain.CrLayerCollection)
				{
					if (layer.Name == layerName)
					{
						foreach (CrVertex vertex in layer.CrVertexCollection)
						{
							XmlCgPoint v = new XmlCgPoint();
							v.Geometry = vertex.Point;
							v.Name = vertex.Name;
							v.Geometry.Z = vertex.Height;
							col.Add(v);
						}

						if (layer.CrConnections != null)
						{
							if (layer.CrConnections.InterpolateCollection != null)
							{
								foreach (CrVertexConnection connection in layer.CrConnections.InterpolateCollection)
								{
									XmlLine line = new XmlLine();
									line.Geometry.PointStart = connection.CrVertexBack.Point;
									line.Geometry.PointEnd = connection.CrVertexFront.Point;
									col.Add(line);
								}
							}
							if (layer.CrConnections.LinkCollection != null)
							{
								foreach (CrVertexConnection connection in layer.CrConnections.LinkCollection)
								{
									XmlLine line = new XmlLine();
									line.Geometry.PointStart = connection.CrVertexBack.Point;
									line.Geometry.PointEnd = connection.CrVertexFront.Point;
									col.Add(line);
								}
							}
							if (layer.CrConnections.ContinueCollection != null)
							{
								foreach (CrVertexConnection connection in layer.CrConnections.ContinueCollection)
								{
									XmlLine line = new XmlLine();
								}
							}
						}
					}
				}
			}
			return col;
		}

		#endregion

		#region Rename

		/// <summary>
		/// Skips stations for which MyMath.BetWeen with fromCh and toCh returns nonzero. In each
		/// other station only the first layer with that name is searched, and only its first vertex
		/// named oldName is renamed. Returns the number of stations changed.
		/// </summary>
		public int RenameVertex(string layerName, double vertexCh,
		  double fromCh, double toCh, string oldName, string newName)
		{
			int count = 0;
			foreach (CrChainage chain in this.m_ChainageCollection)
			{
				if (MyMath.BetWeen<double>(chain.Chainage, fromCh, toCh) != 0)
					continue;
				foreach (CrLayer layer in chain.CrLayerCollection)
				{
					if (layer.Name == layerName)
					{
						foreach (CrVertex vertex in layer.CrVertexCollection)
						{
							if (vertex.Name == oldName)
							{
								vertex.Name = newName;
								count++;
								break;
							}
						}
						break;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Renames matching layers in every station, in the name list, and in the Hexagon surfaces,
		/// so that UpdateHexagonExtension still pairs them by name.
		/// </summary>
		public void RenameLayerName(string oldName, string newName)
		{
			foreach (CrChainage chain in this.m_ChainageCollection)
			{
				foreach (CrLayer layer in chain.CrLayerCollection)
				{
					if (layer.Name == oldName)
						layer.Name = newName;
				}
			}

			for (int i = 0; i < this.m_LayerNameCollection.Count; i++)
			{
				if (this.m_LayerNameCollection[i] == oldName)
					this.m_LayerNameCollection[i] = newName;
			}
			/// Update the HexagonExtension section
			HexagonLandXMLAlignmentsAlignmentCrossSect[] cSects = null;
			XmlAlignment xmlAlignment = Parent as XmlAlignment;
			if (xmlAlignment != null && xmlAlignment.HexAlignment != null)
				cSects = xmlAlignment.HexAlignment.CrossSect;
			if (cSects == null)
				return;
			foreach (HexagonLandXMLAlignmentsAlignmentCrossSect cSect in cSects)
			{
				if (cSect.CrossSectSurf == null)
					continue;
				foreach (HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurf cSectSurf in cSect.CrossSectSurf)
				{
					if (cSectSurf.name.Equals(oldName, StringComparison.Ordinal))
						cSectSurf.name = newName;
				}
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Searches backwards from idxCh, or from the last station when -1, for the nearest station
		/// that has the layer, and returns that layer's vertex with this name. It stops at the
		/// first station holding the layer even if the vertex is missing there. For example, if the
		/// layer is absent from station 3 but present in station 2, station 2 alone decides the
		/// result.
		/// </summary>
		private CrVertex GetVertexInLastChainage(string layerName, string vertexName, int idxCh)
		{
			if (m_ChainageCollection.Count <= 0)
				return null;
			if (idxCh == -1)
				idxCh = m_ChainageCollection.Count - 1;

			CrVertex ret = null;
			do
			{
				CrChainage ch = m_ChainageCollection[idxCh];
				CrLayer layer = ch.GetLayer(layerName);
				if (layer != null)
				{
					// Together with the decrement below, this drives the index to -2 and ends the
					// loop after the first station that has the layer.
					idxCh = -1;
					ret = layer.GetCrVertex(vertexName);
				}
				idxCh--;
			} while (ret == null && idxCh >= 0);
			return ret;
		}

		#endregion
	}
}
