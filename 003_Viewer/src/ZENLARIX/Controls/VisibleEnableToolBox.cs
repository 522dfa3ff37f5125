/*
 * Shows a borderless pop-up form that lists IObjectVisibleEnable items, one row per item with a
 * visibility toggle, an enable toggle, a solo button and an editable name box. While the form is
 * open, toggles change only the button images. UpdateCollection copies those images back to the
 * items when the form is hidden or solo is switched on, and UpdateControls copies item state into
 * the images when the form is shown. AddItem adds exactly four controls per row in a fixed order,
 * and the click, update and solo code all find a row by counting controls in steps of four. Solo
 * keeps a snapshot of the flags in lastStatus and restores it when switched off, and changes are
 * reported through the EventHandler event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using D2F;

namespace ZENLARIX.Controls {
    /// <summary>
    /// Form with no border, control box or taskbar entry; StartPosition is Manual, so its location
    /// has to be set before it is shown, and its height follows the row count up to HeightMax.
    /// </summary>
    public class VisibleEnableToolBox : System.Windows.Forms.Form {
        private IContainer components;
        private ImageList imageList;
        private ToolTip toolTip;
        private Panel panelList;
        private ContextMenu contextMenu;
        private MenuItem mnuSelectLayers;
        private MenuItem mnuUnselectLayers;
    	/// <summary>
    	/// Positions in imageList matching the key order set in InitializeComponent; button state
    	/// is read back by comparing ImageIndex with these values.
    	/// </summary>
    	private enum ImageIndex { Hide=0, Visible=1, Disable=2, Enable=3, Eye=4 };
        /// <summary>
        /// Top of the next row inside panelList; each row takes one spacer pixel plus the 23-pixel
        /// button height.
        /// </summary>
        private int lastPixelY;
        /// <summary>
        /// Per-item flags in collection order, written by StoreLastStatus and read back by
        /// RestoreLastStatus when solo is turned off.
        /// </summary>
        private int[] lastStatus;
        /// <summary>
        /// Text the name box held when it gained focus; txt_Validating uses it to find the item to
        /// rename.
        /// </summary>
        private string textBefore;
        /// <summary>
        /// Bit flags; StoreLastStatus adds one of Enable/Disable and one of Visible/Hide for each
        /// item and never writes Solo.
        /// </summary>
        public enum ItemStatus { Hide=1, Visible=2, Disable=4, Enable=8, Solo=16 };
	    private ICollection<IObjectVisibleEnable> m_Collection;
        private int heightMax;
        /// <summary>
        /// True while a solo button is active; set and cleared in ClickHandler and reset when the
        /// collection is replaced.
        /// </summary>
        private bool soloOn;
        public delegate void VisibleEnableEventHandler(object sender, VisibleEnableEventArgs e);
        public ICollection<IObjectVisibleEnable> Collection {
            get { return m_Collection; } 
            // Replacing the collection rebuilds every row from scratch, shrinks the form to 10
            // pixels so the rows grow it again, drops any solo state and takes a fresh snapshot;
            // assigning null throws once the foreach walks it.
            set { 
                m_Collection = value;
                panelList.Controls.Clear();
                if ( lastStatus != null) {
                    lastStatus = null;
                }
                lastPixelY = 0;
                soloOn = false;
                Height = 10;
                SuspendLayout();
                foreach (IObjectVisibleEnable item in m_Collection) {
                    AddItem(item);
                }
                ResumeLayout(false);
                PerformLayout();
                StoreLastStatus();
            } }
        public int HeightMax {
            get { return heightMax; }
            set { heightMax=value; }
        }
        public bool IsSoloOn { get { return soloOn; } }

        public VisibleEnableToolBox() {
            InitializeComponent();
            lastPixelY = 0;
            // Default cap in pixels for the height the form grows to as rows are added.
            heightMax = 300;
            soloOn = false;
        }
        protected override void Dispose( bool disposing ) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VisibleEnableToolBox));
            this.panelList = new Panel();
            this.contextMenu = new ContextMenu();
            this.mnuSelectLayers = new MenuItem();
            this.mnuUnselectLayers = new MenuItem();
            this.imageList = new ImageList(this.components);
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // panelList
            // 
            this.panelList.AutoScroll = true;
            this.panelList.BorderStyle = BorderStyle.FixedSingle;
            this.panelList.CausesValidation = false;
            this.panelList.ContextMenu = this.contextMenu;
            this.panelList.Dock = DockStyle.Fill;
            this.panelList.Location = new Point(0, 0);
            this.panelList.Name = "panelList";
            this.panelList.Size = new Size(242, 24);
            this.panelList.TabIndex = 0;
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new MenuItem[] { this.mnuSelectLayers, this.mnuUnselectLayers });
            // 
            // mnuSelectLayers
            // 
            this.mnuSelectLayers.Index = 0;
            this.mnuSelectLayers.Text = "Select all Layers";
            this.mnuSelectLayers.Click += new EventHandler(this.mnuSelectLayers_Click);
            // 
            // mnuUnselectLayers
            // 
            this.mnuUnselectLayers.Index = 1;
            this.mnuUnselectLayers.Text = "Unselect all Layers";
            this.mnuUnselectLayers.Click += new EventHandler(this.mnuUnselectLayers_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "BulbOff.png");
            this.imageList.Images.SetKeyName(1, "BulbOn.png");
            this.imageList.Images.SetKeyName(2, "MarckOff.png");
            this.imageList.Images.SetKeyName(3, "MarckOn.png");
            this.imageList.Images.SetKeyName(4, "Eye.png");
            // 
            // VisibleEnableToolBox
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.CausesValidation = false;
            this.ClientSize = new Size(242, 24);
            this.ControlBox = false;
            this.Controls.Add(this.panelList);
            this.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VisibleEnableToolBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Appends one row: visibility button, enable button, solo button, name box. Each button's
        /// Tag is its index in panelList.Controls, so row r holds tags 4r, 4r+1 and 4r+2, while the
        /// box at 4r+3 has no tag and no click handler.
        /// </summary>
        private void AddItem(IObjectVisibleEnable item) {
            lastPixelY++;

            Button btn = new Button();
            btn.Left=5; btn.Top = lastPixelY; btn.Width = 23; btn.Height = 23;
            btn.FlatStyle=FlatStyle.Popup;
            btn.Tag=panelList.Controls.Count;
            btn.ImageList=imageList;
            btn.ImageIndex = item.IsVisible?(int)ImageIndex.Visible:(int)ImageIndex.Hide;
            btn.TabStop=false;
            btn.Click+=new EventHandler(ClickHandler);
            toolTip.SetToolTip(btn, D2F.Common.TtLayerShowHide);
            panelList.Controls.Add(btn);

            Button btnEnable = new Button();
            // Controls sit one pixel apart after 23-pixel buttons: x = 5, 29, 53, and the name box
            // at 77.
            btnEnable.Left=btn.Location.X+btn.Size.Width+1; btnEnable.Top = lastPixelY; btnEnable.Size = btn.Size;
            btnEnable.FlatStyle=FlatStyle.Popup;
            btnEnable.Tag=panelList.Controls.Count;
            btnEnable.ImageList=imageList;
            btnEnable.ImageIndex = item.IsEnable?(int)ImageIndex.Enable:(int)ImageIndex.Disable;
            btnEnable.TabStop=false;
            btnEnable.Click+=new EventHandler(ClickHandler);
            toolTip.SetToolTip(btnEnable, D2F.Viewer.TtLayerEnableDisable);
            panelList.Controls.Add(btnEnable);

            Button btnSolo = new Button();
            btnSolo.Left=btnEnable.Location.X+btnEnable.Size.Width+1; btnSolo.Top = lastPixelY; btnSolo.Size = btn.Size;
            btnSolo.FlatStyle=FlatStyle.Popup;
            btnSolo.Tag=panelList.Controls.Count;
            btnSolo.ImageList=imageList;
            btnSolo.ImageIndex = (int)ImageIndex.Eye;
            btnSolo.TabStop=false;
            btnSolo.Click+=new EventHandler(ClickHandler);
            toolTip.SetToolTip(btnSolo, D2F.Common.TtLayerSolo);
            panelList.Controls.Add(btnSolo);

            TextBox txt = new TextBox();
            txt.Left=btnSolo.Location.X+btnSolo.Size.Width+1; txt.Top = lastPixelY; txt.AutoSize=false;
            txt.BorderStyle=BorderStyle.FixedSingle;
            txt.TextAlign=HorizontalAlignment.Left;
            // The box fills the panel width less 22 pixels on the right; with a 242-pixel panel
            // that is 242 - 77 - 22 = 143.
            txt.Width=panelList.Size.Width-txt.Left-22; txt.Height = btn.Height;
            txt.Text = item.Name;
            txt.Enter+=new EventHandler(txt_Enter);
            txt.Validating += new CancelEventHandler( txt_Validating );
            panelList.Controls.Add(txt);

            // Growth stops once Height reaches heightMax, after which panelList scrolls. The last
            // step can overshoot: with the default 300, n rows give 24n + 4, so 12 rows give 292
            // and 13 rows give 316, which ends growth.
            lastPixelY += btn.Height;
            if (Height<heightMax) {
                Height = lastPixelY+4;
            }
        }
        void txt_Enter(object sender, EventArgs e) {
            TextBox txt = sender as TextBox;
            if (txt == null)
                return;
            textBefore = txt.Text;
        }
        /// <summary>
        /// An empty name cancels validation, which keeps focus in the box. A changed name is set on
        /// the first item whose name matches textBefore; if the item then holds a different name,
        /// the box shows that name and validation is cancelled. Otherwise listeners get the old and
        /// new names, even when no item matched.
        /// </summary>
        void txt_Validating(object sender, CancelEventArgs e) {
            TextBox txt = sender as TextBox;
            if (txt == null)
                return;
            if (String.IsNullOrEmpty(txt.Text)) {
                e.Cancel = true;
                return;
            }
            if (textBefore != txt.Text) {
                IObjectVisibleEnable item = GetItem(textBefore);
                if (item != null) {
                    item.Name = txt.Text;
                    if (item.Name != txt.Text) {
                        txt.Text = item.Name;
                        
                        e.Cancel = true;
                        return;
                    }
                }
                if (EventHandler != null) {
                    VisibleEnableEventArgs args=new VisibleEnableEventArgs();
                    args.NameChanged = new VisibleEnableEventArgs.NameChange( textBefore, txt.Text );
                    EventHandler(this, args);
                }
            }
        }
        /// <summary>
        /// Walks the collection and the panel controls together, four controls per item, copying
        /// the two toggle images into the item flags and skipping the solo button and name box. A
        /// flag is assigned only when it differs from the image.
        /// </summary>
        private void UpdateCollection() {
            IEnumerator enumerator = panelList.Controls.GetEnumerator();
            foreach (IObjectVisibleEnable item in m_Collection) {
                enumerator.MoveNext();
                if (enumerator.Current is Button) {
                    Button btn = (Button)enumerator.Current;
                    if (item.IsVisible != ((ImageIndex)btn.ImageIndex==ImageIndex.Visible))
                        item.IsVisible = ((ImageIndex)btn.ImageIndex == ImageIndex.Visible);
                }
                enumerator.MoveNext();
                if (enumerator.Current is Button) {
                    Button btn = (Button)enumerator.Current;
                    if (item.IsEnable != ((ImageIndex)btn.ImageIndex==ImageIndex.Enable))
                        item.IsEnable = ((ImageIndex)btn.ImageIndex == ImageIndex.Enable);
                }
                enumerator.MoveNext();
                enumerator.MoveNext();
            }
        }
        /// <summary>
        /// Reverse of UpdateCollection, and it also re-enables the visibility buttons that solo
        /// disables. When the item count no longer equals the number of four-control rows, the
        /// Collection setter rebuilds the rows first.
        /// </summary>
        private void UpdateControls() {
            IEnumerator enumerator = panelList.Controls.GetEnumerator();
            if (m_Collection.Count != (panelList.Controls.Count / 4)) {
                Collection = m_Collection;
            }
            foreach (IObjectVisibleEnable item in m_Collection) {
                enumerator.MoveNext();
                if (enumerator.Current is Button) {
                    Button btn = (Button)enumerator.Current;
                    btn.ImageIndex = item.IsVisible ? (int)ImageIndex.Visible : (int)ImageIndex.Hide;
                    btn.Enabled = true;
                }
                enumerator.MoveNext();
                if (enumerator.Current is Button) {
                    Button btn = (Button)enumerator.Current;
                    btn.ImageIndex = item.IsEnable ? (int)ImageIndex.Enable : (int)ImageIndex.Disable;
                }
                enumerator.MoveNext();
                enumerator.MoveNext();
            }
        }
        /// <summary>
        /// Decodes lastStatus: a stored 9 (Enable 8 + Hide 1) gives 9 &amp; 2 = 0, so hidden, and 9
        /// &amp; 8 = 8, so enabled. It needs a snapshot at least as long as the collection.
        /// </summary>
        private void RestoreLastStatus() {
            int i = 0;
            foreach (IObjectVisibleEnable item in m_Collection) {
                item.IsVisible = ((lastStatus[i] & (int)ItemStatus.Visible) == (int)ItemStatus.Visible);
                item.IsEnable = ((lastStatus[i] & (int)ItemStatus.Enable) == (int)ItemStatus.Enable);
                i++;
            }
        }
        private void StoreLastStatus() {
            // The array is reallocated only when the item count changed; otherwise it is
            // overwritten in place.
            if ( lastStatus==null || lastStatus.Length != m_Collection.Count) {
                lastStatus = new int[m_Collection.Count];
            }
            int i = 0;
            foreach (IObjectVisibleEnable item in m_Collection) {
                lastStatus[i] = (item.IsEnable?8:4) + (item.IsVisible ? 2 : 1);
                i++;
            }
        }
        // Events
        public event VisibleEnableEventHandler EventHandler; // The event itself
        /// <summary>
        /// The Tag gives the clicked button's index among the panel controls, and i / 4 gives its
        /// row. pos - i / 4d is 0 for 4r (visibility), -0.25 for 4r+1 (enable) and -0.5 for 4r+2
        /// (solo); for example i = 6 gives 1 - 1.5 = -0.5. The toggles only change images, and the
        /// items follow later through UpdateCollection.
        /// </summary>
        private void ClickHandler(object sender, EventArgs e) {
            int i = int.Parse(((Button)sender).Tag.ToString());
            IEnumerator enumerator = panelList.Controls.GetEnumerator();
            int j = 0;
            while (enumerator.MoveNext()) {
                if (j == i) {
                    Button btn = (Button)enumerator.Current;
                    int pos = i / 4;
                    if (pos - i / 4d == 0.0) {
                        //toggle visible
                        btn.ImageIndex = btn.ImageIndex == (int)ImageIndex.Hide ? (int)ImageIndex.Visible : (int)ImageIndex.Hide;
                        if (EventHandler != null) {
                            EventHandler(this, new VisibleEnableEventArgs(VisibleEnableEventArgs.Button.Visible));
                        }
                    } else if (pos - i / 4d == -0.25) {
                        //toggle enable
                        btn.ImageIndex = btn.ImageIndex == (int)ImageIndex.Disable ? (int)ImageIndex.Enable : (int)ImageIndex.Disable;
                        if (EventHandler != null) {
                            EventHandler(this, new VisibleEnableEventArgs(VisibleEnableEventArgs.Button.Enable));
                        }
                    } else {
                        // A solo button in the default colour is off, so this branch turns solo on
                        // for this row; a blue one turns it off.
                        if (btn.BackColor == SystemColors.Control) {
                            bool atLeastOneEnabled = false;
                            int j1 = 0;
                            Button element = null;
                            IEnumerator enumerator2 = panelList.Controls.GetEnumerator();
                            // For every row, disables the visibility button and shows only the
                            // solo row as visible, then skips the enable button to reach the solo
                            // button. A blue solo button on another row means solo was already on,
                            // and it is reset to the default colour.
                            while (enumerator2.MoveNext()) {
                                Button button1 = (Button)enumerator2.Current;
                                button1.Enabled = false;
                                if (j1 != pos)
                                    button1.ImageIndex = (int)ImageIndex.Hide;
                                else
                                    button1.ImageIndex = (int)ImageIndex.Visible;

                                enumerator2.MoveNext();
                                enumerator2.MoveNext();
                                button1 = (Button)enumerator2.Current;
                                if (button1.BackColor == Color.Blue)
                                    atLeastOneEnabled = true;
                                if (j1 != pos)
                                    button1.BackColor = SystemColors.Control;
                                else
                                    element = button1;
                                
                                // Skips the name box so the next MoveNext lands on the following
                                // row's visibility button.
                                enumerator2.MoveNext();
                                j1++;
                            }
                            if ( element!=null) {
                                // Blinks the chosen solo button four times and leaves it blue;
                                // Refresh forces each repaint, and the sleeps hold the UI thread
                                // for about 4 × (155 + 75) = 920 ms.
                                for (int k = 0; k < 4; k++) {
                                    element.BackColor = SystemColors.Control;
                                    this.Refresh();
                                    System.Threading.Thread.Sleep(155);
                                    element.BackColor = Color.Blue;
                                    this.Refresh();
                                    System.Threading.Thread.Sleep(75);
                                }
                            }
                            // The snapshot is taken only when no solo was on, so moving solo from
                            // one row to another keeps the state from before any solo.
                            if (!atLeastOneEnabled) {
                                StoreLastStatus();
                            }
                            // Writes the solo images, with only this row visible, into the items.
                            UpdateCollection();
		                    soloOn = true;
                        } else {
                            // Turning solo off puts the snapshot back into the items, then redraws
                            // the images and re-enables the visibility buttons.
                            btn.BackColor=SystemColors.Control;
                            RestoreLastStatus();
                            UpdateControls();
		                    soloOn = false;
                        }
                        if (EventHandler != null) {
                            EventHandler(this, new VisibleEnableEventArgs(VisibleEnableEventArgs.Button.Solo));
                        }
                    }
                    break;
                }
                j++;
            }
        }
        /// <summary>
        /// Ordinal, case-sensitive lookup; with duplicate names the first item in collection order
        /// wins, and null comes back when none matches.
        /// </summary>
        private IObjectVisibleEnable GetItem(string name) {
            foreach (IObjectVisibleEnable item in m_Collection) {
                if (String.Equals(item.Name, name, StringComparison.Ordinal)) {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// Hiding writes the button state to the items before raising Hide, so listeners see the
        /// final flags; showing refreshes the buttons from the items. Focus then goes to the first
        /// row's visibility button.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e) {
            if (!this.Visible) {
                UpdateCollection();
                if (EventHandler != null) {
                    EventHandler(this, new VisibleEnableEventArgs(VisibleEnableEventArgs.FormEvent.Hide));
                }
            } else {
                UpdateControls();
            }
            if (panelList.Controls.Count > 0)
                panelList.Controls[0].Focus();
            base.OnVisibleChanged(e);
        }
        /// <summary>
        /// Raises FocusLost each time the form loses activation, before the base handling.
        /// </summary>
        protected override void OnDeactivate(EventArgs e) {
            if (EventHandler != null) {
                EventHandler(this, new VisibleEnableEventArgs(VisibleEnableEventArgs.FormEvent.FocusLost));
            }
            base.OnDeactivate(e);
        }
        /// <summary>
        /// Sets every item visible, then redraws the images through UpdateControls; soloOn and the
        /// solo button colours are left as they are.
        /// </summary>
        private void mnuSelectLayers_Click(object sender, EventArgs e) {
            foreach (IObjectVisibleEnable item in m_Collection) {
                item.IsVisible = true;
            }
            UpdateControls();
        }
        private void mnuUnselectLayers_Click(object sender, EventArgs e) {
            foreach (IObjectVisibleEnable item in m_Collection) {
                item.IsVisible = false;
            }
            UpdateControls();
        }
    }
    /// <summary>
    /// Each instance carries one notification: a clicked button kind, a form event, or a name
    /// change from txt_Validating; the parts not set stay None or null.
    /// </summary>
    public class VisibleEnableEventArgs : EventArgs {
        public enum Button { None, Visible, Enable, Solo };
        public enum FormEvent { None, Hide, FocusLost };
        private Button m_ButtonClicked;
        private FormEvent m_FormEvent;
        private NameChange m_NameChanged;
        public Button ButtonClicked {
            get { return m_ButtonClicked; } set { m_ButtonClicked = value; }
        }
        public FormEvent FormEventRaised {
            get { return m_FormEvent; } set { m_FormEvent = value; }
        }
        public NameChange NameChanged {
            get { return m_NameChanged; } set { m_NameChanged = value; }
        }
        public VisibleEnableEventArgs() {
            m_ButtonClicked = Button.None;
            m_FormEvent = Controls.VisibleEnableEventArgs.FormEvent.None;
        }
        public VisibleEnableEventArgs(Button buttonClicked) {
            m_ButtonClicked = buttonClicked;
            m_FormEvent = Controls.VisibleEnableEventArgs.FormEvent.None;
        }
        public VisibleEnableEventArgs(FormEvent frmEvent) {
            m_FormEvent = frmEvent;
            m_ButtonClicked = Button.None;
        }
        /// <summary>
        /// Copies only the button kind and form event; NameChanged stays null.
        /// </summary>
        public VisibleEnableEventArgs(VisibleEnableEventArgs other) {
            m_FormEvent = other.FormEventRaised;
            m_ButtonClicked = other.ButtonClicked;
        }
        public class NameChange {
            private string _BeforeName;
            private string _NewName;
            public string BeforeName {
                get { return _BeforeName;  }
                set { _BeforeName = value;  }
            }
            public string NewName {
                get { return _NewName;  }
                set { _NewName = value;  }
            }
            /// <summary>
            /// Leaves both names null and is callable only from derived classes.
            /// </summary>
            protected NameChange() {
            }
            public NameChange(string beforeName, string newName) {
                _BeforeName = beforeName;
                _NewName = newName;
            }
        }
    }
}
