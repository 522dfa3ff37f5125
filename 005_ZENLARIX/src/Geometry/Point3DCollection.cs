using System;
using System.Collections;

namespace ZENLARIX.Geometry
{
	/// <summary>3D Point collection.</summary>
	public class Point3DCollection : CollectionBase, ICloneable {
        private RectangleD m_BoundRect;

		/// <summary>Default constructor.</summary>
		public Point3DCollection() {
			// These are the same inverted extremes as RectangleD.Empty, so the first point added
			// sets the bounds.
			m_BoundRect.Left = double.MaxValue;
			m_BoundRect.Right = double.MinValue;
			m_BoundRect.Top = double.MinValue;
			m_BoundRect.Bottom = double.MaxValue;
		}

		/// <summary>Conctructor for deep copy.</summary>
		public Point3DCollection(Point3DCollection other): this() {
			foreach (Point3D point in other) {
				// A Vertex is copied as a Vertex with its Id, so GetVertex and GetVertexIndex find
				// it in the copy.
				Vertex vertex = point as Vertex;
				if (vertex != null) {
					Vertex copy = new Vertex(vertex);
					copy.Id = vertex.Id;
					this.Add(copy);
				}
				else {
					this.Add((Point3D)point.Clone());
				}
			}
		}

        /// <summary>Gets Point3D object.</summary>
        public Point3D this[int nId] {
            get {
              return (Point3D)(List[nId]);
            }
            set {
                List[nId] = value;
            }
        }

		/// <summary>Gets RectangleD of the instance ob Point3DCollection.</summary>
		public RectangleD BoundRect {
			get {
				return m_BoundRect;
			}
		}

		/// <summary>Gets ArrayList.</summary>
		public ArrayList InnerList {
			get {
				return base.InnerList;
			}
		}

		/// <summary>ICloneable interface.</summary>
		/// <returns>Point3DCollection created as the deep copy of the instance.</returns>
		public object Clone() {    
            return new Point3DCollection(this);
        }

        /// <summary>Add a new point to collection.</summary>
        public virtual void Add(Point3D point) {
            List.Add(point);
            // A point is merged as a zero-size rectangle, so the bounds grow to include it.
            this.m_BoundRect += new RectangleD(point.X, point.X, point.Y, point.Y);
        }

        /// <summary>Add a point 3D collection.</summary>
        public void Add(Point3DCollection pointCollection) {
            foreach (Point3D point in pointCollection) {
                // Points from the other collection are shared here, not cloned.
                List.Add(point);
            }
            this.m_BoundRect += pointCollection.BoundRect;
        }

		/// <summary>Clear the collection.</summary>
		public new void Clear() {
            base.Clear();
			m_BoundRect.Left = double.MaxValue;
			m_BoundRect.Right = double.MinValue;
			m_BoundRect.Top = double.MinValue;
			m_BoundRect.Bottom = double.MaxValue;
        }

		/// <summary>Closest point to the point among points in the collection.</summary>
		public Point3D ClosestPoint(Point3D point) {
			Point3D closestPoint = new Point3D();
			double min = double.MaxValue;
			foreach (Point3D listPoint in List) {
				// Each point is compared by its distance to the target, and the nearest one wins.
				double distance = listPoint.ClosestDistance(point, true);	// Because ClosetDistance is Buged.
				if ( distance < min ) {
					min = distance;
					closestPoint = listPoint;
				}
			}
			return closestPoint;
		}

		/// <summary>Get a vertex in the collecton.</summary>
		public Vertex GetVertex(int id) {
			foreach (Point3D point in List) {
				Vertex vertex = point as Vertex;
				if (vertex != null) {
					if (id == vertex.Id) {
						return vertex;
					}
				}
			}
			return null;
		}

        /// <summary>Get index of a vertex in the collecton.</summary>
		public int GetVertexIndex(int id) {
			// This guess assumes Ids roughly follow positions, then walks toward the Id; an element
			// that is not a Vertex ends the walk, and the linear scan below takes over.
			int index = id;
			if (index > List.Count - 1) {
				index = List.Count - 1;
			}
			int steps = 0;
			do {
				Vertex vertex = List[index] as Vertex;
				if (vertex == null) {
					break;
				}
				if (vertex.Id == id) {
					return index;
				}
				else if (vertex.Id > id) {
					index--;
				}
				else {
					index++;
				}
			}
			while ((index >= 0) && (index < List.Count - 1) && (++steps < List.Count));

			// If the walk fails, a linear scan finds the Id wherever it is.
			for (int count = 0; count <= List.Count - 1; count++) {
				Vertex vertex = List[count] as Vertex;
				if (vertex != null) {
					if (id == vertex.Id) {
						return count;
					}
				}
			}
			return -1;
		}


		/// <summary>Judeg if point in collection .</summary>
		/// <remarks>In Principle, points needs to stay clockwise. 
		///		Retrive points from six areas from desde to remgard.
		///		http://lazarus-ccr.sourceforge.net/docs/lcl/graphmath/ispointinpolygon.html
		/// </remarks>
		public bool IsPointIn(Point3D point) {
			// A polygon needs at least three points, so anything smaller counts as outside.
			if (List.Count <= 2 ) {
				return false;	// Error
			}
			int quad;
			Point3D vPrevPt = (Point3D)List[List.Count - 1];
			double cp1, cp2;
			int quadInitial;

			int innerLoopBy2 = 0;

			// The winding count starts from the last point, so the edge that closes the polygon is
			// counted.
			quadInitial = Quad(vPrevPt, point);


			foreach (Point3D vPt in List) {
				quad = Quad(vPt, point);

				if (quadInitial != quad) {
					// Moving to the next quadrant counterclockwise adds one and moving back
					// subtracts one.
					if (((quadInitial + 1) & 3) == quad) {
						innerLoopBy2++;
					}
					else if (((quad + 1) & 3) == quadInitial) {
						innerLoopBy2--;
					}
					else {
						// A diagonal jump crosses two quadrants, so the sign of the cross product
						// decides the direction of the plus or minus two.
						cp1 = (vPrevPt.Y - vPt.Y) * (point.X - vPrevPt.X);
						cp2 = (vPrevPt.X - vPt.X) * (point.Y);
						cp1 += vPrevPt.Y * (vPrevPt.X - vPt.X);
						if (cp1 > cp2) {
							innerLoopBy2 += 2;
						}
						else {
							innerLoopBy2 -= 2;
						}
					}
				}
				quadInitial = quad;
				vPrevPt = vPt;
			}

			// A winding total other than zero means the point is inside.
			return innerLoopBy2 != 0;
		}

		/// <summary>
		/// Points on either axis through orig count as being on the greater-or-equal side.
		/// </summary>
		private static int Quad(Point3D pt, Point3D orig) {
			if (pt.X < orig.X) {
				if (pt.Y < orig.Y) {
					return 2;
				}
				else {
					return 1;
				}
			}
			else {
				if (pt.Y < orig.Y) {
					return 3;
				}
				else {
					return 0;
				}
			}
		}
	}
}
