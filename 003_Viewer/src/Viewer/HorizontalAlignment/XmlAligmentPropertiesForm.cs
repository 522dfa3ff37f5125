/*
 * Shows one XmlAlignment's properties in a dialog and applies edits to its name and start chainage
 * as job commands. The constructor only stores the alignment and job. OnCreateControl calls
 * FillUp, which extracts a PropertyTable and copies its entries into labels, fields and tooltips
 * through SetupControl. The change-direction button runs a command and then calls FillUp again so
 * every field shows the new state. OK compares the fields with the alignment name and with the
 * start chainage captured during the last fill, then runs one command per difference before
 * setting DialogResult.
 */
namespace Viewer.HorizontalAlignment
{
    using System;
    using System.Windows.Forms;

    using ZENLARIX;
    using ZENLARIX.Forms;
    using ZENLARIX.LandXml;

    using Viewer.Commands;


    public class XmlAligmentPropertiesForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblStaStart;
        private System.Windows.Forms.TextBox uxName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private Viewer.Controls.NumericTextBox uxStaStart;
        private Viewer.Controls.NumericTextBox uxStaEnd;
        private System.Windows.Forms.Label lblStaEnd;
        private Viewer.Controls.NumericTextBox uxSegments;
        private System.Windows.Forms.Label lblSegments;
        private System.Windows.Forms.Label lblUnitChStart;
        private System.Windows.Forms.Label lblUnitChEnd;
        private System.Windows.Forms.Button btnOppositeDirection;
        private Viewer.Controls.NumericTextBox uxDirection;
        private System.Windows.Forms.Label lblDirection;
        private Viewer.Controls.NumericTextBox uxDirectionEnd;
        private System.Windows.Forms.Label lblDirectionEnd;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.Label lblUnitDirecion;
        private System.Windows.Forms.Label lblUnitDirectionEnd;

