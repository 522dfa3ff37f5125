/*
 * Treats an ordered collection of segments as one path, whose length, end points, points along it
 * and direction all come from its parts. Distance queries walk the segments in order, summing
 * lengths until they reach the segment that contains the distance, then pass the leftover distance
 * to that segment; GetSegmentAtDist does this walk. ProjectPoint asks each segment for its own
 * projection and keeps the closest one. It shifts that result's along-distance by the lengths of
 * the segments before it. The copy constructor clones every segment.
 */
using ZENLARIX.Collections;
using System.Xml.Serialization;

namespace ZENLARIX.Geometry
{
    public class Polyline : SegmentCollection, ISegment
    {
        #region Fields

        #endregion

        #region Constructors

        public Polyline() : base()
        { }

        /// <summary>
        /// Clones each segment, so the copy's segments are separate objects, and editing them does
        /// not change the source polyline.
        /// </summary>
        public Polyline(Polyline other)
        {
            // Copie profonde
            List.Clear();
            foreach (ISegment segment in other.List)
            {
                List.Add((ISegment)segment.Clone());
            }
        }
        #endregion

        #region Interface
        #region IGeometry implementation

        public bool IsEmpty
        {
            get { return List.Count == 0; }
        }
        public void SetEmpty()
        {
            List.Clear();
        }
        public GeometryType GeometryType
        {
            get { return GeometryType.Polyline; }
        }
        #endregion

        #region ISegment implemention
        /// <summary>
        /// On an empty polyline the getter returns a new default Point3D rather than null, and the
        /// setter does nothing.
        /// </summary>
        public Point3D PointStart
        {
            get
            {
                if(!IsEmpty)
                    return ((ISegment)List[0]).PointStart;
                else
                    return new Point3D();
            }
            set
            {
                if (!IsEmpty)
                    ((ISegment)List[0]).PointStart = value;
            }
        }

        public Point3D PointEnd
        {
            get
            {
                if (!IsEmpty)
                    return ((ISegment)List[List.Count - 1]).PointEnd;
                else
                    return new Point3D();
            }
            set
            {
                if (!IsEmpty)
                    ((ISegment)List[List.Count - 1]).PointEnd = value;
            }
        }

        /// <summary>
        /// The sum of all segment lengths, which is 0 when there are no segments.
        /// </summary>
        public double Length
        {
            get
            {
                double length = 0;
                foreach (ISegment segment in this)
                    length += segment.Length;
                return length;
            }
        }

        /// <summary>
        /// For segments of length 10 and 5 and a distance of 12, the lookup returns the second
        /// segment with dist 10, and that segment is asked for the point 2 along it. A distance
        /// past the end yields a default Point3D.
        /// </summary>
        public Point3D ComputePointAlong(double distance)
        {
            double dist;
            ISegment idxSeg = this.GetSegmentAtDist(out dist, distance);
            if (idxSeg != null)
                return idxSeg.ComputePointAlong(distance - dist);
            else
                return new Point3D();
        }
        public Point3D ComputePointAlong(double distance, double offset)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// A distance outside the path gives NaN, so callers must test the result with
        /// double.IsNaN.
        /// </summary>
        public double CalcDirectionAtDist(double distance)
        {
            double dist;
            ISegment idxSeg = GetSegmentAtDist(out dist, distance);

            if (idxSeg != null)
                return idxSeg.CalcDirectionAtDist(distance - dist);
            else
            {
                // Si la dist est égale à la distance parcourue, 
                // on doit pouvoir déterminer la direction du dernier segment. 
                if (!IsEmpty && MyMath.Equal(dist, distance, 3))
                {
                    // This branch is normally not reached, since GetSegmentAtDist
                    // already handles the end point with the same tolerance.
                    return ((ISegment)List[List.Count - 1]).CalcDirectionAtDist(distance - dist);
                }
                else
                {
                    return double.NaN;
                }
            }
        }
        /// <summary>
        /// With no segments, the outputs are an offset of double.MaxValue, a distance of NaN and a
        /// default Point3D.
        /// </summary>
        public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
        {
            double offsetTemp = double.MaxValue;
            double distAlongSegment = double.NaN;
            double distFromPremierPoint = 0;
            Point3D pointProjeteTemp = new Point3D();

            //Pour chaque segment...
            foreach (ISegment segment in this)
            {
                // The out parameters act as scratch space for each segment's own result; the final
                // values are assigned after the loop.
                segment.ProjectPoint(out pointProjected, out distanceAlongSegment, out offset, pointToProject);

                //Si le point projeté sur le segment est le plus proche, on store l'ensemble
                if (offsetTemp > offset)
                {
                    offsetTemp = offset;
                    // For segments of length 10 and 5, a best hit 2 along the second segment gives
                    // 10 + 2 = 12. Only a strictly smaller offset replaces the stored result, so a
                    // tie keeps the earlier segment.
                    distAlongSegment = distFromPremierPoint + distanceAlongSegment;
                    pointProjeteTemp = pointProjected;
                }
                //Recalcul de la distance parcourue le long du premier segment
                distFromPremierPoint = distFromPremierPoint + segment.Length;
            }
            
            offset = offsetTemp;
            distanceAlongSegment = distAlongSegment;
            pointProjected = pointProjeteTemp;

        }
        #endregion

        #endregion


        #region Class Internal Utils Members

        /// <summary>
        /// Obtenir le segment à la distance donnée le long de la polyline. 
        /// </summary>
        /// <param name="length"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        private ISegment GetSegmentAtDist(out double length, double distance)
        {
            length = 0;

            if (Count > 0)
            {
                foreach (ISegment segment in this)
                {
                    // The strict comparison makes a distance exactly on a joint belong to the
                    // following segment. With lengths 10 and 5, a distance of 10 returns the
                    // second segment with length 10.
                    if (length + segment.Length > distance)
                    {
                        return segment;
                    }
                    length += segment.Length;
                }

                // Catches the very end of the path, which the strict test above never selects. It
                // compares the total length with the distance using MyMath.Equal and the argument
                // 3.
                if (MyMath.Equal(length, distance, 3))
                {
                    ISegment segment = (ISegment)List[List.Count - 1];
                    // Steps back to the start of the last segment, so callers subtract the right
                    // base. For a distance of 15 on lengths 10 and 5, the remainder passed on is
                    // 5.
                    length -= segment.Length;
                    return segment;
                }
            }

            return null;
        }

        #endregion
    }
}
