using System;

namespace ZENLARIX.Geometry {
	/// <summary>
	/// General interface for geometric entities
	/// </summary>
    public interface IGeometry : ICloneable {
        #region Properties interface

        /// <summary>
        /// Rectangle bounds of the Geometry
        /// </summary>
        RectangleD BoundRect { get; }

        /// <summary>
        /// Returns GeometryType enum for fast check
        /// </summary>
        GeometryType GeometryType { get; }

        /// <summary>
        /// True when the geometry holds no usable value.
        /// </summary>
        bool IsEmpty { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Marks the geometry as empty so IsEmpty returns true.
        /// </summary>
        void SetEmpty();

        #endregion
    }
}
