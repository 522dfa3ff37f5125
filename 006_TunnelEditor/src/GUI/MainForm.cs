/*
 * Builds the editor's main window and connects its menus, toolbar and status bar to a
 * MainController. The public constructor first runs the protected one, which lays out the controls
 * and labels the zoom items. It then builds the menus and toolbar buttons, binds the status text
 * and canvas coordinates, and gives the status-bar unit buttons the same drop-downs as the Options
 * submenus. New, Open and closing the window ask to save when the model is modified, and each
 * treats an empty FileName after a save attempt as a cancelled save. Unit choices are written into
 * the controller's model, and SetUnits shows the model's units as check marks and status-bar text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MdiTabControl;
using ZENLARIX.Forms;
using D2F;


using System.Diagnostics;

namespace TunnelEditor.GUI
{
    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components;
        private MenuStrip uxMenu;
        private ToolStripContainer uxToolStripContainer;
        private StatusStrip uxStatusBar;
        private ToolStripStatusLabel uxStatus;
        private ToolStripStatusLabel uxCoordinates;
        private ToolStripDropDownButton uxLinealUnits;
        private ToolStripDropDownButton uxRotationUnits;
        private ToolStripStatusLabel uxCopywrite;
        private ZoomToolStrip uxZoomToolStrip;
        private MdiTabControl.TabControl uxTabControl;
        /// <summary>
        /// Set only by the public constructor; the menu, toolbar, unit and closing handlers all go
        /// through it and its Model.
        /// </summary>
        private MainController _Controller;


        /// <summary>
        /// Releases designer-held components only on explicit disposal; the base call runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts the menu strip above a ToolStripContainer that fills the form, with the zoom
        /// toolstrip in its top panel, the status bar in its bottom panel and the tab control in
        /// its content panel; the left and right panels are hidden. Layout is suspended on each
        /// container while children are added and resumed at the end, and uxStatus springs to take
        /// the status bar's spare width.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.uxMenu = new System.Windows.Forms.MenuStrip();
            this.uxToolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this.uxZoomToolStrip = new ZENLARIX.Forms.ZoomToolStrip();
            this.uxStatusBar = new System.Windows.Forms.StatusStrip();
            this.uxStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.uxLinealUnits = new System.Windows.Forms.ToolStripDropDownButton();
            this.uxRotationUnits = new System.Windows.Forms.ToolStripDropDownButton();
            this.uxCoordinates = new System.Windows.Forms.ToolStripStatusLabel();
            this.uxCopywrite = new System.Windows.Forms.ToolStripStatusLabel();
            this.uxTabControl = new MdiTabControl.TabControl();
            this.uxMenu.SuspendLayout();
            this.uxToolStripContainer.BottomToolStripPanel.SuspendLayout();
            this.uxToolStripContainer.ContentPanel.SuspendLayout();
            this.uxToolStripContainer.TopToolStripPanel.SuspendLayout();
            this.uxToolStripContainer.SuspendLayout();
            this.uxStatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // uxMenu
            // 
            this.uxMenu.Location = new System.Drawing.Point(0, 0);
            this.uxMenu.Name = "uxMenu";
            this.uxMenu.Size = new System.Drawing.Size(741, 24);
            this.uxMenu.TabIndex = 1;
            // 
            // uxToolStripContainer
            // 
            // 
            // uxToolStripContainer.BottomToolStripPanel
            // 
            this.uxToolStripContainer.BottomToolStripPanel.Controls.Add(this.uxStatusBar);
            // 
            // uxToolStripContainer.ContentPanel
            // 
            this.uxToolStripContainer.ContentPanel.Controls.Add(this.uxTabControl);
            this.uxToolStripContainer.ContentPanel.Size = new System.Drawing.Size(741, 419);
            this.uxToolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxToolStripContainer.Location = new System.Drawing.Point(0, 24);
            this.uxToolStripContainer.Name = "uxToolStripContainer";
            this.uxToolStripContainer.Size = new System.Drawing.Size(741, 467);
            this.uxToolStripContainer.TabIndex = 2;
            this.uxToolStripContainer.Text = "toolStripContainer1";
            this.uxToolStripContainer.LeftToolStripPanelVisible = false;
            this.uxToolStripContainer.RightToolStripPanelVisible = false;
            // 
            // uxToolStripContainer.TopToolStripPanel
            // 
            this.uxToolStripContainer.TopToolStripPanel.Controls.Add(this.uxZoomToolStrip);
            this.uxZoomToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.uxZoomToolStrip.Location = new System.Drawing.Point(3, 0);
            this.uxZoomToolStrip.Name = "uxZoomToolStrip";
            this.uxZoomToolStrip.Size = new System.Drawing.Size(81, 25);
            this.uxZoomToolStrip.TabIndex = 1;
            // 
            // uxStatusBar
            // 
            this.uxStatusBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.uxStatusBar.Dock = DockStyle.None;
            this.uxStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uxStatus,
            this.uxCoordinates,
            this.uxLinealUnits,
            this.uxRotationUnits,
            this.uxCopywrite});
            this.uxStatusBar.Location = new System.Drawing.Point(0, 0);
            this.uxStatusBar.Name = "uxStatusBar";
            this.uxStatusBar.ShowItemToolTips = true;
            this.uxStatusBar.Size = new System.Drawing.Size(741, 23);
            this.uxStatusBar.TabIndex = 1;
            // 
            // uxStatus
            // 
            this.uxStatus.AutoToolTip = true;
            this.uxStatus.Name = "uxStatus";
            this.uxStatus.Spring = true;
            this.uxStatus.Text = "";
            this.uxStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uxCoordinates
            // 
            this.uxCoordinates.Name = "uxCoordinates";
            this.uxCoordinates.BorderSides = ToolStripStatusLabelBorderSides.Left | ToolStripStatusLabelBorderSides.Right;
            this.uxCoordinates.AutoSize = false;
            this.uxCoordinates.Size = new System.Drawing.Size(150, 18);
            this.uxCoordinates.Text = "";
            this.uxCoordinates.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uxLinealUnits
            // 
            this.uxLinealUnits.AutoToolTip = false;
            this.uxLinealUnits.Name = "uxLinealUnits";
            this.uxLinealUnits.Size = new System.Drawing.Size(20, 21);
            // 
            // uxRotationUnits
            // 
            this.uxRotationUnits.AutoToolTip = false;
            this.uxRotationUnits.Name = "uxRotationUnits";
            this.uxRotationUnits.Size = new System.Drawing.Size(20, 21);
            // 
            // uxCopywrite
            // 
            this.uxCopywrite.Name = "uxCopywrite";
            this.uxCopywrite.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.uxCopywrite.Size = new System.Drawing.Size(138, 18);
            this.uxCopywrite.Text = "© Example Surveying Ltd";
            this.uxCopywrite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // uxTabControl
            // 
            this.uxTabControl.Alignment = MdiTabControl.TabControl.TabAlignment.Bottom;
            this.uxTabControl.CloseButtonVisible = true;
            this.uxTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxTabControl.Location = new System.Drawing.Point(0, 0);
            this.uxTabControl.MenuRenderer = null;
            this.uxTabControl.Name = "uxTabControl";
            this.uxTabControl.Size = new System.Drawing.Size(644, 415);
            this.uxTabControl.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.uxTabControl.TabBorderEnhanceWeight = MdiTabControl.TabControl.Weight.Medium;
            this.uxTabControl.TabCloseButtonImage = null;
            this.uxTabControl.TabCloseButtonImageDisabled = null;
            this.uxTabControl.TabCloseButtonImageHot = null;
            this.uxTabControl.TabHeight = 25;
            this.uxTabControl.TabIndex = 0;
            this.uxTabControl.TabOffset = 1;
            this.uxTabControl.TabsDirection = MdiTabControl.TabControl.FlowDirection.LeftToRight;
            this.uxTabControl.TopSeparator = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 491);
            this.Controls.Add(this.uxToolStripContainer);
            this.Controls.Add(this.uxMenu);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.uxMenu;
            this.Name = "MainForm";
            this.uxMenu.ResumeLayout(false);
            this.uxMenu.PerformLayout();
            this.uxToolStripContainer.BottomToolStripPanel.ResumeLayout(false);
            this.uxToolStripContainer.BottomToolStripPanel.PerformLayout();
            this.uxToolStripContainer.ContentPanel.ResumeLayout(false);
            this.uxToolStripContainer.TopToolStripPanel.ResumeLayout(false);
            this.uxToolStripContainer.TopToolStripPanel.PerformLayout();
            this.uxToolStripContainer.ResumeLayout(false);
            this.uxToolStripContainer.PerformLayout();
            this.uxStatusBar.ResumeLayout(false);
            this.uxStatusBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Exposes the bottom-aligned tab control that fills the content area of the container.
        /// </summary>
        public MdiTabControl.TabControl TabControl
        {
            get { return this.uxTabControl; }
        }

        /// <summary>
        /// Exposes the zoom toolstrip, which after construction starts with the three editor
        /// buttons and a separator ahead of its own zoom items.
        /// </summary>
        public ZoomToolStrip ZoomToolStripControl
        {
            get { return this.uxZoomToolStrip; }
        }

        /// <summary>
        /// Reached from the public constructor through this(); Localizate has to run here, before
        /// CreateToolsBar inserts buttons, because it labels the zoom items by index.
        /// </summary>
        protected MainForm()
        {
            InitializeComponent();
            this.Icon = Resources.Icons.Layers16;
            Localizate();
        }

        public MainForm(MainController controller) : this()
        {
            this._Controller = controller;
            this.CreateMenus();
            this.CreateToolsBar();
            // The strip's own Text only serves as a binding target; each change to it is copied
            // into the spring label uxStatus, which is where the status is seen.
            this.uxStatusBar.TextChanged += (e, f) => uxStatus.Text = uxStatusBar.Text;
            // Binds the strip's Text to the controller's Status property, so status messages from
            // the controller reach the label through the handler above.
            this.uxStatusBar.DataBindings.Add(new Binding("Text", this._Controller, "Status") );
            this._Controller.CanvasCoordsChanged += (sender, e) =>
            {
                // The coordinates are read from the sender rather than the captured controller; a
                // sender of another type is only traced, and the label keeps its previous text.
                MainController mainCtrl = sender as MainController;
                if (mainCtrl != null)
                {
                    this.uxCoordinates.Text = mainCtrl.CanvasCoords;
                }
                else
                {
                    System.Diagnostics.Trace.TraceError("mainCtrl is not a MainController.");
                }
            };

            // The status-bar buttons get the same drop-downs as the Options submenus, so a unit
            // picked in either place reaches the same handlers, and one set of check marks serves
            // both.
            this.uxLinealUnits.DropDownItemClicked += new ToolStripItemClickedEventHandler(LinealUnitsMenuItem_DropDownItemClicked);
            this.uxRotationUnits.DropDownItemClicked += new ToolStripItemClickedEventHandler(RotationUnitsToolStripMenuItem_DropDownItemClicked);
            // Needs CreateMenus to have run first, since that is where the submenus whose
            // drop-downs are borrowed here are created.
            this.uxLinealUnits.DropDown = this._linearUnitsMenuItem.DropDown;
            this.uxRotationUnits.DropDown = this._rotationUnitsMenuItem.DropDown;
            this.SetUnits(controller.Model);

        }

        /// <summary>
        /// Builds the File, Tunnel, Options and Help menus. Each unit item carries its enum value
        /// in Tag, which SetUnits compares and the unit handlers read back, so any new unit item
        /// needs a Tag of the matching enum type or the CompareTo in SetUnits will throw.
        /// </summary>
        private void CreateMenus()
        {
            var newMenuItem = new ToolStripMenuItem(Tunnel.Main_New, Icons.New.ToBitmap(), new EventHandler(this.newToolStripMenuItem_Click));
            var openMenuItem = new ToolStripMenuItem(Tunnel.Main_Open, Icons.Open.ToBitmap(), new EventHandler(this.openToolStripMenuItem_Click));
            var importProfilesMenuItem = new ToolStripMenuItem(Tunnel.Main_ImportFrom);
            importProfilesMenuItem.Click += new EventHandler(this.importProfilesStripMenuItem_Click);

            var saveMenuItem = new ToolStripMenuItem(Tunnel.Main_Save, Icons.Save.ToBitmap(), new EventHandler(this.saveToolStripMenuItem_Click));
            // Labelled as a LandXml export; its handler exports rather than saving the project
            // file.
            var saveAsMenuItem = new ToolStripMenuItem(Tunnel.Main_ExportToLandXml, Icons.SaveAs.ToBitmap(), new EventHandler(this.saveAsToolStripMenuItem_Click));
            var exitMenuItem = new ToolStripMenuItem(Tunnel.Main_Exit, Icons.Close.ToBitmap(), new EventHandler(this.exitToolStripMenuItem_Click));

            var fileMenu = new ToolStripMenuItem(Tunnel.Main_File);
            fileMenu.DropDownItems.AddRange(new ToolStripItem[]{newMenuItem, openMenuItem, importProfilesMenuItem,
                new ToolStripSeparator(),
                saveMenuItem, saveAsMenuItem,
                new ToolStripSeparator(), 
                exitMenuItem});

            var editorProfilesMenuItem = new ToolStripMenuItem(Tunnel.Main_Profiles, Resources.Icons.Profiles16.ToBitmap(), (e, f) => _Controller.ShowProfilesOverview());
            var editorLayersMenuItem = new ToolStripMenuItem(Tunnel.Main_Layers, Resources.Icons.Layers16.ToBitmap(), (e, f) => _Controller.ShowLayersOverview());
            var editorRotationsMenuItem = new ToolStripMenuItem(Tunnel.Main_Rotations, Resources.Icons.Rotations16.ToBitmap(), (e, f) => _Controller.ShowRotations());

            var dataMenu = new ToolStripMenuItem(Tunnel.Main_Tunnel);
            dataMenu.DropDownItems.AddRange(new ToolStripItem[]{editorProfilesMenuItem, editorLayersMenuItem,
                                                                editorRotationsMenuItem});

            var metersMenuItem = new ToolStripMenuItem(Tunnel.Unit_Meters);
            metersMenuItem.Tag = TunnelModel.LinearUnits.Meter;
            var feetMenuItem = new ToolStripMenuItem(Tunnel.Unit_Feet);
            feetMenuItem.Tag = TunnelModel.LinearUnits.Foot;
            var usFeetMenuItem = new ToolStripMenuItem(Tunnel.Unit_USFeet);
            usFeetMenuItem.Tag = TunnelModel.LinearUnits.USFoot;

            this._linearUnitsMenuItem = new ToolStripMenuItem(Tunnel.Main_LinearUnits);
            this._linearUnitsMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.LinealUnitsMenuItem_DropDownItemClicked);
            this._linearUnitsMenuItem.DropDownItems.AddRange(new ToolStripItem[] { metersMenuItem, feetMenuItem, usFeetMenuItem });

            var percentMenuItem = new ToolStripMenuItem(Tunnel.Main_Percent);
            percentMenuItem.Tag = TunnelModel.AngularUnits.Percent;
            var degreesMenuItem = new ToolStripMenuItem(Tunnel.Main_Degrees);
            degreesMenuItem.Tag = TunnelModel.AngularUnits.Degrees;
            var gonsMenuItem = new ToolStripMenuItem(Tunnel.Unit_Gons);
            gonsMenuItem.Tag = TunnelModel.AngularUnits.Gons;

            this._rotationUnitsMenuItem = new ToolStripMenuItem(Tunnel.Main_RotationUnits);
            this._rotationUnitsMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.RotationUnitsToolStripMenuItem_DropDownItemClicked);
            this._rotationUnitsMenuItem.DropDownItems.AddRange(new ToolStripItem[] { percentMenuItem, degreesMenuItem, gonsMenuItem });

            var optionsMenu = new ToolStripMenuItem(Tunnel.Main_Options);
            optionsMenu.DropDownItems.AddRange(new ToolStripItem[] { this._linearUnitsMenuItem, this._rotationUnitsMenuItem });

            // Opens the same help topic that OnHelpRequested shows.
            var helpMenuItem = new ToolStripMenuItem(Tunnel.Main_Help, Icons.Help.ToBitmap(), (e, f) =>
                System.Windows.Forms.Help.ShowHelp(this, "LGO_Combined.chm", HelpNavigator.Topic, "/D2F/Design_to_Field__Tunnel_Profile_Editor.htm"));
            var aboutMenuItem = new ToolStripMenuItem(Tunnel.Main_About, Icons.About.ToBitmap(), (e, f) =>
            {
                var about = new AboutForm();
                about.ShowDialog(this);
            });

            var helpMenu = new ToolStripMenuItem(Tunnel.Main_Help);
            helpMenu.DropDownItems.AddRange(new ToolStripItem[] { helpMenuItem, aboutMenuItem });

            this.uxMenu.Items.AddRange(new ToolStripItem[] { fileMenu, dataMenu, optionsMenu, helpMenu });
        }

        private void CreateToolsBar()
        {
            var buttons = new System.Collections.Generic.List<ToolStripItem>();

            var profilesButton = new ToolStripButton(Tunnel.Main_Profiles, Resources.Icons.Profiles16.ToBitmap(), (e, f) => _Controller.ShowProfilesOverview());
            profilesButton.ToolTipText = Tunnel.ProfilesOverview;
            buttons.Add(profilesButton);

            var layersButton = new ToolStripButton(Tunnel.Main_Layers, Resources.Icons.Layers16.ToBitmap(), (e, f) => _Controller.ShowLayersOverview());
            layersButton.ToolTipText = Tunnel.LayersOverview;
            buttons.Add(layersButton);

            var rotationsButton = new ToolStripButton(Tunnel.Main_Rotations, Resources.Icons.Rotations16.ToBitmap(), (e, f) => _Controller.ShowRotations());
            rotationsButton.ToolTipText = Tunnel.RotationsOverview;
            buttons.Add(rotationsButton);

            // Inserting from the last button to the first at index 0 keeps list order: with three
            // buttons they land at 0, 1 and 2, and the separator at index 3 (buttons.Count) sits
            // between them and the zoom items that follow.
            for (int i = buttons.Count - 1; i >= 0; i--)
            {
                this.uxZoomToolStrip.Items.Insert(0, buttons[i]);
            }
            this.uxZoomToolStrip.Items.Insert(buttons.Count, new ToolStripSeparator());


        }

        private void Localizate()
        {
            this.Text = Tunnel.AppName;

            // Indexes 0 to 2 are the zoom strip's own items only while no buttons have been
            // inserted ahead of them.
            this.uxZoomToolStrip.SetItemText(0, D2F.Common.TtZoomIn);
            this.uxZoomToolStrip.SetItemText(1, D2F.Common.TtZoomOut); ;
            this.uxZoomToolStrip.SetItemText(2, D2F.Common.TtZoomAll);

            this.uxRotationUnits.ToolTipText = Tunnel.Main_RotationUnits;
            this.uxLinealUnits.ToolTipText = Tunnel.Main_LinearUnits;
        }


        #region Menu

        /// <summary>
        /// Crea un nuevo proyecto y cierra el abierto
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unsaved changes bring up a Yes/No/Cancel prompt: No discards the changes and goes on
            // to New, Yes saves first, and Cancel or closing the box returns without doing
            // anything.
            if( _Controller.Model.IsModified )
            {
                DialogResult closeFile = MessageBox.Show(Tunnel.MsgSaveDatas, Tunnel.AppName, MessageBoxButtons.YesNoCancel);
                switch( closeFile )
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        this.saveToolStripMenuItem_Click(null,null);
                        // An empty FileName after saving means the save dialog was cancelled, so
                        // New is skipped and the changes are kept.
                        if (string.IsNullOrEmpty(_Controller.Model.FileName)) { return; }
                        break;
                    default:
                        //canceled
                        return;
                }
            }
            _Controller.New();
        }

        /// <summary>
        /// Abrie un proyecto existente guardado en alguna ruta
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using( var dialog = new System.Windows.Forms.OpenFileDialog() )
            {
                dialog.CheckFileExists = true;
                dialog.DefaultExt = "tpe";
                dialog.Filter = string.Format("{0} (*.{1})|*.{1}", Tunnel.AppName, "tpe");
                dialog.Multiselect = false;
                dialog.Title = Tunnel.Main_DlgOpenFile;
                // The dialog result is not read; an empty FileName is what marks a cancelled
                // dialog.
                dialog.ShowDialog();
                if( !string.IsNullOrEmpty(dialog.FileName) )
                {
                    // Reuses the New handler for its save prompt; if the model still reports
                    // changes afterwards, for example after Cancel or a cancelled save, the file
                    // is not opened.
                    this.newToolStripMenuItem_Click(null, null);
                    if (_Controller.Model.IsModified) { return; }
                    _Controller.Open(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Importa des de Landxml
        /// </summary>
        private void importProfilesStripMenuItem_Click(object sender, EventArgs e)
        {

            using (var dialog = new OpenFileDialog())
            {
                dialog.CheckFileExists = true;
                dialog.DefaultExt = "xml";
                dialog.Filter = "LandXml (*.xml)|*.xml|[X Y Radius] ASCII file (*.txt)|*.txt|Inroads ASCII file (*.txt)|*.txt";
                // FilterIndex is 1-based and comes from the ImportIndex setting. Filters 1 and 2
                // both use ImportProfiles, filter 3 uses ImportProfilesInroads, and any other
                // index imports nothing.
                dialog.FilterIndex = Properties.Settings.Default.ImportIndex;
                dialog.Multiselect = false;
                dialog.Title = Tunnel.Main_DlgImportProfiles;

                dialog.ShowDialog();

                // Stored as a byte even when the dialog was cancelled, so the last filter shown is
                // offered again next time.
                Properties.Settings.Default.ImportIndex = (byte)dialog.FilterIndex;

                if (string.IsNullOrEmpty(dialog.FileName)) { return; }

                switch (dialog.FilterIndex)
                {
                    case 1:
                    case 2:
                        this._Controller.ImportProfiles(dialog.FileName);
                        break;
                    case 3:
                        this._Controller.ImportProfilesInroads(dialog.FileName);
                        break;
                    
                }
            }
        }

        /// <summary>
        /// Guarda el proyecto abierto en la ruta del proyecto.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no file name yet, asks for one; cancelling returns without saving and leaves
            // FileName empty, which the New and closing prompts read as a cancelled save.
            if (string.IsNullOrEmpty(this._Controller.Model.FileName))
            {
                using (var dialog = new SaveFileDialog())
                {
                    dialog.DefaultExt = "tpe";
                    dialog.Filter = string.Format("{0} (*.{1})|*.{1}", Tunnel.AppName, "tpe");
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    // The name is set on the model before Save, which takes no path argument.
                    this._Controller.Model.FileName = dialog.FileName;
                }
            }
            this._Controller.Save();
        }

        /// <summary>
        /// Guarda el proyecto abierto en otra ruta.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only Control on its own selects the folder export; the comparison is exact, so
            // Ctrl+Shift, for example, falls through to the LandXml export.
            if (Control.ModifierKeys == Keys.Control)
            {
                //Export to PPS_RH
                using (var dialog = new FolderBrowserDialog())
                {
                    dialog.Description = "Select the folder where the files PPS-RH3 will be saved.";
                    if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog(this))
                    {
                        this._Controller.ExportToPPS_RH(dialog.SelectedPath);
                    }
                }
            }
            else {
                //Export to LandXml
                using (var dialog = new SaveFileDialog())
                {
                    dialog.DefaultExt = "xml";
                    dialog.Filter = "LandXml (*.xml)|*.xml";
                    dialog.Title = Tunnel.Main_DlgSaveFileAs;

                    if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
                    {
                        this._Controller.ExportToLandXml(dialog.FileName);
                    }
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
           _Controller.Exit();
        }

        #endregion


        #region Options

        private ToolStripMenuItem _linearUnitsMenuItem;
        private ToolStripMenuItem _rotationUnitsMenuItem;

        /// <summary>
        /// Checks the item whose Tag equals the model's unit, unchecks the rest and copies the
        /// checked item's text to the matching status-bar button. If no Tag matches, every item
        /// ends up unchecked and the button keeps its previous text.
        /// </summary>
        public void SetUnits(TunnelModel model)
        {
            if (this._linearUnitsMenuItem.DropDown != null)
            {
                var modelUnits = model.LinearUnit;
                foreach (var item in this._linearUnitsMenuItem.DropDownItems)
                {

                    if (modelUnits.CompareTo(((System.Windows.Forms.ToolStripMenuItem)item).Tag) == 0)
                    {
                        ((System.Windows.Forms.ToolStripMenuItem)item).Checked = true;
                        this.uxLinealUnits.Text = ((System.Windows.Forms.ToolStripMenuItem)item).Text;
                    }
                    else
                    {
                        ((System.Windows.Forms.ToolStripMenuItem)item).Checked = false;
                    }
                }
            }
            
            if (this._rotationUnitsMenuItem.DropDown != null)
            {
                var modelUnit = model.RotationUnit;
                foreach (var item in this._rotationUnitsMenuItem.DropDownItems)
                {

                    if (modelUnit.CompareTo(((System.Windows.Forms.ToolStripMenuItem)item).Tag) == 0)
                    {
                        ((System.Windows.Forms.ToolStripMenuItem)item).Checked = true;
                        this.uxRotationUnits.Text = ((System.Windows.Forms.ToolStripMenuItem)item).Text;
                    }
                    else
                    {
                        ((System.Windows.Forms.ToolStripMenuItem)item).Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// The status button shares its drop-down with the Options submenu, so disabling these
        /// items also disables them in the Options menu. The button then gets an empty drop-down
        /// with no arrow, so it only shows the current unit.
        /// </summary>
        public void FrozenLinearUnit()
        {
            foreach (var item in this.uxLinealUnits.DropDownItems)
            {
                ((System.Windows.Forms.ToolStripMenuItem)item).Enabled = false;
            }
            // An empty drop-down, as .NET gives after null (Mono's setter does not take null).
            this.uxLinealUnits.DropDown = new ToolStripDropDown();
            this.uxLinealUnits.ShowDropDownArrow = false;
        }

        /// <summary>
        /// Only an item tagged with a LinearUnits value changes the model; the type test ignores
        /// any other item clicked in the shared drop-down.
        /// </summary>
        private void LinealUnitsMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is TunnelModel.LinearUnits)
            {
                this._Controller.Model.LinearUnit = (TunnelModel.LinearUnits)e.ClickedItem.Tag;
            }
        }

        private void RotationUnitsToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is TunnelModel.AngularUnits)
            {
                this._Controller.Model.RotationUnit = (TunnelModel.AngularUnits)e.ClickedItem.Tag;

                // Unlike the linear unit, the angular choice is also written to the AngularUnit
                // setting, as its integer value.
                Properties.Settings.Default.AngularUnit = (int)this._Controller.Model.RotationUnit;
            }
        }

        #endregion

        #region Help

        /// <summary>
        /// Muestra una ventana con información del programa
        /// </summary>
        private void AboutMenu_Click(object sender, EventArgs e)
        {
            var about = new AboutForm();
            about.ShowDialog(this);
        }

        #endregion

        #region Events

        /// <summary>
        /// Registra el evento que se disparan cuando el programa se cierra
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {

            if (_Controller.Model.IsModified)
            {
                var message = string.Empty;
                // When the model has a file name the prompt names that file; otherwise the general
                // save message is shown.
                if (this._Controller.Model.FileName != string.Empty)
                {
                    message = string.Format(Tunnel.MsgSaveChangesToFile, this._Controller.Model.FileName);
                }
                else
                {
                    message = Tunnel.MsgSaveDatas;
                }

                // Yes saves and then lets the close continue unless no file was chosen; No closes
                // without saving.
                switch (MessageBox.Show(message, Tunnel.AppName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        this.saveToolStripMenuItem_Click(null, null);
                        // An empty name after the save attempt means the save dialog was
                        // cancelled, so the window stays open with its changes.
                        if (string.IsNullOrEmpty(this._Controller.Model.FileName)) { e.Cancel = true; }
                        break;
                    default:
                        //save canceked, cant exit
                        e.Cancel = true;
                        break;
                }
            }

            // Runs after e.Cancel has been decided, so base Closing handlers see the final choice.
            base.OnClosing(e);
        }

        /// <summary>
        /// Shows the same help topic as the Help menu and marks the request handled so it goes no
        /// further.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            System.Windows.Forms.Help.ShowHelp(this, "LGO_Combined.chm", HelpNavigator.Topic, "/D2F/Design_to_Field__Tunnel_Profile_Editor.htm");
            hevent.Handled = true;
        }

        #endregion

    }
}
