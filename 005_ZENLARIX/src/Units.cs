/*
 * Static helpers and constants for converting angles, slopes and lengths, with all angles in
 * radians. Degree, gon and mil conversions each multiply by one factor constant. The slope helpers
 * move between zenith, elevation, V/H ratio and percent. They use TooRatioSteep (1E+6) as a marker
 * for near-vertical slopes, which IsRatioTooSteep detects and UnitGrade formats specially.
 * GetFactor returns the multiplier from one linear unit to another, and GetString gives the
 * matching abbreviation; UnitDistance uses both to set its Factor and Abbreviation. The class
 * holds no instance state, so calls can come in any order.
 */
namespace ZENLARIX{
    using System;
    public class Units
    {

        #region Mathematical constants

        public const double PI_4 = (0.78539816339744830961566084581988);

        public const double PI_2 = (1.57079632679489661923132169163975);

        public const double PI = (3.14159265358979323846264338327950);

        public const double PI3_2 = (4.71238898038468985769396507491926);

        public const double PI2 = (6.28318530717958647692528676655901);

        /// <summary>
        /// The value is the square root of PI, about 1.7725.
        /// </summary>
        public const double PI_SQR = (1.77245385090551602729816748334115);

        #endregion


        #region Conversion factors

        public const double Rad2Deg = (57.29577951308232087679815481410517033);

        public const double Deg2Rad = (0.01745329251994329576923690768488612);

        public const double Rad2Gra = (63.66197723675813430754239423789463370);

        /// <summary>
        /// A full turn is 400 gons, so one gon is 2π/400, about 0.015708 rad.
        /// </summary>
        public const double Gra2Rad = (0.01570796326794896619231321691639751);

        /// <summary>
        /// 1018.59 equals 6400 divided by 2π, so a full turn is 6400 mils; Mil2Rad is its
        /// reciprocal, 2π/6400.
        /// </summary>
        public const double Rad2Mil = (1018.5916357881301);

        public const double Mil2Rad = (0.0009817477042468103555122808864829882);

        #endregion


        #region Units conversion methods

        public static double RadToDeg(double rad)
        {
            return rad * Rad2Deg;
        }

        public static double DegToRad(double deg)
        {
            return deg * Deg2Rad;
        }

        /// <summary>
        /// Degrees are truncated toward zero and keep the sign, while minutes and seconds come from
        /// the absolute value and are never negative. For example, -12.5125 gives deg -12, then
        /// 0.5125 × 60 = 30.75, so min 30 and sec 45.0. For angles between -1 and 0, deg is 0, so
        /// none of the outputs carries the sign.
        /// </summary>
        public static void DegToDMS(out int deg, out int min, out float sec, double angle)
        {
            deg = (int) angle;
            angle = Math.Abs(angle);
            double dtemp = (angle - (int) (angle)) * 60.0;
            min = (int) (dtemp);
            sec = (float) ((dtemp - min) * 60.0);
        }

        /// <summary>
        /// Converts decimal degrees in the specified precision.
        /// </summary>
        public static void DegToDMS(out int deg, out int min, out float sec, double angle, int precision)
        {
            DegToDMS(out deg, out min, out sec, angle);
            // If the seconds would round up to 60 at the given precision, they are carried into
            // minutes and possibly degrees. With precision 2, sec 59.996 + 0.005 exceeds 60, so
            // sec becomes 0 and min goes up by one. UnitAngle.ToString passes precision 0, so any
            // sec of 59.5 or more carries. A negative precision turns the carry off.
            if ((precision >= 0) && (sec + Math.Pow(10, -precision) / 2.0 > 60.0))
            {
                sec = 0;
                min++;
                if (min > 59)
                {
                    min = 0;
                    // The input angle is not changed in this overload, so its original sign
                    // decides whether the degree carry moves away from zero upward or downward.
                    if (angle >= 0)
                    {
                        deg++;
                    }
                    else
                    {
                        deg--;
                    }
                }
            }
        }

        public static double DMS2Deg(int iDeg, int iMin, double dSec)
        {
            // dSec less than 0 is not valid, so dSec is limited to 0 when less than 0.
            if (dSec < 0)
                dSec = 0;

            // The magnitude is built from |iDeg|, minutes and seconds, and the sign is taken only
            // from iDeg. For example, (-12, 30, 45) gives 12 + 0.5 + 0.0125 = 12.5125, and the
            // method returns -12.5125.
            double dDeg = Math.Abs(iDeg) + iMin / 60.0 + dSec / 3600.0;
            if (Math.Sign(iDeg) < 0)
            {
                return -dDeg;
            }
            else
            {
                return dDeg;
            }
        }

