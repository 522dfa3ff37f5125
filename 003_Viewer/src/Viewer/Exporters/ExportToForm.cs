/*
 * Dialog that exports the current job to one of several on-board formats. The constructor offers
 * formats by licence and job type. Picking a format builds the matching LandXmlExporter, or none
 * for the Dbx entries, and hosts that exporter's optional configuration form inside the settings
 * group. OK then goes one of two ways. ToSelectedExporter serialises the job to a temp file,
 * reparses it into a fresh job and feeds that job's geometry to the exporter. ToSystem1200
 * serialises the job and hands the file to the native Convert call, backing up any existing target
 * folder and restoring it on failure. The format and folder persist in ApplicationStorage and are
 * saved only when the dialog is not cancelled.
 */
using Formats;
using Formats.Zenvitra;
using Formats.GSI;
using Formats.Multipiste;
using Formats.Reports;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ZENLARIX;
using ZENLARIX.Diagnostic;
using ZENLARIX.Forms;
using ZENLARIX.LandXml;
using ZENLARIX.IO;

namespace Viewer.Exporters
{
	public class ExportToForm : Form
	{
		#region Constants
		/// <summary>
		/// Storage keys; FORMAT resolves to "ExportToSettings.Format" and LOCATION to
		/// "ExportToSettings.Location".
		/// </summary>
		private const string ROOT = "ExportToSettings.";
		private const string FORMAT = ROOT + "Format";
		private const string LOCATION = ROOT + "Location";
		/// <summary>
		/// Log file looked up in the system temp folder; it is deleted before Convert runs and read
		/// back if conversion fails.
		/// </summary>
		private const string LandXml2DbxLogFile = "LandXml2Dbx.log";
		#endregion

		#region Enums
		/// <summary>
		/// Chooses the layout branch in SetSettings and is set only in
		/// uxFormat_SelectedIndexChanged; System1200 covers both Dbx combo entries.
		/// </summary>
		private enum Format
		{
			None = 0,
			System1200,
			Gsi,
			Zenvitra,
			Multipiste,
			CenterlineReport,
		}
		#endregion

		#region Fields
		/// <summary>
		/// Combo item texts, filled by Localizate; a selection is resolved by comparing the item
		/// against these strings.
		/// </summary>
		private string DbxFormat;
		private string DbxRoadRunner;
		private string GsiFormat;
		private string ZenvitraFormat;
		private string MultipisteFormat;
		private string CenterlineReport;

		/// <summary>
		/// _Exporter being null marks the native Convert path in uxOK_Click.
		/// </summary>
		private IJob _Job;
		private LandXmlExporter _Exporter;
		private Format _SelectedFormat;

		private bool _Overwrite;
		#endregion

		#region Windows.API
		[DllImport("Wraper.dll", SetLastError = true, CharSet = CharSet.Auto)]
		private static extern bool JobBrowseDlg(bool open, [MarshalAs(UnmanagedType.LPStr)]StringBuilder jobName, ref int jobType);

		/// <summary>
		/// ToSystem1200 treats any return value other than 0 as a failed conversion.
		/// </summary>
		[DllImport("Wraper.dll", SetLastError = true)]
		private static extern int Convert(int type, [In, MarshalAs(UnmanagedType.LPWStr)]string landXmlFilename, [In, MarshalAs(UnmanagedType.LPWStr)]string jobLocation, [In, MarshalAs(UnmanagedType.LPWStr)]string jobName, bool overwrite, double toleranceH, double toleranceV, bool stationShiftUsed, IntPtr HWND);
		#endregion
		public ExportToForm(IJob job)
		{
			// Throws before InitializeComponent, so no controls are built for a null job.
			if (job == null) { throw new ArgumentNullException(); }
			_Job = job;
			InitializeComponent();
			// Must run before items are added, because the item strings are the fields it sets; a
			// null item would make Items.Add throw.
			Localizate();
			// Keeps the tooltip showing the full path, which may be wider than the box.
			uxLocation.TextChanged += delegate(object sender, EventArgs e) { uxToolTip.SetToolTip(uxLocation, uxLocation.Text); };
			// Only formats that are licensed and fit the job type are offered; GSI, Zenvitra and
			// Multipiste apply only to cross-section and string-line road jobs.
			if (Program.App.IsAvailable(App.ExporterKind.Dbx))
			{
				// Dtm and Pla jobs get only the Dbx entry; road-like types get RoadRunner plus the
				// centerline report; other types get nothing from this switch.
				switch (_Job.Type)
				{
					case JobType.Pla:
					case JobType.Dtm:
						uxFormat.Items.Add(DbxFormat);
						break;
					case JobType.Road:
					case JobType.RoadStrLn:
					case JobType.RoadCrSec:
					case JobType.Rail:
					case JobType.Tunnel:
						uxFormat.Items.Add(DbxRoadRunner);
						uxFormat.Items.Add(CenterlineReport);
						break;
				}
			}
			if (_Job.Type == JobType.RoadCrSec || _Job.Type == JobType.RoadStrLn)
			{
				if (Program.App.IsAvailable(App.ExporterKind.GSIRoadEd))
				{
					uxFormat.Items.Add(GsiFormat);
				}
				if (Program.App.IsAvailable(App.ExporterKind.Zenvitra))
				{
					uxFormat.Items.Add(ZenvitraFormat);
				}
				if (Program.App.IsAvailable(App.ExporterKind.Multipiste))
				{
					uxFormat.Items.Add(MultipisteFormat);
				}
			}
		}

