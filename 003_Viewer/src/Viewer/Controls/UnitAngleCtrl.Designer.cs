namespace Viewer.Controls
{
  partial class UnitAngleCtrl
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.lblDegree = new System.Windows.Forms.Label();
      this.lblMin = new System.Windows.Forms.Label();
      this.lblSeg = new System.Windows.Forms.Label();
      this.uxSeg = new NumericTextBox();
      this.uxMin = new NumericTextBox();
      this.uxDegree = new NumericTextBox();
      this.uxToolTip = new System.Windows.Forms.ToolTip(this.components);
      this.SuspendLayout();
      // 
      // lblDegree
      // 
      this.lblDegree.AutoSize = true;
      this.lblDegree.CausesValidation = false;
      this.lblDegree.Location = new System.Drawing.Point(29, 0);
      this.lblDegree.Name = "lblDegree";
      this.lblDegree.Size = new System.Drawing.Size(11, 13);
      this.lblDegree.TabIndex = 3;
      this.lblDegree.Text = "º";
      this.lblDegree.DoubleClick += new System.EventHandler(this.Control_DoubleClick);
      // 
      // lblMin
      // 
      this.lblMin.AutoSize = true;
      this.lblMin.CausesValidation = false;
      this.lblMin.Location = new System.Drawing.Point(59, 0);
      this.lblMin.Name = "lblMin";
      this.lblMin.Size = new System.Drawing.Size(10, 13);
      this.lblMin.TabIndex = 4;
      this.lblMin.Text = "’";
      this.lblMin.DoubleClick += new System.EventHandler(this.Control_DoubleClick);
      // 
      // lblSeg
      // 
      this.lblSeg.AutoSize = true;
      this.lblSeg.CausesValidation = false;
      this.lblSeg.Location = new System.Drawing.Point(103, 0);
      this.lblSeg.Name = "lblSeg";
      this.lblSeg.Size = new System.Drawing.Size(11, 13);
      this.lblSeg.TabIndex = 5;
      this.lblSeg.Text = "”";
      this.lblSeg.DoubleClick += new System.EventHandler(this.Control_DoubleClick);
      // 
      // uxSeg
      // 
      this.uxSeg.DecimalPlaces = 2;
      this.uxSeg.Location = new System.Drawing.Point(69, 0);
      this.uxSeg.MaxLength = 5;
      this.uxSeg.Name = "uxSeg";
      this.uxSeg.PositiveOnly = true;
      this.uxSeg.Size = new System.Drawing.Size(34, 20);
      this.uxSeg.TabIndex = 2;
      this.uxSeg.Text = "0";
      this.uxSeg.Value = 0D;
      this.uxSeg.ValueMax = 59.999999D;
      this.uxSeg.ValueMin = 0D;
      this.uxSeg.Validated += new System.EventHandler(this.uxAngle_Validated);
      // 
      // uxMin
      // 
      this.uxMin.DecimalPlaces = 0;
      this.uxMin.Location = new System.Drawing.Point(40, 0);
      this.uxMin.MaxLength = 2;
      this.uxMin.Name = "uxMin";
      this.uxMin.PositiveOnly = true;
      this.uxMin.Size = new System.Drawing.Size(19, 20);
      this.uxMin.TabIndex = 1;
      this.uxMin.Text = "0";
      this.uxMin.Value = 0D;
      this.uxMin.ValueMax = 59D;
      this.uxMin.ValueMin = 0D;
      this.uxMin.Validated += new System.EventHandler(this.uxAngle_Validated);
      // 
      // uxDegree
      // 
      this.uxDegree.DecimalPlaces = 0;
      this.uxDegree.Location = new System.Drawing.Point(0, 0);
      this.uxDegree.MaxLength = 4;
      this.uxDegree.Name = "uxDegree";
      this.uxDegree.PositiveOnly = false;
      this.uxDegree.Size = new System.Drawing.Size(29, 20);
      this.uxDegree.TabIndex = 0;
      this.uxDegree.Text = "0";
      this.uxDegree.Value = 0D;
      this.uxDegree.ValueMax = 360D;
      this.uxDegree.ValueMin = -360D;
      this.uxDegree.Validated += new System.EventHandler(this.uxAngle_Validated);
      // 
      // UnitAngleCtrl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.lblSeg);
      this.Controls.Add(this.lblMin);
      this.Controls.Add(this.lblDegree);
      this.Controls.Add(this.uxSeg);
      this.Controls.Add(this.uxMin);
      this.Controls.Add(this.uxDegree);
      this.Name = "UnitAngleCtrl";
      this.Size = new System.Drawing.Size(110, 20);
      this.DoubleClick += new System.EventHandler(this.Control_DoubleClick);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private NumericTextBox uxDegree;
    private NumericTextBox uxMin;
    private NumericTextBox uxSeg;
    private System.Windows.Forms.Label lblDegree;
    private System.Windows.Forms.Label lblMin;
    private System.Windows.Forms.Label lblSeg;
    private System.Windows.Forms.ToolTip uxToolTip;
  }
}
