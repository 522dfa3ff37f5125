/*
 * Reads a LandXML Surface: its name, a Definition, any Boundary elements and Breakline point
 * lists, each parented to the surface. After reading, the bounding rectangle comes from the
 * definition and the boundaries are sorted. Drawing paints the boundaries, then the definition,
 * then the breaklines. GetGeometry returns the definition's geometry. The copy constructor clones
 * the definition but puts the same boundary and breakline objects into new lists.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.Hexagon;

namespace ZENLARIX.LandXml
{
	/// <summary>
	/// LandXML Surface
	/// </summary>
	public sealed class XmlSurface : XmlGeometry
	{
		public const string SurfaceTag = "Surface";
		public const string BreaklineTag = "Breakline";

		private XmlDefinition m_Definition;
		private List<XmlBoundary> _Boundaries;
		private List<XmlIrregularLine> _BreakLines;

		public override string Tag
		{
			get { return SurfaceTag; }
		}

		public XmlDefinition Definition
		{
			get { return m_Definition; }
			set { m_Definition = value; }
		}

		public IList<XmlBoundary> Boundaries
		{
			get
			{
				// Both lists are created on first access, so code that must not create them reads
				// the fields and checks for null, as Draw and the copy constructor do.
				if (_Boundaries == null) _Boundaries = new List<XmlBoundary>(1);
				return _Boundaries;
			}
		}

		public IList<XmlIrregularLine> BreakLines
		{
			get
			{
				if (_BreakLines == null) _BreakLines = new List<XmlIrregularLine>(5);
				return _BreakLines;
			}
		}

		public XmlSurface()
		{
			m_Definition = new XmlDefinition();
			// Taking the rectangle from the default definition gives a surface that was never read
			// a bounding rectangle too.
			m_BoundRect = m_Definition.BoundRect;
		}

		public XmlSurface(XmlReader oNode) : this()
		{
			Read(oNode);
		}

		public XmlSurface(XmlSurface other) : base(other)
		{
			if (other.Definition != null) m_Definition = (XmlDefinition)other.Definition.Clone();
			if (other._Boundaries != null) _Boundaries = new List<XmlBoundary>(other._Boundaries);
			if (other._BreakLines != null) _BreakLines = new List<XmlIrregularLine>(other._BreakLines);
		}

		public override object Clone()
		{
			return new XmlSurface(this);
		}

		/*
		<Surface name="Triangular 5 Design" desc="" state="new" surfType="TIN" dateTimeStamp="2004-01-20T18:35:43">
			<Definition surfType="TIN">
				<Pnts/>
				<Faces/>
			</Definition>
			<Boundary surfaceName="Fineline * (40) {170}" type="fineLine" desc="Fineline * (40) {170}" state="new" dateTimeStamp="2004-01-20T18:35:45">
				<PntList2D>10041.44387786 9992.69812949 10055.96481131 10026.36271373 ...</PntList2D>
			<Boundary><Surface>
		*/
		public override void Read(XmlReader oNode)
		{
			base.Read(oNode);

			if (oNode.HasAttributes)
			{
				m_Name = oNode.GetAttribute(NameAttr);
			}

			Trace.WriteLine(String.Format("Reading Surface: '{0}'", m_Name));
			if (oNode.IsEmptyElement) return;

			// Reading stops at any node named Surface, so the closing tag ends the loop, and
			// children without a case are passed over.
			while (oNode.Read() && oNode.Name != SurfaceTag)
			{
				switch (oNode.Name)
				{
				case "Definition":
					// A second Definition element replaces the first.
					m_Definition = new XmlDefinition(oNode);
					m_Definition.Parent = this;
					break;
				case "Boundary":
					XmlBoundary oBoundary = new XmlBoundary(oNode);
					oBoundary.Parent = this;
					Boundaries.Add(oBoundary);
					break;
				case BreaklineTag:
					XmlIrregularLine xpl = new XmlIrregularLine();
					// The inner loop consumes the breakline's children up to its closing Breakline
					// tag and fills a single line from every PntList2D and PntList3D it holds.
					while (oNode.Read() && oNode.Name != BreaklineTag)
					{
						switch (oNode.Name)
						{
							case "PntList2D":
								// ReadText stops at the list's own end tag, so an empty list reads no
								// points and leaves later elements alone.
								string text2D = XmlUtils.ReadText(oNode);
								if (text2D == null) break;
								XmlUtils.GetPointCollection2D(xpl.Geometry, text2D);
								// After the point text, one more Read steps over the list's
								// closing tag.
								oNode.Read();
								break;
							case "PntList3D":
								string text3D = XmlUtils.ReadText(oNode);
								if (text3D == null) break;
								XmlUtils.GetPointCollection3D(xpl.Geometry, text3D);
								oNode.Read();
								break;
						}
					}
					xpl.LGOColor = 9;
					xpl.Parent = this;
					BreakLines.Add(xpl);
					break;
				}
			}

			// Setting the rectangle after the loop picks up a Definition read from the file
			// instead of the default one; Sort relies on the boundaries' own ordering and throws
			// InvalidOperationException if they have none.
			m_BoundRect = m_Definition.BoundRect;
			if (_Boundaries != null) _Boundaries.Sort();
		}

		public override void Write(XmlWriter writer, WriteMethod method)
		{
			throw new InvalidOperationException("todo:");
		}

		public override void WriteHeader(XmlWriter writer, WriteMethod method)
		{
			WriteAlignmentTag(writer);
		}

		public override void Draw(Graphics g, XmlDrawProperties properties)
		{
			if (_Boundaries != null)
			{
				foreach (XmlBoundary b in _Boundaries)
				{
					b.Draw(g, properties);
				}
			}

			m_Definition.Draw(g, properties);

			if (_BreakLines != null)
			{
				foreach (XmlIrregularLine l in _BreakLines)
				{
					l.Draw(g, properties);
				}
			}
		}

		/// <summary>
		/// The surface is represented by the TIN of its definition.
		/// </summary>
		public override IGeometry GetGeometry()
		{
			return m_Definition.GetGeometry();
		}

		private void WriteAlignmentTag(XmlWriter writer)
		{
			// The Surface element is left open for the caller to fill and close; a null name
			// writes no attribute, while an empty name writes an empty one.
			writer.WriteStartElement(SurfaceTag);
			if (m_Name != null)
			{
				writer.WriteStartAttribute(NameAttr, null);
				writer.WriteString(m_Name);
				writer.WriteEndAttribute();
			}
		}
	}
}
