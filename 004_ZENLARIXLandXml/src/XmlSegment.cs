/*
 * Base class for LandXML segment elements, holding shared tag and attribute names and the start
 * station. StaStart stays NaN until a staStart attribute is read or a value is set, and NaN marks
 * it as undefined: WriteHeader then omits the attribute and Draw shows no station label.
 * WriteHeader only adds attributes, so the caller must open the element first, as XmlProfile does.
 */
using System.Xml;
using System.Drawing;

using ZENLARIX;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
	public abstract class XmlSegment : XmlGeometry
	{
		public const string StartTag = "Start";

		public const string EndTag = "End";

		public const string CenterTag = "Center";

		public const string PiTag = "PI";

		public const string StaStartAttr = "staStart";

		public const string RotAttr = "rot";
		
		public const string CwValue = "cw";
		
		public const string CCwValue = "ccw";


		public const string LengthAttr = "length";

		public const string RadiusAttr = "radius";

		public const string RadiusStartAttr = "radiusStart";

		public const string RadiusEndAttr = "radiusEnd";

        public const string InfValue = "INF";

		protected double m_StaStart;
		
		/// <summary>
		/// stationing at pntStart.
		/// </summary>
		/// <remarks>
		/// <para>NaN for undefined sta.</para>
		/// </remarks>
		public double StaStart
		{
			get { return m_StaStart; }
			set { m_StaStart = value; }
		}

		protected XmlSegment() : base()
		{
			m_StaStart = double.NaN;
		}

		protected XmlSegment(XmlSegment other) : base(other)
		{
			m_StaStart	= other.StaStart;
		}

		public override void Read(XmlReader oNode)
		{
			base.Read(oNode);
			if (oNode.HasAttributes)
			{
				string s = oNode.GetAttribute(StaStartAttr);
				if (s != null) m_StaStart = XmlConvert.ToDouble(s);
			}
		}

		public override void WriteHeader(XmlWriter writer, WriteMethod method)
		{
			if (!string.IsNullOrEmpty(m_Name))
			{
				writer.WriteAttributeString(NameAttr, m_Name);
			}

			// StaStart
			if (!double.IsNaN(m_StaStart))
			{
				writer.WriteAttributeString(StaStartAttr, XmlElement.ToString(m_StaStart));
			}
		}

		public override void Draw(Graphics g, XmlDrawProperties prop)
		{
            if (double.IsNaN(m_StaStart)) return;
			// The station text is drawn only when the Sta flag is set, 5 pixels right of and below
			// the transformed start point; geometry that is not an ISegment draws nothing.
			if ((prop.Segments.Visibility & DrawPropertySegment.VisibilityFlags.Sta) == DrawPropertySegment.VisibilityFlags.Sta)
			{
				ISegment seg = GetGeometry() as ISegment;
                if (seg != null)
                {
                    int x = (int)prop.TransformX(seg.PointStart.X);
                    int y = (int)prop.TransformY(seg.PointStart.Y);
                    g.DrawString(UnitConfig.DistanceUnit.ToString(m_StaStart), prop.Font, Brushes.Black, x + 5, y + 5);
			    }
            }
		}
	}
}