        /// <summary>
        /// Alignment being edited; when null, FillUp and ApplyChanges do nothing and the direction
        /// button stays disabled.
        /// </summary>
        private XmlAlignment _Alg;
        private IJob _Job;
        /// <summary>
        /// Property table built by FillUp and read by SetupControl, so it is only valid after the
        /// first fill.
        /// </summary>
        private PropertyTable _Properties;
        /// <summary>
        /// Start chainage read back from the field right after filling rather than from the
        /// alignment, so the baseline matches what the field parses to; every FillUp refreshes it,
        /// including the one after a direction change.
        /// </summary>
        private double _StaStartShown;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblName = new System.Windows.Forms.Label();
            this.lblStaStart = new System.Windows.Forms.Label();
            this.uxName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblStaEnd = new System.Windows.Forms.Label();
            this.lblSegments = new System.Windows.Forms.Label();
            this.lblUnitChStart = new System.Windows.Forms.Label();
            this.lblUnitChEnd = new System.Windows.Forms.Label();
            this.btnOppositeDirection = new System.Windows.Forms.Button();
            this.lblDirection = new System.Windows.Forms.Label();
            this.lblDirectionEnd = new System.Windows.Forms.Label();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblUnitDirecion = new System.Windows.Forms.Label();
            this.lblUnitDirectionEnd = new System.Windows.Forms.Label();
            this.uxDirectionEnd = new Viewer.Controls.NumericTextBox();
            this.uxDirection = new Viewer.Controls.NumericTextBox();
            this.uxSegments = new Viewer.Controls.NumericTextBox();
            this.uxStaEnd = new Viewer.Controls.NumericTextBox();
            this.uxStaStart = new Viewer.Controls.NumericTextBox();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(13, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // lblStaStart
            // 
            this.lblStaStart.AutoSize = true;
            this.lblStaStart.Location = new System.Drawing.Point(13, 44);
            this.lblStaStart.Name = "lblStaStart";
            this.lblStaStart.Size = new System.Drawing.Size(80, 13);
            this.lblStaStart.TabIndex = 1;
            this.lblStaStart.Text = "Start Chainage:";
            // 
            // uxName
            // 
            this.uxName.Location = new System.Drawing.Point(160, 12);
            this.uxName.MaxLength = 16;
            this.uxName.Name = "uxName";
            this.uxName.Size = new System.Drawing.Size(119, 20);
            this.uxName.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.Location = new System.Drawing.Point(152, 209);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(229, 209);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblStaEnd
            // 
            this.lblStaEnd.AutoSize = true;
            this.lblStaEnd.Location = new System.Drawing.Point(13, 67);
            this.lblStaEnd.Name = "lblStaEnd";
            this.lblStaEnd.Size = new System.Drawing.Size(77, 13);
            this.lblStaEnd.TabIndex = 7;
            this.lblStaEnd.Text = "End Chainage:";
            // 
            // lblSegments
            // 
            this.lblSegments.AutoSize = true;
            this.lblSegments.Location = new System.Drawing.Point(13, 145);
            this.lblSegments.Name = "lblSegments";
            this.lblSegments.Size = new System.Drawing.Size(83, 13);
            this.lblSegments.TabIndex = 9;
            this.lblSegments.Text = "Segment Count:";
            // 
            // lblUnitChStart
            // 
            this.lblUnitChStart.AutoSize = true;
            this.lblUnitChStart.Location = new System.Drawing.Point(285, 44);
            this.lblUnitChStart.Name = "lblUnitChStart";
            this.lblUnitChStart.Size = new System.Drawing.Size(15, 13);
            this.lblUnitChStart.TabIndex = 11;
            this.lblUnitChStart.Text = "m";
            // 
            // lblUnitChEnd
            // 
            this.lblUnitChEnd.AutoSize = true;
            this.lblUnitChEnd.Location = new System.Drawing.Point(285, 70);
            this.lblUnitChEnd.Name = "lblUnitChEnd";
            this.lblUnitChEnd.Size = new System.Drawing.Size(15, 13);
            this.lblUnitChEnd.TabIndex = 12;
            this.lblUnitChEnd.Text = "m";
            // 
            // btnOppositeDirection
            // 
            this.btnOppositeDirection.Enabled = false;
            this.btnOppositeDirection.Location = new System.Drawing.Point(12, 176);
            this.btnOppositeDirection.Name = "btnOppositeDirection";
            this.btnOppositeDirection.Size = new System.Drawing.Size(105, 23);
            this.btnOppositeDirection.TabIndex = 13;
            this.btnOppositeDirection.Text = "Change direction";
            this.btnOppositeDirection.UseVisualStyleBackColor = true;
            this.btnOppositeDirection.Click += new System.EventHandler(this.uxOppositeDirection_Click);
            // 
            // lblDirection
            // 
            this.lblDirection.AutoSize = true;
            this.lblDirection.Location = new System.Drawing.Point(13, 93);
            this.lblDirection.Name = "lblDirection";
            this.lblDirection.Size = new System.Drawing.Size(52, 13);
            this.lblDirection.TabIndex = 14;
            this.lblDirection.Text = "Direction:";
            // 
            // lblDirectionEnd
            // 
            this.lblDirectionEnd.AutoSize = true;
            this.lblDirectionEnd.Location = new System.Drawing.Point(13, 119);
            this.lblDirectionEnd.Name = "lblDirectionEnd";
            this.lblDirectionEnd.Size = new System.Drawing.Size(74, 13);
            this.lblDirectionEnd.TabIndex = 16;
            this.lblDirectionEnd.Text = "Direction End:";
            // 
            // lblUnitDirecion
            // 
            this.lblUnitDirecion.AutoSize = true;
            this.lblUnitDirecion.Location = new System.Drawing.Point(285, 93);
            this.lblUnitDirecion.Name = "lblUnitDirecion";
            this.lblUnitDirecion.Size = new System.Drawing.Size(13, 13);
            this.lblUnitDirecion.TabIndex = 19;
            this.lblUnitDirecion.Text = "g";
            // 
            // lblUnitDirectionEnd
            // 
            this.lblUnitDirectionEnd.AutoSize = true;
            this.lblUnitDirectionEnd.Location = new System.Drawing.Point(285, 119);
            this.lblUnitDirectionEnd.Name = "lblUnitDirectionEnd";
            this.lblUnitDirectionEnd.Size = new System.Drawing.Size(13, 13);
            this.lblUnitDirectionEnd.TabIndex = 20;
            this.lblUnitDirectionEnd.Text = "g";
            // 
            // uxDirectionEnd
            // 
            this.uxDirectionEnd.DecimalPlaces = 0;
            this.uxDirectionEnd.Enabled = false;
            this.uxDirectionEnd.Location = new System.Drawing.Point(160, 119);
            this.uxDirectionEnd.Name = "uxDirectionEnd";
            this.uxDirectionEnd.PositiveOnly = false;
            this.uxDirectionEnd.ReadOnly = true;
            this.uxDirectionEnd.Size = new System.Drawing.Size(119, 20);
            this.uxDirectionEnd.TabIndex = 17;
            this.uxDirectionEnd.TabStop = false;
            this.uxDirectionEnd.Text = "0";
            this.uxDirectionEnd.Value = 0D;
            this.uxDirectionEnd.ValueMax = double.MaxValue;
            this.uxDirectionEnd.ValueMin = double.MinValue;
            // 
            // uxDirection
            // 
            this.uxDirection.DecimalPlaces = 0;
            this.uxDirection.Enabled = false;
            this.uxDirection.Location = new System.Drawing.Point(160, 93);
            this.uxDirection.Name = "uxDirection";
            this.uxDirection.PositiveOnly = false;
            this.uxDirection.ReadOnly = true;
            this.uxDirection.Size = new System.Drawing.Size(119, 20);
            this.uxDirection.TabIndex = 15;
            this.uxDirection.TabStop = false;
            this.uxDirection.Text = "0";
            this.uxDirection.Value = 0D;
            this.uxDirection.ValueMax = double.MaxValue;
            this.uxDirection.ValueMin = double.MinValue;
            // 
            // uxSegments
            // 
            this.uxSegments.DecimalPlaces = 0;
            this.uxSegments.Enabled = false;
            this.uxSegments.Location = new System.Drawing.Point(160, 145);
            this.uxSegments.Name = "uxSegments";
            this.uxSegments.PositiveOnly = false;
            this.uxSegments.ReadOnly = true;
            this.uxSegments.Size = new System.Drawing.Size(119, 20);
            this.uxSegments.TabIndex = 10;
            this.uxSegments.TabStop = false;
            this.uxSegments.Text = "0";
            this.uxSegments.Value = 0D;
            this.uxSegments.ValueMax = double.MaxValue;
            this.uxSegments.ValueMin = double.MinValue;
            // 
            // uxStaEnd
            // 
            this.uxStaEnd.DecimalPlaces = 0;
            this.uxStaEnd.Enabled = false;
            this.uxStaEnd.Location = new System.Drawing.Point(160, 67);
            this.uxStaEnd.Name = "uxStaEnd";
            this.uxStaEnd.PositiveOnly = false;
            this.uxStaEnd.ReadOnly = true;
            this.uxStaEnd.Size = new System.Drawing.Size(119, 20);
            this.uxStaEnd.TabIndex = 8;
            this.uxStaEnd.TabStop = false;
            this.uxStaEnd.Text = "0";
            this.uxStaEnd.Value = 0D;
            this.uxStaEnd.ValueMax = double.MaxValue;
            this.uxStaEnd.ValueMin = double.MinValue;
            // 
            // uxStaStart
            // 
            this.uxStaStart.DecimalPlaces = 3;
            this.uxStaStart.Location = new System.Drawing.Point(160, 41);
            this.uxStaStart.Name = "uxStaStart";
            this.uxStaStart.PositiveOnly = false;
            this.uxStaStart.Size = new System.Drawing.Size(119, 20);
            this.uxStaStart.TabIndex = 6;
            this.uxStaStart.Text = "0.000";
            this.uxStaStart.Value = 0D;
            this.uxStaStart.ValueMax = double.MaxValue;
            this.uxStaStart.ValueMin = double.MinValue;
            // 
            // XmlAligmentPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(310, 244);
            this.Controls.Add(this.lblUnitDirectionEnd);
            this.Controls.Add(this.lblUnitDirecion);
            this.Controls.Add(this.uxDirectionEnd);
            this.Controls.Add(this.lblDirectionEnd);
            this.Controls.Add(this.uxDirection);
            this.Controls.Add(this.lblDirection);
            this.Controls.Add(this.btnOppositeDirection);
            this.Controls.Add(this.lblUnitChEnd);
            this.Controls.Add(this.lblUnitChStart);
            this.Controls.Add(this.uxSegments);
            this.Controls.Add(this.lblSegments);
            this.Controls.Add(this.uxStaEnd);
            this.Controls.Add(this.lblStaEnd);
            this.Controls.Add(this.uxStaStart);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.uxName);
            this.Controls.Add(this.lblStaStart);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XmlAligmentPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XmlAligmentPropertiesForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlAligmentPropertiesForm"/> class.
        /// </summary>
        /// <param name="alg">The alg.</param>
        /// <param name="job">The job.</param>
        public XmlAligmentPropertiesForm(XmlAlignment alg, IJob job)
        {
            // Must run before Localizate and FillUp, because it creates the controls whose texts
            // they set.
            InitializeComponent();

            this.Localizate();

            // Only stored here; the controls are filled later, when the form's control is created.
            _Alg = alg;
            _Job = job;
        }