		#region Localization
		void Localizate()
		{
			//main panel
			Text = D2F.Viewer.FrmExportTo;
			lblFormat.Text = D2F.Viewer.FrmExportToFormat;
			lblLocation.Text = D2F.Viewer.FrmExportToLocation;
			lblName.Text = D2F.Viewer.FrmExportToName;
			uxSettings.Text = D2F.Viewer.FrmExportToSettings;
			uxOK.Text = D2F.Common.BtnOK;
			uxCancel.Text = D2F.Common.BtnCancel;
			// On ZalnoLix both Dbx entries carry the same text, and both map to System1200.
			if (Program.App.IsZalnoLix)
			{
				DbxFormat = "ZalnoLix";
				DbxRoadRunner = DbxFormat;
			}
			else
			{
				DbxFormat = D2F.Viewer.MoExporterDbx;
				DbxRoadRunner = D2F.Viewer.MoExporterRoadRunner;
			}
			GsiFormat = D2F.Viewer.MoExporterGsi;
			ZenvitraFormat = D2F.Viewer.MoExporterZenvitra;
			MultipisteFormat = D2F.Viewer.MoExporterMultipiste;
			CenterlineReport = D2F.Viewer.MoExporterCenterline;
		}
		#endregion

		#region Overrides
		protected override void OnLoad(EventArgs e)
		{
			// Setting the selection raises SelectedIndexChanged, so the configuration form is
			// hosted before base.OnLoad shows the dialog.
			LoadSettings();
			base.OnLoad(e);
		}

		protected override void OnClosed(EventArgs e)
		{
			// Cancel skips saving, so an abandoned dialog keeps the earlier settings; the OK paths
			// set DialogResult.OK before calling Close.
			if (DialogResult != DialogResult.Cancel)
			{
				SaveSetings();
			}
			foreach (Control control in uxExporterSetttingsPanel.Controls)
			{
				Form f = control as Form;
				if (f != null) { f.Close(); }
			}
			base.OnClosed(e);
		}

        protected override void OnHelpRequested(HelpEventArgs hlpevent)
        {
            Help.ShowHelp(this, Program.App.HelpFile, HelpNavigator.Topic, "/D2F/Design_to_Field__Creating_an_on-board_job.htm");
            hlpevent.Handled = true;
        }
		#endregion

