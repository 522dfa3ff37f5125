namespace ZENLARIX.LandXml
{
	using System;
	using System.Xml;
	using ZENLARIX.Geometry;

	///
	///Represent a ParaCurve element in the LandXML document.
	///
	public sealed class XmlParaCurve : XmlPVI
	{
		#region Other Member Variables

		public const string ParaCurveTag	   = "ParaCurve";
		public const string LengthAttr		   = "length";

		private double _Length;

		public override string Tag
		{
			get {
				return ParaCurveTag;
			}
		}

		///
		///The length of the vertical curve.
		///
		public double Length
		{
			get
			{
				return _Length;
			}
			set
			{
				_Length = value;
			}
		}

		public XmlParaCurve()
		{
		}

		public XmlParaCurve(XmlReader oNode): this()
		{
			Read(oNode);
		}

		public XmlParaCurve(XmlParaCurve other): base (other)
		{
			_Length = other.Length;
		}

		public override Object Clone()
		{
			return new XmlParaCurve(this);
		}

		///
		///Read element from Xml node. Overloaded function.
		///
		public override void Read(XmlReader oNode)
		{
			// Returns before base.Read, so an empty ParaCurve also leaves the line number and
			// position unset.
			if (oNode.IsEmptyElement)
				return;

			// attributes
			if (oNode.HasAttributes)
			{
				// The length attribute is optional. If it is absent, any previously held length is
				// kept.
				string str = oNode.GetAttribute (LengthAttr);
				if (str != null)
					_Length = XmlConvert.ToDouble (str);
			}

			// Called after the attributes are read because base.Read then reads the element text
			// as the station and height pair.
			base.Read (oNode);
		}

		///
		///Write out the element to the stream /
		///
		public override void Write(XmlWriter writer, WriteMethod method)
		{
			// Unlike the PVI, the element is written by hand so the length attribute can go before
			// the "station height" text.
			writer.WriteStartElement (ParaCurveTag );

			// attributes
			writer.WriteAttributeString (LengthAttr, ToString(_Length) );

			// content
			writer.WriteString ( 
				string.Format(
					"{0} {1}", 
					ToString(Station), 
					ToString(Height)
				) 
			);
			writer.  WriteEndElement ();
		}

		#endregion

		#region System.Object

		///
		///Returns a String that represents the value of this instance.
		///
		public override string ToString()
		{
			return string.Format("{0} Length: {1:f4}", base.ToString(), Length);
		}
		#endregion

		///
		///Determines whether the value of this instance is equal to the value of 
		///the specified object.
		///
		public override bool Equals (object obj)   
		{
			// The base check already requires an XmlPVI, so a plain PVI and a ParaCurve at the
			// same point compare unequal only through the type test that follows.
			if (base.Equals(obj))
			{
				XmlParaCurve pc = obj as XmlParaCurve;

				if (pc == null)
					return false;

				if (!MyMath.Equal(pc.Length, Length))
				{
					return false;
				}
				
				return true;
			}

			return false;
		}
	}
}
