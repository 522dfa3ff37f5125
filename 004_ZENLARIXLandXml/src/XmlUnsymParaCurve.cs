/*
 * Holds an unsymmetrical parabolic vertical curve at a profile PVI, adding incoming and outgoing
 * lengths to the station and height kept by XmlPVI. Read takes both lengths from attributes before
 * passing the element to the base reader. Write emits them as attributes, with station and height
 * as space-separated text. Equals requires a passing base comparison, the same type, and equal
 * lengths under MyMath.Equal.
 */
using System;
using System.Xml;
using ZENLARIX;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
	public sealed class XmlUnsymParaCurve : XmlPVI
	{
		public const string UnsymParaCurveTag = "UnsymParaCurve";
		
		public const string LengthInAttr = "lengthIn";

		public const string LengthOutAttr = "lengthOut";

		private double _LengthIn;
		private double _LengthOut;

		public override string Tag
		{
			get { return UnsymParaCurveTag; }
		}

		public double LengthIn
		{
			get { return _LengthIn; }
			set { _LengthIn = value; }
		}

		public double LengthOut
		{
			get { return _LengthOut; }
			set { _LengthOut = value; }
		}

		public XmlUnsymParaCurve() : base()
		{
		}

		public XmlUnsymParaCurve(XmlReader oNode) : this()
		{
			this.Read(oNode);
		}

		public XmlUnsymParaCurve(XmlUnsymParaCurve other) : base(other)
		{
			_LengthIn = other.LengthIn;
			_LengthOut = other.LengthOut;
		}

		public override object Clone()
		{
			return new XmlUnsymParaCurve(this);
		}

		public override void Read(XmlReader oNode)
		{
			// An empty element leaves both lengths and the base fields untouched, because the base
			// read is skipped as well.
			if (oNode.IsEmptyElement) return;

			//LengthIn / LengthOut
			if (oNode.HasAttributes)
			{
				string s = oNode.GetAttribute(LengthInAttr);
				if (s != null) _LengthIn = XmlConvert.ToDouble(s);
				s = oNode.GetAttribute(LengthOutAttr);
				if (s != null) _LengthOut = XmlConvert.ToDouble(s);
			}

			base.Read(oNode);
		}

		public override void Write(XmlWriter writer, WriteMethod method)
		{
			writer.WriteStartElement(UnsymParaCurveTag);
			writer.WriteAttributeString(LengthInAttr, XmlElement.ToString(_LengthIn));
			writer.WriteAttributeString(LengthOutAttr, XmlElement.ToString(_LengthOut));
			// The text holds the two values XmlElement.ToString gives for station and height,
			// separated by one space; station 120.5 with height 32.1 is written as two numbers in
			// that order.
			writer.WriteString(string.Format("{0} {1}", XmlElement.ToString(this.Station), XmlElement.ToString(this.Height)));
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return string.Format("{0} LengthIn: {1:f4} LengthOut: {2:f4}", base.ToString(), LengthIn, LengthOut);
		}

		public override bool Equals(object obj)
		{
			if (base.Equals(obj))
			{
				XmlUnsymParaCurve other = obj as XmlUnsymParaCurve;
				if (other == null) return false;
				if (!MyMath.Equal(other.LengthIn, this.LengthIn) || !MyMath.Equal(other.LengthOut, this.LengthOut)) return false;
				return true;
			}
			return false;
		}
	}
}
