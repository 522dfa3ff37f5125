using System;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;

using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
    #region Class.XmlFeature

    /// <summary>
    /// This class represents user-defined feature code strings that are used in
    /// Landescape to resolve specific AceTunnel 3D solids. The Xml is a really
    /// a "wrapper" around an AceTunnel .car file, or a Landescape
    /// ".ffs" - "Feature Feature String" file. Since the Feature Feature
    /// String file is currently a binary format, using XML for ".ffs" files
    /// makes perfect sense.
    /// </summary>
    [DebuggerDisplay("Code {Code}")]
    public sealed class XmlFeature : XmlElement, IEquatable<XmlFeature>
    {
        #region Methods

        #region U-T-Ors

        public const string FeatureTag = "Feature";

        public const string CodeAttr = "code";

        #endregion

        #region Overriden methods

        /// <summary>
        /// The tag name for Landescape feature code element
        /// is "Feature".
        /// </summary>
        public override string Tag
        {
            get { return FeatureTag; }
        }

        #endregion

        #endregion

        #region Members

        private string m_Code;
        private string m_Text;
        private List<XmlProperty> _propertyCollection = new List<XmlProperty>();
        private List<XmlFeature> _featureCollection = new List<XmlFeature>();
 
        #region Properties

        public string Code
        {
            get { return m_Code; }
            set { m_Code = value; }
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public List<XmlProperty> XmlPropertyCollection
        {
            get { return _propertyCollection; }
            set { _propertyCollection = value; }
        }

        public List<XmlFeature> XmlFeatureCollection
        {
            get { return _featureCollection; }
            set { _featureCollection = value; }
        }

        #endregion

        #endregion

        #region Constructors

        public XmlFeature() : base() { }

        public XmlFeature(string code) : this()
        {
            // A null code leaves m_Code null, and Write then emits nothing for this feature.
            if (code != null) m_Code = (string)code.Clone();
        }

        public XmlFeature(string code, XmlElement parent) : this()
        {
            m_Parent = parent;
            if (code != null) m_Code = (string)code.Clone();
        }

        public XmlFeature(XmlReader oNode) : this()
        {
            Read(oNode);
        }

        public XmlFeature(XmlFeature other) : base(other)
        {
            if (other.Code != null) m_Code = (string)other.Code.Clone();
            if (other.Text != null) m_Text = (string)other.Text.Clone();

            foreach (XmlProperty p in other.XmlPropertyCollection)
                _propertyCollection.Add((XmlProperty)p.Clone());

            // Child features are shared with the source, not cloned, so changing a child in a copy
            // also changes it in the original. Properties, in contrast, are cloned.
            foreach (XmlFeature f in other.XmlFeatureCollection)
                _featureCollection.Add(f);
        }

        public XmlFeature(XmlFeature other, XmlElement parent) : this(other)
        {
            // Set after this(other) so that the given parent replaces whatever the base copy
            // brought over.
            Parent = parent;
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            return new XmlFeature(this);
        }

        public override void Read(XmlReader oNode)
        {
            base.Read(oNode);
            // A Feature without any attributes keeps its previous code.
            if (oNode.HasAttributes)
                m_Code = oNode.GetAttribute(XmlFeature.CodeAttr);

            if (oNode.IsEmptyElement) return;

            // the <Feature> element may have text coordinates
            if (oNode.HasValue)
            {
                foreach (char c in oNode.ReadString().Trim())
                {
                    if (!Char.IsControl(c)) m_Text += c;
                }
            }

            // The loop stops at the first end element after this node, which is expected to be
            // </Feature>; nested Property and Feature readers must consume their own end tags.
            while (oNode.Read() && oNode.NodeType != XmlNodeType.EndElement)
            {
                if (oNode.Name == "Property")
                {
                    XmlProperty val = new XmlProperty(oNode);
                    val.Parent = this;
                    _propertyCollection.Add(val);
                }
                else if (oNode.Name == FeatureTag)
                {
                    XmlFeature val = new XmlFeature(oNode);
                    val.Parent = this;
                    _featureCollection.Add(val);
                }
                else if (oNode.NodeType == XmlNodeType.Text)
                {
                    // we assume only one text section, but just in case...
                    foreach (char c in oNode.Value.Trim())
                    {
                        if (!Char.IsControl(c)) m_Text += c;
                    }
                }
            }
        }

        public override void Write(XmlWriter writer, WriteMethod method)
        {
            // A feature with no code is skipped in full, including its properties and child
            // features.
            if (string.IsNullOrEmpty(m_Code)) return;

            writer.WriteStartElement(FeatureTag);
            writer.WriteStartAttribute(CodeAttr, null);

            writer.WriteString(m_Code);
            writer.WriteEndAttribute();
            // The text goes straight after the code attribute, before any child Property or
            // Feature elements.
            writer.WriteString(m_Text);

            // write out the <Property> blocks...
            foreach (XmlProperty p in _propertyCollection)
                p.Write(writer, method);

            // write out the <Feature> blocks...
            foreach (XmlFeature f in _featureCollection)
                f.Write(writer, method);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the feature code.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return m_Code;
        }

        /// <summary>
        /// Adds the specified Property to the collection of properties
        /// within the Feature block.
        /// </summary>
        /// <param name="property">The Property to add.</param>
        /// <returns>The last XmlProperty added to the Feature.</returns>
        public XmlProperty AddProperty(XmlProperty property)
        {
            if (property == null) return null;

            _propertyCollection.Add(property);
            return property;
        }

        public XmlFeature AddFeature(XmlFeature feature)
        {
            if (feature == null) return null;

            _featureCollection.Add(feature);
            return feature;
        }

        public XmlProperty GetProperty(string propertyName)
        {
            return XmlUtils.SearchProperty(_propertyCollection, propertyName);
        }

        #region IEquatable<XmlFeature>

        public bool Equals(XmlFeature other)
        {
            // Two features are equal only when both have the same non-empty code; text, properties
            // and children are ignored. A feature with no code equals nothing, itself included.
            return other != null && !string.IsNullOrEmpty(m_Code) && m_Code.Equals(other.Code);
        }

        #endregion

        #endregion
    }

    #endregion
}
