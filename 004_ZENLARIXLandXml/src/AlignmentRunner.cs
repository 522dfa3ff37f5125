/*
 * Walks a LandXML horizontal alignment by chainage. Segments picks the segments that cover a
 * chainage range, going forward or backward. Chainages samples that range at a fixed interval, can
 * add segment start and end points, and builds each point through PointStart, PointEnd or PointIn.
 * These three share a ref start chainage, so each point's Length is its distance from the first
 * point that set it. Heights come from the first ProfAlign of the first profile and are NaN
 * outside its PVI range. A backward pass throws on any visited segment without StaStart, while a
 * forward pass writes StaStart onto the segments it visits.
 */
using System;
using System.Collections.Generic;
using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
    public class AlignmentRunner
    {
        private XmlAlignment _Alignment;
        /// <summary>
        /// Stays null when the alignment has no profile or its first profile has no ProfAlign;
        /// GetHeight then returns NaN for every chainage.
        /// </summary>
        private XmlProfAlign _VtAlignment;

        public XmlAlignment Alignment
        {
            get { return _Alignment; }
        }

        public XmlProfAlign VtAlignment
        {
            get { return _VtAlignment; }
        }

        /// <summary>
        /// Requires a non-null alignment with at least one CoordGeom; only the first profile and
        /// its first ProfAlign are used for heights.
        /// </summary>
        public AlignmentRunner(XmlAlignment alg)
        {
            if (alg == null)
                throw new ArgumentNullException();
            if (alg.CoordGeomCollection.Count <= 0)
                throw new ArgumentException();
            _Alignment = alg;
            if (_Alignment.ProfileCollection.Count > 0)
            {
                XmlProfile profile = _Alignment.ProfileCollection[0] as XmlProfile;
                if (profile.ProfAlignCollection.Count > 0)
                    _VtAlignment = profile.ProfAlignCollection[0] as XmlProfAlign;
                else
                    _VtAlignment = null;
            }
            else
                _VtAlignment = null;
        }

        /// <summary>
        /// Yields, in travel order, the segments with ISegment geometry that touch the range; a
        /// chStart above chEnd walks backward.
        /// </summary>
        public IEnumerable<XmlSegment> Segments(double chStart, double chEnd)
        {
            XmlSegment segment = null;
            ISegment geoSegment = null;
            IEnumerator<XmlCoordGeom> itrXmlCG;
            double chainage;

            if (chStart <= chEnd)
            {
                itrXmlCG = _Alignment.CoordGeomCollection.Gets<XmlCoordGeom>().GetEnumerator();
                // The running chainage starts at the alignment's StaStart, or 0 when it is NaN.
                // Each CoordGeom or segment StaStart then resets it, and a segment lacking one is
                // given the running value.
                chainage = (double.IsNaN(_Alignment.StaStart)) ? 0.0 : _Alignment.StaStart;
                while (itrXmlCG.MoveNext())
                {
                    if (!double.IsNaN(itrXmlCG.Current.StaStart))
                        chainage = itrXmlCG.Current.StaStart;
                    IEnumerator<XmlSegment> itrXmlSeg1 = itrXmlCG.Current.GeometryCollection.Gets<XmlSegment>().GetEnumerator();
                    while (itrXmlSeg1.MoveNext())
                    {
                        segment = itrXmlSeg1.Current;
                        if (!double.IsNaN(segment.StaStart))
                            chainage = segment.StaStart;
                        else
                            segment.StaStart = chainage;

                        // Segments without ISegment geometry are skipped and do not advance the
                        // running chainage.
                        geoSegment = segment.GetGeometry() as ISegment;
                        if (geoSegment != null)
                        {
                            if (chainage.BetWeen(chStart, chEnd) == 0)
                            {
                                yield return segment;
                            }
                            else
                            {
                                // Once a segment starts past chEnd, no later segment can be in
                                // range, so enumeration stops, including any remaining CoordGeoms.
                                if (chainage > chEnd)
                                    yield break;
                                // Still yields a segment that starts before chStart but contains
                                // it; for example, a segment at 100 with length 50 and chStart 120
                                // passes, because 120 >= 100 and 120 < 150.
                                if (chStart >= chainage && chStart < chainage + geoSegment.Length)
                                    yield return segment;
                            }

                            chainage += geoSegment.Length;
                        }
                    }

                    // If chStart lands exactly on the end chainage of this CoordGeom, its last
                    // segment is yielded, since the test above excludes a segment's end.
                    if (geoSegment != null)
                        if (chStart == chainage)
                            yield return segment;
                }
            }
            else
            {
                // Walks backward over CoordGeoms and segments, relying on stored StaStart values;
                // here the range runs from chEnd up to chStart.
                itrXmlCG = _Alignment.CoordGeomCollection.GetsReverse<XmlCoordGeom>().GetEnumerator();
                while (itrXmlCG.MoveNext())
                {
                    IEnumerator<XmlSegment> itrXmlSeg1 = itrXmlCG.Current.GeometryCollection.GetsReverse<XmlSegment>().GetEnumerator();
                    while (itrXmlSeg1.MoveNext())
                    {
                        segment = itrXmlSeg1.Current;
                        if (double.IsNaN(segment.StaStart))
                            throw new NotImplementedException("Segment has not StaStart property.");

                        geoSegment = segment.GetGeometry() as ISegment;
                        if (geoSegment != null)
                        {
                            chainage = segment.StaStart;
                            if (chainage.BetWeen(chEnd, chStart) == 0)
                            {
                                yield return segment;
                            }
                            else
                            {
                                // A segment ending below chEnd means every remaining one in
                                // reverse order is out of range too.
                                if (chainage + geoSegment.Length < chEnd)
                                    yield break;
                                // Yields the segment that contains chEnd even though its start
                                // lies below the range.
                                if (chEnd >= chainage && chEnd < chainage + geoSegment.Length)
                                    yield return segment;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Samples chainages from chStart toward chEnd every interval metres, starting each segment
        /// afresh. With includeTangents it also yields segment boundary points, and both directions
        /// finish with a point at the far end when sampling steps past it.
        /// </summary>
        public IEnumerable<ChainageData> Chainages(double chStart, double chEnd, double interval, bool includeTangents)
        {
            ChainageData point = new ChainageData();
            point.Length = 0.0;
            double len = 0.0, chainage = chStart;
            // NaN until the first point is built; that point's chainage becomes the origin for
            // every later Length.
            double chOfs = Double.NaN;
            ZENLARIX.Geometry.ISegment geoSegment = null;

            // Keeps the stepping loops finite when the interval is zero or tiny.
            if (Math.Abs(interval) < 0.001)
                interval = 0.001;
            if (chStart <= chEnd)
            {
                XmlSegment xmlSegmentPrev = null;
                IEnumerator<XmlSegment> itrXmlSeg = Segments(chStart, chEnd).GetEnumerator();
                while (itrXmlSeg.MoveNext())
                {
                    XmlSegment xmlSeg = itrXmlSeg.Current;

                    if (includeTangents)
                    {
                        point = PointStart(ref chOfs, xmlSeg);

                        //to repeat the first begin point 
                        if (xmlSegmentPrev == null && Math.Round(chOfs, 3) < Math.Round(chStart, 3))
                            chOfs = point.Length = Double.NaN;

                        yield return point;

                        // Moves the sample past the start point just emitted; the 3-decimal Equal
                        // also catches values like 99.9999.
                        while (chainage < xmlSeg.StaStart || chainage.Equal(xmlSeg.StaStart, 3))
                            chainage += interval;
                    }

                    // When sampling lags behind a segment start, it jumps to that start and emits
                    // it as an interior point at distance 0.
                    if (chainage < xmlSeg.StaStart)
                        chainage = xmlSeg.StaStart;
                    geoSegment = (ISegment)xmlSeg.GetGeometry();
                    while (chainage.BetWeen(chStart, chEnd) == 0)
                    {
                        len = chainage - xmlSeg.StaStart;
                        // A sample at or within 0.001 of the segment end is left for the next
                        // segment's start or for the closing end point.
                        if (len <= geoSegment.Length && !len.Equal(geoSegment.Length, 3))
                        {
                            //in segæent
                            point = PointIn(ref chOfs, xmlSeg, chainage);
                            yield return point;
                        }
                        else
                            break;

                        //next point
                        chainage += interval;
                    }

                    xmlSegmentPrev = xmlSeg;
                }

                if (xmlSegmentPrev != null)
                {
                    // Adds an exact chEnd point when stepping overshot it, unless the last point
                    // is already there or chEnd is the segment end. For example, start 0, end 50
                    // and interval 20 give 0, 20 and 40, then 60 > 50 adds 50.
                    if (chainage > chEnd)
                    {
                        len = chEnd - xmlSegmentPrev.StaStart;
                        if (len < geoSegment.Length && !point.Chainage.Equal(chEnd, 3) && !len.Equal(geoSegment.Length, 3))
                        {
                            //in segæent
                            point = PointIn(ref chOfs, xmlSegmentPrev, chEnd);
                            yield return point;
                        }
                    }

                    // Closes with the start of the second segment Segments yields from chEnd
                    // onward, or with the last segment's end when there is no second one.
                    if (includeTangents || len.Equal(geoSegment.Length, 3))
                    {
                        //Next segment
                        IEnumerator<XmlSegment> itrXmlSeg1 = Segments(chEnd, 99999999999.0).GetEnumerator();
                        if (itrXmlSeg1.MoveNext())
                        {
                            if (itrXmlSeg1.MoveNext())
                            {
                                point = PointStart(ref chOfs, itrXmlSeg1.Current);
                                yield return point;
                            }
                            else
                            {
                                point = PointEnd(ref chOfs, xmlSegmentPrev);
                                yield return point;
                            }
                        }
                        else
                        {
                            point = PointEnd(ref chOfs, xmlSegmentPrev);
                            yield return point;
                        }
                    }
                }
            }
            else
            {
                XmlSegment xmlSegmentPrev = null;
                IEnumerator<XmlSegment> itrXmlSeg = Segments(chStart, chEnd).GetEnumerator();
                while (itrXmlSeg.MoveNext())
                {
                    XmlSegment xmlSeg = itrXmlSeg.Current;
                    geoSegment = (ISegment)xmlSeg.GetGeometry();
                    // On the first segment only, backs the sample off by whole intervals until it
                    // is no longer past the segment's end.
                    if (xmlSegmentPrev == null) //First time
                        while (chainage > xmlSeg.StaStart + geoSegment.Length)
                            chainage -= interval;

                    // With tangents, the first point yielded is the end of the first segment, or
                    // the start of the segment that follows it.
                    if (xmlSegmentPrev == null && includeTangents)
                    {
                        //Next segment
                        IEnumerator<XmlSegment> itrXmlSeg1 = Segments(chStart, 99999999999.0).GetEnumerator();
                        if (itrXmlSeg1.MoveNext())
                        {
                            if (itrXmlSeg1.MoveNext())
                                point = PointStart(ref chOfs, itrXmlSeg1.Current);
                            else
                                point = PointEnd(ref chOfs, xmlSeg);
                        }
                        else
                            point = PointEnd(ref chOfs, xmlSeg);

                        //to repeat the first end point
                        if (Math.Round(chOfs, 3) > Math.Round(chStart, 3))
                            chOfs = point.Length = Double.NaN;

                        yield return point;

                        // Skips the sample that coincides with the end point just yielded.
                        if (chainage.Equal(xmlSeg.StaStart + geoSegment.Length, 3))
                            chainage -= interval;
                    }

                    while (chainage.BetWeen(chEnd, chStart) == 0)
                    {
                        len = chainage - xmlSeg.StaStart;
                        // A negative offset means the sample has stepped below this segment's
                        // start, so the next segment takes over.
                        if (len >= 0)
                        {
                            // An offset of zero to 4 decimals uses the exact start point rather
                            // than interpolating.
                            if (len.Equal(0.0, 4))  //It is a element of series repeated in assembled alignment!
                            {
                                point = PointStart(ref chOfs, xmlSeg);
                                yield return point;
                            }
                            else
                            {
                                //in segment
                                point = PointIn(ref chOfs, xmlSeg, chainage);
                                yield return point;
                            }
                        }
                        else
                            break;

                        //next point
                        chainage -= interval;
                    }

                    // Adds an exact chEnd point when stepping dropped below it inside this segment
                    // and no point is there yet. For example, chStart 100, chEnd 55 and interval
                    // 20 give 100, 80 and 60, then 40 adds 55.
                    if (chainage < chEnd && chEnd > xmlSeg.StaStart && !point.Chainage.Equal(chEnd, 4) && !xmlSeg.StaStart.Equal(chEnd, 3))
                    {
                        point = PointIn(ref chOfs, xmlSeg, chEnd);
                        yield return point;
                    }

                    // With tangents, ends each segment with its start point unless the last point
                    // already sits there.
                    if (includeTangents && !point.Chainage.Equal(xmlSeg.StaStart, 3))
                    {
                        point = PointStart(ref chOfs, xmlSeg);
                        yield return point;
                    }

                    xmlSegmentPrev = xmlSeg;
                }

                if (xmlSegmentPrev != null && includeTangents && !point.Chainage.Equal(xmlSegmentPrev.StaStart, 3))
                {
                    point = PointStart(ref chOfs, xmlSegmentPrev);
                    yield return point;
                }
            }
        }

        /// <summary>
        /// Builds the point at the segment start with its azimuth at distance 0; the first point
        /// built fixes chIni.
        /// </summary>
        private ChainageData PointStart(ref double chIni, XmlSegment segment)
        {
            ChainageData point = new ChainageData();
            ISegment geoSegment = (ISegment)segment.GetGeometry();

            point.Segment = segment;
            point.Chainage = segment.StaStart;
            point.Point = new Point3D(geoSegment.PointStart);
            point.Point.Z = GetHeight(point.Chainage);
            point.Azimuth = geoSegment.CalcDirectionAtDist(0.0);
            if (double.IsNaN(chIni))
                chIni = point.Chainage;
            point.Length = Math.Abs(point.Chainage - chIni);

            return point;
        }

        /// <summary>
        /// Builds the point at the segment end, at StaStart plus length, with its azimuth at the
        /// full length.
        /// </summary>
        private ChainageData PointEnd(ref double chIni, XmlSegment segment)
        {
            ChainageData point = new ChainageData();
            ISegment geoSegment = (ISegment)segment.GetGeometry();

            point.Segment = segment;
            point.Chainage = segment.StaStart + geoSegment.Length;
            point.Point = new Point3D(geoSegment.PointEnd);
            point.Point.Z = GetHeight(point.Chainage);
            point.Azimuth = geoSegment.CalcDirectionAtDist(geoSegment.Length);
            if (double.IsNaN(chIni))
                chIni = point.Chainage;
            point.Length = Math.Abs(point.Chainage - chIni);

            return point;
        }

        /// <summary>
        /// Interpolates along the segment using the absolute offset from its StaStart, so the point
        /// is the same whichever way the chainage was reached.
        /// </summary>
        private ChainageData PointIn(ref double chIni, XmlSegment segment, double chainage)
        {
            ChainageData point = new ChainageData();
            double len = Math.Abs(chainage - segment.StaStart);
            ISegment geoSegment = (ISegment)segment.GetGeometry();

            point.Segment = segment;
            point.Chainage = chainage;
            point.Point = geoSegment.ComputePointAlong(len);
            point.Point.Z = GetHeight(point.Chainage);
            point.Azimuth = geoSegment.CalcDirectionAtDist(len);
            if (double.IsNaN(chIni))
                chIni = point.Chainage;
            point.Length = Math.Abs(point.Chainage - chIni);

            return point;
        }

        /// <summary>
        /// Returns NaN when no vertical alignment applies or the chainage lies outside the first
        /// and last PVI stations. For example, PVIs at 0 and 500 give NaN at 520.
        /// </summary>
        private double GetHeight(double chainage)
        {
            if (_VtAlignment == null ||
                (_VtAlignment.PviCollection.Count == 0 ||
                 _VtAlignment.PviCollection[0].Station > chainage ||
                 _VtAlignment.PviCollection[_VtAlignment.PviCollection.Count - 1].Station < chainage))
                return Double.NaN;

            return _VtAlignment.GetHeightAtChainage(chainage);
        }
    }
}
