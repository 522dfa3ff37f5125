namespace ZENLARIX.LandXml
{
	using System;
	using System.Xml;

	///
	///Represents a node in the LandXML document.
	///
	public abstract partial class XmlElement : ICloneable
	{
		///
		///Indicates how XML is to be output by the Write method.
		///
		public enum WriteMethod
		{
			///
			/// Specifies a combination of attributes and sub-elements
			/// suitable for opening in HexSW.
			///
			ExportXml,

			///
			/// Specifies using instance members as element attributes and
			/// sub-elements.
			///
			SaveXml,

			///
			/// Specifies plain LandXML 1.0 output, restricted to the layers chosen
			/// for export.
			///
			LANDXML_1_0
		}

		///
		///Convert double to a string rounded at 6 decimal places.
		///
		///
		///To avoid the floating point bug that causes 3.140000001 to
		///become a written text as "3.1400000001".
		///
		public static string ToString(double value)
		{
			// Rounds to 6 decimal places before formatting, so 3.1400000001 is written as "3.14".
			// XmlConvert gives invariant-culture text, so the output never depends on the machine
			// locale.
			return XmlConvert.ToString(Math.Round(value, 6));
		}

		#region Other members

		protected XmlElement m_Parent;
		protected int        m_LineNumber;
		protected int        m_LinePosition;

		///
		///The element name.
		///
		public abstract string Tag
		{
			get;
		}

		///
		///Create a copy of this object.
		///
		public abstract object Clone ();

		///
		///The parent of this node.
		///
		public XmlElement Parent
		{
			get
			{
				return m_Parent;
			}
			set
			{
				m_Parent = value;
			}
		}

		///
		///Get/Set the line where an xml element begins at.
		///
		///Valid only if the reader implements IXmlLineInfo.
		///
		public int LineNumber
		{
			get
			{
				return m_LineNumber;
			}
			set
			{
				m_LineNumber = value;
			}
		}

		///
		///Get/Set the line position where an xml element begins at.
		///
		///Valid only if the reader implements IXmlLineInfo.
		///
		public int LinePosition
		{
			get
			{
				return m_LinePosition;
			}
			set
			{
				m_LinePosition = value;
			}
		}

		///
		///Construct a default instance.
		///
		protected XmlElement()
		{
			// do nothing
			m_Parent = null;
		}

		/// <summary>
		/// Copies only the source position. The parent is not copied, so a clone starts with no
		/// parent until one is assigned.
		/// </summary>
		protected XmlElement(XmlElement other)
		{
			m_LineNumber   = other.LineNumber;
			m_LinePosition = other.LinePosition;
		}

		///
		///Read the element from the xml stream.
		///
		public virtual void Read (XmlReader oNode)
		{
			// Assumes the reader implements IXmlLineInfo. With any other reader the cast yields
			// null and the next line throws.
			IXmlLineInfo info = oNode as IXmlLineInfo;
			m_LineNumber = info.LineNumber;
			m_LinePosition = info.LinePosition;
		}

		#endregion
	}
}
