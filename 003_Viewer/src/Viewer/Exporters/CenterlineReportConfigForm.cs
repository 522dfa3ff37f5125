/*
 * Shows a dialog where the user picks an alignment from the job and sets the chainage range,
 * increment, tangent and distance options and azimuth rotation for a centerline report, then
 * passes these choices to the CenterlineReporter it was given. The constructor fills the alignment
 * combo, whose selection handler fills in the start and end chainages. OnLoad restores the stored
 * options from ApplicationStorage, and OnClosed saves them unless the dialog was cancelled.
 * Refresh copies the control values into the exporter and rebuilds its column list, so the
 * exporter only sees the form's choices after Refresh has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;
using ZENLARIX.IO;

using D2F;

namespace Viewer.Exporters
{
	public class CenterlineReportConfigForm : Form
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region [ -- Windows Form Designer generated code -- ]
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent() {
			this.lblStart = new System.Windows.Forms.Label();
			this.lblEnd = new System.Windows.Forms.Label();
			this.lblIncrement = new System.Windows.Forms.Label();
			this.chkIncludeTangents = new System.Windows.Forms.CheckBox();
			this.chkLengthTotal = new System.Windows.Forms.CheckBox();
			this.lblAlignment = new System.Windows.Forms.Label();
			this.lblUnitStart = new System.Windows.Forms.Label();
			this.lblUnitEnd = new System.Windows.Forms.Label();
			this.lblUnitIncrement = new System.Windows.Forms.Label();
			this.lblRotateAzimuth = new System.Windows.Forms.Label();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.uxRotateAzimuth = new Viewer.Controls.UnitAngleCtrl();
			this.uxAlignment = new Viewer.Controls.AlignmentsComboBox();
			this.uxIncrement = new Viewer.Controls.NumericTextBox();
			this.uxEnd = new Viewer.Controls.NumericTextBox();
			this.uxStart = new Viewer.Controls.NumericTextBox();
			this.SuspendLayout();
			// 
			// lblStart
			// 
			this.lblStart.AutoSize = true;
			this.lblStart.Location = new System.Drawing.Point(6, 48);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(79, 13);
			this.lblStart.TabIndex = 0;
			this.lblStart.Text = "Start chainage:";
			this.lblStart.DoubleClick += new System.EventHandler(this.lblChainageSwap_Click);
			// 
			// lblEnd
			// 
			this.lblEnd.AutoSize = true;
			this.lblEnd.Location = new System.Drawing.Point(6, 75);
			this.lblEnd.Name = "lblEnd";
			this.lblEnd.Size = new System.Drawing.Size(76, 13);
			this.lblEnd.TabIndex = 1;
			this.lblEnd.Text = "End chainage:";
			this.lblEnd.DoubleClick += new System.EventHandler(this.lblChainageSwap_Click);
			// 
			// lblIncrement
			// 
			this.lblIncrement.AutoSize = true;
			this.lblIncrement.Location = new System.Drawing.Point(5, 101);
			this.lblIncrement.Name = "lblIncrement";
			this.lblIncrement.Size = new System.Drawing.Size(57, 13);
			this.lblIncrement.TabIndex = 2;
			this.lblIncrement.Text = "Increment:";
			// 
			// chkIncludeTangents
			// 
			this.chkIncludeTangents.AutoSize = true;
			this.chkIncludeTangents.Checked = true;
			this.chkIncludeTangents.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIncludeTangents.Location = new System.Drawing.Point(8, 129);
			this.chkIncludeTangents.Name = "chkIncludeTangents";
			this.chkIncludeTangents.Size = new System.Drawing.Size(136, 17);
			this.chkIncludeTangents.TabIndex = 14;
			this.chkIncludeTangents.Text = "Include tangents points";
			this.chkIncludeTangents.UseVisualStyleBackColor = true;
			// 
			// chkLengthTotal
			// 
			this.chkLengthTotal.AutoSize = true;
			this.chkLengthTotal.Checked = true;
			this.chkLengthTotal.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkLengthTotal.Location = new System.Drawing.Point(8, 152);
			this.chkLengthTotal.Name = "chkLengthTotal";
			this.chkLengthTotal.Size = new System.Drawing.Size(263, 17);
			this.chkLengthTotal.TabIndex = 15;
			this.chkLengthTotal.Text = "Include accumulative distance from start chainage";
			this.chkLengthTotal.UseVisualStyleBackColor = true;
			// 
			// lblAlignment
			// 
			this.lblAlignment.AutoSize = true;
			this.lblAlignment.Location = new System.Drawing.Point(6, 12);
			this.lblAlignment.Name = "lblAlignment";
			this.lblAlignment.Size = new System.Drawing.Size(56, 13);
			this.lblAlignment.TabIndex = 9;
			this.lblAlignment.Text = "Alignment:";
			// 
			// lblUnitStart
			// 
			this.lblUnitStart.AutoSize = true;
			this.lblUnitStart.Location = new System.Drawing.Point(258, 48);
			this.lblUnitStart.Name = "lblUnitStart";
			this.lblUnitStart.RightToLeft = RightToLeft.No;
			this.lblUnitStart.Size = new System.Drawing.Size(15, 13);
			this.lblUnitStart.TabIndex = 10;
			this.lblUnitStart.Text = "m";
			// 
			// lblUnitEnd
			// 
			this.lblUnitEnd.AutoSize = true;
			this.lblUnitEnd.Location = new System.Drawing.Point(258, 75);
			this.lblUnitEnd.Name = "lblUnitEnd";
			this.lblUnitEnd.Size = new System.Drawing.Size(15, 13);
			this.lblUnitEnd.TabIndex = 11;
			this.lblUnitEnd.Text = "m";
			// 
			// lblUnitIncrement
			// 
			this.lblUnitIncrement.AutoSize = true;
			this.lblUnitIncrement.Location = new System.Drawing.Point(258, 101);
			this.lblUnitIncrement.Name = "lblUnitIncrement";
			this.lblUnitIncrement.Size = new System.Drawing.Size(15, 13);
			this.lblUnitIncrement.TabIndex = 12;
			this.lblUnitIncrement.Text = "m";
			// 
			// lblRotateAzimuth
			// 
			this.lblRotateAzimuth.AutoSize = true;
			this.lblRotateAzimuth.Location = new System.Drawing.Point(6, 178);
			this.lblRotateAzimuth.Name = "lblRotateAzimuth";
			this.lblRotateAzimuth.Size = new System.Drawing.Size(95, 13);
			this.lblRotateAzimuth.TabIndex = 15;
			this.lblRotateAzimuth.Text = "Rotate azimuth by:";
			// 
			// uxRotateAzimuth
			// 
			this.uxRotateAzimuth.Location = new System.Drawing.Point(151, 178);
			this.uxRotateAzimuth.Name = "uxRotateAzimuth";
			this.uxRotateAzimuth.Size = new System.Drawing.Size(122, 20);
			this.uxRotateAzimuth.TabIndex = 17;
			this.uxRotateAzimuth.ValueStd = 0D;
			// 
			// uxAlignment
			// 
			this.uxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxAlignment.FormattingEnabled = true;
			this.uxAlignment.Location = new System.Drawing.Point(121, 9);
			this.uxAlignment.Name = "uxAlignment";
			this.uxAlignment.Size = new System.Drawing.Size(152, 21);
			this.uxAlignment.TabIndex = 10;
			// 
			// uxIncrement
			// 
			this.uxIncrement.DecimalPlaces = 1;
			this.uxIncrement.Location = new System.Drawing.Point(151, 98);
			this.uxIncrement.MaxLength = 15;
			this.uxIncrement.Name = "uxIncrement";
			this.uxIncrement.PositiveOnly = false;
			this.uxIncrement.Size = new System.Drawing.Size(106, 20);
			this.uxIncrement.TabIndex = 13;
			this.uxIncrement.Text = "10.0";
			this.uxIncrement.Value = 10D;
			this.uxIncrement.ValueMax = 1.7976931348623157E+308D;
			this.uxIncrement.ValueMin = -1.7976931348623157E+308D;
			this.uxIncrement.Validating += new System.ComponentModel.CancelEventHandler(this.uxIncrement_Validating);
			// 
			// uxEnd
			// 
			this.uxEnd.DecimalPlaces = 3;
			this.uxEnd.Location = new System.Drawing.Point(151, 72);
			this.uxEnd.MaxLength = 15;
			this.uxEnd.Name = "uxEnd";
			this.uxEnd.PositiveOnly = false;
			this.uxEnd.Size = new System.Drawing.Size(106, 20);
			this.uxEnd.TabIndex = 12;
			this.uxEnd.Text = "0.000";
			this.uxEnd.Value = 0D;
			this.uxEnd.ValueMax = 1.7976931348623157E+308D;
			this.uxEnd.ValueMin = -1.7976931348623157E+308D;
			// 
			// uxStart
			// 
			this.uxStart.DecimalPlaces = 3;
			this.uxStart.Location = new System.Drawing.Point(151, 45);
			this.uxStart.MaxLength = 15;
			this.uxStart.Name = "uxStart";
			this.uxStart.PositiveOnly = false;
			this.uxStart.Size = new System.Drawing.Size(106, 20);
			this.uxStart.TabIndex = 11;
			this.uxStart.Text = "0.000";
			this.uxStart.Value = 0D;
			this.uxStart.ValueMax = 1.7976931348623157E+308D;
			this.uxStart.ValueMin = -1.7976931348623157E+308D;
			// 
			// CenterlineReportConfigForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(274, 220);
			this.ControlBox = false;
			this.Controls.Add(this.uxRotateAzimuth);
			this.Controls.Add(this.lblRotateAzimuth);
			this.Controls.Add(this.lblUnitIncrement);
			this.Controls.Add(this.lblUnitEnd);
			this.Controls.Add(this.lblUnitStart);
			this.Controls.Add(this.lblAlignment);
			this.Controls.Add(this.uxAlignment);
			this.Controls.Add(this.uxIncrement);
			this.Controls.Add(this.uxEnd);
			this.Controls.Add(this.uxStart);
			this.Controls.Add(this.chkLengthTotal);
			this.Controls.Add(this.chkIncludeTangents);
			this.Controls.Add(this.lblIncrement);
			this.Controls.Add(this.lblEnd);
			this.Controls.Add(this.lblStart);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CenterlineReportConfigForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Keys in ApplicationStorage, all sharing one prefix. LoadSetings uses the presence of
		/// AZ_ROTATION to decide whether any stored options exist at all.
		/// </summary>
		private const string ROOT = "CenterlineReport.";
		private const string INTERVAL = ROOT + "Interval";
		private const string INCLUDE_TANGENTS = ROOT + "IncludeTangents";
		private const string INCLUDE_LENGTH_TOT = ROOT + "TotalLength";
		private const string AZ_ROTATION = ROOT + "AzRotation";

		private Label lblStart;
		private Label lblEnd;
		private Label lblIncrement;
		private CheckBox chkIncludeTangents;
		private CheckBox chkLengthTotal;
		private Controls.AlignmentsComboBox uxAlignment;
		private Label lblAlignment;
		private Label lblUnitStart;
		private Label lblUnitEnd;
		private Label lblUnitIncrement;
		private Controls.NumericTextBox uxIncrement;
		private Controls.NumericTextBox uxStart;
		private Controls.NumericTextBox uxEnd;
		private Label lblRotateAzimuth;
		private Controls.UnitAngleCtrl uxRotateAzimuth;
		private FolderBrowserDialog folderBrowserDialog1;

		/// <summary>
		/// Supplied by the caller. This form never creates it and only writes to it in Refresh.
		/// </summary>
		private Formats.Reports.CenterlineReporter _Exporter;

		public CenterlineReportConfigForm(Formats.Reports.CenterlineReporter exporter, IJob job)
		{
			InitializeComponent();
			// Overrides the designer's false setting for the increment box only. The start and end
			// boxes keep accepting any sign.
			uxIncrement.PositiveOnly = true;

			_Exporter = exporter;
			this.Localizate();

			// The handler is attached before any alignments are added. That way, setting
			// SelectedIndex or SelectedItem below fills the start and end chainage boxes.
			uxAlignment.SelectedIndexChanged += new EventHandler(this.uxAlignment_SelectedIndexChanged);

			//
			//Collecting all the alignments from Job
			//
			IList<XmlAlignment> alignments;
			// For this job type, only the centerlines of road layers are offered, and the first
			// one is selected.
			if (job.Type == JobType.RoadStrLn) {
				alignments = new List<XmlAlignment>();
				foreach (ILayer lyr in job.LayerCollection) {
					// Layers that are not a RoadLayer are skipped. Later road layers
					// are still collected.
					if ((lyr as RoadLayer) == null) continue;

					if ((lyr as RoadLayer).Centerline != null) {
						RoadLayer rlyr = job.LayerCollection[lyr.Name] as RoadLayer;
						if (rlyr != null) alignments.Add(rlyr.Centerline);
					}
				}
				uxAlignment.AddAlignments(alignments);
				if (uxAlignment.Items.Count > 0) uxAlignment.SelectedIndex = 0;
			} else {

				// For other jobs, every alignment in every layer is added. The selection is reset
				// after each layer, so the last layer decides it: that layer's centerline if it is
				// a road layer, otherwise index 0.
				foreach (ILayer lyr in job.LayerCollection) {
					uxAlignment.AddAlignments(lyr.GeometryCollection.Gets<XmlAlignment>());

					RoadLayer rlyr = lyr as RoadLayer;
					if (rlyr != null)
						uxAlignment.SelectedItem = rlyr.Centerline;
					else
						if (uxAlignment.Items.Count > 0) uxAlignment.SelectedIndex = 0;
				}
			}

			//
			//Units
			//
			string u = Units.GetString(job.Units);
			// The three distance boxes share the job's unit text.
			lblUnitStart.Text = lblUnitEnd.Text = lblUnitIncrement.Text = u;
			uxRotateAzimuth.Unit = UnitConfig.HzAngleUnit;
		}

		private void Localizate()
		{
			lblAlignment.Text = D2F.Viewer.FrmReportClAlignment;
			lblStart.Text = D2F.Viewer.FrmReportClChainageStart;
			lblEnd.Text = D2F.Viewer.FrmReportClChainageEnd;
			lblIncrement.Text = D2F.Viewer.FrmReportClIncrement;
			chkIncludeTangents.Text = D2F.Viewer.FrmReportClTg;
			chkLengthTotal.Text = D2F.Viewer.FrmReportClDistance;
			lblRotateAzimuth.Text = D2F.Viewer.FrmReportClRotateAz;
		}

		#region [ -- Form's events ]

		#region [ -- Overrided events -- ]

		/// <summary>
		/// Stored options are loaded before base.OnLoad, so Load handlers already see them.
		/// Validate runs once they are in place.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			this.LoadSetings();
			base.OnLoad(e);
			this.Validate();
		}

		protected override void OnClosed(EventArgs e)
		{
			// Options are saved for any result other than Cancel.
			if (this.DialogResult != DialogResult.Cancel)
				this.SaveSetings();

			base.OnClosed(e);
		}


		/// <summary>
		/// Besides repainting, this pushes the form's values into the exporter. The column list is
		/// cleared first, so repeated calls do not duplicate columns. The order of the Add calls is
		/// the report's column order: chainage, X, Y, Z, azimuth, type, optional total distance,
		/// length, radius in, radius out, parameter.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();

			_Exporter.AlignmentName = uxAlignment.Text;
			_Exporter.ChainageStart = uxStart.GetDouble();
			_Exporter.ChainageEnd = uxEnd.GetDouble();
			_Exporter.ChainageInterval = uxIncrement.GetDouble();
			_Exporter.IncludeLengthTotal = chkLengthTotal.Checked;
			_Exporter.IncludeTangentPoints = chkIncludeTangents.Checked;
			_Exporter.AzRotation = uxRotateAzimuth.ValueStd;

			_Exporter.Columns.Clear();
			this.AddColChainage();

			// With 3 distance decimals this yields ":F3", so ",12" + fmtD becomes ",12:F3":
			// right-aligned in 12 characters with 3 decimals. A negative width such as ",-11"
			// left-aligns.
			string fmtD = String.Format(":F{0}", UnitConfig.DistanceUnit.DecimalPlaces);
			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.X, D2F.Viewer.FrmReportClColX, ",12" + fmtD));
			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.Y, D2F.Viewer.FrmReportClColY, ",12" + fmtD));
			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.Z, D2F.Viewer.FrmReportClColZ, ",10" + fmtD));

			// AddColAzimuth reads _Exporter.AzRotation, so it must run after AzRotation is
			// assigned above.
			this.AddColAzimuth();

			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.Type, D2F.Viewer.FrmReportClColType, ",-11"));

			if (_Exporter.IncludeLengthTotal)
				_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.LengthTotal, D2F.Viewer.FrmReportClColDistance, ",10" + fmtD));

			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.Length, D2F.Viewer.FrmReportClColLength, ",10" + fmtD));
			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.RadiusIn, D2F.Viewer.FrmReportClColRin, ",10" + fmtD));
			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.RadiusOut, D2F.Viewer.FrmReportClColRout, ",10" + fmtD));

			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.Parameter, D2F.Viewer.FrmReportClColParameter, ",10" + fmtD));
		}

		#endregion


		private void LoadSetings()
		{
			ApplicationStorage cfg = ApplicationStorage.Instance();

			// When the rotation key exists, the other three keys are read with direct casts. They
			// are expected to have been stored together by SaveSetings.
			object o = cfg[CenterlineReportConfigForm.AZ_ROTATION];
			if (o == null) {
				this.chkIncludeTangents.Checked = true;
				this.chkLengthTotal.Checked = true;
				this.uxIncrement.Text = "10.0";
				this.uxRotateAzimuth.ValueStd = 0;
			} else {
				this.chkIncludeTangents.Checked = (bool)cfg[CenterlineReportConfigForm.INCLUDE_TANGENTS];
				this.chkLengthTotal.Checked = (bool)cfg[CenterlineReportConfigForm.INCLUDE_LENGTH_TOT];
				// The interval is stored and restored as the box's text, not as a number.
				this.uxIncrement.Text = (string)cfg[CenterlineReportConfigForm.INTERVAL];
				this.uxRotateAzimuth.ValueStd = (double)cfg[CenterlineReportConfigForm.AZ_ROTATION];
			}
		}

		private void SaveSetings()
		{
			ApplicationStorage cfg = ApplicationStorage.Instance();

			cfg[CenterlineReportConfigForm.INCLUDE_TANGENTS] = this.chkIncludeTangents.Checked;
			cfg[CenterlineReportConfigForm.INCLUDE_LENGTH_TOT] = this.chkLengthTotal.Checked;
			cfg[CenterlineReportConfigForm.INTERVAL] = this.uxIncrement.Text;
			cfg[CenterlineReportConfigForm.AZ_ROTATION] = this.uxRotateAzimuth.ValueStd;

			// Persists the values written above to the storage.
			cfg.Save();
		}

		private void AddColChainage()
		{
			string fmtC;

			// Takes the larger index of the decimal point in the start or end text, which is the
			// count of digits before it, or -1 if the text has none. For example, with "1250.500",
			// 3 decimals and a short header: 1 + 4 + 1 + 3 = 9 characters wide. The header text
			// length is the minimum width.
			int n = Math.Max(uxEnd.Text.IndexOf("."), uxStart.Text.IndexOf("."));
			n = Math.Max(1 + n + 1 + UnitConfig.DistanceUnit.DecimalPlaces, D2F.Viewer.FrmReportClColChainage.Length);

			fmtC = String.Format(",{0}:F{1}", n, UnitConfig.DistanceUnit.DecimalPlaces);

			_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.Chainage, D2F.Viewer.FrmReportClColChainage, fmtC));
		}

		private void AddColAzimuth()
		{
			// The width is the length of Math.PI formatted in the current angle unit, and the
			// decimal places come from that unit.
			string fmt = String.Format(",{0}:F{1}", UnitConfig.HzAngleUnit.ToString(Math.PI).Length, UnitConfig.HzAngleUnit.DecimalPlaces);

			// Any rotation above 1e-7 in magnitude adds an asterisk to the azimuth header, marking
			// the azimuths as rotated.
			if (Math.Abs(_Exporter.AzRotation) > 1e-7)
				_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.Az, D2F.Viewer.FrmReportClColAzimuth + "*", fmt));
			else
				_Exporter.Columns.Add(new Formats.Reports.CenterlineReporter.Column(Formats.Reports.CenterlineReporter.ColumnData.Az, D2F.Viewer.FrmReportClColAzimuth, fmt));
		}
		#endregion

		private void uxAlignment_SelectedIndexChanged(object sender, EventArgs e)
		{
			XmlAlignment alg = uxAlignment.SelectedItem as XmlAlignment;
			if (alg == null) return;

			// Invariant "F3" gives three decimals with a point. For example, a StaStart of 100
			// becomes "100.000".
			uxStart.Text = alg.StaStart.ToString("F3", NumberFormatInfo.InvariantInfo);

			ISegment segment = alg.GetGeometry() as ISegment;
			// The end chainage is the start plus the geometry length, and is only updated when the
			// geometry is an ISegment. Otherwise the previous end text stays.
			if (segment != null) {
				double end = alg.StaStart + segment.Length;
				uxEnd.Text = end.ToString("F3", NumberFormatInfo.InvariantInfo);
			}
		}


		/// <summary>
		/// Double-clicking either chainage label swaps the start and end texts, which reverses the
		/// range.
		/// </summary>
		private void lblChainageSwap_Click(object sender, EventArgs e)
		{
			string s = uxStart.Text;
			uxStart.Text = uxEnd.Text;
			uxEnd.Text = s;
		}

		private void uxIncrement_Validating(object sender, CancelEventArgs e)
		{
			// Any magnitude below one step of the box's precision becomes that step. With 1
			// decimal place the step is 0.1, so 0 or 0.04 becomes 0.1.
			if (Math.Abs(uxIncrement.Value) < Math.Pow(10, -uxIncrement.DecimalPlaces)) {
				uxIncrement.Value = 1 * Math.Pow(10, -uxIncrement.DecimalPlaces);
			}
		}
	}
}
