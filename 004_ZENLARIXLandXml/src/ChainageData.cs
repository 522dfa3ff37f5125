using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
    #region Class ChainageData

    /// <summary>
    /// Stores the chainage, point, and azimuth along a Corridor's alignment.
    /// The length is the original segment length that's was specified in the
    /// <Coordgeom> block.
    /// </summary>
    public class ChainageData
    {
        double _Ch;
        Point3D _Point;
        double _Az;
        XmlSegment _Segment;
        double _Length;

        /// <summary>
        /// The chainage, or distance fromthe start of an alignment.
        /// </summary>
        public double Chainage
        {
            get { return _Ch; }
            internal set { _Ch = value; }
        }

        /// <summary>
        /// The cartesian point on the alignment at the specified linear distance
        /// measured from the start of the alignment.
        /// </summary>
        public Point3D Point
        {
            get { return _Point; }
            internal set { _Point = value; }
        }

        /// <summary>
        /// The azimuth at that current chainage.
        /// </summary>
        public double Azimuth
        {
            get { return _Az; }
            internal set { _Az = value; }
        }

        /// <summary>
        /// Gets the segment from the "<Coordgeom>" block that coincides
        /// with this Chainage, Point, and Azimuth.
        /// </summary>
        /// <returns></returns>
        public XmlSegment Segment
        {
            get { return _Segment; }
            set { _Segment = value; }
        }

        /// <summary>
        /// The original length of the Coordgeom segment, not the distance along it to this
        /// chainage.
        /// </summary>
        public double Length
        {
            get { return _Length; }
            internal set { _Length = value; }
        }
    }

    #endregion
}
