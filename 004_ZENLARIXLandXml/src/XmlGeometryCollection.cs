namespace ZENLARIX.LandXml
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using ZENLARIX.Geometry;

	///
	///Collection of Xml geometry objects. Each instance has 3 derived classes
	///XmlLine, XmlCurve and XmlCgPoint.
	///
	public class XmlGeometryCollection : CollectionBase
	{
		#region Other Member Variables

		private RectangleD m_BoundRect;

		///
		///The bounding rectangle that encloses this geometry collection.
		///
		public RectangleD BoundRect
		{
			get
			{
				return m_BoundRect;
			}
			set
			{
				m_BoundRect	= value;
			}
		}

		#endregion Other Members Variables

		#region Methods
		#region Public Methods

		///
		///Construct a default instance.
		///
		public XmlGeometryCollection()
		{
			// An inverted rectangle acts as an empty seed, so the first += takes the first
			// geometry's bounds.
			m_BoundRect.Left    = double.MaxValue;
			m_BoundRect.Top 	= double.MinValue;
			m_BoundRect.Right	= double.MinValue;
			m_BoundRect.Bottom	= double.MaxValue;
		}

		///
		///Make a copy of the specific instance.
		///
		public XmlGeometryCollection(XmlGeometryCollection rOther) : this()
		{
			// The default constructor seeds the rectangle, and Add merges each clone's
			// bounds into it.
			foreach(XmlGeometry geo in rOther)
				Add((XmlGeometry)geo.Clone());
		}

		///
		///Make a copy of this instance.
		///
		public object Clone()
		{
			return new XmlGeometryCollection(this);
		}

		///
		///Retrieve the geomerty instance indexed by the integer parameter.
		///
		public XmlGeometry this[int index]  
		{
			get
			{
				return (XmlGeometry) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		///
		///Add a geometry instance to this geometry collection.
		///
		public void Add(XmlGeometry geometry)
		{
			List.Add(geometry);
            // Bounds only grow. Remove, Insert and the indexer setter do not update them, so
            // RefreshBoundRect rebuilds them.
            m_BoundRect += geometry.BoundRect;
		}

		///
		///Remove a geometry instance from this geometry collection.
		///
		public void Remove(XmlGeometry geometry)
		{
			try
			{
				List.Remove(geometry);
			}
			catch (Exception) {}
		}

		///
		///Get the index of the given geometry instance.
		///
		public int IndexOf(XmlGeometry geometry)
		{
			return List.IndexOf(geometry);
		}

		///
		///Check if the geometry instance is present within this geometry collection.
		///
		public bool Contains(XmlGeometry geometry)
		{
			return List.Contains(geometry);
		}

		///
		///Insert a geometry instance into this geometry collection at the requested position.
		///
		public void Insert(int index, XmlGeometry geometry)
		{
			List.Insert(index, geometry);
		}

		///
		///Clear all the geometry instances contained within this geometry collection.
		///
		public new void Clear()
		{
			base.Clear();
			m_BoundRect.Left    = double.MaxValue;
			m_BoundRect.Right	= double.MinValue;
			m_BoundRect.Top 	= double.MinValue;
			m_BoundRect.Bottom	= double.MaxValue;
		}

		///
		///Find an XmlGeometry to the specified (X,Y) pair parameter.
		///
		public T FindNearest<T>(out double offsetClosest, double x, double y) where T : XmlGeometry
		{
			T result = default(T);
            // MaxValue stays the result when nothing is found, and the returned value is then
            // null.
            offsetClosest = double.MaxValue;

			double p;
			double s;
			Point3D projPt = new Point3D();
			Point3D userGeometryPoint = new Point3D(x, y);

			// Points are compared by direct distance and segments by their projected offset. T
			// must derive from XmlCgPoint for point search.
			if (typeof(XmlCgPoint).IsAssignableFrom(typeof(T)))
			{
				Point3D pt = new Point3D(x, y);
                foreach (XmlCgPoint o in Gets<XmlCgPoint>())
                {
                    Point3D geo = o.GetGeometry() as Point3D;
                    if (geo != null)
                    {
                        double distanceTemp = geo.ClosestDistance(pt, true);
                        if (distanceTemp < offsetClosest)
                        {
                            offsetClosest = distanceTemp;
                            result = o as T;
                        }
                    }
                }
			}
			else
			{
                foreach (T o in Gets<T>())
                {
                    XmlGeometry geo = o;
                    ISegment seg = geo.GetGeometry() as ISegment;
                    if (seg != null)
                    {
                        seg.ProjectPoint(out projPt, out s, out p, userGeometryPoint);
                        // Uses p, the projection offset. Strict < keeps the first of equally near
                        // items.
                        if (p < offsetClosest)
                        {
                            offsetClosest = p;
                            result = geo as T;
                        }
                    }
                }
			}

			return result;
		}

		///
		///Retrieve the first instance of the geometry object of the specified derived type.
		///
		public T Find<T>() where T: XmlGeometry
		{
			foreach(XmlGeometry g in List)
			{
				T obj = g as T;
				if(obj != null) return obj;
			}
			return null;
		}

		///
		///Retrieve the geometry instance of the specified derived type and has the specified name.
		///
		public T Find<T>(string name) where T: XmlGeometry
		{
            foreach (T o in Gets<T>())
                if (o.Name == name)
                    return o;
			return null;
		}

        public IEnumerable<T> Gets<T>() where T : XmlGeometry
        {
            foreach (XmlGeometry geometry in List)
            {
                T t = geometry as T;
                if (t != null)
                    yield return t;
            }
        }

        public IEnumerable<T> GetsReverse<T>() where T : XmlGeometry
        {
            // Iterates backward by index, so each item is read afresh while enumerating.
            for (int i = List.Count - 1; i >= 0; --i)
            {
                T t = List[i] as T;
                if (t != null)
                    yield return t;
            }
        }

        public void RefreshBoundRect()
        {
            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;
            foreach (XmlGeometry geo in List)
            {
                m_BoundRect += geo.BoundRect;
            }
        }
        #endregion
        #endregion
    }
} 
