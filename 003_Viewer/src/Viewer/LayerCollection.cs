#define TRACE

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;

namespace Viewer
{
    /// <summary>Layer collection.</summary>
    public class LayerCollection : KeyedCollection<string, ILayer>, IBindingList
    {
        #region consts
        /// <summary>Name of default layer.</summary>
        public const string DefaultLayerName = "0";
		
        /// <summary>Name for new layer.</summary>
        public const string NewLayerName = "Layer";
        #endregion

        private const string LayerWithoutName = "Layer without name can't been added.";
        private const string DuplicatedLayer = "Layer already exist";

        /// <summary>
        /// -1 means no layer is selected. The getter also treats any index past the end as no
        /// selection, so an index left stale by removals yields null rather than throwing.
        /// </summary>
        private int _SelectedIdx = -1;
        private IJob _Job;
        private EventHandler _SelectedChanged;
        private EventHandler<ItemChangedEventArgs<ILayer, string>> _LayerNameChanged;
        private ListChangedEventHandler _ListChanged;
		
        /// <summary>Return selected layer.</summary>
        [Bindable(true)]
        public ILayer Selected
        {
            get
            {
                // The index is kept rather than a reference. Removing an earlier layer shifts it
                // down with the layer; after the selected layer itself is removed it can point at
                // the next layer or run past the end. The range check turns the past-the-end case
                // into null.
                return (_SelectedIdx >= 0 && _SelectedIdx < Items.Count) ? Items[_SelectedIdx] : null;
            }
            set
            {
                // A layer that is not in the list is added through Add and then selected. When a
                // layer with the same name already exists, that layer is selected instead.
                int idx = Items.IndexOf(value);
                if (idx < 0 && value != null)
                {
                    idx = Items.IndexOf(Add(value));
                }
                if (idx != _SelectedIdx)
                {
                    _SelectedIdx = idx;
                    OnSelectedChanged();
                }
            }
        }
		
        /// <summary>Get job.</summary>
        public IJob Job
        {
            get { return _Job; }
            set { _Job = value; }
        }

        /// <summary>New instace of collection.</summary>
        public LayerCollection()
            : base(null, 0)
        {
        }

        /// <summary>
        /// Rename a layer through this method so the dictionary key follows ILayer.Name. If Name is
        /// changed without it, this[name] and Contains(name) no longer find the layer.
        /// </summary>
        internal void ChangeKey(ILayer item, string newKey)
        {
            ChangeItemKey(item, newKey);
        }
	
        internal void WhenLayerNameChanged(ILayer layer, string oldName, string newName)
        {
            OnLayerNameChanged(new ItemChangedEventArgs<ILayer, string>(
                                   layer, oldName, newName));
        }

