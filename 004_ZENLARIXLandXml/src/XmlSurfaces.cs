/*
 * Groups the surfaces of a LandXML Surfaces element. Read takes the name, then builds an
 * XmlSurface for each Surface child up to the closing tag and parents it to this group. It then
 * takes the bounding rectangle from the whole collection. Draw hands each surface the same
 * graphics and settings in collection order.
 */
using System.Xml;
using System.Drawing;

using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.Hexagon;

namespace ZENLARIX.LandXml
{
	public sealed class XmlSurfaces : XmlGeometry
	{
		public const string SurfacesTag = "Surfaces";

		private XmlGeometryCollection m_SurfaceCollection;

		public override string Tag
		{
			get { return SurfacesTag; }
		}

		public XmlGeometryCollection SurfaceCollection
		{
			get { return m_SurfaceCollection; }
			set { m_SurfaceCollection = value; }
		}

		public XmlSurfaces()
		{
			m_SurfaceCollection = new XmlGeometryCollection();
		}

		public XmlSurfaces(XmlReader oNode) : this()
		{
			Read(oNode);
		}

		public XmlSurfaces(XmlSurfaces other) : base(other)
		{
			if (other.SurfaceCollection != null) m_SurfaceCollection = (XmlGeometryCollection)other.SurfaceCollection.Clone();
		}

		public override object Clone()
		{
			return new XmlSurfaces(this);
		}

		/*
		 * LandXML-1.2
		 * <Surfaces name="Finished Surfaces" desc="" state="existing" dateTimeStamp="2004-01-20T16:35:00">
		 *	<Surface>
		 *		<Definition>
		 *		</Definition>
		 *	<Surface>
		 *	<Surface>
		 *		<Definition>
		 *		</Definition>
		 *	<Surface>
		 *	...
		 *	<CoordinateSystem>
		 *	<Project>
		 * <Surfaces>
		 */
		public override void Read(XmlReader oNode)
		{
			base.Read(oNode);

            if (oNode.HasAttributes)
            {
                m_Name = oNode.GetAttribute(NameAttr);
            }

			if (!oNode.IsEmptyElement)
			{
				XmlSurface gsurface;
				// The loop ends on any node named Surfaces; other children, such as a coordinate
				// system, are stepped over and not kept.
				while (oNode.Read() && oNode.Name != Tag)
				{
					switch (oNode.Name)
					{
						case "Surface":
							gsurface = new XmlSurface(oNode);
							// XmlSurface reads up to its own closing tag, so this loop resumes
							// after that surface.
							m_SurfaceCollection.Add(gsurface);
							gsurface.Parent = this;
							break;
					}
				}
			}

			// The rectangle is set even for an empty element, from whatever the collection already
			// holds.
			m_BoundRect = m_SurfaceCollection.BoundRect;
		}

		public override void Draw(Graphics g, XmlDrawProperties properties)
		{
			foreach (XmlGeometry surface in m_SurfaceCollection)
			{
				surface.Draw(g, properties);
			}
		}

		/// <summary>
		/// A group of surfaces has no single geometry of its own; each surface gives its TIN.
		/// </summary>
		public override IGeometry GetGeometry()
		{
			return m_Geometry;
		}
	}
}
