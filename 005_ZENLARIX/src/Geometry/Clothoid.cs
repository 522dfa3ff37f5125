/*
 * Models a clothoid (Euler spiral) segment whose curvature changes linearly with length between
 * RadiusStart and RadiusEnd, placed by its start point and start azimuth Direction. Positions use
 * an azimuth measured from +Y toward +X, so a step z at azimuth g adds z·sin g to X and z·cos g to
 * Y. Every spatial method splits into four cases: straight start, straight end, shrinking radius
 * and growing radius. The two finite cases first step from the start point to the spiral's virtual
 * origin, where the radius would be infinite, and work from there. Local coordinates come from the
 * Fresnel series in the CalcClothCoord overloads, scaled by Parameter, which is computed lazily
 * from the radii and Length. ProjectPoint turns a point into unit-spiral coordinates, solves for
 * its foot with the iterative ProjectPointA1, and maps the answer back through ComputePointAlong.
 */
using System;
using static System.Math;
using ZENLARIX.Geometry;

namespace ZENLARIX.Geometry
{
    public class Clothoid : ISegment, IGeometry, System.ICloneable
    {

        #region 字段/私有
        /// <summary>
        /// Start azimuth in radians, measured from +Y toward +X.
        /// </summary>
        private double m_Direction;
        private double m_RadiusStart;
        private double m_RadiusEnd;
        /// <summary>
        /// NaN means the value is not yet computed. The Parameter getter fills it from the radii
        /// and Length on first read and never recomputes it. So if RadiusStart, RadiusEnd or Length
        /// change afterwards, Parameter must be set again (or back to NaN) for the new values to
        /// count.
        /// </summary>
        private double m_Parameter = double.NaN;
        /// <summary>
        /// True adds deflection angles to the azimuth and false subtracts them, in every branch
        /// below.
        /// </summary>
        private bool m_IsClockwise;
        private Point3D m_PointStart;
        private Point3D m_PointEnd;
        /// <summary>
        /// Stored exactly as set; nothing in this class checks it against the end points or the
        /// radii.
        /// </summary>
        private double m_Length;
        #endregion
        /// <summary>
        /// 构造.
        /// </summary>
        public Clothoid()
        {
        }
        /// <summary>
        /// 复制构造.
        /// </summary>
        /// <param name="other"></param>
        public Clothoid(Clothoid other)
        {
            // Both end points are cloned, so the copy does not share Point3D instances. The raw
            // m_Parameter is copied, so a parameter that is still NaN stays lazy in the copy.
            if (other.PointStart != null)
                m_PointStart = (Point3D)other.PointStart.Clone();
            if (other.PointEnd != null)
                m_PointEnd = (Point3D)other.PointEnd.Clone();
            m_Length = other.Length;
            m_Parameter = other.m_Parameter;
            m_IsClockwise = other.IsClockwise;
            m_RadiusStart = other.RadiusStart;
            m_RadiusEnd = other.RadiusEnd;
            m_Direction = other.Direction;
        }
        /// <summary>
        /// 方向.弧度制.
        /// </summary>
        public double Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }
        /// <summary>
        /// 起点半径值.
        /// 无穷大时表示无穷大.
        /// 数值带正负号表示左右GHC.
        /// </summary>
        public double RadiusStart
        {
            get { return m_RadiusStart; }
            set
            {
                // A radius of 0 is stored as positive infinity, meaning a straight end. The
                // geometry methods test with double.IsInfinity, which also accepts negative
                // infinity, and they use only radius magnitudes; the turn side comes from
                // IsClockwise.
                if (value != 0)
                {
                    m_RadiusStart = value;
                }
                else
                {
                    m_RadiusStart = double.PositiveInfinity;
                }
            }
        }
        /// <summary>
        /// 终点半径值.参考曲线起点半径值描述.
        /// </summary>
        public double RadiusEnd
        {
            get { return m_RadiusEnd; }
            set
            {
                // Uses the same zero-to-infinity rule as RadiusStart.
                if (value != 0)
                {
                    m_RadiusEnd = value;
                }
                else
                {
                    m_RadiusEnd = double.PositiveInfinity;
                }
            }
        }
        /// <summary>
        /// 曲线参数.
        /// </summary>
        public double Parameter
        {
            get
            {
                // Example: RadiusStart infinite, RadiusEnd 250 and Length 100 give √25000 ≈ 158.11
                // on the first read, and that value is cached.
                if (double.IsNaN(m_Parameter))
                    CalcParameter();
                return m_Parameter;
            }
            set { m_Parameter = value; }
        }
        /// <summary>
        /// 判断曲线旋向.
        /// 与方向角配合使用.
        /// </summary>
        public bool IsClockwise
        {
            get { return m_IsClockwise; }
            set { m_IsClockwise = value; }
        }

