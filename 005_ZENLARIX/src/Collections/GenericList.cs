/*
 * Wraps a List<T> and sends adds, inserts, removes and clears through a cancellable before-hook
 * and then an after-notification. Each mutator calls its OnBefore method, which raises the event
 * with fresh args and returns their Cancel flag. Only when that flag is false does the inner list
 * change, after which the matching OnItem or OnCleared method raises the notification. Subclasses
 * can override the protected hooks to veto changes without any handler, as DistinctList does with
 * Contains. Add, Remove and Clear hold a lock on SyncRoot, Insert and RemoveAt raise events
 * without that lock, and indexer writes, sorting and reversing change the list with neither.
 */
namespace ZENLARIX.Collections
{
    /// <summary>Represents a strongly typed list of objects that can be accessed by index. Provides methods to search, sort, 
    /// and manipulate lists.</summary>
    [System.Serializable()]
    public class GenericList<T> : System.Collections.Generic.IList<T>, IGenericList<T>, System.Collections.IList
    {
        #region Fields

        //Containing List
        protected System.Collections.Generic.List<T> list;

        //Event handler delegates
        private object _SyncRoot = new object();
        /// <summary>
        /// Backing delegates for the events below. Each stays null until a handler subscribes, and
        /// every On method checks for null first, so with no subscribers nothing is cancelled and
        /// nothing is raised.
        /// </summary>
        private System.EventHandler<CancelEventArgs<T>> beforeAddHandler = null;
        private System.EventHandler<ItemAddedEventArgs<T>> itemAddedHandler = null;
        private System.EventHandler<BeforeItemInsertEventArgs<T>> beforeItemInsertHandler = null;
        private System.EventHandler<ItemInsertedEventArgs<T>> itemInsertedHandler = null;
        private System.EventHandler<CancelEventArgs<T>> beforeRemoveHandler = null;
        private System.EventHandler<ItemRemovedEventArgs<T>> itemRemovedHandler = null;
        private System.EventHandler<BeforeRemoveAtEventArgs> beforeRemoveAtHandler = null;
        private System.EventHandler<ItemRemovedAtEventArgs> itemRemovedAtHandler = null;
        private System.EventHandler<System.ComponentModel.CancelEventArgs> beforeClearHandler = null;
        private System.EventHandler clearedHandler = null;

        #endregion

        #region Constructors

        /// <summary>
        /// The inner list is created here and never reassigned by this class, so every member works
        /// on the same List&lt;T&gt; for the object's lifetime.
        /// </summary>
        public GenericList()
        {
            list = new System.Collections.Generic.List<T>();
        }

        /// <summary>
        /// List&lt;T&gt; copies the sequence at construction, so later changes to the source do not
        /// show up here, and no BeforeAdd or ItemAdded events fire for these initial items.
        /// </summary>
        public GenericList(System.Collections.Generic.IEnumerable<T> items)
        {
            list = new System.Collections.Generic.List<T>(items);
        }

        #endregion

        #region Events

