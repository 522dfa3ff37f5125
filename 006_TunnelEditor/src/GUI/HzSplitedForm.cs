/*
 * Base window for the editor's list views, split into an upper canvas panel and a lower panel that
 * derived forms fill. Derived constructors assign the shared binding source, which `Refresh` then
 * resets, and the main controller they pass in is kept for their handlers.
 */
using System.Windows.Forms;
using ZENLARIX.Forms;

namespace TunnelEditor.GUI
{
	public class HzSplitedForm : Form
	{
		private MainController _Controller;
		private System.ComponentModel.IContainer components;
		protected internal System.Windows.Forms.SplitContainer splitContainer1;
		private BindingSource _bindingSource;
		protected Canvas uxCanvas;

		#region Properties
		public MainController Controller
		{
			get { return _Controller; }
		}

		public BindingSource BindingSource
		{
			get { return _bindingSource; }
			set {_bindingSource=value;}
		}

		public Canvas CanvasControl
		{
			get { return uxCanvas; }
		}
		#endregion

		#region Constructors
		public HzSplitedForm()
		{
			InitializeComponent();
		}

		public HzSplitedForm(MainController controller):this()
		{
			_Controller = controller;
		}
		#endregion

		#region Public Methods
		public override void Refresh()
		{
			base.Refresh();
			// Passing `false` tells bound controls that only item values changed, not the list's
			// shape, so they re-read the current items.
			BindingSource.ResetBindings(false);
		}
		#endregion

		#region InitializeComponent
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.uxCanvas = new ZENLARIX.Forms.Canvas();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.uxCanvas);
			this.splitContainer1.Size = new System.Drawing.Size(713, 457);
			this.splitContainer1.SplitterDistance = 269;
			this.splitContainer1.TabIndex = 0;
			this.splitContainer1.TabStop = false;
			// 
			// uxCanvas
			// 
			this.uxCanvas.BackColor = System.Drawing.SystemColors.Window;
			this.uxCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uxCanvas.DrawAxis = true;
			this.uxCanvas.DrawBindingFirst = false;
			this.uxCanvas.Location = new System.Drawing.Point(0, 0);
			this.uxCanvas.Name = "uxCanvas";
			this.uxCanvas.Size = new System.Drawing.Size(709, 265);
			this.uxCanvas.TabIndex = 0;
			this.uxCanvas.Text = "canvas1";
			// 
			// HzSplitedForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(713, 457);
			this.Controls.Add(this.splitContainer1);
			this.Name = "HzSplitedForm";
			this.Text = "HzSplitedForm";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
