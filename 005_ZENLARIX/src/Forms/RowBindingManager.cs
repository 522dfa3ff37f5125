using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZENLARIX.Forms
{
    /// <summary>
    /// Performs add, insert, delete and copy on a BindingSource; BindingSource must be set before
    /// any command runs.
    /// </summary>
    public class RowBindingManager
    {
        private BindingSource _bindingSource;
        public BindingSource BindingSource
        {
            get { return _bindingSource; }
            set { _bindingSource = value; }
        }
        #region ---Basic Binding Commands

        /// <summary>
        /// add a new item to the binding source
        /// </summary>
        public void Add()
        {
            _bindingSource.AddNew();
        }
        /// <summary>
        /// insert an item into the list at position beforeTo;
        /// a new item is created if none is given, and if the list is empty the item is added
        /// </summary>
        /// <param name="beforeTo"></param>
        public void Insert(int beforeTo, object obj)
        {
            // On an empty list the given item is ignored and a new row is appended instead.
            if (_bindingSource.Count > 0)
            {
                if (obj == null)
                {
                    // AddNew builds a row of the list's type; removing it right away leaves only
                    // the insert at the chosen index.
                    obj = _bindingSource.AddNew();
                    _bindingSource.Remove(obj);                    
                }
                _bindingSource.Insert(beforeTo, obj);
                // Position moves to the inserted row so it becomes current.
                _bindingSource.ResetItem(beforeTo);
                _bindingSource.Position = beforeTo;
            }
            else
            {
                Add();
            }
        }
        /// <summary>
        /// Deletes item at the given index
        /// </summary>
        public void Delete(int item)
        {
            // Out-of-range indexes, including -1 when there is no current row, are ignored.
            if (item > -1 && item < _bindingSource.Count)
            {
                _bindingSource.RemoveAt(item);
            }
        }
        /// <summary>
        /// Appends a copy of the item at the given index
        /// </summary>
        public void Copy(int idx, object obj)
        {
            // Rows that are not ICloneable are not copied, even when a replacement item is given.
            if (idx > -1 && idx < _bindingSource.Count && _bindingSource[idx] is ICloneable)
            {
                if (obj == null)
                {
                    obj = ((ICloneable)_bindingSource[idx]).Clone();
                }

                // The copy is appended at the end, not placed after the source row.
                _bindingSource.Add(obj);
            }
        }
        #endregion

    }
}
