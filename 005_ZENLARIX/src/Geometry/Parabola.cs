/*
 * Models a parabolic vertical curve over horizontal X. Length is the X distance between the end
 * points, Parameter relates it to the change of slope, and ComputePointAlong raises the start
 * elevation by d·SlopeIn + d²/(2·Parameter). An entry slope of NaN marks the segment empty. Clone
 * and the copying constructor give a new instance with cloned end points.
 */
using System;

namespace ZENLARIX.Geometry {
	/// <summary>
    /// A parabolic road alignment segment
	/// 
	/// A parabola defined by the start/end points and slopes at entry/exit points
	/// </summary>
    public class Parabola : ISegment {
		private Point3D _PointStart;
		private Point3D _PointEnd;
        /// <summary>
        /// NaN here is the empty marker checked by IsEmpty.
        /// </summary>
        private double _SlopeIn = double.NaN;
        private double _SlopeOut = double.NaN;

		#region Properties interface
        public Point3D PointStart { get { return _PointStart; } set { _PointStart = value; } }

        /// <summary>
        /// With Length 100, SlopeIn 0.02 and SlopeOut −0.02, this gives 100 / −0.04 = −2500. Equal
        /// slopes make the divisor 0, giving ±Infinity for a nonzero Length, so the squared term in
        /// ComputePointAlong becomes 0 and the curve is a straight grade.
        /// </summary>
        public double Parameter { get { return Length / (SlopeOut - SlopeIn); } }
        
        public Point3D PointEnd { get { return _PointEnd; } set { _PointEnd = value; } }

        public double SlopeIn { get { return _SlopeIn; } set { _SlopeIn = value; } }

        public double SlopeOut { get { return _SlopeOut; } set { _SlopeOut = value; } }

        /// <summary>
        /// Signed: it is negative when PointEnd lies left of PointStart. Y and Z play no part.
        /// </summary>
        public double Length { get { return _PointEnd.X - _PointStart.X; } }
        #endregion

		#region Constructors
        /// <summary>
        /// Create a new parabola segment
        /// </summary>
        /// <param name="startPoint"> starting point of the parabola</param>
        /// <param name="endPoint">ending point of the parabola</param>
        /// <param name="slopeIn">entry slope</param>
        /// <param name="slopeOut">exit slope</param>
        public Parabola(Point3D startPoint, Point3D endPoint, double slopeIn, double slopeOut) {
			this._PointStart	= startPoint;
			this._PointEnd		= endPoint;
			this._SlopeIn		= slopeIn;
			this._SlopeOut		= slopeOut;
		}
		
		/// <summary>
		/// Create a new parabola, cloning the other instance
		/// </summary>
        public Parabola(Parabola other) {
            // A null end point stays null in the copy; non-null points are cloned, so the two
            // parabolas do not share them.
            if (other.PointStart != null)
                this._PointStart = (Point3D)other.PointStart.Clone();
            if (other.PointEnd != null )
                this._PointEnd = (Point3D)other.PointEnd.Clone();
            this._SlopeIn = other.SlopeIn;
            this._SlopeOut = other.SlopeOut;
		}


        #endregion

        #region ISegment Members

        public Point3D ComputePointAlong(double distance) {
            // The slope at distance d is SlopeIn + d/Parameter, which equals SlopeOut at d =
            // Length. Example: start Y 100, SlopeIn 0.02, Parameter −2500, d = 50 gives 1 − 0.5 =
            // 0.5, so the point is at X start + 50 and Y 100.5.
            double altitude = distance * this.SlopeIn + (distance * distance) / (2 * Parameter);
            Point3D point = new Point3D(_PointStart.X + distance, _PointStart.Y + altitude);
            
            return point;
        }

        public Point3D ComputePointAlong(double distance, double offset) {
            throw new NotImplementedException();
        }

        public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject) {
            throw new NotImplementedException();
        }

        public double CalcDirectionAtDist(double distance) {
            throw new NotImplementedException();
        }


        #endregion

        #region IRectangleBoundedInterface member
        /// <summary>
        /// Built from the two end points only, passing X min, X max, Y max and Y min in that order.
        /// </summary>
        public RectangleD BoundRect {
            get {
                return new RectangleD(
                        Math.Min(this._PointEnd.X, this._PointStart.X),
                        Math.Max(this._PointEnd.X, this._PointStart.X),
                       Math.Max(this._PointEnd.Y, this._PointStart.Y),
                        Math.Min(this._PointEnd.Y, this._PointStart.Y)
                        );
            }
        }
        #endregion


        #region IGeometry Members

        public GeometryType GeometryType {
            get {
                return GeometryType.Parabola;
            }
        }

        /// <summary>
        /// Only the entry slope decides emptiness; the points and the exit slope are not checked.
        /// </summary>
        public bool IsEmpty {
            get {
                return double.IsNaN(_SlopeIn);
            }
        }

        public void SetEmpty() {
            _SlopeIn = double.NaN;
        }

        #endregion


        #region ICloneable Members

        /// <summary>
        /// Goes through the copying constructor.
        /// </summary>
        public object Clone() {
            return new Parabola(this);
        }

        #endregion
    }
}
