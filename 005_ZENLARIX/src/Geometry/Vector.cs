using System;

namespace ZENLARIX.Geometry
{
    //====================================================================
    #region Vector Class
    /// <summary>
    /// 2D or 3D vector class
    /// </summary>
    public class Vector : ICloneable
    {
        #region Data Members

        // Components
        private double      m_X;
        private double      m_Y;
        /// <summary>
        /// A NaN Z marks a 2D vector; Norm, DotProduct, CrossProduct and Is3D depend on it.
        /// </summary>
        private double      m_Z;

        #endregion

        #region Attributes and Properties

        /// <summary>
        /// X component
        /// </summary>
        public double   X               { get { return(m_X); } set { m_X = value; } }
        /// <summary>
        /// Y component
        /// </summary>
        public double   Y               { get { return(m_Y); } set { m_Y = value; } }
        /// <summary>
        /// Z component
        /// </summary>
        public double   Z               { get { return(m_Z); } set { m_Z = value; } }

        /// <summary>
        /// Check if vector is 3D
        /// </summary>
        public bool     Is3D            { get { return(!double.IsNaN(m_Z)); } }

        #endregion

        #region Constructor(s) & Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Vector()
        {
            m_X = double.NaN;
            m_Y = double.NaN;
            m_Z = double.NaN;
        }

        /// <summary>
        /// Constructor of a 2D vector
        /// </summary>
        /// <param name="x">X component</param>
        /// <param name="y">Y component</param>
        public Vector(double x, double y)
        {
            m_X = x;
            m_Y = y;
            m_Z = double.NaN;
        }

        /// <summary>
        /// Constructor of a 3D vector
        /// </summary>
        /// <param name="x">X component</param>
        /// <param name="y">Y component</param>
        /// <param name="z">Z component</param>
        public Vector(double x, double y, double z)
        {
            m_X = x;
            m_Y = y;
            m_Z = z;
        }

        /// <summary>
        /// Constructor from a point
        /// </summary>
        /// <param name="point">Point <see cref="Point3D"/></param>
        public Vector(Point3D point)
        {
            m_X = point.X;
            m_Y = point.Y;
            m_Z = point.Z;
        }

        /// <summary>
        /// Constructor from two points
        /// </summary>
        /// <param name="point1">Start point <see cref="Point3D"/></param>
        /// <param name="point2">End point <see cref="Point3D"/></param>
        public Vector(Point3D point1, Point3D point2)
        {
            m_X = point2.X - point1.X;
            m_Y = point2.Y - point1.Y;
            // If either point is 2D, Z is NaN and the vector is 2D.
            m_Z = point2.Z - point1.Z;
        }

        /// <summary>
        /// Copy-Constructor
        /// </summary>
        /// <param name="vector">Other vector <see cref="Vector"/></param>
        public Vector(Vector vector)
        {
            m_X = vector.X;
            m_Y = vector.Y;
            m_Z = vector.Z;
        }
        #endregion

        #region ICloneable Members

        // ---------------------------------------- Clone
        //
		public object Clone() {
			return new Vector(this);
		} // Vector::Clone

        #endregion

        #region Compute Methods

        /// <summary>
        /// Set vector to x, y and z components
        /// </summary>
        public void Set(double x, double y, double z)
        {
            m_X = x;
            m_Y = y;
            m_Z = z;
        }

        /// <summary>
        /// Set 2D vector from polar coordinates
        /// </summary>
        /// <param name="radius">Length</param>
        /// <param name="angle">Angle in radians</param>
        public void SetPolar(double radius, double angle)
        {
            m_X = radius * Math.Cos(angle);
            m_Y = radius * Math.Sin(angle);
            m_Z = double.NaN;
        }

        /// <summary>
        /// Length of vector
        /// </summary>
        public double Norm()
        {
            if (Is3D)
                return(Math.Sqrt(m_X * m_X + m_Y * m_Y + m_Z * m_Z));
            // A 2D vector ignores Z, so its NaN never reaches the length.
            return(Math.Sqrt(m_X * m_X + m_Y * m_Y));
        }

        /// <summary>
        /// Dot product with another vector
        /// </summary>
        public double DotProduct(Vector vector)
        {
            double product = m_X * vector.X + m_Y * vector.Y;
            // The Z term is added only when both vectors are 3D; mixing 2D and 3D gives the planar
            // product.
            if (Is3D && vector.Is3D)
                product += m_Z * vector.Z;
            return(product);
        }

        /// <summary>
        /// Cross product with another vector
        /// </summary>
        public Vector CrossProduct(Vector vector)
        {
            if (Is3D && vector.Is3D)
                return(new Vector(m_Y * vector.Z - m_Z * vector.Y,
                                  m_Z * vector.X - m_X * vector.Z,
                                  m_X * vector.Y - m_Y * vector.X));
            // With any 2D operand, only the Z component is returned, positive when the turn is
            // counterclockwise; (1,0)x(0,1) gives (0,0,1).
            return(new Vector(0.0, 0.0, m_X * vector.Y - m_Y * vector.X));
        }

