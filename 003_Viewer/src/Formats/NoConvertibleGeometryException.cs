/*
 * Exception for geometry that cannot be converted, with the offending geometry kept as a string in
 * Geometry beside the usual Exception constructors. The nested enums define numbered codes
 * starting at 1.
 */
using System;

namespace Formats
{
    /// <summary>
    /// Geometry that cannot be converted.
    /// </summary>
    public class NoConvertibleGeometryException : Exception
    {
        public enum DataKey { 
            DesignElement = 1
        }

        public enum ElementDataValue { 
            CoordGeom = 1,
            Profile = 2,
            CrossSection = 3
        }

        /// <summary>
        /// Starts empty rather than null, so Geometry returns null only if a caller sets it so.
        /// </summary>
        private string _Geometry = string.Empty;

        public string Geometry { 
            get { return _Geometry; }
            set { _Geometry = value; }
        }

        public NoConvertibleGeometryException() { }

        public NoConvertibleGeometryException(string message) : base(message) { }

        public NoConvertibleGeometryException(string message, Exception innerException) : base(message, innerException) { }
    }
}
