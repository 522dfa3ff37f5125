/*
 * Reads a LandXML-style file into an IJob in two forward-only passes over the same file. The first
 * pass fills the shared XmlGeometry.CgPointCollection with each CgPoint element that has no
 * pntRef. The second pass walks all nodes and hands start and end elements to a small state
 * machine kept in _Procesing. CgPoints, Parcels and PlanFeatures containers switch that state, so
 * their children go to one handler until the matching end tag. Surfaces and Alignments are each
 * handed over in a single call. Parse turns failures into ReportCollection entries and returns
 * false; on success it adds any ReadLog messages.
 */
namespace Viewer
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;

    using ZENLARIX;
    using ZENLARIX.Diagnostic;
    using ZENLARIX.Forms;
    using ZENLARIX.LandXml;

    /// <summary>
    /// Parser for AlrinorXml
    /// </summary>
    public sealed class AlrinorXmlParser
    {
        #region Fields

        /// <summary>Procesing element</summary>
        private ProcesingElement _Procesing;

        /// <summary>Job</summary>
        private IJob _Job;

        /// <summary>Reader</summary>
        private XmlReader _Reader;

        /// <summary>Filename</summary>
        private string _Filename;

        /// <summary>Report collection</summary>
        private ReportCollection _ReportCollection;

        #endregion

        #region Enums

        /// <summary>
        /// Procesing element to do
        /// </summary>
        public enum ProcesingElement
        {
            /// <summary>None Procesing</summary>
            None,
            
            /// <summary>Processing: CgPoint, Parcel, PlanFeature</summary>
            Pla,

            /// <summary>Processing: Dtm</summary>
            Dtm,

            /// <summary>Processing: Aligment</summary>
            Aligment
        }

        private enum LandXmlElement
        {
            Unknown, 
            CgPoint,
            Line,
            Curve,
            IrregularLine,
            Surface,
            Definition,
            P,
            F
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string Filename
        {
            get
            {
                return _Filename;
            }

            // Parse opens the file by this value in both passes, so changing it before a call
            // changes which file is read.
            set
            {
                _Filename = value;
            }
        }

        /// <summary>
        /// Gets the report collection.
        /// </summary>
        /// <value>
        /// The report collection.
        /// </value>
        public ReportCollection ReportCollection
        {
            // Created once in the constructor and never cleared by Parse, so a second Parse on the
            // same instance appends its errors and messages to those of the first.
            get
            {
                return _ReportCollection;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Hidden so that a parser can only be built with a file name and a job.
        /// </summary>
        private AlrinorXmlParser()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AlrinorXmlParser"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="job">The job to load parameters.</param>
        public AlrinorXmlParser(string fileName, IJob job)
        {
            // The job receives every geometry, the units and the project found while parsing. It
            // is not checked for null, so a null job fails at the first such element and Parse
            // reports it as a general error.
            _Job = job;
            _Filename = fileName;
            // Parsing starts outside any container, so the first elements are dispatched by name
            // in StartElement.
            _Procesing = ProcesingElement.None;
            _ReportCollection = new ReportCollection();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Parses this instance.
        /// </summary>
        /// <returns></returns>
        public bool Parse()
        {
            Log.Message(String.Format("Parsing filename: '{0}'...", _Filename));
            // ReadLog is a shared instance; clearing it here keeps messages from an earlier parse
            // out of the report added at the end.
            ReadLog.Instance.Clear();

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            try
            {
                // Must run before the main pass: a CgPoint with pntRef is resolved against the
                // points collected here, and the referenced point may stand anywhere in the file,
                // even after the reference.
                this.ReadCgPoints();

                // A second, independent reader over the same file; StartElement and the handlers
                // work on its current position, and the HexagonLandXML case advances it directly.
                _Reader = XmlReader.Create(_Filename, settings);

                while (_Reader.Read())
                {
                    switch (_Reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            this.StartElement(_Reader);
                            break;

                        case XmlNodeType.EndElement:
                            this.EndElement(_Reader);
                            break;
                    }
                }
            }
            catch (IOException e)
            {
                _ReportCollection.AddError(e.Message);
                Log.Error(e, "AlrinorXmlParser.Parse()");
                return false;
            }
            catch (XmlException xe)
            {
                // Malformed XML is reported with the line and position carried by the exception.
                // This also covers the first pass, because ReadCgPoints rethrows.
                _ReportCollection.AddError(D2F.Common.ErrFileParsingLandXMLFormat(_Filename, xe.LineNumber, xe.LinePosition));
                _ReportCollection.AddMessage(D2F.Viewer.ErrMessageFormat(xe.Message));
                Log.Error(xe, "AlrinorXmlParser.Parse()");
                return false;
            }
            catch (Exception ex)
            {
                // For other failures the position comes from the main reader when it exposes line
                // info. If the first Parse call fails inside ReadCgPoints, _Reader is still null,
                // the cast yields null and -1, -1 is reported.
                IXmlLineInfo info = _Reader as IXmlLineInfo;
                if (info != null)
                {
                    _ReportCollection.AddError(D2F.Common.ErrFileParsingLandXMLFormat(_Filename, info.LineNumber, info.LinePosition));
                }
                else
                {
                    _ReportCollection.AddError(D2F.Common.ErrFileParsingLandXMLFormat(_Filename, -1, -1));
                }

                _ReportCollection.AddMessage(D2F.Viewer.ErrMessageFormat(ex.Message));
                Log.Error(ex, "AlrinorXmlParser.Parse()");
                return false;
            }
            finally
            {
                // Also runs on the failure returns, so the main reader is closed however Parse
                // leaves.
                if (_Reader != null)
                {
                    _Reader.Close();
                }
            }

            // Reached only on success; the failure paths return earlier, so read-log entries are
            // never added to a failed report.
            if (ReadLog.Instance.Count > 0)
            {
                _ReportCollection.Add(ReadLog.Instance);
            }

            Log.Message("... Parsing filename.");

            return true;
        }

        private void ReadCgPoints()
        {
            // The collection is static and shared; clearing it keeps points from a previously
            // parsed file from satisfying this file's references.
            XmlGeometry.CgPointCollection.Clear();

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            XmlReader reader = null;
            try
            {
                reader = XmlReader.Create(_Filename, settings);

                while (reader.Read())
                {
                    // Collects only defining points, comparing the element name case-sensitively.
                    // A CgPoint with no pntRef or an empty one is kept; one with pntRef="A" is a
                    // reference and is skipped.
                    if (reader.NodeType == XmlNodeType.Element &&
                        String.Equals(reader.Name, "CgPoint", StringComparison.Ordinal) &&
                        String.IsNullOrEmpty(reader.GetAttribute("pntRef")))
                    {
                        XmlGeometry.CgPointCollection.Add(new XmlCgPoint(reader));
                    }
                }
            }
            catch (Exception e)
            {
                // Rethrown so that Parse's catch blocks classify and report it; the finally block
                // below still closes this reader before those handlers run.
                throw e;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        private static void ValidationCallBack(Object sender, ValidationEventArgs e)
        {
            // Adds a validation message to the shared read log, which Parse attaches to the report
            // after a successful pass.
            ReadLog.Instance.AddInfo("Validation Error: {0}", e.Message);
        }

        private void StartElement(XmlReader oNode)
        {
            // While a container is open, every start element goes to that container's handler
            // whatever its name, so Units, Project and the other names below are ignored inside
            // it.
            switch (_Procesing)
            {
                case ProcesingElement.Pla:
                    this.StartElementPla(oNode);
                    return;
                case ProcesingElement.Dtm:
                    this.StartElementDtm(oNode);
                    return;
                case ProcesingElement.Aligment:
                    this.StartElementAligments(oNode);
                    return;
            }

            switch (oNode.Name)
            {
                case "Surfaces":
                    // Surfaces and Alignments are handed over in one call and the state goes back
                    // to None at once. Later nodes are therefore dispatched by name again, and the
                    // end tags of these elements reach no handler.
                    _Procesing = ProcesingElement.Dtm;
                    this.StartElementDtm(oNode); _Procesing = ProcesingElement.None;
                    break;

                case "Alignments":
                    _Procesing = ProcesingElement.Aligment;
                    this.StartElementAligments(oNode);
                    _Procesing = ProcesingElement.None;
                    break;

                case "PlanFeatures":
                case "Parcels":
                case "CgPoints":
                    // An empty element such as <CgPoints/> produces no EndElement node. Entering
                    // Pla for it would never be undone and would swallow every element that
                    // follows.
                    if (!oNode.IsEmptyElement)
                    {
                        _Procesing = ProcesingElement.Pla;
                    }

                    break;

                case "Units":
                    // Besides the job, this writes UnitConfig.DistanceUnit.LinearUnit. That value
                    // is reached through a type rather than the job, so it stays in force after
                    // this parse.
                    ZENLARIX.LandXml.XmlUnits unitsTag = new ZENLARIX.LandXml.XmlUnits(oNode);
                    _Job.Units = unitsTag.Linear;
                    ZENLARIX.UnitConfig.DistanceUnit.LinearUnit = unitsTag.Linear;
                    break;

                case "Project":
                    _Job.Project = new ZENLARIX.LandXml.XmlProject(oNode);
                    break;

                // We skip this sections
                case "HexagonLandXML":
                    // Closing the subtree reader leaves the main reader on this element's end tag,
                    // and the next Read steps past it. Neither its children nor its end tag reach
                    // the handlers.
                    _Reader.ReadSubtree().Close();
                    break;
            }
        }

        private void EndElement(XmlReader oNode)
        {
            // Outside a container, end tags are ignored; inside one, only the handler for the
            // current state can reset it.
            switch (_Procesing)
            {
                case ProcesingElement.Dtm:
                    EndElementDtm(oNode);
                    break;
                case ProcesingElement.Pla:
                    EndElementPla(oNode);
                    break;
                case ProcesingElement.Aligment:
                    EndElementAligments(oNode);
                    break;
            }
        }

        private void StartElementDtm(XmlReader oNode)
        {
            // The whole Surfaces element becomes one XmlSurfaces, added to the job as a single
            // geometry.
            if (String.Equals(oNode.Name, "Surfaces", StringComparison.Ordinal))
            {
                ZENLARIX.LandXml.XmlSurfaces surfaces = new ZENLARIX.LandXml.XmlSurfaces(oNode);
                _Job.GeometryCollection.Add(surfaces);
            }
        }

        private void EndElementDtm(XmlReader oNode)
        {
            if (String.Equals(oNode.Name, "Surfaces", StringComparison.Ordinal))
            {
                _Procesing = ProcesingElement.None;
                return;
            }
        }

        private void StartElementPla(XmlReader oNode)
        {
            switch (oNode.Name)
            {
                case "CgPoint":
                {
                    ZENLARIX.LandXml.XmlCgPoint cgPoint = null;

                    // avoid the duplicity
                    if (oNode.HasAttributes)
                    {
                        // A non-empty pntRef marks a reference, looked up by Name among the
                        // first-pass points. The job then receives the instance held in
                        // CgPointCollection. Defining points are built anew below, so that
                        // instance is a different object from the one added for the defining
                        // element.
                        string pntRef = oNode.GetAttribute("pntRef");
                        if (!String.IsNullOrEmpty(pntRef))
                        {
                            cgPoint = ZENLARIX.LandXml.XmlGeometry.CgPointCollection.Find(pointTest => pointTest.Name == pntRef);
                        }
                    }

                    // No pntRef, or no matching point: the point is built from the current element
                    // itself.
                    if (cgPoint == null)
                    {
                        cgPoint = new ZENLARIX.LandXml.XmlCgPoint(oNode);
                    }

                    _Job.GeometryCollection.Add(cgPoint);

                    break;
                }

                case "PlanFeature":
                {
                    ZENLARIX.LandXml.XmlPlanFeature plan = new ZENLARIX.LandXml.XmlPlanFeature(oNode);
                    _Job.GeometryCollection.Add(plan);
                    break;
                }

                case "Parcel":
                {
                    ZENLARIX.LandXml.XmlParcel parcel = new ZENLARIX.LandXml.XmlParcel(oNode);
                    _Job.GeometryCollection.Add(parcel);
                    break;
                }
            }
        }

        private void EndElementPla(XmlReader oNode)
        {
            // Any of the three container end tags ends Pla mode. When one container is nested in
            // another, the inner end tag already switches back to None.
            switch (oNode.Name)
            {
                case "PlanFeatures":
                case "CgPoints":
                case "Parcels":
                    _Procesing = ProcesingElement.None;
                    break;
            }
        }

        private void StartElementAligments(XmlReader oNode)
        {
            if (String.Equals(oNode.Name, "Alignments", StringComparison.Ordinal))
            {
                // The container is added, and each of its alignments is also added separately;
                // these are what the jobs' Gets<XmlAlignment> lookups over the geometry collection
                // enumerate.
                ZENLARIX.LandXml.XmlAlignments alignments = new ZENLARIX.LandXml.XmlAlignments(oNode);
                _Job.GeometryCollection.Add(alignments);

                foreach (ZENLARIX.LandXml.XmlAlignment alignment in alignments.AlignmentCollection)
                {
                    _Job.GeometryCollection.Add(alignment);
                }
            }
        }

        private void EndElementAligments(XmlReader oNode)
        {
            if (String.Equals(oNode.Name, "Alignments", StringComparison.Ordinal))
            {
                _Procesing = ProcesingElement.None;
            }
        }

        #endregion
    }
}