        /// <summary>
        /// Accessors marked Synchronized lock on this instance while combining delegates. That is a
        /// different lock object from SyncRoot, which Add, Remove and Clear use.
        /// </summary>
        public event System.EventHandler<CancelEventArgs<T>> BeforeAdd
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                beforeAddHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                beforeAddHandler -= value;
            }
        }

        public event System.EventHandler<ItemAddedEventArgs<T>> ItemAdded
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemAddedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemAddedHandler -= value;
            }
        }

        /// <summary>
        /// Raised by Insert with both the target index and the item. Setting Cancel on the args
        /// skips the insert, and ItemInserted then does not fire.
        /// </summary>
        public event System.EventHandler<BeforeItemInsertEventArgs<T>> BeforeItemInsert
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                beforeItemInsertHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                beforeItemInsertHandler -= value;
            }
        }

        public event System.EventHandler<ItemInsertedEventArgs<T>> ItemInserted
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemInsertedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemInsertedHandler -= value;
            }
        }

        /// <summary>
        /// Raised by Remove(T) before the list is searched, so handlers also run for items that are
        /// not present. A cancel makes Remove return false even when the item exists.
        /// </summary>
        public event System.EventHandler<CancelEventArgs<T>> BeforeRemove
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                beforeRemoveHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                beforeRemoveHandler -= value;
            }
        }

        public event System.EventHandler<ItemRemovedEventArgs<T>> ItemRemoved
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemRemovedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemRemovedHandler -= value;
            }
        }

        /// <summary>
        /// Raised by RemoveAt with only the index. Handlers that need the item must read it from
        /// the list themselves, while it is still there.
        /// </summary>
        public event System.EventHandler<BeforeRemoveAtEventArgs> BeforeRemoveAt
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                beforeRemoveAtHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                beforeRemoveAtHandler -= value;
            }
        }

        public event System.EventHandler<ItemRemovedAtEventArgs> ItemRemovedAt
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                itemRemovedAtHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                itemRemovedAtHandler -= value;
            }
        }

        /// <summary>
        /// Uses the plain ComponentModel CancelEventArgs because a clear has no single item to
        /// report.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.CancelEventArgs> BeforeClear
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                beforeClearHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                beforeClearHandler -= value;
            }
        }

        /// <summary>
        /// Raised once after the whole list is emptied. No ItemRemoved or ItemRemovedAt events fire
        /// for the individual items.
        /// </summary>
        public event System.EventHandler Cleared
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                clearedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                clearedHandler -= value;
            }
        }

        #endregion

        #region IList(Of T) Members

        /// <summary>
        /// Runs only after list.Add has succeeded, so handlers already see the new item and the
        /// increased Count.
        /// </summary>
        protected virtual void OnItemAdded(T item)
        {
            if (itemAddedHandler != null)
                itemAddedHandler(this, new ItemAddedEventArgs<T>(item));
        }

        /// <summary>
        /// Returns true to cancel. All handlers in a multicast delegate share one args object and
        /// run in subscription order, so the last handler to write Cancel decides the outcome.
        /// </summary>
        protected virtual bool OnBeforeItemInsert(int index, T item)
        {
            if (beforeItemInsertHandler != null)
            {
                BeforeItemInsertEventArgs<T> args = new BeforeItemInsertEventArgs<T>(index, item);
                beforeItemInsertHandler(this, args);
                return args.Cancel;
            }
            else
                return false;
        }

        /// <summary>
        /// The index passed on is the requested one, which after the insert is the new item's
        /// actual position.
        /// </summary>
        protected virtual void OnItemInserted(int index, T item)
        {
            if (itemInsertedHandler != null)
                itemInsertedHandler(this, new ItemInsertedEventArgs<T>(index, item));
        }

        /// <summary>
        /// The same true-means-cancel contract as OnBeforeItemInsert. DistinctList does not
        /// override this hook, so removals are vetoed only by handlers or other subclasses.
        /// </summary>
        protected virtual bool OnBeforeRemove(T item)
        {
            if (beforeRemoveHandler != null)
            {
                CancelEventArgs<T> args = new CancelEventArgs<T>(item);
                beforeRemoveHandler(this, args);
                return args.Cancel;
            }
            else
                return false;
        }

        protected virtual void OnItemRemoved(T item)
        {
            if (itemRemovedHandler != null)
                itemRemovedHandler(this, new ItemRemovedEventArgs<T>(item));
        }

        /// <summary>
        /// Handlers see the index before any bounds check. An out-of-range index still reaches
        /// them, then List.RemoveAt throws, and ItemRemovedAt is never raised.
        /// </summary>
        protected virtual bool OnBeforeRemoveAt(int index)
        {
            if (beforeRemoveAtHandler != null)
            {
                BeforeRemoveAtEventArgs args = new BeforeRemoveAtEventArgs(index);
                beforeRemoveAtHandler(this, args);
                return args.Cancel;
            }
            else
                return false;
        }

        protected virtual void OnItemRemovedAt(int index)
        {
            if (itemRemovedAtHandler != null)
                itemRemovedAtHandler(this, new ItemRemovedAtEventArgs(index));
        }

        /// <summary>
        /// Returning true leaves every item in place and suppresses Cleared.
        /// </summary>
        protected virtual bool OnBeforeClear()
        {
            if (beforeClearHandler != null)
            {
                System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs();
                beforeClearHandler(this, args);
                return args.Cancel;
            }
            else
                return false;
        }

        protected virtual void OnCleared()
        {
            if (clearedHandler != null)
                clearedHandler(this, new System.EventArgs());
        }

        /// <summary>
        /// DistinctList overrides this hook. Returning true makes AddCore skip the add and return
        /// IndexOf(item), which is the position of an existing equal item or -1.
        /// </summary>
        protected virtual bool OnBeforeAdd(T item)
        {
            if (beforeAddHandler != null)
            {
                CancelEventArgs<T> args = new CancelEventArgs<T>(item);
                beforeAddHandler(this, args);
                return args.Cancel;
            }
            else
                return false;
        }

        /// <summary>
        /// Both accessors go through GetItem and SetItem, which subclasses may override. Neither
        /// accessor raises an event or takes the SyncRoot lock.
        /// </summary>
        public virtual T this[int index]
        {
            get
            {
                return GetItem(index);
            }
            set
            {
                SetItem(index, value);
            }
        }

        /// <summary>
        /// List.IndexOf uses the default equality comparer for T and returns the first match or -1.
        /// AddCore relies on it to report the position it returns.
        /// </summary>
        public virtual int IndexOf(T item)
        {
            return list.IndexOf(item);
        }

        /// <summary>
        /// List.Insert accepts an index from 0 to Count. Handlers see the index before that check,
        /// so a bad index raises BeforeItemInsert and then throws, without ItemInserted.
        /// </summary>
        public virtual void Insert(int index, T item)
        {
            if (!OnBeforeItemInsert(index, item))
            {
                list.Insert(index, item);
                OnItemInserted(index, item);
            }
        }

        /// <summary>
        /// Removes by position only, so the ItemRemoved event for items does not fire on this path;
        /// only BeforeRemoveAt and ItemRemovedAt do.
        /// </summary>
        public virtual void RemoveAt(int index)
        {
            if (!OnBeforeRemoveAt(index))
            {
                list.RemoveAt(index);
                OnItemRemovedAt(index);
            }
        }

        #endregion

        #region ICollection(Of T) Members

        /// <summary>
        /// Drops the index that AddCore computes; IList.Add(object) is the member that returns it.
        /// </summary>
        public virtual void Add(T item)
        {
            AddCore(item);
        }

        /// <summary>
        /// After a successful append, IndexOf returns the first equal element, so with duplicates
        /// the reported index can be an earlier copy. For example, adding a to [a, b] returns 0,
        /// not 2. On a cancel it reports where an equal item already sits, or -1.
        /// </summary>
        protected virtual int AddCore(T item)
        {
            // Handlers run inside the lock. Monitor locks are reentrant, so a handler that calls
            // Add on the same thread proceeds, while Remove or Clear called from other threads
            // waits.
            lock (SyncRoot)
            {
                if (!OnBeforeAdd(item))
                {
                    list.Add(item);
                    // ItemAdded handlers run before the position is looked up, so a handler that
                    // removes or changes the item affects what IndexOf finds below.
                    OnItemAdded(item);

                    int index = IndexOf(item);
                    // The item was just appended, so -1 means IndexOf could not match the stored
                    // value. By then the item stays in the list and ItemAdded has already fired
                    // before this exception is thrown.
                    if (index == -1)
                        throw new System.Exception(string.Format(
                            "The implementation for the 'Equals' method for type '{0}' failed to return the correct item. Either fix this problem or override 'IndexOf'", typeof(T).FullName));

                    return index;
                }
                else
                    return IndexOf(item);

            }
        }

        /// <summary>
        /// A clear is all-or-nothing. When it is not cancelled, Cleared is the only notification;
        /// no per-item removal events are raised.
        /// </summary>
        public virtual void Clear()
        {
            lock (SyncRoot)
            {
                if (!OnBeforeClear())
                {
                    list.Clear();
                    OnCleared();
                }
            }
        }

        /// <summary>
        /// A linear scan with the default equality comparer. DistinctList calls it on every add and
        /// insert, so building a distinct list of n items costs on the order of n squared
        /// comparisons.
        /// </summary>
        public virtual bool Contains(T item)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Delegates to List.CopyTo, which throws if the array is null or lacks room from
        /// arrayIndex onward. No lock is taken.
        /// </summary>
        public virtual void CopyTo(T[] array, int arrayIndex)
        {
            list.CopyTo(array, arrayIndex);
        }

        public virtual int Count
        {
            get
            {
                return list.Count;
            }
        }

        /// <summary>
        /// Reports the inner List's value, which for List&lt;T&gt; is false, so callers treat this
        /// collection as writable.
        /// </summary>
        public virtual bool IsReadOnly
        {
            get
            {
                return ((System.Collections.IList)list).IsReadOnly;
            }
        }

        /// <summary>
        /// The return value is true only when the remove was not cancelled and the item was found
        /// and removed. ItemRemoved fires only in that case.
        /// </summary>
        public virtual bool Remove(T item)
        {
            // The same SyncRoot lock as Add and Clear, so handlers of a remove never overlap an
            // add or clear on another thread.
            lock (SyncRoot)
            {
                if (!OnBeforeRemove(item))
                {
                    // List.Remove deletes only the first equal item. A missing item returns false
                    // here without raising ItemRemoved, although BeforeRemove has already run.
                    if (!list.Remove(item))
                        return false;
                    OnItemRemoved(item);
                    return true;
                }
                else
                    return false;
            }
        }

        #endregion

        #region IEnumerable(Of T) Members

        /// <summary>
        /// Hands out the inner List's enumerator, so changing the list through any member during a
        /// foreach makes the next MoveNext throw InvalidOperationException.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Forwards to the virtual generic enumerator, so an override of GetEnumerator also applies
        /// to non-generic enumeration.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region ICollection Members

        public virtual void CopyTo(System.Array array, int index)
        {
            throw new System.NotImplementedException("The method or operation is not implemented.");
        }

        public virtual bool IsSynchronized
        {
            get
            {
                throw new System.NotImplementedException("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Excluded from XML serialization. The lock object comes from a field initializer, so each
        /// list instance gets its own.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public virtual object SyncRoot
        {
            get { return _SyncRoot; }
        }

        #endregion

        #region IList Members

        /// <summary>
        /// The cast throws InvalidCastException for a value of the wrong type. Unboxing null also
        /// throws when T is a value type.
        /// </summary>
        public virtual int Add(object value)
        {
            return AddCore((T)value);
        }

        /// <summary>
        /// The same cast rules as Add(object) apply before the typed Contains runs.
        /// </summary>
        public virtual bool Contains(object value)
        {
            return Contains((T)value);
        }

        public virtual int IndexOf(object value)
        {
            return IndexOf((T)value);
        }

        /// <summary>
        /// Forwards to the typed Insert, so BeforeItemInsert and ItemInserted still fire for
        /// non-generic callers.
        /// </summary>
        public virtual void Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        /// <summary>
        /// List&lt;T&gt; reports false here, matching the growable behaviour of Add and Insert.
        /// </summary>
        public virtual bool IsFixedSize
        {
            get { return ((System.Collections.IList)list).IsFixedSize; }
        }

        /// <summary>
        /// IList.Remove returns void, so the bool result of Remove(T) is discarded and callers
        /// cannot tell a cancel or a miss from a success.
        /// </summary>
        public virtual void Remove(object value)
        {
            Remove((T)value);
        }

        /// <summary>
        /// Unlike the typed indexer, this one reads and writes the inner list directly, so
        /// overrides of GetItem and SetItem do not apply here.
        /// </summary>
        object System.Collections.IList.this[int index]
        {
            get
            {
                return list[index];
            }
            set
            {
                list[index] = (T)value;
            }
        }

        #endregion

        #region IGenericList<T> Members

        /// <summary>
        /// Built on the virtual Count, so a subclass that overrides Count changes this result as
        /// well.
        /// </summary>
        public bool IsEmpty { get { return Count == 0; } }

        #endregion

        #region "Conversion Functions"
        /// <summary>
        /// Adds items one at a time through Add, so each raises BeforeAdd and ItemAdded and can be
        /// cancelled on its own. In DistinctList, duplicates inside the range are dropped as well.
        /// </summary>
        public virtual void AddRange(System.Collections.Generic.IEnumerable<T> collection)
        {
            foreach (T item in collection)
                Add(item);
        }

        /// <summary>
        /// Returns a new List&lt;TOutput&gt; built from the current items. Later changes to this
        /// list do not affect it.
        /// </summary>
        public virtual System.Collections.Generic.List<TOutput> ConvertAll<TOutput>(System.Converter<T, TOutput> converter)
        {
            return list.ConvertAll<TOutput>(converter);
        }
        #endregion

        #region "System.Collections.Generic.List Function Members"
        /// <summary>
        /// Reorders the items in place without any event, so subscribers are not told that
        /// positions changed.
        /// </summary>
        public virtual void Reverse()
        {
            this.list.Reverse();
        }

        public virtual void Reverse(int index, int count)
        {
            this.list.Reverse(index, count);
        }

        /// <summary>
        /// Uses the default comparer for T. List.Sort throws InvalidOperationException if T has no
        /// comparison. This overload and the other two raise no events.
        /// </summary>
        public virtual void Sort()
        {
            this.list.Sort();
        }
        public virtual void Sort(System.Comparison<T> comparison)
        {
            this.list.Sort(comparison);
        }
        public virtual void Sort(System.Collections.Generic.IComparer<T> comparer)
        {
            this.list.Sort(comparer);
        }

        /// <summary>
        /// Returns -1 when no item matches. Like Exists, it scans without taking the SyncRoot lock.
        /// </summary>
        public virtual int FindIndex(System.Predicate<T> match)
        {
            return list.FindIndex(match);
        }

        public virtual bool Exists(System.Predicate<T> match)
        {
            return list.Exists(match);
        }
        #endregion

        #region Internals

        /// <summary>
        /// List indexing throws ArgumentOutOfRangeException for an index below 0 or at or above
        /// Count.
        /// </summary>
        protected virtual T GetItem(int index)
        {
            return list[index];
        }

        /// <summary>
        /// Replaces the item in place with no before or after event and no lock. DistinctList's
        /// uniqueness hooks on add and insert are not consulted here.
        /// </summary>
        protected virtual void SetItem(int index, T value)
        {
            list[index] = value;
        }

        #endregion
    }
}
