/*
 * Declares the XmlSerializer shapes for profile geometry and for simple label/value properties.
 * TunnelProfSurf wraps a TunnelCoordGeom, which holds a name, a description and an ordered list of
 * Line and Curve segments. Property is the label/value pair that features hold in their property
 * collections. The Tag constants are compile-time strings, so the attributes can use them as
 * element names.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using TunnelEditor.Xml;
using static TunnelEditor.Xml.Types;

namespace TunnelEditor.Xml
{
    [Serializable]
    [XmlRoot(ElementName = TunnelCoordGeom.Tag)]
    public class TunnelCoordGeom
    {
        /// <summary>
        /// Element name used both by this class's root attribute and by TunnelProfSurf's child
        /// element.
        /// </summary>
        public const string Tag = "TunnelCoordGeom";

        private string _Name;
        private string _Description;
        private List<XmlSegment> _SegmentCollection = new List<XmlSegment>();

        [XmlAttribute(DataType = "string", AttributeName = "name")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        [XmlAttribute(DataType = "string", AttributeName = "desc")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        /// <summary>
        /// Two XmlElement attributes on one list: each item is written as a Line or Curve element
        /// according to its runtime type, on reading the element name picks the type, and item
        /// order is kept.
        /// </summary>
        [XmlElement(ElementName = "Curve", Type = typeof(Curve))]
        [XmlElement(ElementName = "Line", Type = typeof(Line))]
        public List<XmlSegment> SegmentCollection
        {
            get
            {
                return _SegmentCollection;
            }
            set
            {
                _SegmentCollection = value;
            }
        }
    }

    /// <summary>
    /// Representation of a 'TunnelCoordGeom'-element used in .xml format.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = TunnelProfSurf.Tag)]
    public class TunnelProfSurf
    {
        public const string Tag = "TunnelProfSurf";
        private string _Name;
        private string _Description;
        /// <summary>
        /// Defaults to Proposed when the state attribute is absent.
        /// </summary>
        private Types.States _State = States.Proposed;
        /// <summary>
        /// Starts as an empty geometry object, so the property is not null even before
        /// deserialization fills it.
        /// </summary>
        private TunnelCoordGeom _TunnelCoordGeom = new TunnelCoordGeom();

        /// <summary>
        /// Name of the theoretical profile (platform outline)
        /// </summary>
        [XmlAttribute(DataType = "string", AttributeName = "name")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        /// <summary>
        /// Description of the theoretical profile (platform outline)
        /// </summary>
        [XmlAttribute(DataType = "string", AttributeName = "desc")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        [XmlAttribute(AttributeName = "state")]
        public Types.States State
        {
            get
            {
                return this._State;
            }
            set
            {
                this._State = value;
            }
        }

        [XmlElement(ElementName = TunnelCoordGeom.Tag)]
        public TunnelCoordGeom TunnelCoordGeom
        {
            get
            {
                return _TunnelCoordGeom;
            }
            set
            {
                _TunnelCoordGeom = value;
            }
        }
    }

    [Serializable]
    [XmlRoot(ElementName = Property.Tag)]
    public class Property
    {
        public const string Tag = "Property";
        public const string AttrLabel = "label";
        public const string AttrValue = "value";
        string _label;
        string _value;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances.
        /// </summary>
        public Property()
        {
        }

        public Property(string label, string value)
        {
            Label = label;
            Value = value;
        }

        [XmlAttribute(AttributeName = Property.AttrLabel)]
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        [XmlAttribute(AttributeName = Property.AttrValue)]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override string ToString()
        {
            // A null label or value becomes an empty string here, so Empty prints as "=".
            return _label + "=" + _value;
        }

        /// <summary>
        /// A single shared instance with null label and value. Callers test for it with !=, which
        /// compares references because Property defines no equality operator.
        /// </summary>
        public static readonly Property Empty = new Property();
    }
}
