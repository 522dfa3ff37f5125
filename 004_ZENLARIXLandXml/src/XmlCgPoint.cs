using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.Hexagon;


namespace ZENLARIX.LandXml
{
	/// <summary>
	/// Represents a 3D point.
	/// </summary>
	public sealed class XmlCgPoint : XmlGeometry
	{
		#region Constants
		/// <summary>
		/// The name of the XML element that represents this class.
		/// </summary>
		public const string CgPointTag = "CgPoint";

		public const string CodeAttr = "code";
		public const string DescAttr = "desc";
        
		/// <summary>
		/// The name of the XML attribute that stores the reference name for a point.
		/// </summary>
		public const string PntRefAttr = "pntRef";
		#endregion

		#region Instance Variables
		private HexagonLandXMLPoint _HePoint;
		#endregion

		#region Properties
		public override string Tag { get { return CgPointTag; } }

		public HexagonLandXMLPoint HePoint
		{
			get { return _HePoint; }
			set
			{
				_HePoint = value;
				// A point without a code object gets an empty one, so Code and Desc can be read
				// and set without a null check.
				if (_HePoint.PointCode == null) _HePoint.PointCode = new HexagonLandXMLPointPointCode();
			}
		}

		public string Desc
		{
			get { return _HePoint.PointCode.codeDesc; }
			set { _HePoint.PointCode.codeDesc = value; }
		}

		public string Code
		{
			get { return _HePoint.PointCode.code; }
			set { _HePoint.PointCode.code = value; }
		}

		public Point3D Geometry
		{
			get { return (Point3D)m_Geometry; }
			set { m_Geometry = value; }
		}
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public XmlCgPoint() : base()
		{
			m_Geometry = new Point3D();
			_HePoint = new HexagonLandXMLPoint();
			_HePoint.PointCode = new HexagonLandXMLPointPointCode();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="oNode">The XmlNode that corresponds to the current element</param>
		public XmlCgPoint(XmlReader oNode) : this()
		{
			Read(oNode);
		}

		public XmlCgPoint(XmlCgPoint other) : base(other)
		{
			// The clone gets its own point code with the source's code, description and code
			// group, so a code change on the clone leaves the original alone.
			if (other.HePoint != null)
			{
				_HePoint = new HexagonLandXMLPoint();
				_HePoint.PointCode = new HexagonLandXMLPointPointCode();
				_HePoint.PointCode.code = other.Code;
				_HePoint.PointCode.codeDesc = other.Desc;
				_HePoint.PointCode.codeGroup = other.HePoint.PointCode.codeGroup;
			}
			if (other.Geometry != null) m_Geometry = (Point3D)other.Geometry.Clone();
		}

		public override object Clone()
		{
			return new XmlCgPoint(this);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Reads in the values from an XmlNode
		/// </summary>
		/// <param name="oNode">The XmlNode to read in</param>
		public override void Read(XmlReader oNode)
		{
			base.Read(oNode);
            if (oNode.HasAttributes)
            {
				// A missing code or desc attribute gives null here, and the previous value is
				// lost.
				_HePoint.PointCode.code = oNode.GetAttribute(CodeAttr);
				_HePoint.PointCode.codeDesc = oNode.GetAttribute(DescAttr);
				// The code group always mirrors the code read from the file.
				_HePoint.PointCode.codeGroup = _HePoint.PointCode.code;	// codeGroup is set to the same value as code.
            }

            // Position is read after the attributes because reading the point text may move the
            // reader past the element's attributes.
            m_Geometry = XmlUtils.GetPoint(oNode);
		}

		public override void Write(XmlWriter writer, WriteMethod method)
		{
			if (!IsEnable) return;
			throw new InvalidOperationException("todo:");
		}

		public override void Draw(Graphics g, XmlDrawProperties prop)
		{
			int x = (int)prop.TransformX(Geometry.X);
			int y = (int)prop.TransformY(Geometry.Y);

			// With no symbol chosen a plain cross still marks the point, so points stay visible.
			if (prop.XmlCgPoint.Symbol != MakeIcons.Icons.None)
			{
				MakeIcons.DrawIcon(prop.XmlCgPoint.Symbol, g, x, y, prop.Pen, null);
			}
			else
			{
				MakeIcons.DrawCross(g, x, y, prop.Pen);
			}

			if (prop.XmlCgPoint.Visibility != DrawPropertyPoint.VisibilityFlags.None)
			{
				// Name and height labels are left-aligned to the right of the point; code and desc
				// use far alignment so they end left of it.
				StringFormat sFormat = new StringFormat();
				sFormat.Alignment = StringAlignment.Near;
				float height = prop.Font.GetHeight();

				if ((prop.XmlCgPoint.Visibility & DrawPropertyPoint.VisibilityFlags.Name) == DrawPropertyPoint.VisibilityFlags.Name)
				{
					g.DrawString(m_OfficialId, prop.Font, Brushes.Black, x + 5, y + 5, sFormat);
				}
				if ((prop.XmlCgPoint.Visibility & DrawPropertyPoint.VisibilityFlags.Height) == DrawPropertyPoint.VisibilityFlags.Height)
				{
					// Height sits above the point, one font height up plus 5 pixels, mirroring the
					// name below.
					g.DrawString(UnitConfig.DistanceUnit.ToString(Geometry.Z), prop.Font, Brushes.Black, x + 5, y - 5 - height, sFormat);
				}

				sFormat.Alignment = StringAlignment.Far;
				if ((prop.XmlCgPoint.Visibility & DrawPropertyPoint.VisibilityFlags.Code) == DrawPropertyPoint.VisibilityFlags.Code)
				{
					g.DrawString(Code, prop.Font, Brushes.Black, x - 5, y - 5 - height, sFormat);
				}
				if ((prop.XmlCgPoint.Visibility & DrawPropertyPoint.VisibilityFlags.Desc) == DrawPropertyPoint.VisibilityFlags.Desc)
				{
					g.DrawString(Desc, prop.Font, Brushes.Black, x - 5, y + 5, sFormat);
				}
			}
		}

		public override ZENLARIX.Geometry.IGeometry GetGeometry()
		{
			return Geometry;
		}

		public override void SetDirty()
		{
		}

		#endregion
	}
}