        internal void WhenLayerChanged(ILayer layer)
        {
            // IndexOf gives -1 for a layer not in the collection, and that -1 is passed on in the
            // event as it stands.
            int idx = IndexOf(layer);
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, idx));
        }
		
        #region Add
        /// <summary>Adds layer to the collection. New layer name can be changed.</summary>
        public ILayer Add(ILayer newLayer)
        {
            if (newLayer == null)
            {
                throw new ArgumentNullException();
            }
			
            // When a layer with the same name already exists, the argument is not added and the
            // existing layer is returned. Callers must keep using the returned layer, not the one
            // they passed in.
            if (!Contains(newLayer.Name))
            {
                base.Add(newLayer);
            }

            // The layer is looked up again by name instead of returning newLayer, so this call
            // hands back whichever layer owns that name.
            return this[newLayer.Name];
        }

        /// <summary>Adds new layer to the collection. New layer name can be changed.</summary>
        public ILayer AddNew(ILayer newLayer)
        {
            if (newLayer == null)
            {
                throw new ArgumentNullException();
            }
			
            // An empty name would make InsertItem throw, so a default name is put in first.
            if (String.IsNullOrEmpty(newLayer.Name))
            {
                newLayer.Name = NewLayerName;
            }
			
            int i = 0;
            // The base name is captured once so that suffixes do not pile up. With "Layer" and
            // "Layer1" already present, the new layer becomes "Layer2", not "Layer12".
            string name = newLayer.Name;
            while (Contains(newLayer.Name))
            {
                // Unlike Add, this renames the passed layer until its name is unique, so the layer
                // is always inserted.
                newLayer.Name = name + (++i);
            }
			
            return this.Add(newLayer);
        }
        #endregion

        /// <summary>Gets layers which are used like own tags of IJob.</summary>
        /// <typeparam name="T">LayerBase</typeparam>
        public IEnumerable<T> Gets<T>() where T : LayerBase
        {
            foreach (var item in Items)
            {
                var layer = item as T;
                if (layer != null)
                {
                    yield return layer;
                }
            }
        }

        /// <summary>Return nearest element <see cref="XmlGeometry"/> in this object 
        /// (example Alignment, TunnelAlignment, CoordGeom, TunnelCoordGeom, 
        /// Curve, TunnelCurve, Spiral, TunnelSpiral, Line, TunnelLine).</summary>
        /// <typeparam name="T">XmlGeometry</typeparam>
        /// <param name="offsetClosest">Ortonormal distance to return value.</param>
        /// <param name="x">Coordinate x.</param>
        /// <param name="y">Coordinate y.</param>
        public T FindNearest<T>(out double offsetClosest, double x, double y) 
            where T : XmlGeometry
        {
            T curClosestSegment = null;
            double curOffset;
            offsetClosest = Double.MaxValue;
            
            // Layers are visited in list order. The strict less-than keeps the earlier layer when
            // two distances are equal.
            foreach (ILayer item in this.Items)
            {
                // Hidden layers are never searched, so a hit on an invisible layer is ignored even
                // if it is closer.
                if (item.IsVisible)
                {
                    T fd = item.GeometryCollection.FindNearest<T>(out curOffset, x, y);
                    if (fd != null)
                    {
                        // When nothing is found, offsetClosest stays Double.MaxValue and the
                        // method returns null.
                        if (curOffset < offsetClosest)
                        {
                            curClosestSegment = fd;
                            offsetClosest = curOffset;
                        }
                    }
                }
            }
            
            return curClosestSegment;
        }

        /// <summary>Return layers which contains element <see cref="XmlGeometry"/> with specific name in this object 
        /// (example Alignment, TunnelAlignment, CoordGeom, TunnelCoordGeom, 
        /// Curve, TunnelCurve, Spiral, TunnelSpiral, Line, TunnelLine).</summary>
        /// <typeparam name="T">XmlGeometry</typeparam>
        /// <param name="name">Name of the element.</param>
        public IList<ILayer> FindLayersWith<T>(string name) where T : XmlGeometry
        {
            // Unlike FindGeometry(name), this scans hidden layers too. Every layer holding an
            // element with that name is returned, so a duplicated name yields several layers.
            List<ILayer> layers = new List<ILayer>(2);
            T result;
            foreach (var item in this.Items)
            {
                result = item.GeometryCollection.Find<T>(name);
                if (result != null)
                {
                    layers.Add(item);
                }
            }

            return layers;
        }

        /// <summary>Find first XmlAlignment with CrossSects tag.</summary>
        public XmlAlignment FindAlignmentWithCrSec()
        {
            foreach (var item in Items)
            {
                foreach (var align in item.GeometryCollection.Gets<XmlAlignment>())
                {
                    // Tunnel profiles count as well, so this also returns tunnel alignments that
                    // have no CrossSects.
                    if (align.CrossSects != null || align.TunnelProfiles != null)
                    {
                        return align;
                    }
                }
            }
            return null;
        }

        /// <summary>Find first element <see cref="XmlGeometry"/> in this object 
        /// (example Alignment, TunnelAlignment, CoordGeom, TunnelCoordGeom, 
        /// Curve, TunnelCurve, Spiral, TunnelSpiral, Line, TunnelLine).</summary>
        /// <typeparam name="T">XmlGeometry</typeparam>
        public T FindGeometry<T>() where T : XmlGeometry
        {
            T element = default(T);
            foreach (var item in Items)
            {
                // Hidden layers are included here, unlike the overload that takes a name. The
                // first layer in list order wins.
                element = item.GeometryCollection.Find<T>();
                if (element != null)
                {
                    break;
                }
            }
            return element;
        }

        /// <summary>Find element <see cref="XmlGeometry"/> by name in first layer 
        /// where object with this name was found (example Alignment, TunnelAlignment,
        /// CoordGeom, TunnelCoordGeom, Curve, TunnelCurve, Spiral, TunnelSpiral, 
        /// Line, TunnelLine).</summary>
        /// <typeparam name="T">XmlGeometry</typeparam>
        /// <param name="name">Name of the element.</param>
        public T FindGeometry<T>(string name) where T : XmlGeometry
        {
            T element = default(T);
            foreach (var layer in Items)
            {
                // Only visible layers are searched, so the result can change when a layer is
                // hidden.
                if (layer.IsVisible)
                {
                    element = layer.GeometryCollection.Find<T>(name);
                    if (element != null)
                    {
                        break;
                    }
                }
            }
            return element;
        }
		
        #region CollectionBase
        /// <summary>Clears collection.</summary>
        protected override void ClearItems()
        {
            base.ClearItems();

            // A Reset with index -1 tells bound controls to reread the whole list. It is raised
            // after the items are gone.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
		
        /// <summary>Statement <see cref="ILayer.Name"/> can't be empty.</summary>
        protected override void InsertItem(int index, ILayer item)
        {
            // A null or empty name is rejected before the base call because the name is the
            // dictionary key.
            if (String.IsNullOrEmpty(item.Name))
            {
                throw new ArgumentException(LayerWithoutName);
            }
			
            // The base throws ArgumentException for a name that is already a key. It is swallowed
            // here, so the layer is silently not added: Parent is not set and no event fires. Use
            // Add or AddNew to learn which layer owns the name.
            try
            {
                base.InsertItem(index, item);
                // Parent is set only after a successful insert, so a rejected layer keeps its old
                // parent.
                item.Parent = this;
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
            }
            catch (ArgumentException)
            {
            }
        }
		
        /// <summary>Statement <see cref="ILayer.Name"/> can't be empty.</summary>
        protected override void SetItem(int index, ILayer item)
        {
            if (String.IsNullOrEmpty(item.Name))
            {
                throw new ArgumentException(LayerWithoutName);
            }

            // As in InsertItem, a key clash is swallowed and the slot keeps its old layer.
            try
            {
                base.SetItem(index, item);
                item.Parent = this;
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
            catch (ArgumentException)
            {
            }
        }
		
        /// <summary>Remove layer.</summary>
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            // Keep the selection on the same layer when an earlier layer is removed.
            if (index < _SelectedIdx)
            {
                _SelectedIdx--;
            }
            // The event carries the index the layer had before removal.
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        /// <summary>Return key.</summary>
        protected override string GetKeyForItem(ILayer item)
        {
            // The key is read from the layer itself, so it must stay in step with Name through
            // ChangeKey.
            return item.Name;
        }
        #endregion

        #region Events
        /// <summary>Occurs when the selected layer has changed.</summary>
        public event EventHandler SelectedChanged
        {
            // Synchronized accessors lock on this instance while the handler list changes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _SelectedChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _SelectedChanged -= value;
            }
        }
		
        protected void OnSelectedChanged()
        {
            if (_SelectedChanged != null)
                _SelectedChanged(this, new EventArgs());
        }
		
        /// <summary>Occurs when the layer name has changed.</summary>
        public event EventHandler<ItemChangedEventArgs<ILayer, string>> LayerNameChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _LayerNameChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _LayerNameChanged -= value;
            }
        }
		
        protected  void OnLayerNameChanged(ItemChangedEventArgs<ILayer, string> ev)
        {
            if (_LayerNameChanged != null)
                _LayerNameChanged(this, ev);
        }

        /// <summary>
        /// ListChanged is implemented explicitly, so subscribers must go through IBindingList.
        /// </summary>
        event ListChangedEventHandler IBindingList.ListChanged
        {
            add
            {
                _ListChanged += value;
            }
            remove
            {
                _ListChanged -= value;
            }
        }

        /// <summary>Raises the ListChanged event.</summary>
        /// <param name="ev">Contains information for ListChanged Event.</param>
        protected virtual void OnListChanged(ListChangedEventArgs ev)
        {
            if (_ListChanged != null)
            {
                _ListChanged(this, ev);
            }
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The binding list is read-only toward bound controls. Layers are added and removed only
        /// through the collection's own methods.
        /// </summary>
        bool IBindingList.AllowNew
        {
            get { return false; }
        }

        bool IBindingList.AllowEdit
        {
            get { return false; }
        }

        bool IBindingList.AllowRemove
        {
            get { return false; }
        }

        bool IBindingList.IsSorted
        {
            get { return true; }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get { return true; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return false; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return false; }
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        ListSortDirection IBindingList.SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { throw new NotSupportedException(); }
        }
	    #endregion
    }
}
