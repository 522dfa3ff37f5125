/*
 * Holds a profile's segments as a bindable list and keeps them chained: after each insert an End
 * segment sits last, and a segment's end point is set to the next one's start point. The
 * CollectionBase completion hooks do this work and raise ListChanged for binders. They change
 * InnerList directly so that moving or adding the End row does not run the hooks again. Adding,
 * editing and removing are supported, while sorting and searching are not.
 */
namespace TunnelEditor
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;

    using ZENLARIX.Geometry;

    using Serializable = System.SerializableAttribute;

    /// <summary>
    /// Represents a bindable collection of segments.
    /// </summary>
    [@Serializable()]
    public class SegmentCollection : CollectionBase, IBindingList
    {
        #region Fields

        // The subscribers (bindings and views) are not part of the collection's data.
        [NonSerialized]
        private ListChangedEventHandler _OnListChanged;
        /// <summary>
        /// One shared Reset event with index -1, raised on every Clear.
        /// </summary>
        private ListChangedEventArgs _ResetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the SegmentCollection class.
        /// </summary>
        public SegmentCollection()
        {
        }

        #endregion

        #region Indexers

        /// <summary>
        /// Items are cast to MutatableSegment, so anything else stored in the list fails on read.
        /// </summary>
        public MutatableSegment this[int id]
        {
            get { return (MutatableSegment)List[id]; }
            set { List[id] = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a segment to the collection
        /// </summary>
        /// <param name="value">The segment to add to the collection</param>
        public int Add(MutatableSegment value)
        {
            // Goes through CollectionBase, so OnInsertComplete runs; the returned index is where
            // the item was appended, one past its final place when the old End row is dropped,
            // e.g. [A, End] plus B returns 2 but leaves B at 1.
            return List.Add(value);
        }

        public void Insert(int index, MutatableSegment value)
        {
            // An index at or past the count becomes an append, so the End-replacing path applies;
            // Insert(Count - 1) lands before End as a normal insert.
            if (index >= List.Count)
            {
                Add(value);
                return;
            }
            else
            {
                List.Insert(index, value);
            }
        }

        #endregion

        #region IBindingList Members

        bool IBindingList.AllowEdit
        {
            get { return true; }
        }

        bool IBindingList.AllowNew
        {
            get { return true; }
        }

        bool IBindingList.AllowRemove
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

        /// <summary>
        /// Reached only by a caller that ignores SupportsSorting, which is false.
        /// </summary>
        bool IBindingList.IsSorted
        {
            get { throw new NotSupportedException(); }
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

        #region CollectionBase Override Methods

        protected override void OnClearComplete()
        {
            OnListChanged(_ResetEvent);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            MutatableSegment s = (MutatableSegment)value;

            // Each inserted segment gets this collection as Parent; OnSetComplete detaches a
            // replaced one.
            s.Parent = this;

            // An append to a list of three or more drops the item before it, the previous End row,
            // and reports the new item as a change at that row. Trace: [A, End] plus B gives [A,
            // End, B], End is removed, index becomes 1, and SetEndSegment then appends a new End
            // to give [A, B, End].
            if (List.Count > 2 && index == (List.Count - 1))
            {
                //用户当前编辑行的下一行
                InnerList.RemoveAt(List.Count - 2);
                index--;
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
            else
            {
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
            }

            // Runs before the neighbour links below, which count End as the last item.
            SetEndSegment();

            // Example: inserting C at 1 in [A, B, End] sets A's end to C's start and C's end to
            // B's start, after SetEndSegment has moved End's start to B's end.
            if (index > 0)
            {
                MutatableSegment s1 = (MutatableSegment)List[index - 1];
                s1.EndPoint = s.StartPoint;
            }

            // Count - 2 is the last real segment, so a segment just before End keeps its own end
            // point.
            if (index < List.Count - 2)
            {
                MutatableSegment s1 = (MutatableSegment)List[index + 1];
                s.EndPoint = s1.StartPoint;
            }
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            // Removing down to one item, the End row in a chained list, empties the list;
            // List.Clear raises the Reset event and no ItemDeleted is sent.
            if (List.Count == 1)
            {
                List.Clear();
                return;
            }

            // A removal between two items closes the gap: the item before now ends where its new
            // successor starts.
            if (index > 0 && index < List.Count)
            {
                MutatableSegment s1 = (MutatableSegment)List[index - 1];
                MutatableSegment s2 = (MutatableSegment)List[index];
                s1.EndPoint = s2.StartPoint;

                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index - 1));
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
            }
            else if (index == List.Count)
            {
                // Removal of the last item. Deleting the End row also drops the segment before it:
                // [A, B, End] minus End gives [A], then SetEndSegment appends a new End from A's
                // end, giving [A, End].
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));

                ISegmentRowBinging row = (ISegmentRowBinging)value;
                if (row.SegmentType == Segment.SegmentTypes.End)
                {
                    InnerList.RemoveAt(List.Count - 1);
                    SetEndSegment();
                }
            }
            else
            {
                // Only index 0 reaches here; the new first segment has no predecessor to link.
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
            }
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            if (oldValue != newValue)
            {
                MutatableSegment os = (MutatableSegment)oldValue;
                MutatableSegment ns = (MutatableSegment)newValue;
                os.Parent = null;
                ns.Parent = this;
                // The count is unchanged, so a replaced item is reported as changed.
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// 所有的设置都在类内部更新，通知界面所有线元更新
        /// </summary>
        private void SetEndSegment()
        {
            // An empty list gets no End row.
            if (List.Count <= 0) { return; }

            MutatableSegment lastSegment = List[List.Count - 1] as MutatableSegment;
            if (lastSegment.SegmentType != Segment.SegmentTypes.End)
            {
                MutatableSegment endSegment = new MutatableSegment();
                endSegment.Parent = this;
                endSegment.SegmentType = Segment.SegmentTypes.End;
                endSegment.StartPoint = ((MutatableSegment)List[List.Count - 1]).EndPoint;
                // InnerList.Add bypasses the insert hooks, so adding End does not recurse into
                // OnInsertComplete.
                int addIndex = InnerList.Add(endSegment);
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, addIndex));
            }
            else
            {
                // An existing End row only has its start refreshed from the segment before it.
                lastSegment.StartPoint = ((MutatableSegment)List[List.Count - 2]).EndPoint;
                OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, List.Count - 1));
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// 自定义AddNew方法隐藏继承自 IBindingList 接口的AddNew方法，
        /// 将用户添加新项的操作直接创建一个新的 MutatableSegment 对象，
        /// 因为用户应该不会希望插入 Segment. End 类型的线元.
        /// </summary>
        public MutatableSegment AddNew()
        {
            // Returns the same segment, typed, that the IBindingList version adds.
            return (MutatableSegment)((IBindingList)this).AddNew();
        }

        /// <summary>
        /// 自定义 AddNew 操作
        /// </summary>
        object IBindingList.AddNew()
        {
            MutatableSegment segment = new MutatableSegment();
            // Add runs the insert hooks, so the new segment is placed before End and chained like
            // any appended item.
            Add(segment);

            return segment;
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }

        internal void SegmentChanged(MutatableSegment segment)
        {
            int index = List.IndexOf(segment);
            // A curve before the changed segment has its Radius set to its own value, which runs
            // that setter again after its neighbour changed; a segment not in the list gives index
            // -1, skips this step and is still reported.
            if (index > 0)
            {
                MutatableSegment lastSegment = (MutatableSegment)List[index - 1];
                if (lastSegment.SegmentType == Segment.SegmentTypes.Curve)
                {
                    lastSegment.Radius = lastSegment.Radius;
                }
            }

            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
        }

        /// <summary>
        /// Handlers are kept in _OnListChanged, which every hook above raises through
        /// OnListChanged.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add
            {
                _OnListChanged += value;
            }
            remove
            {
                _OnListChanged -= value;
            }
        }

        /// <summary>
        /// Fires the ListChanged event.
        /// </summary>
        /// <param name="e">ListChangedEventArgs that contains the event data.</param>
        protected virtual void OnListChanged(ListChangedEventArgs e)
        {
            if (_OnListChanged != null)
            {
                _OnListChanged(this, e);
            }
        }

        #endregion
    }
}
