/*
 * A road layer that also tracks a chainage centerline and two rail alignments. After import,
 * SearchRails picks the chainage centerline from the excluded alignments and takes the first two
 * other non-centerline alignments as rails. On export, both centerlines and, when both are set,
 * the rails are put back into the geometry collection, and the centerlines are marked excluded
 * before the base class builds the output. The names of the two vertices of the centerline's first
 * cross-section layer are then appended to the stringline list, and names of alignments that are
 * neither rails nor excluded are removed. Layer-changed notifications are suspended around each of
 * these paths and resumed before every return.
 */
using System;
using ZENLARIX;
using ZENLARIX.LandXml;
using ZENLARIX.Hexagon;


namespace Viewer
{
    public sealed class RailLayer : RoadLayer
    {
        private XmlAlignment _ChainageCenterline;
        private XmlAlignment _Rail1;
        private XmlAlignment _Rail2;

        public RailLayer() : base() { }

        /// <summary>
        /// Null is accepted and enables nothing, but OnLayerChanged is still raised.
        /// </summary>
        public XmlAlignment ChainageCenterline
        {
            get { return _ChainageCenterline;}
            set 
            { 
                _ChainageCenterline = value;
                if (_ChainageCenterline != null)
                    _ChainageCenterline.IsEnable = true;
                OnLayerChanged();
            }
        }

        public XmlAlignment Rail1
        {
            get { return _Rail1; }
            set 
            { 
                _Rail1 = value;
                if (_Rail1 != null)
                    _Rail1.IsEnable = true;
                OnLayerChanged();
            }
        }

        public XmlAlignment Rail2
        {
            get { return _Rail2; }
            set 
            { 
                _Rail2 = value;
                if (_Rail2 != null)
                    _Rail2.IsEnable = true;
                OnLayerChanged();
            }
        }

        public override void FromXml(XmlFeature feature, XmlGeometryCollection geometryCollection)
        {
            base.FromXml(feature, geometryCollection);
            // An unnamed layer gets no rails and no chainage centerline.
            if (string.IsNullOrEmpty(Name)) return;
            SearchRails();
        }

        public override void FromHexagon(HexagonLandXMLAlignmentsRRStringLineLayer l, XmlGeometryCollection geometryCollection)
        {
            base.FromHexagon(l, geometryCollection);
            if (string.IsNullOrEmpty(Name)) return;
            SearchRails();
        }

        private void SearchRails()
        {
            // While suspended, the OnLayerChanged call in the ChainageCenterline setter is held
            // until ResumeLayerChanged.
            SuspendLayerChanged();
            if (Centerline != null)
            {
                ChainageCenterline = SearchChainageCenterline();
                // Rails are the first two alignments, in collection order, whose name differs from
                // the centerline and that are not excluded. Rails already set are kept, so only
                // empty slots fill. Example: alignments C (centerline), A, B, D with none excluded
                // give Rail1 A and Rail2 B.
                foreach (XmlAlignment xmlAlignment in GeometryCollection.Gets<XmlAlignment>())
                {
                    if (!string.Equals(xmlAlignment.Name, Centerline.Name, StringComparison.Ordinal) && !ExcludedCollection.Contains(xmlAlignment))
                    {
                        if (_Rail1 == null) _Rail1 = xmlAlignment;
                        else if (_Rail2 == null)
                        {
                            _Rail2 = xmlAlignment;
                            break;
                        }
                    }
                }
            }
            // Rails were written to the fields, bypassing their setters, so all four are enabled
            // explicitly here.
            if (ChainageCenterline != null)
                ChainageCenterline.IsEnable = true;
            if (Centerline != null)
                Centerline.IsEnable = true;
            if (Rail1 != null)
                Rail1.IsEnable = true;
            if (Rail2 != null)
                Rail2.IsEnable = true;
            ResumeLayerChanged();
        }

