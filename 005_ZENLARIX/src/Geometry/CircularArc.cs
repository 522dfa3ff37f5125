/*
 * Models a circular arc in the XY plane by its center, radius, start and end points, direction and
 * the start and end angles of those points seen from the center. Each constructor derives the
 * missing parts from a different input set, and all but the angle-based one call ComputeAngles to
 * fill the angles from the points. The other properties and methods (sweep, length, bounding box,
 * point along, projection) read those angles, so changing Center, PointStart, PointEnd or
 * IsClockwise through their setters leaves the angles stale until ComputeAngles runs again. A null
 * start point marks the arc as empty.
 */
#region Using directives

using System;
using System.Xml.Serialization;
#endregion

namespace ZENLARIX.Geometry
{
	public class CircularArc:ISegment,ICloneable
	{
		#region class field
		/// <summary>
		/// Tiny angle used in two places: ComputeAngles offsets the end angle by it when both end
		/// points coincide, and BoundRect treats a sweep no larger than it as zero.
		/// </summary>
		public const double DeltaEmptyCircle=0.00000000001;

		private Point3D m_Center;
		private double m_Radius;
		/// <summary>
		/// Only stored and returned by RadiusPvi; no computation here reads it.
		/// </summary>
		private double m_RadiusPvi;
		private bool m_IsClockwise;

		private double m_AngleStart;
		private double m_AngleEnd;
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor of CArc class.
		/// </summary>
		public CircularArc()
			:base()
		{
			m_Center=new Point3D();
		}

		/// <summary>
		/// Start and end points are placed at Radius along each angle from the center, e.g. center
		/// (0,0), radius 2, start angle 0 gives start point (2,0); direction is left at its
		/// default, counterclockwise.
		/// </summary>
		public CircularArc(Point3D centerPoint,double radius,double
			startAngle,double endAngle)
			:base()
		{
			m_Center=centerPoint;
			m_Radius=radius;
			m_AngleStart=startAngle;
			m_AngleEnd=endAngle;
			m_PointStart=new Point3D(m_Center.X+m_Radius*Math.Cos(startAngle),m_Center.Y+m_Radius*Math.Sin(startAngle));
			m_PointEnd=new Point3D(m_Center.X+m_Radius*Math.Cos(endAngle),m_Center.Y+m_Radius*Math.Sin(endAngle));
		}
        /// <summary>
        /// Construction using two points and a bulge value.
        /// </summary>
        public CircularArc(Point3D startPoint, Point3D endPoint, double bulge)
            : this()
        {
            m_PointStart = startPoint;
            m_PointEnd = endPoint;
            double chord = m_PointStart.ClosestDistance(m_PointEnd, true);

            // Radius follows from the chord and bulge as |chord/4 * (bulge + 1/bulge)|; e.g. chord
            // 2 and bulge 1 (a half circle) give radius 0.25*2*2 = 1.
            m_Radius = Math.Abs(0.25 * chord * (bulge + 1 / bulge));
            // A positive bulge runs counterclockwise; zero or negative runs clockwise.
            m_IsClockwise = bulge > 0 ? false : true;
            // d scales the perpendicular step from the chord midpoint to the center; with start
            // (0,0), end (2,0) and bulge 1, d is 0 and the center lands on the midpoint (1,0).
            double d = 0.5 * (1 / bulge - bulge);
            m_Center.X = 0.5 * (startPoint.X + endPoint.X
                            - (endPoint.Y - startPoint.Y) * d);
            m_Center.Y = 0.5 * (startPoint.Y + endPoint.Y
                            + (endPoint.X - startPoint.X) * d);
            ComputeAngles();
        }
		public CircularArc(Point3D point1,Point3D point2,Point3D point3)
			:this()
		{

			// Solves for the circumcenter of the three points; det is the cross product of the two
			// sides from point2, so it is zero when the points lie on one line.
			double u1,u2,v1,v2,r1,r2,det;
			u1=point2.X-point1.X;
			v1=point2.Y-point1.Y;
			u2=point3.X-point1.X;
			v2=point3.Y-point1.Y;
			r1=u1*(point1.X + point2.X)+v1*(point1.Y+point2.Y);	//2CrossProduct(prim,syde)
			r2=u2*(point1.X + point3.X) + v2*(point1.Y+point3.Y);	//2CrossProduct(prim,llinie)
			det=u1*(point3.Y-point2.Y)-v1*(point3.X-point2.X);		//2CrossProduct(syde,llinie)


			if(Math.Abs(det)< 1e-6)
			{
				throw(new ArgumentException("Points are collinears."));
			}

			m_PointStart=point1;
			m_PointEnd=point3;
			// Example: points (1,0), (0,1), (-1,0) give r1 = r2 = 0 and det = 2, so the center is
			// (0,0) and the radius 1.
			m_Center.X=0.5*(v2*r1-v1*r2)/det;
			m_Center.Y=0.5*(u1*r2-u2*r1)/det;
			m_Radius=Math.Sqrt(Math.Pow(point1.X-m_Center.X,2)+Math.Pow(point1.Y-m_Center.Y,2));
			ComputeAngles();
			// Direction comes from the turn point1 -> point2 -> point3: a positive det means the
			// points run counterclockwise.
			m_IsClockwise=det>0?false:true;

		}


