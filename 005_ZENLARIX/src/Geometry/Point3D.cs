using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Xml;

namespace ZENLARIX.Geometry
{
    //====================================================================
    #region Point3D Class
    /// <summary>
    /// 3D point class
    /// </summary>
    [Serializable]
    public class Point3D : IGeometry, ICloneable
    {
        #region Data Members

        // Coordinates
        private double      m_X;
        private double      m_Y;
        /// <summary>
        /// A NaN Z marks a 2D point; Is2D, ToString and the Coordinates text all branch on it.
        /// </summary>
        private double      m_Z;
        
        #endregion

        #region Attributes and Properties

        /// <summary>
        /// X coordinate
        /// </summary>
        [XmlIgnore()]
        public double   X               { get { return(m_X); } set { m_X = value; } }
        /// <summary>
        /// Y coordinate
        /// </summary>
        [XmlIgnore()]
        public double   Y               { get { return(m_Y); } set { m_Y = value; } }
        /// <summary>
        /// Z coordinate
        /// </summary>
        [XmlIgnore()]
        public double   Z               { get { return(m_Z); } set { m_Z = value; } }

        /// <summary>
        /// Check if point is 2D
        /// </summary>
        public bool   Is2D        { get { return(double.IsNaN(m_Z)); } }

        /// <summary>
        /// Serialization help
        /// </summary>
        [XmlText()]    
        public string   Coordinates     { get { if (Is2D) return(XmlConvert.ToString(m_Y) + " " + XmlConvert.ToString(m_X));
                                                else      return(XmlConvert.ToString(m_Y) + " " + XmlConvert.ToString(m_X) + " " + XmlConvert.ToString(m_Z));
                                              }
                                          // The text order is Y first, then X, then an optional Z,
                                          // separated by single spaces; "200 100 5" gives Y=200,
                                          // X=100, Z=5.
                                          set { string[] strs = value.Split(' ');
                                                if (strs.Length > 1) { m_Y = XmlConvert.ToDouble(strs[0]);  m_X = XmlConvert.ToDouble(strs[1]); }
                                                // With exactly two tokens Z keeps whatever value it
                                                // had before.
                                                if (strs.Length > 2) { m_Z = XmlConvert.ToDouble(strs[2]); }
                                              }
                                        }

        /// <summary>
        /// Point is empty
        /// </summary>
        [XmlIgnore()]
        public bool   IsEmpty           { get { if (!double.IsNaN(m_X)) return(false); return(true); } }
        
        /// <summary>
        /// Bounding rectangle of point
        /// </summary>
        public RectangleD       BoundRect       { get { return(new RectangleD(m_X, m_X, m_Y, m_Y)); } }
        /// <summary>
        /// Geometry type
        /// </summary>
        public GeometryType     GeometryType    { get { return(Geometry.GeometryType.Point3D); } }

        #endregion

        // ---------------------------------------- SetEmpty
        //
        public void SetEmpty() {
            // Only X is reset, because IsEmpty tests X alone; Y and Z keep their values.
            m_X = double.NaN;
        } // Point3D::SetEmpty
        
        #region ICloneable Members

        // ---------------------------------------- Clone
        //
		public object Clone() {
			// Always builds a plain Point3D, so cloning a Vertex yields a Point3D without the Id.
			return new Point3D(this);
		} // Point3D::Clone

        #endregion