        public override XmlFeature ToXmlFeature()
        {
            SuspendLayerChanged();
            // The excluded set is rebuilt on every export, from the chainage centerline and the
            // centerline only.
            ExcludedCollection.Clear();
            if (_ChainageCenterline != null)
            {
                if (!GeometryCollection.Contains(_ChainageCenterline))
                    GeometryCollection.Add(_ChainageCenterline);
                ExcludedCollection.Add(_ChainageCenterline);
            }
            // Without a centerline the rails are not written and the base export is returned as
            // is.
            if (Centerline == null)
            {
                XmlFeature baseFeature = base.ToXmlFeature();
                ResumeLayerChanged();
                return baseFeature;
            }

            if (!GeometryCollection.Contains(Centerline))
                GeometryCollection.Add(Centerline);
            ExcludedCollection.Add(Centerline);
            // Rails are re-added only when both are set. Adding one marks the collection as
            // unsorted.
            if (_Rail1 != null && _Rail2 != null)
            {
                foreach (XmlAlignment xmlAlignment in new [] { _Rail1, _Rail2 })
                {
                    if (!GeometryCollection.Contains(xmlAlignment))
                    {
                        GeometryCollection.Add(xmlAlignment);
                        IsSorted = false;
                    }
                }
            }
            XmlFeature feature = base.ToXmlFeature();
            // The vertex names are appended only when the first chainage's first cross-section
            // layer has exactly two vertices. Example: text "C,R1,R2" with vertices L and R
            // becomes "C,R1,R2,L,R".
            if (Centerline.CrossSects != null)
            {
                if (Centerline.CrossSects.ChainageCollection.Count > 0)
                {
                    if (Centerline.CrossSects.ChainageCollection[0].CrLayerCollection.Count > 0)
                    {
                        if (Centerline.CrossSects.ChainageCollection[0].CrLayerCollection[0].CrVertexCollection.Count == 2)
                        {
                            feature.Text += string.Format(",{0},{1}", Centerline.CrossSects.ChainageCollection[0].CrLayerCollection[0].CrVertexCollection[0].Name, Centerline.CrossSects.ChainageCollection[0].CrLayerCollection[0].CrVertexCollection[1].Name);
                        }
                    }
                }
            }

            // Each unwanted alignment loses its first whole-entry match and one neighbouring
            // comma.
            string text = feature.Text;
            foreach (XmlAlignment xmlAlignment in GeometryCollection.Gets<XmlAlignment>())
            {
                if (IsUnwantedRailStringline(xmlAlignment))
                {
                    var name = xmlAlignment.Name;
                    // Only a whole comma-separated entry matches, compared ordinally.
                    var index = IndexOfStringline(text, name);
                    if (index >= 0)
                    {
                        var length = name.Length;
                        // Trace with text "A,B,C": "B" at 2 becomes index 1, length 2, giving
                        // "A,C"; "A" at 0 stays at 0 with length 2, giving "B,C"; "C" at 4 becomes
                        // 3 with length 2, giving "A,B".
                        if (index > 0)
                        {
                            index--;
                        }
                        if ((index + length) < text.Length)
                        {
                            length++;
                        }
                        text = text.Remove(index, length);
                    }
                }
            }
            feature.Text = text;
            ResumeLayerChanged();
            return feature;
        }

