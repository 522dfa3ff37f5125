/*
 * Hosts the main viewer window. OnShown parses the job named on the command line. Setup then binds
 * the layer combo box, shapes the toolbar and status bar by job type, and starts the alignment
 * projection and right-click controllers, and SetupForPlan fills the drawing panel. The job in
 * _Job is shared by every handler, and the Vertical Alignment button switches the panel between
 * plan view (the whole job) and vertical view (the profile geometry of the selected alignment).
 * The cross-section and tunnel editors run as modal windows in this form's place and then rebuild
 * the job's layers, keeping each layer's visible and enabled state by name. A drop with Ctrl held
 * reloads the job from the first dropped file.
 */
namespace Viewer
{
    using Editor;
    using ZENLARIX.Controls;
    using ZENLARIX.Hexagon;
    using ZENLARIX.LandXml;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using TunnelEditor;
    using Viewer.DrawControl;
    using Viewer.Exporters;
    using Viewer.HorizontalAlignment;

    public sealed class MainForm : System.Windows.Forms.Form
    {
        #region Private Fields
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Layer visibility tool window. uxLayer_Click creates it on first use and rebuilds it when
        /// it is null or disposed. Both editor runs close it, dispose it and set it to null,
        /// because it lists the layers they replace.
        /// </summary>
        private VisibleEnableToolBox uxLayerDialog;
        private ToolStripButton uxZoomIn;
        private ToolStripButton uxZoomOut;
        private StatusStrip uxStatusStrip;
        private ToolStripStatusLabel uxStatusLabel;
        private ToolStripProgressBar uxProgressBar;
        private ToolStripButton uxZoomAll;
        private ToolStripContainer uxStripContainer;
        private PanelControl uxPanelDraw;
        private ToolStrip uxToolbar;
        private ToolStripButton uxLayer;
        private ToolStripComboBox uxLayerActive;
        private ToolStripButton uxSetting;
        private ToolStripButton uxCrossSection;
        private ToolStripButton uxExport;
        private ToolStripButton uxSave;
        private ToolStripButton uxTunnelEditor;
        private ToolStripButton uxVerticalAlignment;
        private ToolStripButton uxPropertiesToolBox;
        private ToolStripButton uxNewLayer;
        private Viewer.Controls.AlignmentsDropDownButton uxAlignments;
        private Viewer.Controls.VerticalExaggerationDropDownButton uxVerticalExaggeration;
        /// <summary>
        /// Status label whose text is rewritten from the projection controller's ProyectionInfo
        /// whenever the projection changes; it is hidden in vertical view.
        /// </summary>
        private ToolStripStatusLabel uxAligmentInfo;
        /// <summary>
        /// Right-click controller. SetupRightMouseClickController creates it once, SetupForVertical
        /// stops it and SetupForPlan starts it again on the job.
        /// </summary>
        private IJobController _CtrlRightMouseClick;
        /// <summary>
        /// Projection controller for road, rail and tunnel job types; Setup stops it and sets it to
        /// null for any other type. Handlers cast it to AlignmentProyectionController to set its
        /// Alignment.
        /// </summary>
        private IJobController _CtrlAlgProyection;
        /// <summary>
        /// Properties tool box controller, created on the first properties click and afterwards
        /// stopped and restarted. Several handlers cast it to XmlPropertiesToolBox to hand it the
        /// vertical alignment.
        /// </summary>
        private IJobController _CtrlSelection;
        /// <summary>
        /// Visibility of the layer toolbar items saved by SetupForVertical, keyed by item name;
        /// SetupForPlan puts it back on the items and empties the dictionary.
        /// </summary>
        private Dictionary<string, bool> _ToolbarVisibleItems;
        private ToolStripStatusLabel tsCopywrite;
        /// <summary>
        /// True while R is held on the drawing panel; tsExport_Click reads it to open the points
        /// report instead of the export dialog.
        /// </summary>
        private bool _IsRKeyPressed;
        /// <summary>
        /// Current job; set by OnShown and by a debug file drop, and read through JobHandler or
        /// directly.
        /// </summary>
        private JobBase _Job;
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Controls must exist before Localizate sets their texts and tooltips.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            Localizate();
        }

        #endregion Public Constructors

        #region Properties
        /// <summary>
        /// Read-only view of _Job; it is null until OnShown has parsed a job, or when the parsed
        /// job is not a JobBase.
        /// </summary>
        private JobBase JobHandler
        {
            get { return _Job; }
        }
        #endregion Properties

        #region Dispose

        /// <summary>
        /// When disposing, flushes and closes the Trace listeners before releasing components, so
        /// trace output still pending is written out as the form goes away.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                System.Diagnostics.Trace.Flush();
                System.Diagnostics.Trace.Close();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Private Methods

        /// <summary>
        /// Replaces the designer's fixed captions and tooltips with localized strings. The version
        /// label shows "v " plus ProductVersion, and its tooltip joins the title, the version word
        /// and the version.
        /// </summary>
        private void Localizate()
        {
            // Localize string
            this.Text = D2F.Viewer.FrmTitle;
            uxZoomIn.ToolTipText = D2F.Common.TtZoomIn;
            uxZoomOut.ToolTipText = D2F.Common.TtZoomOut;
            uxZoomAll.ToolTipText = D2F.Common.TtZoomAll;
            uxVerticalAlignment.ToolTipText = D2F.Viewer.TtAlignmentVertical;
            uxSetting.ToolTipText = D2F.Viewer.TtGraphicalSettings;
            uxLayer.ToolTipText = D2F.Common.TtLayers;
            uxNewLayer.ToolTipText = D2F.Viewer.TtLayerNew;
            uxLayerActive.ToolTipText = D2F.Viewer.TtLayerActive;
            uxPropertiesToolBox.ToolTipText = D2F.Viewer.TtPropertiesBox;
            uxCrossSection.ToolTipText = D2F.Viewer.TtCrSecEditor;
            uxTunnelEditor.ToolTipText = D2F.Viewer.TtTunnelEditor;
            uxExport.Text = D2F.Viewer.TtExport;
            uxSave.Text = D2F.Viewer.TtSave;
            uxAlignments.ToolTipText = D2F.Viewer.TtAlgSelected;
            uxVerticalExaggeration.ToolTipText = D2F.Viewer.TtVerticalExaggeration;
            tsCopywrite.Text = "v " + this.ProductVersion;
            tsCopywrite.ToolTipText = String.Format("{0} {1} {2}", D2F.Viewer.FrmTitle, D2F.Common.Version, this.ProductVersion);
        }

