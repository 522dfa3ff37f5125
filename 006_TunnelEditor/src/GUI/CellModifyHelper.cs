using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TunnelEditor.GUI
{
    /// <summary>
    /// Used with a DataGridView to install a handler for when a cell is modified
    /// by the user.
    /// </summary>
    public class CellModifyHelper : Component
    {
        public event EventHandler<CellModifyEventArgs> CellModified;

        private object _oldValue;
        private object _newValue;
        private DataGridView _dataGridView;

        /// <summary>
        /// The actual DataGridView
        /// </summary>
        public DataGridView DataGridView
        {
            get
            {
                return _dataGridView;
            }
            set
            {
                _dataGridView = value;

                if (_dataGridView != null)
                {
                    // Handlers are attached on every assignment and never detached, so setting the
                    // same grid twice raises CellModified twice per edit, and a replaced grid
                    // keeps calling into this helper.
                    DataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(CellBeginEdit);
                    DataGridView.CellEndEdit += new DataGridViewCellEventHandler(CellEndEdit);
                }
            }
        }

        /// <summary>
        /// Only edits in these columns are tracked; with an empty list no event is ever raised.
        /// </summary>
        private List<DataGridViewColumn> _columnsToValidate = new List<DataGridViewColumn>(1);
        /// <summary>
        /// A collection of columns on which to listen for a user edit.
        /// </summary>
        public List<DataGridViewColumn> ColumnsCollection
        {
            get
            {
                return _columnsToValidate;
            }
        }

        public CellModifyHelper(DataGridView dataGridView)
        {
            DataGridView = dataGridView;
        }

        private void CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            foreach (DataGridViewColumn column in ColumnsCollection)
            {
                // Columns are matched by Index, so a column must already belong to the grid when
                // it is added here.
                if (e.ColumnIndex == column.Index)
                {
                    // The value is captured before the editor opens; it becomes OldValue of the
                    // event raised when the edit ends.
                    _oldValue = _dataGridView[e.ColumnIndex, e.RowIndex].Value;
                    _newValue = null;
                }
            }
        }

        private void CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            foreach (DataGridViewColumn column in ColumnsCollection)
            {
                if (e.ColumnIndex == column.Index)
                {
                    _newValue = _dataGridView[e.ColumnIndex, e.RowIndex].Value;

                    // A null old value always counts as a change, so committing an empty cell
                    // untouched still raises the event. Equals is value based for boxed numbers,
                    // so retyping the same number raises nothing.
                    if (_oldValue == null || !_oldValue.Equals(_newValue))
                    {
                        OnCellModify(_dataGridView[e.ColumnIndex, e.RowIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the CellModify event.
        /// </summary>
        /// <param name="cell">The DataGridViewCell that was modified.</param>
        protected virtual void OnCellModify(DataGridViewCell cell)
        {
            // Copying to a local is not done here; a subscriber removed on another thread between
            // the check and the call could leave a null delegate.
            if (CellModified != null)
                CellModified(this, new CellModifyEventArgs(_oldValue, _newValue, cell.ColumnIndex, cell.RowIndex));
        }
    }
}

namespace TunnelEditor.GUI
{
    /// <summary>
    /// Provides information about a listened editable DataGridViewCell in
    /// its OldValue and NewValue.
    /// </summary>
    public class CellModifyEventArgs : DataGridViewCellEventArgs
    {
        private object _oldValue;

        /// <summary>
        /// The previous value of the cell.
        /// </summary>
        public object OldValue
        {
            get
            {
                return _oldValue;
            }
        }

        private object _newValue;
        /// <summary>
        /// The new value of the cell.
        /// </summary>
        public object NewValue
        {
            get
            {
                return _newValue;
            }
        }

        /// <summary>
        /// Constructs the CellEditEventArgs containing an OldValue and a NewValue.
        /// </summary>
        public CellModifyEventArgs(object oldValue, object newValue, int columnIndex, int rowIndex)
            : base(columnIndex, rowIndex)
        {
            _oldValue = oldValue;
            _newValue = newValue;
        }
    }
}
