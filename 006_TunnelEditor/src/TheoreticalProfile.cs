/*
 * Models a named profile shape as a list of editable segments, with a description and a visibility
 * flag. Its geometry converts to and from the XML TunnelCoordGeom element, and its name and
 * visibility convert to and from a property Feature, so a full load needs both FromTunnelCoordGeom
 * and FromFeature. As a canvas item it draws and measures its segments only while shown. Copies
 * are deep for segments, and sorting goes by name.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

using ZENLARIX;
using ZENLARIX.Forms;
using ZENLARIX.Geometry;

using TunnelEditor.Xml;
using static TunnelEditor.Xml.Types;

using D2F;
using TunnelEditor.Model;

namespace TunnelEditor
{
    [Serializable]
    public class TheoreticalProfile : IName, ICanvasItem, ICloneable, IComparable<TheoreticalProfile>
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

        private string _description;
        [XmlAttribute("description")]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Profiles start visible; FromFeature turns this off only for an explicit NO.
        /// </summary>
        private bool _show = true;
        [XmlAttribute("show")]
        public bool Show
        {
            get
            {
                return _show;
            }
            set
            {
                _show = value;
            }
        }

        private SegmentCollection _segmentCollection = new SegmentCollection();
        [XmlElement("Segment")]
        public SegmentCollection SegmentCollection
        {
            get
            {
                return _segmentCollection;
            }
            set
            {
                _segmentCollection = value;
            }
        }

        public TheoreticalProfile()
        {
        }

        public TheoreticalProfile(TheoreticalProfile other)
        {
            // Null or empty strings are not copied and stay null in the new profile.
            if (!string.IsNullOrEmpty(other.Name))
            {
                _name = (string)other.Name.Clone();
            }
            if (!string.IsNullOrEmpty(other.Description))
            {
                _description = (string)other.Description.Clone();
            }

            _show = other.Show;

            // Segments are cloned one by one, so editing the copy leaves the source's geometry
            // untouched.
            foreach (MutatableSegment segment in other.SegmentCollection)
            {
                SegmentCollection.Add((MutatableSegment)segment.Clone());
            }
        }

        public void FromTunnelCoordGeom(Xml.TunnelCoordGeom xmlCoordGeom)
        {
            // Only the name is taken; the element's Description is not read into this profile.
            Name = xmlCoordGeom.Name;

            MutatableSegment segment;
            // Segments are appended, so calling this on a profile that already has segments adds
            // to them.
            foreach (XmlSegment xmlSegment in xmlCoordGeom.SegmentCollection)
            {
                segment = new MutatableSegment(xmlSegment.ToSegment());
                this.SegmentCollection.Add(segment);
            }
        }

        public TunnelCoordGeom ToTunnelCoordGeom()
        {
            TunnelCoordGeom result = new TunnelCoordGeom();
            result.Name = this.Name;

            XmlSegment xmlSegment;
            foreach (ISegmentRowBinging segment in SegmentCollection)
            {
                
                // End segments are left out of the XML geometry, so a profile read back with
                // FromTunnelCoordGeom has no End entry unless one is added elsewhere.
                if (segment.SegmentType != Segment.SegmentTypes.End)
                {
                    xmlSegment = segment.ToXmlSegment();
                    result.SegmentCollection.Add(xmlSegment);
                }
                
            }

            return result;
        }

        public void FromFeature(Feature xmlFeature)
        {
            Property showProperty = xmlFeature.GetProperty(Xml.Types.Features.ProfileProperties.Show.ToString());
            // Case-insensitive test: "NO" or "no" gives false; any other value, null included,
            // gives true.
            Show = (string.Compare(showProperty.Value, "NO", true) == 0) ? false : true;

            Property nameProperty = xmlFeature.GetProperty(Xml.Types.Features.ProfileProperties.ProfileName.ToString());
            // An empty or missing name value keeps the current Name.
            if (!string.IsNullOrEmpty(nameProperty.Value))
            {
                Name = nameProperty.Value;
            }
        }

        public Feature ToFeature()
        {
            Feature result = new Feature("RR Tunnel Profile");

            result.PropertyCollection.Add(
                new Property(Xml.Types.Features.ProfileProperties.ProfileName.ToString(), this.Name));

            result.PropertyCollection.Add(
                new Property(Xml.Types.Features.ProfileProperties.Show.ToString(), (this.Show) ? "YES" : "NO"));

            return result;
        }

        public override string ToString()
        {
            // A null name gives an empty string.
            return _name ?? string.Empty;
        }

        public RectangleF BoundingBox()
        {
            RectangleF boundingBox = RectangleF.Empty;

            // A hidden profile, or one with no segments, returns RectangleF.Empty.
            if (Show && SegmentCollection.Count > 0)
            {
                bool first = true;
                foreach (MutatableSegment segment in SegmentCollection)
                {
                    // The first box is taken as it is instead of being united with Empty, because
                    // a union with the empty rectangle at (0,0) would stretch the bounds to the
                    // origin.
                    boundingBox = first ? segment.BoundingBox() : RectangleF.Union(boundingBox, segment.BoundingBox());
                    first = false;
                }
            }

            return boundingBox;
        }

        public void Draw(Graphics g, Canvas canvas)
        {
            // Hidden profiles draw nothing, which matches the empty box that BoundingBox returns
            // for them.
            if (Show)
            {
                foreach (MutatableSegment segment in SegmentCollection)
                {
                    segment.Draw(g, canvas);
                }
            }
        }

        #region ICloneable Members

        public object Clone()
        {
            return new TheoreticalProfile(this);
        }

        #endregion

        #region IComparable<TheoreticalProfile> Members

        public int CompareTo(TheoreticalProfile other)
        {
            // A null Name sorts before any other name.
            return string.Compare(this.Name, other.Name);
        }

        #endregion
    }
}