        /// <summary>
        /// Designer layout: the toolbar sits in the container's top panel, the drawing panel fills
        /// the content panel and the status strip is docked below. Drag handlers are attached to
        /// the form, the container, its content panel and the drawing panel, so a drop on any of
        /// them reaches OnDragDrop. The chainage label text is later replaced by the projection
        /// controller, and the version label text by Localizate.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.uxToolbar = new System.Windows.Forms.ToolStrip();
            this.uxZoomIn = new System.Windows.Forms.ToolStripButton();
            this.uxZoomOut = new System.Windows.Forms.ToolStripButton();
            this.uxZoomAll = new System.Windows.Forms.ToolStripButton();
            this.uxLayer = new System.Windows.Forms.ToolStripButton();
            this.uxLayerActive = new System.Windows.Forms.ToolStripComboBox();
            this.uxNewLayer = new System.Windows.Forms.ToolStripButton();
            this.uxSetting = new System.Windows.Forms.ToolStripButton();
            this.uxPropertiesToolBox = new System.Windows.Forms.ToolStripButton();
            this.uxVerticalAlignment = new System.Windows.Forms.ToolStripButton();
            this.uxCrossSection = new System.Windows.Forms.ToolStripButton();
            this.uxTunnelEditor = new System.Windows.Forms.ToolStripButton();
            this.uxExport = new System.Windows.Forms.ToolStripButton();
            this.uxSave = new System.Windows.Forms.ToolStripButton();
            this.uxStatusStrip = new System.Windows.Forms.StatusStrip();
            this.uxStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.uxProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.uxAlignments = new Viewer.Controls.AlignmentsDropDownButton();
            this.uxAligmentInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.uxVerticalExaggeration = new Viewer.Controls.VerticalExaggerationDropDownButton();
            this.tsCopywrite = new System.Windows.Forms.ToolStripStatusLabel();
            this.uxStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.uxPanelDraw = new Viewer.DrawControl.PanelControl();
            System.Windows.Forms.ToolStripSeparator tsSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator tsSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator tsSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            System.Windows.Forms.ToolStripSeparator tsSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.uxToolbar.SuspendLayout();
            this.uxStatusStrip.SuspendLayout();
            this.uxStripContainer.ContentPanel.SuspendLayout();
            this.uxStripContainer.TopToolStripPanel.SuspendLayout();
            this.uxStripContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsSeparator1
            // 
            tsSeparator1.Name = "tsSeparator1";
            tsSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSeparator2
            // 
            tsSeparator2.Name = "tsSeparator2";
            tsSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSeparator3
            // 
            tsSeparator3.Name = "tsSeparator3";
            tsSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsSeparator4
            // 
            tsSeparator4.Name = "tsSeparator4";
            tsSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // uxToolbar
            // 
            this.uxToolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.uxToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxZoomIn,
            this.uxZoomOut,
            this.uxZoomAll,
            tsSeparator1,
            this.uxLayer,
            this.uxLayerActive,
            this.uxNewLayer,
            tsSeparator2,
            this.uxSetting,
            this.uxPropertiesToolBox,
            tsSeparator3,
            this.uxVerticalAlignment,
            this.uxCrossSection,
            this.uxTunnelEditor,
            tsSeparator4,
            this.uxExport,
            this.uxSave});
            this.uxToolbar.Location = new System.Drawing.Point(3, 0);
            this.uxToolbar.Name = "uxToolbar";
            this.uxToolbar.Size = new System.Drawing.Size(496, 25);
            this.uxToolbar.TabIndex = 2;
            // 
            // uxZoomIn
            // 
            this.uxZoomIn.CheckOnClick = true;
            this.uxZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("uxZoomIn.Image")));
            this.uxZoomIn.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.uxZoomIn.Name = "uxZoomIn";
            this.uxZoomIn.Size = new System.Drawing.Size(23, 22);
            this.uxZoomIn.Text = "Zoom In";
            this.uxZoomIn.Click += uxZoomIn_Click;
            // 
            // uxZoomOut
            // 
            this.uxZoomOut.CheckOnClick = true;
            this.uxZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("uxZoomOut.Image")));
            this.uxZoomOut.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.uxZoomOut.Name = "uxZoomOut";
            this.uxZoomOut.Size = new System.Drawing.Size(23, 22);
            this.uxZoomOut.Text = "Zoom Out";
            this.uxZoomOut.Click += uxZoomOut_Click;
            // 
            // uxZoomAll
            // 
            this.uxZoomAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxZoomAll.Image = ((System.Drawing.Image)(resources.GetObject("uxZoomAll.Image")));
            this.uxZoomAll.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.uxZoomAll.Name = "uxZoomAll";
            this.uxZoomAll.Size = new System.Drawing.Size(23, 22);
            this.uxZoomAll.Text = "Zoom All";
            this.uxZoomAll.Click += uxZoomAll_Click;
            // 
            // uxLayer
            // 
            this.uxLayer.CheckOnClick = true;
            this.uxLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxLayer.Image = ((System.Drawing.Image)(resources.GetObject("uxLayer.Image")));
            this.uxLayer.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.uxLayer.Name = "uxLayer";
            this.uxLayer.Size = new System.Drawing.Size(23, 22);
            this.uxLayer.Text = "Layers";
            this.uxLayer.Click += uxLayer_Click;
            // 
            // uxLayerActive
            // 
            this.uxLayerActive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxLayerActive.MaxDropDownItems = 10;
            this.uxLayerActive.Name = "uxLayerActive";
            this.uxLayerActive.Size = new System.Drawing.Size(121, 25);
            // 
            // uxNewLayer
            // 
            this.uxNewLayer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxNewLayer.Image = ((System.Drawing.Image)(resources.GetObject("uxNewLayer.Image")));
            this.uxNewLayer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxNewLayer.Name = "uxNewLayer";
            this.uxNewLayer.Size = new System.Drawing.Size(23, 22);
            this.uxNewLayer.Text = "Add new layer";
            this.uxNewLayer.Click += uxNewLayer_Click;
            // 
            // uxSetting
            // 
            this.uxSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxSetting.Image = ((System.Drawing.Image)(resources.GetObject("uxSetting.Image")));
            this.uxSetting.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.uxSetting.Name = "uxSetting";
            this.uxSetting.Size = new System.Drawing.Size(23, 22);
            this.uxSetting.Text = "Graphical properties";
            this.uxSetting.Click += uxSetting_Click;
            // 
            // uxPropertiesToolBox
            // 
            this.uxPropertiesToolBox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxPropertiesToolBox.Image = ((System.Drawing.Image)(resources.GetObject("uxPropertiesToolBox.Image")));
            this.uxPropertiesToolBox.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxPropertiesToolBox.Name = "uxPropertiesToolBox";
            this.uxPropertiesToolBox.Size = new System.Drawing.Size(23, 22);
            this.uxPropertiesToolBox.Text = "Properties ToolBox";
            this.uxPropertiesToolBox.Click += uxPropertiesToolBox_Click;
            // 
            // uxVerticalAlignment
            // 
            this.uxVerticalAlignment.CheckOnClick = true;
            this.uxVerticalAlignment.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxVerticalAlignment.Image = ((System.Drawing.Image)(resources.GetObject("uxVerticalAlignment.Image")));
            this.uxVerticalAlignment.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxVerticalAlignment.Name = "uxVerticalAlignment";
            this.uxVerticalAlignment.Size = new System.Drawing.Size(23, 22);
            this.uxVerticalAlignment.Text = "Vertical Alignment";
            this.uxVerticalAlignment.Click += uxVerticalAlignment_Click;
            // 
            // uxCrossSection
            // 
            this.uxCrossSection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxCrossSection.Image = ((System.Drawing.Image)(resources.GetObject("uxCrossSection.Image")));
            this.uxCrossSection.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.uxCrossSection.Name = "uxCrossSection";
            this.uxCrossSection.Size = new System.Drawing.Size(23, 22);
            this.uxCrossSection.Text = "Cross Section Editor";
            this.uxCrossSection.Click += uxCrossSection_Click;
            // 
            // uxTunnelEditor
            // 
            this.uxTunnelEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.uxTunnelEditor.Image = ((System.Drawing.Image)(resources.GetObject("uxTunnelEditor.Image")));
            this.uxTunnelEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.uxTunnelEditor.Name = "uxTunnelEditor";
            this.uxTunnelEditor.Size = new System.Drawing.Size(23, 22);
            this.uxTunnelEditor.Click += uxTunnelEditor_Click;
            // 
            // uxExport
            // 
            this.uxExport.Image = ((System.Drawing.Image)(resources.GetObject("uxExport.Image")));
            this.uxExport.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.uxExport.Name = "uxExport";
            this.uxExport.Size = new System.Drawing.Size(57, 22);
            this.uxExport.Text = "Export";
            this.uxExport.Click += tsExport_Click;
            // 
            // uxSave
            // 
            this.uxSave.Image = ((System.Drawing.Image)(resources.GetObject("uxSave.Image")));
            this.uxSave.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.uxSave.Name = "uxSave";
            this.uxSave.Size = new System.Drawing.Size(52, 22);
            this.uxSave.Text = "Save";
            this.uxSave.Click += tsSave_Click;
            // 
            // uxStatusStrip
            // 
            this.uxStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxStatusLabel,
            this.uxProgressBar,
            this.uxAlignments,
            this.uxAligmentInfo,
            this.uxVerticalExaggeration,
            this.tsCopywrite});
            this.uxStatusStrip.Location = new System.Drawing.Point(0, 496);
            this.uxStatusStrip.Name = "uxStatusStrip";
            this.uxStatusStrip.ShowItemToolTips = true;
            this.uxStatusStrip.Size = new System.Drawing.Size(739, 22);
            this.uxStatusStrip.TabIndex = 2;
            this.uxStatusStrip.Text = "statusStrip";
            // 
            // uxStatusLabel
            // 
            this.uxStatusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uxStatusLabel.Name = "uxStatusLabel";
            this.uxStatusLabel.Size = new System.Drawing.Size(167, 17);
            this.uxStatusLabel.Spring = true;
            this.uxStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uxProgressBar
            // 
            this.uxProgressBar.Name = "uxProgressBar";
            this.uxProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // uxAlignments
            // 
            this.uxAlignments.AutoToolTip = false;
            this.uxAlignments.Filter = Viewer.Controls.AlignmentsDropDownButton.AlignmentFilter.None;
            this.uxAlignments.Name = "uxAlignments";
            this.uxAlignments.Size = new System.Drawing.Size(66, 20);
            this.uxAlignments.Text = "Alignment";
            // 
            // uxAligmentInfo
            // 
            this.uxAligmentInfo.AutoSize = false;
            this.uxAligmentInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.uxAligmentInfo.Name = "uxAligmentInfo";
            this.uxAligmentInfo.Size = new System.Drawing.Size(200, 17);
            this.uxAligmentInfo.Text = "Ch: 2500.000 Offset: 255.000";
            this.uxAligmentInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uxVerticalExaggeration
            // 
            this.uxVerticalExaggeration.AutoToolTip = false;
            this.uxVerticalExaggeration.Name = "uxVerticalExaggeration";
            this.uxVerticalExaggeration.Size = new System.Drawing.Size(35, 20);
            this.uxVerticalExaggeration.Text = "3:1";
            // 
            // tsCopywrite
            // 
            this.tsCopywrite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsCopywrite.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.tsCopywrite.Name = "tsCopywrite";
            this.tsCopywrite.Size = new System.Drawing.Size(123, 17);
            this.tsCopywrite.Text = "© Northwind Survey";
            // 
            // uxStripContainer
            // 
            this.uxStripContainer.AllowDrop = true;
            this.uxStripContainer.BottomToolStripPanelVisible = false;
            // 
            // uxStripContainer.ContentPanel
            // 
            this.uxStripContainer.ContentPanel.AllowDrop = true;
            this.uxStripContainer.ContentPanel.Controls.Add(this.uxPanelDraw);
            this.uxStripContainer.ContentPanel.Size = new System.Drawing.Size(739, 471);
            this.uxStripContainer.ContentPanel.DragDrop += OnDragDrop;
            this.uxStripContainer.ContentPanel.DragEnter += OnDragEnter;
            this.uxStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxStripContainer.Location = new System.Drawing.Point(0, 0);
            this.uxStripContainer.Name = "uxStripContainer";
            this.uxStripContainer.RightToolStripPanelVisible = false;
            this.uxStripContainer.Size = new System.Drawing.Size(739, 496);
            this.uxStripContainer.TabIndex = 3;
            this.uxStripContainer.Text = "toolStripContainer1";
            // 
            // uxStripContainer.TopToolStripPanel
            // 
            this.uxStripContainer.TopToolStripPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.uxStripContainer.TopToolStripPanel.Controls.Add(this.uxToolbar);
            this.uxStripContainer.DragDrop += OnDragDrop;
            this.uxStripContainer.DragEnter += OnDragEnter;
            // 
            // uxPanelDraw
            // 
            this.uxPanelDraw.AllowDrop = true;
            this.uxPanelDraw.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.uxPanelDraw.BackColor = System.Drawing.SystemColors.Window;
            this.uxPanelDraw.CausesValidation = false;
            this.uxPanelDraw.Cursor = System.Windows.Forms.Cursors.Default;
            this.uxPanelDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxPanelDraw.Location = new System.Drawing.Point(0, 0);
            this.uxPanelDraw.MouseLeftAction = Viewer.DrawControl.PanelControl.MouseAction.None;
            this.uxPanelDraw.Name = "uxPanelDraw";
            this.uxPanelDraw.RightClickController = null;
            this.uxPanelDraw.ScrollMaxX = 0D;
            this.uxPanelDraw.ScrollMaxY = 0D;
            this.uxPanelDraw.ScrollMinX = 0D;
            this.uxPanelDraw.ScrollMinY = 0D;
            this.uxPanelDraw.SelectionController = null;
            this.uxPanelDraw.Size = new System.Drawing.Size(739, 471);
            this.uxPanelDraw.TabIndex = 2;
            this.uxPanelDraw.Tag = "";
            this.uxPanelDraw.DragDrop += OnDragDrop;
            this.uxPanelDraw.KeyUp += new System.Windows.Forms.KeyEventHandler(this.uxPanelDraw_KeyUp);
            this.uxPanelDraw.DragEnter += OnDragEnter;
            this.uxPanelDraw.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxPanelDraw_KeyDown);
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(739, 518);
            this.Controls.Add(this.uxStripContainer);
            this.Controls.Add(this.uxStatusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Design2Field";
            this.DragDrop += OnDragDrop;
            this.DragEnter += OnDragEnter;
            this.uxToolbar.ResumeLayout(false);
            this.uxToolbar.PerformLayout();
            this.uxStatusStrip.ResumeLayout(false);
            this.uxStatusStrip.PerformLayout();
            this.uxStripContainer.ContentPanel.ResumeLayout(false);
            this.uxStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.uxStripContainer.TopToolStripPanel.PerformLayout();
            this.uxStripContainer.ResumeLayout(false);
            this.uxStripContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The job is parsed only once the window is on screen. If no JobBase comes back, Setup
        /// never runs and the form keeps its designer state with an empty panel.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Start Job
            Program.ParseJob(Program.App.CommandLine.LandXmlFile, Program.App.CommandLine.JobType);
            _Job = Program.App.Job as JobBase;
            if (JobHandler != null)
            {
                Setup();
                uxPanelDraw.ItemCollection.Add(JobHandler);
                uxPanelDraw.ZoomAll();
            }
        }

        /// <summary>
        /// F1 opens the help file at a fixed topic and marks the request handled, so the base class
        /// does not act on it as well.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hlpEvent)
        {
            Help.ShowHelp(this, Program.App.HelpFile, HelpNavigator.Topic, "/D2F/Design_to_Field.htm");
            hlpEvent.Handled = true;
        }

        /// <summary>
        /// CheckOnClick flips Checked before Click fires, so Checked is already the new state.
        /// Checked makes left clicks zoom in; unchecked returns the panel to selection. The panel's
        /// MouseLeftActionChanged handler from BindControls then updates both zoom buttons.
        /// </summary>
        private void uxZoomIn_Click(object sender, EventArgs e)
        {
            if (uxZoomIn.Checked)
            {
                uxPanelDraw.MouseLeftAction = PanelControl.MouseAction.ZoomIn;
            }
            else
            {
                uxPanelDraw.MouseLeftAction = PanelControl.MouseAction.Select;
            }
        }

        /// <summary>
        /// Mirrors uxZoomIn_Click for zooming out. Turning this on unchecks zoom in through the
        /// panel's change handler.
        /// </summary>
        private void uxZoomOut_Click(object sender, EventArgs e)
        {
            if (uxZoomOut.Checked)
            {
                uxPanelDraw.MouseLeftAction = PanelControl.MouseAction.ZoomOut;
            }
            else
            {
                uxPanelDraw.MouseLeftAction = PanelControl.MouseAction.Select;
            }
        }

        /// <summary>
        /// Fits the view to all drawn items and repaints.
        /// </summary>
        private void uxZoomAll_Click(object sender, EventArgs e)
        {
            uxPanelDraw.ZoomAll();
            uxPanelDraw.Invalidate();
        }

        /// <summary>
        /// When checked and the job has at least one layer, shows the tool box under the Layers
        /// button. With zero layers nothing opens, although the button stays checked. Unchecking
        /// only hides the window, so the same window is reused next time.
        /// </summary>
        private void uxLayer_Click(object sender, EventArgs e)
        {
            if (uxLayer.Checked)
            {
                if (JobHandler.LayerCollection.Count > 0)
                {
                    // The event handler is attached only to a newly built window, so it is never
                    // added twice to the same one.
                    if (uxLayerDialog == null || uxLayerDialog.IsDisposed)
                    {
                        uxLayerDialog = new ZENLARIX.Controls.VisibleEnableToolBox();
                        uxLayerDialog.HeightMax = 300;
                        uxLayerDialog.EventHandler += new VisibleEnableToolBox.VisibleEnableEventHandler(layerDialog_OnEvent);
                    }
                    // The list is rebuilt on every show, so layers added since the last show
                    // appear. Each layer must implement IObjectVisibleEnable, or the cast throws.
                    List<IObjectVisibleEnable> items = new List<IObjectVisibleEnable>();
                    foreach (ILayer item in JobHandler.LayerCollection)
                    {
                        items.Add((IObjectVisibleEnable)item);
                    }
                    uxLayerDialog.Collection = items;
                    uxLayerDialog.Location = PointToScreen(new Point(uxLayer.Bounds.Left, uxLayer.Bounds.Bottom));
                    uxLayerDialog.Show();
                }
            }
            else
            {
                if (uxLayerDialog != null)
                {
                    uxLayerDialog.Hide();
                }
            }
        }

        /// <summary>
        /// Repaints when the window hides, so visibility changes show. On focus loss it unchecks
        /// the Layers button and hides the window, keeping the button in step with it. Clicking
        /// Solo while solo is on closes the window the same way.
        /// </summary>
        private void layerDialog_OnEvent(object sender, VisibleEnableEventArgs e)
        {
            switch (e.FormEventRaised)
            {
                case VisibleEnableEventArgs.FormEvent.Hide:
                    uxPanelDraw.Invalidate();
                    break;

                case VisibleEnableEventArgs.FormEvent.FocusLost:
                    uxLayer.Checked = false;
                    uxLayerDialog.Hide();
                    break;
            }

            if (e.ButtonClicked == VisibleEnableEventArgs.Button.Solo && uxLayerDialog.IsSoloOn)
            {
                uxLayer.Checked = false;
                uxLayerDialog.Hide();
            }
        }

        /// <summary>
        /// Setting SelectedItem raises the combo box's SelectedIndexChanged, so the handler from
        /// BindControls makes the new layer visible and selected in the collection, as long as the
        /// layer is in the bound list.
        /// </summary>
        private void uxNewLayer_Click(object sender, EventArgs e)
        {
            var layer = _Job.CreateNewLayer();
            uxLayerActive.SelectedItem = layer;
        }

        /// <summary>
        /// The dialog receives the panel's GraphicalSetting object, and the panel is repainted only
        /// when the dialog returns OK.
        /// </summary>
        private void uxSetting_Click(object sender, EventArgs e)
        {
            using (var form = new GraphicalSettingDlg(uxPanelDraw.GraphicalSetting))
            {
                if (DialogResult.OK == form.ShowDialog())
                {
                    uxPanelDraw.Invalidate();
                }
            }
        }

        /// <summary>
        /// The first click creates the properties controller; later clicks stop it and start it
        /// again on the current job. In vertical view it also gets the alignment named by the
        /// drop-down text.
        /// </summary>
        private void uxPropertiesToolBox_Click(object sender, EventArgs e)
        {
            if (_CtrlSelection != null)
            {
                _CtrlSelection.Stop();
            }
            else
            {
                _CtrlSelection = new XmlPropertiesToolBox(uxPanelDraw);
            }

            _CtrlSelection.Start(_Job);

            if (uxVerticalAlignment.Checked)
            {
                ((XmlPropertiesToolBox)_CtrlSelection).VerticalAlignment
                    = JobHandler.GeometryCollection.Find<XmlAlignment>(uxAlignments.Text);
            }
        }

        private void uxCrossSection_Click(object sender, EventArgs e)
        {
            // Passes double.MinValue as the chainage argument.
            RunConnectionEditor(double.MinValue);
        }

        private void uxTunnelEditor_Click(object sender, EventArgs e)
        {
            RunTunnerEditor();
        }

        /// <summary>
        /// A running properties controller is restarted on the job first. CheckOnClick has already
        /// flipped the button, so checked means switch to vertical view.
        /// </summary>
        private void uxVerticalAlignment_Click(object sender, EventArgs e)
        {
            if (_CtrlSelection != null && _CtrlSelection.IsStarted)
            {
                _CtrlSelection.Start(JobHandler);
            }

            var btn = sender as ToolStripButton;
            if (btn.Checked)
            {
                SetupForVertical();
            }
            else
            {
                SetupForPlan();
            }
        }

        /// <summary>
        /// Without R held, the export dialog opens. With R held, the points report opens for road,
        /// road string line, road cross-section and tunnel jobs; for any other type nothing opens.
        /// In both cases the flag is false afterwards.
        /// </summary>
        private void tsExport_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (!_IsRKeyPressed)
            {
                using (Form form = new ExportToForm(_Job))
                {
                    form.ShowDialog(this);
                }
            }
            else
            {
                _IsRKeyPressed = false;

                switch (_Job.Type)
                {
                    case JobType.Road:
                    case JobType.RoadStrLn:
                    case JobType.RoadCrSec:
                    case JobType.Tunnel:
                        using (Form form = new PointsAnalisysReportForm(_Job))
                        {
                            form.ShowDialog(this);
                        }
                        break;
                }
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes the job through a StreamWriter on the chosen path and shows an error box when
        /// Save returns false. Cancelling only resets the cursor.
        /// </summary>
        private void tsSave_Click(object sender, EventArgs e)
        {
            var saveDlg = new SaveFileDialog();
            saveDlg.CheckFileExists = false;
            saveDlg.OverwritePrompt = true;
            saveDlg.Filter = D2F.Common.FilterLandXML;
            DialogResult result = saveDlg.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                System.IO.StreamWriter sw = new StreamWriter(saveDlg.FileName);
                if (!_Job.Save(sw))
                {
                    MessageBox.Show(D2F.Common.ErrFileUnhandled, D2F.Common.ErrAttention);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Compares KeyData, which includes modifier keys, so only a bare R sets the flag; Shift+R
        /// or Ctrl+R does not.
        /// </summary>
        private void uxPanelDraw_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.R)
            {
                _IsRKeyPressed = true;
            }
        }

        /// <summary>
        /// Any key release clears the flag, not only the release of R.
        /// </summary>
        private void uxPanelDraw_KeyUp(object sender, KeyEventArgs e)
        {
            _IsRKeyPressed = false;
        }

        /// <summary>
        /// Handler attached in plan view: points the projection controller at the alignment whose
        /// name is the clicked item's text.
        /// </summary>
        private void uxAlignments_HzItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ((AlignmentProyectionController)_CtrlAlgProyection).Alignment = _Job.GeometryCollection.Find<XmlAlignment>(e.ClickedItem.Text);
        }

        /// <summary>
        /// Handler attached in vertical view: replaces the panel's contents with one drawable per
        /// profile alignment of each profile of the selected alignment, passes that alignment to
        /// the properties controller if there is one, and fits the view. With no selected alignment
        /// the panel stays empty.
        /// </summary>
        private void uxAlignments_VtItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            uxPanelDraw.ItemCollection.Clear();
            if (uxAlignments.SelectedAlignment != null)
            {
                foreach (XmlProfile item in uxAlignments.SelectedAlignment.ProfileCollection)
                {
                    foreach (XmlProfAlign item2 in item.ProfAlignCollection)
                    {
                        uxPanelDraw.ItemCollection.Add(new XmlGeometryDrawable(item2));
                    }
                }
            }

            if (_CtrlSelection != null)
            {
                ((XmlPropertiesToolBox)_CtrlSelection).VerticalAlignment
                    = uxAlignments.SelectedAlignment;
            }

            uxPanelDraw.ZoomAll();
        }

        /// <summary>
        /// This method is used to run the cross section editor
        /// </summary>
        /// <param name="sta">Chainage value for layer asociation</param>
        public void RunConnectionEditor(double sta)
        {
            // The editor opens only for an alignment found with cross sections whose CrossSects is
            // not null; otherwise the method does nothing.
            XmlAlignment alg = JobHandler.LayerCollection.FindAlignmentWithCrSec();
            if (alg != null && alg.CrossSects != null)
            {
                using (var form = new Editor.ConnectionEditorDlg(alg, sta))
                {
                    // The editor takes the form's place at the same position and size. Whatever
                    // position and size it is left at are copied back to this form when it closes.
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = this.Location;
                    form.Size = this.Size;

                    this.Hide();
                    form.ShowDialog();
                    this.Location = form.Location;
                    this.Size = form.Size;
                    this.Show();
                }

                // Records the edited cross sections as a replaced element in the job's
                // modification list.
                JobHandler.Modifications.ReplaceElement(alg.CrossSects);

                // The tool box lists the layers about to be replaced, so it is closed and dropped;
                // the next Layers click builds a new one.
                if (uxLayerDialog != null)
                {
                    uxLayerDialog.Close();
                    uxLayerDialog.Dispose();
                    uxLayerDialog = null;
                }

                // Saves each removed layer's state as bits: 1 for visible, 2 for enabled. For
                // example, visible but disabled gives 1, both gives 3 and neither gives 0.
                Dictionary<string, int> layerStatuses = new Dictionary<string, int>();
                // Walks down only to index 1, so the first layer stays in place with its state,
                // and removing from the end keeps the lower indexes valid. Dictionary.Add throws
                // if two removed layers share a name.
                for (int index = JobHandler.LayerCollection.Count - 1; index > 0; index--)
                {
                    var layer = JobHandler.LayerCollection[index];
                    int nStatus = layer.IsVisible ? 0x1 : 0x0;
                    nStatus += layer.IsEnable ? 0x2 : 0x0;
                    layerStatuses.Add(layer.Name, nStatus);

                    JobHandler.LayerCollection.RemoveAt(index);
                }

                // The cross sections are recomputed before layers are generated from them.
                alg.ComputeCrossSection();

                // Builds one new layer per cross-section layer name, filled with the geometry
                // generated for that name, and appends it to the job's layers.
                foreach (string item in alg.CrossSects.LayerNameCollection)
                {
                    alg.GenerateCrossSections(item);

                    LayerBase layer = new LayerBase(item);
                    foreach (XmlGeometry g4 in alg.GenerateCrossSections(item))
                    {
                        layer.GeometryCollection.Add(g4);
                    }

                    JobHandler.LayerCollection.Add(layer);

                    // A layer name that was not among the removed layers keeps the defaults that
                    // LayerBase gives it, as in the tunnel path.
                    int nStatus;
                    if (layerStatuses.TryGetValue(item, out nStatus))
                    {
                        layer.IsVisible = (nStatus & 0x1) == 0x1;
                        // Restores the saved bits; for example, 3 sets the layer both visible and
                        // enabled.
                        layer.IsEnable = (nStatus & 0x2) == 0x2;
                    }
                }
                layerStatuses.Clear();

                uxPanelDraw.Invalidate();
            }
        }

        /// <summary>
        /// Opens the tunnel editor on a clone of the tunnel model of the alignment that has cross
        /// sections, or otherwise on a new model for the first alignment found. The model takes the
        /// job's linear unit, and the editor is told to keep that unit frozen.
        /// </summary>
        public void RunTunnerEditor()
        {
            XmlAlignment alignment = JobHandler.LayerCollection.FindAlignmentWithCrSec();
            DesignModel model;
            if (alignment != null)
            {
                // The editor works on a copy, and the model it returns is written back to the
                // alignment after the dialog closes.
                model = (TunnelEditor.DesignModel)alignment.TunnelProfiles.TunnelModel.Clone();
            }
            else
            {
                alignment = JobHandler.LayerCollection.FindGeometry<XmlAlignment>();
                model = new DesignModel();
            }

            model.LinearUnit = JobHandler.Units;

            using (var appController = new ApplicationController())
            {
                // The editor window opens at this form's position and size, and its final position
                // and size are copied back before this form shows again.
                appController.DllEntry(model, this.Location, this.Size);
                appController.Controller.FrozenLinearUnit(model.LinearUnit);

                this.Hide();
                appController.Form.ShowDialog();
                this.Location = appController.Form.Location;
                this.Size = appController.Form.Size;

                // Takes the model from the editor's controller rather than the object that was
                // passed in.
                model = appController.Controller.Model.DesignModel;

                // Whether the alignment already had tunnel profiles decides if the edit is logged
                // as a replacement or as a new element under the alignment.
                bool isReplacing = true;
                if (alignment.TunnelProfiles == null)
                {
                    alignment.TunnelProfiles = new XmlTunnelProfiles();
                    isReplacing = false;
                }

                alignment.TunnelProfiles.TunnelModel = model;
                // When HexagonExt is null, the change is logged in Modifications. Otherwise new
                // alignment-level tunnel profiles are created on HexAlignment, linked from
                // TunnelProfiles and filled from the model, and nothing is logged.
                if (JobHandler.HexagonExt == null)
                {
                    if (isReplacing)
                    {
                        JobHandler.Modifications.ReplaceElement(alignment.TunnelProfiles);
                    }
                    else
                    {
                        JobHandler.Modifications.AddElement(alignment, alignment.TunnelProfiles);
                    }
                }
                else
                {
                    alignment.HexAlignment.TunnelProfiles = new HexagonLandXMLAlignmentsAlignmentTunnelProfiles();
                    alignment.TunnelProfiles.HexTunnelProfiles = alignment.HexAlignment.TunnelProfiles;
                    DesignModel.FillTunnelProfiles(alignment.TunnelProfiles.HexTunnelProfiles, model);
                }

                this.Show();
            }

            // Precondition: the job is a TunnelJob, since SetupToolBars shows this editor's button
            // only for tunnel jobs; the cast throws for any other type. The report list is
            // cleared, refilled by checking profiles against the centerline, and shown only if it
            // is not empty.
            TunnelJob job = (TunnelJob)JobHandler;
            job.ReportCollection.Clear();
            job.CheckProfiles(job.Centerline);
            if (job.ReportCollection.Count > 0)
            {
                var dlg = new ZENLARIX.Forms.ReportForm();
                dlg.Items = job.ReportCollection;
                dlg.ShowDialog();
            }

            // Drops the tool box that lists the old layers, as RunConnectionEditor does.
            if (uxLayerDialog != null)
            {
                uxLayerDialog.Close();
                uxLayerDialog.Dispose();
                uxLayerDialog = null;
            }

            // Same bit encoding and removal as in RunConnectionEditor: bit 1 visible, bit 2
            // enabled, with the first layer kept.
            Dictionary<string, int> layerStatuses = new Dictionary<string, int>();
            for (int index = JobHandler.LayerCollection.Count - 1; index > 0; index--)
            {
                var layer = JobHandler.LayerCollection[index];
                int nStatus = layer.IsVisible ? 0x1 : 0x0;
                nStatus += layer.IsEnable ? 0x2 : 0x0;
                layerStatuses.Add(layer.Name, nStatus);

                JobHandler.LayerCollection.RemoveAt(index);
            }

            // Here the new layers follow the editor model's layer list rather than the
            // cross-section layer names.
            foreach (TunnelEditor.Layer item in model.LayerCollection)
            {
                alignment.GenerateCrossSections(item.Name);

                LayerBase layer = new LayerBase(item.Name);
                foreach (XmlGeometry g4 in alignment.GenerateCrossSections(item.Name))
                {
                    layer.GeometryCollection.Add(g4);
                }

                JobHandler.LayerCollection.Add(layer);
                // A name that was not among the removed layers throws KeyNotFoundException, which
                // is swallowed, so that layer keeps the defaults LayerBase gives it.
                try
                {
                    int nStatus = layerStatuses[item.Name];

                    layer.IsVisible = (nStatus & 0x1) == 0x1;
                    layer.IsEnable = (nStatus & 0x2) == 0x2;
                }
                catch (KeyNotFoundException)
                {
                }
            }
            layerStatuses.Clear();

            uxPanelDraw.Invalidate();
        }

        /// <summary>
        /// Restores the toolbar items hidden by SetupForVertical, then shows the whole job at
        /// vertical exaggeration 1 with the view saved before the switch. It restarts the
        /// projection and right-click controllers, switches the drop-down to horizontal filtering,
        /// and swaps its click handler from the vertical one to the horizontal one.
        /// </summary>
        private void SetupForPlan()
        {
            if (_ToolbarVisibleItems != null)
            {
                foreach (var pair in _ToolbarVisibleItems)
                {
                    // Items are looked up by name in the toolbar's collection, which is why the
                    // saved keys are item names.
                    uxToolbar.Items[pair.Key].Visible = pair.Value;
                }
                _ToolbarVisibleItems.Clear();
            }

            uxPanelDraw.ItemCollection.Clear();
            uxPanelDraw.ItemCollection.Add(JobHandler);
            uxPanelDraw.Canvas.VerticalExaggeration = 1.0F;
            uxPanelDraw.RestoreView();

            if (_CtrlAlgProyection != null)
            {
                _CtrlAlgProyection.Start(JobHandler);
            }

            if (_CtrlRightMouseClick != null)
            {
                _CtrlRightMouseClick.Start(JobHandler);
            }

            if (uxAlignments.Visible)
            {
                uxAligmentInfo.Visible = true;
                uxAlignments.Filter = Viewer.Controls.AlignmentsDropDownButton.AlignmentFilter.Horizontal;
                uxAlignments.DropDownItemClicked -= uxAlignments_VtItemClicked;
                uxAlignments.DropDownItemClicked += uxAlignments_HzItemClicked;
            }

            uxVerticalExaggeration.Visible = false;
        }

        /// <summary>
        /// Saves and hides the three layer items, saves the plan view, and fills the panel with the
        /// selected alignment's profile geometry. It then shows the exaggeration control and
        /// applies its setting, swaps the drop-down to vertical filtering and the vertical click
        /// handler, stops the projection and right-click controllers, and fits the view.
        /// </summary>
        private void SetupForVertical()
        {
            if (_ToolbarVisibleItems == null)
            {
                _ToolbarVisibleItems = new Dictionary<string, bool>();
            }
            // Cleared before adding, because Dictionary.Add throws on names left over from an
            // earlier switch.
            _ToolbarVisibleItems.Clear();

            _ToolbarVisibleItems.Add(uxLayer.Name, uxLayer.Visible);
            uxLayer.Visible = false;
            _ToolbarVisibleItems.Add(uxLayerActive.Name, uxLayerActive.Visible);
            uxLayerActive.Visible = false;
            _ToolbarVisibleItems.Add(uxNewLayer.Name, uxNewLayer.Visible);
            uxNewLayer.Visible = false;

            uxAlignments.Filter = Viewer.Controls.AlignmentsDropDownButton.AlignmentFilter.Vertical;

            uxPanelDraw.SaveView();
            uxPanelDraw.ItemCollection.Clear();

            if (uxAlignments.SelectedAlignment != null)
            {
                foreach (XmlProfile item in uxAlignments.SelectedAlignment.ProfileCollection)
                {
                    foreach (XmlProfAlign item2 in item.ProfAlignCollection)
                    {
                        uxPanelDraw.ItemCollection.Add(new XmlGeometryDrawable(item2));
                    }
                }
            }
            uxAligmentInfo.Visible = false;
            uxVerticalExaggeration.Visible = true;
            uxVerticalExaggeration.Apply();
            uxAlignments.DropDownItemClicked -= uxAlignments_HzItemClicked;
            uxAlignments.DropDownItemClicked += uxAlignments_VtItemClicked;

            {
                // The drop-down text is read before the projection controller stops and written
                // back after it, so the alignment named there stays shown.
                string name;
                if (uxAlignments.Visible)
                {
                    name = uxAlignments.Text;
                    if (_CtrlAlgProyection != null)
                    {
                        _CtrlAlgProyection.Stop();
                    }
                    uxAlignments.Text = name;
                }

                if (_CtrlRightMouseClick != null)
                {
                    _CtrlRightMouseClick.Stop();
                }

                // The properties controller gets the same alignment whose profiles now fill the
                // panel.
                if (_CtrlSelection != null)
                {
                    ((XmlPropertiesToolBox)_CtrlSelection).VerticalAlignment
                        = uxAlignments.SelectedAlignment;
                }

                uxPanelDraw.ZoomAll();
            }
        }

        /// <summary>
        /// Accepts a file drop only if every dropped path has the extension .xml, compared in lower
        /// case. One other extension makes the effect None for the whole drop; for example, a.xml
        /// with b.txt is refused. Data that is not a file drop is also refused.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                e.Effect = DragDropEffects.Copy;
                foreach (string path in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    string ext = System.IO.Path.GetExtension(path).ToLower();
                    if (ext != ".xml")
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            // Bit 8 of KeyState is the Ctrl key, so only a drop made with Ctrl held reloads the
            // job; other drops are ignored.
            if ((e.KeyState & 8) == 8)
            {
                string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (paths.Length > 0)
                {
                    if (DialogResult.Cancel == MessageBox.Show("This is a debug functionality! Do not use it in real works!", "Attention!", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand))
                    {
                        return;
                    }

                    // After the warning is confirmed, the first dropped path becomes the
                    // command-line file and is parsed with the current job type; further paths are
                    // ignored.
                    Program.App.CommandLine.LandXmlFile = paths[0];
                    if (Program.ParseJob(paths[0], Program.App.CommandLine.JobType))
                    {
                        _Job = Program.App.Job as JobBase;
                        uxPanelDraw.ItemCollection.Clear();
                        // The window is disposed but not set to null; uxLayer_Click sees
                        // IsDisposed and builds a new one.
                        if (uxLayerDialog != null)
                        {
                            uxLayerDialog.Dispose();
                        }

                        // Setting DataSource before Setup makes BindControls return at once, so
                        // its handlers are not attached a second time.
                        uxLayerActive.ComboBox.DataSource = JobHandler.LayerCollection;
                        uxAlignments.Clear();
                        Setup();
                        uxPanelDraw.ItemCollection.Add(JobHandler);
                        uxPanelDraw.ZoomAll();
                    }
                }
            }
        }

        /// <summary>
        /// BindControls needs the job's layer collection, and the toolbar and status bar read the
        /// job type and its alignments. Road, rail and tunnel types start both controllers; other
        /// types stop and drop the projection controller. SetupForPlan runs last, clearing the
        /// panel, adding the job and restarting the controllers.
        /// </summary>
        private void Setup()
        {
            this.Text = string.Format("{0} - {1}", D2F.Viewer.FrmTitle, _Job.Project.Name);
            BindControls();
            SetupToolBars();
            SetupStatusBar();
            switch (_Job.Type)
            {
                case JobType.Road:
                case JobType.RoadStrLn:
                case JobType.RoadCrSec:
                case JobType.Rail:
                case JobType.Tunnel:
                    SetupAlignmentProyectionController();
                    SetupRightMouseClickController();
                    break;

                default:
                    if (_CtrlAlgProyection != null)
                    {
                        _CtrlAlgProyection.Stop();
                        _CtrlAlgProyection = null;
                    }
                    break;
            }

            uxPanelDraw.GraphicalSetting.Units = JobHandler.Units;

            // The application flag in Program.App also turns the scale display on.
            if (Program.App.IsFlexOffice)
            {
                uxPanelDraw.GraphicalSetting.ShowScale = true;
            }

            SetupForPlan();
        }

        /// <summary>
        /// The body runs only while the combo box has no DataSource. A bound combo box means the
        /// handlers below are already attached.
        /// </summary>
        private void BindControls()
        {
            if (uxLayerActive.ComboBox.DataSource != null)
                return;

            // Keeps the two zoom buttons in step with the panel's left-click mode. For example,
            // ZoomIn checks zoom in and unchecks zoom out; any other mode clears both buttons.
            uxPanelDraw.MouseLeftActionChanged += (sender, e) =>
            {
                var panel = (PanelControl)sender;
                switch (panel.MouseLeftAction)
                {
                    case PanelControl.MouseAction.ZoomIn:
                        uxZoomIn.Checked = true;
                        uxZoomOut.Checked = false;
                        break;
                    case PanelControl.MouseAction.ZoomOut:
                        uxZoomIn.Checked = false;
                        uxZoomOut.Checked = true;
                        break;
                    default:
                        uxZoomIn.Checked = false;
                        uxZoomOut.Checked = false;
                        break;
                }
            };

            uxLayerActive.ComboBox.DataSource = JobHandler.LayerCollection;
            uxLayerActive.ComboBox.DisplayMember = "Name";
            // Picking a layer makes it visible, with layer-change notices suspended around that
            // change, selects it in the collection, and returns focus to the panel.
            uxLayerActive.ComboBox.SelectedIndexChanged += (sender, e) =>
            {
                var comboBox = (ComboBox)sender;
                LayerBase item = comboBox.SelectedItem as LayerBase;
                if (item != null)
                {
                    item.SuspendLayerChanged();
                    item.IsVisible = true; // Show the selected layer
                    item.ResumeLayerChanged();
                    JobHandler.LayerCollection.Selected = item;
                }
                uxPanelDraw.Select();
            };

            // Mirrors a selection made elsewhere into the combo box. This is skipped while the
            // combo box has focus, because the change then came from the combo box itself. Rail
            // and road string line jobs also repaint.
            JobHandler.LayerCollection.SelectedChanged += (sender, e) =>
            {
                if (!uxLayerActive.Focused)
                {
                    var layerCollection = (LayerCollection)sender;
                    uxLayerActive.ComboBox.SelectedItem = layerCollection.Selected;
                }

                if (_Job is RailJob || _Job is RoadStrLnJob)
                {
                    uxPanelDraw.Invalidate();
                }
            };

            uxVerticalExaggeration.PanelDrawControl = uxPanelDraw;
            uxPanelDraw.StatusLabel = uxStatusLabel;
        }

        /// <summary>
        /// Shows the alignment drop-down and the info label only for road, rail and tunnel types.
        /// For those types it fills the drop-down with the alignments of every layer.
        /// </summary>
        private void SetupStatusBar()
        {
            uxVerticalExaggeration.Visible = false;

            switch (_Job.Type)
            {
                case JobType.Road:
                case JobType.RoadStrLn:
                case JobType.RoadCrSec:
                case JobType.Rail:
                case JobType.Tunnel:
                    uxAlignments.Visible = true;
                    uxAligmentInfo.Visible = true;
                    break;

                default:
                    uxAlignments.Visible = false;
                    uxAligmentInfo.Visible = false;
                    break;
            }

            // Add alignments
            if (uxAlignments.Visible)
            {
                foreach (ILayer item in _Job.LayerCollection)
                {
                    uxAlignments.AddAlignments(item.GeometryCollection.Gets<XmlAlignment>());
                }
            }
        }

        /// <summary>
        /// Starts with both editor buttons hidden and the new-layer button following
        /// CanCreateNewLayers. Vertical Alignment is enabled once any alignment has at least one
        /// profile. The job type then adjusts what is shown.
        /// </summary>
        private void SetupToolBars()
        {
            uxCrossSection.Visible = false;
            uxTunnelEditor.Visible = false;

            if (_Job.CanCreateNewLayers)
            {
                uxNewLayer.Visible = true;
            }
            else
            {
                uxNewLayer.Visible = false;
            }

            // Vertical Alignment Button
            uxVerticalAlignment.Enabled = false;
            var algs = JobHandler.GeometryCollection.Gets<XmlAlignment>();
            foreach (XmlAlignment alg in algs)
            {
                if (alg.ProfileCollection.Count > 0)
                {
                    uxVerticalAlignment.Enabled = true;
                    break;
                }
            }

            switch (_Job.Type)
            {
                case JobType.Dtm:
                case JobType.Pla:
                    uxPropertiesToolBox.Visible = false;
                    uxNewLayer.Visible = false;
                    uxLayerActive.Visible = false;
                    uxVerticalAlignment.Visible = false;
                    break;

                case JobType.RoadCrSec:
                    uxCrossSection.Visible = true;
                    uxNewLayer.Visible = false;
                    uxLayerActive.Visible = false;
                    break;

                case JobType.Tunnel:
                    uxTunnelEditor.Visible = true;
                    uxTunnelEditor.Enabled = uxVerticalAlignment.Enabled;
                    // For tunnel jobs, export is disabled only when the first alignments set has
                    // cross sections and no alignment has a profile.
                    var jobAlgs = JobHandler.GeometryCollection.Gets<XmlAlignments>().GetEnumerator();
                    if (jobAlgs.MoveNext() && jobAlgs.Current.HasCrossSections() && !uxVerticalAlignment.Enabled)
                    {
                        uxExport.Enabled = uxVerticalAlignment.Enabled;
                    }
                    uxNewLayer.Visible = false;
                    uxLayerActive.Visible = false;
                    break;
            }

            // The application flag hides the cross-section editor whatever the job type.
            if (Program.App.IsFlexOffice)
            {
                uxCrossSection.Visible = false;
            }
        }

        /// <summary>
        /// Builds the projection controller once, wiring its events to the info label and the
        /// drop-down text, and wiring the job's layer list changes to JobHandler_LayersChanged when
        /// a layer collection exists. Later calls only stop it. In both cases it ends started on
        /// the current job.
        /// </summary>
        private void SetupAlignmentProyectionController()
        {
            if (_CtrlAlgProyection != null)
            {
                _CtrlAlgProyection.Stop();
            }
            else
            {
                _CtrlAlgProyection = new AlignmentProyectionController(uxPanelDraw);
                var controller = _CtrlAlgProyection as AlignmentProyectionController;
                controller.ProyectionChanged += (sender, e) =>
                {
                    uxAligmentInfo.Text = ((Viewer.HorizontalAlignment.AlignmentProyectionController)sender).ProyectionInfo;
                };
                controller.AlignmentChanged += (sender, e) =>
                {
                    uxAlignments.Text = (controller.Alignment != null ? controller.Alignment.Name : string.Empty);
                };
                if (JobHandler != null && JobHandler.LayerCollection != null)
                {
                    ((IBindingList)JobHandler.LayerCollection).ListChanged += JobHandler_LayersChanged;
                }
            }

            _CtrlAlgProyection.Start(JobHandler);
        }

        /// <summary>
        /// When a layer at a valid index changes and it is a road layer, the projection switches to
        /// its centerline. A rail layer that has a chainage centerline uses that instead. Other
        /// change kinds, indexes out of range and other layer kinds are ignored.
        /// </summary>
        private void JobHandler_LayersChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                LayerCollection layerCollection = sender as LayerCollection;
                if (e.NewIndex >= 0 && e.NewIndex < layerCollection.Count)
                {
                    RoadLayer roadLayer = layerCollection[e.NewIndex] as RoadLayer;
                    if (roadLayer != null)
                    {
                        var controller = (AlignmentProyectionController)_CtrlAlgProyection;
                        RailLayer railLayer = roadLayer as RailLayer;
                        if (railLayer != null && railLayer.ChainageCenterline != null)
                        {
                            controller.Alignment = railLayer.ChainageCenterline;
                            return;
                        }
                        controller.Alignment = roadLayer.Centerline;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the right-click controller once and stops it on later calls. Either way it is
        /// handed to the panel and started on the current job.
        /// </summary>
        private void SetupRightMouseClickController()
        {
            if (_CtrlRightMouseClick != null)
            {
                _CtrlRightMouseClick.Stop();
            }
            else
            {
                _CtrlRightMouseClick = new MouseRightClickController(uxPanelDraw);
            }

            uxPanelDraw.RightClickController = (IMouseController)_CtrlRightMouseClick;
            _CtrlRightMouseClick.Start(JobHandler);
        }
        #endregion Private Methods
    }
}
