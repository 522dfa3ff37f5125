/*
 * A fixed-size dialog with a description label, a drop-down list of eight linear units, and OK and
 * Cancel buttons. Localizate fills the list with NamedObject pairs of a unit and its localized
 * name, and Unit reads the unit back from the selected pair. Because the list is a DropDownList
 * with an item preselected, a selection exists whenever the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZENLARIX.Forms;
using D2F;
using LinearUnit = ZENLARIX.Units.LinearUnit;

namespace TunnelEditor.GUI
{
	/// <summary>
	/// Asks for the linear unit of imported data that names none. Description tells which data,
	/// Unit is the unit chosen when ShowDialog returns OK.
	/// </summary>
	public class SelectUnitForm : Form
	{
		private Label uxDescription;
		private Label uxUnitLabel;
		private ComboBox uxUnits;
		private Button uxOK;
		private Button uxCancel;

		public SelectUnitForm()
		{
			InitializeComponent();
			Localizate();
		}

		/// <summary>The text above the unit choice.</summary>
		public string Description
		{
			get { return uxDescription.Text; }
			set { uxDescription.Text = value; }
		}

		/// <summary>The chosen unit.</summary>
		public LinearUnit Unit
		{
			// The cast holds because every item is a NamedObject from the list, and the drop-down
			// style lets no other value be typed.
			get { return ((NamedObject<LinearUnit>)uxUnits.SelectedItem).Object; }
		}

		private void InitializeComponent()
		{
			this.uxDescription = new System.Windows.Forms.Label();
			this.uxUnitLabel = new System.Windows.Forms.Label();
			this.uxUnits = new System.Windows.Forms.ComboBox();
			this.uxOK = new System.Windows.Forms.Button();
			this.uxCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// uxDescription
			// 
			this.uxDescription.Location = new System.Drawing.Point(12, 9);
			this.uxDescription.Name = "uxDescription";
			this.uxDescription.Size = new System.Drawing.Size(300, 40);
			this.uxDescription.TabIndex = 0;
			// 
			// uxUnitLabel
			// 
			this.uxUnitLabel.Location = new System.Drawing.Point(12, 58);
			this.uxUnitLabel.Name = "uxUnitLabel";
			this.uxUnitLabel.Size = new System.Drawing.Size(100, 21);
			this.uxUnitLabel.TabIndex = 1;
			this.uxUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// uxUnits
			// 
			this.uxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxUnits.Location = new System.Drawing.Point(118, 58);
			this.uxUnits.Name = "uxUnits";
			this.uxUnits.Size = new System.Drawing.Size(194, 21);
			this.uxUnits.TabIndex = 2;
			// 
			// uxOK
			// 
			this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxOK.Location = new System.Drawing.Point(156, 94);
			this.uxOK.Name = "uxOK";
			this.uxOK.Size = new System.Drawing.Size(75, 23);
			this.uxOK.TabIndex = 3;
			// 
			// uxCancel
			// 
			this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxCancel.Location = new System.Drawing.Point(237, 94);
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Size = new System.Drawing.Size(75, 23);
			this.uxCancel.TabIndex = 4;
			// 
			// SelectUnitForm
			// 
			this.AcceptButton = this.uxOK;
			this.CancelButton = this.uxCancel;
			this.ClientSize = new System.Drawing.Size(324, 129);
			this.Controls.Add(this.uxDescription);
			this.Controls.Add(this.uxUnitLabel);
			this.Controls.Add(this.uxUnits);
			this.Controls.Add(this.uxOK);
			this.Controls.Add(this.uxCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectUnitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		private void Localizate()
		{
			this.Text = Tunnel.AppName;
			this.uxUnitLabel.Text = Tunnel.LinearUnit;
			this.uxOK.Text = Common.BtnOK;
			this.uxCancel.Text = Common.BtnCancel;

			// Meters is the preselected unit.
			List<NamedObject<LinearUnit>> units = new List<NamedObject<LinearUnit>>();
			units.Add(new NamedObject<LinearUnit>(LinearUnit.Millimeter, Tunnel.Unit_Millimeters));
			units.Add(new NamedObject<LinearUnit>(LinearUnit.Centimeter, Tunnel.Unit_Centimeters));
			units.Add(new NamedObject<LinearUnit>(LinearUnit.Meter, Tunnel.Unit_Meters));
			units.Add(new NamedObject<LinearUnit>(LinearUnit.Kilometer, Tunnel.Unit_Kilometers));
			units.Add(new NamedObject<LinearUnit>(LinearUnit.Inch, Tunnel.Unit_Inches));
			units.Add(new NamedObject<LinearUnit>(LinearUnit.Foot, Tunnel.Unit_Feet));
			units.Add(new NamedObject<LinearUnit>(LinearUnit.USSurveyFoot, Tunnel.Unit_USFeet));
			units.Add(new NamedObject<LinearUnit>(LinearUnit.Mile, Tunnel.Unit_Miles));
			this.uxUnits.Items.AddRange(units.ToArray());
			// Index 2 is Meter, the third entry added above, so reordering the list changes which
			// unit is preselected.
			this.uxUnits.SelectedIndex = 2;
		}
	}
}
