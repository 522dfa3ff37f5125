/*
 * Models a profile element that holds a collection of profile alignments. Read lets the base read
 * the segment attributes, then consumes child elements up to the closing Profile tag, keeping each
 * ProfAlign that has more than one PVI. Write opens the element in WriteHeader, writes every
 * alignment and closes it. GetGeometry chains the alignments' geometries into one polyline.
 */
using System.Xml;
using System.Drawing;

using ZENLARIX;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
	public sealed class XmlProfile : XmlSegment
	{
		public const string ProfileTag = "Profile";

		private XmlGeometryCollection _ProfAlignCollection;

		public XmlGeometryCollection ProfAlignCollection
		{
			get { return _ProfAlignCollection; }
		}

		public XmlProfile() : base()
		{			
            _ProfAlignCollection = new XmlGeometryCollection();
		}

		public XmlProfile(XmlReader oNode) : this()
		{
			this.Read(oNode);
		}

		public XmlProfile(XmlProfile other) : base(other)
		{
			if (other.ProfAlignCollection != null) _ProfAlignCollection = (XmlGeometryCollection)other.ProfAlignCollection.Clone();
		}

		public override string Tag
		{
			get { return ProfileTag; }
		}

		public override object Clone()
		{
			return new XmlProfile(this);
		}

		public override void Read(XmlReader oNode)
		{
			base.Read(oNode);
			if (oNode.IsEmptyElement) return;

			// The loop stops on any node named Profile, the closing tag included, and unknown
			// children are read past without being kept.
			while (oNode.Read() && oNode.Name != this.Tag)
			{
				switch (oNode.Name)
				{
					case "ProfAlign":
						XmlProfAlign galignment = new XmlProfAlign(oNode);
                        // An alignment with zero or one PVI is read and then dropped, so it is
                        // neither parented nor written back.
                        if (galignment.PviCollection.Count > 1)
						{
							galignment.Parent = this;
							ProfAlignCollection.Add(galignment);
						}
						break;
				}
			}
		}

		public override void WriteHeader(XmlWriter writer, WriteMethod method)
		{
			// The start element has to be open before the base adds its name and staStart
			// attributes, because XmlWriter attaches attributes to the open element.
			writer.WriteStartElement(Tag);
			base.WriteHeader(writer, method);
		}

		public override void Write(XmlWriter writer, WriteMethod method)
		{
			WriteHeader(writer, method);

			foreach (XmlProfAlign gAlignment in ProfAlignCollection)
			{
				gAlignment.Write(writer, method);
			}
			writer.WriteEndElement();
		}

		public override void Draw(Graphics g, XmlDrawProperties properties)
		{
			foreach (XmlGeometry galignment in ProfAlignCollection)
			{
				galignment.Draw(g, properties);
			}
		}

		public override IGeometry GetGeometry()
		{
			// Rebuilt on every call from the current alignments, as XmlProfAlign does with its PVIs.
			Polyline polyline = new Polyline();
			foreach (XmlProfAlign gAlignment in ProfAlignCollection)
			{
				polyline.Add((ISegment)gAlignment.GetGeometry());
			}
			m_Geometry = polyline;
			return m_Geometry;
		}
	}
}
