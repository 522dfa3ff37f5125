/*
 * Holds a named group of profiles plus its display and rotation settings, and carries them to and
 * from XML in two shapes: a LandXml Feature whose labelled properties FromFeature reads and
 * ToFeature writes, and a TunnelProfSurf that holds only name and description. The copy
 * constructor, which Clone calls, deep-copies the profiles and points each copy back at the new
 * layer. BoundingBox and Draw treat a hidden or profile-less layer as having nothing to show. Draw
 * also links consecutive profiles with connector lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using ZENLARIX.Forms;
using TunnelEditor.Xml;
using static TunnelEditor.Xml.Types;
using static TunnelEditor.Xml.Types.Features;

namespace TunnelEditor
{
    /// <summary>
    /// Layers are sorted and displayed by Name; a layer without a Name sorts first and shows as
    /// empty text.
    /// </summary>
    [Serializable]
    public class Layer : ICanvasItem, TunnelEditor.Model.IName, System.ICloneable, IComparable<Layer>
    {
        private string _name;

        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _description;

        [XmlAttribute("description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Starts true, so a layer read without a show value stays visible.
        /// </summary>
        private bool _show = true;

        [XmlAttribute("show")]
        public bool Show
        {
            get { return _show; }
            set { _show = value; }
        }

        private ProfileTypes _layerType;

        [XmlAttribute("profileType")]
        public ProfileTypes LayerType
        {
            get { return _layerType; }
            set { _layerType = value; }
        }

        private bool _rotate;

        [XmlAttribute("rotate")]
        public bool Rotate
        {
            get { return _rotate; }
            set { _rotate = value; }
        }

        private string _rotationTableName;

        [XmlAttribute("rotationTable")]
        public string RotationTableName
        {
            get { return _rotationTableName; }
            set { _rotationTableName = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a new layer can be drawn, measured or copied before any
        /// profile is added.
        /// </summary>
        private List<Profile> _profileCollection = new List<Profile>();

        [XmlElement(ElementName = "Profile")]
        public List<Profile> ProfileCollection
        {
            get { return _profileCollection; }
            set { _profileCollection = value; }
        }

        private DesignModel _parent;

        /// <summary>
        /// Ignored by the XmlSerializer, so a layer built by deserialization has no parent until
        /// one is assigned.
        /// </summary>
        [XmlIgnore]
        public DesignModel Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Parses the properties of a landXml Feature from internals proporties.
        /// </summary>
        /// <param name="xmlFeature">ByRef instance where the data will be parsed.</param>
        public void FromFeature(Feature xmlFeature)
        {
            Property property = new Property();

            // ... Value="SEC1A"
            property = xmlFeature.GetProperty(LayerProperties.LayerName.ToString());
            // Empty or missing values leave the current Name unchanged, and the same holds for
            // each property below.
            if (property != Property.Empty && !String.IsNullOrEmpty(property.Value))
            {
                Name = property.Value;
            }

            // ... Value="TUNNEL"
            property = xmlFeature.GetProperty(LayerProperties.ProfileType.ToString().ToLower());
            // GetProperty matches labels ignoring case, so lowering the label here does not change
            // which property is found.
            if (property != Property.Empty && !String.IsNullOrEmpty(property.Value))
            {
                // Enum.Parse is told to ignore case, so "TUNNEL" and "tunnel" give the same value;
                // a name that is not a ProfileTypes member throws ArgumentException out of this
                // method.
                LayerType = (ProfileTypes)Enum.Parse(typeof(ProfileTypes), property.Value, true);
            }

            // ... Value="No"
            property = xmlFeature.GetProperty(LayerProperties.Rotate.ToString());
            if (property != null && !String.IsNullOrEmpty(property.Value))
            {
                // Case-sensitive: only the exact text "YES" sets Rotate; "yes" or "Yes" give
                // false.
                Rotate = String.Compare(property.Value, "YES") == 0;
            }

            // ... Value="RT_SEC1B"
            property = xmlFeature.GetProperty(LayerProperties.RotationTable.ToString());
            if (property != Property.Empty && !String.IsNullOrEmpty(property.Value))
            {
                RotationTableName = property.Value;
            }

            // ... Value="YES"
            property = xmlFeature.GetProperty(LayerProperties.Show.ToString());
            if (property != null && !String.IsNullOrEmpty(property.Value))
            {
                // The reverse rule of Rotate: only "NO" in any case hides the layer, and every
                // other text, such as "N" or "false", leaves it shown.
                Show = String.Compare(property.Value, "NO", true) != 0;
            }
        }

        /// <summary>
        /// From LandXml conformant with the specification.
        /// </summary>
        /// <returns>The object representing the layer.</returns>
        public Feature ToFeature()
        {
            // Every layer is written under the same feature code, and Description is not part of
            // this shape.
            Feature feature = new Feature("RR Tunnel Layer");
            feature.PropertyCollection.Add(new Property(LayerProperties.LayerName.ToString(), Name));
            feature.PropertyCollection.Add(
                new Property(LayerProperties.ProfileType.ToString(),
                LayerType.ToString().ToLower()));
            // Writes "YES"/"NO", which FromFeature reads back to the same Rotate and Show values.
            feature.PropertyCollection.Add(new Property(LayerProperties.Rotate.ToString(), Rotate ? "YES" : "NO"));
            feature.PropertyCollection.Add(new Property(LayerProperties.Show.ToString(), Show ? "YES" : "NO"));

            //Sólo si se ha establecido una tabla de rotación.
            if (!String.IsNullOrEmpty(RotationTableName))
            {
                feature.PropertyCollection.Add(new Property(LayerProperties.RotationTable.ToString(), RotationTableName));
            }

            return feature;
        }

        /// <summary>
        /// Only name and description travel in this shape; profiles, flags and rotation table are
        /// left as they are.
        /// </summary>
        public void FromTunnelProfSurf(TunnelProfSurf xmlProfSurf)
        {
            Name = xmlProfSurf.Name;
            Description = xmlProfSurf.Description;
        }

        public TunnelProfSurf ToTunnelProfSurf()
        {
            return new TunnelProfSurf() { Name = Name, Description = Description };
        }

        #region Constructors.

        /// <summary>
        /// Only used by the serializer.
        /// </summary>
        protected Layer()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Layer"/> class.
        /// </summary>
        /// <param name="tunnelModel">Parent design model.</param>
        public Layer(DesignModel tunnelModel)
        {
            // The parent is set only by this constructor or the Parent setter.
            _parent = tunnelModel;
        }

        /// <summary>
        /// The copy gets no Parent. Each profile is cloned and re-parented to the copy, so editing
        /// the copy's profiles leaves the source layer unchanged.
        /// </summary>
        public Layer(Layer other)
        {
            if (!String.IsNullOrEmpty(other.Name))
            {
                Name = (String)other.Name.Clone();
            }
            if (!String.IsNullOrEmpty(other.Description))
            {
                Description = (String)other.Description.Clone();
            }
            Show = other.Show;
            LayerType = other.LayerType;
            Rotate = other.Rotate;
            if (!String.IsNullOrEmpty(other.RotationTableName))
            {
                RotationTableName = (String)other.RotationTableName.Clone();
            }
            foreach (Profile profile in other.ProfileCollection)
            {
                Profile _profile = (Profile)profile.Clone();
                _profile.Parent = this;
                ProfileCollection.Add(_profile);
            }
        }
        #endregion

        #region Overlayed properties
        public System.Drawing.RectangleF BoundingBox()
        {
            RectangleF boundingBox = System.Drawing.RectangleF.Empty;
            if (Show && ProfileCollection.Count > 0)
            {
                // Seeds the union with the first profile's box rather than RectangleF.Empty. A
                // union with Empty would stretch the box to the origin: a profile box at
                // (10,10,5,5) would become (0,0,15,15).
                boundingBox = ProfileCollection[0].BoundingBox();
                foreach (Profile profile in ProfileCollection)
                {
                    boundingBox = RectangleF.Union(boundingBox, profile.BoundingBox());
                }
            }
            return boundingBox;
        }

        public void Draw(Graphics g, Canvas canvas)
        {
            if (Show && ProfileCollection.Count > 0)
            {
                // Empty has Height 0, so the first profile only records its box and draws no
                // connector.
                RectangleF prevBBox = RectangleF.Empty;
                RectangleF curBBox;
                foreach (Profile profile in ProfileCollection)
                {
                    profile.Draw(g, canvas);
                    // Joins the previous profile's top-left to this one's top-left, and
                    // bottom-left to bottom-left. For a box with Left 0, Top 2, Bottom 5 followed
                    // by one with Left 10, Top 3, Bottom 6, the lines are (0,2)-(10,3) and
                    // (0,5)-(10,6). A profile whose box has zero height breaks the chain, and the
                    // next profile starts a new one.
                    if (prevBBox.Height > 0)
                    {
                        curBBox = profile.BoundingBox();
                        g.DrawLine(canvas.ItemsPen,
                            prevBBox.Left, prevBBox.Top, curBBox.Left, curBBox.Top);
                        g.DrawLine(canvas.ItemsPen,
                            prevBBox.Left, prevBBox.Bottom, curBBox.Left, curBBox.Bottom);
                        prevBBox = curBBox;
                    }
                    else
                    {
                        prevBBox = profile.BoundingBox();
                    }
                }
            }
        }
        #endregion

        #region Object overlayed methods.
        public object Clone()
        {
            return new Layer(this);
        }

        /// <summary>
        /// Uses culture-sensitive comparison, so ordering follows the current culture's rules
        /// rather than raw character codes.
        /// </summary>
        public int CompareTo(Layer other)
        {
            // A null Name sorts before any other name.
            return string.Compare(this.Name, other.Name);
        }

        public override string ToString()
        {
            // A null name, for example on a layer built by the serializer without a name, gives
            // an empty string.
            return Name ?? string.Empty;
        }
        #endregion
    }
}
