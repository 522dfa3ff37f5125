using System;
using System.Windows.Forms;

namespace ZENLARIX.Forms
{
    /// <summary>
    /// Toolstrip row binding manager
    /// </summary>
    public interface RowBindingControlI {

        /// <summary>
        /// Binding source
        /// </summary>
        BindingSource BindingSource { get; set; }

        /// <summary>
        /// Available item
        /// </summary>
        BindingMenuItems AvailableItems { get; set; }

        /// <summary>
        /// Create menu items
        /// </summary>
        void Initialize();

        /// <summary>
        /// Set item text
        /// </summary>
        void SetItemText(BindingMenuItems item, string text);

        #region ---Declare Event
        /// <summary>
        /// Raised before a row is inserted; setting Cancel skips the insert.
        /// </summary>
        event EventHandler<RowBindingEventArgs> BeforeItemInsert;

        /// <summary>
        /// Raised before a row is copied; a handler may supply the copy through Item.
        /// </summary>
        event EventHandler<RowBindingEventArgs> BeforeItemCopy;

        /// <summary>
        /// Raised before a row is deleted; a handler may change Index to remove another row.
        /// </summary>
        event EventHandler<RowBindingEventArgs> BeforeItemDelete;
        #endregion
    }
}
