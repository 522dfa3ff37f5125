/*
 * A dialog that edits a GraphicalSetting handed to the constructor, together with the shared
 * UnitConfig values for angle, slope and decimal places. The constructor builds the controls, sets
 * their texts and binds the unit combo boxes, and OnLoad then copies the setting's visibility
 * flags and the current UnitConfig into the controls. Ticking a check box or switching tabs
 * redraws a sample point, alignment or parcel on that tab, using a throwaway GraphicalSetting
 * filled from the current check boxes. On OK the check boxes are written into the stored setting,
 * and UnitConfig is updated and saved only when a unit value differs.
 */
namespace Viewer.DrawControl
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using ZENLARIX;
    using ZENLARIX.Forms;
    using ZENLARIX.Geometry;
    using ZENLARIX.LandXml;
    using static ZENLARIX.Units;

    using D2F;
    public class GraphicalSettingDlg : Form
    {
        private TabPage tabPoints;
        private Button btnOK;
        private Button btnCancel;
        private TabPage tabGeneral;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;
        private CheckBox chkPntHeight;
        private CheckBox chkPntCode;
        private CheckBox chkPntName;
        private CheckBox chkGenScale;
        private CheckBox chkPntDesc;
        private TabControl tabControl;
        private TabPage tabAlignments;
        private CheckBox chkAlgStart;
        private CheckBox chkAlgName;
        private TabPage tabAreas;
        private CheckBox chkAreaName;
        private CheckBox chkAlgChText;
        private GroupBox grpUnits;
        private ComboBox uxUnitAngle;
        private Label lblUnitAngle;
        private ComboBox uxUnitSlope;
        private Label lblUnitSlope;
        private NumericUpDown uxDecimalPlacesAngular;
        private Label lblDecimalPlacesAngular;
        private NumericUpDown uxDecimalPlacesLinear;
        private Label lblDecimalPlacesLinear;
        private ComboBox uxUnitLinear;
        private Label lblUnitLinear;
        /// <summary>
        /// The setting given to the public constructor; OnLoad reads it to fill the check boxes and
        /// btnOK_Click overwrites its flags, while the preview methods never touch it.
        /// </summary>
        private GraphicalSetting m_Properties;

        /// <summary>
        /// Builds no controls, so every control field stays null; only the public constructor
        /// creates the UI.
        /// </summary>
        protected GraphicalSettingDlg()
        {
            //
            // Required for Windows Form Designer support
            //
        }

        public GraphicalSettingDlg(GraphicalSetting prop)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Must follow InitializeComponent, because it writes to the control fields and binds
            // the combo box data sources.
            Localizate();

            // Only stored here; the controls reflect it once OnLoad runs.
            m_Properties = prop;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


		#region Localization

        /// <summary>
        /// Assigns the resource texts and binds each unit combo box to a NamedObject list, with
        /// ValueMember "Object" so SelectedValue yields the enum value and DisplayMember "Name"
        /// shows the text.
        /// </summary>
        public void Localizate()
        {
			Text			= Viewer.FrmGraSetting;

			this.btnOK.Text		        = Common.BtnOK;
			this.btnCancel.Text	        = Common.BtnCancel;

			this.tabGeneral.Text		= Viewer.FrmGraSettingGeneral;
			this.tabPoints.Text			= Viewer.FrmGraSettingPoints;
			this.tabAlignments.Text		= Viewer.FrmGraSettingAlignments;
			this.tabAreas.Text			= Viewer.FrmGraSettingAreas;

			this.chkGenScale.Text		= Viewer.FrmGraSettingChkScale;
			this.chkPntName.Text		= Viewer.FrmGraSettingChkPointName;
			this.chkPntCode.Text		= Viewer.FrmGraSettingChkPointCode;
			this.chkPntDesc.Text		= Viewer.FrmGraSettingChkPointDescription;
			this.chkPntHeight.Text		= Viewer.FrmGraSettingChkPointHeight;
			this.chkAlgName.Text		= Viewer.FrmGraSettingChkAlgName;
			this.chkAlgStart.Text		= Viewer.FrmGraSettingChkAlgStart;
			this.chkAlgChText.Text		= Viewer.FrmGraSettingChkChainage;
			this.chkAreaName.Text		= Viewer.FrmGraSettingChkAreaName;

            grpUnits.Text = Viewer.FrmGraSettingUnits;

            lblUnitLinear.Text = Viewer.FrmGraSettingUnitLinear;
            // Each linear entry's label is the localized name followed by Units.GetString of the
            // unit in square brackets; the combo box is disabled in the designer and btnOK_Click
            // never reads it.
            List<NamedObject<LinearUnit>> linearUnits = new List<NamedObject<LinearUnit>>(4);
            linearUnits.Add(new NamedObject<LinearUnit>(LinearUnit.Meter, string.Format("{0} [{1}]", Viewer.FrmGraSettingUnitMeters, Units.GetString(LinearUnit.Meter))));
            linearUnits.Add(new NamedObject<LinearUnit>(LinearUnit.USSurveyFoot, string.Format("{0} [{1}]", Viewer.FrmGraSettingUnitUSFeet, Units.GetString(LinearUnit.USSurveyFoot))));
            linearUnits.Add(new NamedObject<LinearUnit>(LinearUnit.Foot, string.Format("{0} [{1}]", Viewer.FrmGraSettingUnitFeet, Units.GetString(LinearUnit.Foot))));
            uxUnitLinear.DataSource = linearUnits;
            uxUnitLinear.ValueMember = "Object";
            uxUnitLinear.DisplayMember = "Name";

            lblDecimalPlacesLinear.Text = Viewer.FrmGraSettingDecimalPlaces;

            lblUnitAngle.Text = Viewer.FrmGraSettingUnitAngular;
            // The list order is the drop-down order; Mil is not offered here even though
            // uxUnitAngle_SelectedIndexChanged has a case for it.
            List<NamedObject<AngularUnit>> angularUnits= new List<NamedObject<AngularUnit>>(4);
            angularUnits.Add(new NamedObject<AngularUnit>(AngularUnit.Gon, Viewer.FrmGraSettingUnitGon));
            angularUnits.Add(new NamedObject<AngularUnit>(AngularUnit.DegreeMinSec, Viewer.FrmGraSettingUnitDMS));
            angularUnits.Add(new NamedObject<AngularUnit>(AngularUnit.DegreeDecimal, Viewer.FrmGraSettingUnitDeg));
            angularUnits.Add(new NamedObject<AngularUnit>(AngularUnit.Rad, Viewer.FrmGraSettingUnitRad));
            uxUnitAngle.DataSource = angularUnits;
            uxUnitAngle.ValueMember = "Object";
            uxUnitAngle.DisplayMember = "Name";

            lblDecimalPlacesAngular.Text = Viewer.FrmGraSettingDecimalPlaces;

            lblUnitSlope.Text = Viewer.FrmGraSettingSlope;
            // Typed as NamedObject of Enum, so SelectedValue is a boxed GradeFormat that
            // btnOK_Click casts back.
            List<NamedObject<Enum>> slopeUnits = new List<NamedObject<Enum>>(4);
            slopeUnits.Add(new NamedObject<Enum>(GradeFormat.RatioHV, Viewer.FrmGraSettingSlopeHV));
            slopeUnits.Add(new NamedObject<Enum>(GradeFormat.RatioVH, Viewer.FrmGraSettingSlopeVH));
            slopeUnits.Add(new NamedObject<Enum>(GradeFormat.PercentVH, Viewer.FrmGraSettingSlopePeercent));
            slopeUnits.Add(new NamedObject<Enum>(GradeFormat.Elevation, Viewer.FrmGraSettingSlopeElevation));
            uxUnitSlope.DataSource = slopeUnits;
            uxUnitSlope.ValueMember = "Object";
            uxUnitSlope.DisplayMember = "Name";
        }

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.grpUnits = new System.Windows.Forms.GroupBox();
            this.uxDecimalPlacesLinear = new System.Windows.Forms.NumericUpDown();
            this.lblDecimalPlacesLinear = new System.Windows.Forms.Label();
            this.uxUnitLinear = new System.Windows.Forms.ComboBox();
            this.lblUnitLinear = new System.Windows.Forms.Label();
            this.uxDecimalPlacesAngular = new System.Windows.Forms.NumericUpDown();
            this.lblDecimalPlacesAngular = new System.Windows.Forms.Label();
            this.uxUnitSlope = new System.Windows.Forms.ComboBox();
            this.lblUnitSlope = new System.Windows.Forms.Label();
            this.uxUnitAngle = new System.Windows.Forms.ComboBox();
            this.lblUnitAngle = new System.Windows.Forms.Label();
            this.chkGenScale = new System.Windows.Forms.CheckBox();
            this.tabPoints = new System.Windows.Forms.TabPage();
            this.chkPntDesc = new System.Windows.Forms.CheckBox();
            this.chkPntHeight = new System.Windows.Forms.CheckBox();
            this.chkPntCode = new System.Windows.Forms.CheckBox();
            this.chkPntName = new System.Windows.Forms.CheckBox();
            this.tabAlignments = new System.Windows.Forms.TabPage();
            this.chkAlgChText = new System.Windows.Forms.CheckBox();
            this.chkAlgName = new System.Windows.Forms.CheckBox();
            this.chkAlgStart = new System.Windows.Forms.CheckBox();
            this.tabAreas = new System.Windows.Forms.TabPage();
            this.chkAreaName = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.grpUnits.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDecimalPlacesLinear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDecimalPlacesAngular)).BeginInit();
            this.tabPoints.SuspendLayout();
            this.tabAlignments.SuspendLayout();
            this.tabAreas.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabGeneral);
            this.tabControl.Controls.Add(this.tabPoints);
            this.tabControl.Controls.Add(this.tabAlignments);
            this.tabControl.Controls.Add(this.tabAreas);
            this.tabControl.Location = new System.Drawing.Point(8, 8);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(418, 199);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += tabControl_SelectedIndexChange;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.grpUnits);
            this.tabGeneral.Controls.Add(this.chkGenScale);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(410, 173);
            this.tabGeneral.TabIndex = 1;
            this.tabGeneral.Text = "General";
            // 
            // grpUnits
            // 
            this.grpUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpUnits.Controls.Add(this.uxDecimalPlacesLinear);
            this.grpUnits.Controls.Add(this.lblDecimalPlacesLinear);
            this.grpUnits.Controls.Add(this.uxUnitLinear);
            this.grpUnits.Controls.Add(this.lblUnitLinear);
            this.grpUnits.Controls.Add(this.uxDecimalPlacesAngular);
            this.grpUnits.Controls.Add(this.lblDecimalPlacesAngular);
            this.grpUnits.Controls.Add(this.uxUnitSlope);
            this.grpUnits.Controls.Add(this.lblUnitSlope);
            this.grpUnits.Controls.Add(this.uxUnitAngle);
            this.grpUnits.Controls.Add(this.lblUnitAngle);
            this.grpUnits.Location = new System.Drawing.Point(3, 65);
            this.grpUnits.Name = "grpUnits";
            this.grpUnits.Size = new System.Drawing.Size(404, 103);
            this.grpUnits.TabIndex = 3;
            this.grpUnits.TabStop = false;
            this.grpUnits.Text = "Units";
            // 
            // uxDecimalPlacesLinear
            // 
            this.uxDecimalPlacesLinear.Location = new System.Drawing.Point(360, 19);
            this.uxDecimalPlacesLinear.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.uxDecimalPlacesLinear.Name = "uxDecimalPlacesLinear";
            this.uxDecimalPlacesLinear.Size = new System.Drawing.Size(36, 20);
            this.uxDecimalPlacesLinear.TabIndex = 12;
            // 
            // lblDecimalPlacesLinear
            // 
            this.lblDecimalPlacesLinear.AutoSize = true;
            this.lblDecimalPlacesLinear.Location = new System.Drawing.Point(256, 22);
            this.lblDecimalPlacesLinear.Name = "lblDecimalPlacesLinear";
            this.lblDecimalPlacesLinear.Size = new System.Drawing.Size(82, 13);
            this.lblDecimalPlacesLinear.TabIndex = 11;
            this.lblDecimalPlacesLinear.Text = "Decimal places:";
            // 
            // uxUnitLinear
            // 
            this.uxUnitLinear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxUnitLinear.Enabled = false;
            this.uxUnitLinear.FormattingEnabled = true;
            this.uxUnitLinear.Location = new System.Drawing.Point(88, 19);
            this.uxUnitLinear.Name = "uxUnitLinear";
            this.uxUnitLinear.Size = new System.Drawing.Size(150, 21);
            this.uxUnitLinear.TabIndex = 10;
            // 
            // lblUnitLinear
            // 
            this.lblUnitLinear.AutoSize = true;
            this.lblUnitLinear.Location = new System.Drawing.Point(5, 22);
            this.lblUnitLinear.Name = "lblUnitLinear";
            this.lblUnitLinear.Size = new System.Drawing.Size(39, 13);
            this.lblUnitLinear.TabIndex = 9;
            this.lblUnitLinear.Text = "Linear:";
            // 
            // uxDecimalPlacesAngular
            // 
            this.uxDecimalPlacesAngular.Location = new System.Drawing.Point(360, 46);
            this.uxDecimalPlacesAngular.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.uxDecimalPlacesAngular.Name = "uxDecimalPlacesAngular";
            this.uxDecimalPlacesAngular.Size = new System.Drawing.Size(36, 20);
            this.uxDecimalPlacesAngular.TabIndex = 8;
            // 
            // lblDecimalPlacesAngular
            // 
            this.lblDecimalPlacesAngular.AutoSize = true;
            this.lblDecimalPlacesAngular.Location = new System.Drawing.Point(256, 49);
            this.lblDecimalPlacesAngular.Name = "lblDecimalPlacesAngular";
            this.lblDecimalPlacesAngular.Size = new System.Drawing.Size(82, 13);
            this.lblDecimalPlacesAngular.TabIndex = 7;
            this.lblDecimalPlacesAngular.Text = "Decimal places:";
            // 
            // uxUnitSlope
            // 
            this.uxUnitSlope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxUnitSlope.FormattingEnabled = true;
            this.uxUnitSlope.Location = new System.Drawing.Point(88, 73);
            this.uxUnitSlope.Name = "uxUnitSlope";
            this.uxUnitSlope.Size = new System.Drawing.Size(150, 21);
            this.uxUnitSlope.TabIndex = 6;
            // 
            // lblUnitSlope
            // 
            this.lblUnitSlope.AutoSize = true;
            this.lblUnitSlope.Location = new System.Drawing.Point(5, 76);
            this.lblUnitSlope.Name = "lblUnitSlope";
            this.lblUnitSlope.Size = new System.Drawing.Size(37, 13);
            this.lblUnitSlope.TabIndex = 5;
            this.lblUnitSlope.Text = "Slope:";
            // 
            // uxUnitAngle
            // 
            this.uxUnitAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.uxUnitAngle.FormattingEnabled = true;
            this.uxUnitAngle.Location = new System.Drawing.Point(88, 46);
            this.uxUnitAngle.Name = "uxUnitAngle";
            this.uxUnitAngle.Size = new System.Drawing.Size(150, 21);
            this.uxUnitAngle.TabIndex = 4;
            this.uxUnitAngle.SelectedIndexChanged += new System.EventHandler(this.uxUnitAngle_SelectedIndexChanged);
            // 
            // lblUnitAngle
            // 
            this.lblUnitAngle.AutoSize = true;
            this.lblUnitAngle.Location = new System.Drawing.Point(5, 49);
            this.lblUnitAngle.Name = "lblUnitAngle";
            this.lblUnitAngle.Size = new System.Drawing.Size(46, 13);
            this.lblUnitAngle.TabIndex = 3;
            this.lblUnitAngle.Text = "Angular:";
            // 
            // chkGenScale
            // 
            this.chkGenScale.Location = new System.Drawing.Point(16, 24);
            this.chkGenScale.Name = "chkGenScale";
            this.chkGenScale.Size = new System.Drawing.Size(144, 16);
            this.chkGenScale.TabIndex = 0;
            this.chkGenScale.Text = "Scale";
            // 
            // tabPoints
            // 
            this.tabPoints.Controls.Add(this.chkPntDesc);
            this.tabPoints.Controls.Add(this.chkPntHeight);
            this.tabPoints.Controls.Add(this.chkPntCode);
            this.tabPoints.Controls.Add(this.chkPntName);
            this.tabPoints.Location = new System.Drawing.Point(4, 22);
            this.tabPoints.Name = "tabPoints";
            this.tabPoints.Size = new System.Drawing.Size(410, 173);
            this.tabPoints.TabIndex = 0;
            this.tabPoints.Text = "Points";
            // 
            // chkPntDesc
            // 
            this.chkPntDesc.Location = new System.Drawing.Point(16, 120);
            this.chkPntDesc.Name = "chkPntDesc";
            this.chkPntDesc.Size = new System.Drawing.Size(168, 16);
            this.chkPntDesc.TabIndex = 3;
            this.chkPntDesc.Text = "Description";
            this.chkPntDesc.CheckedChanged += new System.EventHandler(PointCheckedChanged);
            // 
            // chkPntHeight
            // 
            this.chkPntHeight.Location = new System.Drawing.Point(16, 88);
            this.chkPntHeight.Name = "chkPntHeight";
            this.chkPntHeight.Size = new System.Drawing.Size(168, 16);
            this.chkPntHeight.TabIndex = 2;
            this.chkPntHeight.Text = "Height";
            this.chkPntHeight.CheckedChanged += new System.EventHandler(PointCheckedChanged);
            // 
            // chkPntCode
            // 
            this.chkPntCode.Location = new System.Drawing.Point(16, 56);
            this.chkPntCode.Name = "chkPntCode";
            this.chkPntCode.Size = new System.Drawing.Size(168, 16);
            this.chkPntCode.TabIndex = 1;
            this.chkPntCode.Text = "Code";
            this.chkPntCode.CheckedChanged += new System.EventHandler(PointCheckedChanged);
            // 
            // chkPntName
            // 
            this.chkPntName.Location = new System.Drawing.Point(16, 24);
            this.chkPntName.Name = "chkPntName";
            this.chkPntName.Size = new System.Drawing.Size(168, 16);
            this.chkPntName.TabIndex = 0;
            this.chkPntName.Text = "Name";
            this.chkPntName.CheckedChanged += new System.EventHandler(PointCheckedChanged);
            // 
            // tabAlignments
            // 
            this.tabAlignments.Controls.Add(this.chkAlgChText);
            this.tabAlignments.Controls.Add(this.chkAlgName);
            this.tabAlignments.Controls.Add(this.chkAlgStart);
            this.tabAlignments.Location = new System.Drawing.Point(4, 22);
            this.tabAlignments.Name = "tabAlignments";
            this.tabAlignments.Size = new System.Drawing.Size(410, 173);
            this.tabAlignments.TabIndex = 2;
            this.tabAlignments.Text = "Alignments";
            // 
            // chkAlgChText
            // 
            this.chkAlgChText.Location = new System.Drawing.Point(16, 88);
            this.chkAlgChText.Name = "chkAlgChText";
            this.chkAlgChText.Size = new System.Drawing.Size(168, 16);
            this.chkAlgChText.TabIndex = 2;
            this.chkAlgChText.Text = "Chainage text";
            this.chkAlgChText.CheckedChanged += new System.EventHandler(AlignmentCheckedChanged);
            // 
            // chkAlgName
            // 
            this.chkAlgName.Location = new System.Drawing.Point(16, 24);
            this.chkAlgName.Name = "chkAlgName";
            this.chkAlgName.Size = new System.Drawing.Size(168, 16);
            this.chkAlgName.TabIndex = 1;
            this.chkAlgName.Text = "Name";
            this.chkAlgName.CheckedChanged += new System.EventHandler(AlignmentCheckedChanged);
            // 
            // chkAlgStart
            // 
            this.chkAlgStart.Location = new System.Drawing.Point(16, 56);
            this.chkAlgStart.Name = "chkAlgStart";
            this.chkAlgStart.Size = new System.Drawing.Size(168, 16);
            this.chkAlgStart.TabIndex = 0;
            this.chkAlgStart.Text = "Start element";
            this.chkAlgStart.CheckedChanged += new System.EventHandler(AlignmentCheckedChanged);
            // 
            // tabAreas
            // 
            this.tabAreas.Controls.Add(this.chkAreaName);
            this.tabAreas.Location = new System.Drawing.Point(4, 22);
            this.tabAreas.Name = "tabAreas";
            this.tabAreas.Size = new System.Drawing.Size(410, 173);
            this.tabAreas.TabIndex = 3;
            this.tabAreas.Text = "Areas";
            // 
            // chkAreaName
            // 
            this.chkAreaName.Location = new System.Drawing.Point(16, 24);
            this.chkAreaName.Name = "chkAreaName";
            this.chkAreaName.Size = new System.Drawing.Size(168, 16);
            this.chkAreaName.TabIndex = 1;
            this.chkAreaName.Text = "Name";
            this.chkAreaName.CheckedChanged += new System.EventHandler(AreaCheckedChaged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(266, 215);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(346, 215);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // GraphicalSettingDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(437, 246);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphicalSettingDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Graphical settings";
            this.tabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.grpUnits.ResumeLayout(false);
            this.grpUnits.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uxDecimalPlacesLinear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uxDecimalPlacesAngular)).EndInit();
            this.tabPoints.ResumeLayout(false);
            this.tabAlignments.ResumeLayout(false);
            this.tabAreas.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        protected override void OnLoad(EventArgs e)
        {
            // In this mode the General and Areas pages are removed, which also hides the unit
            // controls, although they are still filled below and still read on OK.
            if (Program.App.IsFlexOffice)
            {
                tabControl.Controls.Remove(tabGeneral);
                tabControl.Controls.Remove(tabAreas);
            }

            // Setting the check boxes raises their CheckedChanged handlers, so preview drawing can
            // already happen during load.
            UpdateControls(m_Properties);

            // Only these three units exist in the linear list; any other configured unit leaves
            // the combo box on whatever item the binding selected.
            if (UnitConfig.DistanceUnit.LinearUnit == LinearUnit.Meter ||
                UnitConfig.DistanceUnit.LinearUnit == LinearUnit.USSurveyFoot ||
                UnitConfig.DistanceUnit.LinearUnit == LinearUnit.Foot)
            {
                uxUnitLinear.SelectedValue = UnitConfig.DistanceUnit.LinearUnit;
            }
            // NumericUpDown throws if Value lies outside Minimum..Maximum, and the designer sets
            // Maximum to 6, so the configured decimal places must be 0 to 6.
            uxDecimalPlacesLinear.Value = UnitConfig.DistanceUnit.DecimalPlaces;

            // Changing the selection fires uxUnitAngle_SelectedIndexChanged, which overwrites the
            // angular decimal places with that unit's default; the stored value is therefore
            // assigned on the next line, after it.
            uxUnitAngle.SelectedValue = UnitConfig.HzAngleUnit.AngularUnit;
            uxDecimalPlacesAngular.Value = UnitConfig.HzAngleUnit.DecimalPlaces;

            uxUnitSlope.SelectedValue = UnitConfig.GradeFormat.Format;

            base.OnLoad(e);
        }

		protected override void OnHelpRequested(HelpEventArgs hlpevent)
		{
            Help.ShowHelp(this, Program.App.HelpFile, HelpNavigator.Topic, @"/D2F/Design_to_Field__Graphical_Settings.htm");
            hlpevent.Handled = true;
		}

        private void PointCheckedChanged(object sender, EventArgs e)
        {
            DrawPointExample();
        }

        private void AlignmentCheckedChanged(object sender, EventArgs e)
        {
            DrawAlignmentExample();
        }

        private void AreaCheckedChaged(object sender, EventArgs e)
        {
            DrawAreaExample();
        }

        /// <summary>
        /// A check box is ticked when its bit is set in the matching Visibility mask; for example a
        /// point mask of Name|Height ticks only Name and Height. Point flags come from
        /// DrawPropertyPoint, area and alignment flags from DrawPropertySegment.
        /// </summary>
        private void UpdateControls(GraphicalSetting prop)
        {
            chkGenScale.Checked = prop.ShowScale;
            chkPntName.Checked =
                ((prop.XmlDrawProperties.XmlCgPoint.Visibility &
                DrawPropertyPoint.VisibilityFlags.Name) ==
                DrawPropertyPoint.VisibilityFlags.Name);
            chkPntCode.Checked =
                ((prop.XmlDrawProperties.XmlCgPoint.Visibility &
                DrawPropertyPoint.VisibilityFlags.Code) ==
                DrawPropertyPoint.VisibilityFlags.Code);
            chkPntHeight.Checked =
                ((prop.XmlDrawProperties.XmlCgPoint.Visibility &
                DrawPropertyPoint.VisibilityFlags.Height) ==
                DrawPropertyPoint.VisibilityFlags.Height);
            chkPntDesc.Checked =
                ((prop.XmlDrawProperties.XmlCgPoint.Visibility &
                DrawPropertyPoint.VisibilityFlags.Desc) ==
                DrawPropertyPoint.VisibilityFlags.Desc);

            chkAreaName.Checked =
                ((prop.XmlDrawProperties.XmlParcel.Visibility &
                DrawPropertySegment.VisibilityFlags.Name) ==
                DrawPropertySegment.VisibilityFlags.Name);

            chkAlgName.Checked =
                ((prop.XmlDrawProperties.XmlAlignment.Visibility &
                DrawPropertySegment.VisibilityFlags.Name) ==
                DrawPropertySegment.VisibilityFlags.Name);
            chkAlgStart.Checked =
                ((prop.XmlDrawProperties.XmlAlignment.Visibility &
                DrawPropertySegment.VisibilityFlags.StartSymbol) ==
                DrawPropertySegment.VisibilityFlags.StartSymbol);
            chkAlgChText.Checked =
                ((prop.XmlDrawProperties.XmlAlignment.Visibility &
                DrawPropertySegment.VisibilityFlags.Sta) ==
                DrawPropertySegment.VisibilityFlags.Sta);
        }

        /// <summary>
        /// Rebuilds each Visibility mask from zero and ORs in one flag per ticked box, so any bit
        /// without a check box is cleared; Name and Desc ticked gives Name|Desc. Used both for the
        /// stored setting on OK and for each throwaway preview setting.
        /// </summary>
        private void UpdateProperties(ref GraphicalSetting prop)
        {
            prop.ShowScale = chkGenScale.Checked;

            // The reset is what makes an unticked box clear its flag; without it, OR could only
            // add bits.
            prop.XmlDrawProperties.XmlCgPoint.Visibility = 0;
            if (chkPntName.Checked)
            {
                prop.XmlDrawProperties.XmlCgPoint.Visibility |=
                    DrawPropertyPoint.VisibilityFlags.Name;
            }
            if (chkPntCode.Checked)
            {
                prop.XmlDrawProperties.XmlCgPoint.Visibility |=
                    DrawPropertyPoint.VisibilityFlags.Code;
            }
            if (chkPntHeight.Checked)
            {
                prop.XmlDrawProperties.XmlCgPoint.Visibility |=
                    DrawPropertyPoint.VisibilityFlags.Height;
            }
            if (chkPntDesc.Checked)
            {
                prop.XmlDrawProperties.XmlCgPoint.Visibility |=
                    DrawPropertyPoint.VisibilityFlags.Desc;
            }

            prop.XmlDrawProperties.XmlParcel.Visibility =
                DrawPropertySegment.VisibilityFlags.None;
            if (chkAreaName.Checked)
            {
                prop.XmlDrawProperties.XmlParcel.Visibility |=
                    DrawPropertySegment.VisibilityFlags.Name;
            }

            prop.XmlDrawProperties.XmlAlignment.Visibility =
                DrawPropertySegment.VisibilityFlags.None;
            if (chkAlgName.Checked)
            {
                prop.XmlDrawProperties.XmlAlignment.Visibility |=
                    DrawPropertySegment.VisibilityFlags.Name;
            }
            // SymbolStart is kept in step with the StartSymbol flag: the default symbol when
            // shown, MakeIcons.Icons.None otherwise.
            if (chkAlgStart.Checked)
            {
                prop.XmlDrawProperties.XmlAlignment.Visibility |=
                    DrawPropertySegment.VisibilityFlags.StartSymbol;
                prop.XmlDrawProperties.XmlAlignment.SymbolStart =
                    DrawPropertySegment.Default.SymbolStart;
            }
            else
            {
                prop.XmlDrawProperties.XmlAlignment.SymbolStart =
                    MakeIcons.Icons.None;
            }
            if (chkAlgChText.Checked)
            {
                prop.XmlDrawProperties.XmlAlignment.Visibility |=
                    DrawPropertySegment.VisibilityFlags.Sta;
            }
        }

        /// <summary>
        /// Identity transform apart from the cast to float, so preview coordinates are used
        /// directly as tab page pixel coordinates.
        /// </summary>
        private static float TransformEmpty(double value)
        {
            return (float)value;
        }

        private void DrawPointExample()
        {
            // Draws straight onto the tab page surface rather than in a Paint handler, so the
            // picture lasts only until the page next repaints.
            using (Graphics gr = this.tabPoints.CreateGraphics())
            {
                gr.Clear(this.tabPoints.BackColor);

                XmlCgPoint xmlPoint = new XmlCgPoint();
                // Integer division on the tab size; with the designer size 410x173 the point lands
                // at X 273, Y 86.
                xmlPoint.Geometry.X = (2 * this.tabPoints.Size.Width) / 3;
                xmlPoint.Geometry.Y = (this.tabPoints.Size.Height) / 2;
                xmlPoint.Geometry.Z = 654.321;
                xmlPoint.Name = Viewer.FrmGraSettingChkPointName;
                xmlPoint.Code = Viewer.FrmGraSettingChkPointCode;
                xmlPoint.Desc = Viewer.FrmGraSettingChkPointDescription;

                // Each preview builds its own setting so the dialog's stored setting is untouched
                // until OK; the fresh DrawPropertyPoint supplies its defaults and UpdateProperties
                // then sets only the masks and related fields.
                GraphicalSetting prop = new GraphicalSetting(null,
                    new TransformCoord(TransformEmpty),
                    new TransformCoord(TransformEmpty));
                prop.XmlDrawProperties.XmlCgPoint = new DrawPropertyPoint();
                UpdateProperties(ref prop);
                xmlPoint.Draw(gr, prop.XmlDrawProperties);
            }
        }

        private void DrawAlignmentExample()
        {
            using (Graphics gr = this.tabAlignments.CreateGraphics())
            {
                gr.Clear(this.tabAlignments.BackColor);

                // With a 410x173 page the base is (273, 86), so the line runs from (263, 106) to
                // (303, 71) and the arc starts at that end point and ends at (373, 56).
                double baseX = (2 * this.tabAlignments.Size.Width) / 3;
                double baseY = (this.tabAlignments.Size.Height) / 2;
                XmlLine xmlLine = new XmlLine();
                xmlLine.Geometry = new Line(
                    new Point3D(baseX - 10, baseY + 20),
                    new Point3D(baseX + 30, baseY - 15));
                xmlLine.StaStart = 0;

                XmlCurve xmlCurv = new XmlCurve();
                // The arc starts exactly where the line ends, so the two elements draw as one
                // connected alignment.
                xmlCurv.Geometry = new CircularArc(
                    xmlLine.Geometry.PointEnd,
                    new Point3D(xmlLine.Geometry.PointEnd.X + 70,
                        xmlLine.Geometry.PointEnd.Y - 15),
                    0.25);
                xmlCurv.StaStart = 392.544;

                XmlAlignment alignment = new XmlAlignment();
                XmlCoordGeom coordgeom = new XmlCoordGeom();
                coordgeom.GeometryCollection.Add(xmlLine);
                coordgeom.GeometryCollection.Add(xmlCurv);
                alignment.CoordGeomCollection.Add(coordgeom);
                alignment.Name = Common.Alignment;

                GraphicalSetting prop = new GraphicalSetting(null,
                    new TransformCoord(TransformEmpty),
                    new TransformCoord(TransformEmpty));
                // A fresh DrawPropertySegment gives defaults, which UpdateProperties then adjusts
                // from the alignment check boxes.
                prop.XmlDrawProperties.XmlAlignment = new DrawPropertySegment();
                UpdateProperties(ref prop);
                alignment.Draw(gr, prop.XmlDrawProperties);
            }
        }

        private void DrawAreaExample()
        {
            using (Graphics gr = this.tabAreas.CreateGraphics())
            {
                gr.Clear(this.tabAreas.BackColor);

                // The base point uses tabAlignments' size, which the designer sets equal to
                // tabAreas'; with 410x173 the base is (273, 86).
                double baseX = (2 * this.tabAlignments.Size.Width) / 3;
                double baseY = (this.tabAlignments.Size.Height) / 2;
                XmlLine xmlLine1 = new XmlLine();
                xmlLine1.Geometry = new Line(
                    new Point3D(baseX - 5, baseY - 40),
                    new Point3D(baseX + 60, baseY - 30));
                XmlLine xmlLine2 = new XmlLine();
                xmlLine2.Geometry = new Line(
                    xmlLine1.Geometry.PointEnd, 
                    new Point3D(xmlLine1.Geometry.PointEnd.X,
                        xmlLine1.Geometry.PointEnd.Y + 30));
                XmlLine xmlLine3 = new XmlLine();
                xmlLine3.Geometry = new Line(
                    xmlLine2.Geometry.PointEnd,
                    new Point3D(xmlLine2.Geometry.PointEnd.X - 30,
                    xmlLine2.Geometry.PointEnd.Y + 30));
                XmlLine xmlLine4 = new XmlLine();
                xmlLine4.Geometry = new Line(
                    xmlLine3.Geometry.PointEnd,
                    xmlLine1.Geometry.PointStart);

                XmlCoordGeom xmlCoordGeom = new XmlCoordGeom();
                xmlCoordGeom.GeometryCollection.Add(xmlLine1);
                xmlCoordGeom.GeometryCollection.Add(xmlLine2);
                xmlCoordGeom.GeometryCollection.Add(xmlLine3);
                xmlCoordGeom.GeometryCollection.Add(xmlLine4);

                XmlParcel xmlParcel = new XmlParcel();
                xmlParcel.Name = Viewer.FrmGraSettingChkAreaName;
                xmlParcel.CoordGeomCollection.Add(xmlCoordGeom);

                GraphicalSetting prop = new GraphicalSetting(null,
                    new TransformCoord(TransformEmpty),
                    new TransformCoord(TransformEmpty));
                prop.XmlDrawProperties.XmlParcel = new DrawPropertySegment();
                UpdateProperties(ref prop);
                xmlParcel.Draw(gr, prop.XmlDrawProperties);
            }
        }

        /// <summary>
        /// The button's DialogResult closes the dialog after this handler returns.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Copies the check box state into m_Properties; unit changes below go to UnitConfig
            // instead.
            UpdateProperties(ref m_Properties);

            bool config_changed = false;
            // A new angular unit replaces HzAngleUnit and also rebuilds GradeFormat, because
            // UnitGrade is constructed from both the slope format and the angular unit.
            if ((AngularUnit)uxUnitAngle.SelectedValue != UnitConfig.HzAngleUnit.AngularUnit)
            {
                UnitConfig.HzAngleUnit = new UnitAngle((AngularUnit)uxUnitAngle.SelectedValue);
                UnitConfig.GradeFormat = new UnitGrade((GradeFormat)uxUnitSlope.SelectedValue, (AngularUnit)uxUnitAngle.SelectedValue);
                UnitConfig.HzAngleUnit.DecimalPlaces = (byte)uxDecimalPlacesAngular.Value;
                config_changed = true;
            }

            // After a unit change the decimal places already match, so this branch only fires when
            // the unit stayed the same.
            if ((byte)uxDecimalPlacesAngular.Value != UnitConfig.HzAngleUnit.DecimalPlaces)
            {
                UnitConfig.HzAngleUnit.DecimalPlaces = (byte)uxDecimalPlacesAngular.Value;
                config_changed = true;
            }

            // Rebuilt with the currently selected angular unit, matching the unit chosen above.
            if ((GradeFormat)uxUnitSlope.SelectedValue != UnitConfig.GradeFormat.Format)
            {
                UnitConfig.GradeFormat = new UnitGrade((GradeFormat)uxUnitSlope.SelectedValue, (AngularUnit)uxUnitAngle.SelectedValue);
                config_changed = true;
            }

            // Only the linear decimal places are written; the linear unit itself is never changed
            // here.
            if ((byte)uxDecimalPlacesLinear.Value != UnitConfig.DistanceUnit.DecimalPlaces)
            {
                UnitConfig.DistanceUnit.DecimalPlaces = (byte)uxDecimalPlacesLinear.Value;
                config_changed = true;
            }

            // Saved once, and only when at least one unit value differed.
            if (config_changed)
            {
                UnitConfig.Save();
            }
        }

        /// <summary>
        /// With all four pages the indexes are 0 General (no preview), 1 Points, 2 Alignments, 3
        /// Areas; the preview is redrawn on switching because it is not kept by the page.
        /// </summary>
        private void tabControl_SelectedIndexChange(object sender, EventArgs e)
        {
            switch (tabControl.SelectedIndex)
            {
                case 1:
                    DrawPointExample();
                    break;
                case 2:
                    DrawAlignmentExample();
                    break;
                case 3:
                    DrawAreaExample();
                    break;
            }
        }

        /// <summary>
        /// Loads a default decimal count for the chosen unit, for example 5 for Rad and 2 for
        /// DegreeMinSec; a null item (nothing selected) leaves the value unchanged.
        /// </summary>
        private void uxUnitAngle_SelectedIndexChanged(object sender, EventArgs e)
        {
            NamedObject<AngularUnit> unit = uxUnitAngle.SelectedItem as NamedObject<AngularUnit>;
            if (unit == null)
            {
                return;
            }
            switch (unit.Object)
            {
                case AngularUnit.DegreeDecimal: uxDecimalPlacesAngular.Value = 4; break;
                case AngularUnit.DegreeMinSec: uxDecimalPlacesAngular.Value = 2; break;
                case AngularUnit.Gon: uxDecimalPlacesAngular.Value = 4; break;
                case AngularUnit.Mil: uxDecimalPlacesAngular.Value = 4; break;
                case AngularUnit.Rad: uxDecimalPlacesAngular.Value = 5; break;
                default: break;
            }
        }
    }
}