		/// <summary>
		/// Constructor de la clase CArc
		/// </summary>
		/// <param name="pointStart"></param>
		/// <param name="pointEnd"></param>
		/// <param name="pointCenter"></param>
		/// <param name="isClockwise"></param>
		public CircularArc(Point3D pointStart,Point3D pointEnd,
			Point3D pointCenter,bool isClockwise)
		{
			m_PointStart=pointStart;
			m_PointEnd=pointEnd;
			m_Center=pointCenter;
			m_IsClockwise=isClockwise;
			// Radius is taken from the start point; the end point is only checked against it
			// below.
			m_Radius=m_Center.ClosestDistance(m_PointStart, true);

			ComputeAngles();

			// The end point must lie within 0.001 of the same radius, otherwise the constructor
			// throws with the measured difference.
			if(Math.Abs(m_Radius-m_Center.ClosestDistance(PointEnd, true))>0.1e-2)
			{
				throw(new Exception( string.Format("CircularArc data wrong. Differences when computing the radius: {0}",Math.Abs(m_Radius-m_Center.ClosestDistance(PointEnd, true)))));
			}

		}

		/// <summary>
		/// Constructor with copy.
		/// </summary>
		/// <param name="other"></param>
		public CircularArc(CircularArc other)
		{
			// Point fields are cloned only when present, so copying an empty arc yields an empty
			// arc.
			if (other.PointStart!=null)
			{
				m_PointStart=(Point3D)other.PointStart.Clone();
			}
			if (other.PointEnd!=null)
			{
				m_PointEnd=(Point3D)other.PointEnd.Clone();
			}
			if (other.Center!=null)
			{
				m_Center=(Point3D)other.Center.Clone();
			}
			m_IsClockwise=other.IsClockwise;
			m_Radius=other.Radius;
			m_AngleStart=other.AngleStart;
			m_AngleEnd=other.AngleEnd;
		}
		#endregion

		#region properties

		public Point3D Center
		{
			get{return m_Center;}
			set{m_Center=value;}
		}
		public double Radius
		{
			get{return m_Radius;}
			set{m_Radius=value;}
		}
		public double RadiusPvi
		{
			get{return m_RadiusPvi;}
			set{m_RadiusPvi=value;}
		}
		public double Diameter
		{
			get{return m_Radius*2;}
			set{m_Radius=value*0.5;}
		}
		public bool IsClockwise
		{
			get{return m_IsClockwise;}
			set{m_IsClockwise=value;}
		}
		public double AngleStart
		{
			get{return m_AngleStart;}
		}
		public double AngleEnd
		{
			get{return m_AngleEnd;}
		}
		/// <summary>
		/// Swept angle in [0, 2π), measured from start to end in the arc's direction: start 0 and
		/// end π/2 give π/2 counterclockwise but 3π/2 clockwise; equal angles give 0.
		/// </summary>
		public double AngleCentral
		{
			get
			{
				if(!IsClockwise)
				{
					return MyMath.AngleDiference(AngleStart,AngleEnd);
				}
				return MyMath.AngleDiference(AngleEnd,AngleStart);
			}
		}
		public double AzimuthStart
		{
			get
			{
				// For example, a counterclockwise arc with AngleStart π/2 gives 2π - π/2 = 3π/2.
				if(IsClockwise)	return MyMath.AngleFrom0To2Pi(MyMath.PI-AngleStart);
				return MyMath.AngleFrom0To2Pi(MyMath.PI2-AngleStart);
			}
		}
		public double AzimuthEnd
		{
			get
			{
				if(IsClockwise)	return MyMath.AngleFrom0To2Pi(MyMath.PI-AngleEnd);
				return MyMath.AngleFrom0To2Pi(MyMath.PI2-AngleEnd);
			}
		}
		public double SlopeIn
		{
			get
			{
				const double PiMed=MyMath.PI*0.5;
				// Tangent direction at the start: the radius angle turned by a quarter turn, plus
				// for counterclockwise and minus for clockwise, wrapped into [-π, π); a
				// counterclockwise arc starting at angle 0 gives π/2.
				if(IsClockwise) return MyMath.AngleFromMinusPiToPi(AngleStart-PiMed);
				return  MyMath.AngleFromMinusPiToPi(AngleStart+PiMed);
			}
		}
		public double SlopeOut
		{
			get
			{
				const double PiMed=MyMath.PI*0.5;
				if(IsClockwise) return MyMath.AngleFromMinusPiToPi(AngleEnd-PiMed);
				return  MyMath.AngleFromMinusPiToPi(AngleEnd+PiMed);
			}
		}
		#endregion