        /// <summary>
        /// Gets a System.Boolean value indicating whether whether this Segment is empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Only the start point decides emptiness, and SetEmpty clears only that field.
                if (null == m_PointStart)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Segment 所属的对象类型.
        /// </summary>
        public GeometryType GeometryType
        {
            get { return GeometryType.Clothoid; }
        }

        /// <summary>
        /// 参考全局坐标系.
        /// </summary>
        public RectangleD BoundRect
        {
            get
            {
                // The box covers only the two end points. RectangleD receives min X, max X, max Y
                // and min Y, in that order; a null end point throws NullReferenceException here.
                return new RectangleD(
                    Min(m_PointEnd.X, m_PointStart.X),
                    Max(m_PointEnd.X, m_PointStart.X),
                    Max(m_PointEnd.Y, m_PointStart.Y),
                    Min(m_PointEnd.Y, m_PointStart.Y));
            }
        }

        /// <summary>
        /// 起点.
        /// </summary>
        public Point3D PointStart
        {
            get { return m_PointStart; }
            set
            {
                m_PointStart = value;
            }
        }
        /// <summary>
        /// 终点.
        /// </summary>
        public Point3D PointEnd
        {
            get { return m_PointEnd; }
            set
            {
                m_PointEnd = value;
            }
        }
        /// <summary>
        /// 弧长.
        /// 由曲线终点起点以及曲率半径值确定，涉及校验.
        /// </summary>
        public double Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        #region Methods
        /// <summary>
        /// Sets this segment to empty
        /// </summary>
        public void SetEmpty()
        {
            m_PointStart = null;
        }

        public object Clone()
        {
            return new Clothoid(this);
        }

        /// <summary>
        /// Point at distance along the spiral, moved by offset square to the direction there
        /// (positive to the right of the direction of travel).
        /// </summary>
        public Point3D ComputePointAlong(double distance, double offset)
        {
            // The point comes from the overload below. Adding PI/2 to an azimuth counted clockwise
            // from +Y turns to the right of travel.
            return ComputePointAlong(distance).ComputePoint(CalcDirectionAtDist(distance) + PI / 2, offset);
        }