        public static double RadToGra(double rad)
        {
            return rad * Rad2Gra;

        }

        public static double GraToRad(double gra)
        {
            return gra * Gra2Rad;
        }

        public static double RadToPercent(double radians)
        {
            // Slope percent is 100 × tan; for example, π/4 (45°) gives 100.
            return 100.0 * Math.Tan(radians);
        }

        public static double PercentToRad(double percent)
        {
            return Math.Atan(percent / 100.0);
        }
        #endregion


        #region Angle Verifications and Conversions

        /// <summary>
        /// Tests whether a lies on the arc that runs from a1 up to a2, with a tolerance of 1E-12 at
        /// both ends. The values are compared directly, so all three should share one range, such
        /// as 0 to 2π.
        /// </summary>
        public static bool IsAngleBetween(
            double a, double a1, double a2, bool reverse)
        {
            bool isB = false;

            // Swapping the ends selects the other arc between the same two angles.
            if (reverse == true)
            {
                double at = a1;
                a1 = a2;
                a2 = at;
            }

            // When a1 is not below a2, the arc wraps through zero, so a passes if it is above a1
            // or below a2. For example, a1 = 5.5, a2 = 0.5 and a = 6.0 gives true.
            if (a1 >= a2 - 1E-12)
            {
                if (a >= a1 - 1E-12 || a <= a2 + 1E-12)
                    isB = true;

            }
            else
            {
                if (a >= a1 - 1E-12 && a <= a2 + 1E-12)
                    isB = true;
            }

            return isB;
        }

        /// <param name="angle">In radians.</param>
        public static double AngleFrom0To2Pi(double angle)
        {
            // Repeated subtraction and addition of PI2 bring the angle into [0, 2π); for example,
            // -1 becomes 5.2832. The number of loop passes grows with the number of whole turns.
            for (; angle >= PI2; angle -= PI2)
            { }

            for (; angle < 0; angle += PI2)
            { }

            return angle;
        }

        /// <summary>
        /// Calculate the delta between 2 angles.
        /// 
        /// </summary>
        /// <param name="angle1">Angle1 in radians.</param>
        /// <param name="angle2">Angle2 radians.</param>
        /// <returns>Angle difference.</returns>
        /// <remarks>
        ///  <img src="DeltaAngle.gif"/>
        /// </remarks>
        public static double AngleDiference(double angle1, double angle2)
        {

            // Measures the sweep from angle1 increasing to angle2, always in [0, 2π). For example,
            // angle1 = 6 and angle2 = 1 gives 1 + 2π - 6 ≈ 1.283.
            if (angle1 >= angle2)
                angle2 += PI2;

            double dAngle = angle2 - angle1;

            // Equal angles take the first branch and produce exactly PI2, which is reported as 0.
            if (dAngle >= PI2)
                dAngle = 0;

            return dAngle;
        }

        /// <summary>
        /// Converts Surveyor (north, azimuth) angles to Math angles(east, azimuth) angles.
        /// </summary>
        /// <param name="angle">In radians.</param>
        public static double SwitchMathSurveyAngle(double angle)
        {
            // Reflects the angle about 45°, so the conversion works both ways. North azimuth 0
            // becomes math angle π/2, and east, π/2, becomes 0.
            angle = Units.PI_2 - angle;
            return Units.AngleFrom0To2Pi(angle);
        }

        public static bool IsRatioTooSteep(double ratio)
        {
            // True only when |ratio| is within 1e-6 of TooRatioSteep, so it detects the marker
            // value rather than any large ratio; 5000, for example, gives false.
            return Math.Abs(Math.Abs(ratio) - TooRatioSteep) < 0.000001;
        }

        public static bool IsZero(double value)
        {
            // Uses the same 1e-6 tolerance as IsRatioTooSteep.
            return Math.Abs(value) < 0.000001;
        }

        /// <param name="vElevation">In rad</param>
        public static double VElevationRad2VSlopePercent(double vElevation)
        {
            // atan(10) is about 1.4711 rad, the elevation of a 1000 percent slope. Beyond it, the
            // method returns 1000 with a positive sign, even for downward elevations.
            double limit = Math.Atan(1000.0 / 100.0);
            if (vElevation > limit || vElevation < -limit)
                return (double) 1000;

            // Any slope steeper than ±300 percent also returns 1000, so every valid result lies in
            // [-300, 300].
            double interpretedSlope = 100.0 * Math.Tan(vElevation);
            if (interpretedSlope > MaxSlopePercent || interpretedSlope < -MaxSlopePercent)
                return (double) 1000;

            return interpretedSlope;
        }

