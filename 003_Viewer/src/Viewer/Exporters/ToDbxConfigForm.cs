/*
 * A dialog that edits the horizontal and vertical chord-curve tolerances for an export and keeps
 * them in ApplicationStorage. Stored values fill the boxes on load and are written back on close
 * unless the dialog was cancelled. The Validating handler keeps focus in a box until it holds a
 * positive number. The constructor also trims the job's project name and description to at most 32
 * and 64 characters.
 */
namespace Viewer.Exporters
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using ZENLARIX.IO;
	
	public class ToDbxConfigForm : Form
	{
		private Label lblUnit1;
		private MaskedTextBox uxToleranceV;
		private Label lblCurveTolV;
		private Label lblUnit2;
		private MaskedTextBox uxToleranceH;
		private Label lblCurveTolHz;
		private GroupBox uxTolerances;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		
		/// <summary>
		/// Keys in ApplicationStorage; the horizontal and vertical tolerance texts are stored as
		/// strings under them.
		/// </summary>
		private const string ROOT = "ExportSetting.";
		private const string CHGREAT = ROOT + "ChGreat";
		private const string CCTH = ROOT + "ChordTolH";
		private const string CCTV = ROOT + "ChordTolV";
		
		/// <summary>
		/// Parsed on every read with XmlConvert, which uses invariant formatting and throws
		/// FormatException for text it cannot read.
		/// </summary>
		public double ToleranceHorizontal
		{
			get
			{
				return XmlConvert.ToDouble(uxToleranceH.Text);
			}
		}
		
		public double ToleranceVertical
		{
			get
			{
				return XmlConvert.ToDouble(uxToleranceV.Text);
			}
		}
		
		IJob _Job;
		public ToDbxConfigForm(IJob job)
		{
			if (job == null)
			{
				throw new ArgumentNullException();
			}
			
			this._Job = job;
			InitializeComponent();
			Localizate();
			
			if (job.Project != null && ! String.IsNullOrEmpty(job.Project.Name))
			{
				// Example: a 40-character name is trimmed and cut to its first 32 characters; the
				// job's project is changed directly, even if the dialog is later cancelled.
				if (job.Project.Name.Length > 32)
					job.Project.Name = job.Project.Name.Trim().Substring(0, Math.Min(32, job.Project.Name.Trim().Length));
				
				if (! String.IsNullOrEmpty(job.Project.Desc) && job.Project.Desc.Length > 64)
					job.Project.Desc = job.Project.Desc.Trim().Substring(0, Math.Min(64, job.Project.Desc.Trim().Length));
			}
		}
		
		public void Localizate()
		{
			this.uxTolerances.Text = D2F.Viewer.FrmExportDbxTolerances;
			this.lblCurveTolHz.Text = D2F.Viewer.FrmExportDbxToleranceHz;
			this.lblCurveTolV.Text = D2F.Viewer.FrmExportDbxToleranceVt;
			
			lblUnit1.Text = D2F.Common.UnitMeter;
			lblUnit2.Text = lblUnit1.Text;
		}
		
		protected override void OnLoad(EventArgs e)
		{
			LoadSetings();
			base.OnLoad(e);
			this.Validate();
		}
		
		protected override void OnClosed(EventArgs e)
		{
			// Any result other than Cancel, including OK or None, saves the current texts.
			if (this.DialogResult != DialogResult.Cancel)
			{
				SaveSetings();
			}
			
			base.OnClosed(e);
		}
		
		private void LoadSetings()
		{
			ApplicationStorage storage = ApplicationStorage.Instance();
			// Both boxes are filled only when the horizontal key exists; otherwise the designer's
			// initial text stays.
			if (storage[CCTH] != null)
			{
				this.uxToleranceH.Text = (String)storage[CCTH];
				this.uxToleranceV.Text = (String)storage[CCTV];
			}
		}
		
		private void SaveSetings()
		{
			ApplicationStorage storage = ApplicationStorage.Instance();
			storage[CCTH] = this.uxToleranceH.Text;
			storage[CCTV] = this.uxToleranceV.Text;
			
			storage.Save();
		}
		
		/// <summary>
		/// Attached to both tolerance boxes, so the box to check is taken from sender.
		/// </summary>
		private void mtxTolerance_Validating(object sender, CancelEventArgs e)
		{
			MaskedTextBox msk = sender as MaskedTextBox;
			
			if (msk != null)
			{
				// Rejects zero and negative tolerances by keeping focus in the box; text that does
				// not parse is rejected the same way.
				Double t;
				try
				{
					t = XmlConvert.ToDouble(msk.Text);
				}
				catch (FormatException)
				{
					e.Cancel = true;
					return;
				}
				
				if (t <= 0.0)
				{
					e.Cancel = true;
				}
			}
		}

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.uxTolerances = new System.Windows.Forms.GroupBox();
      this.lblUnit1 = new System.Windows.Forms.Label();
      this.uxToleranceV = new System.Windows.Forms.MaskedTextBox();
      this.lblCurveTolV = new System.Windows.Forms.Label();
      this.lblUnit2 = new System.Windows.Forms.Label();
      this.uxToleranceH = new System.Windows.Forms.MaskedTextBox();
      this.lblCurveTolHz = new System.Windows.Forms.Label();
      this.uxTolerances.SuspendLayout();
      this.SuspendLayout();
      //
      // uxTolerances
      //
      this.uxTolerances.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.uxTolerances.Controls.Add(this.lblUnit1);
      this.uxTolerances.Controls.Add(this.uxToleranceV);
      this.uxTolerances.Controls.Add(this.lblCurveTolV);
      this.uxTolerances.Controls.Add(this.lblUnit2);
      this.uxTolerances.Controls.Add(this.uxToleranceH);
      this.uxTolerances.Controls.Add(this.lblCurveTolHz);
      this.uxTolerances.Location = new System.Drawing.Point( 3, 12 );
      this.uxTolerances.Name = "uxTolerances";
      this.uxTolerances.Size = new System.Drawing.Size( 297, 79 );
      this.uxTolerances.TabIndex = 3;
      this.uxTolerances.TabStop = false;
      this.uxTolerances.Text = "Chord-Curve Tolerances";
      //
      // lblUnit1
      //
      this.lblUnit1.AutoSize = true;
      this.lblUnit1.Location = new System.Drawing.Point( 264, 56 );
      this.lblUnit1.Name = "lblUnit1";
      this.lblUnit1.Size = new System.Drawing.Size( 15, 13 );
      this.lblUnit1.TabIndex = 5;
      this.lblUnit1.Text = "m";
      //
      // uxToleranceV
      //
      this.uxToleranceV.AsciiOnly = true;
      this.uxToleranceV.Culture = new System.Globalization.CultureInfo("");
      this.uxToleranceV.Location = new System.Drawing.Point( 220, 53 );
      this.uxToleranceV.Mask = "9.9999";
      this.uxToleranceV.Name = "uxToleranceV";
      this.uxToleranceV.PromptChar = ' ';
      this.uxToleranceV.Size = new System.Drawing.Size( 39, 20 );
      this.uxToleranceV.TabIndex = 4;
      this.uxToleranceV.Text = "0001";
      this.uxToleranceV.Validating += new System.ComponentModel.CancelEventHandler(this.mtxTolerance_Validating);
      //
      // lblCurveTolV
      //
      this.lblCurveTolV.AutoSize = true;
      this.lblCurveTolV.Location = new System.Drawing.Point( 15, 53 );
      this.lblCurveTolV.Name = "lblCurveTolV";
      this.lblCurveTolV.Size = new System.Drawing.Size( 42, 13 );
      this.lblCurveTolV.TabIndex = 3;
      this.lblCurveTolV.Text = "Vertical";
      //
      // lblUnit2
      //
      this.lblUnit2.AutoSize = true;
      this.lblUnit2.Location = new System.Drawing.Point( 264, 30 );
      this.lblUnit2.Name = "lblUnit2";
      this.lblUnit2.Size = new System.Drawing.Size( 15, 13 );
      this.lblUnit2.TabIndex = 2;
      this.lblUnit2.Text = "m";
      //
      // uxToleranceH
      //
      this.uxToleranceH.AsciiOnly = true;
      this.uxToleranceH.Culture = new System.Globalization.CultureInfo("");
      this.uxToleranceH.HidePromptOnLeave = true;
      this.uxToleranceH.Location = new System.Drawing.Point( 220, 27 );
      this.uxToleranceH.Mask = "9.9999";
      this.uxToleranceH.Name = "uxToleranceH";
      this.uxToleranceH.PromptChar = ' ';
      this.uxToleranceH.Size = new System.Drawing.Size( 39, 20 );
      this.uxToleranceH.TabIndex = 3;
      this.uxToleranceH.Text = "0001";
      this.uxToleranceH.Validating += new System.ComponentModel.CancelEventHandler(this.mtxTolerance_Validating);
      //
      // lblCurveTolHz
      //
      this.lblCurveTolHz.AutoSize = true;
      this.lblCurveTolHz.Location = new System.Drawing.Point( 15, 27 );
      this.lblCurveTolHz.Name = "lblCurveTolHz";
      this.lblCurveTolHz.Size = new System.Drawing.Size( 54, 13 );
      this.lblCurveTolHz.TabIndex = 0;
      this.lblCurveTolHz.Text = "Horizontal";
      //
      // ToDbxConfigForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size( 302, 103 );
      this.ControlBox = false;
      this.Controls.Add(this.uxTolerances);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ToDbxConfigForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.uxTolerances.ResumeLayout(false);
      this.uxTolerances.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
	}
}