        #region Constructor(s) & Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xCoordinate">X coordinate</param>
        /// <param name="yCoordinate">Y coordinate</param>
        /// <param name="zCoordinate">Z coordinate</param>
        public Point3D(double xCoordinate, double yCoordinate, double zCoordinate)
        {
            m_X = xCoordinate;
            m_Y = yCoordinate;
            m_Z = zCoordinate;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xCoordinate">X coordinate</param>
        /// <param name="yCoordinate">Y coordinate</param>
        public Point3D(double xCoordinate, double yCoordinate)
        {
            m_X = xCoordinate;
            m_Y = yCoordinate;
            // A NaN Z makes this a 2D point.
            m_Z = double.NaN;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Point3D()
        {
            // All coordinates are NaN, so a new point is both empty and 2D.
            m_X = double.NaN;
            m_Y = double.NaN;
            m_Z = double.NaN;
        }

        /// <summary>
        /// Copy-Constructor
        /// </summary>
        /// <param name="other">Other Point3D <see cref="Point3D"/></param>
        public Point3D (Point3D other)
        {
            m_X = other.X;
            m_Y = other.Y;
            m_Z = other.Z;
        }
        #endregion

        #region Compute Methods

        /// <summary>
        /// Set Point to x and y coordinates
        /// </summary>
        /// <param name="coordX">X coordinate</param>
        /// <param name="coordY">Y coordinate</param>
        public void Set(double coordX, double coordY)
        {
            m_X = coordX;
            m_Y = coordY;
            // Setting only X and Y turns a 3D point back into a 2D one.
            m_Z = double.NaN;
        }

        /// <summary>
        /// Set Point to x, y and z coordinates
        /// </summary>
        /// <param name="coordX">X coordinate</param>
        /// <param name="coordY">Y coordinate</param>
        /// <param name="coordZ">Z coordinate</param>
        public void Set(double coordX, double coordY, double coordZ)
        {
            m_X = coordX;
            m_Y = coordY;
            m_Z = coordZ;
        }

        /// <summary>
        /// Compute distance between two points
        /// </summary>
        /// <param name="point">Other point <see cref="Point3D"/></param>
        /// <param name="in2D">If true ignore z distance <see cref="bool"/></param>
        /// <returns>double</returns>
        public double ClosestDistance(Point3D point, bool in2D)
        {
            double dx = point.X - m_X;
            double dy = point.Y - m_Y;
            if (in2D)
                return Math.Sqrt(dx * dx + dy * dy);
            // If either point is 2D, the NaN Z propagates and the 3D distance is NaN.
            double dz = point.Z - m_Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// Compute Azimut (horizontal angle to north, clockwise)
        /// from this point to another
        public double AzimutTo(Point3D point)
        {
            double delta_x = point.X - X;
            double delta_y = point.Y - Y;

            double azi = 0.0;

            // Coincident points return 0, the same value as due north.
            if (delta_x == 0.0 && delta_y == 0.0)
                return(0.0);

            if (delta_x != 0.0 && delta_y != 0.0)
			{
                // Atan(dx/dy) gives -PI/2..PI/2 measured from north (+Y) towards +X, so it still
                // needs a quadrant correction.
                azi = Math.Atan(delta_x/delta_y);
                // A southern target adds PI, and a north-western one adds 2 PI, giving [0, 2 PI);
                // dx=1, dy=-1 gives -PI/4 + PI = 3 PI/4.
                if( (delta_x > 0.0 && delta_y < 0.0) || (delta_x < 0.0 && delta_y < 0.0) )
                    azi += Math.PI;
                else if(delta_x < 0.0 && delta_y > 0.0)
                    azi += 2.0*Math.PI;
            }

			else if (delta_x == 0.0)
			{
				// On the Y axis: due north is 0 and due south is PI.
				if (delta_y > 0.0)
					return(0.0);
				else
					return(Math.PI);
			}

			else if (delta_y == 0.0)
			{
				// On the X axis: due east is PI/2 and due west is 3 PI/2.
				if (delta_x > 0.0)
					return( Math.PI/2.0);
				else
					return(3.0*Math.PI/2.0);
			}

			return(azi);
        }

        /// Compute point given a distance from this point and an Azimut.
        public Point3D ComputePoint(double azimuth, double distance)
        {
			// Sin goes to X and Cos to Y because the azimuth runs clockwise from north; azimuth
			// PI/2 and distance 10 from (0,0) give about (10, 0). The result is always 2D.
			Point3D compPoint = new Point3D(m_X + (distance * Math.Sin(azimuth))
								  ,m_Y + (distance * Math.Cos(azimuth)));
            return(compPoint);
        }

        /// Compute symmetric point against reference.
        public Point3D Symmetric(Vector reference)
        {
            if (reference.X == 0.0)
                return (new Point3D(-m_X, m_Y));
            double k = reference.Y / reference.X;
            double d = (-reference.Y / reference.X * reference.X) + reference.Y;

            return (new Point3D((((1.0-(k*k))*m_X) + (2.0*k*m_Y) - (2.0*k*d))/((k*k) + 1.0),
                                ((2.0*k*m_X) - ((1.0-(k*k))*m_Y) + (2.0*d))/((k*k) + 1.0) ));
        }

        /// <summary>
        /// Override ToString
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // Four decimals with " ; " between values; the current culture picks the decimal
            // separator.
            if (Is2D)
                return(string.Format("{0:F4} ; {1:F4}", m_X,m_Y));
            return(string.Format("{0:F4} ; {1:F4} ; {2:F4}", m_X,m_Y,m_Z));
        }
        
        public Vector ToVector()
        {
            return(new Vector(this));
        }

        #endregion

        #region Operators

        #region Addition and Subtraction
		/// <summary>
		/// Operator +
		/// </summary>
		/// <param name="pt1">left side Point3D</param>
		/// <param name="pt2">right side Point3D</param>
		/// <returns>Point3D</returns>
        public static Point3D operator+(Point3D pt1, Point3D pt2)
        {
            // If either operand is 2D, the NaN Z makes the sum 2D.
            return(new Point3D(pt1.X + pt2.X, pt1.Y + pt2.Y, pt1.Z+pt2.Z));
        }

        /// <summary>
        /// Operator -
        /// </summary>
        /// <param name="pt1">left side Point3D</param>
        /// <param name="pt2">right side Point3D</param>
        /// <returns> Point3D</returns>
        public static Point3D operator-(Point3D pt1, Point3D pt2)
        {
            return(new Point3D(pt1.X - pt2.X, pt1.Y - pt2.Y, pt1.Z-pt2.Z));
        }

		/// <summary>
		/// Operator *
		/// </summary>
		/// <param name="point"><see cref="Point3D"/></param>
		/// <param name="s"></param>
		/// <returns><see cref="Point3D"/></returns>
		public static Point3D	operator*(Point3D point, double s) {
			return(new Point3D(point.X*s, point.Y*s, point.Z*s));
		} // Point3D::operator*


		/// <summary>
		/// Operator /
		/// </summary>
		/// <param name="point"><see cref="Point3D"/></param>
		/// <param name="s"></param>
		/// <returns><see cref="Point3D"/></returns>
		public static Point3D	operator/(Point3D point, double s) {
			// Double division by zero gives infinities or NaN rather than throwing.
			return(new Point3D(point.X/s, point.Y/s, point.Z/s));
		} // Point3D::operator/

        #endregion

        #region Equal/Not Equal
        /// <summary>
        /// Compare coordinates with another point
        /// </summary>
        /// <param name="obj">Other object</param>
        /// <returns>true ou false</returns>
        public override bool Equals(object obj)
        {
            Point3D point = obj as Point3D;
            if (point == null)
                return(false);

            // Check on XYZ coordinates
            if (!MyMath.Equal(point.X, X) || !MyMath.Equal(point.Y, Y) || !MyMath.Equal(point.Z, Z))
                return(false);

            // All Equal Return true
            return(true);
        }
        #endregion
        #endregion
    }
    #endregion

    /// <summary>
    /// Vertex class.
    /// </summary>
    public class Vertex : Point3D {
        #region Data Members

        /// <summary>Unique ID number</summary>
        private int         m_Id;

        #endregion

        #region Attributes and Properties

        /// <summary>
        /// Unique id number
        /// </summary>
        public int     Id                  { get { return(m_Id); } set { m_Id = value; } }

        #endregion

        #region Constructor(s) & Destructor

        /// <summary>
        /// Constructor from Point3D
        /// </summary>
        /// <param name="point">Point3D</param>
        public Vertex(Point3D point) {
            // The base default constructor has already set NaN everywhere; Id stays 0 until it is
            // assigned.
            X = point.X;
            Y = point.Y;
            Z = point.Z;
        } // Vertex::Vertex

        #endregion
    } // Vertex
} // ZENLARIX.Geometry
