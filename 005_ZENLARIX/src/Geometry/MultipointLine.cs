using System;
using System.Collections;

namespace ZENLARIX.Geometry {
	/// <summary>Polyline.</summary>
	public class MultipointLine : Point3DCollection, ISegment {
		/// <summary>Length.</summary>
		private double m_Length;
		/// <summary>Returns true if the polyline has no points.</summary>
		public bool IsEmpty {
			get {
				return (this.List.Count == 0);
			}
		}
		public GeometryType GeometryType {
			get {
				return GeometryType.MultipointLine;
			}
		}
		public IList List {
            get {
                return base.List;
            }
        }

        /// <summary>Default constructor.</summary>
        public MultipointLine() {
        }

        /// <summary>Constructor for deep copy.</summary>
        public MultipointLine(MultipointLine other) {
            foreach (Point3D point in other.List) {
                Add((Point3D)point.Clone());
            }
        }

		/// <summary>
		///		1) If the polyline is empty, add a point to as the first point of the polyline.
		///		2) If the polyline has only one point, the positon of the point is changeged.
		///		3) If the polyline has more than two points, the first point and line are swapped by the new one.</summary>
		public Point3D PointStart {
			get	{
				if (!IsEmpty) {
					return this[0];
				}
				return new Point3D();
			}
			set {
				if (!IsEmpty) {
					if (Count >= 2) {
						// The old first segment is taken out of the length and the new one added,
						// so Length stays the sum of the segments.
						m_Length -= this[0].ClosestDistance(this[1], true);
						RemoveAt(0);
						List.Insert(0, value);
						m_Length += this[0].ClosestDistance(this[1], true);
					}
					else {
						this[0] = value;
					}
				}
				else {
					Add(value);
				}
			}
		}

		/// <summary>
		///		1) Polyline is empty, the polyline has a empty point (0, 0, 0) and a value specified in the arguments.
		///		2) Polyline has the only one point, the point is changge to the new one.
		///		3) Polyline has more than two points, the end point is swap to the new one with a line.</summary>
		public Point3D PointEnd {
			get {
				if (!IsEmpty) {
					return this[List.Count - 1];
				}
				return new Point3D();
			}
			set {
				if (!IsEmpty) {
					if (Count >= 2) {
						// A segment that starts at an empty point was never counted in the length,
						// so nothing is taken off for it.
						if (!this[Count - 2].IsEmpty) {
							m_Length -= this[Count - 2].ClosestDistance(this[Count - 1], true);
						}
						RemoveAt(Count - 1);
					}
					Add(value);
				}
				else {
					// On an empty line the origin is added first, so the new end always has a
					// start point.
					Add(new Point3D());
					Add(value);
				}
			}
		}

		/// <summary>Gets or sets length.</summary>
		public double Length {
			get {
				return m_Length;
			}
			set {
				m_Length = value;
			}
		}

		/// <summary>Set empty.</summary>
		public void SetEmpty() {
			List.Clear();
			m_Length = 0;
		}

		/// <remarks>Get 3D point at the distance along polyline.</remarks>
		public Point3D ComputePointAlong(double distance) {	// distance along polyline
			double dLength;
			ISegment segment = GetSegmentAtDist(out dLength, distance);
			if (segment != null) {
				double dRest = distance - dLength;
				// A negative remainder gives the segment end instead of extrapolating before its
				// start.
				if (Math.Sign(dRest) >= 0) {
					return segment.ComputePointAlong(dRest);
				}
				else {
					return segment.PointEnd;
				}
			}
			else {
				return new Point3D();
			}
		}

		/// <remarks>Point at the distance along polyline, moved by offset square to the direction there.</remarks>
		public Point3D ComputePointAlong(double distance, double offset) {
			return ComputePointAlong(distance).ComputePoint(CalcDirectionAtDist(distance) + Math.PI / 2, offset);
		}

		/// <summary>Gets direction at the distance.</summary>
		public double CalcDirectionAtDist(double distance) {
			double length;
            ISegment segment = this.GetSegmentAtDist(out length, distance);
            if (segment != null) {
                return segment.CalcDirectionAtDist(distance - length);
            }
            else {
                // NaN means the distance is negative or beyond the end of the line.
                return double.NaN;
            }
		}

		/// <summary>
		/// Offset is the distance to the nearest segment and distanceAlongSegment is measured from
		/// the start of the line; with fewer than two points they stay MaxValue and NaN.
		/// </summary>
		public void ProjectPoint(out Point3D pointProjected, out double distanceAlongSegment, out double offset, Point3D pointToProject) {
			double dProjectDistance = double.MaxValue;
			double dDistanceAlongSegment = double.NaN;
			double dTemp = 0;
			Point3D pointProjectedMin = new Point3D();
			Point3D pointProjectedTemp;
			double dDistanceAlongSegmentTemp;
			double dProjectDistanceTemp;

			if (this.Count > 1) {
				for (int count = 0; count < this.Count - 1; count++) {
					Line segment = new Line(this[count], this[count + 1]);
					segment.ProjectPoint(out pointProjectedTemp, out dDistanceAlongSegmentTemp, out dProjectDistanceTemp, pointToProject);
					if (dProjectDistanceTemp < dProjectDistance) {
						dProjectDistance = dProjectDistanceTemp;
						dDistanceAlongSegment = dTemp + dDistanceAlongSegmentTemp;
						pointProjectedMin = pointProjectedTemp;
					}
					// The running total makes each projected distance relative to the start of the
					// whole line.
					dTemp += segment.Length;
				}
			}
			
            offset = dProjectDistance;
            distanceAlongSegment = dDistanceAlongSegment;
            pointProjected = pointProjectedMin;
        }

		/// <summary>ICloneable interface.</summary>
		/// <returns>MultipointLine created as the deep copy of the instance.</returns>
		public new object Clone() {    
			return new MultipointLine(this); 
		}

		/// <summary>Add a new point to collection.</summary>
		public override void Add(Point3D point) {
			// A segment from an empty point does not count toward the length.
			if ((List.Count > 0) && (!this[Count - 1].IsEmpty)) {					
				m_Length += this[Count - 1].ClosestDistance(point, true);	// Because ClosetDistance is Buged.
			}
			base.Add(point);
		}

		/// <summary>Get a segment at the distance from the start point.</summary>
		private ISegment GetSegmentAtDist(out double length, double dDistance) {
			length = 0;
			if (Math.Sign(dDistance) < 0) {
				return null;
			}

			if (Count > 1) {
				double segmentLength = 0;
				for (int count = 0; count < Count - 1; count++) {
					segmentLength = this[count].ClosestDistance(this[count + 1], true);	// Because ClosetDistance is Buged.
					length += segmentLength;
					if (dDistance < length) {
						Line segment = new Line(this[count], this[count + 1]);
						length -= segmentLength;
						return segment;
					}
				}	
			
				// A distance equal to the total length maps to the last segment, because the loop
				// test is strict.
				if (MyMath.Equal(length, dDistance)) {
					Point3D point = this[Count - 2];
					Point3D point2 = this[Count - 1];
					length -= segmentLength;
					Line segment = new Line(point, point2);
					return segment;
				}
			}
			return null;
		}
	}
}
