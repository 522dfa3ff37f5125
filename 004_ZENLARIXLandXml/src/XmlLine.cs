/*
 * Represents a LandXML Line element as a two-point line geometry. Read fills the start and end
 * points from the StartTag and EndTag child elements, and Write emits them back inside a Line
 * element. Draw maps both points through the drawing transform and strokes a single segment. The
 * cached bounding rectangle is refreshed whenever the geometry is replaced or read.
 */
using sw = System.Windows;
using ZENLARIX.Geometry;
using ZENLARIX;
using SWTG = System.Windows;
using sd = System.Drawing;
using System.Xml;

namespace ZENLARIX.LandXml {
	public sealed class XmlLine : XmlSegment {

		#region Construction and finalization
		public XmlLine() {
			m_Geometry = new ZENLARIX.Geometry.Line();
		}
		
		/// <summary>
		/// Reads at once, so the reader must already be on the Line start element.
		/// </summary>
		public XmlLine(XmlReader oNode) : this() {
			Read(oNode);
		}

		/// <summary>
		/// The geometry is cloned so the copy and the source do not share one Line instance.
		/// </summary>
		public XmlLine(XmlLine other)
			: base(other) {

			if (other.Geometry != null) {
				m_Geometry = (ZENLARIX.Geometry.Line)other.Geometry.Clone();
			}
		}
		#endregion

		#region XmlElement Implementation

		public const string LineTag = "Line";


		public override string Tag {
			get { return LineTag; }
		}
		
		public ZENLARIX.Geometry.Line Geometry {
			get { return (ZENLARIX.Geometry.Line)m_Geometry; }
			// Assigning a new Line refreshes m_BoundRect, but changing points on the returned Line
			// does not, which is why Read recomputes the bounds at its end.
			set {
				m_Geometry = value;
				m_BoundRect = m_Geometry.BoundRect;
			}
		}
		
		public override object Clone() {
			return new XmlLine(this);
		}

		public override void Read(System.Xml.XmlReader oNode) {
			
			base.Read (oNode);

			// A self-closing Line element has no Start or End children, so the default points are
			// kept.
			if (oNode.IsEmptyElement) return;
			// Moves forward until the next node named Line, which is the end tag, taking Start and
			// End values on the way and ignoring every other node.
			do {
				switch (oNode.Name) {
					case StartTag:
						this.Geometry.PointStart = XmlUtils.GetPoint(oNode);
						break;
					case EndTag:
						this.Geometry.PointEnd = XmlUtils.GetPoint(oNode);
						break;
				}
			} while (oNode.Read() && oNode.Name != LineTag);
			m_BoundRect = m_Geometry.BoundRect;
		}

		public override void Write(XmlWriter writer, WriteMethod method)
		{
			// WriteHeader opens the Line element, and the WriteEndElement below closes it.
			WriteHeader(writer,method);
			writer.WriteElementString(StartTag, XmlUtils.GetPoint(this.Geometry.PointStart));
			writer.WriteElementString(EndTag, XmlUtils.GetPoint(this.Geometry.PointEnd));
			writer.WriteEndElement();
		}

		public override void WriteHeader(XmlWriter writer, WriteMethod method)
		{
			writer.WriteStartElement(LineTag);
			base.WriteHeader (writer, method);
		}

		public override void Draw(sd.Graphics g, XmlDrawProperties prop) {
            // Points are converted to device coordinates and truncated to int; whatever base.Draw
            // paints goes over the line.
            int x1 = (int)prop.TransformX(this.Geometry.PointStart.X);
            int y1 = (int)prop.TransformY(this.Geometry.PointStart.Y);

                sd.Pen myPen = prop.GetPen(LGOColor);
                g.DrawLine(myPen, x1, y1,
                    (int)prop.TransformX(this.Geometry.PointEnd.X),
                    (int)prop.TransformY(this.Geometry.PointEnd.Y));
            


			base.Draw(g, prop);
		}

		public override ZENLARIX.Geometry.IGeometry GetGeometry() {
			return this.Geometry;
		}

		public override void SetDirty() {
			return;
		}
		#endregion

	}
}
