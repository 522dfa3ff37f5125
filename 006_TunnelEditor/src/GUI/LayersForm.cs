/*
 * Edits the design model's layers in a grid under the base canvas, with both bound to one binding
 * source of `Layer` items. The constructor fills the lower panel and sets up the columns. It then
 * hands the binding source to the base form and the canvas, so `Refresh` and drawing follow the
 * grid. Double-clicks go to the controller to open a layer or the rotation tables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZENLARIX.Forms;
using System.Xml.XPath;
using System.Xml;
using System.Drawing;
using TunnelEditor.GUI.Resources;
using D2F;

namespace TunnelEditor.GUI
{
	public class LayersForm : HzSplitedForm
	{
	    /// <summary>
	    /// Separate from the base form's private container; it owns `_layerBindingSource` and is
	    /// disposed here before the base disposes its own.
	    /// </summary>
	    private System.ComponentModel.IContainer components;
		private DataGridView uxLayers;
		private BindingSource _layerBindingSource;
		private DataGridViewCheckBoxColumn _colShow;
		private DataGridViewTextBoxColumn _colName;
		private DataGridViewComboBoxColumn _colLayerType;
		private DataGridViewCheckBoxColumn _colRotate;
		private DataGridViewComboBoxColumn _colRotationTable;
		private DataGridViewTextBoxColumn _colDescription;

		private UniqueElementValidator<string> _uniqueValidator;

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
			this.uxLayers = new System.Windows.Forms.DataGridView();
			this._colShow = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._colLayerType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this._colRotate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this._colRotationTable = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this._colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._layerBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxLayers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._layerBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.uxLayers);
			// uxCanvas
			// 
			this.uxCanvas.ScaleY = -1F;
			this.uxCanvas.Text = "LayersCanvas";
			// 
			// uxLayers
			// 
			this.uxLayers.AllowUserToAddRows = false;
			this.uxLayers.AllowUserToResizeRows = false;
			this.uxLayers.AutoGenerateColumns = false;
			this.uxLayers.Columns.AddRange(new DataGridViewColumn[] {
            this._colShow,
            this._colName,
            this._colLayerType,
            this._colRotate,
            this._colRotationTable,
            this._colDescription});
			this.uxLayers.DataSource = this._layerBindingSource;
			this.uxLayers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uxLayers.Location = new System.Drawing.Point(0, 0);
			this.uxLayers.MultiSelect = false;
			this.uxLayers.Name = "uxLayers";
			this.uxLayers.Size = new System.Drawing.Size(709, 180);
			this.uxLayers.TabIndex = 0;
			this.uxLayers.CellDoubleClick += new DataGridViewCellEventHandler(this.uxLayers_CellDoubleClick);
			this.uxLayers.DataError += new DataGridViewDataErrorEventHandler(this.uxLayers_DataError);
			this.uxLayers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.uxLayers_KeyDown);
			// 
			// _colShow
			// 
			this._colShow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this._colShow.DataPropertyName = "Show";
			this._colShow.HeaderText = "Show";
			this._colShow.Name = "_colShow";
			this._colShow.Width = 40;
			// 
			// _colName
			// 
			this._colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this._colName.DataPropertyName = "Name";
			this._colName.HeaderText = "Name";
			this._colName.Name = "_colName";
			this._colName.Width = 60;
			// 
			// _colLayerType
			// 
			this._colLayerType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this._colLayerType.DataPropertyName = "LayerType";
			this._colLayerType.HeaderText = "Type";
			this._colLayerType.Name = "_colLayerType";
			this._colLayerType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this._colLayerType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this._colLayerType.Width = 56;
			// 
			// _colRotate
			// 
			this._colRotate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this._colRotate.DataPropertyName = "Rotate";
			this._colRotate.HeaderText = "Rotate";
			this._colRotate.Name = "_colRotate";
			this._colRotate.Width = 45;
			// 
			// _colRotationTable
			// 
			this._colRotationTable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this._colRotationTable.DataPropertyName = "RotationTableName";
			this._colRotationTable.HeaderText = "RotationTable";
			this._colRotationTable.Name = "_colRotationTable";
			this._colRotationTable.Width = 80;
			// 
			// _colDescription
			// 
			this._colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this._colDescription.DataPropertyName = "Description";
			this._colDescription.HeaderText = "Description";
			this._colDescription.Name = "_colDescription";
			// 
			// _layerBindingSource
			// 
			this._layerBindingSource.AllowNew = true;
			this._layerBindingSource.DataSource = typeof(Layer);
			this._layerBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(LayerBindingSource_AddingNew);
			// 
			// LayersForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(713, 457);
			this.Name = "LayersForm";
			this.Text = "Layers Overview";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxLayers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._layerBindingSource)).EndInit();
			this.ResumeLayout(false);

		}

		public LayersForm(MainController controller):base(controller)
		{
			// The base constructor has already built `splitContainer1` and `uxCanvas`, which this
			// form's designer code extends.
			InitializeComponent();
			this.Icon = GUI.Resources.Icons.Layers16;
			SetupTable(controller);
			BindingSource = this._layerBindingSource;
			CanvasControl.BindingSource = this._layerBindingSource;

			ContextMenuRowBinding cmenu = new ContextMenuRowBinding();
			cmenu.BindingSource = this._layerBindingSource;
			this.uxLayers.ContextMenuStrip = cmenu;
			// Must follow the menu assignment, because `Localizate` translates
			// `uxLayers.ContextMenuStrip`.
			Localizate();
		}

		private void SetupTable(MainController controller)
		{
			// Value and display members are both the table's `Name`, so a layer refers to its
			// rotation table by name through `RotationTableName`.
			_colRotationTable.DataSource = controller.Model.DesignModel.RotationTableCollection;
			_colRotationTable.DisplayMember = "Name";
			_colRotationTable.ValueMember = "Name";

			CommondFunctions.SetupSizeColumn(_colRotationTable, 16);
			CommondFunctions.SetupSizeColumn(_colName, 16);
			// The width argument is a string length: for label lengths 10 and 13, the type column
			// is sized for 13 characters.
			CommondFunctions.SetupSizeColumn(_colLayerType, Math.Max(Tunnel.ProfileHorizontal.Length, Tunnel.ProfilePerpendicular.Length));
			CommondFunctions.SelectRowWithAnyMouseClick(this.uxLayers, _layerBindingSource);
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
			columns.Add(_colShow);
			columns.Add(_colLayerType);
			columns.Add(_colRotationTable);
			CommondFunctions.EndEditWhenValueChange(this.uxLayers, columns);
			_uniqueValidator = new UniqueElementValidator<string>(this.uxLayers);
			this._uniqueValidator.Cancel = false;
			_uniqueValidator.ColumnsCollection.Add(_colName);
			_uniqueValidator.ErrorMessage = Tunnel.MsgElementRepeated;
		}

		private void Localizate()
		{
			_colShow.HeaderText = Tunnel.Layers_ColShow;
			_colName.HeaderText = Tunnel.Layers_ColName;
			_colLayerType.HeaderText = Tunnel.Layers_ColType;
			_colDescription.HeaderText = Tunnel.Layers_ColDescription;
			_colRotate.HeaderText = Tunnel.Layers_ColRotate;
			_colRotationTable.HeaderText = Tunnel.Layers_ColRotationTable;

			// Each entry pairs an enum value with its localized label; `ValueMember` "Object"
			// writes the enum into `LayerType`, and `DisplayMember` "Name" shows the label.
			List<NamedObject<Enum>> layerColumnTypes = new List<NamedObject<System.Enum>>(3);
            layerColumnTypes.Add(new NamedObject<Enum>(TunnelEditor.Xml.Types.ProfileTypes.Vertical, Tunnel.ProfileVertical));
            layerColumnTypes.Add(new NamedObject<Enum>(TunnelEditor.Xml.Types.ProfileTypes.Perpendicular, Tunnel.ProfilePerpendicular));
			_colLayerType.DataSource = layerColumnTypes;
			_colLayerType.ValueMember = "Object";
			_colLayerType.DisplayMember = "Name";

			CommondFunctions.TranslateMenuBindingNavigator(uxLayers.ContextMenuStrip);
		}

		private void LayerBindingSource_AddingNew(object sender, System.ComponentModel.AddingNewEventArgs e)
		{
			Layer result = new Layer(this.Controller.Model.DesignModel);
			result.Name = Tunnel.DefaultLayerName;
			// When no rotation tables exist, the new layer keeps whatever `RotationTableName` its
			// constructor gave it.
			if (Controller.Model.DesignModel.RotationTableCollection.Count > 0)
			{
				result.RotationTableName = Controller.Model.DesignModel.RotationTableCollection[0].Name;
			}
			e.NewObject = result;
		}

		private void uxLayers_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView sender_as_DataGridView = sender as DataGridView;
			// This test comes before the row check, so a double-click on this column's header
			// (`RowIndex` -1) also opens the rotation tables; on other headers the method returns.
			if (e.ColumnIndex == _colRotationTable.Index)
			{
				this.Controller.ShowRotations();
				return;
			}
			if (e.RowIndex < 0)
				return;
			
			string name = sender_as_DataGridView[_colName.Index, e.RowIndex].Value.ToString();
			this.Controller.ShowLayer(name);
		}

		private void uxLayers_KeyDown(object sender, KeyEventArgs e)
		{
			DataGridView sender_as_DataGridView = sender as DataGridView;

			if (sender_as_DataGridView.CurrentCell != null && sender_as_DataGridView.CurrentCell.ColumnIndex == _colRotationTable.Index)
			{
				// Backspace in the rotation table column sets the cell to an empty string; other
				// keys and columns are left to the grid.
				if (e.KeyCode == Keys.Back)
					sender_as_DataGridView.CurrentCell.Value = string.Empty;
			}
		}

		private void uxLayers_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// With a handler attached, the grid shows no error dialog of its own; the error is
			// only written to trace output.
			System.Diagnostics.Trace.TraceError("LayersForm::uxLayers_DataError: {0}", e.Exception.Message);
		}
	}
}
