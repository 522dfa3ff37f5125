/*
 * Reads the Hexagon extension block of a LandXML file and merges it into a job whose LandXML
 * geometry is already loaded. Parse moves to the HexagonLandXML element and deserializes it with
 * the caller's XmlSerializer into the job's HexagonExt. It then matches points, plan features,
 * parcels and alignments to existing job elements and copies the extension data onto them. For
 * each matched alignment, ProcessAlignment sets cross-section vertex names and connections and
 * loads tunnel profiles. Problems go to ReportCollection and the log, and Parse returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using ZENLARIX;
using ZENLARIX.Diagnostic;
using ZENLARIX.Hexagon;
using ZENLARIX.Forms;
using ZENLARIX.LandXml;

namespace Viewer
{
    /// <summary>
    /// Parse Xml file to complete a LandXml parse
    /// </summary>
public sealed class HeXmlParser {
        private enum LandXmlElement { 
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

        /// <summary>
        /// la intención para futuras extensiones
        /// </summary>
        public enum ProcesingElement { 
            None,
            Pla,
            Dtm,
            Aligment,
        }

        /// <summary>
        /// Largest difference between a Hexagon cross-section station and a chainage for the two to
        /// count as the same position.
        /// </summary>
        private const double TOLERANCE_POSITION_EQUALS = 1e-05;

        private IJob _Job;
        private XmlReader _Reader;
        private string _Filename;
        
        /// <summary>
        /// Created once per parser and not cleared by Parse, so reports from repeated Parse calls
        /// accumulate.
        /// </summary>
        private ReportCollection _ReportCollection;

        public string Filename { 
            get {  return _Filename; }
            set { _Filename = value; }
        }

        public ReportCollection ReportCollection { get { return _ReportCollection; } }
        
        /// <summary>
        /// im not used
        /// </summary>
        private HeXmlParser() { }
        
        public HeXmlParser(string fileName, IJob job) {
            _Job = job;
            _Filename = fileName;
            _ReportCollection = new ReportCollection();
        }

        /// <summary>
        /// Parsing the LandXml file based on XmlReader.
        /// </summary>
        public bool Parse(XmlSerializer heSerializer) {
            Log.Message("Parsing HeXML...");
            ReadLog.Instance.Clear();
            
            XmlReaderSettings xrSettings = new XmlReaderSettings();
            xrSettings.IgnoreComments = true;
            xrSettings.IgnoreWhitespace = true;
            xrSettings.CloseInput = true;
            
            try
            {
                _Reader = XmlReader.Create(_Filename, xrSettings);
                // A file without the extension element is not an error. Parse returns true without
                // touching the job, and the closing log message is skipped.
                if (_Reader.ReadToFollowing("HexagonLandXML") == false)
                    return true; //no he
                // ReadToFollowing left the reader on the HexagonLandXML start tag, which is where
                // CanDeserialize and Deserialize expect it.
                if(!heSerializer.CanDeserialize(_Reader))
                {
                    _ReportCollection.AddError("Hexagon schema not valid.");
                    return false;
                }
                _Job.HexagonExt = (HexagonLandXML)heSerializer.Deserialize(_Reader);
                _Reader.Close();
                // Points are matched by uniqueID, and a point with no match in the job is skipped.
                // Plan features, parcels and alignments below are matched by name in the same way.
                if (_Job.HexagonExt.Point != null)
                {
                    foreach (HexagonLandXMLPoint cp in _Job.HexagonExt.Point)
                    {
                        //? is not optimized busqueda
                        XmlCgPoint landXmlPoint = _Job.GeometryCollection.Find<XmlCgPoint>(cp.uniqueID);
                        if (landXmlPoint != null) { landXmlPoint.HePoint = cp; }
                    }
                }
                if (_Job.HexagonExt.PlanFeature != null) {
                    foreach (HexagonLandXMLPlanFeature plf in _Job.HexagonExt.PlanFeature) {
                        XmlPlanFeature xmlPlf = _Job.GeometryCollection.Find<XmlPlanFeature>(plf.name);;
                        if(xmlPlf!=null){ xmlPlf.LineCode = plf.LineCode; }
                    }
                }
                if (_Job.HexagonExt.Parcel != null) {
                    foreach (HexagonLandXMLParcel pcl in _Job.HexagonExt.Parcel) {
                        XmlParcel xmlPcl = _Job.GeometryCollection.Find<XmlParcel>(pcl.name);
                        if (xmlPcl != null) { xmlPcl.AreaCode = pcl.AreaCode; }
                    }
                }
                if (_Job.HexagonExt.Alignments != null)
                {
                    // A group is attached to the job's matching XmlAlignments only when it carries
                    // RRStringLineLayers. Its individual alignments are handled either way.
                    foreach (HexagonLandXMLAlignments heAligmentCollection in _Job.HexagonExt.Alignments) {
                        if (heAligmentCollection.RRStringLineLayers != null) {
                            XmlAlignments heAlignmentCollection = _Job.GeometryCollection.Find<XmlAlignments>(heAligmentCollection.name);
                            if (heAlignmentCollection != null) { heAlignmentCollection.HeAlignments = heAligmentCollection; }
                        }
                        if (heAligmentCollection.Alignment != null) {
                            foreach (HexagonLandXMLAlignmentsAlignment heAlg in heAligmentCollection.Alignment) {
                                XmlAlignment xmlAlg = _Job.GeometryCollection.Find<XmlAlignment>(heAlg.name);
                                if (xmlAlg != null) { 
                                    xmlAlg.HexAlignment = heAlg;
                                    ProcessAlignment(xmlAlg);
                                }
                            }
                        }
                    }
                }
            }
            catch (IOException xe) {
                _ReportCollection.AddError(xe.Message);
                Log.Error(xe, "HeXmlParser.Parse()"); return false;
            }
            catch (XmlException xe) {
                _ReportCollection.AddError(D2F.Common.ErrFileParsingLandXMLFormat(_Filename, xe.LineNumber, xe.LinePosition));
                _ReportCollection.AddMessage(D2F.Viewer.ErrMessageFormat(xe.Message)); 
                Log.Error(xe, "HeXmlParser.Parse()"); return false;
            }
            catch (InvalidOperationException xe) {
                // The position here comes from the reader. -1, -1 is reported when the reader
                // exposes no line info.
                IXmlLineInfo xli = _Reader as IXmlLineInfo; //!null if valid line info
                if (xli != null) { _ReportCollection.AddError(D2F.Common.ErrFileParsingLandXMLFormat(_Filename, xli.LineNumber, xli.LinePosition)); }
                else { _ReportCollection.AddError(D2F.Common.ErrFileParsingLandXMLFormat(_Filename, -1, -1)); }
                _ReportCollection.AddMessage(D2F.Viewer.ErrMessageFormat(xe.Message)); 
                Log.Error(xe, "HeXmlParser.Parse()"); return false;
            }
            catch (Exception e) {
                IXmlLineInfo xli = _Reader as IXmlLineInfo; //!null if valid line info
                if (xli != null) { _ReportCollection.AddError(D2F.Common.ErrFileParsingLandXMLFormat(_Filename, xli.LineNumber, xli.LinePosition)); }
                else { _ReportCollection.AddError(D2F.Common.ErrFileParsingLandXMLFormat(_Filename, -1, -1)); }
                _ReportCollection.AddMessage(D2F.Viewer.ErrMessageFormat(e.Message)); 
                Log.Error(e, "HeXmlParser.Parse()"); return false;
            }
            finally {
                // Runs on every exit, including the early returns, so the file is released even
                // when deserializing fails.
                if (_Reader != null) { _Reader.Close(); }
            }

            Log.Message("... Parsing HeXML.");
            return true;
        }

        private void ProcessAlignment(XmlAlignment alg)
        {
            if (alg.HexAlignment == null) { return; }
            //vertices names & interpolatos
            if (alg.HexAlignment.CrossSect != null && alg.CrossSects != null) {
                // Both sequences are walked forward together and the enumerator never rewinds. A
                // cross section is matched only if its station comes in the same order as the
                // chainages. A station with no match exhausts the enumerator, and every later
                // cross section is then skipped.
                IEnumerator<CrChainage> enumChainage = alg.CrossSects.ChainagesIterator().GetEnumerator();
                // Counts advances of the chainage enumerator, starting at -1. For example, with
                // chainages 0, 10, 20 and Hexagon stations 10 and 20, the first section advances
                // once (index 0) and the second once more (index 1). A first station of 0 leaves
                // it at -1.
                int hexCrossIndex = -1;
                bool hasChainage = enumChainage.MoveNext();
                CrChainage CrCurrentChainage = null;
                foreach (var c in alg.HexAlignment.CrossSect) {
                    while (hasChainage && Math.Abs(enumChainage.Current.Chainage - c.sta) > TOLERANCE_POSITION_EQUALS) {
                        hasChainage = enumChainage.MoveNext();
                        hexCrossIndex++;
                    }
                    CrCurrentChainage = hasChainage ? enumChainage.Current : null;
                    // Skips the section when the chainages are used up or the section has no
                    // surfaces.
                    if (CrCurrentChainage == null || c.CrossSectSurf == null) { continue; }
                    Predicate<CrLayer> match = null;
                    HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurf surfCurrent = null;
                    foreach (HexagonLandXMLAlignmentsAlignmentCrossSectCrossSectSurf surf in c.CrossSectSurf) {
                        //<CrossSectSurf name="Surface 1" RRVertexName="2,3,4,5,6,7,8,9">
                        surfCurrent = surf; //for lambda
                        var list = CrCurrentChainage.CrLayerCollection;
                        // Built once per cross section. It reads surfCurrent, which the loop
                        // reassigns, so the same delegate matches each surface's name in turn.
                        // Names must match exactly, case included.
                        if (match == null) { match = delegate(CrLayer l) { return surfCurrent.name.Equals(l.Name, StringComparison.Ordinal); }; }
                        CrLayer surfLayer = list.Find(match);
                        if (surfLayer != null) { //get vertexNames en el chainage
                            // The vertex names arrive as one comma-separated string, as in the
                            // sample above.
                            XmlCrossSects.SetVertexNames(surfLayer, CrCurrentChainage.Chainage, surf.RRVertexName);
                            // Connections are optional. When present, interpolations, links and
                            // continuations are all set with the same hexCrossIndex.
                            if (surf.RRVertexConnections != null) {
                                alg.CrossSects.SetInterpolations(surfLayer, surf.RRVertexConnections.RRVertexInterpolate, hexCrossIndex);
                                alg.CrossSects.SetLinks(surfLayer, surf.RRVertexConnections.RRVertexLink, hexCrossIndex);
                                alg.CrossSects.SetContinue(surfLayer, surf.RRVertexConnections.RRVertexContinue, hexCrossIndex);
                            }
                        }
                    }
                }
            }

            //Tunnel
            if (alg.HexAlignment.TunnelProfiles != null) {
                // A fresh XmlTunnelProfiles replaces any earlier one. The tunnel model is imported
                // by reading the file at _Filename again, not from the reader used above.
                alg.TunnelProfiles = new XmlTunnelProfiles();
                alg.TunnelProfiles.HexTunnelProfiles = alg.HexAlignment.TunnelProfiles;
                alg.TunnelProfiles.TunnelModel = TunnelEditor.DesignModel.ImportFromLandXml(_Filename);
            }
        }


    }
}
