/*
 * Represents one LandXML alignment element and handles reading it, drawing it and writing it back.
 * Read fills the CoordGeom, profile, cross-section, tunnel-profile and feature collections from an
 * XmlReader. It then derives the bound rectangle, may build a profile from the 3D points of a lone
 * irregular line, turns an Enabled=False feature into IsEnable=false, and passes LGOColor down to
 * children. Write chooses Export, which skips disabled alignments and writes tunnel profiles only
 * when HexAlignment is set, or Save, which records the disabled state as a Viewer feature. A
 * lazily built polyline over the CoordGeom geometries backs cross-section placement, and equality,
 * hashing and ToString all go by Name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
    /// <summary>
    /// Serves as its own feature collection through FeatureCollection, and two alignments are equal
    /// when their Name values are equal.
    /// </summary>
    public sealed class XmlAlignment : XmlSegment, IFeatureCollection, IEquatable<XmlAlignment>
    {
        public const string AlignmentTag = "Alignment";
        /// <summary>
        /// Save writes a feature with this name carrying Enabled=False to mark a disabled
        /// alignment, and Read looks for that property on any feature; the comparison with
        /// ValueFalse is an exact, case-sensitive string match.
        /// </summary>
        public const string ViewerFeature = "Viewer";
        public const string EnabledProperty = "Enabled";
        public const string ValueFalse = "False";

        /// <summary>
        /// Created empty by the default constructor, and Read adds only CoordGeom elements that
        /// hold at least one geometry.
        /// </summary>
        XmlGeometryCollection _CoordGeomCollection;
        XmlGeometryCollection _ProfileCollection;
        /// <summary>
        /// Stays null unless Read meets a CrossSects element with at least one chainage; a later
        /// qualifying element replaces an earlier one.
        /// </summary>
        XmlCrossSects _CrossSects;
        /// <summary>
        /// Unlike cross sections, this is kept even when the parsed element is empty.
        /// </summary>
        XmlTunnelProfiles _TunnelProfiles;
        /// <summary>
        /// When set, Export writes the tunnel profiles, and WriteAlignmentTag copies the alignment
        /// name into it and into its display attributes.
        /// </summary>
        ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignment _HexAlignment;
        public override string Tag
        {
            get
            {
                return XmlAlignment.AlignmentTag;
            }
        }

        public XmlGeometryCollection CoordGeomCollection
        {
            get
            {
                return _CoordGeomCollection;
            }
        }

        public XmlGeometryCollection ProfileCollection
        {
            get
            {
                return _ProfileCollection;
            }
        }

        public XmlCrossSects CrossSects
        {
            get
            {
                return _CrossSects;
            }
        }

        public XmlTunnelProfiles TunnelProfiles
        {
            get
            {
                return _TunnelProfiles;
            }
            set
            {
                _TunnelProfiles = value;
            }
        }

        public ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignment HexAlignment
        {
            get
            {
                return _HexAlignment;
            }
            set
            {
                _HexAlignment = value;
            }
        }

        // Variable membre
        double _Length;

        // Garter membre
        public double Length
        {
            get
            {
                return _Length;
            }
        }

        /// <summary>
        /// Filled by Read from Feature children and by AddEnableProperty during Save.
        /// </summary>
        List<XmlFeature> _FeatureCollection = new List<XmlFeature>();
        public IList<XmlFeature> FeatureCollection
        {
            get
            {
                return _FeatureCollection;
            }
        }

        /// <summary>
        /// Takes the bound rectangle from the still-empty CoordGeom collection; Read assigns it
        /// again once the geometry has been parsed.
        /// </summary>
        public XmlAlignment()
            : base()
        {
            _CoordGeomCollection = new XmlGeometryCollection();
            _ProfileCollection = new XmlGeometryCollection();

            m_BoundRect = _CoordGeomCollection.BoundRect;
        }

        /// <summary>
        /// Chains to the default constructor first, so the collections exist before Read adds to
        /// them.
        /// </summary>
        public XmlAlignment(XmlReader oNode)
            :this()
        {
            Read(oNode);
        }

        /// <summary>
        /// Does not go through the default constructor, so a CoordGeom or profile collection that
        /// is null in the source stays null here. Each feature is copied with this alignment as its
        /// new parent, so the copies do not point back to the source.
        /// </summary>
        public XmlAlignment(XmlAlignment other)
            : base(other)
        {
            _Length = other._Length;

            if (other.CoordGeomCollection != null)
                _CoordGeomCollection = (XmlGeometryCollection)other.CoordGeomCollection.Clone();

            if (other.ProfileCollection != null)
                _ProfileCollection = (XmlGeometryCollection)other.ProfileCollection.Clone();

            foreach (XmlFeature feature in other.FeatureCollection)
            {
                _FeatureCollection.Add(new XmlFeature(feature, this));
            }

            if (other.CrossSects != null)
                _CrossSects = (XmlCrossSects)other.CrossSects.Clone();

            if (other.TunnelProfiles != null)
                _TunnelProfiles = (XmlTunnelProfiles)other.TunnelProfiles.Clone();
        }

        public override object Clone()
        {
            return new XmlAlignment(this);
        }

        /// <summary>
        /// The base class reads the shared attributes first. This method then reads the length and
        /// the child elements, and applies the post-processing steps in order: the bound rectangle
        /// and profile synthesis need the finished CoordGeoms, and the enable check needs the
        /// finished features.
        /// </summary>
        public override void Read(XmlReader oNode)
        {
            base.Read(oNode);

            string strValue;

            // Attributes
            if (oNode.HasAttributes)
            {
                // length
                strValue = oNode.GetAttribute(XmlSegment.LengthAttr);
                if (strValue != null)
                    _Length = XmlConvert.ToDouble(strValue);
            }

            // Element without children
            if (oNode.IsEmptyElement)
                return;

            // Examines the current node before advancing, and stops when Read returns false or the
            // reader reaches a node named like Tag, normally the closing Alignment tag. Each
            // recognised child is handed to its own constructor with the reader positioned on it.
            do
            {
                switch (oNode.Name)
                {
                    case XmlCoordGeom.CoordGeomTag:
                        XmlCoordGeom coordGeom = new XmlCoordGeom(oNode);
                        // A CoordGeom with no geometries is discarded, and so are the profile and
                        // cross-section elements checked below when they are empty.
                        if (coordGeom.GeometryCollection.Count > 0)
                        {
                            coordGeom.Parent = this;
                            _CoordGeomCollection.Add(coordGeom);
                        }
                        break;
                    case XmlProfile.ProfileTag:
                        XmlProfile profile = new XmlProfile(oNode);
                        if (profile.ProfAlignCollection.Count > 0)
                        {
                            profile.Parent = this;
                            _ProfileCollection.Add(profile);
                        }
                        break;
                    case XmlCrossSects.CrossSectsTag:
                        XmlCrossSects crossSects = new XmlCrossSects(oNode);
                        if (crossSects.ChainageCollection.Count > 0)
                        {
                            _CrossSects = crossSects;
                            _CrossSects.Parent = this;
                        }
                        break;
                    case XmlTunnelProfiles.TunnelProfilesTag:
                        XmlTunnelProfiles tunnelProfiles = new XmlTunnelProfiles(oNode);
                        _TunnelProfiles = tunnelProfiles;
                        tunnelProfiles.Parent = this;
                        break;
                    case XmlFeature.FeatureTag:
                        XmlFeature feature = new XmlFeature(oNode);
                        feature.Parent = this;
                        _FeatureCollection.Add(feature);
                        break;
                }
            }
            while (oNode.Read() && oNode.Name != this.Tag);

            // Refreshed here because the CoordGeoms were only added during the loop above.
            m_BoundRect = _CoordGeomCollection.BoundRect;

            // Generate profile with points along coordgeom
            if (_ProfileCollection.Count == 0 && _CoordGeomCollection.Count == 1)
            {
                // A profile is built only when none was read and there is exactly one CoordGeom
                // holding exactly one irregular line whose start and end points are both 3D.
                XmlCoordGeom cog = (XmlCoordGeom)_CoordGeomCollection[0];
                if (cog.GeometryCollection.Count == 1 && cog.GeometryCollection[0] is XmlIrregularLine)
                {
                    XmlIrregularLine line = (XmlIrregularLine)cog.GeometryCollection[0];
                    {
                        if (!line.Geometry.PointStart.Is2D &&
                                !line.Geometry.PointEnd.Is2D)
                        {
                            // Each PVI pairs a station with the point's Z value, and stations
                            // start at StaStart and grow by ClosestDistance between consecutive
                            // points. For example, with StaStart 100 and a step of 5 between two
                            // points with Z 10 and 12, the PVIs are (100, 10) and (105, 12).
                            XmlProfile profile = new XmlProfile();
                            profile.Parent = this;
                            XmlProfAlign profAlign = new XmlProfAlign();
                            profAlign.Parent = profile;
                            profile.ProfAlignCollection.Add(profAlign);
                            double dist = this.StaStart;
                            Point3D ptPrev = line.Geometry[0];
                            profAlign.PviCollection.Add(new XmlPVI(dist, ptPrev.Z));
                            for (int i = 1; i < line.Geometry.Count; i++)
                            {
                                Point3D pt = line.Geometry[i];
                                dist += ptPrev.ClosestDistance(pt, true);
                                profAlign.PviCollection.Add(new XmlPVI(dist, pt.Z));
                                ptPrev = pt;
                            }
                            _ProfileCollection.Add(profile);
                        }
                    }
                }
            }

            // Runs after the loop so that every parsed feature is available to it.
            ReadDisplayAttributes(_FeatureCollection);

            foreach (XmlFeature feature in _FeatureCollection)
            {
                // A single feature with Enabled=False is enough to disable the alignment, and
                // nothing in this loop sets IsEnable back to true.
                XmlProperty pE = XmlUtils.SearchProperty(feature.XmlPropertyCollection, EnabledProperty);
                if (pE != null && pE.Value == ValueFalse)
                    IsEnable = false;
            }

            // read lnangle and or GEODUCT :CODELC
            if (LGOColor != -1)
            {
                // A value of -1 leaves the children alone. Any other value is copied to each
                // CoordGeom and to each of its direct child segments.
                foreach (XmlCoordGeom oCoordGeom in _CoordGeomCollection)
                {
                    oCoordGeom.LGOColor = LGOColor;

                    foreach (XmlSegment oSegmentChild in oCoordGeom.GeometryCollection)
                    {
                        oSegmentChild.LGOColor = LGOColor;
                    }
                }
            }
        }

        /// <summary>
        /// ExportXml goes through Export, and every other method goes through Save.
        /// </summary>
        public override void Write(XmlWriter writer, WriteMethod method)
        {
            switch (method)
            {
                case WriteMethod.ExportXml:
                    this.Export(writer, method);
                    break;
                default:
                    this.Save(writer, method);
                    break;
            }
        }

        /// <summary>
        /// Writes only the opening Alignment element and its attributes, leaving the element open
        /// for the caller to close.
        /// </summary>
        public override void WriteHeader(XmlWriter writer, WriteMethod method)
        {
            WriteAlignmentTag(writer);
        }

        /// <summary>
        /// Sets prop.Segments.Visibility on the shared draw properties before drawing the children,
        /// so the Sta flag of the alignment settings decides whether child segments show stations.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, XmlDrawProperties prop)
        {
            if (!IsVisible)
                return;

            // Draw hide profile
            if ((prop.XmlAlignment.Visibility & DrawPropertySegment.VisibilityFlags.Sta) == DrawPropertySegment.VisibilityFlags.Sta)
                prop.Segments.Visibility = DrawPropertySegment.VisibilityFlags.Sta;
            else
                prop.Segments.Visibility = DrawPropertySegment.VisibilityFlags.None;

            // Enabled alignments use the pen for LGOColor, and disabled ones are drawn in dark
            // gray. In both cases the original pen color is restored afterwards, so later drawing
            // with the same prop is not affected.
            if (IsEnable)
            {
                Color oColorSave = prop.Pen.Color;
                prop.Pen.Color = prop.GetPen(LGOColor).Color;
                foreach (XmlCoordGeom oCoordGeom in _CoordGeomCollection)
                {
                    oCoordGeom.Draw(g, prop);
                }

                prop.Pen.Color = oColorSave;
            }
            else // draw grayscale
            {
                Color oColorSave = prop.Pen.Color;
                prop.Pen.Color = Color.DarkGray;
                foreach (XmlCoordGeom oCoordGeom in _CoordGeomCollection)
                {
                    oCoordGeom.Draw(g, prop);
                }
                
                prop.Pen.Color = oColorSave;
            }

            if (prop.XmlAlignment.Visibility != 0 && _CoordGeomCollection.Count > 0)
            {
                // Only the first CoordGeom places the name; nothing is drawn here when no CoordGeom
                // exists.
                XmlCoordGeom cog = (XmlCoordGeom)_CoordGeomCollection[0];
                // The cast throws if the first CoordGeom's geometry is not a Polyline.
                Polyline pl = (Polyline)cog.GetGeometry();

                // Draw name
                if ((prop.XmlAlignment.Visibility & DrawPropertySegment.VisibilityFlags.Name) == DrawPropertySegment.VisibilityFlags.Name)
                {
                    // StringAlignment.Far right-aligns the text at the anchor, so the name ends
                    // about 5 pixels right of and below the transformed start point.
                    int x = (int)prop.TransformX(pl.PointStart.X);
                    int y = (int)prop.TransformY(pl.PointStart.Y);
                    System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                    format.Alignment = StringAlignment.Far;
                    g.DrawString(Name, prop.Font, Brushes.Black, x + 5, y + 5, format);
                }

                // Draw start symbol for all coordGeom
                if ((prop.XmlAlignment.Visibility & DrawPropertySegment.VisibilityFlags.StartSymbol) == DrawPropertySegment.VisibilityFlags.StartSymbol)
                {
                    foreach (XmlCoordGeom coordGeom in _CoordGeomCollection)
                    {
                        Polyline plCoordGeom = coordGeom.GetGeometry() as Polyline;
                        // A start symbol is drawn at the start point of each segment of each
                        // CoordGeom, not just once per alignment.
                        foreach (ISegment seg in plCoordGeom)
                        {
                            int x = (int)prop.TransformX(seg.PointStart.X);
                            int y = (int)prop.TransformY(seg.PointStart.Y);
                            MakeIcons.DrawIcon(prop.XmlAlignment.SymbolStart, g, x, y, prop.Pen, null);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Builds a polyline with one entry per CoordGeom geometry and caches it in m_Geometry, so
        /// later calls return the same object until m_Geometry is cleared.
        /// </summary>
        public override IGeometry GetGeometry()
        {
            if (m_Geometry == null)
            {
                Polyline pl = new Polyline();
                foreach (XmlCoordGeom coordGeom in _CoordGeomCollection)
                {
                    pl.Add(coordGeom.GetGeometry() as ISegment);
                }
                m_Geometry = pl;
            }
            return m_Geometry;
        }

        /// <summary>
        /// Passes the dirty state down to each CoordGeom so that their cached geometry is also
        /// rebuilt.
        /// </summary>
        public override void SetDirty()
        {
            base.SetDirty();

            foreach (XmlCoordGeom coordGeom in _CoordGeomCollection)
            {
                coordGeom.SetDirty();
            }
        }

        /// <summary>
        /// A disabled alignment is left out of the export entirely. Tunnel profiles are written
        /// only when HexAlignment is also set.
        /// </summary>
        void Export(XmlWriter writer, WriteMethod method)
        {
            if (!IsEnable)
                return;

            WriteAlignmentTag(writer);

            if (_CoordGeomCollection != null)
                foreach (XmlCoordGeom coordGeom in _CoordGeomCollection)
                    coordGeom.Write(writer, method);

            if (_ProfileCollection != null)
                foreach (XmlProfile profile in _ProfileCollection)
                    profile.Write(writer, method);

            if (_CrossSects != null)
                _CrossSects.Write(writer, method);

            if ( _TunnelProfiles != null && _HexAlignment != null )
            {
                _TunnelProfiles.Write(writer, method);
            }

            foreach (XmlFeature feature in _FeatureCollection)
                feature.Write(writer, method);

            // Closes the element opened by WriteAlignmentTag.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Unlike Export, this writes disabled alignments and writes tunnel profiles whenever they
        /// exist.
        /// </summary>
        void Save(XmlWriter writer, WriteMethod method)
        {
            WriteAlignmentTag(writer);

            if (_CoordGeomCollection != null)
                foreach (XmlCoordGeom coordGeom in _CoordGeomCollection)
                    coordGeom.Write(writer, method);

            if (_ProfileCollection != null)
                foreach (XmlProfile profile in _ProfileCollection)
                    profile.Write(writer, method);

            if (_CrossSects != null)
                _CrossSects.Write(writer, method);

            if (_TunnelProfiles != null)
            {
                _TunnelProfiles.Write(writer, method);
            }

            // Must run before the feature loop so that the Viewer feature marking a disabled
            // alignment is written; the feature also remains in FeatureCollection afterwards.
            AddEnableProperty();
            foreach (XmlFeature feature in _FeatureCollection)
                feature.Write(writer, method);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Each optional attribute is skipped when the name is null or empty or when the number is
        /// NaN.
        /// </summary>
        void WriteAlignmentTag(XmlWriter writer)
        {
            writer.WriteStartElement(XmlAlignment.AlignmentTag);

            if (!String.IsNullOrEmpty(m_Name))
                writer.WriteAttributeString(XmlGeometry.NameAttr, m_Name);

            if (!Double.IsNaN(m_StaStart))
                writer.WriteAttributeString(XmlSegment.StaStartAttr, XmlElement.ToString(m_StaStart));

            if (!Double.IsNaN(_Length))
                writer.WriteAttributeString(XmlSegment.LengthAttr, XmlElement.ToString(_Length));

            if ( _HexAlignment != null )
            {
                // Keeps the Hexagon data's name in step with m_Name each time the header is
                // written.
                _HexAlignment.name = m_Name;
                if ( _HexAlignment.DisplayAttributes != null )
                    _HexAlignment.DisplayAttributes.lineName = m_Name;
            }
        }

        void AddEnableProperty()
        {
            if (!IsEnable)
            {
                XmlFeature feature = new XmlFeature(ViewerFeature, this);
                feature.AddProperty(new XmlProperty(EnabledProperty, ValueFalse));

                _FeatureCollection.Add(feature);
            }
        }

        /// <summary>
        /// Asks each CoordGeom for its nearest segment and keeps the one with the smallest absolute
        /// offset, returning the signed offset. With no candidates it returns null and sets
        /// offsetClosest to double.MaxValue.
        /// </summary>
        public XmlSegment FindNearest(out double offsetClosest, double x, double y)
        {
            XmlSegment segFound = null;
            offsetClosest = double.MaxValue;
            foreach (XmlCoordGeom coordGeom in _CoordGeomCollection)
            {
                double offset;
                XmlSegment seg = coordGeom.FindNearest(out offset, x, y);
                if (seg != null && Math.Abs(offset) < Math.Abs(offsetClosest))
                {
                    segFound = seg;
                    offsetClosest = offset;
                }
            }

            return segFound;
        }

        /// <summary>
        /// Does nothing without cross sections. For each chainage it finds the point and direction
        /// on the centerline polyline at that station, then sets each vertex's point at a right
        /// angle to the centerline, at a distance equal to the absolute offset.
        /// </summary>
        public void ComputeCrossSection()
        {
            if (_CrossSects == null)
                return;

            Polyline pl = (Polyline)(this.GetGeometry());

            foreach (CrChainage chainage in _CrossSects.ChainageCollection)
            {
                // The distance is measured from StaStart and capped at the polyline length. For
                // example, chainage 250 with StaStart 100 on a 120-long line gives a distance of
                // 120. A chainage below StaStart gives a negative distance, and if the direction
                // comes back NaN only a warning is traced.
                double dist = chainage.Chainage - this.StaStart;
                if (dist > pl.Length)
                    dist = pl.Length;
                double direction = pl.CalcDirectionAtDist(dist);
                if (!double.IsNaN(direction))
                {
                    Point3D pt = pl.ComputePointAlong(dist);

                    foreach (CrLayer layer in chainage.CrLayerCollection)
                    {
                        foreach (CrVertex vertex in layer.CrVertexCollection)
                        {
                            // The sign of the offset picks the side: -3 places the vertex 3 units
                            // along direction minus π/2, and +3 along direction plus π/2. An
                            // offset of zero takes the second branch.
                            if (vertex.Offset < 0)
                            {
                                // Compute point left of the coordGeom
                                vertex.Point = pt.ComputePoint(direction - Math.PI / 2, Math.Abs(vertex.Offset));
                            }
                            else
                            {
                                // Compute point right of the coordGeom
                                vertex.Point = pt.ComputePoint(direction + Math.PI / 2, vertex.Offset);
                            }
                        }
                    }
                }
                else
                    System.Diagnostics.Trace.TraceWarning("CrossSection chainage greater than centerline");
            }
        }

        /// <summary>
        /// Tunnel profiles take precedence over cross sections, and an empty collection is returned
        /// when neither is present.
        /// </summary>
        public XmlGeometryCollection GenerateCrossSections(string layerName)
        {
            XmlGeometryCollection geomCross = new XmlGeometryCollection();
            if (TunnelProfiles != null)
            {
                geomCross = TunnelProfiles.GenerateCrossSections(layerName, this);
            }
            else if (CrossSects != null)
            {
                geomCross = CrossSects.GenerateCrossSections(layerName);
            }
            return geomCross;
        }

        #region IEquatable<Alignment> Members

        /// <summary>
        /// Compares names only, so two alignments with different geometry but the same Name are
        /// equal.
        /// </summary>
        public bool Equals(XmlAlignment other)
        {
            if (other == null)
                return false;

            return this.Name.Equals(other.Name);
        }

        #endregion

        #region Object
        public override bool Equals(object obj)
        {
            XmlAlignment objAsPart = obj as XmlAlignment;
            return objAsPart != null && Equals(objAsPart);
        }
        
        /// <summary>
        /// Uses Name as well, so the hash code stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Name.GetHashCode();
        }

        public override string ToString()
        {
            return this.Name.ToString();
        }
        #endregion
    }
}
