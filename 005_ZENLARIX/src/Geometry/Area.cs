namespace ZENLARIX.Geometry {
    /// <summary>Area.</summary>
    public class Area : SegmentCollection, IGeometry {

        /// <summary>Returns true if the area has no elements.</summary>
        public bool IsEmpty {
            get {
                return (this.List.Count == 0);
            }
        }

        /// <summary>Set empty.</summary>
        public void SetEmpty() {
            // Only the list is cleared; the bounds keep their old extent.
            List.Clear();
        }

        public GeometryType GeometryType {
            get {
                return GeometryType.Area;
            }
        }

        /// <summary>Gets or sets the start point of the first element; setting does nothing if the area is empty.</summary>
        public Point3D PointStart {
            get {
                if (!IsEmpty) {
                    // The elements are segments: the first one's start point.
                    return ((ISegment)List[0]).PointStart;
                }
                else {
                    return new Point3D();
                }
            }
            set {
                if (!IsEmpty) {
                    // Setting moves the first segment's start point and leaves the bounds unchanged.
                    ((ISegment)List[0]).PointStart = value;
                }
            }
        }

        /// <summary>Gets or sets the end point of the last element; setting does nothing if the area is empty.</summary>
        public Point3D PointEnd {
            get {
                if (!IsEmpty) {
                    return ((ISegment)List[List.Count - 1]).PointEnd;
                }
                return new Point3D();
            }
            set {
                if (!IsEmpty) {
                    ((ISegment)List[List.Count - 1]).PointEnd = value;
                }
            }
        }

        /// <summary>Default constructor.</summary>
        public Area() {
        }

        /// <summary>Constructor for deep copy.</summary>
        public Area(Area other) {
            // Each segment is cloned, but the bounds of the other area are not copied.
            List.Clear();
            foreach (ISegment segment in other.List) {
                List.Add(segment.Clone());
            }
        }
    }
}
