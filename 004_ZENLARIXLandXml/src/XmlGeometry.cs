namespace ZENLARIX.LandXml
{
	using System;
	using System.Drawing;
	using System.Xml;
	using System.Collections.Generic;
	using System.Globalization;
	using ZENLARIX.Geometry;

	///
	///Base class for different types of objects stored in an LandXML.
	///There are three types of such geometry objects:-
	///<list type="1">
	///		<item> Line xml element </item>
	///		<item> CgPoint xml element </item>
	///		<item> Curve xml element </item> 
	///</list>
	///<para> Each geometry type object (represented by the respective derived classes derived
	///from XmlGeometry) has some common features including the id. Each instance also stores
	///item code for identifying type of the geometry objects. </para>
	///
	///<para>Each geometry instance is also represented physically by one or more instances of
	///XmlSegment class. This segment instance represents a single piece of entity, in a manner
	///of sorts. Thus a circular arc instance can be represented by 3-4 straight lines. 
	///XmlGeometry also stores a reference to the geometry instance that is used to compute 
	///and represent the geometry encapsulated by the XmlGeometry derived instance.</para>
	///
	///<remarks>The use of feature's "DisplayAttributes" or the first
	///property value as a layer name is obsolete by landxml 1.2.
	///</remarks>
	///
	public abstract class XmlGeometry: XmlElement
	{
		#region Other Member Variables
		#region Constants

		public const string NameAttr 				= "name";
		public const string OfficialIdAttr 			= "oID";

		public const string DisplayAttributesFeature= "DisplayAttributes";
		public const string LayerProperty 			= "Layer";
		public const string LineColorProperty 		= "LineColor";
		public const string PointCodeFeature 		= "pointCode";
		public const string LineCodeFeature 		= "lineCode";
		public const string AreaCodeFeature 		= "areaCode";
		public const string CodeGroupProperty 		= "codeGroup";
		public const string ColorProperty 			= "color";

		#endregion

		#region Public Member Variables
		#region Shared

		/// <summary>
		/// Static and shared by every instance and every document. Readers that run at the same
		/// time all use this one list.
		/// </summary>
		static protected List<XmlCgPoint> m_PointCollection = new List<XmlCgPoint>(50);

		///
		///To accelerate CgPoints, they (XmlCgPoint) are added to member CgPointCollection
		///by the XmlCgPoints instance in Read method and removed from the member CgPointCollection
		///in the Clear method. This member CgPointCollection is added onto the XmlData collection
		///after all reading is finished. This is also read in the XmlCgPoints for Write without
		///having to read the CgPoints.
		///
		public static List<XmlCgPoint> CgPointCollection
		{
			get
			{
				return m_PointCollection;
			}
			set
			{
				m_PointCollection = value;
			}
		}

		#endregion

		#region Regular Properties

		///
		///The name of the Xml geometry instance.
		///
		public virtual string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
				// The name also becomes the official id while no official id is set. A later name
				// change does not overwrite it.
				if (string.IsNullOrEmpty(m_OfficialId))
				{
					m_OfficialId = m_Name;
				}
			}
		}

		///
		///The official id of the Xml geometry collection.
		///
		public string OfficialId
		{
			get
			{
				return m_OfficialId;
			}
			set
			{
				m_OfficialId	= value;
			}
		}

		///
		///The Lan-Geo-O color of the geometry.
		///
		public virtual int LGOColor
		{
			get
			{
				return m_LGOColor;
			}
			set
			{
				m_LGOColor = value;
			}
		}

		///
		///The bounding rectangle that encloses this geometry feature.
		///
		public RectangleD BoundRect
		{
			get
			{
				// Prefers the computed geometry bounds when available and not empty. Otherwise it
				// falls back to the stored rectangle.
				if (m_Geometry != null)
				{
					if (!m_Geometry.BoundRect.IsEmpty)
					{
						return m_Geometry.BoundRect;
					}
				}
				return m_BoundRect;
			}
		}

		///
		///Indicates whether to display this feature.
		///
		public bool IsVisible
		{
			get
			{
				return m_IsVisible;
			}
			set
			{
				m_IsVisible = value;
			}
		}

		///
		///Indicates whether this instance should be treated as available or not
		///on operations like SelectMin and such.
		///
		public bool IsEnable
		{
			get
			{
				return m_IsEnable;
			}
			set
			{
				m_IsEnable = value;
			}
		}

		#endregion

		#endregion

		#region Protected Members

		protected string			m_Name;
		protected string            m_OfficialId;

		protected int				m_LGOColor;
		protected RectangleD		m_BoundRect;

		protected bool				m_IsVisible;
		protected bool				m_IsEnable;

		protected IGeometry			m_Geometry;

		#endregion

		#endregion
		
		#region Methods
		#region Plubic Methods

		///
		///Draw the xml geometry in the specified display context using the specified colors.
		///
		public abstract void Draw(Graphics g, XmlDrawProperties properties);

		///
		///Get the geometry that represents this feature.
		///
		public abstract IGeometry GetGeometry();

		///
		///Construct a default instance.
		///
		protected XmlGeometry()
		{
			m_IsEnable = true;
			m_IsVisible = true;
			m_BoundRect = RectangleD.Empty;
			// -1 means no colour has been set. ReadDisplayAttributes replaces it only when a
			// colour property is found.
			m_LGOColor = -1;
		}

		///
		///Make a copy of the specific instance.
		///
		protected XmlGeometry(XmlGeometry other): base(other)
		{
			// The cached geometry is not copied, so a clone rebuilds its geometry on demand.
			m_LGOColor = other.m_LGOColor;
			if (other.Name != null)
				m_Name = (string)other.Name.Clone();
			if(other.OfficialId != null)
				m_OfficialId = (string)other.OfficialId.Clone();

			m_IsVisible  = other.IsVisible;
			m_IsEnable   = other.IsEnable;
			m_BoundRect  = other.BoundRect;
		}

		///
		///<para> Read the common attributes associated with XmlGeometry from
		///supplied XML node. </para>
		///<para>Derived classes should call this function first to pass the XML node and
		///read the common attributes first before reading the attributes unique to the
		///derived class.</para>
		///
		public override void Read(XmlReader oNode)
		{
			base.Read (oNode);
			if (oNode.HasAttributes)
			{
				// DTM xml: 1.1
				m_OfficialId = oNode.GetAttribute(OfficialIdAttr); 
				m_Name		 = oNode.GetAttribute(NameAttr);
				if (string.IsNullOrEmpty(m_OfficialId))
				{
					m_OfficialId = m_Name;
				}
			}
		}

		///
		///Discard the cached geometry.
		///
		public virtual void SetDirty()
		{
			m_Geometry = null;
		}

		protected void ReadDisplayAttributes(IList<XmlFeature> featureCollection)
		{
			if (featureCollection == null || featureCollection.Count == 0) { return; }
			XmlFeature fea		= null;
			XmlProperty color	= null;

			// get the named attribute to LGO's color
			fea = XmlUtils.SearchFeature(featureCollection,DisplayAttributesFeature);
			if (fea != null)
			{
				color =	XmlUtils.SearchProperty(fea.XmlPropertyCollection, LineColorProperty);
			}
			else
			{
				fea	= XmlUtils.SearchFeature(featureCollection,LineCodeFeature);
				if (fea == null)
				{
					fea	= XmlUtils.SearchFeature(featureCollection,AreaCodeFeature);
				}
				if (fea != null)
				{
					color =	XmlUtils.SearchProperty(fea.XmlPropertyCollection, ColorProperty);
				}
			}

			if (color != null)
			{
				m_LGOColor = XmlDrawProperties.GetLGOPen(ParseColor(color.Value));
			}
		}

		internal static int ParseColor(string colorRGB)
		{
			const string hexnumber = "0x";
			int color = 0;
			// support for old landxml display attributes hex value
			if (colorRGB.Length > 2 && colorRGB.Substring(0, 2).ToLower() == hexnumber)
			{
				int colorTemp;
				if( Int32.TryParse( colorRGB.Substring(2), NumberStyles.HexNumber, null, out colorTemp ) )
				{
					color = colorTemp;
				}
			}
			else
			{
				color = System.Convert.ToInt32(colorRGB);
			}
			return color;
		}

		///
		///The "layer" has two places to save: "DisplayAttributes" or "Feature" in "LcCode".
		///
		internal static string ParseLayer(IList<XmlFeature> features)
		{
			XmlFeature fea = XmlUtils.SearchFeature(features, DisplayAttributesFeature);
			XmlProperty prop = null;
			if (fea != null)
			{
				prop = fea.GetProperty(LayerProperty);
				if (prop != null && prop.Value.Length > 0)
				{
					return prop.Value;
				}
			}

			// for support landxml 1.1
			fea = XmlUtils.SearchFeature(features,LineCodeFeature);
			if (fea == null)
			{
				fea	= XmlUtils.SearchFeature(features,AreaCodeFeature);
			}
			if (fea != null)
			{
				prop = fea.GetProperty(CodeGroupProperty);
				if (prop != null && prop.Value.Length > 0)
				{
					return prop.Value;
				}
			}
			return string.Empty;
		}

		#endregion

		#region overrides of System.Object

		///
		///Determine whether the object is equal to the supplied other object.
		///
		public override bool Equals(object obj)
		{
			// Types must match exactly, and equality rests on both name and official id. The hash
			// uses only the official id, which keeps equal objects with equal hashes.
			if (obj == null || GetType() != obj.GetType()) { return false; }
			XmlGeometry other = (XmlGeometry)obj;
			return string.Equals(m_Name, other.Name, StringComparison.Ordinal)
				&& string.Equals(m_OfficialId, other.OfficialId, StringComparison.Ordinal);
		}

		///
		///Return the hashcode of the object.
		///
		public override int GetHashCode()
		{
			if (m_OfficialId != null)
			{
				return m_OfficialId.GetHashCode();
			}
			return base.GetHashCode();
		}

		#endregion

		#endregion
	}
}
