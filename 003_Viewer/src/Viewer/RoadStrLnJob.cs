/*
 * Runs a road string-line job. After parsing it groups the job's alignments into RoadLayer
 * objects, and on save or export it writes those layers back into the alignments metadata. Layers
 * come from an "RR Stringline Layers" feature, else from the Hexagon extension's string-line
 * layers, else from one default layer holding every alignment; a layer left without a centerline
 * gets its longest alignment. Writing goes to the Hexagon extension when HexagonExt is set and to
 * the feature otherwise, and export drops disabled layers and alignments. Drawing colours
 * alignments by enabled state and puts the selected layer last.
 */
namespace Viewer
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using D2F;

    using ZENLARIX.Diagnostic;
    using ZENLARIX.Hexagon;
    using ZENLARIX.LandXml;

    using XmlAlignment = ZENLARIX.LandXml.XmlAlignment;

    /// <summary>
    /// RoadStringLine
    /// </summary>
    public class RoadStrLnJob: JobBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadStrLnJob"/> class.
        /// </summary>
        public RoadStrLnJob()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoadStrLnJob"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public RoadStrLnJob(JobBase other)
            : base(other)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public override JobType Type
        {
            get
            {
                return JobType.RoadStrLn;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can create new layers.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can create new layers; otherwise, <c>false</c>.
        /// </value>
        public override bool CanCreateNewLayers
        {
            get
            {
                return true;
            }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Creates the new layer.
        /// </summary>
        /// <returns></returns>
        public override ILayer CreateNewLayer()
        {
            return this.LayerCollection.AddNew(new RoadLayer());
        }

        /// <summary>
        /// Handles the <see cref="JobBase.Parsed"/> event.
        /// </summary>
        public override void OnParsed()
        {
            // Plain RoadLayer objects are built here; derived jobs override this to build their
            // own layer type.
            this.CreateLayers<RoadLayer>();
        }

        /// <summary>
        /// Handles the <see cref="JobBase.Saving"/> event.
        /// </summary>
        /// <param name="modifications">The modifications.</param>
        /// <returns></returns>
        protected override Boolean OnSaving(ModificationsBag modifications)
        {
            return this.UpdateLayers<RoadLayer>(modifications, XmlElement.WriteMethod.SaveXml);
        }

        /// <summary>
        /// Handles the <see cref="JobBase.Exporting"/> event.
        /// </summary>
        /// <param name="modifications">The modifications.</param>
        /// <returns></returns>
        protected override Boolean OnExporting(ModificationsBag modifications)
        {
            // Export goes through the same writer as save, but ExportXml makes it filter layers
            // and remove disabled alignments.
            return this.UpdateLayers<RoadLayer>(modifications, XmlElement.WriteMethod.ExportXml);
        }

        /// <summary>
        /// Handles the <see cref="JobBase.Draw"/> event.
        /// </summary>
        /// <param name="g">The graphcis object for drawing.</param>
        /// <param name="properties">The <see cref="XmlDrawProperties"/>.</param>
        public override void Draw(Graphics g, XmlDrawProperties properties)
        {
            // Colours are refreshed only when the selected layer is a RoadLayer; otherwise the
            // alignments keep whatever colours they had.
            ILayer selected = this.LayerCollection.Selected;
            if (selected is RoadLayer)
            {
                this.SetAlignmentsColors(selected);
            }

            // The selected layer is skipped here and drawn after the rest, so it ends up on top.
            // With nothing selected, every layer is drawn in this loop.
            foreach (ILayer layer in this.LayerCollection)
            {
                if (layer != selected)
                {
                    layer.Draw(g, properties);
                }
            }

            if (selected != null)
            {
                selected.Draw(g, properties);
            }
        }

        /// <summary>
        /// Creates the layers.
        /// </summary>
        /// <typeparam name="T">Depend of DocumentType</typeparam>
        protected void CreateLayers<T>()
            where T : RoadLayer, new()
        {
            // Without an alignments tag nothing is created, and the default-centerline step below
            // is skipped as well.
            XmlAlignments alignmentsTag = this.GetAlignmentsTag();
            if (alignmentsTag == null)
            {
                return;
            }

            // IndexOf matches through XmlFeature's equality, so finding the feature depends on how
            // that type compares against a new feature built from this name.
            int index = alignmentsTag.FeatureCollection.IndexOf(new XmlFeature("RR Stringline Layers"));

            // Read layers
            if (index >= 0)
            {
                // Every alignment starts disabled. Only child features coded exactly "RR
                // Stringline Layer" become layers; other children are ignored.
                foreach (ZENLARIX.LandXml.XmlAlignment alig in alignmentsTag.AlignmentCollection)
                {
                    alig.IsEnable = false;
                }

                foreach (XmlFeature feature in alignmentsTag.FeatureCollection[index].XmlFeatureCollection)
                {
                    if (String.Equals(feature.Code, "RR Stringline Layer", StringComparison.Ordinal))
                    {
                        T layer = new T();
                        // The layer is built from its feature together with the job's geometry
                        // collection, which the parser filled with the alignments container and
                        // each alignment.
                        layer.FromXml(feature, this.GeometryCollection);

                        this.LayerCollection.AddNew(layer);
                    }
                }

                CheckAlignments(alignmentsTag);
            }
            else if (alignmentsTag.HeAlignments != null && alignmentsTag.HeAlignments.RRStringLineLayers != null)
            {
                // Used when the feature is absent but the Hexagon extension carries string-line
                // layers; alignments are disabled the same way first.
                foreach (ZENLARIX.LandXml.XmlAlignment alig in alignmentsTag.AlignmentCollection)
                {
                    alig.IsEnable = false;
                }

                foreach (var layerxml in alignmentsTag.HeAlignments.RRStringLineLayers)
                {
                    T layer = new T();
                    layer.FromHexagon(layerxml, this.GeometryCollection);

                    this.LayerCollection.AddNew(layer);
                }

                CheckAlignments(alignmentsTag);
            }
            else
            {
                // Create default layer
                T layer = new T();
                // In the default case alignments are not disabled. The single layer takes every
                // alignment of the tag and is named after the tag when the tag has a name.
                if (!String.IsNullOrEmpty(alignmentsTag.Name))
                {
                    layer.Name = alignmentsTag.Name;
                }

                this.CheckAlignments(alignmentsTag);
                foreach (XmlAlignment alig in alignmentsTag.AlignmentCollection)
                {
                    layer.GeometryCollection.Add(alig);
                }

                this.LayerCollection.AddNew(layer);
            }

            // DefaultCenterline: longest road
            foreach (RoadLayer layer in this.LayerCollection.Gets<RoadLayer>())
            {
                // Only layers that got no centerline from their source are filled in here.
                if (layer.Centerline == null)
                {
                    ZENLARIX.LandXml.XmlAlignment centerline = null;
                    Double longest = 0;
                    foreach (ZENLARIX.LandXml.XmlAlignment alig in layer.GeometryCollection.Gets<ZENLARIX.LandXml.XmlAlignment>())
                    {
                        // A strict greater-than keeps the first of equally long alignments and
                        // never picks one of zero length. Lengths 120, 300 and 300 give the first
                        // 300; a layer with no alignment of positive length keeps a null
                        // centerline.
                        if (alig.Length > longest)
                        {
                            longest = alig.Length;
                            centerline = alig;
                        }
                    }

                    layer.Centerline = centerline;
                }
            }
        }

        /// <summary>
        /// Updates the layers.
        /// </summary>
        /// <typeparam name="T">Depend of DocumentType</typeparam>
        /// <param name="modifications">The modifications.</param>
        /// <param name="method">The method..</param>
        protected Boolean UpdateLayers<T>(ModificationsBag modifications, XmlElement.WriteMethod method)
        where T : RoadLayer
        {
            // Without the alignments tag nothing is written and false is returned.
            XmlAlignments meta = this.GetAlignmentsTag();
            if (meta == null)
            {
                return false;
            }

            // When the Hexagon extension is present, layers go there instead of into the feature,
            // for saves and exports alike. Disabled alignments are queued for removal in both
            // cases.
            if (this.HexagonExt != null)
            {
                if (meta.HeAlignments == null)
                {
                    // Created on the first write with the tag's name and appended to the
                    // extension's Alignments array, keeping any entries already there.
                    meta.HeAlignments = new HexagonLandXMLAlignments();
                    meta.HeAlignments.name = meta.Name;
                    // Joined to the extension, which is what the save serializes.
                    this.HexagonExt.Alignments = new List<HexagonLandXMLAlignments>(this.HexagonExt.Alignments ?? new HexagonLandXMLAlignments[0]) { meta.HeAlignments }.ToArray();
                }

                // The whole layer list is replaced each time, so layers deleted from the job also
                // disappear from the extension.
                meta.HeAlignments.RRStringLineLayers = this.GetLayersHexagon<T>(method).ToArray();

                this.RemoveUnableAlignments(modifications);

                return true;
            }

            // An existing layers feature is emptied and marked replaced; a missing one is created
            // under the tag and marked added. Either way the bag records one change for it.
            XmlFeature feLayers = XmlUtils.SearchFeature(meta.FeatureCollection, "RR Stringline Layers");

            if (feLayers == null)
            {
                feLayers = new XmlFeature("RR Stringline Layers", meta);
                modifications.AddElement(meta, feLayers);
            }
            else
            {
                feLayers.XmlFeatureCollection.Clear();
                modifications.ReplaceElement(feLayers);
            }

            // A save writes every layer of type T, whatever its state; layers of other types are
            // skipped by the as-cast.
            if (method == XmlElement.WriteMethod.SaveXml)
            {
                for (int i = 0; i < this.LayerCollection.Count; i++)
                {
                    T layer = this.LayerCollection[i] as T;
                    if (layer != null)
                    {
                        XmlFeature fe = layer.ToXmlFeature();

                        feLayers.AddFeature(fe);
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.LayerCollection.Count; i++)
                {
                    T layer = this.LayerCollection[i] as T;
                    // Export keeps only enabled layers that hold geometry and whose feature has
                    // non-empty text.
                    if (layer != null &&
                        layer.IsEnable &&
                        layer.GeometryCollection.Count > 0)
                    {
                        XmlFeature fe = layer.ToXmlFeature();

                        if (!String.IsNullOrEmpty(fe.Text))
                        {
                            feLayers.AddFeature(fe);
                        }
                    }
                }

                // Disabled alignments are removed from the exported file, and the
                // DisabledAlignments property is stripped from each written layer feature.
                this.RemoveUnableAlignments(modifications);

                foreach (XmlFeature fe in feLayers.XmlFeatureCollection)
                {
                    XmlProperty property = fe.GetProperty("DisabledAlignments");
                    fe.XmlPropertyCollection.Remove(property);
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the layers hexagon.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="method">The method.</param>
        /// <returns>The list of <see cref="HexagonLandXMLAlignmentsRRStringLineLayer"/></returns>
        private List<HexagonLandXMLAlignmentsRRStringLineLayer> GetLayersHexagon<T>(XmlElement.WriteMethod method)
            where T : RoadLayer
        {
            // Filters as the feature path does, without the text check: every T layer on save,
            // only enabled non-empty ones on export.
            List<HexagonLandXMLAlignmentsRRStringLineLayer> layers = new List<HexagonLandXMLAlignmentsRRStringLineLayer>();

            if (method == XmlElement.WriteMethod.SaveXml)
            {
                for (int i = 0; i < this.LayerCollection.Count; i++)
                {
                    T layer = this.LayerCollection[i] as T;
                    if (layer != null)
                    {
                        layers.Add(layer.ToHexagon());
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.LayerCollection.Count; i++)
                {
                    T layer = this.LayerCollection[i] as T;
                    if (layer != null &&
                        layer.IsEnable &&
                        layer.GeometryCollection.Count > 0)
                    {
                        layers.Add(layer.ToHexagon());
                    }
                }
            }

            return layers;
        }

        /// <summary>
        /// Removes the unable alignments.
        /// </summary>
        protected void RemoveUnableAlignments(ModificationsBag modifications)
        {
            // Each disabled alignment is queued for removal in the modifications bag; the job's
            // geometry collection itself is not changed here.
            foreach (ZENLARIX.LandXml.XmlAlignment alig in this.GeometryCollection.Gets<ZENLARIX.LandXml.XmlAlignment>())
            {
                if (!alig.IsEnable)
                {
                    modifications.RemoveElement(alig);
                }
            }
        }

        /// <summary>
        /// Sets the alignments colors.
        /// </summary>
        /// <param name="layer">The layer.</param>
        protected virtual void SetAlignmentsColors(ILayer layer)
        {
            // Every alignment is reset first: enabled ones to -1, disabled ones to 0.
            foreach (ZENLARIX.LandXml.XmlAlignment alig in this.GeometryCollection.Gets<ZENLARIX.LandXml.XmlAlignment>())
            {
                if (alig.IsEnable)
                {
                    alig.LGOColor = -1;
                }
                else
                {
                    alig.LGOColor = 0;
                }
            }

            RoadLayer roadLayer = layer as RoadLayer;
            if (roadLayer == null)
            {
                return;
            }

            // Set after the reset so that the selected layer's centerline keeps its own colour.
            // RailJob's override calls this first and then colours its rails, for the same reason.
            if (roadLayer.Centerline != null)
            {
                roadLayer.Centerline.LGOColor = JobBase.CenterlineLGOColor;
            }
        }

        #endregion        
    }
}
