/*
 * Dialog that asks for an input points text file and an output file, then runs a
 * points-to-centerline reporter for the given job and shows the outcome in a report form. The OK
 * handler picks the alignment from the job's layers by job type, streams input to output while a
 * progress bar follows the reporter's ItemProcessed events, and deletes the output when errors
 * were recorded or no file was created. The last used input and output folders are loaded from
 * application storage on load and saved back on close unless the dialog was cancelled.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ZENLARIX.Forms;
using ZENLARIX.IO;

using Viewer;
using Formats;
using Formats.Reports;

#endregion


namespace Viewer.Exporters
{
	public class PointsAnalisysReportForm :
		Form
	{
		#region Members

		/// <summary>
		/// Storage keys for the last used folders share this prefix.
		/// </summary>
		private const string ROOT = "PointAnalisisReportSettings.";
		private const string FOLDER_IN = ROOT + "FolderIn";
		private const string FOLDER_OUT = ROOT + "FolderOut";

		private IJob _Job;
		private string _FolderIn;
		private string _FolderOut;

		private IContainer components;
		private Label lblFileout;
		private Button cmbFileout;
		private TextBox uxFileout;
		private TextBox uxFilein;
		private Button cmdFilein;
		private Label lblFilein;
		private Button uxCancel;
		private Button uxOK;
		private ToolTip uxToolTip;
		private ProgressBar uxProgressBar;

		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PointsAnalisysReportForm"/> class.
		/// </summary>
		/// 
		/// <param name="job">
		/// An <see cref="IJob"/> that represents the job used to export the report.
		/// </param> 
		public PointsAnalisysReportForm(IJob job)
		{
			if (job == null) { throw new ArgumentNullException(); }
			_Job = job;

			InitializeComponent();
			Localizate();
			uxToolTip.SetToolTip(uxFilein, uxFilein.Text);
			uxToolTip.SetToolTip(uxFileout, uxFileout.Text);
			// The tool tips follow the read-only boxes so that long paths can be read in full.
			uxFilein.TextChanged += (sender, e) => uxToolTip.SetToolTip(uxFilein, uxFilein.Text);
			uxFileout.TextChanged += (sender, e) => uxToolTip.SetToolTip(uxFileout, uxFileout.Text);
		}

		#endregion


		#region Methods

		private void Localizate()
		{
			this.Text = D2F.Viewer.FrmReportPtAn;
			this.lblFileout.Text = D2F.Viewer.FrmReportPtAnFile;
			this.lblFilein.Text = D2F.Viewer.FrmReportPtAnFileIn;

			this.uxOK.Text = D2F.Common.BtnOK;
			this.uxCancel.Text = D2F.Common.BtnCancel;
		}

		private void cmbFileout_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.CheckPathExists = true;
				dlg.OverwritePrompt = true;
				dlg.Filter = D2F.Common.FilterAscii;
				dlg.InitialDirectory = _FolderOut;

				var result = dlg.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					this.uxFileout.Text = dlg.FileName;
				}
			}
		}

		private void cmdFilein_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.CheckFileExists = true;
				dlg.Filter = "Ascii (*.txt)|*.txt";
				dlg.InitialDirectory = _FolderIn;

				var result = dlg.ShowDialog(this);
				if (result == DialogResult.OK)
				{
					this.uxFilein.Text = dlg.FileName;
				}
			}
		}

		private void uxOK_Click(object sender, EventArgs e)
		{
			// Empty boxes open the matching file dialog first; if the user cancels, the check
			// below ends the click with no report.
			if (String.IsNullOrEmpty(uxFilein.Text))
				cmdFilein.PerformClick();

			if (String.IsNullOrEmpty(uxFileout.Text))
				cmbFileout.PerformClick();

			if (!File.Exists(uxFilein.Text) || String.IsNullOrEmpty(uxFileout.Text))
				return;

			Cursor.Current = Cursors.WaitCursor;

			var rFrm = new ZENLARIX.Forms.ReportForm();

			var helper = new FileHelper();
			helper.Folder = Path.GetFullPath(uxFileout.Text);

			// With no layers, the click does nothing and the dialog stays open.
			if (_Job.LayerCollection.Count > 0)
			{
				var writer = new PointsCenterlineReporter();
				switch (_Job.Type)
				{
					// These job types take the first alignment found in the first layer's
					// geometry; without one, the click ends silently.
					case JobType.RoadCrSec: case JobType.Tunnel:
						writer.Alignment = _Job.LayerCollection[0].GeometryCollection.Find<ZENLARIX.LandXml.XmlAlignment>();
						if ((object)writer.Alignment == null) return;
						break;
					case JobType.Road: case JobType.RoadStrLn:
						// Each enabled or visible road layer overrides the previous choice, so the
						// last such layer with a centerline supplies the alignment; layers without
						// one add an error.
						foreach (ILayer layer in _Job.LayerCollection)
						{
							RoadLayer rLayer = layer as RoadLayer;
							if (rLayer != null)
							{
								if (rLayer.IsEnable || rLayer.IsVisible)
								{
									if (rLayer.Centerline != null)
										writer.Alignment = rLayer.Centerline;
									else
										rFrm.Items.AddError(D2F.Viewer.MsgLayerWithoutCenterlineFormat(layer.Name));
								}
							}
						}
						break;
					default:
						rFrm.Items.AddError("Only tunnel and cross section job types can be used to generate the report.");
						return;
				}

				// The finally block closes both streams even if Run throws.
				try
				{
					writer.TextIn = new StreamReader(File.OpenRead(uxFilein.Text));
					writer.TextOut = helper.CreateText(uxFileout.Text);
					writer.ItemProcessed += new EventHandler<EventArgs>(Writer_ItemProcessed);
					SetupProgressBar(writer);
					uxProgressBar.Visible = true;
					writer.Run();
				}
				finally
				{
					if (writer.TextIn != null) writer.TextIn.Close();
					if (writer.TextOut != null) writer.TextOut.Close();
				}

				// Any recorded error, such as a layer without a centerline, or an empty
				// created-files list sends the run to DeleteAll, so the output is removed.
				if (rFrm.Items.ErrorCount == 0
					&& helper.FilesCreated.Count > 0)
				{
					rFrm.Items.AddInfo(D2F.Viewer.MsgFilesCreatedInFolderFormat(helper.Folder));
					rFrm.Items.Indent();
					if (helper.FilesCreated.Count >= 1)
						rFrm.Items.AddMessage(helper.FilesCreated[0]);
					rFrm.Items.Indent();
					rFrm.Items.AddMessage(D2F.Viewer.MsgPointsCountFormat(writer.PointCount));
				}
				else
					helper.DeleteAll();

				Cursor.Current = Cursors.Default;

				if (rFrm.Items.Count > 0)
					rFrm.ShowDialog(this);

				// Setting OK before closing makes OnClosed save the folders.
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			LoadSettings();
			base.OnLoad(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// Cancel skips saving, so the folders from a dismissed dialog are not stored.
			if (this.DialogResult != DialogResult.Cancel)
				SaveSetings();
			base.OnClosed(e);
		}

		protected virtual void LoadSettings()
		{
			var storage = ApplicationStorage.Instance();
			// Only the input key is checked; when it is missing, both folders fall back to the
			// user's Personal folder.
			if (storage[FOLDER_IN] == null)
			{
				this._FolderIn = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				this._FolderOut = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			else
			{
				this._FolderIn = (string)storage[FOLDER_IN];
				this._FolderOut = (string)storage[FOLDER_OUT];
			}
		}

		protected virtual void SaveSetings()
		{
			var storage = ApplicationStorage.Instance();
			// GetDirectoryName keeps only the folder part of each chosen path.
			storage[FOLDER_IN] = Path.GetDirectoryName(uxFilein.Text);
			storage[FOLDER_OUT] = Path.GetDirectoryName(uxFileout.Text);
		}

		protected void SetupProgressBar(Writer writer)
		{
			uxProgressBar.Minimum = 0;
			if (writer.ItemsToProcess > Int32.MaxValue)
				uxProgressBar.Maximum = Int32.MaxValue;
			uxProgressBar.Maximum = (Int32)writer.ItemsToProcess;
		}

		protected void Writer_ItemProcessed(object sender, EventArgs e)
		{
			UpdateProgressBar(((Writer)sender).ItemsProcessed);
		}

		protected void UpdateProgressBar(Int64 current)
		{
			// Progress events may arrive off the UI thread; in that case the update is marshalled
			// through Invoke and re-enters this method on the UI thread.
			if (uxProgressBar.InvokeRequired)
			{
				this.Invoke(new System.Threading.ParameterizedThreadStart(o => UpdateProgressBar(current)), new object[] { current });
			}
			else
			{
				try
				{
					// A value outside Minimum to Maximum makes the setter throw ArgumentException,
					// which is ignored, so the bar just keeps its last value.
					uxProgressBar.Value = (Int32)current;
				}
				catch (ArgumentException) { }
			}
		}

		#endregion


		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container, which owns the tool tip, is disposed only on explicit
			// disposal.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblFileout = new System.Windows.Forms.Label();
			this.cmbFileout = new System.Windows.Forms.Button();
			this.uxFileout = new System.Windows.Forms.TextBox();
			this.uxFilein = new System.Windows.Forms.TextBox();
			this.cmdFilein = new System.Windows.Forms.Button();
			this.lblFilein = new System.Windows.Forms.Label();
			this.uxCancel = new System.Windows.Forms.Button();
			this.uxOK = new System.Windows.Forms.Button();
			this.uxToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.uxProgressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblFileout
			// 
			this.lblFileout.AutoSize = true;
			this.lblFileout.Location = new System.Drawing.Point(12, 42);
			this.lblFileout.Name = "lblFileout";
			this.lblFileout.Size = new System.Drawing.Size(52, 13);
			this.lblFileout.TabIndex = 0;
			this.lblFileout.Text = "Filename:";
			// 
			// cmbFileout
			// 
			this.cmbFileout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmbFileout.Location = new System.Drawing.Point(440, 35);
			this.cmbFileout.Name = "cmbFileout";
			this.cmbFileout.Size = new System.Drawing.Size(34, 25);
			this.cmbFileout.TabIndex = 2;
			this.cmbFileout.Text = "...";
			this.cmbFileout.UseVisualStyleBackColor = true;
			this.cmbFileout.Click += new System.EventHandler(this.cmbFileout_Click);
			// 
			// uxFileout
			// 
			this.uxFileout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxFileout.Location = new System.Drawing.Point(165, 38);
			this.uxFileout.Name = "uxFileout";
			this.uxFileout.ReadOnly = true;
			this.uxFileout.Size = new System.Drawing.Size(269, 20);
			this.uxFileout.TabIndex = 2;
			this.uxFileout.TabStop = false;
			// 
			// uxFilein
			// 
			this.uxFilein.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxFilein.Location = new System.Drawing.Point(165, 12);
			this.uxFilein.Name = "uxFilein";
			this.uxFilein.ReadOnly = true;
			this.uxFilein.Size = new System.Drawing.Size(269, 20);
			this.uxFilein.TabIndex = 5;
			this.uxFilein.TabStop = false;
			// 
			// cmdFilein
			// 
			this.cmdFilein.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdFilein.Location = new System.Drawing.Point(440, 9);
			this.cmdFilein.Name = "cmdFilein";
			this.cmdFilein.Size = new System.Drawing.Size(34, 25);
			this.cmdFilein.TabIndex = 1;
			this.cmdFilein.Text = "...";
			this.cmdFilein.UseVisualStyleBackColor = true;
			this.cmdFilein.Click += new System.EventHandler(this.cmdFilein_Click);
			// 
			// lblFilein
			// 
			this.lblFilein.AutoSize = true;
			this.lblFilein.Location = new System.Drawing.Point(12, 16);
			this.lblFilein.Name = "lblFilein";
			this.lblFilein.Size = new System.Drawing.Size(81, 13);
			this.lblFilein.TabIndex = 3;
			this.lblFilein.Text = "Points filename:";
			// 
			// uxCancel
			// 
			this.uxCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxCancel.CausesValidation = false;
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.Location = new System.Drawing.Point(399, 79);
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Size = new System.Drawing.Size(74, 26);
			this.uxCancel.TabIndex = 4;
			this.uxCancel.Text = "Cancel";
			this.uxCancel.UseVisualStyleBackColor = true;
			// 
			// uxOK
			// 
			this.uxOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uxOK.Location = new System.Drawing.Point(320, 79);
			this.uxOK.Name = "uxOK";
			this.uxOK.Size = new System.Drawing.Size(74, 26);
			this.uxOK.TabIndex = 3;
			this.uxOK.Text = "OK";
			this.uxOK.UseVisualStyleBackColor = true;
			this.uxOK.Click += new System.EventHandler(this.uxOK_Click);
			// 
			// uxProgressBar
			// 
			this.uxProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.uxProgressBar.Location = new System.Drawing.Point(0, 107);
			this.uxProgressBar.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
			this.uxProgressBar.Name = "uxProgressBar";
			this.uxProgressBar.Size = new System.Drawing.Size(485, 10);
			this.uxProgressBar.TabIndex = 25;
			this.uxProgressBar.Visible = false;
			// 
			// PointsAnalisysReportForm
			// 
			this.AcceptButton = this.uxOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.uxCancel;
			this.ClientSize = new System.Drawing.Size(485, 117);
			this.Controls.Add(this.uxProgressBar);
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxOK);
			this.Controls.Add(this.uxFilein);
			this.Controls.Add(this.cmdFilein);
			this.Controls.Add(this.lblFilein);
			this.Controls.Add(this.uxFileout);
			this.Controls.Add(this.cmbFileout);
			this.Controls.Add(this.lblFileout);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PointsAnalisysReportForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Poins Analisys";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
