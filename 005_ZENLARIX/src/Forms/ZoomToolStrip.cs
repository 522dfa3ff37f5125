using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZENLARIX.Forms;

namespace ZENLARIX.Forms {
    /// <summary>
    /// Tool strip that sets the canvas mouse mode (zoom in, zoom out, pan, select) and zooms the
    /// canvas in CanvasControl to the full extent.
    /// </summary>
    public class ZoomToolStrip : ToolStrip, ICanvasMouseActionControl {
        private Canvas _canvas;
        private CanvasMouseAction _mouseAction;

        public ZoomToolStrip() {
            ToolStripButton zin = new ToolStripButton("Zoom In", Icons.ZoomIn.ToBitmap());
            zin.DisplayStyle = ToolStripItemDisplayStyle.Image;
            zin.Tag = CanvasMouseAction.ZoomIn;
            zin.Click += new EventHandler(Zoom_Click);
            ToolStripButton zout = new ToolStripButton("Zoom Out", Icons.ZoomOut.ToBitmap());
            zout.DisplayStyle = ToolStripItemDisplayStyle.Image;
            zout.Tag = CanvasMouseAction.ZoomOut;
            zout.Click += new EventHandler(Zoom_Click);
            // The zoom-all item has no tag, so the mode logic below never checks or unchecks it.
            ToolStripButton item = new ToolStripButton("Zoom 100%", Icons.Zoom100.ToBitmap());
            item.DisplayStyle = ToolStripItemDisplayStyle.Image;
            item.Name = "ZoomAll";
            item.Click += new EventHandler(ZoomAll_Click);
            ToolStripButton pan = new ToolStripButton("Pan");
            pan.Tag = CanvasMouseAction.Pan;
            pan.Click += new EventHandler(Zoom_Click);
            ToolStripButton select = new ToolStripButton("Select");
            select.Tag = CanvasMouseAction.Select;
            select.Click += new EventHandler(Zoom_Click);
            //add tool strip items
            Items.AddRange(new ToolStripItem[] {zin, zout, item, pan, select});
        }

        /// <summary>
        /// The canvas that zoom all acts on.
        /// </summary>
        public Canvas CanvasControl {
            get { return _canvas; }
            set { _canvas = value; }
        }

        /// <summary>
        /// Index into Items in the order added by the constructor (0 zoom in, 1 zoom out, 2 zoom
        /// all, 3 pan, 4 select) while nothing has been inserted ahead of them.
        /// </summary>
        public void SetItemText(int item, string text) {
            this.Items[item].Text = text;
        }


        void Zoom_Click(object sender, EventArgs e) {
            ToolStripButton button = sender as ToolStripButton;

            // Kept so ActionChanged can report the transition.
            CanvasMouseAction oldAction = this._mouseAction;

            this._mouseAction = (CanvasMouseAction)button.Tag;
            UpdateControl();

            // Raised even when the same mode is picked again, so old and new values can be equal.
            this.OnActionChanged(oldAction, this._mouseAction);
        }

        void ZoomAll_Click(object sender, EventArgs e) {
            // Nothing to zoom before a canvas has been assigned.
            if (this._canvas == null)
                return;
            ZoomAllCommand cmd = new ZoomAllCommand(this._canvas);
            cmd.Execute();
        }

        private void UpdateControl() {
            foreach (ToolStripItem item in Items) {
                ToolStripButton button = item as ToolStripButton;
                if (button != null && button.Tag is CanvasMouseAction) {
                    button.Checked = _mouseAction.CompareTo(button.Tag) == 0;
                }
            }
        }

        #region ICanvasMouseActionControl Members

        public CanvasMouseAction MouseAction {
            get {
                return _mouseAction;
            }
            set {
                // Setting the mode from code updates the check marks but raises no ActionChanged.
                _mouseAction = value;
                UpdateControl();
            }
        }

        public event EventHandler<ActionChangedEventArgs> ActionChanged;

        protected virtual void OnActionChanged(CanvasMouseAction oldAction, CanvasMouseAction newAction) {
            EventHandler<ActionChangedEventArgs> handler = this.ActionChanged;
            if (handler != null) {
                handler(this, new ActionChangedEventArgs(oldAction, newAction));
            }
        }

        #endregion
    }
}
