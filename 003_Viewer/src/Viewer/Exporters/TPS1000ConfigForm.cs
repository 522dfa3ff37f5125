/*
 * Dialog where the user picks which cross-section layers the exporter uses as slope, gutter,
 * formation and FRL. The constructor fills four drop-down lists with a placeholder entry plus each
 * layer of a RoadCrSecJob, and preselects layers by name prefix. Refresh writes the current
 * choices into the shared exporter, so the exporter's settings change only when Refresh is called.
 */
using System;
using System.Windows.Forms;
using D2F;
using Formats.Zenvitra;

namespace Viewer.Exporters
{
	public class TPS1000ConfigForm : Form
	{
		/// <summary>
		/// The first item in every list; SetExporterLayer turns it into an empty layer name.
		/// </summary>
		private const string NoneSelected = "----";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblSlope;
		private System.Windows.Forms.ComboBox uxSlope;
		private System.Windows.Forms.ComboBox uxGutter;
		private System.Windows.Forms.Label lblGutter;
		private System.Windows.Forms.ComboBox uxFormation;
		private System.Windows.Forms.Label lblFormation;
		private System.Windows.Forms.ComboBox uxFRL;
		private System.Windows.Forms.Label lblFRL;
		private System.Windows.Forms.Label lblInfo;

		private Formats.Zenvitra.Exporter _Exporter;

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				if ( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
			{
			this.lblSlope = new System.Windows.Forms.Label();
			this.uxSlope = new System.Windows.Forms.ComboBox();
			this.uxGutter = new System.Windows.Forms.ComboBox();
			this.lblGutter = new System.Windows.Forms.Label();
			this.uxFormation = new System.Windows.Forms.ComboBox();
			this.lblFormation = new System.Windows.Forms.Label();
			this.uxFRL = new System.Windows.Forms.ComboBox();
			this.lblFRL = new System.Windows.Forms.Label();
			this.lblInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// lblSlope
			//
			this.lblSlope.AutoSize = true;
			this.lblSlope.Location = new System.Drawing.Point(12, 63);
			this.lblSlope.Name = "lblSlope";
			this.lblSlope.Size = new System.Drawing.Size(37, 13);
			this.lblSlope.TabIndex = 0;
			this.lblSlope.Text = "Slope:";
			//
			// uxSlope
			//
			this.uxSlope.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.uxSlope.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxSlope.FormattingEnabled = true;
			this.uxSlope.Location = new System.Drawing.Point(108, 60);
			this.uxSlope.Name = "uxSlope";
			this.uxSlope.Size = new System.Drawing.Size(181, 21);
			this.uxSlope.TabIndex = 1;
			//
			// uxGutter
			//
			this.uxGutter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.uxGutter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxGutter.FormattingEnabled = true;
			this.uxGutter.Location = new System.Drawing.Point(108, 87);
			this.uxGutter.Name = "uxGutter";
			this.uxGutter.Size = new System.Drawing.Size(181, 21);
			this.uxGutter.TabIndex = 3;
			//
			// lblGutter
			//
			this.lblGutter.AutoSize = true;
			this.lblGutter.Location = new System.Drawing.Point(12, 90);
			this.lblGutter.Name = "lblGutter";
			this.lblGutter.Size = new System.Drawing.Size(39, 13);
			this.lblGutter.TabIndex = 2;
			this.lblGutter.Text = "Gutter:";
			//
			// uxFormation
			//
			this.uxFormation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.uxFormation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxFormation.FormattingEnabled = true;
			this.uxFormation.Location = new System.Drawing.Point(108, 114);
			this.uxFormation.Name = "uxFormation";
			this.uxFormation.Size = new System.Drawing.Size(181, 21);
			this.uxFormation.TabIndex = 5;
			//
			// lblFormation
			//
			this.lblFormation.AutoSize = true;
			this.lblFormation.Location = new System.Drawing.Point(12, 117);
			this.lblFormation.Name = "lblFormation";
			this.lblFormation.Size = new System.Drawing.Size(56, 13);
			this.lblFormation.TabIndex = 4;
			this.lblFormation.Text = "Formation:";
			//
			// uxFRL
			//
			this.uxFRL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.uxFRL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.uxFRL.FormattingEnabled = true;
			this.uxFRL.Location = new System.Drawing.Point(108, 141);
			this.uxFRL.Name = "uxFRL";
			this.uxFRL.Size = new System.Drawing.Size(181, 21);
			this.uxFRL.TabIndex = 7;
			//
			// lblFRL
			//
			this.lblFRL.AutoSize = true;
			this.lblFRL.Location = new System.Drawing.Point(12, 144);
			this.lblFRL.Name = "lblFRL";
			this.lblFRL.Size = new System.Drawing.Size(30, 13);
			this.lblFRL.TabIndex = 6;
			this.lblFRL.Text = "FRL:";
			//
			// lblInfo
			//
			this.lblInfo.AutoSize = true;
			this.lblInfo.Location = new System.Drawing.Point(14, 12);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(249, 13);
			this.lblInfo.TabIndex = 8;
			this.lblInfo.Text = "Select cross sections to export to TPS 1000 format.";
			//
			// TPS1000Config
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(297, 177);
			this.ControlBox = false;
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.uxFRL);
			this.Controls.Add(this.lblFRL);
			this.Controls.Add(this.uxFormation);
			this.Controls.Add(this.lblFormation);
			this.Controls.Add(this.uxGutter);
			this.Controls.Add(this.lblGutter);
			this.Controls.Add(this.uxSlope);
			this.Controls.Add(this.lblSlope);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TPS1000Config";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
			}