        /// <exception cref="SystemException">If vSlopePercent out of limits</exception>
        public static double VSlopePercent2VElevationRad(double vSlopePercent)
        {
            // This is the inverse of the percent helper inside ±MaxSlopePercent; for example, 100
            // percent gives π/4. Outside that range it throws instead of clamping.
            if (vSlopePercent > MaxSlopePercent || vSlopePercent < -MaxSlopePercent)
                throw new SystemException("vSlopePercent out of limits");

            return Math.Atan(vSlopePercent / 100.0);
        }

        /// <param name="vZenith">In rad</param>
        public static double Zenith2Elevation(double vZenith)
        {
            // Normalize the zenith angle from 0 to PI2
            vZenith = (vZenith / PI2 - (long) (vZenith / PI2)) * PI2;
            // Keeping only the fractional part of the turn keeps the sign, so a negative zenith
            // stays negative until PI2 is added here, which brings it into [0, 2π).
            if (vZenith < 0) vZenith += PI2;
            // A zenith from 0 to π maps to an elevation from π/2 down to -π/2; for example, π/3
            // gives π/6. Above π, the elevation is z - 3π/2, so z = 3π/2 gives 0.
            if (vZenith <= PI)
                return PI_2 - vZenith;
            else
                return vZenith - PI3_2;
        }

        /// <param name="elevation">In radians</param>
        /// <returns>Value in radians.</returns>
        public static double Elevation2Zenith(double elevation)
        {
            // This inverts only the 0..π branch of Zenith2Elevation. An elevation from the upper
            // branch comes back as a zenith at or below π.
            return PI_2 - elevation;
        }

        public static double Elevation2RatioVH(double elevation)
        {
            //Ratio of V/H
            double tanVal = Math.Tan(elevation);
            // When |tan| exceeds 1000, the result is the positive TooRatioSteep marker, even for
            // steep downward elevations. UnitGrade tests for this marker with IsRatioTooSteep.
            if (Math.Abs(tanVal) > 1000.0)
            {
                return Units.TooRatioSteep;
            }
            else
            {
                return tanVal;
            }
        }


        /// <returns>Angle in radians.</returns>
        public static double VertHorizRatio2VElevationRad(double vertHorizRatio)
        {
            // This is the inverse of the V/H ratio inside ±MaxRatioVH; for example, a ratio of 1
            // gives π/4. Outside that range it throws instead of clamping.
            if (Math.Abs(vertHorizRatio) > MaxRatioVH)
                throw new SystemException("hzRatio out of limits");

            double angle = Math.Atan(vertHorizRatio);

            return angle;
        }
        #endregion

        #region Constants



        /// <summary>
        /// Maximum value represented by the ratio label is 1000
        /// </summary>
        public const double MaxRatioVH = 1000;

        /// <summary>
        /// This bounds both percent conversions above: one clamps at it and the other throws beyond
        /// it.
        /// </summary>
        public const double MaxSlopePercent = 300.0;

        

        /// <summary>
        /// The value returned when the angle converted 
        /// from radians to ratio is SteepSlope.
        /// </summary>
        public const double TooRatioSteep = 1E+6;

        /// <summary>
        /// The value returned when the angle converted 
        /// from radians to percent is SteepSlope.
        /// </summary>
        public const double TooPercentSteep = 1000.0;
        #endregion

        #region Distance Constants
        /// <summary>
        /// Equivalent of 1 meter in International feet.
        /// </summary>
        public const double Meters2IntFoot = 3.280839895;

        /// <summary>
        /// Equivalent of 1 inch in meters.
        /// </summary>
        public const double Inch2Meters = 0.0254;

        /// <summary>
        /// Equivalent of 1 mile in meters.
        /// </summary>
        public const double Miles2Meters = 1609.344;

        /// <summary>
        /// This exact value is the reference for Foot rows in GetFactor; Meters2IntFoot is its
        /// rounded reciprocal.
        /// </summary>
        public const double IntFoot2Meters = 0.3048;

        /// <summary>
        /// Equivalent of 1 meter in US Foot.
        /// </summary>
        public const double Meters2USFoot = 3.2808333333333333;

