/*
 * Carries the row a toolbar action targets to its Before handlers. A handler may change Index,
 * supply Item, or veto the action by setting Cancel before the toolbar acts on the values.
 */
using System;

namespace ZENLARIX.Forms {
    public class RowBindingEventArgs : EventArgs {
        private object _Item;
        private int _Index;
        private bool _Cancel;

        /// <summary>
        /// Item for edit
        /// </summary>
        public object Item { get { return _Item; } set { _Item = value; } }

        /// <summary>
        /// Current argument index
        /// </summary>
        public int Index { get { return _Index; } set { _Index = value; } }

        /// <summary>
        /// Event was cancelled
        /// </summary>
        public bool Cancel { get { return _Cancel; } set { _Cancel = value; } }

        /// <summary>
        /// Fields keep their defaults: Item null, Index 0, Cancel false.
        /// </summary>
        public RowBindingEventArgs() 
        {
        }

        public RowBindingEventArgs(int index) {
            this._Item = null;
            this._Index = index;
            this._Cancel = false;
        }

        /// <summary>
        /// The toolbar passes the source's Position and Current here, so handlers start from the
        /// selected row.
        /// </summary>
        public RowBindingEventArgs( int index, object obj ) 
        {
            this._Item		= obj;
            this._Index		= index;
            this._Cancel	= false;
        }
        
    }
}