        /// <summary>
        /// Angle to the x axis, counterclockwise, between 0 and 2 PI
        /// </summary>
        public double Angle()
        {
            double angle = 0.0;
            double norm  = Norm();
            // Vectors shorter than 1e-06 report angle 0 instead of dividing by a near-zero norm.
            if (norm > 1e-06)
            {
                double dot = this.DotProduct(new Vector(1.0, 0.0));
                // Rounding can push dot/norm slightly above 1, where Acos would return NaN.
                if (dot / norm >= 1.0)
                    angle = 0.0;
                else
                    angle = Math.Acos(dot / norm);
                // Acos only covers 0..PI, so a negative Y mirrors the angle into the lower half;
                // (0,-1) gives 3 PI/2.
                if (m_Y < 0.0)
                    angle = 2.0 * Math.PI - angle;
            }
            return(angle);
        }

        /// <summary>
        /// Angle from this vector to another
        /// </summary>
        public double AngleTo(Vector vector)
        {
            // Not normalised, so the result lies between -2 PI and 2 PI; going from 7 PI/4 to PI/4
            // gives -3 PI/2.
            return(vector.Angle() - Angle());
        }

        /// <summary>
        /// Make vector of unit length
        /// </summary>
        public void Normalize()
        {
            double norm = Norm();
            // A zero vector is left unchanged rather than becoming NaN.
            if (norm != 0.0)
            {
                m_X /= norm;
                m_Y /= norm;
                m_Z /= norm;
            }
        }

        /// <summary>
        /// Unit vector of same direction
        /// </summary>
        public Vector GetUnitVector()
        {
            Vector unit = new Vector(this);
            unit.Normalize();
            return(unit);
        }

        /// <summary>
        /// Rotate vector in the xy plane
        /// </summary>
        /// <param name="angle">Angle in radians</param>
        /// <returns>This vector</returns>
        public Vector Rotate(double angle)
        {
            // Mutates this vector and returns it for chaining; the length and Z are kept, and a
            // zero vector stays zero.
            double norm     = Math.Sqrt(m_X * m_X + m_Y * m_Y);
            double newAngle = new Vector(m_X, m_Y).Angle() + angle;
            m_X = norm * Math.Cos(newAngle);
            m_Y = norm * Math.Sin(newAngle);
            return(this);
        }

        /// <summary>
        /// Convert to point
        /// </summary>
        public Point3D ToPoint()
        {
            // A 2D vector gives a 2D point because the NaN Z is carried over.
            return(new Point3D(m_X, m_Y, m_Z));
        }

        /// <summary>
        /// Dot product of two vectors
        /// </summary>
        public static double DotProduct(Vector vector1, Vector vector2)
        {
            return(vector1.DotProduct(vector2));
        }

        /// <summary>
        /// Cross product of two vectors
        /// </summary>
        public static Vector CrossProduct(Vector vector1, Vector vector2)
        {
            return(vector1.CrossProduct(vector2));
        }
        #endregion

        #region Operators

        public static Vector operator+(Vector vector1, Vector vector2)
        {
            return(new Vector(vector1.X + vector2.X, vector1.Y + vector2.Y, vector1.Z + vector2.Z));
        }

        /// <summary>
        /// Adding a point to a vector yields a Vector, not a Point3D.
        /// </summary>
        public static Vector operator+(Vector vector, Point3D point)
        {
            return(new Vector(vector.X + point.X, vector.Y + point.Y, vector.Z + point.Z));
        }

        public static Vector operator-(Vector vector1, Vector vector2)
        {
            return(new Vector(vector1.X - vector2.X, vector1.Y - vector2.Y, vector1.Z - vector2.Z));
        }

        public static Vector operator-(Vector vector, Point3D point)
        {
            return(new Vector(vector.X - point.X, vector.Y - point.Y, vector.Z - point.Z));
        }

        public static Vector operator*(Vector vector, double s)
        {
            return(new Vector(vector.X * s, vector.Y * s, vector.Z * s));
        }

        public static Vector operator/(Vector vector, double s)
        {
            return(new Vector(vector.X / s, vector.Y / s, vector.Z / s));
        }

        public static bool operator==(Vector vector1, Vector vector2)
        {
            return(vector1.X == vector2.X && vector1.Y == vector2.Y && vector1.Z.Equals(vector2.Z));
        }

        public static bool operator!=(Vector vector1, Vector vector2)
        {
            return(vector1.X != vector2.X || vector1.Y != vector2.Y || !vector1.Z.Equals(vector2.Z));
        }

        /// <summary>
        /// Compare components with another vector
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return(false);
            Vector vector = obj as Vector;
            // Casting to object avoids calling the overloaded == on a null operand.
            if ((object)vector == null)
                return(false);
            return(vector.X == X && vector.Y == Y && vector.Z.Equals(Z));
        }
        #endregion
    } // Vector
    #endregion
} // ZENLARIX.Geometry
