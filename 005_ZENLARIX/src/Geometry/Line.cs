namespace ZENLARIX.Geometry
{
    public class Line : ISegment 
    {
        #region Fields

        private Point3D m_PointStart;
        private Point3D m_PointEnd;

        #endregion

        #region Constructors
        public Line()
        { }
        public Line(Point3D pointStart, Point3D pointEnd)
        {
            // The end points are cloned so the caller's points stay separate. A null argument
            // throws here.
            this.m_PointStart = (Point3D)pointStart.Clone();
            this.m_PointEnd = (Point3D)pointEnd.Clone();
        }
        public Line(Line other)
        {
            if (other.PointStart != null)
                this.m_PointStart = (Point3D)other.PointStart.Clone();
            if (other.PointEnd != null)
                this.m_PointEnd = (Point3D)other.PointEnd.Clone();
        }
        #endregion

        #region Interfaces
        #region IGeometry implementation
        public bool IsEmpty
        {
            // Only the start point decides emptiness, and SetEmpty clears only that point.
            get { return (null == m_PointStart); }
        }
        public void SetEmpty()
        {
            this.m_PointStart = null;
        }
        public GeometryType GeometryType
        {
            get { return GeometryType.Line; }
        }
        public RectangleD BoundRect
        {
            // The argument order passed to RectangleD is min X, max X, max Y, min Y.
            get { return new RectangleD(System.Math.Min(this.m_PointEnd.X, this.m_PointStart.X), System.Math.Max(this.m_PointEnd.X, this.m_PointStart.X),
                System.Math.Max(this.m_PointEnd.Y, this.m_PointStart.Y), System.Math.Min(this.m_PointEnd.Y, this.m_PointStart.Y)); }
        }
        #endregion

        #region ISegment implemention
        public Point3D PointStart
        {
            get { return m_PointStart; }
            set { m_PointStart = value; }
        }
        public Point3D PointEnd
        {
            get { return m_PointEnd; }
            set { m_PointEnd = value; }
        }
        public double Length
        {
            get { return m_PointStart.ClosestDistance(m_PointEnd, true); }
        }

        #region Segment Memebers
        public Point3D ComputePointAlong(double distance)
        {
            // The azimuth depends only on the two end points, so ComputePointAlong extends past
            // the end for distances beyond Length. It does the same backwards for negative
            // distances.
            double radAzimuth = m_PointStart.AzimutTo(m_PointEnd);
            return m_PointStart.ComputePoint(radAzimuth, distance);
        }
        public Point3D ComputePointAlong(double distance, double offset)
        {
            double radAzimuth = m_PointStart.AzimutTo(m_PointEnd);
            Point3D pointOrigin = m_PointStart.ComputePoint(radAzimuth, distance);
            // The offset is measured at a right angle to the azimuth: positive to the right of the
            // direction of travel, negative to the left.
            return pointOrigin.ComputePoint(radAzimuth + (System.Math.PI / 2), offset);
        }

        /// <summary>
        /// A straight line has one direction, so the distance is ignored.
        /// </summary>
        public double CalcDirectionAtDist(double distance)
        {
            return m_PointStart.AzimutTo(m_PointEnd);
        }

        public Point3D GetNearestEndPoint(ref double distance, Point3D point)
        {
            double distToStart = m_PointStart.ClosestDistance(point, true);
            double distToEnd = m_PointEnd.ClosestDistance(point, true);
            // On a tie the start point is returned.
            if (distToEnd < distToStart)
            {
                distance = distToEnd;
                return m_PointEnd;
            }
            else
            {
                distance = distToStart;
                return m_PointStart;
            }
        }

        public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
        {
            // The vector order given is end then start. The sign of u below assumes this
            // direction, which keeps u between 0 and 1 from start to end.
            Vector segment = new Vector(m_PointEnd, m_PointStart);
            // carré de la longueur du segment
            double magnitude = segment.DotProduct(segment);

            // longueur nulle : pointStart == pointEnd
            if (magnitude == 0)
            {
                offset = m_PointStart.ClosestDistance(pointToProject, true);
                distanceAlongSegment = 0;
                pointProjected = (Point3D)m_PointStart.Clone();
                return;
            }

            // u is the start-relative position along the segment, in X and Y only. For example,
            // from (0,0) to (10,0) the point (4,3) gives u = 0.4 and a projected point of (4,0).
            double u = ((m_PointStart.X - pointToProject.X) * segment.X + (m_PointStart.Y - pointToProject.Y) * segment.Y) / magnitude;

            if (u >= 0 && u <= 1)
            {
                // The projected point is built from X and Y only.
                pointProjected = new Point3D(m_PointStart.X + u * (m_PointEnd.X - m_PointStart.X), m_PointStart.Y + u * (m_PointEnd.Y - m_PointStart.Y));
                offset = pointProjected.ClosestDistance(pointToProject, true);
            }

            // Aucun projeté ne tombe sur le patron ==> Calcul du projeté le plus proche
            else
            {
                offset = double.NaN;
                // Outside the segment, the nearer end point is used and its distance becomes the
                // offset. NaN is only a placeholder that is always overwritten.
                pointProjected = GetNearestEndPoint(ref offset, pointToProject);
            }
            // This is measured from the start to the projected point, so it is never negative and
            // it is the start's distance when the end point was chosen.
            distanceAlongSegment = m_PointStart.ClosestDistance(pointProjected, true);
        }
        #endregion
        #endregion

        public object Clone()
        {
            return new Line(this);
        }
        #endregion

        #region Class Internal Utils members

        /// <summary>
        /// Retourne la position du point par rapport au patron de la ligne. </summary>
        /// <remarks>
        /// Eg. Si je créer un point 10000 unités vers le nord du patron, la sub retournera 1. 
        /// Represente la différence entre deux produit vectoriel. 
        /// Caclulé par : http://forums.esri.com/Thread.asp?c=1&f=1101&t=63979#297979 
        /// Initialement appeler overhang dans code Access. 
        /// </remarks>
        /// <param name="point"></param>
        /// <returns></returns>
        public int PointPosition(Point3D point)
        {
            // The sign of the 2D cross product gives the side of the line the point lies on: 1,
            // -1, or 0 when the point is on the line. For example, the line from (0,0) to (1,0)
            // with point (0,5) gives 1.
            double x1 = PointEnd.X - PointStart.X;
            double y1 = PointEnd.Y - PointStart.Y;
            double z1 = point.Y * x1 - point.X * y1;
            double z2 = PointStart.Y * x1 - PointStart.X * y1;
            return System.Math.Sign(z2 - z1);
        }

        /// <summary>
        /// Renverser la direction de la ligne. 
        /// </summary>
        /// <remarks>
        /// eg. point début == point fin. 
        /// </remarks>
        public void SwapPoints()
        {
            // Only the start point is copied, so the new end point is a fresh copy while the new
            // start is the former end object.
            Point3D pointsTemp = new Point3D(m_PointStart);
            m_PointStart = this.m_PointEnd;
            m_PointEnd = pointsTemp;
        }
        #endregion
    }
}
