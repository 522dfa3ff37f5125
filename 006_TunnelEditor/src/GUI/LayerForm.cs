/*
 * A layer window built on HzSplitedForm, whose lower pane splits again into a profile grid and a
 * profile canvas. The layer binding source becomes the form's binding source, and the profile
 * binding source is tied to the layer's ProfileCollection member. The grid, the base canvas and
 * the row context menu all share that profile source. A change of the current row or of the list
 * redraws the profile canvas. Chainage cells are formatted and parsed through the model's linear
 * unit factor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLARIX.Forms;
using D2F;

namespace TunnelEditor.GUI
{
	/// <summary>
	/// One layer: the canvas shows its profiles along the chainage, the grid lists them (chainage
	/// and theoretical profile) and the second canvas draws the theoretical profile of the current
	/// row.
	/// </summary>
	public class LayerForm : HzSplitedForm
	{
		private System.ComponentModel.IContainer components;
		private SplitContainer _splitContainer2;
		private DataGridView uxProfiles;
		private BindingSource _layerBindingSource;
		private BindingSource _profileBindingSource;
		private DataGridViewTextBoxColumn _colChainage;
		private DataGridViewComboBoxColumn _colProfile;
		private Canvas uxProfileCanvas;

		/// <summary>The canvas with the theoretical profile of the current row.</summary>
		public Canvas ProfileCanvasControl
		{
			get { return uxProfileCanvas; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.uxProfiles = new System.Windows.Forms.DataGridView();
			this._colChainage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colProfile = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this._layerBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this._profileBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.uxProfileCanvas = new ZENLARIX.Forms.Canvas();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this._splitContainer2.Panel1.SuspendLayout();
			this._splitContainer2.Panel2.SuspendLayout();
			this._splitContainer2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxProfiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._layerBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._profileBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this._splitContainer2);
			// 
			// uxCanvas
			// 
			this.uxCanvas.ScaleY = -1F;
			this.uxCanvas.Text = "LayerCanvas";
			// 
			// _splitContainer2
			// 
			this._splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this._splitContainer2.Location = new System.Drawing.Point(0, 0);
			this._splitContainer2.Name = "_splitContainer2";
			this._splitContainer2.Panel1.Controls.Add(this.uxProfiles);
			this._splitContainer2.Panel2.Controls.Add(this.uxProfileCanvas);
			this._splitContainer2.Size = new System.Drawing.Size(713, 184);
			this._splitContainer2.SplitterDistance = 300;
			this._splitContainer2.TabIndex = 2;
			// 
			// uxProfiles
			// 
			this.uxProfiles.AllowUserToAddRows = false;
			this.uxProfiles.AllowUserToResizeRows = false;
			this.uxProfiles.AutoGenerateColumns = false;
			this.uxProfiles.Columns.AddRange(new DataGridViewColumn[] {
			this._colChainage,
			this._colProfile});
			this.uxProfiles.DataSource = this._profileBindingSource;
			this.uxProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uxProfiles.Location = new System.Drawing.Point(0, 0);
			this.uxProfiles.MultiSelect = false;
			this.uxProfiles.Name = "uxProfiles";
			this.uxProfiles.TabIndex = 0;
			this.uxProfiles.CellFormatting += new DataGridViewCellFormattingEventHandler(this.uxProfiles_CellFormatting);
			this.uxProfiles.CellParsing += new DataGridViewCellParsingEventHandler(this.uxProfiles_CellParsing);
			this.uxProfiles.DataError += new DataGridViewDataErrorEventHandler(this.uxProfiles_DataError);
			// 
			// _colChainage
			// 
			this._colChainage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colChainage.DataPropertyName = "Chainage";
			this._colChainage.HeaderText = "Chainage";
			this._colChainage.Name = "_colChainage";
			// 
			// _colProfile
			// 
			this._colProfile.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colProfile.DataPropertyName = "TheoreticalProfileName";
			this._colProfile.HeaderText = "Profile";
			this._colProfile.Name = "_colProfile";
			// 
			// uxProfileCanvas
			// 
			this.uxProfileCanvas.BackColor = System.Drawing.SystemColors.Window;
			this.uxProfileCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uxProfileCanvas.DrawAxis = true;
			this.uxProfileCanvas.Location = new System.Drawing.Point(0, 0);
			this.uxProfileCanvas.Name = "uxProfileCanvas";
			this.uxProfileCanvas.TabIndex = 1;
			this.uxProfileCanvas.Text = "ProfileCanvas";
			// 
			// _layerBindingSource
			// 
			this._layerBindingSource.DataSource = typeof(Layer);
			// 
			// _profileBindingSource
			// 
			this._profileBindingSource.AllowNew = true;
			this._profileBindingSource.AddingNew += new AddingNewEventHandler(this.ProfileBindingSource_AddingNew);
			this._profileBindingSource.CurrentChanged += new EventHandler(this.ProfileBindingSource_CurrentChanged);
			this._profileBindingSource.ListChanged += new ListChangedEventHandler(this.ProfileBindingSource_ListChanged);
			// 
			// LayerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(713, 457);
			this.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._layerBindingSource, "Name", true));
			this.Name = "LayerForm";
			this.Text = "LayerForm";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this._splitContainer2.Panel1.ResumeLayout(false);
			this._splitContainer2.Panel2.ResumeLayout(false);
			this._splitContainer2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxProfiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._layerBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._profileBindingSource)).EndInit();
			this.ResumeLayout(false);
		}

		public LayerForm(MainController controller) : base(controller)
		{
			InitializeComponent();
			this.Icon = GUI.Resources.Icons.Layer16;
			SetupTable(controller);
			BindingSource = this._layerBindingSource;
			// Comes after the layer source is in place, because the profile source is bound to
			// that source's ProfileCollection member.
			CommondFunctions.BindToCurrentMember(_profileBindingSource, _layerBindingSource, "ProfileCollection");
			CanvasControl.BindingSource = this._profileBindingSource;

			ContextMenuRowBinding cmenu = new ContextMenuRowBinding();
			cmenu.BindingSource = this._profileBindingSource;
			this.uxProfiles.ContextMenuStrip = cmenu;
			Localizate();
		}

		private void SetupTable(MainController controller)
		{
			_colChainage.DefaultCellStyle = CommondFunctions.DistancesCellStyle;
			// Profile cells are chosen from the model's theoretical profiles by name.
			_colProfile.DataSource = controller.Model.DesignModel.TheoreticalProfilesCollection;
			_colProfile.DisplayMember = "Name";
			_colProfile.ValueMember = "Name";
			// Only the profile column is passed to EndEditWhenValueChange; chainage edits commit
			// in the grid's usual way.
			CommondFunctions.SelectRowWithAnyMouseClick(this.uxProfiles, _profileBindingSource);
			CommondFunctions.ParseCellsUnderMono(this.uxProfiles);
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
			columns.Add(_colProfile);
			CommondFunctions.EndEditWhenValueChange(this.uxProfiles, columns);
		}

		private void Localizate()
		{
			_colChainage.HeaderText = Tunnel.Layer_ColChainage;
			_colProfile.HeaderText = Tunnel.Layer_ColProfile;
			CommondFunctions.TranslateMenuBindingNavigator(uxProfiles.ContextMenuStrip);
		}

		/// <summary>
		/// A new profile belongs to the layer and follows the last one 10 units further on, with the
		/// same theoretical profile.
		/// </summary>
		private void ProfileBindingSource_AddingNew(object sender, AddingNewEventArgs e)
		{
			Layer layer = _layerBindingSource.Current as Layer;
			Profile result = new Profile(layer);
			// Example: a last profile at chainage 120 with profile A gives a new one at 130 with
			// A. With no layer or an empty layer, the chainage keeps the Profile default and the
			// model's first theoretical profile is used; with no theoretical profiles at all, the
			// name stays as the constructor left it.
			if (layer != null && layer.ProfileCollection.Count > 0)
			{
				Profile last = layer.ProfileCollection[layer.ProfileCollection.Count - 1];
				result.Chainage = last.Chainage + 10.0;
				result.TheoreticalProfileName = last.TheoreticalProfileName;
			}
			else if (Controller.Model.DesignModel.TheoreticalProfilesCollection.Count > 0)
			{
				result.TheoreticalProfileName = Controller.Model.DesignModel.TheoreticalProfilesCollection[0].Name;
			}
			e.NewObject = result;
		}

		/// <summary>The second canvas draws the theoretical profile of the current row.</summary>
		private void ProfileBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			uxProfileCanvas.ItemCollection.Clear();
			int position = _profileBindingSource.Position;
			// Position is -1 on an empty list, so the bounds check avoids indexing it; with no row
			// the canvas stays cleared.
			Profile profile = position >= 0 && position < _profileBindingSource.Count ? _profileBindingSource[position] as Profile : null;
			if (profile != null)
			{
				TheoreticalProfile theoreticalProfile = profile.GetTheoreticalProfile();
				// A theoretical profile with no name is not added, so the canvas shows nothing for
				// it.
				if (!String.IsNullOrEmpty(theoreticalProfile.Name))
					uxProfileCanvas.ItemCollection.Add(theoreticalProfile);
			}
			// Zooms to fit after every change, including when the canvas was only cleared.
			uxProfileCanvas.ZoomAll();
		}

		private void ProfileBindingSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			// An added row or a changed profile name shows the theoretical profile of the current row.
			ProfileBindingSource_CurrentChanged(sender, EventArgs.Empty);
		}

		private void uxProfiles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Formatting and parsing both use the same LinearUnitFactor; other columns keep the
			// grid's default handling.
			if (e.ColumnIndex == _colChainage.Index)
				CommondFunctions.FormatDistanceCell(e, Controller.Model.LinearUnitFactor);
		}

		private void uxProfiles_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if (e.ColumnIndex == _colChainage.Index)
				CommondFunctions.ParseDistanceCell(e, Controller.Model.LinearUnitFactor);
		}

		/// <summary>
		/// A profile whose name is no theoretical profile of the model gets the row error; the grid's
		/// error dialog is not shown.
		/// </summary>
		private void uxProfiles_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// RowIndex is -1 for header errors, so the check keeps Rows from being indexed out of
			// range; errors in other columns are only traced.
			if (e.RowIndex >= 0 && e.ColumnIndex == _colProfile.Index)
				uxProfiles.Rows[e.RowIndex].ErrorText = Tunnel.MsgProfileWithoutTheoreticalProfile;
			System.Diagnostics.Trace.TraceError("LayerForm::uxProfiles_DataError: {0}", e.Exception.Message);
			// Errors in any column are swallowed after tracing, so the grid does not throw.
			e.ThrowException = false;
		}
	}
}
