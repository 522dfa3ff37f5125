#region Using directives

using System;
using System.Collections;

#endregion

namespace ZENLARIX.Geometry
{
    /// <summary>
    /// Geometry list that also keeps a bound rectangle, grown as items are added.
    /// </summary>
    public class GeometryCollection : CollectionBase, ICloneable
    {

        #region Variables locales
        private RectangleD m_BoundRect;
        #endregion

        #region Propiedades
        public RectangleD BoundRect
        {
            get { return m_BoundRect; }
            set { m_BoundRect = value; }
        }
        #endregion

        #region Constructors

        public GeometryCollection()
        {
            //Initialize the boundary to anemptyenvelope.
            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;
        }

        /// <summary>
        /// Constructor with copy
        /// </summary>
        /// <param name="rOther"></param>
        public GeometryCollection(GeometryCollection rOther)
            : this()
        {
            // Items are cloned and pass through Add, so the copy rebuilds its own bound.
            foreach (IGeometry geometry in rOther)
            {
                this.Add((IGeometry)geometry.Clone());
            }
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Returns a copy of the layer object
        /// </summary>
        /// <returns>Layer object that is the copy of the current layer point object.</returns>
        public object Clone()
        {
            return new GeometryCollection(this);
        }

        #endregion

        #region Misc Functions

        /// <summary>
        /// This property represents a geometry object returned by index.
        /// </summary>
        public IGeometry this[int index]
        {
            get { return (IGeometry)List[index]; }
            set { List[index] = value; m_BoundRect += value.BoundRect; }
        }

        /// <summary>
        /// Adds a geometry object to the layer.
        /// </summary>
        /// <param name="geometry"></param>
        public void Add(IGeometry geometry)
        {
            List.Add(geometry);
            m_BoundRect += geometry.BoundRect;
        }

        public void Add(GeometryCollection geometryCollection)
        {
            foreach (IGeometry geometry in geometryCollection)
            {
                // Items are cloned, but the bound merges the other collection's stored bound
                // rather than each item's.
                this.List.Add(geometry.Clone());
            }
            m_BoundRect += geometryCollection.BoundRect;
        }
        /// <summary>
        /// Removes a geometry object from the layer.
        /// </summary>
        public void Remove(IGeometry geometry)
        {
            // Add, Insert and the indexer setter grow the bound; Remove leaves it as it
            // was.
            List.Remove(geometry);
        }

        /// <summary>
        /// Adds a geometry object in index location to the layer.
        /// </summary>
        /// <param name="index">Location for the geometry object added</param>
        /// <param name="geometry">Geometry object to be added.</param>
        public void Insert(int index, IGeometry geometry)
        {
            List.Insert(index, geometry);
            m_BoundRect += geometry.BoundRect;
        }

        /// <summary>
        /// Hides the base Clear, so a call through a CollectionBase reference does not reset the
        /// bound.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            //Return to the empty enevlope.
            m_BoundRect.Left = double.MaxValue;
            m_BoundRect.Right = double.MinValue;
            m_BoundRect.Top = double.MinValue;
            m_BoundRect.Bottom = double.MaxValue;
        }
        #endregion

    }
}