        /// <summary>
        /// Localizates this instance.
        /// </summary>
        void Localizate()
        {
            this.Text = D2F.Viewer.FrmAlgPropTitle;
            btnOppositeDirection.Text = D2F.Viewer.FrmAlgPropTitleBtnOppositeDirection;
            btnOK.Text = D2F.Common.BtnOK;
            btnCancel.Text = D2F.Common.BtnCancel;
        }

        /// <summary>
        /// Raises the CreateControl event and fills up the controls.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Runs after the constructor has stored _Alg, so the alignment is available here.
            this.FillUp();

        }

        /// <summary>
        /// Fills up.
        /// </summary>
        private void FillUp()
        {
            if (null != _Alg)
            {
                // Direction change is offered only when the alignment has neither cross sections
                // nor tunnel profiles; nothing here turns the button off again once it is on.
                if (_Alg.CrossSects == null && _Alg.TunnelProfiles == null)
                    this.btnOppositeDirection.Enabled = true;

                XmlPropertiesExtractor extractor = new XmlPropertiesExtractor(false);
                _Properties = extractor.Extract(_Alg);

                // Replace the designer's fixed "m" and "g" unit labels with the configured
                // distance and horizontal angle units.
                lblUnitChStart.Text = ZENLARIX.UnitConfig.DistanceUnit.Abbreviation;
                lblUnitChEnd.Text = ZENLARIX.UnitConfig.DistanceUnit.Abbreviation;
                lblUnitDirecion.Text = ZENLARIX.UnitConfig.HzAngleUnit.Abbreviation;
                lblUnitDirectionEnd.Text = ZENLARIX.UnitConfig.HzAngleUnit.Abbreviation;

                this.SetupControl(lblName, uxName, XmlPropertiesExtractor.Name, XmlPropertiesExtractor.NameDesc);
                this.SetupControl(lblStaStart, uxStaStart, XmlPropertiesExtractor.StaStart, XmlPropertiesExtractor.StaStartDesc);
                // Must come right after the start chainage SetupControl, because it parses the
                // text that call just wrote.
                _StaStartShown = uxStaStart.GetDouble();
                this.SetupControl(lblStaEnd, uxStaEnd, XmlPropertiesExtractor.StaEnd, XmlPropertiesExtractor.StaEndDesc);
                this.SetupControl(lblSegments, uxSegments, XmlPropertiesExtractor.SegmentCount, XmlPropertiesExtractor.SegmentCountDesc);
                this.SetupControl(lblDirection, uxDirection, XmlPropertiesExtractor.SegmentDirection, XmlPropertiesExtractor.SegmentDirectionDesc);
                this.SetupControl(lblDirectionEnd, uxDirectionEnd, XmlPropertiesExtractor.SegmentDirectionEnd, XmlPropertiesExtractor.SegmentDirectionEndDesc);



            }

        }

        /// <summary>
        /// Setups the control.
        /// </summary>
        /// <param name="lblControl">The LBL control.</param>
        /// <param name="ctrl">The control.</param>
        /// <param name="property">The property.</param>
        /// <param name="toolTip">The tool tip.</param>
        private void SetupControl(Label lblControl, Control ctrl, string property, string toolTip)
        {
            // A property missing from the table leaves that label, field and tooltip at their
            // designer defaults.
            int index = _Properties.Properties.IndexOf(property);

            if (index >= 0)
            {
                // The label takes the table entry's display name plus a colon, replacing the
                // designer text.
                lblControl.Text = _Properties.Properties[index].Name + ":";
                ctrl.Text = _Properties[property].ToString();
                _ToolTip.SetToolTip(lblControl, toolTip);
            }
        }

        /// <summary>
        /// Handles the Click event of the uxOppositeDirection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void uxOppositeDirection_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // The command works on the job and the alignment directly; FillUp then rereads
            // everything, including the start chainage baseline.
            AlignmentOppositeDirectionCmd cmd = new AlignmentOppositeDirectionCmd(_Job, _Alg);
            cmd.Execute();
            this.FillUp();
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnOK_Click(System.Object sender, System.EventArgs e)
        {
            // Changes run before DialogResult is set, which closes a modal dialog; Cancel closes
            // through CancelButton without applying anything.
            this.ApplyChanges();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Applies the changes.
        /// </summary>
        private void ApplyChanges()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            if (null != _Alg)
            {
                // Capacity 2, since at most one name command and one start chainage command are
                // added.
                System.Collections.Generic.IList<ICommand> listCmd = new System.Collections.Generic.List<ICommand>(2);

                // The comparison is an exact string comparison, so a change only in letter case
                // still produces a rename command.
                if (_Alg.Name != uxName.Text)
                {
                    listCmd.Add(new AlignmentNameCmd(_Job, _Alg, uxName.Text));
                }

                // Start chainage counts as changed only when it differs by more than 1e-6 from the
                // value the field showed when filled, so a rounded display does not trigger a command.
                if (Math.Abs(_StaStartShown - uxStaStart.GetDouble()) > 0.000001)
                {
                    listCmd.Add(new AlignmentStaStartCmd(_Job, _Alg, uxStaStart.GetDouble()));
                }

                // Commands run in the order added, so the rename comes before the start chainage
                // change.
                foreach (ICommand cmd in listCmd)
                {
                    cmd.Execute();
                }
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
    }
}
