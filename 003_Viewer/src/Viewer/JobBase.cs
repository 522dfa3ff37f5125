/*
 * Holds one parsed LandXML job: its source file, reports, layers, geometry, header, units and a
 * bag of pending element modifications. Parse clears that state and runs two parsers in turn over
 * the same file, gathering both parsers' reports and calling the OnParsed hook only when both
 * succeed. Save and Export hand a copy of the modification bag to an overridable hook and then
 * replay it over a fresh read of the source file into the writer. The static Create builds a typed
 * job that shares this job's state; for roads it picks the type by looking for cross-section data.
 * The CheckAlignments helpers make alignment names unique, fill in missing stations and record
 * every header they touch in Modifications.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using ZENLARIX;
using ZENLARIX.LandXml;
using XmlElement = ZENLARIX.LandXml.XmlElement;
using ZENLARIX.Geometry;
using static ZENLARIX.Units;
using ZENLARIX.Forms;
using ZENLARIX.Diagnostic;
using ZENLARIX.Hexagon;
using D2F;
using Viewer.DrawControl;

namespace Viewer
{
    /// <summary>Represents base class for all classes which implement IJob interface.</summary>
    // Obecná implementace IJob, ale nedokáže v sobě nést údaj o konkrétním typu, najde ho až po naparsování.
    public class JobBase : IJob, IDrawable
    {
        #region Variables
        /// <summary>
        /// Both parsers read from this path, and Save and Export open it again, so it must still
        /// point at the original file when writing.
        /// </summary>
        private string _Filename;
        /// <summary>Report collection.</summary>
        public ReportCollection ReportCollection
        {
            get { return _ReportCollection; }
        }
        /// <summary>
        /// Collects reports from both parsing passes and the rename notices from CheckAlignments;
        /// Clear empties it at the start of each Parse.
        /// </summary>
        private ReportCollection _ReportCollection = new ReportCollection();

        private LayerCollection _LayerCollection = new LayerCollection();
        private XmlGeometryCollection _GeometryCollection = new XmlGeometryCollection();
        /// <summary>
        /// Save and Export work on a copy of this bag, so hook changes made while writing do not
        /// stay in the job.
        /// </summary>
        private ModificationsBag _ModifiedCollection = new ModificationsBag();
        private XmlProject _Project;
        private LinearUnit _Units;
        private HexagonLandXML _HexagonExtension;
        #endregion

        #region Construction
        /// <summary>Default constructor.</summary>
        public JobBase()
        {
            // The copy constructor does not run this line; a job built from another shares that
            // job's layer collection with its back reference left as it was.
            _LayerCollection.Job = this;
        }

        /// <summary>Copy constructor.</summary>
        /// <param name="other"></param>
        protected JobBase(JobBase other)
        {
            // The fields are copied by reference, so the new job and the source job share the same
            // collections; a null source leaves every field at its initial value.
            if (other != null)
            {
                _Filename = other.Filename;
                _GeometryCollection = other.GeometryCollection;
                _LayerCollection = other.LayerCollection;
                _ModifiedCollection = other.Modifications;
                _ReportCollection = other.ReportCollection;
                _Units = other.Units;
                _Project = other.Project;
                _HexagonExtension = other.HexagonExt;
            }
        }
        #endregion

        #region Properties
        /// <summary>Get type of job.</summary>
        public virtual JobType Type
        {
            // Jobs made by Create are subclasses that override this value.
            get { return JobType.Unknown; }
        }

        /// <summary>Path to file.</summary>
        public string Filename
        {
            get { return _Filename; }
            set { _Filename = value; }
        }
		
        /// <summary>Return information from LandXML header.</summary>
        public XmlProject Project
        {
            get
            {
                // Clear sets the header to null, so the first read after a new Parse yields a
                // fresh empty header.
                if (_Project == null)
                {
                    _Project = new XmlProject();
                }
                return _Project;
            }
            set { _Project = value; }
        }
		
        /// <summary>Return type of distance used in XmlFile.</summary>
        public LinearUnit Units
        {
            // Clear resets this to meters before each parse.
            get { return _Units; }
            set { _Units = value; }
        }

        public LayerCollection LayerCollection
        {
            get { return _LayerCollection; }
        }

        /// <summary>Return collection of geometry. Can be used as replace of Tags. 
        /// For extending type TApplicationData.</summary>
        public XmlGeometryCollection GeometryCollection
        {
            get { return _GeometryCollection; }
        }
		
        /// <summary>Return modified part of document.</summary>
        public ModificationsBag Modifications
        {
            get { return _ModifiedCollection; }
        }
		
        /// <summary>Can return null!
        /// Extension to parse and generate LandXml (LandXmlTypes) from native file of Hexagon SDC. 
        /// Be carefull, the best usage is in lazy initialization. 
        /// Properties Units and Project can return null!</summary>
        public HexagonLandXML HexagonExt
        {
            // Nothing in this class assigns it except the copy constructor, so it stays null
            // unless outside code sets it.
            get { return _HexagonExtension; }
            set { _HexagonExtension = value; }
        }
        #endregion

        #region Implementation: IJob
        /// <summary>Return true if can create new layer.</summary>
        public virtual bool CanCreateNewLayers
        {
            get { return false; }
        }

        /// <summary>Create new layer.</summary>
        public virtual ILayer CreateNewLayer()
        {
            // AddNew appends 1, 2, … to the layer's name while that name is taken, so repeated
            // calls give distinct layers rather than returning an existing one.
            return _LayerCollection.AddNew(new LayerZero());
        }

        /// <summary>Parse to xml.</summary>
        public bool Parse()
        {
            // Clearing first keeps geometry, modifications and reports from an earlier parse from
            // mixing with the new ones.
            Clear();
            bool result = false;
            AlrinorXmlParser readerAlrinor = new AlrinorXmlParser(_Filename, this);
            result = readerAlrinor.Parse();
            // Reports from the first pass are kept even when it fails.
            foreach (ReportItem item in readerAlrinor.ReportCollection)
            {
                _ReportCollection.Add(item);
            }
			
            if (result)
            {
                // The second pass runs only when the first one succeeded.
                HeXmlParser readerHe = new HeXmlParser(_Filename, this);
                // Waits up to 1000 × 20 ms, about 20 seconds, for the application serializer to
                // appear; if it is still null after that, Parse is called with null anyway.
                for (int i = 0; i < 1000; ++i)
                {
                    if (Program.App.HeSerializer != null)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(20);
                }
                // The overall result now depends only on the second pass.
                result = readerHe.Parse(Program.App.HeSerializer);
                foreach (ReportItem item in readerHe.ReportCollection)
                {
                    _ReportCollection.Add(item);
                }
            }
            
            if (result)
            {
                // Subclass post-processing runs only after both passes have succeeded.
                OnParsed();
            }
            
            return result;
        }
        #endregion

        #region Implementation: IFile
        /// <summary>Writes modified job to file from <see cref="IJob.Filename"/>.</summary>
        /// <param name="writer">Destination file.</param>
        public bool Save(StreamWriter writer)
        {
            //Kvůli tlačítku Undo (ataždý nápad, i mě napadl jako jedno z prvních.)
            ModificationsBag bag = new ModificationsBag(_ModifiedCollection);
            // A false return from the hook stops the save before anything is written to the
            // writer.
            if (!OnSaving(bag))
            {
                return false;
            }
            bag.HexagonExt = this.HexagonExt;
            bag.HeSerializer = Program.App.HeSerializer;
            // The modifications are replayed over a new reader of the source file, so that file
            // must still exist and match what was parsed; Export differs only in the write method
            // passed here.
            return bag.Apply(new XmlTextReader(_Filename), writer, XmlElement.WriteMethod.SaveXml);
        }

        /// <summary>Writes modified job to file from <see cref="IJob.Filename"/> into other format of LandXml.</summary>
        /// <param name="writer">Destination file.</param>
        public bool Export(StreamWriter writer)
        {
            //Kvůli tlačítku Undo (ataždý nápad, i mě napadl jako jedno z prvních.)
            ModificationsBag bag = new ModificationsBag(_ModifiedCollection);
            // A false return from the hook stops the export before anything is written.
            if (!OnExporting(bag))
            {
                return false;
            }
            bag.HexagonExt = this.HexagonExt;
            bag.HeSerializer = Program.App.HeSerializer;
            return bag.Apply(new XmlTextReader(_Filename), writer, XmlElement.WriteMethod.ExportXml);
        }
		
        /// <summary>Return <see cref="RectangleD"/> with values minX, maxX, minY, maxY in real 
        /// coordinates in plain.</summary>
        public RectangleD BoundingBox
        {
            // The box comes from the job-level geometry collection, not from the layers.
            get { return _GeometryCollection.BoundRect; }
        }
        #endregion

        #region Implementation: IDrawable
        /// <summary>Draw element.</summary>
        public virtual void Draw(Graphics g, XmlDrawProperties properties)
        {
            // An exception from any layer is logged and asserted, and the layers after it are not
            // drawn in that call.
            try
            {
                foreach (ILayer layer in this.LayerCollection)
                {
                    layer.Draw(g, properties);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Draw");
                Trace.Assert(false, "Error when drawing.");
            }
        }

    	#endregion

        #region ILGO
        protected static int CenterlineLGOColor = 33;
        #endregion

        #region Protected
        /// <summary>Success to call.</summary>
        public virtual void OnParsed()
        {
        }

        /// <summary>Return true if can call saving.</summary>
        /// <param name="modifications">Print out easily modified parts.</param>
        protected virtual bool OnSaving(ModificationsBag modifications)
        {
            // The default allows saving with the bag unchanged.
            return true;
        }

        /// <summary>Return true if can call exporting.</summary>
        /// <param name="modifications">Print out easily modified parts.</param>
        protected virtual bool OnExporting(ModificationsBag modifications)
        {
            // The default allows exporting with the bag unchanged.
            return true;
        }
        #endregion

        #region Static
        /// <summary>Create new job and set property <see cref="IJob.Type"/>.</summary>
        /// <param name="type">Type of a job.</param>
        /// <param name="other">Copy Properties of job from variable.</param>
        public static IJob Create(JobType type, JobBase other)
        {
            // Unlisted types, Unknown among them, return null, so callers must handle a null job.
            switch (type)
            {
                case JobType.Rail:
                    return new RailJob(other);
                case JobType.Road:
                    // When the source job is null or has no geometry, DetectJobType returns
                    // Unknown, so the road falls back to a string-line job.
                    if (DetectJobType(other, JobType.Road) == JobType.RoadCrSec)
                        return new RoadCrSecJob(other);
                    return new RoadStrLnJob(other);
                case JobType.RoadStrLn:
                    return new RoadStrLnJob(other);
                case JobType.RoadCrSec:
                    return new RoadCrSecJob(other);
                case JobType.Tunnel:
                    return new TunnelJob(other);
                case JobType.Dtm:
                    return new DtmJob(other);
                case JobType.Pla:
                    return new PlaJob(other);
                default:
                    return null;
            }
        }

        private static JobType DetectJobType(JobBase job, JobType parentJob)
        {
            JobType type = JobType.Unknown;
            // An empty or missing job gives Unknown, which Create treats as not a cross-section
            // road.
            if (job == null || job.GeometryCollection.Count == 0)
            {
                return type;
            }

            // Only a Road parent is refined; any other parent type yields Unknown.
            switch (parentJob)
            {
                case JobType.Road:
                    type = DetectRoadJobType(job);
                    break;
            }
            return type;
        }

        private static JobType DetectRoadJobType(JobBase job)
        {
            // Every Alignments tag is scanned; one alignment with CrossSects in any of them is
            // enough, e.g. three alignments where only the last has CrossSects still give
            // RoadCrSec.
            foreach (var geom in job.GeometryCollection)
            {
                XmlAlignments alignments = geom as XmlAlignments;
                if (alignments != null)
                {
                    foreach (XmlAlignment alignment in alignments.AlignmentCollection)
                    {
                        if (alignment.CrossSects != null)
                        {
                            return JobType.RoadCrSec;
                        }
                    }
                }
            }

            //První narazíme na <Alignmets> a skončíme = pokud má alespoň jeden CrossSects, pak je to RoadCrSec.
            return JobType.RoadStrLn;
        }

        protected XmlAlignments GetAlignmentsTag()
        {
            // Takes the first Alignments tag from the job-level geometry by stepping its
            // enumerator once.
            var aligments = _GeometryCollection.Gets<XmlAlignments>();
            var enumor = aligments.GetEnumerator();
            enumor.MoveNext();
            return enumor.Current;
        }

        /// <summary>Clear object.</summary>
        protected void Clear()
        {
            // Clearing the layers raises a Reset list change for bound views.
            _ReportCollection.Clear();
            _Units = LinearUnit.Meter;
            _GeometryCollection.Clear();
            _ModifiedCollection.Clear();
            _LayerCollection.Clear();
            _Project = null;
        }



        /// <summary>
        /// Subclasses call this after parsing; it renames empty and duplicate alignment names and
        /// checks each alignment's stations.
        /// </summary>
        protected void CheckAlignments(XmlAlignments alignments)
        {
            if (alignments == null)
                return;

            Log.Message("Checking alignments...");
            Stopwatch watch = new Stopwatch();
            watch.Start();
            
            // Maps each name already used to the next numeric suffix to try for it.
            Dictionary<string, int> alignmentLastIdx = new Dictionary<string, int>();
            List<XmlAlignment> renamedAlignments = new List<XmlAlignment>();
            foreach (XmlAlignment alignment in alignments.AlignmentCollection)
            {
                bool isChanged = false;
                // Only the empty name is registered the first time, so the first unnamed alignment
                // keeps an empty name but still has its header replaced; later unnamed ones get
                // the no-name text with _1, _2, ….
                if (string.IsNullOrEmpty(alignment.Name))
                {
                    string newName;
                    if (alignmentLastIdx.ContainsKey(newName = string.Empty))
                    {
                        newName = string.Format("{0}_{1}", D2F.Viewer.AlignmentNoNamed, alignmentLastIdx[string.Empty]++);
                    }
                    alignment.Name = newName;
                    isChanged = true;
                    ReportCollection.AddInfo(D2F.Viewer.MsgAlignmentRenamedFormat(string.Empty, newName));
                }

                // Also catches a generated no-name text that collides with an existing name.
                if (alignmentLastIdx.ContainsKey(alignment.Name))
                {
                    string old = alignment.Name;
                    string newName;
                    // Skips suffixes already taken by real names: for A, A_1, A the third becomes
                    // A_2 because A_1 exists.
                    do
                    {
                        newName = string.Format("{0}_{1}", alignment.Name, alignmentLastIdx[alignment.Name]++);
                    }
                    while (alignmentLastIdx.ContainsKey(newName));
                    ReportCollection.AddInfo(D2F.Viewer.MsgAlignmentRenamedFormat(alignment.Name, newName));
                    alignment.Name = newName;
                    isChanged = true;
                    renamedAlignments.Add(alignment);
                }

                if (isChanged)
                {
                    Modifications.ReplaceElementHeader(alignment);
                }
                // The name is unique at this point, so this Add never meets a duplicate key.
                alignmentLastIdx.Add(alignment.Name, 1);

                // Station checks run for every alignment, renamed or not.
                CheckAlignmentGeometry(alignment);
            }

            // Renamed alignments are gathered into one disabled layer and disabled themselves, but
            // only when the job already has layers; Add returns an existing layer of the same name
            // instead of adding another.
            if (renamedAlignments.Count > 0 && LayerCollection.Count > 0)
            {
                ILayer layer = LayerCollection.Add(new LayerBase(D2F.Viewer.LayerNameForAutorenamedAlg));
                layer.IsEnable = false;
                foreach (XmlAlignment al in renamedAlignments)
                {
                    al.IsEnable = false;
                    layer.GeometryCollection.Add(al);
                }
            }
            
            Log.Message(string.Format("...Checking alignment. Time elapsed: {0} ms.", watch.Elapsed.TotalMilliseconds));
        }

        private void CheckAlignmentGeometry(XmlAlignment alignment)
        {
            // A missing start station becomes 0, and the change is recorded.
            if (double.IsNaN(alignment.StaStart))
            {
                alignment.StaStart = 0d;
                Modifications.ReplaceElementHeader(alignment);
            }
            // The running station carries over from one CoordGeom block to the next.
            double curSta = alignment.StaStart;

            ISegment curSegment = null;
            foreach (XmlCoordGeom coordGeom in alignment.CoordGeomCollection)
            {
                XmlSegment prevActiveSegment = null;
                XmlCurve activeCurve = null;

                foreach (XmlSegment segment in coordGeom.GeometryCollection)
                {
                    // Each curve is checked one step late so it can be compared with the segment
                    // that follows it, before that segment's missing station is filled in below.
                    activeCurve = prevActiveSegment as XmlCurve;
                    if (activeCurve != null)
                    {
                        CheckEmptyCurve(activeCurve, segment);
                    }

                    curSegment = segment.GetGeometry() as ISegment;
                    // A missing station takes the running value; a given one resets it. With start
                    // 100 and a 50-long line, a following segment without a station gets 150.
                    if (double.IsNaN(segment.StaStart))
                    {
                        segment.StaStart = curSta;
                        Modifications.ReplaceElementHeader(segment);
                    }
                    else
                    {
                        curSta = segment.StaStart;
                    }
                    // Elements whose geometry is not a segment leave the running station
                    // unchanged.
                    if (curSegment != null)
                    {
                        curSta += curSegment.Length;
                    }
                    prevActiveSegment = segment;
                }
                
                // The last element of each block is checked with no following segment.
                if ((activeCurve = prevActiveSegment as XmlCurve) != null)
                {
                    CheckEmptyCurve(activeCurve, null);
                }
                
                
            }
        }

        private void CheckEmptyCurve(XmlCurve curve, XmlSegment nextSegment)
        {
            // An exact match of start stations means the curve has zero length and is marked
            // empty.
            if (nextSegment != null && !double.IsNaN(nextSegment.StaStart))
            {
                if (curve.StaStart == nextSegment.StaStart)
                {
                    curve.SetEmptyCurve();
                    Modifications.ReplaceElementHeader(curve);
                }
            }
            else if (Math.Abs(curve.Geometry.AngleCentral - PI2) < 1e-08)
            {
                Modifications.ReplaceElementHeader(curve);
            }

        }
        #endregion
    }
}
