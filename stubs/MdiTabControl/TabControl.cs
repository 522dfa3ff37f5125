// Stand-in for the outside MdiTabControl library (a tab control that shows forms as tabbed MDI
// pages), which no registry serves. Only what the Tunnel Editor uses, built on
// System.Windows.Forms.TabControl: TabPages.Add(Form) shows the form inside a new tab, the tab
// follows the form's Text, closing the form (or the close button) removes the tab, and selecting a
// tab moves the focus into its form. The appearance properties are accepted and kept.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace MdiTabControl
{
    public class TabControl : UserControl
    {
        public enum TabAlignment { Top, Bottom }
        public enum Weight { Soft, Medium, Strong }
        public enum FlowDirection { LeftToRight, RightToLeft }

        private readonly System.Windows.Forms.TabControl _tabs;
        private readonly Button _closeButton;
        private readonly TabPageCollection _pages;
        private TabAlignment _alignment = TabAlignment.Top;
        private bool _closeButtonVisible;
        private int _tabHeight = 22;

        public TabControl()
        {
            _tabs = new System.Windows.Forms.TabControl();
            _tabs.Dock = DockStyle.Fill;
            _tabs.SelectedIndexChanged += (s, e) => FocusSelectedForm();
            _closeButton = new Button();
            _closeButton.Image = CloseGlyph();
            _closeButton.FlatStyle = FlatStyle.Flat;
            _closeButton.Size = new Size(18, 18);
            _closeButton.Visible = false;
            _closeButton.TabStop = false;
            _closeButton.Click += (s, e) =>
            {
                Form form = SelectedForm;
                if (form != null)
                    form.Close();
            };
            Controls.Add(_closeButton);
            Controls.Add(_tabs);
            _pages = new TabPageCollection(this);
        }

        /// <summary>A small cross for the close button.</summary>
        private static Bitmap CloseGlyph()
        {
            Bitmap bitmap = new Bitmap(8, 8);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawLine(Pens.Black, 0, 0, 7, 7);
                g.DrawLine(Pens.Black, 0, 7, 7, 0);
            }
            return bitmap;
        }

        public TabPageCollection TabPages
        {
            get { return _pages; }
        }

        /// <summary>The form of the selected tab, or null without tabs.</summary>
        public Form SelectedForm
        {
            get
            {
                foreach (TabPage page in _pages)
                    if (page.Page == _tabs.SelectedTab)
                        return page.Form;
                return null;
            }
        }

        public TabAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;
                _tabs.Alignment = value == TabAlignment.Bottom ? System.Windows.Forms.TabAlignment.Bottom : System.Windows.Forms.TabAlignment.Top;
                PlaceCloseButton();
            }
        }

        public bool CloseButtonVisible
        {
            get { return _closeButtonVisible; }
            set { _closeButtonVisible = value; PlaceCloseButton(); }
        }

        public int TabHeight
        {
            get { return _tabHeight; }
            set { _tabHeight = value; PlaceCloseButton(); }
        }

        public ToolStripRenderer MenuRenderer { get; set; }
        public SmoothingMode SmoothingMode { get; set; }
        public Weight TabBorderEnhanceWeight { get; set; }
        public Image TabCloseButtonImage { get; set; }
        public Image TabCloseButtonImageDisabled { get; set; }
        public Image TabCloseButtonImageHot { get; set; }
        public int TabOffset { get; set; }
        public FlowDirection TabsDirection { get; set; }
        public bool TopSeparator { get; set; }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            PlaceCloseButton();
        }

        /// <summary>The close button sits at the right end of the tab row while a tab is open.</summary>
        private void PlaceCloseButton()
        {
            _closeButton.Visible = _closeButtonVisible && _pages != null && _pages.Count > 0;
            int y = _alignment == TabAlignment.Bottom ? Height - _closeButton.Height - 2 : 2;
            _closeButton.Location = new Point(Width - _closeButton.Width - 2, y);
            _closeButton.BringToFront();
        }

        internal void AddPage(TabPage page)
        {
            _tabs.TabPages.Add(page.Page);
            page.Form.Show();
            PlaceCloseButton();
            page.Select();
        }

        internal void RemovePage(TabPage page)
        {
            // Mono gives the focus of a removed page to the tab control, whose Enter then reads the removed tab.
            if (page.Page.Contains(ActiveControl))
                ActiveControl = _tabs;
            _tabs.TabPages.Remove(page.Page);
            page.Page.Dispose();
            PlaceCloseButton();
            FocusSelectedForm();
        }

        internal void SelectPage(TabPage page)
        {
            _tabs.SelectedTab = page.Page;
            FocusSelectedForm();
        }

        /// <summary>
        /// Moves the focus into the selected form, so that its Enter event runs. Mono raises no Enter
        /// event for a form, so the stand-in raises it then.
        /// </summary>
        private void FocusSelectedForm()
        {
            Form form = SelectedForm;
            if (form == null || form.IsDisposed)
                return;
            bool entered = false;
            EventHandler onEnter = (s, e) => entered = true;
            form.Enter += onEnter;
            form.Select();
            form.Enter -= onEnter;
            if (!entered)
                typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
        }
    }
}
