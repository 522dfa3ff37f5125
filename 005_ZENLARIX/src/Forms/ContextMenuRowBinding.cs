#region Using directive

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

#endregion

namespace ZENLARIX.Forms
{
    /// <summary>
    /// class used to manage a dataGridView or component that manages a List to insert , append , 
    /// remove and copy this List items.
    /// </summary>
    public class ContextMenuRowBinding : ContextMenuStrip, RowBindingControlI
    {

        #region Class variables

            /// <summary>
            /// Dictionary with the Name of each menu item to be showed
            /// </summary>
            private Dictionary<BindingMenuItems, string> _itemsNames = new Dictionary<BindingMenuItems,string>();

            //object that accepts any dataWindow and makes easier to use rows manipulation
            private RowBindingManager _RowManager = new RowBindingManager();

        #endregion
            //container for store control in the class
            private System.ComponentModel.IContainer components;

            /// <summary>
            /// Releases the unmanaged resources used by the System.Windows.Forms.ContextMenuStrip and optionally releases the 
            /// managed resources.
            /// </summary>
            /// <param name="disposing"></param>
            protected override void Dispose(bool disposing)
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
            }

        #region Class properties

            /// <summary>
            /// Gets and sets the Rows bindingsource
            /// </summary>
            public BindingSource BindingSource
            {
                get{return _RowManager.BindingSource;}
                set
                {
                    // Setting either property rebuilds the menu at once.
                    _RowManager.BindingSource = value;
                    this.Initialize();
                }
            }
            private BindingMenuItems _availableItems;

            /// <summary>
            /// Gets and sets the items do show
            /// </summary>
            public BindingMenuItems AvailableItems
            {
                get{return _availableItems;}
                set
                {
                    _availableItems = value;
                    this.Initialize();
                }
            }
        #endregion

            /// <summary>
            /// Add and initialize the items to be showed in the component manu
            /// </summary>
            public void Initialize()
            {
                BindingSource bs = _RowManager.BindingSource;
                // Without a source, the existing items are left in place, so nothing appears until
                // a source is set.
                if (bs == null)
                    return;
                //Clean the menu items
                this.Items.Clear();
                ToolStripMenuItem tsmi;

                // An item is shown only when its flag is set. Its Tag holds that flag, which
                // OnItemClicked reads back.
                if ((_availableItems & BindingMenuItems.Add) == BindingMenuItems.Add)
                {
                    // The constructor fills names for every enum value, so the lookup finds a key.
                    // Texts set with SetItemText show only after the next Initialize.
                    tsmi = new ToolStripMenuItem(this._itemsNames[BindingMenuItems.Add], Icons.EditAdd.ToBitmap());
                    tsmi.Tag = BindingMenuItems.Add;
                    tsmi.Enabled = bs.AllowNew;
                    this.Items.Add(tsmi);
                }

                if ((_availableItems & BindingMenuItems.Insert) == BindingMenuItems.Insert)
                {
                    tsmi = new ToolStripMenuItem(this._itemsNames[BindingMenuItems.Insert], Icons.InsetTableRow.ToBitmap());
                    tsmi.Tag = BindingMenuItems.Insert;
                    // Insert is enabled only when the source allows both adding and removing.
                    tsmi.Enabled = bs.AllowNew && bs.AllowRemove;
                    this.Items.Add(tsmi);
                }

                if ((_availableItems & BindingMenuItems.Delete) == BindingMenuItems.Delete)
                {
                    tsmi = new ToolStripMenuItem(this._itemsNames[BindingMenuItems.Delete], Icons.DeleteTableRow.ToBitmap());
                    tsmi.Tag = BindingMenuItems.Delete;
                    tsmi.Enabled = bs.AllowRemove;
                    this.Items.Add(tsmi);
                }

                if ((_availableItems & BindingMenuItems.Copy) == BindingMenuItems.Copy)
                {
                    tsmi = new ToolStripMenuItem(this._itemsNames[BindingMenuItems.Copy], Icons.Copy.ToBitmap());
                    tsmi.Tag = BindingMenuItems.Copy;
                    // Enables Copy when the data source's own type implements ICloneable, whatever
                    // the type of its rows. Copy stays disabled while DataSource is not set.
                    Type t = bs.DataSource == null ? null : bs.DataSource.GetType().GetInterface("ICloneable");
                    tsmi.Enabled = t != null;
                    this.Items.Add(tsmi);
                }

                if ((_availableItems & BindingMenuItems.Refresh) == BindingMenuItems.Refresh)
                {
                    tsmi = new ToolStripMenuItem(this._itemsNames[BindingMenuItems.Refresh]);
                    tsmi.Tag = BindingMenuItems.Refresh;
                    this.Items.Add(tsmi);
                }
            }

