#region Using directives

using System;

#endregion

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// This class contains usual methods for comparing integers, doubles
    /// conversion and angle manipulation inculding degrees, radians and 
    /// gradians.
    /// </summary>
    public static class MyMath
    {
        //angular constants
        public const double Rad2Deg = 360.0 / (2.0 * Math.PI);
        public const double Deg2Rad = 2.0 * Math.PI / 360.0;
        /// <summary>
        /// 400 gradians per turn. Example: 100 gradians give π/2.
        /// </summary>
        public const double Rad2Gra = 400.0 / (2 * Math.PI);
        public const double Gra2Rad = 2.0 * Math.PI / 400.0;
        //Angle constant
        public const double PI_4 = Math.PI * 0.25;
        public const double PI_2 = Math.PI * 0.5;
        public const double PI = Math.PI;
        public const double PI3_2 = Math.PI * 1.5;
        public const double PI2 = Math.PI * 2;
        public const double PI_SQR = 1.772453850905516027;
        /// <summary>
        /// Feet per meter for the international foot. MetersToFoot and FootToMeters both use this
        /// factor. Example: 1 m gives about 3.2808 ft.
        /// </summary>
        public const double MetersToIntFoot = 3.280839895;
        public const double MetersToUSFoot = 3.28083333333;
        /// <summary>
        /// Determines if os between two values.
        /// </summary>
        /// <returns></returns>
        public static int BetWeen<T>(this T value, T low, T hight) where T : IComparable
        {
            // Returns -1 below low, 1 above high, 0 inside; both bounds count as inside.
            if (value.CompareTo(low) < 0) return -1;
            if (value.CompareTo(hight) > 0) return 1;
            return 0;
        }
        /// <summary>
        /// Determine whether the double values are equal with a delta 1E-12. if both two are double.NaN, return
        /// true;if only one is double.NaN, return false.
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static bool Equal(double value1, double value2)
        {
            //Return true if they are both double.Nan.
            if (double.IsNaN(value1) && double.IsNaN(value2)) return true;

            // Absolute tolerance of 1e-12. One NaN against a number fails the comparison, so the
            // result is false.
            if (!(Math.Abs(value1 - value2) < 0.000000000001))
                return false;
            return true;
        }
        public static bool Equal(this double value1, double value2, int significatDigits)
        {
            // The difference is rounded to the given decimals and then compared with 10^-digits.
            // Example with 3 digits: 0.0004 rounds to 0 and counts as equal, while 0.0006 rounds
            // to 0.001 and does not.
            if (!(Math.Round(Math.Abs(value1 - value2), significatDigits) < Math.Pow(10, -significatDigits)))
                return false;
            return true;
        }

        /// <summary>
        /// Convert meters to American Foot
        /// </summary>
        public static double MetersToFoot(double meters)
        {
            return meters * MetersToIntFoot;
        }
        /// <summary>
        /// Convert American Foot to meters.
        /// </summary>
        public static double FootToMeters(double foot)
        {
            return foot / MetersToIntFoot;
        }
        /// <summary>
        /// Convert Rad to deg
        /// </summary>
        public static double RadToDeg(double rad)
        {
            return rad * Rad2Deg;
        }
        /// <summary>
        /// Convert deg into rad
        /// </summary>
        public static double DegToRad(double deg)
        {
            return deg * Deg2Rad;
        }
        /// <summary>
        /// Convert Rad to Gra(Gradian)
        /// </summary>
        public static double RadToGra(double rad)
        {
            return rad * Rad2Gra;
        }
        /// <summary>
        /// Convert Gra(Gradian) to Rad.
        /// </summary>
        /// <returns></returns>
        public static double GraToRad(double gra)
        {
            return gra * Gra2Rad;
        }

        /// <summary>
        /// Determines the angle "a" is between angle a1 and a2. if "reverse" is true , then exchange a1 and a2.
        /// </summary>
        public static bool IsAngleBetween(double a, double a1, double a2, bool reverse)
        {
            bool between = false;
            // With equal bounds, only an angle matching them within tolerance counts as between.
            if (Math.Abs(a1 - a2) <= 0.000000000001) return (Math.Abs(a1 - a) <= 0.000000000001);
            // reverse tests the clockwise range from a1 to a2 as the counterclockwise range from
            // a2 to a1.
            if (reverse)
                Swap(ref a1, ref a2);
            // a1 above a2 means the range wraps through zero, so either side matches. Example: a1
            // = 5.5, a2 = 0.5 accepts 6 and 0.2 but not 3.
            if (a1 >= a2 - 0.000000000001)
            {
                if (a >= a1 - 0.000000000001 || a <= a2 + 0.000000000001)
                    between = true;
            }
            else
            {
                if (a >= a1 - 0.000000000001 && a <= a2 + 0.000000000001)
                    between = true;
            }
            return between;
        }

        public static double AngleFrom0To2Pi(double angle)
        {
            // Steps one turn per pass into [0, 2π); NaN passes through unchanged.
            while (angle >= PI2)
                angle -= PI2;
            while (angle < 0)
                angle += PI2;
            return angle;
        }
        public static double AngleFrom0ToPi(double angle)
        {
            while (angle < 0)
                angle += PI;
            while (angle >= PI)
                angle -= PI;
            return angle;
        }
        public static double AngleFromMinusPiToPi(double angle)
        {
            // Shifts by π so the result lies in [-π, π). Example: 3π/2 becomes -π/2.
            angle += PI;
            angle = AngleFrom0To2Pi(angle);
            angle -= PI;
            return angle;
        }
        /// <summary>
        /// Computes the angle difference between angle1 and angle2
        /// </summary>
        public static double AngleDiference(double angle1, double angle2)
        {
            // Counterclockwise turn from angle1 to angle2, in [0, 2π). Equal angles give 0.
            // Example: from 3π/2 to π/2 gives π.
            if (angle1 >= angle2)
                angle2 += PI2;
            double angle = angle2 - angle1;
            if (angle >= PI2)
                angle = 0;
            return angle;
        }

        /// <summary>
        /// Get the interior angle.
        /// </summary>
        public static double AngleInterior(Point3D p1, Point3D p2, Point3D p3)
        {
            double[] tmp = new double[2];
            // tmp[0] is the dot product and tmp[1] the cross product of p2→p1 and p2→p3. The
            // result is the angle at p2 in [0, π], and 0 when either vector is zero.
            tmp[0] = (p1.X - p2.X) * (p3.X - p2.X) + (p1.Y - p2.Y) * (p3.Y - p2.Y);
            tmp[1] = (p1.X - p2.X) * (p3.Y - p2.Y) - (p1.Y - p2.Y) * (p3.X - p2.X);
            if (tmp[0] == 0.0 && tmp[1] == 0.0)
                return 0;
            double interior = Math.Atan2(tmp[1], tmp[0]);
            if (interior < 0)
                interior += MyMath.PI2;
            if (MyMath.PI < interior)
                interior = MyMath.PI2 - interior;

            return interior;
        }

        public static double SwitchMathSurveyAngle(double angle)
        {
            // π/2 - angle maps an angle counterclockwise from X to one clockwise from the Y axis
            // and back again. Example: 0 becomes π/2.
            angle = PI_2 - angle;
            return AngleFrom0To2Pi(angle);
        }

        public static void Swap<T>(ref T lhs, ref T rhs)
        {
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }

        /// <summary>
        /// This method exchange the two object, ensure that the left one is less
        /// than the right one
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        public static void SwapIfGreater<T>(ref T lhs, ref T rhs) where T : IComparable<T>
        {
            if (lhs.CompareTo(rhs) > 0)
            {
                T temp = lhs;
                lhs = rhs;
                rhs = temp;
            }
        }
        /// <summary>
        /// Get a integer's factorial.
        /// </summary>

        public static double Factorial(int value)
        {
            // Negative input gives 0 and 0 gives 1. The double result is exact only for small
            // values and overflows to infinity past 170.
            if (value < 0)
                return 0;
            double result = 1;
            for (int i = value; i > 0; --i)
                result *= i;
            return result;
        }

    }
}