        /// <summary>
        /// 求起点沿线方向距离为distance的点.
        /// </summary>
        /// <param name="distance"></param>
        /// <returns>全局坐标系下的曲线点。</returns>
        public Point3D ComputePointAlong(double distance)
        {
            // Distances under 0.001 return the stored start instance itself, so changing the
            // result moves this curve's start.
            if (distance < 0.001)
                return PointStart;

            Point3D pResult;
            double l, s, h;
            double shi, xigema, gama, length, x, y, z;
            // Straight start. (l, s) are the spiral's own coordinates at distance, with l along
            // the start tangent. shi is the chord's deflection from that tangent and z the chord
            // length, so the point is the start moved z along azimuth Direction ± shi.
            if (double.IsInfinity(RadiusStart))
            {
                CalcClothCoord(distance, Parameter, out l, out s);
                shi = Atan(s / l);
                z = Sqrt(l * l + s * s);
                if (IsClockwise)
                    gama = Direction + shi;
                else
                    gama = Direction - shi;

                gama = MyMath.AngleFrom0To2Pi(gama);
                pResult = new Point3D(m_PointStart);
                pResult.X += z * Sin(gama);
                pResult.Y += z * Cos(gama);

                return pResult;
            }
            else if (double.IsInfinity(RadiusEnd))
            {
                // Straight end: the spiral's origin lies at the end point. (h, shi) are the
                // start's origin-frame coordinates, Length from the origin; (l, s) are the wanted
                // point's coordinates, Length − distance from the origin. Their differences give
                // the chord from the start to the point.
                CalcClothCoord(Length, Parameter, out h, out shi);
                length = Length - distance;
                CalcClothCoord(length, Parameter, out l, out s);

                l = h - l;
                s = shi - s;
                shi = Atan(l / s);

                // xigema = Length²/(2·Parameter²) is the tangent angle at the start. It is
                // combined with the chord's angle in the origin frame to turn the chord into a
                // deflection from Direction.
                xigema = Pow(Length, 2) / (2 * Pow(Parameter, 2));
                if (IsClockwise)
                    gama = Direction + (shi - (PI / 2 - xigema));
                else
                    gama = Direction - (shi - (PI / 2 - xigema));

                gama = MyMath.AngleFrom0To2Pi(gama);
                z = Sqrt(l * l + s * s);
                pResult = new Point3D(m_PointStart);
                pResult.X += z * Sin(gama);
                pResult.Y += z * Cos(gama);

                return pResult;
            }
            else
            {
                // Both radii are finite. Only their magnitudes are compared, to decide whether the
                // start or the end lies nearer the virtual origin.
                double rs = Abs(RadiusStart), re = Abs(RadiusEnd);
                if (rs > re)
                {
                    // Shrinking radius: x = A²/re is the end's distance from the virtual origin,
                    // and length = x − Length is the start's. Example: A = 200, re = 200 and
                    // Length = 100 give x = 200 and length = 100 (radius 400 at the start), so
                    // distance 50 is evaluated 150 from the origin.
                    x = Pow(Parameter, 2) / re;
                    length = x - Length;
                    xigema = Pow(length, 2) / (2 * Pow(Parameter, 2));
                    CalcClothCoord(xigema, out l, out s);
                    y = Atan(s / l);
                    l *= Parameter;
                    s *= Parameter;
                    z = Sqrt(l * l + s * s);
                    // First leg: from the start back to the virtual origin. It uses the reversed
                    // (+PI) chord of the unit spiral at tangent angle xigema, scaled by Parameter.
                    if (IsClockwise)
                        gama = Direction - (xigema - y) + PI;
                    else
                        gama = Direction + PI + (xigema - y);

                    gama = MyMath.AngleFrom0To2Pi(gama);
                    pResult = new Point3D(m_PointStart);
                    pResult.X += z * Sin(gama);
                    pResult.Y += z * Cos(gama);

                    // Second leg: from the origin forward to the point at origin distance length +
                    // distance. The chord deflection shi is applied from the origin tangent's
                    // azimuth, Direction ∓ xigema.
                    distance = length + distance;
                    h = Pow(distance, 2) / (2 * Pow(Parameter, 2));
                    CalcClothCoord(h, out l, out s);
                    shi = Atan(s / l);
                    l *= Parameter;
                    s *= Parameter;
                    z = Sqrt(l * l + s * s);
                    if (IsClockwise)
                        gama = Direction - xigema + shi;
                    else
                        gama = Direction + xigema - shi;

                    gama = MyMath.AngleFrom0To2Pi(gama);
                    pResult.X += z * Sin(gama);
                    pResult.Y += z * Cos(gama);

                    return pResult;
                }
                else if (re > rs)
                {
                    // Growing radius: x = A²/rs is the start's distance from the virtual origin,
                    // which lies past the end. Example: A = 200, rs = 200 and Length = 100 put the
                    // start at 200 and the end at 100 from the origin; distance 30 is evaluated at
                    // 170.
                    x = Pow(Parameter, 2) / rs;
                    xigema = Pow(x, 2) / (2 * Pow(Parameter, 2));
                    CalcClothCoord(xigema, out h, out shi);
                    y = Atan(shi / h);

                    h *= Parameter;
                    shi *= Parameter;

                    z = Sqrt(h * h + shi * shi);
                    if (IsClockwise)
                        gama = Direction + (xigema - y);
                    else
                        gama = Direction - (xigema - y);

                    gama = MyMath.AngleFrom0To2Pi(gama);

                    pResult = new Point3D(m_PointStart);
                    pResult.X += z * Sin(gama);
                    pResult.Y += z * Cos(gama);

                    length = x - Length;
                    // length + Length − distance equals x − distance, the point's distance from
                    // the origin. The second leg runs out from the origin to that point, reversed
                    // with +PI.
                    distance = length + Length - distance;
                    h = Pow(distance, 2) / (2 * Pow(Parameter, 2));
                    CalcClothCoord(h, out l, out s);
                    y = Atan(s / l);
                    l *= Parameter;
                    s *= Parameter;
                    z = Sqrt(l * l + s * s);
                    if (IsClockwise)
                        gama = Direction + (xigema - y) + PI;
                    else
                        gama = Direction - (xigema - y) + PI;

                    gama = MyMath.AngleFrom0To2Pi(gama);

                    pResult.X += z * Sin(gama);
                    pResult.Y += z * Cos(gama);

                    return pResult;
                }
            }
            // Reached when both radii are finite with equal magnitude, since neither branch above
            // takes that case; the coordinate origin is returned.
            return new Point3D(0, 0, 0);
        }

