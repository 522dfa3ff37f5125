using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using D2F;

namespace TunnelEditor.GUI
{
	/// <summary>
	/// Shows the program name, its version and the copyright.
	/// </summary>
	public class AboutForm : Form
	{
		private PictureBox uxIcon;
		private Label uxAppName;
		private Label uxVersion;
		private Label uxCopyright;
		private Button uxOK;

		public AboutForm()
		{
			InitializeComponent();
			this.uxIcon.Image = Resources.Icons.Layers32.ToBitmap();
			Localizate();
		}

		private void InitializeComponent()
		{
			this.uxIcon = new System.Windows.Forms.PictureBox();
			this.uxAppName = new System.Windows.Forms.Label();
			this.uxVersion = new System.Windows.Forms.Label();
			this.uxCopyright = new System.Windows.Forms.Label();
			this.uxOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.uxIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// uxIcon
			// 
			this.uxIcon.Location = new System.Drawing.Point(12, 12);
			this.uxIcon.Name = "uxIcon";
			this.uxIcon.Size = new System.Drawing.Size(32, 32);
			this.uxIcon.TabStop = false;
			// 
			// uxAppName
			// 
			this.uxAppName.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			this.uxAppName.Location = new System.Drawing.Point(56, 12);
			this.uxAppName.Name = "uxAppName";
			this.uxAppName.Size = new System.Drawing.Size(250, 20);
			// 
			// uxVersion
			// 
			this.uxVersion.Location = new System.Drawing.Point(56, 36);
			this.uxVersion.Name = "uxVersion";
			this.uxVersion.Size = new System.Drawing.Size(250, 20);
			// 
			// uxCopyright
			// 
			this.uxCopyright.Location = new System.Drawing.Point(56, 60);
			this.uxCopyright.Name = "uxCopyright";
			this.uxCopyright.Size = new System.Drawing.Size(250, 20);
			this.uxCopyright.Text = "© Example Surveying Ltd";
			// 
			// uxOK
			// 
			this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxOK.Location = new System.Drawing.Point(231, 92);
			this.uxOK.Name = "uxOK";
			this.uxOK.Size = new System.Drawing.Size(75, 23);
			this.uxOK.TabIndex = 0;
			// 
			// AboutForm
			// 
			this.AcceptButton = this.uxOK;
			this.CancelButton = this.uxOK;
			this.ClientSize = new System.Drawing.Size(318, 127);
			this.Controls.Add(this.uxIcon);
			this.Controls.Add(this.uxAppName);
			this.Controls.Add(this.uxVersion);
			this.Controls.Add(this.uxCopyright);
			this.Controls.Add(this.uxOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.uxIcon)).EndInit();
			this.ResumeLayout(false);
		}

		private void Localizate()
		{
			this.Text = Tunnel.Main_About;
			this.uxAppName.Text = Tunnel.AppName;
			// The version number comes from the assembly metadata and follows the localized label.
			this.uxVersion.Text = string.Format("{0} {1}", Common.Version, Assembly.GetExecutingAssembly().GetName().Version);
			this.uxOK.Text = Common.BtnOK;
		}
	}
}
