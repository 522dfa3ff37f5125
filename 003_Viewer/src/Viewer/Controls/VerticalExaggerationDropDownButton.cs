/*
 * A tool-strip drop-down that sets the canvas's vertical exaggeration from three fixed choices and
 * keeps the choice in application storage under one key. The constructor restores the stored
 * label, the click handler checks, applies and stores the chosen item, and Apply re-applies the
 * current label once a drawing panel is assigned. A label becomes a factor through the number
 * before its colon.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Viewer.Controls
{
    ///<summary>Vertical exaggeration dropdown button</summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip | ToolStripItemDesignerAvailability.StatusStrip)]
    public class VerticalExaggerationDropDownButton : ToolStripDropDownButton
    {
        private const string VtEx3_1 = "3:1";
        private const string VtEx10_1 = "10:1";
        private const char VtExSep = ':';

        /// <summary>
        /// Storage key read by the constructor and written by the click handler.
        /// </summary>
        private const string KEY = "VerticalEx";

        private Viewer.DrawControl.PanelControl _PanelDrawControl;
        /// <summary>
        /// Get/Set the collection with the items to draw.
        /// </summary>
        [System.ComponentModel.Description("Get/Set the collection with the items to draw.")]
        public Viewer.DrawControl.PanelControl PanelDrawControl { set { _PanelDrawControl = value; } }

        public VerticalExaggerationDropDownButton() {
            ZENLARIX.IO.ApplicationStorage settings =  ZENLARIX.IO.ApplicationStorage.Instance();
            object oVtEx = settings[KEY];
            // With nothing stored the button starts at 3:1. A stored value becomes the text even
            // if no item matches it. In that case the empty catch below leaves no item checked.
            if (oVtEx == null) { this.Text = VtEx3_1; }
            else {this.Text = oVtEx.ToString(); }
            // Mono gives no OwnerItem to items added in CreateDefaultDropDown, so their clicks never reach OnDropDownItemClicked.
            this.DropDown.ItemClicked += delegate(object sender, ToolStripItemClickedEventArgs e) { if (e.ClickedItem.OwnerItem == null) OnDropDownItemClicked(e); };
            //cheking
            try { ((ToolStripMenuItem)this.DropDown.Items[this.Text]).Checked = true; }
            catch { }
        }


        protected override bool DefaultAutoToolTip { get { return false; } }


        protected override ToolStripItemDisplayStyle DefaultDisplayStyle { get { return ToolStripItemDisplayStyle.Text; } }


        protected override ToolStripDropDown CreateDefaultDropDown() {
            ToolStripDropDown dd = base.CreateDefaultDropDown();
            // Each item's name equals its text, so the constructor can find the item to check by
            // indexing Items with the current label.
            dd.Items.AddRange(new ToolStripItem[] { 
                new ToolStripMenuItem(D2F.Viewer.MoVerticalExagNone, null, null, D2F.Viewer.MoVerticalExagNone),
                new ToolStripMenuItem(VtEx3_1, null, null, VtEx3_1),
                new ToolStripMenuItem(VtEx10_1, null, null, VtEx10_1)
            });
            return dd;
        }


        protected override void OnDropDownItemClicked(ToolStripItemClickedEventArgs e) {
            foreach (ToolStripMenuItem item in DropDown.Items) { item.Checked = false; }
            ToolStripMenuItem cItem = (ToolStripMenuItem)e.ClickedItem;
            cItem.Checked = true;
            base.Text = cItem.Text;
            //refresh:
            SetVerticalExageration(cItem.Text);
            //store
            ZENLARIX.IO.ApplicationStorage settings =  ZENLARIX.IO.ApplicationStorage.Instance();
            // Stored after applying, so a button created later starts from this choice.
            settings[KEY] = cItem.Text;
            base.OnDropDownItemClicked(e);
        }


        /// <summary>
        /// The constructor runs before PanelDrawControl is set, and SetVerticalExageration then
        /// returns early, so the restored label takes effect only through this call.
        /// </summary>
        public void Apply() {
            SetVerticalExageration(this.Text);
        }


        private void SetVerticalExageration(string value) {
            if (_PanelDrawControl == null) { return; }
            float v = float.NaN;
            string[] tokens;
            // Only the part before the colon is used. For example, "10:1" splits into "10" and "1"
            // and gives a factor of 10. A label with no colon, such as the first item, gives 1.
            if (value.Contains(VtExSep.ToString())) {
                tokens = value.Split(VtExSep);
                v = int.Parse(tokens[0]);
            }
            else { v = 1; }
            _PanelDrawControl.Canvas.VerticalExaggeration = v;
            // Refits the view to the drawing once its vertical scale has changed.
            _PanelDrawControl.ZoomAll();
        }
    }
}