        /// <summary>
        /// Equivalent of 1 US Foot in meters.
        /// </summary>
        public const double USFoot2Meters = 0.3048006096012192;

        /// <summary>
        /// Equivalent of 1 US foot in International feet.
        /// </summary>
        public const double USFoot2IntFoot = USFoot2Meters * Meters2IntFoot;

        /// <summary>
        /// Eq. of 1 Int. foot in US feet
        /// </summary>
        public const double IntFoot2USFoot = 1.0 / USFoot2IntFoot;
        #endregion

        #region Enumerations
        /// <summary>
        /// Angular Unit.
        /// </summary>
        public enum AngularUnit
        {
            Unknown = 0,
            Rad = 1,
            Gon = 2,
            DegreeMinSec = 3,
            DegreeDecimal = 4,
            Mil = 5
        };

        public enum GradeFormat
        {
            RatioHV = 1,
            RatioVH = 2,
            PercentVH = 3,
            Elevation = 4
        };
        
        /// <summary>
        /// Linear units.
        /// </summary>
        public enum LinearUnit
        {
            Unknown = 0,
            Millimeter = 1,
            Centimeter = 2,
            Meter = 3,
            Kilometer = 4,
            Inch = 100,
            Foot = 101, // Int
            USSurveyFoot = 102,
            Mile = 103
        }
        #endregion

       
        #region Unit conversion methods
        /// <summary>
        /// Returns the factor such that a value in fromUnit times the factor gives the value in
        /// toUnit. UnitDistance asks for (unit, Meter), so its Factor turns display units into
        /// meters.
        /// </summary>
        public static double GetFactor(LinearUnit fromUnit, LinearUnit toUnit)
        {
            // An Unknown unit on either side logs a warning and returns 1.0, so the value passes
            // through unchanged.
            if (toUnit == LinearUnit.Unknown || fromUnit == LinearUnit.Unknown)
            {
                System.Diagnostics.Trace.TraceWarning(string.Format("Converting from {0} to {1}",
                    fromUnit, toUnit));
                return 1.0;
            }
            else if (fromUnit == toUnit)
            {
                return 1.0;
            }

            double customUnitToMetersFactor = 1.0;

            // This switch rewrites metric, inch and mile sources to Meter, and stores their length
            // in meters in customUnitToMetersFactor. That way the next switch needs rows only for
            // Meter, Foot and USSurveyFoot.
            switch (fromUnit)
            {
                case LinearUnit.Millimeter:
                    fromUnit = LinearUnit.Meter;
                    customUnitToMetersFactor = 0.001;
                    break;

                case LinearUnit.Centimeter:
                    fromUnit = LinearUnit.Meter;
                    customUnitToMetersFactor = 0.01;
                    break;

                case LinearUnit.Kilometer:
                    fromUnit = LinearUnit.Meter;
                    customUnitToMetersFactor = 1000.0;
                    break;

                case LinearUnit.Inch:
                    fromUnit = LinearUnit.Meter;
                    customUnitToMetersFactor = 2.54000000001016E-02;
                    break;

                case LinearUnit.Mile:
                    fromUnit = LinearUnit.Meter;
                    customUnitToMetersFactor = 1.6093440000966946e+03;
                    break;

                default:
                    break;
            }

            // The metric path chains the two factors. For example, Kilometer to Foot is 1000 ×
            // 3.280839895 ≈ 3280.84.
            switch (fromUnit)
            {
                case LinearUnit.Meter:
                    switch (toUnit)
                    {
                        case LinearUnit.Millimeter:
                            return customUnitToMetersFactor * 1000.0;
                        case LinearUnit.Centimeter:
                            return customUnitToMetersFactor * 100.0;
                        case LinearUnit.Meter:
                            return customUnitToMetersFactor * 1.0;
                        case LinearUnit.Kilometer:
                            return customUnitToMetersFactor * 0.001;
                        case LinearUnit.Inch:
                            return customUnitToMetersFactor * 39.37007874;
                        case LinearUnit.Foot:
                            return customUnitToMetersFactor * Meters2IntFoot;
                        case LinearUnit.USSurveyFoot:
                            return customUnitToMetersFactor * Meters2USFoot;
                        case LinearUnit.Mile:
                            return customUnitToMetersFactor * 0.0006213711922;
                        default:
                            System.Diagnostics.Trace.TraceError("Conversion is not implemented.");
                            return 1D;
                    } // switch toUnit

                // Foot and US survey foot sources use direct constants instead of chaining through
                // meters; for example, Foot to Inch is 12.
                case LinearUnit.Foot:
                    switch (toUnit)
                    {
                        case LinearUnit.Millimeter:
                            return 304.8;
                        case LinearUnit.Centimeter:
                            return 30.48;
                        case LinearUnit.Meter:
                            return Units.IntFoot2Meters;
                        case LinearUnit.Kilometer:
                            return 0.0003048;
                        case LinearUnit.Inch:
                            return 12.0;
                        case LinearUnit.Foot:
                            return 1.0;
                        case LinearUnit.USSurveyFoot:
                            return IntFoot2USFoot;
                        case LinearUnit.Mile:
                            return 0.00018939394;
                        default:
                            System.Diagnostics.Trace.TraceError("Conversion is not implemented.");
                            return 1D;
                    }

                case LinearUnit.USSurveyFoot:
                    switch (toUnit)
                    {
                        case LinearUnit.Millimeter:
                            return 304.8006096012192;
                        case LinearUnit.Centimeter:
                            return 30.48006096012192;
                        case LinearUnit.Meter:
                            return Units.USFoot2Meters;
                        case LinearUnit.Kilometer:
                            return 0.0003048006096012192;
                        case LinearUnit.Inch:
                            // This gives 0.3048006096 / 0.0254 ≈ 12.000024 inches per US survey
                            // foot.
                            return Units.USFoot2Meters / Units.Inch2Meters;
                        case LinearUnit.Foot:
                            return Units.USFoot2IntFoot;
                        case LinearUnit.USSurveyFoot:
                            return 1.0;
                        case LinearUnit.Mile:
                            return Units.USFoot2Meters / Units.Miles2Meters;
                        default:
                            System.Diagnostics.Trace.TraceError("Conversion is not implemented.");
                            return 1D;
                    }

                // Unknown is handled before this point, so only enum values outside the listed
                // members reach here; they log an error and return 1.
                default:
                    System.Diagnostics.Trace.TraceError("Conversion is not implemented.");
                    return 1D;
            }
        }

