using System;
using System.IO;
using ZENLARIX;
using ZENLARIX.LandXml;
using static ZENLARIX.Units;

namespace Formats {
	/// <summary>
    /// Provides a base implementation for LandXml exporters.  File creation and tracking
    /// are handled for the inherited class.
	/// </summary>
	public abstract class LandXmlExporter {
        bool _IsCanceled;
        int _GeometryCount;
        int _GeometriesRead;
        XmlSegment _CurrentSegment;
        double _StaStart;
        FileHelper _Files=new FileHelper();

		#region Properties from inherited class
		/// <summary>
		/// sets the destination folder to save the files
		/// </summary>
		public string Folder {
			get { return _Files.Folder; }
			set { _Files.Folder = value; }
		}
        /// <summary>
        /// contains the list of files created
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<string> FileCollection {
            get { return _Files.FilesCreated; }
        }
        /// <summary>
        /// deletes the files created, at the paths they were created at
        /// </summary>
        public void DeleteFiles() {
            _Files.DeleteAll();
        }
        #endregion
        #region Properties exposed to the inherited class
        /// <summary>
        /// Returns true once the export has been canceled
        /// </summary>
        public bool IsCanceled {
            get { return _IsCanceled; }
        }
        /// <summary>
        /// Returns the number of geometries in the collection to export
        /// </summary>
        public int GeometryCount {
            get { return _GeometryCount; }
        }
        /// <summary>
        /// Returns the number of geometries that have been processed
        /// </summary>
        public int GeometriesRead {
            get { return _GeometriesRead; }
        }
        /// <summary>
        /// Gets the file helper of the Exporter
        /// </summary>
        protected FileHelper Files {
            get { return _Files; }
        }
        /// <summary>
        /// Returns the current segment being processed
        /// </summary>
        protected XmlSegment CurrentSegment {
            get { return _CurrentSegment; }
        }
        /// <summary>
        /// Returns the current starting station of the segment
        /// </summary>
        protected double StaStart {
            get { return _StaStart; }
        }
        #endregion
        #region Overloadable methods
        /// <summary>
        /// Starts the export process.
        /// </summary>
        /// <remarks>calls GeometryProcessed event after each geometry processed</remarks>
        public virtual void Export(XmlGeometryCollection geometryCollection, LinearUnit units) {
            // The count covers every geometry, including non-alignments and hidden or disabled
            // alignments, so progress reaches GeometryCount when no cancel happens.
            _GeometryCount=geometryCollection.Count;
            _GeometriesRead=0;
            foreach (XmlGeometry geometry in geometryCollection) {
                // Cancellation is checked before each geometry and at alignment start and end, not
                // inside the nested loops.
                if (_IsCanceled)
                    break;
                XmlAlignment alignment = geometry as XmlAlignment;
                if ((alignment!=null)&&(alignment.IsEnable && alignment.IsVisible))
                    onAlignment(alignment);
                // Raised for every geometry, even skipped ones, and also for an alignment
                // interrupted by Cancel.
                OnGeometryProcessed();
            }
        }
        /// <summary>
        /// Cancels the export process
        /// </summary>
        public void Cancel() { _IsCanceled = true;  }
        #endregion
        #region Process current alignment
        protected virtual void onAlignment(XmlAlignment alignment) {
            if (_IsCanceled)
                return;
            // Station counting restarts at each alignment's start station.
            _StaStart=alignment.StaStart;
            foreach (XmlCoordGeom coordGeom in alignment.CoordGeomCollection)
                onCoordGeom(coordGeom);
            // Profiles and cross-sections do not move StaStart; during these callbacks it holds
            // the station at the end of the horizontal geometry.
            foreach (XmlProfile profile in alignment.ProfileCollection)
                onProfile(profile);
            if (alignment.CrossSects!=null)
                onCrossSects(alignment.CrossSects);
            // A canceled alignment gets no end callback, so subclasses must not rely on
            // onAlignmentEnd for cleanup.
            if (!_IsCanceled)
                onAlignmentEnd(alignment);
        }
        protected virtual void onAlignmentEnd(XmlAlignment alignment) {}
        #endregion
        #region Process current coordGeom
        protected virtual void onCoordGeom(XmlCoordGeom coordGeom) {
            foreach (XmlGeometry geometry in coordGeom.GeometryCollection) {
                // Set before each callback; it is null for geometry that is not an XmlSegment.
                _CurrentSegment=geometry as XmlSegment;
                XmlLine line = geometry as XmlLine;
                if (line!=null) {
                    onLine(line);
                    // StaStart advances only after the callback, so the callback sees the
                    // segment's start station. From 100, a 50 line then a 30 curve are seen at 100
                    // and 150, leaving 180.
                    _StaStart += line.Geometry.Length;
                    continue;
                }
                XmlCurve curve = geometry as XmlCurve;
                if (curve!=null) {
                    onCurve(curve);
                    _StaStart += curve.Geometry.Length;
                    continue;
                }
                XmlSpiral spiral = geometry as XmlSpiral;
                if (spiral!=null) {
                    onSpiral(spiral);
                    _StaStart += spiral.Geometry.Length;
                    continue;
                }
                XmlIrregularLine irrLine = geometry as XmlIrregularLine;
                if (irrLine!=null) {
                    // Irregular lines do not advance the station.
                    onIrregularLine(irrLine);
                    continue;
                }
            }
        }
        protected virtual void onLine(XmlLine line) {}
        protected virtual void onCurve(XmlCurve curve) {}
        protected virtual void onSpiral(XmlSpiral spiral) {}
        protected virtual void onIrregularLine(XmlIrregularLine irrLine) {}
        #endregion
        #region Process current profile
        protected virtual void onProfile(XmlProfile profile) {
            foreach (XmlProfAlign profAlign in profile.ProfAlignCollection)
                onProfAlign(profAlign);
        }
        protected virtual void onProfAlign(XmlProfAlign profAlign) {
            foreach (XmlPVI vpi in profAlign.PviCollection) {
                // Curve types go to their own callbacks instead of onPVI.
                if (vpi is XmlParaCurve) 
                    onParaCurve((XmlParaCurve)vpi);
                else if (vpi is XmlCircCurve)
                    onCircCurve((XmlCircCurve)vpi);
                else
                    onPVI(vpi);
            }
        }
        protected virtual void onPVI(XmlPVI pvi) {}
        protected virtual void onParaCurve(XmlParaCurve paraCurve) {}
        protected virtual void onCircCurve(XmlCircCurve circCurve) {}
        #endregion
        #region Process current cross-sections
        protected virtual void onCrossSects(XmlCrossSects crossSections) {
            foreach (CrChainage crossSect in crossSections.ChainageCollection)
                onCrossSect(crossSect);
        }
        protected virtual void onCrossSect(CrChainage crChainage) {
            foreach (CrLayer crLayer in crChainage.CrLayerCollection)
                onCrossSectSurf(crLayer);
        }
        protected virtual void onCrossSectSurf(CrLayer crLayer) {
            foreach (CrVertex crPoint in crLayer.CrVertexCollection) {
                onCrVertex(crPoint);
            }
        }
        protected virtual void onCrVertex(CrVertex crVertex) {}
        #endregion
        public event EventHandler<CancelEventArgs<string>> BeforeOverwrite {
            add { _Files.BeforeOverwrite += value; }
            remove { _Files.BeforeOverwrite -= value; }
        }
        public event EventHandler<EventArgs> GeometryProcessed;
        /// <summary>
        /// Overrides must call this base method, or GeometriesRead stops counting. The counter is
        /// raised before the event, so handlers see the updated count.
        /// </summary>
        protected virtual void OnGeometryProcessed() {
            _GeometriesRead++;
            if (GeometryProcessed!=null) {
                GeometryProcessed(this, new EventArgs());
            }
        }
        /// <summary>
        /// Interpolate the height between the 2 given cross-section vertices
        /// </summary>
        /// <param name="atDistance">offset to interpolate at</param>
        /// <param name="start">first cross-section vertex</param>
        /// <param name="end">second cross-section vertex</param>
        /// <returns>interpolated height</returns>
        public static double Interpolate(double atDistance, CrVertex start, CrVertex end) {
            // Linear interpolation, not clamped: an atDistance outside the two offsets
            // extrapolates. From offset 2 height 10 to offset 6 height 14, distance 3 gives 11.
            double l = end.Offset - start.Offset;
            double h = end.Height - start.Height;
            // Spans under 0.001, negative spans (end before start) and NaN all return the start
            // height instead of dividing.
            if (!(l >= 0.001))
                return start.Height;
            return start.Height + ((atDistance - start.Offset) * h / l);
        }
    }
}
