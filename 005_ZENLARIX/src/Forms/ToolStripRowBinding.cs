/*
 * Builds a toolbar of row-editing buttons for a BindingSource and turns their clicks into list
 * edits. Assigning BindingSource or AvailableItems rebuilds the buttons through Initialize, which
 * reads the flag set, the button texts in _itemsNames and the source's Allow flags. A click
 * commits any pending edit, raises a cancelable Before event carrying the current row, and then
 * calls RowBindingManager with whatever index and item the handlers leave. Text set with
 * SetItemText shows only after the next Initialize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLARIX.Forms {
    public class ToolStripRowBinding : ToolStrip, RowBindingControlI {
        private IContainer components;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #region Private Members
        /// <summary>
        /// The constructor fills this with every enum value, so the lookups in Initialize always
        /// find a key.
        /// </summary>
        private Dictionary<BindingMenuItems, string> _itemsNames = new Dictionary<BindingMenuItems, string>();
        /// <summary>
        /// Owns the BindingSource; the BindingSource property only forwards to it.
        /// </summary>
        private RowBindingManager _RowManager = new RowBindingManager();
        #endregion

        public ToolStripRowBinding() {
            InitializeComponent();
            // Default texts are the enum names, so the Add button reads "Add" until SetItemText
            // changes it.
            foreach (BindingMenuItems item in Enum.GetValues(typeof(BindingMenuItems))) {
                _itemsNames.Add(item, item.ToString());
            }
            // Copy and Refresh start off. Writing the field directly skips Initialize, which would
            // return anyway because no source exists yet.
            _availableItems = BindingMenuItems.Add | BindingMenuItems.Insert | BindingMenuItems.Delete;
        }

        #region Public Members
        public BindingSource BindingSource {
            get { return _RowManager.BindingSource; }
            set {
                _RowManager.BindingSource = value;
                // A null value makes Initialize return at once, so the buttons built for the
                // previous source stay on the strip.
                Initialize();
            }
        }

        private BindingMenuItems _availableItems;
        public BindingMenuItems AvailableItems {
            get { return _availableItems; }
            set {
                _availableItems = value;
                Initialize();
            }
        }

        /// <summary>
        /// Each flag is tested with (flags &amp; F) == F. For example, AvailableItems = Add |
        /// Delete (5) gives 5 &amp; 2 = 0, so no Insert button is made. Refresh has no button here.
        /// Enabled states are read from the source only now and are not refreshed later.
        /// </summary>
        public void Initialize() {
            BindingSource source = this._RowManager.BindingSource;
            if (source == null) {
                return;
            }

            // The strip is emptied first, so repeated calls rebuild the buttons instead of adding
            // duplicates.
            Items.Clear();
            ToolStripButton item;

            if ((this._availableItems & BindingMenuItems.Add) == BindingMenuItems.Add) {
                item = new ToolStripButton(this._itemsNames[BindingMenuItems.Add], Icons.EditAdd.ToBitmap());
                item.Tag = BindingMenuItems.Add;
                item.Enabled = source.AllowNew;
                Items.Add(item);
            }
            if ((this._availableItems & BindingMenuItems.Insert) == BindingMenuItems.Insert) {
                item = new ToolStripButton(this._itemsNames[BindingMenuItems.Insert], Icons.InsetTableRow.ToBitmap());
                item.Tag = BindingMenuItems.Insert;
                // Insert needs both flags because RowBindingManager.Insert creates the new row
                // with AddNew and then removes it before inserting it at the chosen index.
                item.Enabled = source.AllowNew && source.AllowRemove;
                Items.Add(item);
            }
            if ((this._availableItems & BindingMenuItems.Delete) == BindingMenuItems.Delete) {
                item = new ToolStripButton(this._itemsNames[BindingMenuItems.Delete], Icons.DeleteTableRow.ToBitmap());
                item.Tag = BindingMenuItems.Delete;
                item.Enabled = source.AllowRemove;
                Items.Add(item);
            }
            if ((this._availableItems & BindingMenuItems.Copy) == BindingMenuItems.Copy) {
                item = new ToolStripButton(this._itemsNames[BindingMenuItems.Copy], Icons.Copy.ToBitmap());
                item.Tag = BindingMenuItems.Copy;
                // The Copy button depends on the DataSource object's type implementing ICloneable,
                // looked up by interface name. RowBindingManager.Copy separately checks that the
                // row itself is ICloneable.
                Type d = (source.DataSource != null) ? source.DataSource.GetType().GetInterface("ICloneable") : null;
                item.Enabled = (d != null) ? true : false;
                Items.Add(item);
            }
        }

        public void SetItemText(BindingMenuItems item, string text) {
            this._itemsNames[item] = text;
        }


        #endregion

        #region Events
        public event EventHandler<RowBindingEventArgs> BeforeItemInsert;


        public event EventHandler<RowBindingEventArgs> BeforeItemCopy;


        public event EventHandler<RowBindingEventArgs> BeforeItemDelete;
        #endregion


        #region Event Handling
        /// <summary>
        /// The switch casts each clicked item's Tag to BindingMenuItems; Initialize sets that tag
        /// on every button it adds. Add raises no Before event.
        /// </summary>
        protected override void OnItemClicked(ToolStripItemClickedEventArgs e) {
            base.OnItemClicked(e);
            BindingSource source = this._RowManager.BindingSource;
            if (source == null) {
                return;
            }

            int idx;

            // Position and Current are taken before EndEdit, so the handlers see the row the user
            // had selected.
            RowBindingEventArgs rowArgs = new RowBindingEventArgs(source.Position, source.Current);

            // Commits the pending edit of the current row before any add, insert, delete or copy
            // changes the list.
            source.EndEdit();

            switch ((BindingMenuItems)e.ClickedItem.Tag) {
                case BindingMenuItems.Add:
                    this._RowManager.Add();
                    break;
                case BindingMenuItems.Insert:
                    this.OnBeforeItemInsert(rowArgs);
                    if (rowArgs.Cancel) {
                        break;
                    }
                    // A handler may move Index or supply Item. A null Item makes the manager
                    // create a new row, and an empty list makes it call Add, ignoring both values.
                    idx = rowArgs.Index;
                    this._RowManager.Insert(idx, rowArgs.Item);
                    break;
                case BindingMenuItems.Delete:
                    // On an empty list no event is raised and nothing happens. An Index set out of
                    // range by a handler is ignored by Delete.
                    if (source.List.Count > 0) {
                        this.OnBeforeItemDelete(rowArgs);
                        if (rowArgs.Cancel) {
                            break;
                        }
                        idx = rowArgs.Index;
                        this._RowManager.Delete(idx);
                    }
                    break;
                case BindingMenuItems.Copy:
                    if (source.List.Count > 0) {
                        this.OnBeforeItemCopy(rowArgs);
                        if (!rowArgs.Cancel) {                            
                            idx = rowArgs.Index;
                            // The copy is appended at the end of the list, not next to the source
                            // row. A null Item means the row at idx is cloned.
                            this._RowManager.Copy(idx, rowArgs.Item);
                        }
                    }
                    break;
            }//switch
        }

        /// <summary>
        /// The delegate is read into a local once, so the null check and the call use the same
        /// subscriber list.
        /// </summary>
        protected virtual void OnBeforeItemInsert(RowBindingEventArgs e) {
            EventHandler<RowBindingEventArgs> handler = this.BeforeItemInsert;
            if (handler != null) {
                handler(this, e);
            }
        }
        protected virtual void OnBeforeItemCopy(RowBindingEventArgs e) {
            EventHandler<RowBindingEventArgs> handler = this.BeforeItemCopy;
            if (handler != null) {
                handler(this, e);
            }
        }
        protected virtual void OnBeforeItemDelete(RowBindingEventArgs e) {
            EventHandler<RowBindingEventArgs> handler = this.BeforeItemDelete;
            if (handler != null) {
                handler(this, e);
            }
        }
        #endregion
    }
}
