/*
 * Holds process-wide units for distances, horizontal angles and grades, backed by
 * ApplicationStorage under "UnitSetting." keys. The static constructor loads them the first time
 * the class is used. Load either reads the stored values or, when none exist, sets defaults and
 * writes them back through Save. Save writes all five keys and then persists the store.
 */
using static ZENLARIX.Units;

namespace ZENLARIX
{
    /// <summary>
    /// Unit Config
    /// </summary>
    public static class UnitConfig
    {
        private const string ROOT = "UnitSetting.";
        private const string DIST = "UnitSetting.Distance";
        private const string DIST_DECIMALPLACES = "UnitSetting.DistPlaces";
        private const string HZANGLE = "UnitSetting.HzAngle";
        private const string HZANGLE_DECIMALPLACES = "UnitSetting.HzPlaces";
        private const string GRADE = "UnitSetting.Grade";
        /// <summary>
        /// Only Load and the property setters change these fields. The setters do not save, so a
        /// change persists only after Save is called.
        /// </summary>
        private static UnitDistance _DistanceUnit;
        private static UnitAngle _HzUnit;
        private static UnitGrade _GradeFormat;

        public static UnitDistance DistanceUnit
        {
            get
            {
                return _DistanceUnit;
            }

            set
            {
                _DistanceUnit = value;
            }
        }
        public static UnitAngle HzAngleUnit
        {
            get
            {
                return _HzUnit;
            }

            set
            {
                _HzUnit = value;
            }
        }
        public static UnitGrade GradeFormat
        {
            get
            {
                return _GradeFormat;
            }

            set
            {
                _GradeFormat = value;
            }
        }
        static UnitConfig()
        {
            // Runs once, before the first member access, so the properties are already filled when
            // first read.
            Load();
        }
        /// <summary>
        /// Loads this instance.
        /// </summary>
        public static void Load()
        {
            var db = ZENLARIX.IO.ApplicationStorage.Instance();
            // Only this key decides whether stored settings exist. When it is missing, the
            // defaults are meters with 3 places, gon with 4 places and grade PercentVH, and they
            // are saved right away.
            object temp = db[DIST_DECIMALPLACES];
            if (temp == null)
            {
                _DistanceUnit = new UnitDistance(LinearUnit.Meter);
                _DistanceUnit.DecimalPlaces = 3;
                _HzUnit = new UnitAngle(AngularUnit.Gon);
                _HzUnit.DecimalPlaces = 4;
                _GradeFormat = new UnitGrade(ZENLARIX.Units.GradeFormat.PercentVH, _HzUnit.AngularUnit);
                Save();
                return;
            }
            _DistanceUnit = new UnitDistance((LinearUnit)db[DIST]);
            // The (byte) casts unbox, so these stored objects must be boxed bytes; anything else
            // throws InvalidCastException.
            _DistanceUnit.DecimalPlaces = (byte)db[DIST_DECIMALPLACES];
            _HzUnit = new UnitAngle((AngularUnit)db[HZANGLE]);
            _HzUnit.DecimalPlaces = (byte)db[HZANGLE_DECIMALPLACES];
            // The grade format takes the horizontal angle unit as it is at load time; setting
            // HzAngleUnit later does not change it.
            _GradeFormat = new UnitGrade((ZENLARIX.Units.GradeFormat)db[GRADE], _HzUnit.AngularUnit);
        }
        /// <summary>
        /// Saves this instance.
        /// </summary>
        public static void Save()
        {
            var db = ZENLARIX.IO.ApplicationStorage.Instance();
            db[DIST] = _DistanceUnit.LinearUnit;
            db[DIST_DECIMALPLACES] = _DistanceUnit.DecimalPlaces;
            db[HZANGLE] = _HzUnit.AngularUnit;
            db[HZANGLE_DECIMALPLACES] = _HzUnit.DecimalPlaces;
            db[GRADE] = _GradeFormat.Format;
            db.Save();
        }
    }
}
