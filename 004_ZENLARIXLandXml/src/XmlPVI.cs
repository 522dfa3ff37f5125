namespace ZENLARIX.LandXml
{
	using System;
	using System.Xml;
	using ZENLARIX.Geometry;

	///
	///Represents a PVI element in the LandXML document.
	///
	public class XmlPVI : XmlElement
	{
		public const string PviTag	= "PVI";

#region Other members

		private double _Station;
		private double _Height;

		///
		///The element name.
		///
		public override string Tag
		{
			get {
				return PviTag;
			}
		}

		///
		///The PVI station.
		///
		public double Station
		{
			get
			{
				return _Station;
			}
			set
			{
				_Station = value;
			}
		}

		///
		///The PVI height (in metres).
		///
		public double Height
		{
			get
			{
				return _Height;
			}
			set
			{
				_Height = value;
			}
		}

		///
		///Construct a default instance.
		///
		public XmlPVI()
		{
			// do nothing
		}

		///
		///Construct a default instance.
		///
		public XmlPVI(double station, double height) : this()
		{
			_Station = station;
			_Height  = height;
		}

		///
		///Construct an instance from an xml reader.
		///
		public XmlPVI(XmlReader oNode) : this()
		{
			Read(oNode);
		}

		///
		///Make a copy of the specific instance.
		///
		public XmlPVI(XmlPVI other) : base(other)
		{
			_Station = other.Station;
			_Height	 = other.Height;
		}
		
		public override Object Clone()
		{
			return new XmlPVI(this);
		}

		///
		///Read from XML.
		///
		public override void Read(XmlReader oNode)
		{
			base.Read (oNode);

			// A self-closing PVI has no text, so station and height keep their current values.
			if (oNode.IsEmptyElement)
				return;

			// The point text is read with its first value as Y and its second as X. Station
			// therefore comes from the first number and height from the second, matching the order
			// Write emits.
			Point3D pt = XmlUtils.GetPoint(oNode);
			_Station   = pt.Y;
			_Height    = pt.X;
		}

		///
		///Write to XML.
		///
		public override void Write(XmlWriter writer, WriteMethod method)
		{
			// Written as "station height", each value rounded to 6 decimals. Read maps these back
			// to Station and Height.
			writer.WriteElementString( 
				PviTag, 
				string.Format(
					"{0} {1}", 
					ToString(_Station), 
					ToString(_Height)
				) 
			);
			
		}

		#endregion

		#region System.Object

		///
		///Returns a String that represents the value of this instance.
		///
		public override string ToString()
		{
			return string.Format("Station: {0:f4} Height: {1:f4}", Station, Height);
		}
		
		///
		///Determines whether the value of this instance is equal to the value of 
		///the specified object.
		///
		public override bool Equals (object obj)   
		{
			XmlPVI pvi = obj as XmlPVI;

			if (pvi == null)
				return false;

			// Compares with MyMath.Equal rather than ==, so values that differ only by rounding
			// still match. GetHashCode is not overridden here.
			if (!MyMath.Equal(pvi.Station, Station) || 
				!MyMath.Equal(pvi.Height, Height) )
			{
				return false;
			}

			return true;
		}
		#endregion
	}
}
