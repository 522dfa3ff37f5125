namespace Viewer
{
    using System;
    using System.Windows.Forms;

    using D2F;

    using ZENLARIX.LandXml;

    /// <summary>
    /// Rails job
    /// </summary>
    public sealed class RailJob: RoadStrLnJob
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RailJob"/> class.
        /// </summary>
        public RailJob()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RailJob"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public RailJob(JobBase other)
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
                return JobType.Rail;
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
            return this.LayerCollection.AddNew(new RailLayer());
        }

        /// <summary>
        /// Handles the <see cref="JobBase.Parsed"/> event.
        /// </summary>
        public override void OnParsed()
        {
            // The base class builds the layers first, so every rail layer already has its
            // centerline here.
            this.CreateLayers<RailLayer>();

            // The loop runs backwards because cross-section layers are appended to the collection
            // inside it. Those appended layers are plain LayerBase objects, so they fail the
            // RailLayer cast and are skipped.
            for (int i = this.LayerCollection.Count - 1; i >= 0; i--)
            {
                RailLayer layer = this.LayerCollection[i] as RailLayer;
                if (layer != null)
                {
                    // Add Crosssections
                    if (layer.Centerline != null && layer.Centerline.CrossSects != null)
                    {
                       ZENLARIX.LandXml.XmlAlignment alignment = layer.Centerline;
                        // Cross sections are computed before their layer names are listed;
                        // GenerateCrossSections depends on that result.
                        alignment.ComputeCrossSection();
                        foreach (string layerName in alignment.CrossSects.LayerNameCollection)
                        {
                            // A new layer is added for each cross-section layer name, all based on
                            // the name "<layer>_Rails"; AddNew numbers the later ones
                            // ("<layer>_Rails1", ...), so the names stay unique.
                            ILayer newLayer = this.LayerCollection.AddNew(new LayerBase(layer.Name + "_Rails"));
                            foreach (XmlGeometry geo in alignment.CrossSects.GenerateCrossSections(layerName))
                            {
                                newLayer.GeometryCollection.Add(geo);
                            }
                        }
                    }

                    // Only the four alignments a rail layer refers to remain enabled; all others
                    // in the layer are disabled, so an export drops them.
                    foreach (ZENLARIX.LandXml.XmlAlignment alig in layer.GeometryCollection.Gets<ZENLARIX.LandXml.XmlAlignment>())
                    {
                        if (layer.Centerline == alig ||
                            layer.ChainageCenterline == alig ||
                            layer.Rail1 == alig ||
                            layer.Rail2 == alig)
                        {
                            alig.IsEnable = true;
                        }
                        else
                        {
                            alig.IsEnable = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="JobBase.Saving"/> event.
        /// </summary>
        /// <param name="modifications">The modifications.</param>
        /// <returns></returns>
        protected override Boolean OnSaving(ModificationsBag modifications)
        {
            return this.UpdateLayers<RailLayer>(modifications, XmlElement.WriteMethod.SaveXml);
        }

        /// <summary>
        /// Handles the <see cref="JobBase.Exporting"/> event.
        /// </summary>
        /// <param name="modifications">The modifications.</param>
        /// <returns></returns>
        protected override Boolean OnExporting(ModificationsBag modifications)
        {
            // Export is refused with a warning when no rail layer has a centerline, and in that
            // case nothing is written.
            Boolean any = false;
            foreach (RailLayer layer in this.LayerCollection.Gets<RailLayer>())
            {
                if (layer.Centerline != null)
                {
                    any = true;
                    break;
                }
            }

            if (!any)
            {
                MessageBox.Show(D2F.Viewer.MsgLayerNoRailToExport, D2F.Common.ErrAttention, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            
            return this.UpdateLayers<RailLayer>(modifications, XmlElement.WriteMethod.ExportXml);
        }

        /// <summary>
        /// Sets the alignments colors.
        /// </summary>
        /// <param name="layer">The layer.</param>
        protected override void SetAlignmentsColors(ILayer layer)
        {
            // The base call sets the enabled/disabled colours and the centerline colour; the
            // rail-specific colours set below override them.
            base.SetAlignmentsColors(layer);

            RailLayer railLayer = layer as RailLayer;
            if (railLayer == null)
            {
                return;
            }

            if (railLayer.ChainageCenterline != null)
            {
                railLayer.ChainageCenterline.LGOColor = 9;
            }

            if (railLayer.Rail1 != null)
            {
                railLayer.Rail1.LGOColor = 14;
            }

            if (railLayer.Rail2 != null)
            {
                railLayer.Rail2.LGOColor = 14;
            }
        }
        #endregion        
    }
}