		public TPS1000ConfigForm( Formats.Zenvitra.Exporter exporter, IJob job )
			{
			InitializeComponent();
			// Must follow InitializeComponent, because it replaces the label texts set there.
			Localizate();
			this._Exporter = exporter;
			this.uxSlope.Items.Add( NoneSelected );
			this.uxSlope.SelectedIndex = 0;
			this.uxGutter.Items.Add( NoneSelected );
			this.uxGutter.SelectedIndex = 0;
			this.uxFormation.Items.Add( NoneSelected );
			this.uxFormation.SelectedIndex = 0;
			this.uxFRL.Items.Add( NoneSelected );
			this.uxFRL.SelectedIndex = 0;
			// If the job is not a RoadCrSecJob, each list keeps only the placeholder.
			RoadCrSecJob crSecJob = job as RoadCrSecJob;
			if ( crSecJob != null )
				{
				foreach ( ILayer layer in crSecJob.GetCrSecLayers() )
					{
					this.uxSlope.Items.Add( layer.Name );
					this.uxGutter.Items.Add( layer.Name );
					this.uxFormation.Items.Add( layer.Name );
					this.uxFRL.Items.Add( layer.Name );
					// A later matching layer overrides an earlier one, so with "Talud izq" then
					// "Talud der" the slope list ends on "Talud der".
					if ( layer.Name.StartsWith( "Talud", StringComparison.OrdinalIgnoreCase ) )
						this.uxSlope.SelectedIndex = this.uxSlope.Items.Count - 1;
					else if ( layer.Name.StartsWith( "Cuneta", StringComparison.OrdinalIgnoreCase ) )
						this.uxGutter.SelectedIndex = this.uxGutter.Items.Count - 1;
					else if ( layer.Name.StartsWith( "Subrasante", StringComparison.OrdinalIgnoreCase ) )
						this.uxFormation.SelectedIndex = this.uxFormation.Items.Count - 1;
					else if ( layer.Name.StartsWith( "Rasante", StringComparison.OrdinalIgnoreCase ) )
						this.uxFRL.SelectedIndex = this.uxFRL.Items.Count - 1;
					}
				}
			}

		void Localizate()
			{
			this.lblInfo.Text = D2F.Viewer.FrmExportZenvitra;
			this.lblSlope.Text = D2F.Viewer.FrmExportZenvitraSlope;
			this.lblGutter.Text = D2F.Viewer.FrmExportZenvitraGutter;
			this.lblFormation.Text = D2F.Viewer.FrmExportZenvitraFormation;
			this.lblFRL.Text = D2F.Viewer.FrmExportZenvitraFRL;
			}

		/// <summary>
		/// After the base repaint, copies each list's text into the exporter's layer properties.
		/// </summary>
		public override void Refresh()
			{
			base.Refresh();
			this._Exporter.SlopeLayer = SetExporterLayer( this.uxSlope.Text );
			this._Exporter.GutterLayer = SetExporterLayer( this.uxGutter.Text );
			this._Exporter.FormationLayer = SetExporterLayer( this.uxFormation.Text );
			this._Exporter.FRLLayer = SetExporterLayer( this.uxFRL.Text );
			}

		/// <summary>
		/// Ordinal match, so only the exact placeholder text maps to an empty string; any other
		/// text is returned as given.
		/// </summary>
		static string SetExporterLayer( string selectedLayer )
			{
			if ( string.Equals( selectedLayer, NoneSelected, StringComparison.Ordinal ) )
				return string.Empty;
			return selectedLayer;
			}
		}
}
