/*
 * Represents a label/value pair that is read from, and written as, attributes of a Property
 * element. The string constructor calls Clone on both arguments, so neither may be null. Read
 * replaces both fields from attributes, and Write emits nothing unless both are non-empty.
 */
using System;
using System.Xml;

namespace ZENLARIX.LandXml
{
	public sealed class XmlProperty : XmlElement, IEquatable<XmlProperty>
	{
		#region Constants
		public const string PropertyTag = "Property";

		public const string LabelAttr = "label";
		public const string ValueAttr = "value";
		#endregion

		#region Instance Variables
		private string m_Label;
		private string m_Value;
		#endregion

		#region Properties
		public override string Tag { get { return PropertyTag; } }

		public string Label
		{
			get { return m_Label; }
			set { m_Label = value; }
		}

		public string Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}
		#endregion

		#region Constructor
		public XmlProperty() : base() 
		{
		}

		public XmlProperty(string label, string value) : this()
		{
			m_Label = (string)label.Clone();
			m_Value = (string)value.Clone();
		}

		public XmlProperty(XmlReader oNode) : this()
		{
			Read(oNode);
		}

		public XmlProperty(XmlProperty other) : base(other)
		{
			if (other.Label != null) m_Label = (string)other.Label.Clone();
			if (other.Value != null) m_Value = (string)other.Value.Clone();
		}

		public override object Clone()
		{
			return new XmlProperty(this);
		}
		#endregion

		#region Methods
		public override void Read(XmlReader oNode)
		{
			base.Read(oNode);
			if (oNode.HasAttributes)
			{
				// GetAttribute returns null for an absent attribute, so a missing label or value
				// clears that field.
				m_Label = oNode.GetAttribute(LabelAttr);
				m_Value = oNode.GetAttribute(ValueAttr);
			}

			if (!oNode.IsEmptyElement)
			{
				// Only one Read is made, which moves past the start tag; any content beyond that
				// single node is left for the caller.
				oNode.Read();
			}
		}

		public override void Write(XmlWriter writer, WriteMethod method)
		{
			// A null or empty label or value skips the whole element instead of writing empty
			// attributes.
			if (string.IsNullOrEmpty(m_Label) || string.IsNullOrEmpty(m_Value)) return;

			writer.WriteStartElement(PropertyTag);
			writer.WriteStartAttribute(LabelAttr, null);
			writer.WriteString(m_Label);
			writer.WriteEndAttribute();
			writer.WriteStartAttribute(ValueAttr, null);
			writer.WriteString(m_Value);
			writer.WriteEndAttribute();
			writer.WriteEndElement();
		}

		public override string ToString()
		{
			return string.Format("Label: '{0}' Value: '{1}'", m_Label, m_Value);
		}

		public bool Equals(XmlProperty other)
		{
			// Equality requires this instance to have a non-empty label and value, so two
			// properties that both lack a label are unequal; once both own fields are set, a null
			// other throws NullReferenceException.
			return	!string.IsNullOrEmpty(m_Label)
				 && !string.IsNullOrEmpty(m_Value)
				 && m_Label.Equals(other.Label)
				 && m_Value.Equals(other.Value);
		}
		#endregion
	}
}