        /// <summary>
        /// Mirrors ToXmlFeature, but edits inclStringlines and builds the vertex-name suffix in a
        /// builder that stays empty when the checks fail.
        /// </summary>
        public override HexagonLandXMLAlignmentsRRStringLineLayer ToHexagon()
        {
            SuspendLayerChanged();
            ExcludedCollection.Clear();
            if (_ChainageCenterline != null)
            {
                if (!GeometryCollection.Contains(_ChainageCenterline))
                    GeometryCollection.Add(_ChainageCenterline);
                ExcludedCollection.Add(_ChainageCenterline);
            }
            if (Centerline == null)
            {
                HexagonLandXMLAlignmentsRRStringLineLayer baseLayer = base.ToHexagon();
                ResumeLayerChanged();
                return baseLayer;
            }

            if (!GeometryCollection.Contains(Centerline))
                GeometryCollection.Add(Centerline);
            ExcludedCollection.Add(Centerline);
            if (_Rail1 != null && _Rail2 != null)
            {
                foreach (XmlAlignment xmlAlignment in new[] { _Rail1, _Rail2 })
                {
                    if (!GeometryCollection.Contains(xmlAlignment))
                    {
                        GeometryCollection.Add(xmlAlignment);
                        IsSorted = false;
                    }
                }
            }
            HexagonLandXMLAlignmentsRRStringLineLayer layer = base.ToHexagon();
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            if (Centerline.CrossSects != null)
            {
                if (Centerline.CrossSects.ChainageCollection.Count > 0)
                {
                    if (Centerline.CrossSects.ChainageCollection[0].CrLayerCollection.Count > 0)
                    {
                        if (Centerline.CrossSects.ChainageCollection[0].CrLayerCollection[0].CrVertexCollection.Count == 2)
                        {
                            builder.AppendFormat(",{0},{1}", Centerline.CrossSects.ChainageCollection[0].CrLayerCollection[0].CrVertexCollection[0].Name, Centerline.CrossSects.ChainageCollection[0].CrLayerCollection[0].CrVertexCollection[1].Name);
                        }
                    }
                }
            }
            // String concatenation treats a null inclStringlines as empty, so text below is never
            // null.
            layer.inclStringlines += builder.ToString();

            string text = layer.inclStringlines;
            foreach (XmlAlignment xmlAlignment in GeometryCollection.Gets<XmlAlignment>())
            {
                if (IsUnwantedRailStringline(xmlAlignment))
                {
                    var name = xmlAlignment.Name;
                    var index = IndexOfStringline(text, name);
                    if (index >= 0)
                    {
                        var length = name.Length;
                        if (index > 0)
                        {
                            index--;
                        }
                        if ((index + length) < text.Length)
                        {
                            length++;
                        }
                        text = text.Remove(index, length);
                    }
                }
            }
            layer.inclStringlines = text;
            ResumeLayerChanged();
            return layer;
        }

        /// <summary>
        /// Finds the first ordinal occurrence of name that forms a whole entry, bounded by the
        /// string ends or commas. Example: in "AB,B", "B" at 1 is rejected because 'A' precedes it,
        /// and "B" at 3 is returned.
        /// </summary>
        private static int IndexOfStringline(string text, string name)
        {
            int index = text.IndexOf(name, StringComparison.Ordinal);
            while (index >= 0)
            {
                int end = index + name.Length;
                bool start = index == 0 || text[index - 1] == ',';
                bool stop = end == text.Length || text[end] == ',';
                if (start && stop)
                    return index;
                // The length guard ends the search once index has reached the end of the text.
                index = index < text.Length ? text.IndexOf(name, index + 1, StringComparison.Ordinal) : -1;
            }
            return -1;
        }

        /// <summary>
        /// Returns the first excluded alignment whose name differs from the centerline's, or null
        /// if there is none.
        /// </summary>
        private XmlAlignment SearchChainageCenterline()
        {
            XmlAlignment ret = null;
            foreach (XmlAlignment xmlAlignment in ExcludedCollection)
            {
                if (!string.Equals(Centerline.Name, xmlAlignment.Name, StringComparison.Ordinal))
                {
                    ret = xmlAlignment;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Rails are matched by ordinal name, excluded alignments by Contains; true means the name
        /// is stripped from the stringline list.
        /// </summary>
        private bool IsUnwantedRailStringline(XmlAlignment alg)
        {
            if (_Rail1 != null && string.Equals(_Rail1.Name, alg.Name, StringComparison.Ordinal))
            {
                return false;
            }
            if (_Rail2 != null && string.Equals(_Rail2.Name, alg.Name, StringComparison.Ordinal))
            {
                return false;
            }
            if (ExcludedCollection.Contains(alg))
            {
                return false;
            }
            return true;
        }
    }
}