		#region Methods
		private void LoadSettings()
		{
			// Whether LOCATION exists decides if stored settings are used; without it the first
			// format and the user's documents folder are the defaults.
			ApplicationStorage storage = ApplicationStorage.Instance();
			object key = storage[LOCATION];
			if (key == null)
			{
				uxFormat.SelectedIndex = 0;
				uxLocation.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			else
			{
				uxFormat.SelectedItem = (string)storage[FORMAT];
				uxLocation.Text = (string)storage[LOCATION];
			}
			// A stored format that is not in this job's list leaves SelectedItem null and falls
			// back to the first entry; with an empty list, index 0 raises
			// ArgumentOutOfRangeException.
			if (uxFormat.SelectedItem == null) { uxFormat.SelectedIndex = 0; }
		}

		private void SaveSetings()
		{
			ApplicationStorage storage = ApplicationStorage.Instance();
			storage[FORMAT] = (string)uxFormat.SelectedItem;
			try
			{
				// A path with an extension is stored as its directory, so "C:\out\road.txt" stores
				// "C:\out"; a folder named "v1.2" counts as having an extension too. An
				// ArgumentException from invalid characters is logged and leaves LOCATION as it
				// was.
				if (Path.HasExtension(uxLocation.Text)) { storage[LOCATION] = Path.GetDirectoryName(uxLocation.Text); }
				else { storage[LOCATION] = uxLocation.Text; }
			}
			catch (ArgumentException ex)
			{
				Log.Error(ex, "SaveSetings");
			}
		}

		/// <summary>
		/// Detaches from the old exporter before swapping, so a discarded exporter no longer drives
		/// prompts or progress; passing null only detaches.
		/// </summary>
		private void SetExporter(LandXmlExporter exporter)
		{
			if (_Exporter != null)
			{
				_Exporter.BeforeOverwrite -= new EventHandler<CancelEventArgs<string>>(Exporter_BeforeOverwrite);
				_Exporter.GeometryProcessed -= new EventHandler<EventArgs>(Exporter_GeometryProcessed);
			}
			_Exporter = exporter;
			if (_Exporter != null) 
			{
				_Exporter.BeforeOverwrite += new EventHandler<CancelEventArgs<string>>(Exporter_BeforeOverwrite);
				_Exporter.GeometryProcessed += new EventHandler<EventArgs>(Exporter_GeometryProcessed);
			}
		}

		/// <summary>
		/// Hosts configurationForm as a borderless child in the settings panel, or drops the
		/// settings group when it is null. Then it re-lays out the name row and buttons for
		/// _SelectedFormat and lets the dialog resize.
		/// </summary>
		private void SetSettings(Form configurationForm)
		{
			if (configurationForm != null)
			{
				configurationForm.TopLevel = false;
				// Mono centres a hosted form on the screen (CenterScreen), out of the panel.
				configurationForm.StartPosition = FormStartPosition.Manual;
				configurationForm.FormBorderStyle = FormBorderStyle.None;
				// Centres a narrower form; for example, a 339 px group and a 300 px form move Left
				// by 19.
				if (configurationForm.Width < uxSettings.Width) { configurationForm.Left += (uxSettings.Width - configurationForm.Width) / 2; }
				uxExporterSetttingsPanel.Controls.Clear();
				uxExporterSetttingsPanel.Controls.Add(configurationForm);
				configurationForm.Show();
				Controls.Remove(uxSettings);
				Controls.Add(uxSettings);
			}
			else
			{
				uxExporterSetttingsPanel.Controls.Clear();
				Controls.Remove(uxSettings);
				uxSettings.Height = 0;
			}

			//reordering
			switch (_SelectedFormat)
			{
				// These formats write into the chosen folder without a name, so the name row is
				// removed and the settings take its place.
				case Format.Gsi:
				case Format.Zenvitra:
				case Format.Multipiste:
					lblLocation.Text = D2F.Viewer.FrmExportToLocation;
					Controls.Remove(lblName);
					Controls.Remove(uxName);
					uxSettings.Top = uxName.Top;
					break;
				case Format.CenterlineReport:
					Controls.Add(lblName);
					Controls.Add(uxName);
					lblLocation.Text = D2F.Viewer.FrmReportClFolder;
					lblName.Text = D2F.Viewer.FrmReportClFilename;
					uxSettings.Top = uxName.Top + uxName.Height + uxName.Margin.Bottom + uxSettings.Padding.Top;
					SetName();
					// A report name without an extension gets ".txt", so "Road" becomes
					// "Road.txt".
					if (string.IsNullOrEmpty(Path.GetExtension(uxName.Text))) { uxName.Text += ".txt"; }
					break;
				case Format.System1200:
					Controls.Add(lblName);
					Controls.Add(uxName);
					lblLocation.Text = D2F.Viewer.FrmExportToLocation;
					lblName.Text = D2F.Viewer.FrmExportToName;
					uxSettings.Top = uxName.Top + uxName.Height + uxName.Margin.Bottom + uxSettings.Padding.Top;
					SetName();
					// The System1200 name becomes a folder, so an extension is stripped:
					// "Road.txt" becomes "Road". A name that is only an extension, such as ".txt",
					// gives index 0 and is kept.
					if (!string.IsNullOrEmpty(Path.GetExtension(uxName.Text)))
					{
						int index = uxName.Text.LastIndexOf(Path.GetExtension(uxName.Text));
						if (index > 0) { uxName.Text = uxName.Text.Substring(0, index); }
					}
					break;
			}
			uxOK.Top = uxSettings.Bottom + uxOK.Margin.Top;
			uxCancel.Top = uxOK.Top;

			PerformLayout();

			// GrowAndShrink lets the dialog also shrink when the new layout is smaller than the
			// previous one.
			AutoSize = false;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			AutoSize = true;
		}

		private void SelectLocation()
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = D2F.Viewer.MsgSelectFolder;
			dialog.SelectedPath = uxLocation.Text;
			DialogResult result = dialog.ShowDialog(this);
			// A cancelled browse leaves the location unchanged.
			if (result == DialogResult.OK) { uxLocation.Text = dialog.SelectedPath; }
			uxToolTip.SetToolTip(uxLocation, uxLocation.Text);
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// If the item matches no branch, the previous _SelectedFormat and _Exporter stay and the
		/// settings group is removed. GSI and Multipiste have no configuration form; Zenvitra has
		/// one only when an alignment with cross sections exists.
		/// </summary>
		void uxFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			Form configurationForm = null;
			if (((string)uxFormat.SelectedItem) == GsiFormat)
			{
				_SelectedFormat = Format.Gsi;
				SetExporter(new Formats.GSI.Exporter());
			}
			else if (((string)uxFormat.SelectedItem) == ZenvitraFormat)
			{
				_SelectedFormat = Format.Zenvitra;
				SetExporter(new Formats.Zenvitra.Exporter());
				// The cast relies on SetExporter having just stored this instance in _Exporter.
				if (_Job.LayerCollection.FindAlignmentWithCrSec() != null) { configurationForm = new TPS1000ConfigForm((Formats.Zenvitra.Exporter)_Exporter, _Job); }
			}
			else if (((string)uxFormat.SelectedItem) == MultipisteFormat)
			{
				_SelectedFormat = Format.Multipiste;
				SetExporter(new Formats.Multipiste.Exporter());
			}
			else if (((string)uxFormat.SelectedItem) == CenterlineReport)
			{
				_SelectedFormat = Format.CenterlineReport;
				SetExporter(new CenterlineReporter());
				configurationForm = new CenterlineReportConfigForm((CenterlineReporter)_Exporter, _Job);
			}
			else if (((string)uxFormat.SelectedItem) == DbxFormat || ((string)uxFormat.SelectedItem) == DbxRoadRunner)
			{
				_SelectedFormat = Format.System1200;
				// A null exporter sends uxOK_Click to ToSystem1200.
				SetExporter(null);
				switch (_Job.Type)
				{
					case JobType.Unknown:
					case JobType.Dtm:
					case JobType.Pla:
						break;
					default:
						configurationForm = new ToDbxConfigForm(_Job);
						break;
				}
			}
			SetSettings(configurationForm);
		}

