using System;
using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;
using System.Collections.Generic;
using System.Collections;
using ZENLARIX.Diagnostic;
using ZENLARIX.Collections;

namespace Viewer.Commands
{
    /// <summary>
    /// Reverses an alignment in place: coordinate geometries, their segments and the profile PVIs
    /// swap order and take new stations counted from the original start station.
    /// </summary>
    public class AlignmentOppositeDirectionCmd : ICommand
    {
        private IJob _Job;
        private XmlAlignment _Alg;

        public AlignmentOppositeDirectionCmd(IJob job, XmlAlignment alg) {
            if (job == null) { throw new ArgumentNullException("job"); }
            if (alg == null) { throw new ArgumentNullException("alignment"); }
            _Job = job;
            _Alg = alg;
        }

        /// <summary>
        /// !!! CUIDADO cambia la geometria del alineamiento de forma importante
        /// </summary>
        public void Execute() {
            
            double chStart = _Alg.StaStart; //asumo q siempre se aplica en el alg
            int numCgs = _Alg.CoordGeomCollection.Count;
            // Gaps are measured before any station changes, because the loop below overwrites the
            // stations they come from.
            IList<double> gapsDistances = GetGapsDistances(_Alg.CoordGeomCollection);
            //tambien se debe cambiar el orden de las cgs!!
            for (int iCg = numCgs-1; iCg > 0; iCg--) {
                ChangeSegments((XmlCoordGeom)_Alg.CoordGeomCollection[iCg],chStart);
                chStart = GetLastStation((XmlCoordGeom)_Alg.CoordGeomCollection[iCg]) + gapsDistances[iCg - 1];
            }
            // The first geometry is handled outside the loop because no gap follows it.
            ChangeSegments((XmlCoordGeom)_Alg.CoordGeomCollection[0], chStart);
            Lists.Reverse(_Alg.CoordGeomCollection);
            _Alg.SetDirty();

            foreach(XmlProfile p in _Alg.ProfileCollection){
                foreach (XmlProfAlign pa in p.ProfAlignCollection) {
                    Change(pa);
                }
            }
            //?????????? manejearlo fuera
            _Job.Modifications.ReplaceElement(_Alg);
        }

        /// <summary>
        /// es estatico para que pueda ser reutilizado proximamente.
        /// </summary>
        public static void ChangeSegments(XmlCoordGeom cg, double chStart) {
            double chCurrent = chStart;
            // Distances are taken before stations are rewritten; the last entry is the last
            // segment's length, so each segment's new start is its old end.
            IList<double> distances = GetsSegmentDistances(cg);
            // Segments are renumbered from the end; items that are not segments are skipped and
            // keep their position.
            for (int k = cg.GeometryCollection.Count - 1; k >= 0; k--) {
                XmlSegment s = cg.GeometryCollection[k] as XmlSegment; 
                if (s != null) {
                    s.StaStart = chCurrent;
                    chCurrent += distances[k];
                    Change(s);
                }
            }
            //largh pensando q quizas no reordenarlo, sino que orfenar
            //las coordenadas de un segmento dependendiendo su tipo.
            Lists.Reverse(cg.GeometryCollection);
        }

        /// <summary>
        /// necesario antes de hacer el cambio de stas en segmentos
        /// el resultado es equivalente en numero de segmentos -1, 
        /// los elementos del retorno son el GapDistance previo a cada segmento inicial por 
        /// el ultimo del tramo
        /// </summary>
        public static IList<double> GetsSegmentDistances(XmlCoordGeom cg) { 
            if(cg.GeometryCollection.Count == 0) { return new List<double>(0); }
            // For segments starting at 0, 50 and 80 with a last length of 30, the result is 50,
            // 30, 30.
            IList<double> gapDistances = new List<double>(cg.GeometryCollection.Count -1 );
            //add first th stations of all segments in order
            double current;
            IEnumerator<XmlSegment> itr = cg.GeometryCollection.Gets<XmlSegment>().GetEnumerator();
            if (itr.MoveNext()) {
                current = itr.Current.StaStart;
                while (itr.MoveNext()) { 
                    gapDistances.Add(itr.Current.StaStart - current);
                    current = itr.Current.StaStart;
                }
                //fin
                XmlSegment last = cg.GeometryCollection[cg.GeometryCollection.Count - 1] as XmlSegment;
                if (last != null) {
                    ISegment segment = last.GetGeometry() as ISegment;
                    if (segment != null) {
                        gapDistances.Add(segment.Length); 
                    }
                }
            }
            return gapDistances;
        }

