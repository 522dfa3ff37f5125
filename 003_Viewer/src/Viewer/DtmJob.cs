/*
 * Turns a parsed terrain-model job into one layer per LandXML surface. Both constructors call
 * Setup, so a layer rename is always pushed back to its surface and recorded as a header change.
 * On export, the surface of each disabled layer is queued for removal.
 */
using System;
using ZENLARIX.LandXml;
using System.Diagnostics;
using System.Windows.Forms;
using ZENLARIX;

namespace Viewer
{
    public class DtmJob : JobBase
    {
        public DtmJob()
        {
            Setup();
        }

        public DtmJob(JobBase other)
            : base(other)
        {
            Setup();
        }

        private void Setup()
        {
            this.LayerCollection.LayerNameChanged += new EventHandler<ItemChangedEventArgs<ILayer, string>>(LayerCollection_LayerNameChanged);
        }

        public override JobType Type
        {
            get { return JobType.Dtm; }
        }

        /// <summary>
        /// Only layer creation happens here; the stopwatch times it, and the elapsed milliseconds
        /// go to the trace output.
        /// </summary>
        public override void OnParsed()
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            CreateLayers();

            Trace.WriteLine(string.Format("Dtm job parsed. Time elapsed: {0} ms.", stopWatch.Elapsed.TotalMilliseconds));
        }

        /// <summary>
        /// Each disabled layer contributes its first geometry, which for layers built by
        /// CreateLayers is its surface. The method always returns true.
        /// </summary>
        protected override bool OnExporting(ModificationsBag modifications)
        {
            foreach (ILayer layer in this.LayerCollection)
            {
                if (!layer.IsEnable)
                    modifications.RemoveElement(layer.GeometryCollection[0]);
            }
            return true;
        }

        private void CreateLayers()
        {
            ILayer targetLayer;
            // Each surface in each Surfaces group gets its own new layer, named after the surface
            // and holding only that surface.
            foreach (XmlSurfaces surfaces in this.GeometryCollection.Gets<XmlSurfaces>())
            {
                foreach (XmlSurface surface in surfaces.SurfaceCollection)
                {
                    targetLayer = this.LayerCollection.AddNew(new LayerBase(surface.Name));
                    targetLayer.GeometryCollection.Add(surface);
                }
            }
        }

        private void LayerCollection_LayerNameChanged(object sender, ItemChangedEventArgs<ILayer, string> e)
        {
            // The layer already carries the new name, so the surface is looked up by the old one;
            // if none is found, nothing changes.
            XmlSurface surface = e.Item.GeometryCollection.Find<XmlSurface>(e.OldValue);
            if (surface != null)
            {
                surface.Name = e.Item.Name;
                Modifications.ReplaceElementHeader(surface);
            }
        }
    }
}