        /// <summary>
        /// 求离指定某点最近的端点坐标及距离.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="distance">最近端点到指定点的距离.</param>
        /// <returns>最近端点.</returns>
        public Point3D GetNearestEndPoint(ref double distance, Point3D point)
        {
            // When both distances are equal, the start point is returned.
            double dt1 = m_PointStart.ClosestDistance(point, true);
            double dt2 = m_PointEnd.ClosestDistance(point, true);
            if (dt2 < dt1)
            {
                distance = dt2;
                return m_PointEnd;
            }

            distance = dt1;
            return m_PointStart;
        }

        /// <summary>
        /// 求线外侧某一点到线的垂线的参数，垂足，垂距以及垂点到曲线起点的距离.
        /// </summary>
        /// <param name="pointProjected">垂足坐标.</param>
        /// <param name="distanceAlongSegment">垂足到曲线起点的弧长.</param>
        /// <param name="offset">垂距.</param>
        /// <param name="pointToProject">曲线外侧点坐标.</param>
        public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject)
        {
            // These defaults stay in place if the solve fails: a default-constructed Point3D, and
            // double.MaxValue for both distance and offset.
            pointProjected = new Point3D();
            distanceAlongSegment = double.MaxValue;
            offset = double.MaxValue;
            // Straight start. The target is moved into the start-tangent frame (along, lateral)
            // and divided by Parameter, which gives unit-spiral coordinates that ProjectPointA1
            // can solve.
            if (double.IsInfinity(m_RadiusStart))
            {
                Point3D start = (Point3D)m_PointStart.Clone();
                double directionA;
                Point3D temp = pointToProject - start;
                directionA = m_Direction;
                Point3D point = new Point3D(
                    (temp.Y * Cos(directionA) + temp.X * Sin(directionA)) / Parameter,
                    (temp.Y * Sin(directionA) - temp.X * Cos(directionA)) / Parameter);
                // Clockwise spirals are passed through Symmetric with a vector along the local x
                // axis, so a single solver serves both turn sides.
                if (IsClockwise)
                {
                    point = point.Symmetric(new Vector(10, 0));
                }
                // Points at or behind the start's normal project onto the start point itself.
                if (point.X <= 0)//都在点的左侧.
                {
                    distanceAlongSegment = 0;
                    pointProjected = m_PointStart;
                    offset = Abs(m_PointStart.ClosestDistance(pointToProject, true));
                }
                else
                {
                    double s, l, t;
                    // ProjectPointA1 returns a unit-spiral distance; multiplying by Parameter
                    // gives real arc length. A result of Length or more clamps to the end point.
                    ProjectPointA1(out point, out s, out l, point);
                    s = s * Parameter;
                    if (s >= Length)//垂点超出曲线的终点.
                    {
                        distanceAlongSegment = Length;
                        pointProjected = m_PointEnd;
                        offset = Abs(pointProjected.ClosestDistance(pointToProject, true));
                    }
                    else
                    {
                        // NaN means the iteration did not converge, and the method returns with
                        // the defaults.
                        if (double.IsNaN(s))//垂点超出变曲率点到曲线的起点.
                            return;

                        distanceAlongSegment = s;
                        offset = Abs(l * Parameter);
                        pointProjected = ComputePointAlong(distanceAlongSegment);
                    }
                }
            }
            else if (double.IsInfinity(RadiusEnd))
            {
                // Straight end. The frame is placed at the end point, where the spiral's origin
                // lies, with its tangent at Direction ± xigema. Dividing the along axis by
                // −Parameter makes local x run back toward the start.
                Point3D start = (Point3D)m_PointEnd.Clone();
                double xigema = Pow(Length, 2) / (2 * Pow(Parameter, 2));
                double directionA;
                if (IsClockwise)
                    directionA = m_Direction + xigema;
                else
                    directionA = m_Direction - xigema;

                directionA = MyMath.AngleFrom0To2Pi(directionA);
                Point3D temp = pointToProject - start;
                Point3D point = new Point3D(
                    (temp.Y * Cos(directionA) + temp.X * Sin(directionA)) / -Parameter,
                    (temp.Y * Sin(directionA) - temp.X * Cos(directionA)) / Parameter);
                if (IsClockwise)
                {
                    point = point.Symmetric(new Vector(10, 0));
                }
                // Points beyond the end project onto the end. A solved s of Length or more,
                // measured from the end, clamps to the start; otherwise the arc from the start is
                // Length − s.
                if (point.X <= 0.0)
                {
                    distanceAlongSegment = Length;
                    pointProjected = m_PointEnd;
                    offset = Abs(pointProjected.ClosestDistance(pointToProject, true));
                }
                else
                {
                    double s, l, t;
                    ProjectPointA1(out point, out s, out l, point);
                    s = s * Parameter;
                    if (s >= Length)
                    {
                        distanceAlongSegment = 0;
                        pointProjected = m_PointStart;
                        offset = Abs(pointProjected.ClosestDistance(pointToProject, true));
                    }
                    else
                    {
                        if (double.IsNaN(s))
                            return;

                        distanceAlongSegment = Length - s;
                        offset = Abs(l * Parameter);
                        pointProjected = ComputePointAlong(distanceAlongSegment);
                    }
                }

            }
            else
            {
                double rs = Abs(RadiusStart), re = Abs(RadiusEnd);
                if (rs > re)
                {
                    // Shrinking radius. The frame origin is the virtual origin, found as in
                    // ComputePointAlong, with tangent Direction ∓ xigema. The solved s is then
                    // measured from that origin, and the curve covers x − Length to x.
                    double x = Pow(Parameter, 2) / re;
                    double length = x - Length;
                    double xigema = Pow(length, 2) / (2 * Pow(Parameter, 2));
                    double l, s, shi;
                    CalcClothCoord(xigema, out l, out s);
                    double y = Atan(s / l);
                    l *= Parameter;
                    s *= Parameter;
                    double z = Sqrt(l * l + s * s);
                    double gama;
                    if (IsClockwise)
                        gama = Direction - (xigema - y) + PI;
                    else
                        gama = Direction + PI + (xigema - y);

                    gama = MyMath.AngleFrom0To2Pi(gama);
                    Point3D start = new Point3D(m_PointStart);
                    start.X += z * Sin(gama);
                    start.Y += z * Cos(gama);
                    double directionA;
                    if (IsClockwise)
                        directionA = Direction - xigema;
                    else
                        directionA = Direction + xigema;

                    directionA = MyMath.AngleFrom0To2Pi(directionA);
                    Point3D temp = pointToProject - start;
                    Point3D point = new Point3D(
                        (temp.Y * Cos(directionA) + temp.X * Sin(directionA)) / Parameter,
                        (temp.Y * Sin(directionA) - temp.X * Cos(directionA)) / Parameter);
                    if (IsClockwise)
                    {
                        point = point.Symmetric(new Vector(10, 0));
                    }
                    ProjectPointA1(out point, out s, out shi, point);
                    s *= Parameter;
                    // s ≥ x clamps to the end and s ≤ x − Length clamps to the start. Otherwise
                    // the start's offset is removed: x = 200, Length = 100 and s = 150 give 50.
                    if (s >= x)
                    {
                        distanceAlongSegment = Length;
                        pointProjected = m_PointEnd;
                        offset = Abs(pointProjected.ClosestDistance(pointToProject, true));
                    }
                    else if (s <= x - Length)
                    {
                        distanceAlongSegment = 0;
                        pointProjected = m_PointStart;
                        offset = Abs(pointProjected.ClosestDistance(pointToProject, true));
                    }
                    else
                    {
                        if (double.IsNaN(s))
                            return;

                        distanceAlongSegment = s - (x - Length);
                        offset = Abs(shi * Parameter);
                        pointProjected = ComputePointAlong(distanceAlongSegment);
                    }
                }
                else if (re > rs)
                {
                    // Growing radius. The virtual origin lies past the end and the along axis is
                    // flipped with −Parameter. s ≥ x clamps to the start and s ≤ x − Length to the
                    // end; otherwise the arc from the start is x − s.
                    double x = Pow(Parameter, 2) / rs;
                    double xigema = Pow(x, 2) / (2 * Pow(Parameter, 2));
                    double l, s, shi;
                    CalcClothCoord(xigema, out l, out s);
                    double y = Atan(l / s);
                    l *= Parameter;
                    s *= Parameter;
                    double z = Sqrt(l * l + s * s);
                    double gama;
                    if (IsClockwise)
                        gama = Direction + (y - (PI / 2 - xigema));
                    else
                        gama = Direction - (y - (PI / 2 - xigema));

                    gama = MyMath.AngleFrom0To2Pi(gama);
                    Point3D start = new Point3D(m_PointStart);
                    start.X += z * Sin(gama);
                    start.Y += z * Cos(gama);
                    double directionA;
                    if (IsClockwise)
                        directionA = Direction + xigema;
                    else
                        directionA = Direction - xigema;

                    directionA = MyMath.AngleFrom0To2Pi(directionA);
                    Point3D temp = pointToProject - start;
                    Point3D point = new Point3D(
                        (temp.Y * Cos(directionA) + temp.X * Sin(directionA)) / -Parameter,
                        (temp.Y * Sin(directionA) - temp.X * Cos(directionA)) / Parameter);
                    if (IsClockwise)
                    {
                        point = point.Symmetric(new Vector(10, 0));
                    }
                    ProjectPointA1(out point, out s, out shi, point);
                    s *= Parameter;
                    if (s >= x)
                    {
                        distanceAlongSegment = 0;
                        pointProjected = m_PointStart;
                        offset = Abs(pointProjected.ClosestDistance(pointToProject, true));
                    }
                    else if (s <= x - Length)
                    {
                        distanceAlongSegment = Length;
                        pointProjected = m_PointEnd;
                        offset = Abs(pointProjected.ClosestDistance(pointToProject, true));
                    }
                    else
                    {
                        if (double.IsNaN(s))
                            return;

                        distanceAlongSegment = x - s;
                        offset = Abs(shi * Parameter);
                        pointProjected = ComputePointAlong(distanceAlongSegment);
                    }
                }
            }
        }
        #endregion
        #region 插值
        /// <summary>
        /// Stores the result in m_Parameter, which the Parameter getter returns from then on.
        /// </summary>
        private double CalcParameter()
        {
            m_Parameter = Clothoid.CalcParameter(RadiusStart, RadiusEnd, Length);
            return m_Parameter;
        }
        /// <summary>
        /// Tangent azimuth at distance from the start. The tangent angle s²/(2A²), measured from
        /// the point of infinite radius, is added for clockwise spirals and subtracted otherwise.
        /// </summary>
        public double CalcDirectionAtDist(double distance)
        {
            if (distance < 0.001)
                return Direction;

            double xigema;
            double length;
            if (double.IsInfinity(RadiusStart))
            {
                // Example: A = 200 and distance 100 give 10000/80000 = 0.125 rad, so a clockwise
                // spiral heading 0 turns to 0.125.
                double value = Pow(distance, 2) / (2 * Pow(Parameter, 2));
                double directionA;
                if (IsClockwise)
                    directionA = Direction + value;
                else
                    directionA = Direction - value;

                directionA = MyMath.AngleFrom0To2Pi(directionA);
                return directionA;
            }
            else if (double.IsInfinity(RadiusEnd))
            {
                // Straight end. The deflection so far is the start's angle xigema minus the angle
                // still left to the origin at the end, (Length − distance)²/(2A²).
                xigema = Pow(Length, 2) / (2 * Pow(Parameter, 2));
                length = Length - distance;
                double value = Pow(length, 2) / (2 * Pow(Parameter, 2));
                double directionA;
                if (IsClockwise)
                    directionA = Direction + (xigema - value);
                else
                    directionA = Direction - (xigema - value);

                directionA = MyMath.AngleFrom0To2Pi(directionA);
                return directionA;
            }
            else
            {
                double rs = Abs(RadiusStart), re = Abs(RadiusEnd);
                if (rs > re)
                {
                    // Both distances are shifted to the virtual origin as in ComputePointAlong.
                    // The difference of the two tangent angles is then applied to Direction.
                    double r = Pow(Parameter, 2) / re;
                    length = r - Length;
                    xigema = Pow(length, 2) / (2 * Pow(Parameter, 2));
                    distance = length + distance;
                    double value = Pow(distance, 2) / (2 * Pow(Parameter, 2));
                    double directionA;
                    if (IsClockwise)
                        directionA = Direction + (value - xigema);
                    else
                        directionA = Direction - (value - xigema);

                    directionA = MyMath.AngleFrom0To2Pi(directionA);
                    return directionA;
                }
                else if (re > rs)
                {
                    double r = Pow(Parameter, 2) / rs;
                    xigema = Pow(r, 2) / (2 * Pow(Parameter, 2));
                    length = r - Length;
                    distance = length + Length - distance;
                    double value = Pow(distance, 2) / (2 * Pow(Parameter, 2));
                    double directionA;
                    if (IsClockwise)
                        directionA = Direction + (xigema - value);
                    else
                        directionA = Direction - (xigema - value);

                    directionA = MyMath.AngleFrom0To2Pi(directionA);
                    return directionA;
                }
            }
            // Reached only for two finite radii of equal magnitude.
            return double.NaN;
        }
        /// <summary>
        /// 求参数段上某一点的曲率半径.
        /// </summary>
        /// <param name="distance"></param>
        /// <returns></returns>
        public double CalcRadiusAtDist(double distance)
        {
            throw new InvalidOperationException("todo:");
        }

        /// <summary>
        /// 求放大比例为1时的缓和曲线中某一变量x处的(x,y)。
        /// </summary>
        /// <param name="t"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void CalcClothCoord(double t, out double x, out double y)
        {
            // t is a tangent angle on a spiral with parameter 1. Above 6.319012 the work passes to
            // the distance overload, with distance √(2t) and parameter 1.
            if (t > 6.319012)
            {
                CalcClothCoord(Sqrt(2 * t), 1, out x, out y);
                return;
            }
            x = 0;
            y = 0;
            {
                double a, b;
                // Sums 25 terms of a series in t. The inner loop builds b = (2i−1)! and a =
                // (2i−2)!, where a skips the first factor. Example i = 2: j runs 3, 2, 1, giving b
                // = 6 and a = 2.
                for (int i = 1; i <= 25; i++)
                {
                    a = 1;
                    b = 1;
                    for (int j = 2 * i - 1; j >= 1; j--)
                    {
                        if (j < 2 * i - 1)
                            a *= j;
                        b *= j;
                    }

                    x = x + Pow(-1, i + 1) * Pow(t, 2 * i - 2) / ((4 * i - 3) * a);
                    y = y + Pow(-1, i + 1) * Pow(t, 2 * i - 1) / ((4 * i - 1) * b);
                }
            }

            // The sums hold only powers of t. Multiplying by √(2t), the unit spiral's length at
            // angle t, turns them into coordinates; t = 0 yields (0, 0).
            x = x * Sqrt(2 * t);
            y = y * Sqrt(2 * t);
        }
        /// <summary>
        /// 求期望曲线的参数.
        /// </summary>
        /// <param name="startRadius"></param>
        /// <param name="endRadius"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static double CalcParameter(double startRadius, double endRadius, double length)
        {
            // With one end straight, A = √(L·R), using the other radius.
            if (double.IsInfinity(startRadius))
            {
                return Sqrt(Abs(length * endRadius));
            }
            else if (double.IsInfinity(endRadius))
            {
                return Sqrt(Abs(length * startRadius));
            }

            // Both finite: L = A²/rb − A²/ra, so A² = L·ra·rb/(ra − rb). Example: ra = 400, rb =
            // 200 and L = 100 give A² = 40000 and A = 200.
            double ra, rb;
            double r1 = Abs(startRadius);
            double r2 = Abs(endRadius);
            ra = Max(r1, r2);
            rb = Min(r1, r2);
            return Sqrt(ra * (length * rb / (ra - rb)));

        }
        /// <summary>
        /// 查询平曲线线外侧某点到曲线的垂距.
        /// </summary>
        /// <param name="pointProjected">垂足.</param>
        /// <param name="distanceAlongSegment">垂足到曲线起点的弧长.</param>
        /// <param name="offset">垂距.</param>
        /// <param name="point">曲线外侧点坐标.</param>
        public  static void ProjectPointA1(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D point)
        {
            double length, parameter, temp;
            double l = 0;
            // The first guess is the point's x, capped at 1.772453850905516. A guess near zero
            // returns the origin, with offset equal to the point's y.
            length = point.X < 1.772453850905516 ? point.X : 1.772453850905516;
            if (length < 0.0000000001)
            {
                pointProjected = new Point3D(0, 0);
                distanceAlongSegment = 0;
                offset = point.Y;
                return;
            }
            temp = length * length / 2;
            double shiA, sigema, xigema, x, y;
            // On the unit spiral the tangent angle is length²/2, which is what the angle overload
            // of CalcClothCoord expects.
            CalcClothCoord(temp, out x, out y);
            pointProjected = new Point3D(x, y);
            Point3D projection = point;
            // Azimuth and distance from the current foot to the target drive the correction below.
            sigema = pointProjected.AzimutTo(projection);
            offset = pointProjected.ClosestDistance(projection, true);

            int i = 0;
            // Runs up to six correction passes. shiA is the target's bearing relative to the local
            // tangent, and the Atan term turns it into a step l that is subtracted from the guess.
            // The new length is clamped to [1e-10, 1.772453850905516], and the loop stops once |l|
            // < 1e-10.
            for (i = 0; i <= 5; i++)
            {
                shiA = sigema - (PI - temp);
                l = Atan((offset * length * Sin(shiA)) / (1 + offset * length * Cos(shiA))) / length;
                parameter = length - l;

                if (parameter > 1.772453850905516)
                    parameter = 1.772453850905516;
                else if (parameter < 0.0000000001)
                    parameter = 0.0000000001;

                length = parameter;
                if (Abs(l) < 0.0000000001)
                    break;

                temp = length * length / 2;

                CalcClothCoord(temp, out x, out y);
                pointProjected.Set(x, y);
                sigema = pointProjected.AzimutTo(projection);
                offset = pointProjected.ClosestDistance(projection, true);
            }
            // Not converged: distance and offset become NaN and the foot is emptied. Callers
            // detect this through the NaN distance.
            if (i > 5 || Abs(l) > 0.0000000001)
            {
                offset = double.NaN;
                length = double.NaN;
                pointProjected.SetEmpty();
            }
            distanceAlongSegment = length;
        }
        /// <summary>
        /// 样条函数计算(x,y).
        /// </summary>
        /// <param name="distance">沿直缓曲线的弧长</param>
        /// <param name="param">参数</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void CalcClothCoord(double distance, double param, out double x, out double y)
        {
            // t = |distance|/(√2·param) turns arc length into the Fresnel argument. More series
            // terms are used as t grows, and from t = 4.28 on an asymptotic expansion replaces the
            // power series.
            double t = Abs(distance / (Sqrt(2) * param));
            if (t < 1.5)
                PositivePower(t, 11, out x, out y);
            else if (t < 2.8)
                PositivePower(t, 21, out x, out y);
            else if (t < 4.28)
                PositivePower(t, 31, out x, out y);
            else
                NegativePower(t, 7, out x, out y);

            // Scaling by √2·param turns the integral values back into lengths.
            x = x * (Sqrt(2) * param);
            y = y * (Sqrt(2) * param);

        }

        /// <summary>
        /// 幂级数法计算缓和曲线的横纵坐标值. 
        /// </summary>
        /// <param name="t"></param>
        /// <param name="nt">求和上限.</param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private static void PositivePower(double t, int nt, out double x, out double y)
        {
            x = 0;
            y = 0;
            // Power series for the Fresnel integrals of cos(u²) and sin(u²) from 0 to t, with nt +
            // 1 terms each.
            for (int n = 0; n <= nt; n++)
            {
                x = x + PowMinus1(n) * Pow(t, 4 * n + 1) / ((4 * n + 1) * MyMath.Factorial(2 * n));
                y = y + PowMinus1(n) * Pow(t, 4 * n + 3) / ((4 * n + 3) * MyMath.Factorial(2 * n + 1));
            }
        }
        /// <summary>
        /// 渐进展开法.辅助函数求菲涅尔积分.
        /// </summary>
        /// <param name="t"></param>
        /// <param name="nt"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private static void NegativePower(double t, int nt, out double x, out double y)
        {
            // Asymptotic form: both integrals approach √(π/2)/2, and the auxiliary functions f and
            // g supply the correction that decays with t.
            double a = Sqrt(PI / 2);
            double f = FunctionF(t, nt);
            double g = FunctionG(t, nt);
            double tt = Pow(t, 2);
            x = 0.5 * (a + Sin(tt) * f - Cos(tt) * g);
            y = 0.5 * (a - Cos(tt) * f - Sin(tt) * g);
        }
        #region Private Methods

        /// <summary>
        /// Gives the sign (−1)^value for the series terms. Odd values, negative ones included, give
        /// −1 because % keeps the sign.
        /// </summary>
        private static int PowMinus1(int value)
        {
            if (value % 2 == 0)
                return 1;
            return -1;
        }
        /// <summary>
        /// G(t)辅助函数.
        /// </summary>
        /// <param name="t"></param>
        /// <param name="nt"></param>
        /// <returns></returns>
        private static double FunctionG(double t, int nt)
        {
            // Sums nt + 1 terms in inverse powers of t, used with FunctionF by NegativePower.
            double result = 0;
            for (int i = 0; i <= nt; i++)
            {
                result += PowMinus1(i) * MyMath.Factorial(4 * i + 2) / (Pow(2, 4 * i + 2) * MyMath.Factorial(2 * i + 1) * Pow(t, 4 * i + 3));
            }
            return result;
        }
        /// <summary>
        /// F(t)辅助函数.
        /// </summary>
        /// <param name="t"></param>
        /// <param name="nt"></param>
        /// <returns></returns>
        private static double FunctionF(double t, int nt)
        {
            double result = 0;
            for (int i = 0; i <= nt; i++)
            {
                result += PowMinus1(i) * MyMath.Factorial(4 * i) / (Pow(2, 4 * i) * MyMath.Factorial(2 * i) * Pow(t, 4 * i + 1));
            }
            return result;
        }

        #endregion
        #endregion
    }
}
