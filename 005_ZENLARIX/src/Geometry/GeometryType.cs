namespace ZENLARIX.Geometry {
    /// <summary>
    /// The kind of a geometry, as IGeometry.GeometryType returns it for a fast check.
    /// </summary>
    public enum GeometryType {
        Point3D,
        Line,
        CircularArc,
        Clothoid,
        Parabola,
        Polyline,
        MultipointLine,
        Area,
        TerrainModel,
    }
}