            /// <summary>
            /// Set the item Name in the component menu
            /// </summary>
            /// <param name="item"></param>
            /// <param name="text"></param>
            public void SetItemText(BindingMenuItems item, string text)
            {
                _itemsNames[item] = text;
            }


            /// <summary>
            /// constructor
            /// </summary>
            public ContextMenuRowBinding():base()
            {
                InitializeComponent();
                // The default text is the enum member's name. Copy is off by default, and the menu
                // stays empty until a BindingSource is set.
                foreach (BindingMenuItems item in Enum.GetValues(typeof(BindingMenuItems)))
                {
                    this._itemsNames.Add(item, item.ToString());
                }
                this._availableItems = BindingMenuItems.Add | BindingMenuItems.Insert | BindingMenuItems.Delete;
            }

            /// <summary>
            /// Applies the action of the clicked menu item to the bound rows
            /// </summary>
            /// <param name="e"></param>
            protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
            {
                 
                base.OnItemClicked(e);
                // Closed before the action, which may show a message box; Mono would leave the menu open.
                this.Close(ToolStripDropDownCloseReason.ItemClicked);
                BindingSource bs = _RowManager.BindingSource;
                if (bs == null) return;
                // Position and current row are captured before EndEdit commits any pending edit,
                // so handlers see the row the user was on.
                RowBindingEventArgs e2 = new RowBindingEventArgs(bs.Position, bs.Current);
                bs.EndEdit();
                // Every item this class adds carries a BindingMenuItems tag. An item with another
                // tag would fail this cast.
                switch ((BindingMenuItems)e.ClickedItem.Tag)
                {
                    case BindingMenuItems.Add:
                        this._RowManager.Add();
                        break;
                    case BindingMenuItems.Insert:
                        // Handlers can cancel, and the Index and Item left in e2 afterwards are
                        // the ones used.
                        this.OnBeforeItemInsert(e2);
                        if (e2.Cancel)
                            break;
                        this._RowManager.Insert(e2.Index, e2.Item);
                        break;
                    case BindingMenuItems.Delete:
                        // Delete and Copy run only on a non-empty list; Add and Insert have no
                        // such guard.
                        if (bs.List.Count > 0)
                        {
                            this.OnBeforeItemDelete(e2);
                            if (e2.Cancel)
                                break;
                            this._RowManager.Delete(e2.Index);
                        }
                        break;
                    case BindingMenuItems.Copy:
                        if (bs.List.Count > 0)
                        {
                            this.OnBeforeItemCopy(e2);
                            if (!e2.Cancel)
                                this._RowManager.Copy(e2.Index, e2.Item);
                        }
                        break;
                    case BindingMenuItems.Refresh:
                        // Bound controls re-read every row.
                        bs.ResetBindings(false);
                        break;
                    default:
                        break;
                }
            }

            #region Events
            /// <summary>
            /// Eventhandler ocurred before that any value can be inserted 
            /// </summary>
            public event EventHandler<RowBindingEventArgs> BeforeItemInsert;

            /// <summary>
            /// EventHandler ocurrem before that any item is copied
            /// </summary>
            public event EventHandler<RowBindingEventArgs> BeforeItemCopy;
            /// <summary>
            /// Allows to call for a event before that any item is deleted 
            /// </summary>
            public event EventHandler<RowBindingEventArgs> BeforeItemDelete;


            /// <summary>
            /// Invoke the BeforeItemInsert event
            /// </summary>
            /// <param name="e"></param>
            protected virtual void OnBeforeItemInsert(RowBindingEventArgs e)
            {
                // With no subscriber the event args stay uncancelled, so the action goes ahead.
                if (this.BeforeItemInsert != null)
                    this.BeforeItemInsert(this, e);
            }

            /// <summary>
            /// Invoke the BeforeItemCopy event
            /// </summary>
            /// <param name="e"></param>
            protected virtual void OnBeforeItemCopy(RowBindingEventArgs e)
            {
                if (this.BeforeItemCopy != null)
                    this.BeforeItemCopy(this, e);
            }
            /// <summary>
            /// Invoke the BeforeItemDelete event
            /// </summary>
            /// <param name="e"></param>
            protected virtual void OnBeforeItemDelete(RowBindingEventArgs e)
            {
                if (this.BeforeItemDelete != null)
                    this.BeforeItemDelete(this, e);
            }

            #endregion
    }
}