		void uxLocationSelector_Click(object sender, EventArgs e)
		{
			SelectLocation();
		}

		void uxOK_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Refresh repaints the hosted settings form right away, before the blocking export
			// starts.
			if (uxExporterSetttingsPanel.Controls.Count == 1)
			{
				Form settings = uxExporterSetttingsPanel.Controls[0] as Form;
				settings.Refresh();
			}
			try
			{
				// Only the centerline report and the native path use uxName, so only they check
				// it. On an invalid name, focus returns to the box and the dialog stays open.
				if (_Exporter != null)
				{
					if (_Exporter is CenterlineReporter)
					{
						if (!StringHelper.IsValidFilename(uxName.Text))
						{
							uxName.Focus();
						}
						else
						{
							ToSelectedExporter();
						}
					}
					else
					{
						ToSelectedExporter();
					}
					
				}
				else
				{
					if (StringHelper.IsValidFilename(uxName.Text))
					{
						ToSystem1200();
					}
					else
					{
						uxName.Focus();
					}
				}
			}
			catch (IOException ex)
			{
				Log.Error(ex, "uxOK_Click");
                MessageBox.Show(ex.Message, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}
			catch (UnauthorizedAccessException ex)
			{
				Log.Error(ex, "uxOK_Click");
                MessageBox.Show(ex.Message, String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
			}

			Cursor.Current = Cursors.Default;
		}

		#region Exporter
		void Exporter_GeometryProcessed(object sender, EventArgs e)
		{
			UpdateProgressBar(_Exporter.GeometriesRead);
		}

		private void UpdateProgressBar(int current)
		{
			// Events may come from a worker thread, so the update is marshalled to the UI thread;
			// the delegate ignores its argument and reuses the captured value.
			if (uxProgressBar.InvokeRequired)
			{
				Invoke(new ParameterizedThreadStart(delegate(object o) { UpdateProgressBar(current); }), new object[] { current });
			}
			else
			{
				// Maximum is refreshed on every call; an out-of-range value raises
				// ArgumentException, which is swallowed so a progress update never stops the
				// export.
				try { uxProgressBar.Maximum = _Exporter.GeometryCount; uxProgressBar.Value = current; }
				catch (ArgumentException) { }
			}
		}

		void Exporter_BeforeOverwrite(object sender, CancelEventArgs<string> e)
		{
			// Yes overwrites the file. Cancel skips it and stops the whole export. No offers
			// another name: for "C:\out\road.gsi" the filter is "(*.gsi)|*.gsi", and cancelling
			// that dialog skips only this file.
			DialogResult result = System.Windows.Forms.MessageBox.Show(D2F.Common.MsgFileExistFormat(e.Data), D2F.Common.ErrAttention, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			if (result == DialogResult.Yes) { e.Cancel = false; }
			else if (result == DialogResult.Cancel) { e.Cancel = true; if (_Exporter != null) { _Exporter.Cancel(); } }
			else
			{
				SaveFileDialog sfd = new SaveFileDialog();
				if (Path.HasExtension(e.Data))
				{
					string extension = Path.GetExtension(e.Data);
					if (!string.IsNullOrEmpty(extension)) { sfd.Filter = string.Format("(*.{0})|*.{0}", extension.TrimStart(new char[] { '.' })); }
				}
				sfd.InitialDirectory = uxLocation.Text;
				result = sfd.ShowDialog();
				if (result == DialogResult.OK)
				{
					e.Data = sfd.FileName;
					e.Cancel = false;
				}
				else { e.Cancel = true; }
			}
		}
		#endregion

		/// <summary>
		/// Errors are gathered in the report rather than rethrown, and the dialog closes with OK
		/// afterwards whether or not the export succeeded.
		/// </summary>
		private void ToSelectedExporter()
		{
			string fileName = String.Empty;
			ReportForm report = new ReportForm();

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (!Directory.Exists(uxLocation.Text)) { Directory.CreateDirectory(uxLocation.Text); }
				// The temp file holds the serialised job and is removed in the finally block.
				fileName = Path.GetTempFileName();

				// A failed export or parse returns null, and the next use of job throws; the
				// general catch below reports it.
				IJob job = CreatetJobToExport(fileName);

				Cursor.Current = Cursors.WaitCursor;
				_Exporter.Folder = uxLocation.Text;
				uxProgressBar.Visible = true;
				uxProgressBar.Minimum = 0;
				int height = Height;
				AutoSize = false;
				// Adds 15 px for the progress bar, which matches its 15 px top margin.
				Height = height + 15;
				
				if (_Exporter is CenterlineReporter)
				{
					CenterlineReporter reporter = _Exporter as CenterlineReporter;
					if (reporter is not null)
					{
						reporter.Filename = uxName.Text;
						_Exporter.Export(job.GeometryCollection, job.Units);
					}
				}
				else
				{
					// String-line jobs export each road layer's centerline in its own call, taking
					// the layer from the reparsed copy by name.
					if (job.Type == JobType.RoadStrLn)
					{
						foreach (ILayer layer in _Job.LayerCollection)
						{
							RoadLayer rl = layer as RoadLayer;
							// Layers that are not a RoadLayer are skipped; later road layers are
							// still exported.
							if (rl == null) { continue; }
							if (rl.Centerline is not null)
							{
								if (job.LayerCollection.Contains(rl.Name))
								{
									RoadLayer rlOthers = job.LayerCollection[rl.Name] as RoadLayer;
									if (rlOthers is not null)
									{
										XmlGeometryCollection cen = new XmlGeometryCollection();
										cen.Add(rlOthers.Centerline);
										_Exporter.Export(cen, job.Units);
									}
								}
							}
							else
							{
								report.Items.AddWarning(D2F.Viewer.MsgLayerWithoutCenterlineFormat(layer.Name));
							}
						}
					}
					else if (job.Type == JobType.RoadCrSec)
					{
						// Other types export only the first layer; with no layers nothing is
						// written and the success message lists no files.
						if (job.LayerCollection.Count > 0)
						{
							_Exporter.Export(job.LayerCollection[0].GeometryCollection, job.Units);
						}
					}
					else
					{
						if (job.LayerCollection.Count > 0)
						{
							_Exporter.Export(job.LayerCollection[0].GeometryCollection, job.Units);
						}
					}
				}
			}
			catch (IOException ex)
			{
				Log.Error(ex, "uxOK_Click");
				report.Items.AddError(D2F.Viewer.ErrExportFormat(ex.Message));
				// Every failure branch deletes the files written so far.
				DeleteFiles();
			}
			catch (NoConvertibleGeometryException ex)
			{
				string message = string.Empty;
				Log.Error(ex, "uxOK_Click");
				// A DesignElement entry picks a prefix message; a missing or unknown value leaves
				// the prefix empty, so the message starts with a space.
				if (ex.Data != null && ex.Data.Contains(NoConvertibleGeometryException.DataKey.DesignElement))
				{
					switch ((NoConvertibleGeometryException.ElementDataValue)ex.Data[NoConvertibleGeometryException.DataKey.DesignElement])
					{
						case Formats.NoConvertibleGeometryException.ElementDataValue.CoordGeom:
							message = D2F.Viewer.ErrExportHz1;
							break;
						case Formats.NoConvertibleGeometryException.ElementDataValue.Profile:
							message = D2F.Viewer.ErrExportVt1;
							break;
						case Formats.NoConvertibleGeometryException.ElementDataValue.CrossSection:
							message = D2F.Viewer.ErrExportCrSec1;
							break;
					}
				}
				message += " " + D2F.Viewer.ErrGeometryConvertFormat(ex.Geometry);
				report.Items.AddError(message);
				DeleteFiles();
			}
			catch (Exception ex)
			{
				Log.Error(ex, "uxOK_Click");
				report.Items.AddError(D2F.Viewer.ErrExportFormat(ex.Message));
				DeleteFiles();
			}
			finally
			{
				try { File.Delete(fileName); }
				catch (IOException ex) { Log.Error(ex, "uxOK_Click"); }
			}
			Cursor.Current = Cursors.Default;
			// The file list is added only on success without cancellation; the report opens only
			// if it holds any item.
			if (report.Items.ErrorCount == 0 && !_Exporter.IsCanceled)
			{
				report.Items.AddInfo(D2F.Viewer.MsgFilesCreatedInFolderFormat(_Exporter.Folder));
				report.Items.Indent();
				foreach (string file in _Exporter.FileCollection)
				{
					report.Items.AddMessage(file);
				}
				report.Items.UnIndent();
			}
			if (report.Items.Count > 0) { report.ShowDialog(this); }
			DialogResult = DialogResult.OK;
			Close();
		}

		private void DeleteFiles()
		{
			// The exporter deletes the files by the paths they were created at, which may lie
			// outside Folder when an overwrite prompt chose another name.
			_Exporter.DeleteFiles();
		}

		/// <summary>
		/// Round-trips the job through text: _Job.Export writes it, JobBase parses it, and
		/// JobBase.Create builds a new job of the same type, followed by OnParsed. It returns null
		/// if writing or parsing fails.
		/// </summary>
		private IJob CreatetJobToExport(string tempFile)
		{
			IJob job = null;

			using (StreamWriter writer = new StreamWriter(tempFile))
			{
				if (_Job.Export(writer))
				{
					JobBase jobBase = new JobBase();
					jobBase.Filename = tempFile;
					if (jobBase.Parse())
					{
						job = JobBase.Create(_Job.Type, jobBase);
						((JobBase)job).OnParsed();
					}
				}
				writer.Close();
			}
			return job;
		}

		private void SetName()
		{
			// The project name is used only when it is non-empty, has no control characters or \ ?
			// * : " > < | /, is not a device name such as CON, NUL, COM1 or LPT1 (with or without
			// an extension), and does not start with a dot. "Road A" passes; "CON.txt" falls back
			// to the label text without its colon, so "Name:" becomes "Name".
			if (!string.IsNullOrEmpty(_Job.Project.Name) && Regex.IsMatch(_Job.Project.Name, "^(?!^(PRN|AUX|CLOCK\\$|NUL|CON|COM\\d|LPT\\d|\\..*)(\\..+)?$)[^\\x00-\\x1f\\\\?*:\\\"><|/]+$", RegexOptions.IgnoreCase))
			{
				uxName.Text = _Job.Project.Name;
			}
			else
			{
				uxName.Text = lblName.Text.Replace(":", String.Empty).Trim();
			}
		}

		/// <summary>
		/// The target folder is the location joined with the name. An existing folder with no files
		/// at any depth is deleted. A non-empty one is moved aside, after confirmation, to the
		/// "_@_bck_@_" suffix, replacing an older backup; the finally block removes or restores it.
		/// </summary>
		private void ToSystem1200()
		{
			Cursor.Current = Cursors.WaitCursor;
			string newDirectory = Path.Combine(uxLocation.Text, uxName.Text);
			bool error = false;
			if (Directory.Exists(newDirectory))
			{
				if (Directory.GetFiles(newDirectory, "*", SearchOption.AllDirectories).GetLength(0) == 0)
				{
					Directory.Delete(newDirectory);
				}
				else
				{
					// Cancel returns before anything changes, and the dialog stays open.
					if (DialogResult.Cancel == MessageBox.Show(D2F.Viewer.MsgJobExist, D2F.Common.ErrAttention, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)) { return; }
					if (Directory.Exists(newDirectory + "_@_bck_@_")) { Directory.Delete(newDirectory + "_@_bck_@_", true); }
					Directory.Move(newDirectory, newDirectory + "_@_bck_@_");
				}
			}
			Directory.CreateDirectory(newDirectory);
			string tempFilename = String.Empty;

			try
			{
				JobType type = _Job.Type;
				tempFilename = Path.GetTempFileName();
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("Exporting job...");
				sb.AppendLine(String.Format("JobName: {0}", uxName.Text));
				sb.AppendLine(String.Format("JobType: {0}", type.ToString()));
				sb.AppendLine(String.Format("FileName: {0}", tempFilename));
				Trace.WriteLine(sb.ToString());
				using (StreamWriter writter = new StreamWriter(tempFilename))
				{
					if (!_Job.Export(writter))
					{
						error = true;
						// This return still runs the finally block with error set, which removes
						// the new folder and restores the backup, but the dialog stays open.
						return;
					}
				}
				// Type codes for Convert: Dtm 1, Pla 2, the road types 3, Rail 4, Tunnel 5; any
				// other type stays 0.
				int typeInt = 0;
				switch (type)
				{
					case JobType.Pla:
						typeInt = 2;
						break;
					case JobType.Dtm:
						typeInt = 1;
						break;
					case JobType.Road:
					case JobType.RoadStrLn:
					case JobType.RoadCrSec:
						typeInt = 3;
						break;
					case JobType.Rail:
						typeInt = 4;
						break;
					case JobType.Tunnel:
						typeInt = 5;
						break;
				}
				// Clearing the old log ensures a log found after a failure comes from this run.
				DeleteLandXml2DbxLog();
				uxOK.Enabled = uxCancel.Enabled = false;
				int height = this.Height;
				AutoSize = false;
				this.Height = height + 15;
				double hToll = 0.0;
				double vToll = 0.0;
				// Tolerances come from the hosted ToDbxConfigForm; they stay 0.0 for Pla and Dtm
				// jobs or when no such form is hosted.
				if (type != JobType.Pla && type != JobType.Dtm)
				{
					ToDbxConfigForm settings = uxExporterSetttingsPanel.Controls[0] as ToDbxConfigForm;
					if (settings != null)
					{
						hToll = settings.ToleranceHorizontal;
						vToll = settings.ToleranceVertical;
					}
				}
                bool convertError = false;
				try
				{
					if (0 != Convert(typeInt, tempFilename, newDirectory, uxName.Text, _Overwrite, hToll, vToll, true, this.Handle))
					{
						convertError = true;
					}
				}
				catch (Exception ex)
				{
					convertError = true;
					Log.Error(ex, "Export.Convert");
					error = true;
				}
				if (convertError)
				{
					error = true;
					// Without a log file, only a generic error box is shown.
					if (GetLandXml2DbxLog(out string[] logMessage))
					{
						using (ReportForm report = new ReportForm())
						{
							report.Items.AddError(D2F.Viewer.ErrDbGenerating);

							// The first log line is blanked before the rest is listed.
							if (logMessage.Length > 0) { logMessage[0] = string.Empty; }
							foreach (string message in logMessage)
							{
								report.Items.AddMessage(message);
							}
							report.ShowDialog(this);
						}
					}
					else
					{
						System.Windows.Forms.MessageBox.Show(D2F.Viewer.ErrDbGenerating, D2F.Common.ErrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (IOException ex)
			{
				System.Windows.Forms.MessageBox.Show(D2F.Viewer.ErrDbGenerating, D2F.Common.ErrError, MessageBoxButtons.OK, MessageBoxIcon.Error);
				error = true;
				Log.Error(ex, "ToSystem1200");
			}
			finally
			{
				try
				{
					// On success the backup is removed; on failure the partial folder is deleted
					// and the backup moved back into place.
					if (!error)
					{
						if (Directory.Exists(newDirectory + "_@_bck_@_")) { Directory.Delete(newDirectory + "_@_bck_@_", true); }
					}
					else
					{
						if (Directory.Exists(newDirectory)) { Directory.Delete(newDirectory, true); }
						if (Directory.Exists(newDirectory + "_@_bck_@_")) { Directory.Move(newDirectory + "_@_bck_@_", newDirectory); }
					}
					File.Delete(tempFilename);
				}
				catch (IOException ex)
				{
					Log.Error(ex, "ToSystem1200");
				}
			}
			Cursor.Current = Cursors.Default;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Returns false, after logging, when the old log could not be deleted.
		/// </summary>
		private bool DeleteLandXml2DbxLog()
		{
			try
			{
				string fileName = Path.Combine(Path.GetTempPath(), LandXml2DbxLogFile);
				if (File.Exists(fileName)) { File.Delete(fileName); }
			}
			catch (Exception ex)
			{
				Log.Error(ex, "DeleteLandXml2DbxLog");
				return false;
			}
			return true;
		}

		/// <summary>
		/// A missing log yields an empty array and false.
		/// </summary>
		private bool GetLandXml2DbxLog(out string[] logMessage)
		{
			string fileName = Path.Combine(Path.GetTempPath(), LandXml2DbxLogFile);
			if (!File.Exists(fileName))
			{
				logMessage = new string[0];
				return false;
			}
			logMessage = File.ReadAllLines(fileName);
			return true;
		}

		/// <summary>
		/// Trims the name in place; an invalid name shows an error next to the label and cancels
		/// validation, keeping focus in the box.
		/// </summary>
		private void uxName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			uxName.Text = uxName.Text.Trim();
			if (!StringHelper.IsValidFilename(uxName.Text))
			{
				errorProvider1.SetError(lblName, D2F.Common.ErrTtInvalidValue);
				e.Cancel = true;
			}
			else { errorProvider1.SetError(lblName, string.Empty); }
		}
		#endregion

		#region Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button uxCancel;
		private System.Windows.Forms.Button uxOK;
		private System.Windows.Forms.ToolTip uxToolTip;
		private System.Windows.Forms.Label lblFormat;
		private System.Windows.Forms.ComboBox uxFormat;
		private System.Windows.Forms.GroupBox uxSettings;
		private System.Windows.Forms.Panel uxExporterSetttingsPanel;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Button uxLocationSelector;
		private System.Windows.Forms.TextBox uxLocation;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.ProgressBar uxProgressBar;
		internal System.Windows.Forms.TextBox uxName;
		private System.Windows.Forms.ErrorProvider errorProvider1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// uxCancel does not cause validation and carries DialogResult.Cancel, so it closes even
		/// with an invalid name, and OnClosed then skips saving. uxName limits typed input to 27
		/// characters.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.uxCancel = new System.Windows.Forms.Button();
			this.uxOK = new System.Windows.Forms.Button();
			this.uxToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.lblFormat = new System.Windows.Forms.Label();
			this.uxFormat = new System.Windows.Forms.ComboBox();
			this.uxSettings = new System.Windows.Forms.GroupBox();
			this.uxExporterSetttingsPanel = new System.Windows.Forms.Panel();
			this.lblLocation = new System.Windows.Forms.Label();
			this.uxLocationSelector = new System.Windows.Forms.Button();
			this.uxLocation = new System.Windows.Forms.TextBox();
			this.uxName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.uxProgressBar = new System.Windows.Forms.ProgressBar();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.uxSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// uxCancel
			// 
			this.uxCancel.CausesValidation = false;
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.Location = new System.Drawing.Point(277, 131);
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Size = new System.Drawing.Size(74, 26);
			this.uxCancel.TabIndex = 5;
			this.uxCancel.Text = "Cancel";
			this.uxCancel.UseVisualStyleBackColor = true;
			// 
			// uxOK
			// 
			this.uxOK.Location = new System.Drawing.Point(194, 131);
			this.uxOK.Name = "uxOK";
			this.uxOK.Size = new System.Drawing.Size(74, 26);
			this.uxOK.TabIndex = 4;
			this.uxOK.Text = "OK";
			this.uxOK.UseVisualStyleBackColor = true;
			this.uxOK.Click += new System.EventHandler(this.uxOK_Click);
			// 
			// lblFormat
			// 
			this.lblFormat.AutoSize = true;
			this.lblFormat.Location = new System.Drawing.Point(12, 15);
			this.lblFormat.Name = "lblFormat";
			this.lblFormat.Size = new System.Drawing.Size(42, 13);
			this.lblFormat.TabIndex = 17;
			this.lblFormat.Text = "Format:";
			// 
			// uxFormat
			// 
			this.uxFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.uxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxFormat.FormattingEnabled = true;
			this.uxFormat.Location = new System.Drawing.Point(127, 12);
			this.uxFormat.Name = "uxFormat";
			this.uxFormat.Size = new System.Drawing.Size(221, 21);
			this.uxFormat.TabIndex = 1;
			this.uxFormat.SelectedIndexChanged += new System.EventHandler(this.uxFormat_SelectedIndexChanged);
			// 
			// uxSettings
			// 
			this.uxSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.uxSettings.AutoSize = true;
			this.uxSettings.Controls.Add(this.uxExporterSetttingsPanel);
			this.uxSettings.Location = new System.Drawing.Point(12, 91);
			this.uxSettings.Name = "uxSettings";
			this.uxSettings.Size = new System.Drawing.Size(339, 30);
			this.uxSettings.TabIndex = 18;
			this.uxSettings.TabStop = false;
			this.uxSettings.Text = "Settings";
			// 
			// uxExporterSetttingsPanel
			// 
			this.uxExporterSetttingsPanel.AutoSize = true;
			this.uxExporterSetttingsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.uxExporterSetttingsPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.uxExporterSetttingsPanel.Location = new System.Drawing.Point(3, 16);
			this.uxExporterSetttingsPanel.Name = "uxExporterSetttingsPanel";
			this.uxExporterSetttingsPanel.Size = new System.Drawing.Size(333, 11);
			this.uxExporterSetttingsPanel.TabIndex = 0;
			// 
			// lblLocation
			// 
			this.lblLocation.AutoSize = true;
			this.lblLocation.Location = new System.Drawing.Point(12, 42);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(51, 13);
			this.lblLocation.TabIndex = 21;
			this.lblLocation.Text = "Location:";
			// 
			// uxLocationSelector
			// 
			this.uxLocationSelector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uxLocationSelector.Location = new System.Drawing.Point(319, 40);
			this.uxLocationSelector.Name = "uxLocationSelector";
			this.uxLocationSelector.Size = new System.Drawing.Size(29, 20);
			this.uxLocationSelector.TabIndex = 3;
			this.uxLocationSelector.Text = "...";
			this.uxLocationSelector.UseVisualStyleBackColor = true;
			this.uxLocationSelector.Click += new System.EventHandler(this.uxLocationSelector_Click);
			// 
			// uxLocation
			// 
			this.uxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.uxLocation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.uxLocation.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
			this.uxLocation.Location = new System.Drawing.Point(127, 39);
			this.uxLocation.Name = "uxLocation";
			this.uxLocation.Size = new System.Drawing.Size(182, 20);
			this.uxLocation.TabIndex = 2;
			// 
			// uxName
			// 
			this.uxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.uxName.Location = new System.Drawing.Point(127, 65);
			this.uxName.MaxLength = 27;
			this.uxName.Name = "uxName";
			this.uxName.Size = new System.Drawing.Size(221, 20);
			this.uxName.TabIndex = 4;
			this.uxName.Validating += new System.ComponentModel.CancelEventHandler(this.uxName_Validating);
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(12, 68);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(66, 18);
			this.lblName.TabIndex = 23;
			this.lblName.Text = "Name:";
			// 
			// uxProgressBar
			// 
			this.uxProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.uxProgressBar.Location = new System.Drawing.Point(0, 161);
			this.uxProgressBar.Margin = new System.Windows.Forms.Padding(3, 15, 3, 3);
			this.uxProgressBar.Name = "uxProgressBar";
			this.uxProgressBar.Size = new System.Drawing.Size(360, 10);
			this.uxProgressBar.TabIndex = 24;
			this.uxProgressBar.Visible = false;
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// ExportToForm
			// 
			this.AcceptButton = this.uxOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.uxCancel;
			this.ClientSize = new System.Drawing.Size(360, 171);
			this.Controls.Add(this.uxProgressBar);
			this.Controls.Add(this.uxName);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblLocation);
			this.Controls.Add(this.uxLocationSelector);
			this.Controls.Add(this.uxLocation);
			this.Controls.Add(this.uxSettings);
			this.Controls.Add(this.lblFormat);
			this.Controls.Add(this.uxFormat);
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportToForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ExportTo";
			this.uxSettings.ResumeLayout(false);
			this.uxSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
