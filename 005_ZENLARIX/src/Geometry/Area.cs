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

        /// <summary>Gets or sets the first element; setting does nothing if the area is empty.</summary>
        public Point3D PointStart {
            get {
                if (!IsEmpty) {
                    // Elements are cast to Point3D, so this works only when the first element is
                    // one.
                    return (Point3D)List[0];
                }
                else {
                    return new Point3D();
                }
            }
            set {
                if (!IsEmpty) {
                    // Setting replaces the element itself and leaves the bounds unchanged.
                    List[0] = value;
                }
            }
        }

        /// <summary>Gets or sets the last element; setting does nothing if the area is empty.</summary>
        public Point3D PointEnd {
            get {
                if (!IsEmpty) {
                    return (Point3D)List[List.Count - 1];
                }
                return new Point3D();
            }
            set {
                if (!IsEmpty) {
                    List[List.Count - 1] = value;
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