        /// <summary>
        /// necesario antes de hacer el cambio de stas en coordGeoms.
        /// el resultado es equivalente en numero de coordGeom -1, 
        /// los elementos del retorno son el GapDistance previo a cada segmento inicial por 
        /// el ultimo del tramo
        /// </summary>
        public static IList<double> GetGapsDistances(XmlGeometryCollection cgCollection) {
            // With one geometry or none there is no gap between geometries.
            if (cgCollection.Count <= 1) { return new List<double>(0); }
            IList<double> gapDistances = new List<double>(cgCollection.Count - 1);
            double current;
            IEnumerator<XmlCoordGeom> itr = cgCollection.Gets<XmlCoordGeom>().GetEnumerator();
            if (itr.MoveNext()) {
                current = GetLastStation(itr.Current);
                while (itr.MoveNext()) {
                    XmlSegment s = itr.Current.GeometryCollection[0] as XmlSegment;
                    if (s != null) { 
                        // Gap is the distance from the previous geometry's end to this geometry's
                        // first station; if the first item is not a segment nothing is added, and
                        // later indexes shift.
                        gapDistances.Add(s.StaStart - current);
                        //Note!!!: se podria cambiar por un get Length
                    }
                    current = GetLastStation(itr.Current);
                }
                
            }
            return gapDistances;
        }

        /// <summary>
        /// Calculates station based in segment length!.
        /// asume q la cg esta bien.
        /// </summary>
        public static double GetLastStation(XmlCoordGeom cg) {
            XmlSegment last = cg.GeometryCollection[cg.GeometryCollection.Count - 1] as XmlSegment;
            if (last != null) {
                ISegment segment = last.GetGeometry() as ISegment;
                if (segment != null) { 
                    return last.StaStart + segment.Length;
                }
            }
            // NaN is returned when the last item is not a segment with measurable geometry.
            return double.NaN;
        }

        private static void Change(XmlSegment s) { 
            if (s is XmlLine) { Change(s as XmlLine); return; }
            if (s is XmlIrregularLine) { Change(s as XmlIrregularLine); return;}
            if (s is XmlCurve) { Change(s as XmlCurve); return; }
            if (s is XmlSpiral) { Change(s as XmlSpiral); }
        }

        /// <summary>
        /// xml segments dont implement a ISegment.
        /// </summary>
        public static void Change(ISegment segment) {
            Point3D end = segment.PointStart;
            segment.PointStart = segment.PointEnd;
            segment.PointEnd = end;
        }

        public static void Change(XmlLine line) {
            Line l = line.Geometry;
            Change(l);
        }

        public static void Change(XmlIrregularLine line) {
            line.Geometry.InnerList.Reverse();
        }

        public static void Change(XmlCurve curve) {
            CircularArc x = curve.Geometry;
            Change(x);
            // After the end points are swapped the arc turns the other way, so its direction is
            // flipped and its angles recomputed.
            x.IsClockwise = !x.IsClockwise;
            x.ComputeAngles();
        }

        public static void Change(XmlSpiral spiral) {
            Clothoid x = spiral.Geometry;
            Change(x);
            x.IsClockwise = !x.IsClockwise;
            // Direction is the azimuth from the new start point towards the spiral's PI.
            x.Direction = x.PointStart.AzimutTo(spiral.PointPI); //!!!
            // Radii are swapped so the curvature follows the reversed direction.
            double temp = x.RadiusStart;
            x.RadiusStart = x.RadiusEnd;
            x.RadiusEnd = temp;
        }

        public static void Change(XmlProfAlign pa) { 
            // An empty PVI collection makes the capacity negative and throws.
            List<double> distances = new List<double>(pa.PviCollection.Count - 1);
            for (int i = 1; i < pa.PviCollection.Count; i++) {
                distances.Add(pa.PviCollection[i].Station - pa.PviCollection[i-1].Station);
            }
            XmlPVI temp;
            double chCurent = pa.PviCollection[0].Station;
            for (int i = pa.PviCollection.Count -1; i > 0; i--) {
                temp = pa.PviCollection[i];
                // Each PVI takes a new station while keeping the original spacing in reverse
                // order; for PVIs at 0, 100 and 250 the new stations are 0, 150 and 250.
                temp.Station = chCurent;
                chCurent += distances[i-1];
                if (temp is XmlUnsymParaCurve) {
                    XmlUnsymParaCurve u = temp as XmlUnsymParaCurve;
                    // An asymmetric curve's entry and exit lengths swap once the direction is
                    // reversed.
                    double lIn = u.LengthIn;
                    u.LengthIn = u.LengthOut;
                    u.LengthOut = lIn;
                }
            }
            pa.PviCollection[0].Station = chCurent;
            Lists.Reverse(pa.PviCollection);
        }


    }   
}