        /// <summary>
        /// Returns a display abbreviation. "fti" and "fts" tell international and US survey feet
        /// apart, and any unlisted value, including Unknown, falls back to "m".
        /// </summary>
        public static string GetString(LinearUnit units)
        {
            string result = string.Empty;
            switch (units)
            {
                case LinearUnit.Foot:
                    result = "fti";
                    break;
                case LinearUnit.USSurveyFoot:
                    result = "fts";
                    break;
                case LinearUnit.Inch:
                    result = "in";
                    break;
                case LinearUnit.Mile:
                    result = "mile";
                    break;
                case LinearUnit.Millimeter:
                    result = "mm";
                    break;
                case LinearUnit.Centimeter:
                    result = "cm";
                    break;
                case LinearUnit.Meter:
                    result = "m";
                    break;
                case LinearUnit.Kilometer:
                    result = "km";
                    break;
                default:
                    result = "m";
                    break;
            }
            return result;
        }

        /// <summary>
        /// From meters to International Foot.
        /// </summary>
        public static double MetersToIntFoot(double meters)
        {
            // This multiplies by the same constant GetFactor uses for Meter to Foot.
            return meters * Meters2IntFoot;
        }

        /// <summary>
        /// From International Foot to meters.
        /// </summary>
        public static double IntFootToMeters(double foot)
        {
            return foot * IntFoot2Meters;
        }

        /// <summary>
        /// From meters to US survey foot.
        /// </summary>
        public static double MetersToUSFoot(double meters)
        {
            return meters * Meters2USFoot;
        }

        /// <summary>
        /// From US survey foot to meters.
        /// </summary>
        public static double USFootToMeters(double foot)
        {
            return foot * USFoot2Meters;
        }

        /// <summary>
        /// From International Foot to US Foot.
        /// </summary>
        public static double IntFootToUSFoot(double intFoot)
        {
            // IntFoot2USFoot is the reciprocal of USFoot2IntFoot, so these two methods undo each
            // other apart from rounding.
            return intFoot * Units.IntFoot2USFoot;
        }

        /// <summary>
        /// From US Foot to International Foot.
        /// </summary>
        public static double USFootToIntFoot(double usFoot)
        {
            return usFoot * Units.USFoot2IntFoot;
        }

        #endregion
    }
}
