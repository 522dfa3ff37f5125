/*
 * Contract for an alignment segment between two 3D points. It can report its length, give a point
 * at a distance along it (optionally with a side offset), project an outside point onto it, and
 * give its direction at a distance.
 */
namespace ZENLARIX.Geometry {
    public interface ISegment : IGeometry {
        #region Properties interface
        Point3D PointStart { get; set; }

        Point3D PointEnd { get; set; }

        double Length { get; }
        #endregion 

        #region Public methods
        /// <summary>
        /// Point3D for along distance
        /// </summary>
        Point3D ComputePointAlong(double distance);
        
        /// <summary>
        /// Same as the single-argument form, with a lateral offset from the segment at that
        /// distance.
        /// </summary>
        Point3D ComputePointAlong(double distance, double offset);

        /// <summary>
        /// Projects a point on a segment
        /// </summary>
        void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject );

        /// <summary>
        /// Direction of the segment at the given distance along it.
        /// </summary>
        double CalcDirectionAtDist(double distance);
		#endregion
	}
}