        #region ISegment Members
        /// <summary>
        /// Determines whether this empty.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </returns>
		public bool IsEmpty
		{
			get{return (null==m_PointStart);}
		}

		public RectangleD BoundRect
		{
			get	
			{
				//punto mas a la isquierda y mas abazo				
				double left = Math.Min(m_PointStart.X, m_PointEnd.X);
				double bottom = Math.Min(m_PointStart.Y, m_PointEnd.Y);
				//punto mas a la derecha y mas arriva
				double right = Math.Max(m_PointStart.X, m_PointEnd.X);
				double top = Math.Max(m_PointStart.Y, m_PointEnd.Y);

				// A near-zero sweep means no axis crossing can occur, so the end-point box is
				// returned as is.
				if (this.AngleCentral <= DeltaEmptyCircle)
					return new RectangleD(left,right , top , bottom);
				
				double startAngle;
				double endAngle;
				// Swaps the angles for clockwise arcs so the sweep below always runs
				// counterclockwise from startAngle to endAngle.
				if(this.IsClockwise)
				{
					startAngle = this.m_AngleEnd;
					endAngle = this.m_AngleStart;					
				}
				else
				{
					startAngle = this.m_AngleStart;
					endAngle = this.m_AngleEnd;
				}
				//Revisa para menor valor en X ( 3.1415 = 180 )
				if((startAngle < Math.PI && endAngle > Math.PI)||(startAngle > endAngle - 1e-12 && endAngle > Math.PI)||(startAngle > endAngle - 1e-12 && startAngle < Math.PI))
					left = Math.Min(this.m_Center.X - this.m_Radius,left);
						
				// A wrapping sweep always passes angle 0, so the right side always widens in that
				// case.
				if(startAngle > endAngle - 1e-12)
					right = Math.Max(this.m_Center.X + this.m_Radius,right);

				if((startAngle < 3*(Math.PI/2) && endAngle > 3*(Math.PI/2))||(startAngle > endAngle - 1e-12 && endAngle > 3*(Math.PI/2))||(startAngle > endAngle - 1e-12 && startAngle < 3*(Math.PI/2)))
					bottom = Math.Min(this.m_Center.Y - this.m_Radius,bottom);

				if((startAngle < Math.PI/2 && endAngle > Math.PI/2)||(startAngle > endAngle - 1e-12 && endAngle > Math.PI/2)||(startAngle > endAngle - 1e-12 && startAngle < Math.PI/2))
					top = Math.Max(this.m_Center.Y + this.m_Radius,top);	
			
				return new RectangleD(left , right , top , bottom);							
			}
		}
		public GeometryType GeometryType
		{
			get{return GeometryType.CircularArc;}
		}

        private Point3D m_PointStart;
        /// <summary>
        /// Gets or sets the point start.
        /// </summary>
        /// <value>The point start.</value>
        public Point3D PointStart
		{
			get{return m_PointStart;}
			set{m_PointStart=value;}
		}

        private Point3D m_PointEnd;
        /// <summary>
        /// Gets or sets the point end.
        /// </summary>
        /// <value>The point end.</value>
        public Point3D PointEnd
		{
			get{return m_PointEnd;}
			set{m_PointEnd=value;}
		}
		public double Length
		{
			get
			{
				// Example: radius 2 and sweep π/2 give length π.
				return this.Radius * this.AngleCentral;
			}
		}
        /// <summary>
        /// Sets the empty.
        /// </summary>
		public void SetEmpty()
		{
			this.m_PointStart = null ;
		}
        #endregion

        #region ICloneable Members

        public object Clone()
		{
			return new CircularArc(this);
		}

		#endregion

		#region Misc Functions

