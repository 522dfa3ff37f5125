/*
 * Validates grid cells on the grid's CellValidating event. BaseValidator holds the grid, the
 * columns to check, a message format and the cancel flag, and it subscribes the subclass's
 * CellValidating when a grid is assigned. UniqueElementValidator rejects an edited cell whose text
 * is empty, does not convert to T, or equals another row's value in the same column. On rejection
 * it marks the cell's ErrorText, shows a message box and sets e.Cancel from Cancel.
 */
namespace TunnelEditor.GUI
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using D2F;

    /// <summary>
    /// Base class for validators of the cells of a grid.
    /// </summary>
    public abstract class BaseValidator : System.ComponentModel.Component
    {
        #region Public Events

        /// <summary>
        /// Raised only for a duplicate value, not for empty or unconvertible input.
        /// </summary>
        public event EventHandler ValidationFail;

        #endregion

        #region Protected Events

        protected virtual void OnValidationFail()
        {
            if (ValidationFail != null)
            {
                ValidationFail(this, new EventArgs());
            }
        }

        #endregion
        #region Fields
        private List<DataGridViewColumn> _columnsToValidate = new List<DataGridViewColumn>(1);
        private DataGridView _dataGridViewToValidate;
        private string _errorMessage;
        /// <summary>
        /// True by default, so a failed check cancels CellValidating and the grid keeps the user in
        /// the cell.
        /// </summary>
        private bool _cancel = true;
        #endregion

        #region Properties

        public virtual DataGridView DataGridViewToValidate
        {
            get
            {
                return _dataGridViewToValidate;
            }
            set
            {
                _dataGridViewToValidate = value;
                // Each non-null assignment adds CellValidating to that grid's event; no handler is
                // removed here.
                if (_dataGridViewToValidate != null) { _dataGridViewToValidate.CellValidating += CellValidating; }
            }
        }

        /// <summary>
        /// Only columns listed here are checked; the list is returned directly, so callers add
        /// columns to it after construction.
        /// </summary>
        public List<DataGridViewColumn> ColumnsCollection
        {
            get
            {
                return _columnsToValidate;
            }
        }

        /// <summary>
        /// A composite format string whose {0} receives the duplicated value; when empty, a
        /// duplicate still cancels but shows no message.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
            }
        }

        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
            }
        }
        #endregion


        #region Protected Methods

        protected abstract void CellValidating(Object sender, DataGridViewCellValidatingEventArgs e);

        #endregion
    }

    /// <summary>
    /// Validates that a value in a specified cell is not duplicated.
    /// </summary>
    public class UniqueElementValidator<T>: BaseValidator where T: IConvertible, IComparable
    {
        public UniqueElementValidator(DataGridView dataGridView)
        {
            DataGridViewToValidate = dataGridView;
        }

        #region Protected methods

        protected override void CellValidating(Object sender, DataGridViewCellValidatingEventArgs e)
        {
            // An unedited cell is never checked, so leaving a cell without typing passes.
            if (!DataGridViewToValidate.IsCurrentCellDirty)
            {
                return;
            }

            if (e.FormattedValue == null || string.IsNullOrEmpty(e.FormattedValue.ToString()))
            {
                DataGridViewToValidate[e.ColumnIndex, e.RowIndex].ErrorText = Tunnel.MsgEmptyItem;
                MessageBox.Show(Tunnel.MsgEmptyItem, Tunnel.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = Cancel;
                return;
            }

            T newElement, oldElement;
            string message;
            // Cells outside ColumnsCollection get no check beyond the empty test above.
            foreach (DataGridViewColumn col in ColumnsCollection)
            {
                if (e.ColumnIndex != col.Index) { continue; }

                // Text that cannot be converted to T is rejected; the change is made with the current
                // culture.
                try
                {
                    newElement = (T)Convert.ChangeType(e.FormattedValue, typeof(T));
                }
                catch (Exception ex)
                {
                    // Only the three conversion exceptions are reported; any other is rethrown.
                    if (!(ex is FormatException || ex is InvalidCastException || ex is OverflowException)) { throw; }
                    DataGridViewToValidate[e.ColumnIndex, e.RowIndex].ErrorText = ex.Message;
                    MessageBox.Show(ex.Message, Tunnel.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = Cancel;
                    return;
                }
                foreach (DataGridViewRow row in DataGridViewToValidate.Rows)
                {
                    // The current row is skipped before its old value is converted.
                    if (e.RowIndex == row.Index) { continue; }

                    // Each other row's displayed text is converted outside the try block.
                    oldElement = (T)Convert.ChangeType(row.Cells[col.Index].FormattedValue, typeof(T));

                    // Example with T as int: rows hold 3 and 5 and the user types 5 in row 0; row
                    // 1 compares equal, and an ErrorMessage of "Duplicate {0}" shows "Duplicate
                    // 5".
                    if (newElement.CompareTo(oldElement) == 0)
                    {
                        OnValidationFail();
                        if (!string.IsNullOrEmpty(ErrorMessage))
                        {
                            message = string.Format(ErrorMessage, oldElement);
                            DataGridViewToValidate[e.ColumnIndex, e.RowIndex].ErrorText = message;
                            MessageBox.Show(message, Tunnel.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        e.Cancel = Cancel;
                        return;
                    }
                }

                // Clears an earlier error mark only once the value differs from every other row.
                DataGridViewToValidate[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;
            }
        }

        #endregion
    }
}
