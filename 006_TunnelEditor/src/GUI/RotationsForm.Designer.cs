using TunnelEditor.Xml;

namespace TunnelEditor.GUI
{
  partial class RotationsForm
  {
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      if (disposing)
        Controller.Model.DesignModel.RotationTableCollection.BeforeRemoveAt -= new System.EventHandler<ZENLARIX.Collections.BeforeRemoveAtEventArgs>(RotationTableCollection_BeforeRemoveAt);
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._splitContainer2 = new System.Windows.Forms.SplitContainer();
      this.uxRotationTables = new System.Windows.Forms.DataGridView();
      this._colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._rotationTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.uxRotations = new System.Windows.Forms.DataGridView();
      this._rotationBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this._colChainage = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._colRotation = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._colHzOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this._colVtOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this._splitContainer2.Panel1.SuspendLayout();
      this._splitContainer2.Panel2.SuspendLayout();
      this._splitContainer2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.uxRotationTables)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._rotationTableBindingSource)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRotations)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._rotationBindingSource)).BeginInit();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.Panel2.Controls.Add(this._splitContainer2);
      // 
      // uxCanvas
      // 
      this.uxCanvas.Text = "RotationsCanvas";
      // 
      // _splitContainer2
      // 
      this._splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this._splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
      this._splitContainer2.Location = new System.Drawing.Point(0, 0);
      this._splitContainer2.Name = "_splitContainer2";
      // 
      // _splitContainer2.Panel1
      // 
      this._splitContainer2.Panel1.AutoScroll = true;
      this._splitContainer2.Panel1.Controls.Add(this.uxRotationTables);
      // 
      // _splitContainer2.Panel2
      // 
      this._splitContainer2.Panel2.Controls.Add(this.uxRotations);
      this._splitContainer2.Size = new System.Drawing.Size(713, 184);
      this._splitContainer2.SplitterDistance = 243;
      this._splitContainer2.TabIndex = 2;
      // 
      // uxRotationTables
      // 
      this.uxRotationTables.AllowUserToAddRows = false;
      this.uxRotationTables.AllowUserToResizeRows = false;
      this.uxRotationTables.AutoGenerateColumns = false;
      this.uxRotationTables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colName});
      this.uxRotationTables.DataSource = this._rotationTableBindingSource;
      this.uxRotationTables.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uxRotationTables.Location = new System.Drawing.Point(0, 0);
      this.uxRotationTables.MultiSelect = false;
      this.uxRotationTables.Name = "uxRotationTables";
      this.uxRotationTables.Size = new System.Drawing.Size(239, 180);
      this.uxRotationTables.TabIndex = 0;
      // 
      // _colName
      // 
      this._colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this._colName.DataPropertyName = "Name";
      this._colName.HeaderText = "Table Name";
      this._colName.Name = "_colName";
      // 
      // _rotationTableBindingSource
      // 
      this._rotationTableBindingSource.DataSource = typeof(RotationTable);
      this._rotationTableBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.RotationTableBindingSource_AddingNew);
      this._rotationTableBindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this._rotationTableBindingSource_ListChanged);
      // 
      // uxRotations
      // 
      this.uxRotations.AllowUserToAddRows = false;
      this.uxRotations.AllowUserToResizeRows = false;
      this.uxRotations.AutoGenerateColumns = false;
      this.uxRotations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._colChainage,
            this._colRotation,
            this._colHzOffset,
            this._colVtOffset});
      this.uxRotations.DataSource = this._rotationBindingSource;
      this.uxRotations.Dock = System.Windows.Forms.DockStyle.Fill;
      this.uxRotations.Location = new System.Drawing.Point(0, 0);
      this.uxRotations.MultiSelect = false;
      this.uxRotations.Name = "uxRotations";
      this.uxRotations.Size = new System.Drawing.Size(462, 180);
      this.uxRotations.TabIndex = 0;
      this.uxRotations.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.uxRotations_CellFormatting);
      this.uxRotations.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.uxRotations_CellParsing);
      this.uxRotations.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.uxRotations_CellEndEdit);
      // 
      // _rotationBindingSource
      // 
      this._rotationBindingSource.DataMember = "RotationCollection";
      this._rotationBindingSource.DataSource = this._rotationTableBindingSource;
      this._rotationBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.RotationBindingSource_AddingNew);
      // 
      // _colChainage
      // 
      this._colChainage.DataPropertyName = "Chainage";
      this._colChainage.HeaderText = "Chainage";
      this._colChainage.Name = "_colChainage";
      this._colChainage.Width = 95;
      // 
      // _colRotation
      // 
      this._colRotation.DataPropertyName = "RotationValue";
      this._colRotation.HeaderText = "Rotation";
      this._colRotation.Name = "_colRotation";
      this._colRotation.Width = 95;
      // 
      // _colHzOffset
      // 
      this._colHzOffset.DataPropertyName = "HzOffset";
      this._colHzOffset.HeaderText = "HzOffset";
      this._colHzOffset.Name = "_colHzOffset";
      this._colHzOffset.Width = 95;
      // 
      // _colVtOffset
      // 
      this._colVtOffset.DataPropertyName = "VtOffset";
      this._colVtOffset.HeaderText = "VtOffset";
      this._colVtOffset.Name = "_colVtOffset";
      this._colVtOffset.Width = 95;
      // 
      // RotationsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(713, 457);
      this.Name = "RotationsForm";
      this.Text = "Totations Tables";
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this._splitContainer2.Panel1.ResumeLayout(false);
      this._splitContainer2.Panel2.ResumeLayout(false);
      this._splitContainer2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.uxRotationTables)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._rotationTableBindingSource)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxRotations)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._rotationBindingSource)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.SplitContainer _splitContainer2;
    private System.Windows.Forms.DataGridView uxRotationTables;
    private System.Windows.Forms.BindingSource _rotationTableBindingSource;
    private System.Windows.Forms.DataGridView uxRotations;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colName;
    private System.Windows.Forms.BindingSource _rotationBindingSource;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colChainage;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colRotation;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colHzOffset;
    private System.Windows.Forms.DataGridViewTextBoxColumn _colVtOffset;
  }
}
