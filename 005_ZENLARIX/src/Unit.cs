namespace ZENLARIX
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    #region Unit
    /// <summary>
    /// Base for unit converters. Values are held in a standard unit (radians for angles, meters for
    /// distances), and Factor is the size of one display unit in that standard unit.
    /// </summary>
    public abstract class Unit
    {

        #region Constructor
        protected Unit()
        {
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Convert to standard uni
        /// </summary>
        public virtual double ConvertToStd(double value)
        {
            // Display value to standard value. For example, 90 with the degree factor gives about
            // 1.5708 rad.
            return value * _Factor;
        }

        /// <summary>
        /// Convert standard unit to StringConvertUnit
        /// </summary>
        public virtual double ConvertStdTo(double stdValue)
        {
            // Standard value to display value. A factor of zero gives infinity or NaN, and no
            // check is made here.
            return stdValue / _Factor;
        }

        #endregion


        #region Protected members
        /// <summary>
        /// Convert a string to double.
        /// </summary>
        protected static double GetDouble(string str)
        {
            // Parsing uses the invariant culture, so only '.' is taken as the decimal point.
            // Exponent forms such as "1e3" are accepted.
            if (double.TryParse(str, NumberStyles.Float, NumberFormatInfo.InvariantInfo,
                out double result))
            {
                return result;
            }

            // NaN is the failure signal rather than an exception, so callers must test with
            // double.IsNaN. A comparison with == never matches NaN.
            return double.NaN;
        }

        /// <summary>
        /// Starts at 1.0 so that a subclass that never sets Factor converts one to one.
        /// </summary>
        private double _Factor = 1.0;


        private string _Abbreviation;

        public double Factor
        {
            get
            {
                return _Factor;
            }
            protected set
            {
                _Factor = value;
            }
        }

        public string Abbreviation
        {
            get
            {
                return _Abbreviation;
            }
            protected set
            {
                _Abbreviation = value;
            }
        }


        /// <summary>
        /// Starts at 0, so DecimalFormat stays null until DecimalPlaces is assigned. Subclasses
        /// that format must set it first.
        /// </summary>
        private byte _DecimalPlaces;

        /// <summary>
        /// Decimal places used to format angle when bound to the StringConvertUnit
        /// </summary>
        public byte DecimalPlaces
        {
            get
            {
                return _DecimalPlaces;
            }

            set
            {
                _DecimalPlaces = value;
                // Kept in step with DecimalPlaces here so it can be cached. For example, 4 gives
                // "F4", and 1.5 is then shown as "1.5000".
                _DecimalFormat = string.Format("F{0}", _DecimalPlaces);
            }
        }

        private string _DecimalFormat;

        protected string DecimalFormat
        {
            get
            {
                return _DecimalFormat;
            }
        }

        #endregion

    }
    #endregion


    #region UnitAngle
    /// <summary>
    /// Holds the angluar units..
    /// </summary>
    /// <remarks>
    /// UnitAngle value is always used internally in the ZENLARIX software in radians.
    /// At the UI interfaces (boundaries) values are converted
    /// according to the display requirements.
    /// </remarks>
    public class UnitAngle : Unit
    {
        #region Angle Constants
        /// <summary>
        /// Defree angle unit abreviation.
        /// </summary>
        public const string AbbrDegree = "°";

        /// <summary>
        /// Minutes angle unit abreviation.
        /// </summary>
        public const string AbbrMinutes = "’";

        /// <summary>
        /// Seconds angle unit abreviation.
        /// </summary>
        public const string AbbrSeconds = "”";

        /// <summary>
        /// Gons angular unit abreviation.
        /// </summary>
        public const string AbbrGons = "g";

        /// <summary>
        /// Mil angular unit abreviation.
        /// </summary>
        public const string AbbrMil = "mi";

        /// <summary>
        /// Radians angular unit abreviation.
        /// </summary>
        public const string AbbrRadian = "rad";

        /// <summary>
        /// Degree Minute Seconds default decimal places used to format angle when bound to the StringConvertUnit
        /// </summary>
        public const byte DefaultDecimalPlacesDMS = 2;

        /// <summary>
        /// Decimal Seconds default decimal places used to format angle when bound to the StringConvertUnit
        /// </summary>
        public const byte DefaultDecimalPlacesDec = 4;

        /// <summary>
        /// Centesimal Seconds default decimal places used to format angle when bound to the StringConvertUnit
        /// </summary>
        public const byte DefaultDecimalPlacesGon = 4;

        /// <summary>
        /// Mil default decimal places used to format angle when bound to the StringConvertUnit
        /// </summary>
        public const byte DefaultDecimalPlacesMil = 4;

        /// <summary>
        /// Radian default decimal places used to format angle when bound to the StringConvertUnit
        /// </summary>
        public const byte DefaultDecimalPlacesRad = 5;

        #endregion

        #region Properties

        private Units.AngularUnit _Unit;

        /// <summary>
        /// Angular Unit type.
        /// </summary>
        public Units.AngularUnit AngularUnit
        {
            get
            {
                return _Unit;
            }

            protected set
            {
                _Unit = value;
            }
        }

        #endregion


        #region Constructors

        protected UnitAngle()
        {
        }

        /// <summary>
        /// Constructs a StringConvertUnit instance with generic unit type.
        /// </summary>
        public UnitAngle(Units.AngularUnit unit)
        {
            _Unit = unit;
            // Update sets Factor, Abbreviation and DecimalPlaces from _Unit, so it must run after
            // _Unit is assigned.
            Update();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="other">Other <see cref="UnitAngle"/> to copy from</param>
        public UnitAngle(UnitAngle other) : this (other.AngularUnit) { } 

        #endregion

        #region Methods
        
        #region protected methods.
        /// <summary>
        /// Unknown and any value not listed leave Factor at 1.0, Abbreviation null and
        /// DecimalFormat null.
        /// </summary>
        protected virtual void Update()
        {
            switch (_Unit)
            {
                case Units.AngularUnit.Gon:
                    Factor = Units.Gra2Rad;
                    Abbreviation = AbbrGons;
                    DecimalPlaces = DefaultDecimalPlacesGon;
                    break;

                case Units.AngularUnit.DegreeDecimal:
                    Factor = Units.Deg2Rad;
                    Abbreviation = AbbrDegree;
                    DecimalPlaces = DefaultDecimalPlacesDec;
                    break;

                case Units.AngularUnit.DegreeMinSec:
                    Factor = Units.Deg2Rad;
                    // DMS text carries its own degree, minute and second marks through FormatDM,
                    // so no trailing abbreviation is added.
                    Abbreviation = string.Empty;
                    DecimalPlaces = DefaultDecimalPlacesDMS;
                    break;

                case Units.AngularUnit.Rad:
                    Factor = 1.0;
                    Abbreviation = UnitAngle.AbbrRadian;
                    DecimalPlaces = DefaultDecimalPlacesRad;
                    break;

                case Units.AngularUnit.Mil:
                    Factor = Units.Mil2Rad;
                    Abbreviation = UnitAngle.AbbrMil;
                    DecimalPlaces = DefaultDecimalPlacesMil;
                    break;
            }
        }
        #endregion
        
        #region public methods

        /// <summary>
        /// Converts a StringConvertUnit value (given in radians) to a
        /// string that represents the StringConvertUnit for display purposes.
        /// </summary>
        /// <param name="stdAngle">Angle value in radians.</param>
        public virtual string ToString(double stdAngle)
        {
            if (_Unit == Units.AngularUnit.DegreeMinSec)
            {
                // Precision 0 lets seconds round up into the next minute when sec plus 0.5 would
                // pass 60. This is not tied to DecimalPlaces.
                Units.DegToDMS(out int deg, out int min, out float sec,
                     ConvertStdTo(stdAngle), 0);

                // FormatDM gives "{0}°{1:00}’", and seconds are added to it below.
                string formatStr = FormatDM;

                if (DecimalPlaces == 0)
                {
                    // Doubled braces escape the format item, so this yields "{2:00}”" for whole
                    // seconds.
                    formatStr += string.Format("{{2:00}}{0}",
                        UnitAngle.AbbrSeconds);
                }
                else
                {
                    // Builds "{2:00.00}" for two places. For example, sec 5.3 is shown as "05.30".
                    formatStr += "{2:00.";
                    for (int i = 0; i < DecimalPlaces; i++)
                        formatStr += "0";
                    formatStr += "}";
                    formatStr += string.Format("{0}",
                        UnitAngle.AbbrSeconds);
                }

                // Invariant culture keeps '.' as the decimal mark so that FromString can read the
                // text back.
                return string.Format(NumberFormatInfo.InvariantInfo, formatStr, deg, min, sec);

            }
            else
            {
                double val = ConvertStdTo(stdAngle);
                // Uses the "F" format cached by DecimalPlaces. For example, π/2 in gons with 4
                // places gives "100.0000".
                return val.ToString(DecimalFormat, NumberFormatInfo.InvariantInfo);
            }
        }

        /// <summary>
        /// Converts the StringConvertUnit to a string, and also concatenates the unit
        /// abbreviation at the end of the string.
        /// </summary>
        /// <param name="stdAngle">Angle value in radians.</param>
        public virtual string ToStringWithAbbreviation(double stdAngle)
        {
            return string.Format("{0}{1}", ToString(stdAngle), Abbreviation);
        }


        /// <summary>
        /// Converts a StringConvertUnit value (given in ConvertUnit) to the
        /// equivalent radians.
        /// </summary>
        /// <param name="str">String StringConvertUnit takes the form
        ///  {dddd}°{mm}’{ss.ss}” for Degree Min Seg, {dddd}° for decimal degrees, {dddd}g for gons,
        /// {dddd}mi for mils and {dddd}rad for radians</param>
        /// <returns>Value in radians.</returns>
        public static double FromString(string str)
        {
            // Scans for the first character that is not part of a number and chooses the parse by
            // that unit mark. Text with no mark returns NaN.
            char separ;
            double lResult = double.NaN;

            for (int i = 0; i < str.Length; i++)
            {
                separ = str[i];
                // A comma is treated as a decimal point only for this scan. GetDouble parses
                // invariantly, so "1,5g" still fails.
                if (separ == ',')
                {
                    separ = '.';
                }

                if (!char.IsDigit(separ))
                {
                    if ((separ != '.') && (separ != '-') && (separ != '+'))
                    {
                        // A degree mark makes this either DMS or decimal degrees, decided by how
                        // many pieces the split gives.
                        if (separ == UnitAngle.AbbrDegree[0])
                        {
                            string[] lstrResult = str.Split(
                                UnitAngle.AbbrDegree[0], UnitAngle.AbbrMinutes[0], UnitAngle.AbbrSeconds[0]);
                            // More than two pieces are read as d°m’s. The minutes must be present
                            // even when zero, and fractions of degrees and minutes are truncated.
                            if (lstrResult.GetLength(0) > 2)
                            {
                                double deg = GetDouble(lstrResult[0]);
                                double min = GetDouble(lstrResult[1]);
                                double sec = GetDouble(lstrResult[2]);

                                if ((double.IsNaN(deg) || double.IsNaN(min) || double.IsNaN(sec)))
                                {
                                    break;
                                }
                                
                                // DMS2Deg applies the sign of the degrees only. For "-0°30’00”"
                                // the cast gives 0, so the result is positive.
                                return Units.DegToRad(Units.DMS2Deg((int)deg, (int)min, sec));
                            }
                            else if (lstrResult.GetLength(0) > 0)
                            {
                                double deg = GetDouble(lstrResult[0]);
                                if (double.IsNaN(deg))
                                {
                                    break;
                                }
                                else
                                {
                                    return Units.DegToRad(deg);
                                }
                            }
                        }
                        else if (separ == UnitAngle.AbbrGons[0])
                        {
                            // Everything from the mark onward is cut off, so "100g" parses as 100.
                            str = str.Remove(i);
                            double gons = GetDouble(str);
                            if (double.IsNaN(gons))
                            {
                                break;
                            }
                            
                            return Units.GraToRad(gons);
                        }
                        else if (separ == UnitAngle.AbbrMil[0])
                        {
                            str = str.Remove(i);
                            double mils = GetDouble(str);
                            if (double.IsNaN(mils))
                            {
                                break;
                            }
                            else
                            {
                                return mils * Units.Mil2Rad;
                            }
                        }
                        else if (separ == UnitAngle.AbbrRadian[0])
                        {
                            str = str.Remove(i);
                            double rads = GetDouble(str);
                            if (double.IsNaN(rads))
                            {
                                break;
                            }
                            else
                            {
                                return rads;
                            }
                        }
                    }
                }
            }
            // No mark was recognised, or a number failed to parse. Unknown characters before a
            // mark are skipped, not rejected.
            return lResult;
        }
        #endregion
        
        #region Private members

        static string FormatDM
        {
            get
            {
                return string.Format("{{0}}{0}{{1:00}}{1}",
                UnitAngle.AbbrDegree, UnitAngle.AbbrMinutes);
            }
        }
        

        #endregion
        #endregion


      
    }
    #endregion


    #region UnitGrade
    /// <summary>
    /// Shows a zenith angle in radians as a slope: an H:V or V:H ratio, percent, or elevation angle
    /// in the chosen angular unit.
    /// </summary>
    public class UnitGrade : UnitAngle
    {
        #region Properties

        private Units.GradeFormat _Format;

        /// <summary>
        /// Format type of the grade. Can be RatioHV, RatioVH, Elevation or PercentVH
        /// </summary>
        public Units.GradeFormat Format
        {
            get
            {
                return _Format;
            }
        }
        #endregion

        protected UnitGrade()
        {
        }

        public UnitGrade(Units.GradeFormat unit, Units.AngularUnit angUnit)
        {
            // AngularUnit must be set before Update, because the Elevation format calls
            // base.Update, which reads it.
            AngularUnit = angUnit;
            _Format = unit;
            Update();
        }

        public UnitGrade(UnitGrade other): this(other.Format,other.AngularUnit)
        {
            AngularUnit = other.AngularUnit;
        }

        #region methods
        #region overriden methods
        /// <param name="stdValue">In rad</param>
        public override double ConvertStdTo(double stdValue)
        {
            // Input is a zenith angle, and every case first turns it into elevation (0 is
            // horizontal).
            switch (_Format)
            {
                case Units.GradeFormat.RatioHV:
                    double ratio = Units.Elevation2RatioVH(Units.Zenith2Elevation(stdValue));
                    if (Units.IsZero(ratio))
                    {
                        // A flat slope has no finite H:V value. The -1e6 marker matches
                        // IsRatioTooSteep, and ToString shows it as "1:0".
                        return -1000 * 1000; //All negative over 1000 will be "Too Steep"
                    }
                    else if ( Units.IsRatioTooSteep(ratio))
                    {
                        // A vertical slope has tan clamped to TooRatioSteep. Returning +1e6 makes
                        // it show as "1:0" too.
                        return 1000 * 1000; //All positive over 1000 will be "Too Steep"
                    }
                    else
                    {
                        // H per V is 1/tan. For example, elevation 0.1 rad gives tan ≈ 0.1003,
                        // which gives about 9.967.
                        return Math.Min(Units.TooRatioSteep, 1.0 / ratio);
                    }

                case Units.GradeFormat.RatioVH:
                    return Units.Elevation2RatioVH(Units.Zenith2Elevation(stdValue));

                case Units.GradeFormat.PercentVH:
                    ratio = Units.Elevation2RatioVH(Units.Zenith2Elevation(stdValue));
                    if (Units.IsRatioTooSteep(ratio))
                    {
                        // The 1e6 sentinel is passed through without scaling so ToString can still
                        // recognise it.
                        return ratio;
                    }
                    else
                    {
                        return ratio * 100.0;
                    }

                case Units.GradeFormat.Elevation:
                    return base.ConvertStdTo(Units.Zenith2Elevation(stdValue));

                default:
                    return 0; //Won't happen
            }
        }

        /// <summary>
        /// Only Elevation sets factor and decimal places, through base.Update. The ratio formats
        /// keep Factor 1 and DecimalPlaces 0.
        /// </summary>
        protected override void Update()
        {
            switch (_Format)
            {
                case Units.GradeFormat.RatioVH:
                    Abbreviation = "vh";
                    break;

                case Units.GradeFormat.RatioHV:
                    Abbreviation = "hv";
                    break;

                case Units.GradeFormat.PercentVH:
                    Abbreviation = "%";
                    break;

                case Units.GradeFormat.Elevation:
                    base.Update();
                    break;
            }

        }

        /// <summary>
        /// Converts a StringConvertUnit value (given in radians) to a
        /// string that represents the StringConvertUnit for display purposes.
        /// </summary>
        /// <param name="stdAngle">Angle value in radians.</param>
        public override string ToString(double stdAngle)
        {
            double angle = ConvertStdTo(stdAngle);

            switch (_Format)
            {
                case Units.GradeFormat.RatioHV:

                    // Both sentinels from ConvertStdTo are shown as "1:0".
                    if (Units.IsRatioTooSteep(angle) || Units.IsZero(angle))
                        return "1:0";
                    else
                        return string.Format(NumberFormatInfo.InvariantInfo, "{0:0.###}:1", angle);

                case Units.GradeFormat.RatioVH:

                    // Zero and the too-steep sentinel both print "0:1". Otherwise the ratio is
                    // shown as 1:n with n = 1/tan, keeping the sign in front.
                    if (Units.IsZero(angle) || Units.IsRatioTooSteep(angle)) // This angle is too steep!!!
                        return "0:1";
                    else if (angle < 0)
                        return string.Format(NumberFormatInfo.InvariantInfo, "-1:{0:0.###}", -1 / angle);
                    else
                        return string.Format(NumberFormatInfo.InvariantInfo, "1:{0:0.###}", 1 / angle);
                
                case Units.GradeFormat.PercentVH:
                    if (!Units.IsRatioTooSteep(angle))
                        return string.Format(NumberFormatInfo.InvariantInfo, "{0:F4}", angle);
                    else
                    {
                        return "----"; 
                    }
                     
                 
                case Units.GradeFormat.Elevation:
                    // The raw zenith is passed on. Going through ConvertStdTo as well would
                    // convert zenith to elevation twice.
                    return base.ToString(stdAngle);

                default:
                    return string.Empty;
            }
        }

        public override string ToStringWithAbbreviation(double stdAngle)
        {
            return string.Format("{0}{1}", ToString(stdAngle), Abbreviation);
        }
        #endregion

        #endregion
    }
    #endregion

    #region UnitDistance
    /// <summary>
    /// Distance converter with meters as the standard unit. The default DecimalPlaces is 0, because
    /// DefaultDecimalPlaces is never applied here.
    /// </summary>
    public class UnitDistance : Unit
    {

        #region Constants

        public const byte DefaultDecimalPlaces = 3;

        #endregion


        #region Properties

        private Units.LinearUnit _Unit;

        public Units.LinearUnit LinearUnit
        {
            get
            {
                return _Unit;
            }

            set
            {
                _Unit = value;
                // Changing the unit refreshes Factor and Abbreviation at once, so the two always
                // agree.
                Update();
            }
        }

        #endregion


        #region Constructors
        protected UnitDistance()
        {
        }

        /// <summary>
        /// Creates an instance of LinearUnit class.
        /// </summary>
        public UnitDistance(Units.LinearUnit unit)
        {
            _Unit = unit;
            Update();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">Other <see cref="UnitDistance"/> to copy from.</param>
        public UnitDistance(UnitDistance other) : this(other.LinearUnit) { }
        #endregion

        #region Methods

        #region Protected Methods
        protected void Update()
        {
            // Factor is the number of meters in one _Unit. For example, Foot gives 0.3048.
            Factor = Units.GetFactor(_Unit, Units.LinearUnit.Meter);
            Abbreviation = Units.GetString(_Unit);
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// Converts a StringConvertUnit value (given in meters) to a
        /// string that represents the StringConvertUnit for display purposes.
        /// </summary>
        /// <param name="stdValue">Distance value in meters.</param>
        public string ToString(double stdValue)
        {
            double value = ConvertStdTo(stdValue);
            return value.ToString(DecimalFormat, NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts the StringConvertUnit to a string, and also concatenates the unit
        /// abbreviation at the end of the string.
        /// </summary>
        /// <param name="stdValue">Distance value in meters.</param>
        public string ToStringWithAbbreviation(double stdValue)
        {
            return string.Format("{0}{1}", ToString(stdValue), Abbreviation);
        }
        #endregion
        #endregion
    }
    #endregion
}