		/// <summary>
		/// add
		/// </summary>
		/// <param name="distance"></param>
		/// <returns></returns>
		public Point3D ComputePointAlong(double distance)
		{
			double azimuth=Center.AzimutTo(m_PointStart);
			// Distance becomes a central angle (radius 10, distance 5 gives 0.5 rad), added to the
			// start azimuth for clockwise arcs and subtracted otherwise; distances past Length are
			// not clamped.
			double ang =  distance / Radius;
			double azimutBase = azimuth + (this.IsClockwise?ang:-ang);
			return this.Center.ComputePoint(azimutBase,this.Radius);
		}
		/// <summary>
		/// add
		/// </summary>
		/// <param name="distance"></param>
		/// <param name="offset"></param>
		/// <returns></returns>
		public Point3D ComputePointAlong(double distance, double offset)
		{			
			double azimuth=Center.AzimutTo(m_PointStart);
			double ang = distance / Radius;
			double azimutBase =  azimuth + (this.IsClockwise?ang : -ang);

			// Shrinking the radius for clockwise arcs and growing it for counterclockwise ones
			// puts a positive offset on the right of the travel direction in both cases.
			return this.Center.ComputePoint(azimutBase , Radius + (this.IsClockwise ? -offset : offset));
		}

		public double CalcDirectionAtDist(double distance)
		{					
			double azimuth=Center.AzimutTo(m_PointStart);
			double ang = distance / Radius;
			double azimutBase = azimuth + (this.IsClockwise ? ang : -ang);
			// Direction of travel is the radius azimuth turned a quarter turn toward the arc's
			// direction, wrapped into [0, 2π).
			return MyMath.AngleFrom0To2Pi(azimutBase+(this.IsClockwise ? MyMath.PI * 0.5 : -MyMath.PI * 0.5));
		}

        /// <summary>
        /// Gets the nearest end point.
        /// </summary>
        /// <param name="distance">The distance.</param>
        /// <param name="point">The point.</param>
        /// <returns></returns>
		public Point3D GetNearestEndPoint(ref double distance,Point3D point)
		{
			double distToFirst = m_PointStart.ClosestDistance(point, true);
			double distToLast = m_PointEnd.ClosestDistance(point, true);

			// On a tie the start point wins.
			if(distToLast < distToFirst)
			{
				distance = distToLast;
				return m_PointEnd;				
			}
			distance = distToFirst;
			return m_PointStart;
		}

        /// <summary>
        /// Projects the point.
        /// </summary>
        /// <param name="pointProjected">The point projected.</param>
        /// <param name="distanceAlongSegment">The distance along segment.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="pointToProject">The point to project.</param>
		public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset,
			Point3D pointToProject)
		{
			Vector vc=new Vector(m_Center,pointToProject);
			double angleOnArc=vc.Angle();
			// A point whose angle falls inside the arc's sweep is projected radially onto the
			// circle, with offset its unsigned distance from it.
			if(MyMath.IsAngleBetween(angleOnArc,m_AngleStart,m_AngleEnd,m_IsClockwise))
			{
				vc.SetPolar(m_Radius,angleOnArc);
				vc+=m_Center;
				pointProjected=vc.ToPoint();
				offset=Math.Abs(pointProjected.ClosestDistance(pointToProject, true));
			}
			else
			{
				// The NaN is replaced by GetNearestEndPoint, which writes the distance to the
				// chosen end point.
				offset=double.NaN;
				pointProjected=GetNearestEndPoint(ref offset ,pointToProject);
			}
			Vector vc2=new Vector(m_Center,pointProjected);
			// Distance along the arc is the radius times the angle from the start to the projected
			// point, measured in the arc's direction.
			distanceAlongSegment=Math.Abs(m_Radius)*(IsClockwise?	MyMath.AngleDiference(vc2.Angle(),m_AngleStart)
				:MyMath.AngleDiference(m_AngleStart,vc2.Angle()));

		}

        /// <summary>
        /// Computes the angles.
        /// </summary>
		public void ComputeAngles()
		{
			// Needs Center, PointStart, PointEnd and, for coinciding end points, IsClockwise
			// already set.
			Vector vcS=new Vector(m_Center,m_PointStart);
			this.m_AngleStart=vcS.Angle();
			if (!m_PointStart.Equals(m_PointEnd))
			{			
				Vector vcE=new Vector(m_Center,m_PointEnd);
				this.m_AngleEnd=vcE.Angle();
			}
			else
			{
				// Nudging the end angle against the direction of travel makes AngleCentral 2π -
				// DeltaEmptyCircle, so coinciding end points read as a full circle instead of a
				// zero sweep.
				this.m_AngleEnd = this.m_AngleStart + (this.IsClockwise ? DeltaEmptyCircle : -DeltaEmptyCircle);
			}
		}
		#endregion

	}
}
