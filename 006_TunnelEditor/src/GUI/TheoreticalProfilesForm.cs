/*
 * Edits theoretical profiles in a grid under the base canvas, sharing one binding source with it.
 * Layer profiles refer to theoretical profiles by name, and this form keeps those references
 * consistent. It blocks removing a profile that any layer still uses, and renames references when
 * a name cell changes. The constructor subscribes to the model collection's `BeforeRemoveAt`
 * event, and `Dispose` unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ZENLARIX.Forms;
using System.Drawing;
using TunnelEditor.GUI.Resources;
using D2F;

namespace TunnelEditor.GUI
{
	public class TheoreticalProfilesForm : HzSplitedForm
	{
		private UniqueElementValidator<string> _uniqueValidator;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Watches the name column and raises `CellModified` with the cell's old and new values,
		/// which feed the reference renaming.
		/// </summary>
		private CellModifyHelper _cellProfileNameModifyHelper;

		private DataGridView uxTheoreticalProfiles;
		private BindingSource _theoreticalProfileBindingSource;
		private DataGridViewCheckBoxColumn _colShow;
		private DataGridViewTextBoxColumn _colName;
		private DataGridViewTextBoxColumn _colDescription;

		public TheoreticalProfilesForm(MainController controller)
			: base(controller)
		{
			InitializeComponent();
			this.Icon = GUI.Resources.Icons.Profiles16;
			SetupTable();
			BindingSource = this._theoreticalProfileBindingSource;
			CanvasControl.BindingSource = this._theoreticalProfileBindingSource;

			ContextMenuRowBinding cmenu = new ContextMenuRowBinding();
			// ORs the `Refresh` flag into the menu's available items, keeping the items already
			// enabled.
			cmenu.AvailableItems |= BindingMenuItems.Refresh;
			cmenu.BindingSource = this._theoreticalProfileBindingSource;
			this.uxTheoreticalProfiles.ContextMenuStrip = cmenu;

			// The model collection holds this handler through the delegate, so `Dispose` removes
			// it when the form goes away.
			Controller.Model.DesignModel.TheoreticalProfilesCollection.BeforeRemoveAt += new EventHandler<ZENLARIX.Collections.BeforeRemoveAtEventArgs>(TheoreticalProfilesCollection_BeforeRemoveAt);

			Localizate();
		}

		private void SetupTable()
		{
			CommondFunctions.SetupSizeColumn(_colName, 16);
			CommondFunctions.SelectRowWithAnyMouseClick(this.uxTheoreticalProfiles, _theoreticalProfileBindingSource);
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
			columns.Add(_colShow);
			CommondFunctions.EndEditWhenValueChange(this.uxTheoreticalProfiles, columns);
			_uniqueValidator = new UniqueElementValidator<string>(this.uxTheoreticalProfiles);
			_uniqueValidator.ErrorMessage = Tunnel.MsgElementRepeated;
			_uniqueValidator.Cancel = false;
			_uniqueValidator.ColumnsCollection.Add(_colName);

			_cellProfileNameModifyHelper = new CellModifyHelper(uxTheoreticalProfiles);
			_cellProfileNameModifyHelper.ColumnsCollection.Add(_colName);
			_cellProfileNameModifyHelper.CellModified += new EventHandler<CellModifyEventArgs>(this.CellProfileNameModifyHelper_CellModified);
		}

		private void Localizate()
		{
			_colName.HeaderText = Tunnel.Profiles_ColName;
			_colDescription.HeaderText = Tunnel.Profiles_ColDescription;
			_colShow.HeaderText = Tunnel.Profiles_ColShow;
			CommondFunctions.TranslateMenuBindingNavigator(this.uxTheoreticalProfiles.ContextMenuStrip);
		}

		/// <summary>
		/// Every new profile starts with the same default name; the unique-name validator on the
		/// name column checks repeats.
		/// </summary>
		private void TheoreticalProfileBindingSource_AddingNew(object sender, System.ComponentModel.AddingNewEventArgs e)
		{
			TheoreticalProfile newProfile = new TheoreticalProfile();
			newProfile.Name = Tunnel.DefaultProfileName;
			e.NewObject = newProfile;
		}

		/// <summary>
		/// Runs before an item leaves the model collection and can block it. A profile with a null
		/// or empty name is always allowed to go.
		/// </summary>
		private void TheoreticalProfilesCollection_BeforeRemoveAt(object sender, ZENLARIX.Collections.BeforeRemoveAtEventArgs e)
		{
			string name = this.Controller.Model.DesignModel.TheoreticalProfilesCollection[e.Index].Name;
			if (String.IsNullOrEmpty(name))
				return;

			StringBuilder layersNames = new StringBuilder();

			// The inner loop stops at the first matching profile, so each layer is listed once
			// however many of its profiles use the name.
			foreach (Layer layerRes in this.Controller.Model.DesignModel.LayerCollection)
				foreach (Profile profileRes in layerRes.ProfileCollection)
				{
					if (profileRes.TheoreticalProfileName == name)
					{
						layersNames.Append(layerRes.Name);
						layersNames.Append(", ");
						break;
					}
				}

			// On Windows the newline is 2 characters, so with no matches the length is 2 and
			// removal goes ahead. For layers "A" and "B", the builder holds newline plus "A, B, "
			// (length 8); the last ", " is cut and the message lists "A, B".
			layersNames.Insert(0, Environment.NewLine);
			if (layersNames.Length > 3)
			{
				layersNames.Remove(layersNames.Length - 2, 2);
				string message = String.Format(Tunnel.MsgProfileInLayers, name, layersNames.ToString());
                MessageBox.Show(message, Tunnel.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				// Marks the removal as cancelled, after the message box has told the user which
				// layers still use the name.
				e.Cancel = true;
			}
		}

		private void CellProfileNameModifyHelper_CellModified(object sender, CellModifyEventArgs e)
		{
			// A null old value is compared as an empty string, so only profiles with an empty
			// reference would be renamed then.
			string oldValue=string.Empty;
			if (e.OldValue != null)
				oldValue = e.OldValue.ToString();

			foreach (Layer layerRes in this.Controller.Model.DesignModel.LayerCollection)
				foreach (Profile profileRes in layerRes.ProfileCollection)
				{
					if (profileRes.TheoreticalProfileName == oldValue)
					{
						// A null new value leaves matching references unchanged instead of
						// clearing them.
						if (e.NewValue != null)
							profileRes.TheoreticalProfileName = e.NewValue.ToString();
					}
				}
			
		}

		private void uxTheoreticalProfiles_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView sender_as_DataGridView = sender as DataGridView;
			// Header double-clicks are ignored, and so are rows whose name cell holds no value.
			if (e.RowIndex < 0)
				return;
			object obj = sender_as_DataGridView[_colName.Index, e.RowIndex].Value;
			if (obj != null)
			{
				string name = obj.ToString();
				this.Controller.ShowProfile(name);
			}
		}

		#region InitializeComponent
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Unsubscribing with a new delegate works because delegates compare by target and
			// method; it is done only on explicit disposal.
			if (disposing)
				Controller.Model.DesignModel.TheoreticalProfilesCollection.BeforeRemoveAt -= new EventHandler<ZENLARIX.Collections.BeforeRemoveAtEventArgs>(TheoreticalProfilesCollection_BeforeRemoveAt);
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.uxTheoreticalProfiles = new System.Windows.Forms.DataGridView();
			this._colShow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._theoreticalProfileBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxTheoreticalProfiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._theoreticalProfileBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.uxTheoreticalProfiles);
			// 
			// uxCanvas
			// 
			this.uxCanvas.Text = "ProfilesCanvas";
			// 
			// uxTheoreticalProfiles
			// 
			this.uxTheoreticalProfiles.AllowUserToAddRows = false;
			this.uxTheoreticalProfiles.AutoGenerateColumns = false;
			this.uxTheoreticalProfiles.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.uxTheoreticalProfiles.Columns.AddRange(new DataGridViewColumn[] {
            this._colShow,
            this._colName,
            this._colDescription});
			this.uxTheoreticalProfiles.DataSource = this._theoreticalProfileBindingSource;
			this.uxTheoreticalProfiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uxTheoreticalProfiles.Location = new System.Drawing.Point(0, 0);
			this.uxTheoreticalProfiles.MultiSelect = false;
			this.uxTheoreticalProfiles.Name = "uxTheoreticalProfiles";
			this.uxTheoreticalProfiles.Size = new System.Drawing.Size(709, 180);
			this.uxTheoreticalProfiles.TabIndex = 0;
			this.uxTheoreticalProfiles.CellDoubleClick += new DataGridViewCellEventHandler(this.uxTheoreticalProfiles_CellDoubleClick);
			// 
			// _colShow
			// 
			this._colShow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this._colShow.DataPropertyName = "Show";
			this._colShow.HeaderText = "Show";
			this._colShow.Name = "_colShow";
			this._colShow.Width = 40;
			// 
			// _colName
			// 
			this._colName.DataPropertyName = "Name";
			this._colName.HeaderText = "Name";
			this._colName.Name = "_colName";
			// 
			// _colDescription
			// 
			this._colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colDescription.DataPropertyName = "Description";
			this._colDescription.HeaderText = "Description";
			this._colDescription.Name = "_colDescription";
			// 
			// _theoreticalProfileBindingSource
			// 
			this._theoreticalProfileBindingSource.DataSource = typeof(TheoreticalProfile);
			this._theoreticalProfileBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.TheoreticalProfileBindingSource_AddingNew);
			// 
			// TheoreticalProfilesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(713, 457);
			this.Name = "TheoreticalProfilesForm";
			this.Text = "ProfilesForm";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxTheoreticalProfiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._theoreticalProfileBindingSource)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
