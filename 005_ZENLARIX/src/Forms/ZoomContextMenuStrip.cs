/*
 * A right-click menu for a canvas with five entries: Select, Pan, Zoom 100%, Zoom In and Zoom Out.
 * The four entries tagged with a CanvasMouseAction act as exclusive mode choices and are checked
 * one at a time. The untagged Zoom 100% entry runs ZoomAllCommand on the canvas at once. Clicking
 * a mode entry stores it in _mouseAction and raises ActionChanged. Setting MouseAction from code
 * only updates the check marks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZENLARIX.Forms;

namespace ZENLARIX.Forms {
    public class ZoomContextMenuStrip : ContextMenuStrip, ICanvasMouseActionControl  {
        private Canvas _canvas;
        /// <summary>
        /// Starts as None (0), so no entry is checked until a click or the setter runs.
        /// </summary>
        private CanvasMouseAction _mouseAction;

        public ZoomContextMenuStrip(Canvas canvas) {
            this._canvas = canvas;
            // This entry gets a Name but no Tag, which is what keeps the mode loops from touching
            // it.
            ToolStripMenuItem item = new ToolStripMenuItem("Zoom 100%");
            item.Name = "ZoomAll";
            item.Click += new EventHandler(ZoomAll_Click);

            ToolStripMenuItem zin = new ToolStripMenuItem("Zoom In");
            zin.Tag = CanvasMouseAction.ZoomIn;
            zin.Click += new EventHandler(Zoom_Click);
            ToolStripMenuItem zout = new ToolStripMenuItem("Zoom Out");
            zout.Tag = CanvasMouseAction.ZoomOut;
            zout.Click += new EventHandler(Zoom_Click);
            ToolStripMenuItem pan = new ToolStripMenuItem("Pan");
            pan.Tag = CanvasMouseAction.Pan;
            pan.Click += new EventHandler(Zoom_Click);
            ToolStripMenuItem select = new ToolStripMenuItem("Select");
            select.Tag = CanvasMouseAction.Select;
            select.Click += new EventHandler(Zoom_Click);
            //add menu items
            Items.AddRange(new ToolStripMenuItem[] {select, pan, item, zin, zout});
        }


        /// <summary>
        /// item indexes Items in the order added in the constructor; for example, 3 renames Zoom
        /// In.
        /// </summary>
        public void SetItemText(int item, string text) {
            this.Items[item].Text = text;
        }


        void Zoom_Click(object sender, EventArgs e) {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

            CanvasMouseAction oldAction = this._mouseAction;

            // Only the four mode entries use this handler, and each carries a CanvasMouseAction
            // tag, so every click reaches one of the cases.
            CanvasMouseAction itemAction = (CanvasMouseAction)menuItem.Tag;
            switch (itemAction) {
                case CanvasMouseAction.ZoomIn:
                    this._mouseAction = CanvasMouseAction.ZoomIn;
                    break;
                case CanvasMouseAction.ZoomOut:
                    this._mouseAction = CanvasMouseAction.ZoomOut;
                    break;
                case CanvasMouseAction.Pan:
                    this._mouseAction = CanvasMouseAction.Pan;
                    break;
                case CanvasMouseAction.Select:
                    this._mouseAction = CanvasMouseAction.Select;
                    break;
            }

            // Clears every mode check, then checks the clicked entry. The untagged Zoom 100% entry
            // is left alone.
            foreach (ToolStripMenuItem item in Items) {
                if (item.Tag is CanvasMouseAction) {
                    item.Checked = false;
                }
            }
            menuItem.Checked = true;

            // Raised on every click, even when the same mode is picked again and oldAction equals
            // the new one.
            this.OnActionChanged(oldAction, this._mouseAction);
        }

        /// <summary>
        /// Changes neither the stored mode nor any check mark.
        /// </summary>
        void ZoomAll_Click(object sender, EventArgs e) {
            ZoomAllCommand cmd = new ZoomAllCommand(this._canvas);
            cmd.Execute();
        }

        private void UpdateControl() {
            foreach (ToolStripMenuItem item in Items) {
                if (item.Tag is CanvasMouseAction) {
                    // CompareTo receives the boxed tag and compares enum values; 0 means the entry
                    // matches the current mode and is checked.
                    if (_mouseAction.CompareTo(item.Tag) != 0) {
                        item.Checked = false;
                    } else {
                        item.Checked = true;
                    }
                }
            }
        }

        #region ICanvasMouseActionControl Members

        public CanvasMouseAction MouseAction {
            get {
                return _mouseAction;
            }
            set {
                // Sets the mode without raising ActionChanged, so a caller that syncs controls
                // from this event gets no feedback loop.
                _mouseAction = value;
                UpdateControl();
            }
        }

        public event EventHandler<ActionChangedEventArgs> ActionChanged;

        /// <summary>
        /// Builds ActionChangedEventArgs only when someone is subscribed.
        /// </summary>
        protected virtual void OnActionChanged(CanvasMouseAction oldAction, CanvasMouseAction newAction) {
            EventHandler<ActionChangedEventArgs> handler = this.ActionChanged;
            if (handler != null) {
                handler(this, new ActionChangedEventArgs(oldAction, newAction));
            }
        }

        #endregion
    }
}
