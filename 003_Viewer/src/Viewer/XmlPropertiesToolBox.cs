/*
 * Acts as the mouse and job controller of a drawing panel and shows the properties of the element
 * under a click in a property grid. Start registers this form as the panel's SelectionController,
 * sets _Job and a fresh extractor, and shows the window; mouse handling depends on both. On road,
 * rail and tunnel jobs a press either picks the nearest plan segment or, once VerticalAlignment is
 * set, the profile segment spanning the click's X. The pick is highlighted by drawing straight
 * onto the panel. _GeometryRaised, _SegmentColor and _VtSegment hold the current highlight so the
 * next pick, a VerticalAlignment change or Stop can undo it. Closing only stops and hides the
 * window.
 */
namespace Viewer
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using ZENLARIX;
    using ZENLARIX.Forms;
    using ZENLARIX.LandXml;
    using ZENLARIX.Geometry;

    using Viewer.DrawControl;

    public class XmlPropertiesToolBox : Form, IMouseController, IJobController
    {
        private System.ComponentModel.IContainer components;
        private PropertyGrid uxGrid;
        private PanelControl _DrawCtrl;
        private IJob _Job;
        /// <summary>
        /// Highlighted element: a plan XmlSegment whose LGOColor was set to -2, or, in profile
        /// mode, the XmlProfAlign holding the picked segment.
        /// </summary>
        private XmlGeometry _GeometryRaised;
        private ISegment _VtSegment;
        /// <summary>
        /// Colour written back into the highlighted plan segment when it loses the highlight; -1
        /// until the first pick.
        /// </summary>
        private int _SegmentColor = -1;
        private XmlPropertiesExtractor _PropExtractor;
        /// <summary>
        /// Null selects plan mode in MouseDown; a value switches clicks to profile segments of this
        /// alignment.
        /// </summary>
        private XmlAlignment _VerticalAlignment;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // uxGrid
            // 
            this.uxGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uxGrid.Location = new System.Drawing.Point(0, 0);
            this.uxGrid.Name = "uxGrid";
            this.uxGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.uxGrid.Size = new System.Drawing.Size(261, 354);
            this.uxGrid.TabIndex = 0;
            this.uxGrid.ToolbarVisible = false;
            // 
            // ElementPropertiesToolBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(261, 354);
            this.Controls.Add(this.uxGrid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ElementPropertiesToolBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
        #endregion

        public XmlAlignment VerticalAlignment
        {
            set 
            {
                // Switching vertical alignment clears the current selection first, so no segment
                // of the old profile, nor a picked plan element, stays marked or shown in the grid.
                if (null != _VerticalAlignment || null != _GeometryRaised)
                {
                    if (null != _GeometryRaised && _GeometryRaised is XmlProfAlign)
                        ((XmlProfAlign)_GeometryRaised).Selected = null;
                    else if (null != _GeometryRaised)
                        _GeometryRaised.LGOColor = _SegmentColor;

                    // Empties the grid and resets the window title to the plain tool box name.
                    this.Select(null, null);
                    
                    _GeometryRaised = null;
                    _VtSegment = null;
                }
                // The restored colours are not redrawn here, so the old highlight stays on screen
                // until the panel next draws those elements.
                _VerticalAlignment = value; 
            }
        }

        /// <summary>
        /// Gets the property grid.
        /// </summary>
        /// <value>The property grid.</value>
        public PropertyGrid PropertyGrid
        {
            get { return this.uxGrid; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlPropertiesToolBox"/> class.
        /// </summary>
        /// <param name="control">The draw control</param>
        public XmlPropertiesToolBox(PanelControl control)
        {
            if (null == control)
                throw new ArgumentNullException();

            InitializeComponent();

            _DrawCtrl = control;

            this.Text = D2F.Viewer.XmlToolBox;

            // Places the window at the top-right corner of the panel's display area in screen
            // coordinates; Width is only known after InitializeComponent, so this must follow it.
            this.Location = control.PointToScreen(new Point(control.DisplayRectangle.Right - Width, control.DisplayRectangle.Top));
        }

        #region IMouseController Members

        void IMouseController.MouseDown(PanelControl drawControl, MouseEventArgs e)
        {
            // Clicks in any other job type are ignored.
            switch (_Job.Type)
            {
                case JobType.Road:
                case JobType.RoadStrLn:
                case JobType.RoadCrSec:
                case JobType.Rail:
                case JobType.Tunnel:

                    // Mouse pixels are turned into world coordinates through the canvas axes
                    // before any search.
                    double x = drawControl.Canvas.AxisX.Screen2World(e.X);
                    double y = drawControl.Canvas.AxisY.Screen2World(e.Y);

                    if (null == _VerticalAlignment)
                    {
                        XmlGeometry newRaisedGeom = null;

                        // Select the trace element
                        newRaisedGeom = this.SelectSegment(x, y);

                        // Draws straight onto the panel outside its Paint handler; the graphics
                        // object is disposed in the finally block.
                        Graphics graph = _DrawCtrl.CreateGraphics();

                        try
                        {
                            // The old highlight is redrawn in its saved colour first, so clicking
                            // the same segment again restores it and then reads that restored
                            // colour as the new saved colour.
                            if (null != _GeometryRaised)
                            {
                                _GeometryRaised.LGOColor = _SegmentColor;
                                _GeometryRaised.Draw(graph, _DrawCtrl.GraphicalSetting.XmlDrawProperties);
                            }

                            _GeometryRaised = newRaisedGeom;

                            if (null != newRaisedGeom)
                            {
                                _SegmentColor = newRaisedGeom.LGOColor;

                                // The first ancestor with a colour of 0 or more overrides the
                                // segment's own. For example, a segment with -1 under an alignment
                                // with 3 saves 3, and the later restore writes 3 into the segment.
                                for (XmlGeometry parent = ((XmlElement)newRaisedGeom).Parent as XmlGeometry; null != parent; parent = ((XmlElement)parent).Parent as XmlGeometry)
                                {
                                    if (parent.LGOColor >= 0)
                                    {
                                        _SegmentColor = parent.LGOColor;
                                        break;
                                    }
                                }

                                // Marks the highlight with -2, the same key the profile branch
                                // passes to GetPen for its highlight pen.
                                newRaisedGeom.LGOColor = -2;
                                newRaisedGeom.Draw(graph, _DrawCtrl.GraphicalSetting.XmlDrawProperties);
                            }

                        }
                        finally
                        {
                            if (null != graph)
                                graph.Dispose();
                        }
                    }
                    else
                    {
                        ISegment newRaisedSeg = this.SelectVtSegment(x, y);

                        Graphics graph = _DrawCtrl.CreateGraphics();

                        try
                        {
                            // Works on a new XmlDrawProperties built from the panel settings; the
                            // pen colour below is swapped and restored on this object only.
                            XmlDrawProperties xmlDrawProp = new XmlDrawProperties(_DrawCtrl.GraphicalSetting.XmlDrawProperties);

                            if (null != _VtSegment)
                            {
                                // Redraws the previous profile segment with the normal pen to
                                // erase its highlight.
                                XmlProfAlign.Draw(graph, xmlDrawProp, _VtSegment);
                            }

                            _VtSegment = newRaisedSeg;
                            // SelectVtSegment sets _GeometryRaised only on a hit, so after a miss
                            // this clears Selected on the previously picked XmlProfAlign.
                            if (_GeometryRaised != null)
                            {
                                ((XmlProfAlign)_GeometryRaised).Selected = newRaisedSeg;
                            }

                            if (null != newRaisedSeg)
                            {
                                Color color = xmlDrawProp.Pen.Color;
                                xmlDrawProp.Pen.Color = xmlDrawProp.GetPen(-2).Color;

                                XmlProfAlign.Draw(graph, xmlDrawProp, newRaisedSeg);

                                xmlDrawProp.Pen.Color = color;
                            }
                        }
                        finally
                        {
                            if (null != graph)
                                graph.Dispose();
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Selection happens on press only; release needs no action.
        /// </summary>
        void IMouseController.MouseUp(PanelControl drawControl, MouseEventArgs e)
        {

        }

        #endregion

        #region IJobController Members

        bool IJobController.IsStarted
        {
            // True whenever the panel has any selection controller, not only this form.
            get { return (null != _DrawCtrl.SelectionController); }
        }

        void IJobController.Start(IJob job)
        {
            if (null == job)
                throw new ArgumentNullException();

            // Restarting first undoes the current highlight, clears the grid and hides the window.
            if (((IJobController)this).IsStarted)
            {
                ((IJobController)this).Stop();
            }

            _Job = job;
            _DrawCtrl.SelectionController = this;

            _VerticalAlignment = null;
            _GeometryRaised = null;
            _PropExtractor = new XmlPropertiesExtractor(true);
            // Shown as owned by the panel's parent form.
            this.Show(_DrawCtrl.ParentForm);
        }

        void IJobController.Stop()
        {
            if (_GeometryRaised != null)
            {
                if (_GeometryRaised is XmlProfAlign)
                    ((XmlProfAlign)_GeometryRaised).Selected = null;
                else
                    _GeometryRaised.LGOColor = _SegmentColor;
                // Unlike the VerticalAlignment setter, Stop redraws the element at once so the
                // highlight disappears immediately.
                using (var g = _DrawCtrl.CreateGraphics())
                    _GeometryRaised.Draw(g, _DrawCtrl.GraphicalSetting.XmlDrawProperties);
            }

            _Job = null;
            _GeometryRaised = null;
            _VerticalAlignment = null;
            _DrawCtrl.SelectionController = null;


            // The grid is emptied before hiding, so the next Start opens with no selection.
            this.Select(null, null);
            this.Hide();
        }

        #endregion

        /// <summary>
        /// Processes Windows messages.
        /// Avoid forwarding keydown messages to the draw control
        /// </summary>
        /// <param name="msg">The Windows Message to process.</param>
        /// <param name="keyData">One of the Keys values that represents the key to process.</param>
        /// <returns>true if the keystroke was processed and consumed by the control; otherwise, false to allow further processing.</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Every command key is consumed with no action, so this form responds to no shortcut
            // keys.
            return true;
        }

        /// <summary>
        /// onclosing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // Closing is cancelled so the same window can be shown again by the next Start; Stop
            // releases the panel and hides it.
            e.Cancel = true;
            ((IJobController)this).Stop();
        }

        /// <summary>
        /// Selects the segment.
        /// </summary>
        /// <param name="worldX">The world X.</param>
        /// <param name="worldY">The world Y.</param>
        private XmlSegment SelectSegment(double worldX, double worldY)
        {
            double dist;
            // No distance limit is applied: a click anywhere picks the nearest alignment and then
            // its nearest segment.
            XmlAlignment xmlAlignment = _Job.LayerCollection.FindNearest<XmlAlignment>(out dist, worldX, worldY);
            XmlSegment xmlSegment = null;

            if (null != xmlAlignment)
            {
                xmlSegment = xmlAlignment.FindNearest(out dist, worldX, worldY);
                if (xmlSegment != null)
                {
                    // The grid shows the extractor's top-level view of the segment, and the title
                    // carries the alignment name.
                    this.Select(_PropExtractor.TopExtract(xmlSegment), xmlAlignment.Name);
                    return xmlSegment;

                }
            }
            this.Select(null, null);
            return null;
        }

        /// <summary>
        /// Selects the vt segment.
        /// </summary>
        /// <param name="worldX">The world X.</param>
        /// <param name="worldY">The world Y.</param>
        /// <returns></returns>
        private ISegment SelectVtSegment(double worldX, double worldY)
        {
            ISegment iSeg = null;

            // break leaves only the inner loop, so a later profile alignment whose segment also
            // matches replaces an earlier hit; the last match in collection order wins.
            foreach (XmlProfile xmlProfile in _VerticalAlignment.ProfileCollection)
            {
                foreach (XmlProfAlign xmlProfAlign in xmlProfile.ProfAlignCollection)
                {
                    // Assumes each XmlProfAlign geometry is a Polyline whose segments can be
                    // enumerated.
                    Polyline pol = (Polyline)xmlProfAlign.GetGeometry();

                    foreach (ISegment seg in pol)
                    {
                        // A segment matches when MyMath.BetWeen returns 0 for the click X against
                        // the segment's start and end X.
                        if (0 == ZENLARIX.Geometry.MyMath.BetWeen(worldX, seg.PointStart.X, seg.PointEnd.X))
                        {
                            _GeometryRaised = xmlProfAlign;

                            iSeg = seg;
                            break;
                        }
                    }
                }
            }

            if (null != iSeg)
            {
                this.Select(_PropExtractor.TopExtract(iSeg), _VerticalAlignment.Name);
            }
            else
            {
                this.Select(null, null);
            }

            return iSeg;
        }

        /// <summary>
        /// Selects the specified OBJ.
        /// </summary>
        /// <param name="obj">The OBJ.</param>
        /// <param name="title">The title.</param>
        private void Select(object obj, String title)
        {
            // A null or empty title leaves just the tool box name; otherwise it reads "tool box
            // name - title".
            if (string.IsNullOrEmpty(title))
                this.Text = D2F.Viewer.XmlToolBox;
            else
                this.Text = string.Format("{0} - {1}", D2F.Viewer.XmlToolBox, title);

            uxGrid.SelectedObject = obj;
            // Items are expanded only when there is an object; a null selection simply empties the
            // grid.
            if (null != obj)
                uxGrid.ExpandAllGridItems();
        }
    }
}
