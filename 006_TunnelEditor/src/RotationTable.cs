/*
 * Names a table of Rotation entries and moves it between XmlSerializer form, a nested Feature form
 * and deep copies. ToXmlFeature writes a name property plus one child feature per rotation, and
 * FromXmlFeature reads the same layout back. Equality and ordering both go by the name.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Xml.Serialization;

using ZENLARIX;
using ZENLARIX.Forms;

using TunnelEditor.Model;
using TunnelEditor.Xml;

namespace TunnelEditor
{
    [Serializable]
    [XmlRoot("RotationTable")]
    public class RotationTable : IName, ICloneable, IComparable<RotationTable>
    {
        private string _name;
        [XmlAttribute("name")]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Serialized as repeated Rotation elements directly under the table element, with no
        /// wrapper element.
        /// </summary>
        private List<Rotation> _rotationCollection = new List<Rotation>();
        [XmlElement(ElementName = "Rotation")]
        public List<Rotation> RotationCollection
        {
            get
            {
                return _rotationCollection;
            }
            set
            {
                _rotationCollection = value;
            }
        }

        public RotationTable()
        {
        }

        public RotationTable(string name)
            : this()
        {
            Name = name;
        }

        public RotationTable(RotationTable other)
            : this()
        {
            if (!string.IsNullOrEmpty(other.Name))
            {
                // Strings are immutable and Clone returns the same instance, so the name is
                // shared; a null or empty name leaves Name null.
                Name = (string)other.Name.Clone();
            }

            foreach (Rotation rotation in other.RotationCollection)
            {
                // Each rotation is cloned, so edits to the copy's entries do not reach the source
                // table.
                RotationCollection.Add((Rotation)rotation.Clone());
            }
        }

        public void FromXmlFeature(Feature feature)
        {
            Property property = feature.GetProperty(Xml.Types.Features.RotationTableProperties.name.ToString());
            // Compares references with Property.Empty: without a name property nothing is read,
            // child rotations included.
            if (property != Property.Empty)
            {
                Name = property.Value;

                // Rotations are appended to the current list, which is not cleared first, so
                // loading twice into one table gives duplicates.
                foreach (Feature rotationFeature in feature.GetFeatures("RR Tunnel Rotation"))
                {
                    Rotation rotation = new Rotation();
                    rotation.FromXmlFeature(rotationFeature);

                    RotationCollection.Add(rotation);
                }
            }
        }

        public Feature ToXmlFeature()
        {
            Feature result = new Feature("RR Tunnel Rotation Table");

            result.PropertyCollection.Add(new Property(Xml.Types.Features.RotationTableProperties.name.ToString(), Name));

            foreach (Rotation rotation in RotationCollection)
            {
                result.FeatureCollection.Add(rotation.ToXmlFeature());
            }

            return result;
        }

        public override string ToString()
        {
            // Returns an empty string when Name is null.
            return Name ?? string.Empty;
        }

        public override bool Equals(object obj)
        {
            RotationTable other = obj as RotationTable;
            // A null or empty name on the other table never counts as equal, even when this
            // table's Name is empty too.
            if (other == null || string.IsNullOrEmpty(other.Name))
            {
                return false;
            }

            // Ordinal, case-sensitive comparison: "A" and "a" are different tables.
            return string.Equals(this.Name, other.Name);
        }

        #region ICloneable Members

        public object Clone()
        {
            return new RotationTable(this);
        }

        #endregion

        #region IComparable<RotationTable> Members

        public int CompareTo(RotationTable other)
        {
            // Sorts by name with the current culture; a null Name sorts before any other name.
            return string.Compare(Name, other.Name);
        }

        #endregion
    }
}
