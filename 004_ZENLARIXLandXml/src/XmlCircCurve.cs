/*
 * Holds a circular vertical curve at a profile PVI, adding length and radius to the station and
 * height kept by XmlPVI. Read takes both values from attributes before handing the element to the
 * base reader. Write emits them as attributes, with station and height as the text content. Equals
 * adds a MyMath.Equal check of both values to the base comparison.
 */
using System;
using System.Xml;
using ZENLARIX;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
	public sealed class XmlCircCurve : XmlPVI
	{
		public const string CircCurveTag = "CircCurve";
		
		public const string LengthAttr = "length";

		public const string RadiusAttr = "radius";

		private double _Length;	
		private double _Radius;

		public override string Tag
		{
			get { return CircCurveTag; }
		}

		public double Length
		{
			get { return _Length; }
			set { _Length = value; }
		}

		public double Radius
		{
			get { return _Radius; }
			set { _Radius = value; }
		}

		public XmlCircCurve() : base()
		{
		}

		public XmlCircCurve(XmlReader oNode) : this()
		{
			this.Read(oNode);
		}

		public XmlCircCurve(XmlCircCurve other) : base(other)
		{
			_Length = other.Length;
			_Radius = other.Radius;
		}

		public override object Clone()
		{
			return new XmlCircCurve(this);
		}

		public override void Read(XmlReader oNode)
		{
			// An empty element is skipped entirely, so neither the attributes nor the base read
			// apply and the fields keep their values, zero for a new instance.
			if (oNode.IsEmptyElement) return;

			// length / radius
			if (oNode.HasAttributes)
			{
				string s = oNode.GetAttribute(LengthAttr);
				if (s != null) _Length = XmlConvert.ToDouble(s);
				s = oNode.GetAttribute(RadiusAttr);
				if (s != null) _Radius = XmlConvert.ToDouble(s);
			}

			base.Read(oNode);
		}

		public override void Write(XmlWriter writer, WriteMethod method)
		{
			writer.WriteStartElement(CircCurveTag);
			writer.WriteAttributeString(LengthAttr, XmlElement.ToString(_Length));
			writer.WriteAttributeString(RadiusAttr, XmlElement.ToString(_Radius));
			writer.WriteString(string.Format("{0} {1}", XmlElement.ToString(this.Station), XmlElement.ToString(this.Height)));
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return string.Format("{0} Length: {1:f4} Radius: {2:f4}", base.ToString(), Length, Radius);
		}

		public override bool Equals(object obj)
		{
			if (base.Equals(obj))
			{
				XmlCircCurve other = obj as XmlCircCurve;
				if (other == null) return false;
				if (!MyMath.Equal(other.Length, this.Length) || !MyMath.Equal(other.Radius, this.Radius)) return false;
				return true;
			}
			return false;
		}
	}
}
