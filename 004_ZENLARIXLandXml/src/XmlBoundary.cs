using System;
using System.Xml;
using System.Drawing;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
    /// <summary>
    /// Defines a boundary, such as the extents of a surface or site.
    /// </summary>
    /// <remarks>
    /// Boundaries are %LandXML geometry entities.
    /// A %Boundary is identified by the token %Boundary.
    /// It is a required child of %Surface. A surface needs to contain at least one %Boundary.
    /// A surface can contain more boundaries.
    /// In case of an existing %edgeDef, the %edgeDef has to overrule the definition in the %Boundary.
    /// </remarks>
    public sealed class XmlBoundary : XmlGeometry, IComparable<XmlBoundary>
    {
        /// <summary>
        /// The order here sets the default: a field left unset is Outer, which matches the LandXML
        /// default "outer".
        /// </summary>
        public enum BoundaryType { Outer, Void, Island }
        public const string BoundaryTag = "Boundary";
        public const string BndTypeAttr = "bndType";    //opt., deflt. “outer”
        public const string EdgeTrimAttr = "edgeTrim";

        private BoundaryType _BoundaryType;
        private bool _EdgeTrim;

        #region Members for interface ICloneable & IComparable<string>

        /// Element tag name
        /// <summary>
        ///  Get the tag name of element.
        /// </summary>
        override public string Tag
        {
            get { return BoundaryTag; }
        }
        #endregion

        public MultipointLine Geometry
        {
            get { return (MultipointLine)m_Geometry; }
            set { m_Geometry = value; }
        }

        /// bndType
        /// <summary>
        /// Specifies if the boundary defines the outer boundary or a void or island.
        /// </summary>
        /// <remarks>
        /// Tokens: outer | void | island.
        /// Default is outer.
        /// </remarks>
        public BoundaryType BndType
        {
            get { return _BoundaryType; }
            set { _BoundaryType = value; }
        }

        /// edgeTrim
        /// <summary>
        /// Optional (boolean).
        /// </summary>
        /// <remarks>
        /// Values: true | false.
        /// Default is false.
        /// When set to true triangles along this edge are trimmed (or removed) so that
        /// the resulting triangulated surface coincides exactly with this boundary.
        ///
        /// Note! All boundaries with an edgeTrim="true" attribute must together form
        /// a single, closed outer boundary where the boundaries must connect
        /// on their ends.
        /// </remarks>
        public bool EdgeTrim
        {
            get { return _EdgeTrim; }
            set { _EdgeTrim = value; }
        }

        /// Creates and initializes object without initial coordinates data.
        /// <summary>
        /// Constructor.
        /// </summary>
        public XmlBoundary()
        {
            m_Geometry = new MultipointLine();
        }

        /// Read object of element LandXML from stream to initialize object.
        /// coordinates data and its attributes.
        /// <summary>
        /// Constructor.
        /// Read XmlBoundary object from opened XmlReader instance.
        /// </summary>
        /// <param name="oNode">Instance reading from a xml document.</param>
        public XmlBoundary(XmlReader oNode)
            : this()
        {
            Read(oNode);
        }

        /// Copy constructor.
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">Instance to copy.</param>
        public XmlBoundary(XmlBoundary other)
            : base(other)
        {
            if (other.Geometry != null)
                m_Geometry = (MultipointLine)other.Geometry.Clone();
            _BoundaryType = other._BoundaryType;
            _EdgeTrim = other._EdgeTrim;
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>Clone instance of this.</returns>
        override public object Clone()
        {
            return new XmlBoundary(this);
        }

        override public void Read(XmlReader oNode)
        {
            base.Read(oNode);

            if (oNode.HasAttributes == true)
            {
                m_Name = oNode.GetAttribute(NameAttr);

                string str = oNode.GetAttribute(BndTypeAttr);
                if (!string.IsNullOrEmpty(str))
                    _BoundaryType = (BoundaryType)Enum.Parse(typeof(BoundaryType), str, true);

                str = oNode.GetAttribute(EdgeTrimAttr);
                if (!string.IsNullOrEmpty(str))
                    _EdgeTrim = (string.Equals(str, "true", StringComparison.OrdinalIgnoreCase) == true);
            }

            // A self-closing element has no end tag, so reading on would consume sibling nodes.
            if (oNode.IsEmptyElement)
                return;

            //Handle contents of element While untill "/Boundary".
            while (oNode.Read() == true && oNode.Name != Tag)
            {
                switch (oNode.Name)
                {
                    case "PntList2D":
                        // An empty list reads no points and leaves the reader on its own tag.
                        string text2D = XmlUtils.ReadText(oNode);
                        if (text2D == null) break;
                        XmlUtils.GetPointCollection2D((Point3DCollection)Geometry.List, text2D);
                        oNode.Read();    //to "/PntList2D"
                        break;
                    case "PntList3D":
                        string text3D = XmlUtils.ReadText(oNode);
                        if (text3D == null) break;
                        XmlUtils.GetPointCollection3D((Point3DCollection)Geometry.List, text3D);
                        oNode.Read();    //to "/PntList3D"
                        break;
                }

                // Recomputed after each child node, so the bounds always cover the points read so
                // far.
                m_BoundRect = ((Point3DCollection)Geometry.List).BoundRect;
            }
        }

        override public void Draw(Graphics g, XmlDrawProperties properties)
        {
            int num = 0;
            // Points are truncated to whole device pixels after transformation.
            Point[] list = new Point[Geometry.List.Count];

            foreach (Point3D pnt in Geometry.List)
            {
                list[num].X = (int)properties.TransformX(pnt.X);
                list[num].Y = (int)properties.TransformY(pnt.Y);
                num++;
            }

            // FillPolygon needs at least one point.
            if (list.Length == 0) return;

            // Each boundary type gets its own fill colour; drawing the list in sorted order lets
            // islands paint over voids, and voids over outer areas.
            switch (BndType)
            {
                case BoundaryType.Outer:
                    g.FillPolygon(Brushes.Aqua, list);
                    break;
                case BoundaryType.Island:
                    g.FillPolygon(Brushes.Teal, list);
                    break;
                case BoundaryType.Void:
                    g.FillPolygon(Brushes.Yellow, list);
                    break;
            }
        }

        override public IGeometry GetGeometry()
        {
            return Geometry;
        }

        #region Members for interface IComparable

        /// <summary>
        /// Orders Outer before Void before Island; the same type compares equal, and a null other
        /// sorts this instance after it.
        /// </summary>
        int IComparable<XmlBoundary>.CompareTo(XmlBoundary other)
        {
            XmlBoundary o = other as XmlBoundary;
            if (o != null)
            {
                switch (BndType)
                {
                    case BoundaryType.Outer: return (o.BndType == BoundaryType.Outer) ? 0 : -1;
                    case BoundaryType.Void:
                        switch (o.BndType)
                        {
                            case BoundaryType.Outer: return 1;
                            case BoundaryType.Island: return -1;
                        }
                        break;
                    case BoundaryType.Island:
                        return (o.BndType == BoundaryType.Island) ? 0 : 1;
                }
                return 0;
            }
            return 1;
        }
        #endregion
    }
}
