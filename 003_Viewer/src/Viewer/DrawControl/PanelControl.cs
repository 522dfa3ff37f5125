/*
 * Provides a WinForms user control that draws a list of IDrawable items over a Canvas world window
 * and lets the user navigate with scroll bars, mouse zoom and pan, the wheel and the keyboard.
 * Zoom and pan compute a new world rectangle, pass it to Canvas.ResizeWorld, invalidate and raise
 * ViewChanged. Scrolling instead sets axis Min and Max directly. OnPaint then resynchronises both
 * scroll bars from the axes before drawing the items and the canvas. What the left button does
 * follows MouseLeftAction, which modifier keys and the middle button switch temporarily and
 * restore from _MouseLeftActionLast. Selection and right-click handling go to optional
 * IMouseController objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;

namespace Viewer.DrawControl
{
    /// <summary>
    /// Drawing control.
    /// </summary>
    public class PanelControl : UserControl
    {
        /// <summary>
        /// MouseAction enum type.
        /// </summary>
        public enum MouseAction
        {
            None  = 0,
            Select = 1,
            Pan    = 2,
            ZoomIn = 3,
            ZoomOut= 4,
        }

        #region Private Constants

        /// <summary>
        /// These bound the world-window width and height accepted by wheel and click zoom; a zoom
        /// that would leave the window outside them is dropped, not clamped.
        /// </summary>
        const float MinSize        = 0.01f;
        const float MaxSize        = float.MaxValue;

        /// <summary>
        /// Zoom on double click param.
        /// </summary>
        const int   ZoomClickParam = 3;

        #endregion
        #region Private Fields

        /// <summary>
        /// Mandatory object to store designer settings.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Horizontal scroll bar.
        /// </summary>
        private HScrollBar uxHScrollBar;

        /// <summary>
        /// Vertical scroll bar.
        /// </summary>
        private VScrollBar uxVScrollBar;

        /// <summary>
        /// Little label.
        /// </summary>
        private Label uxRightCorner;
        
        /// <summary>
        /// previous world x-- range 
        /// </summary>
        int _ScrollRangeX = 1000;
        /// <summary>
        /// previous world y-- range 
        /// </summary>
        int _ScrollRangeY = 1000;
        
        /// <summary>
        /// Drag window as a rectangle, useful for Zoom.
        /// </summary>
        System.Drawing.Rectangle _DragRect;

        /// <summary>
        /// Flag that determines wether the drag rect is visible or not.
        /// </summary>
        bool _IsDragRectVisible;

        /// <summary>
        /// Gets the desired draw rect.
        /// </summary>
        System.Drawing.Rectangle _PanelRect;

        /// <summary>
        /// Mouse action, saved while we are in key mode.
        /// </summary>
        MouseAction _MouseLeftActionLast;

        /// <summary>
        /// Flag that determines wether a modifier or arrow key is being held.
        /// </summary>
        bool _KeyPressed;

        /// <summary>
        /// Holds the world window captured by SaveView; Empty means nothing is saved, and
        /// RestoreView resets it to Empty so a saved view is restored at most once.
        /// </summary>
        RectangleD  _LastWordRectangle = RectangleD.Empty;

        /// <summary>
        /// Scroll limits saved alongside _LastWordRectangle, in the order MinX, MaxX, MinY, MaxY.
        /// </summary>
        Double[]    _ScrollLimits = new double[4];

        /// <summary>
        /// Stores drawing coordinates.
        /// </summary>
        Canvas           _Canvas;
        /// <summary>
        /// Both controllers are optional and every call site checks for null; the selection
        /// controller gets every left press whatever MouseLeftAction is, but left release only in
        /// Select mode.
        /// </summary>
        IMouseController _RightClickController;
        IMouseController _SelectionController;

        /// <summary>
        /// Optional; when null, OnMouseMove skips the world-coordinate readout.
        /// </summary>
        ToolStripStatusLabel _StatusBar;

        /// <summary>
        /// Collection with elements to draw.
        /// </summary>
        List<IDrawable> _ItemsCollection = new List<IDrawable>();
        
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets the drawing area coordinates.
        /// </summary>
        public Canvas Canvas
        {
            get { return _Canvas; }
        }

        /// <summary>
        /// Controller for right click.
        /// </summary>
        public IMouseController RightClickController
        {
            get { return _RightClickController; }
            set { _RightClickController = value; }
        }

        /// <summary>
        /// Controller for selection.
        /// </summary>
        public IMouseController SelectionController
        {
            get { return _SelectionController; }
            set { _SelectionController = value; }
        }

        /// <summary>
        /// Status bar
        /// </summary>
        public ToolStripStatusLabel StatusLabel
        {
            // Write-only; OnMouseMove writes cursor or drag world coordinates into it.
            set { _StatusBar = value; }
        }

        /// <summary>
        /// Collection with elements to draw.
        /// </summary>
        [
        Browsable(false),
        SettingsBindable(false),
        Bindable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Description("Get/Set the collection with the items to draw."),
        ComVisible(false),
        ]
        public IList<IDrawable> ItemCollection
        {
            // Returns the live list, so callers' additions and removals are drawn on the next
            // paint and measured by ZoomAll; changing the list does not itself trigger a repaint.
            get { return _ItemsCollection; }
        }

        /// <summary>
        /// Mouse action.
        /// </summary>
        public MouseAction MouseLeftAction
        {
            get { return _MouseLeftAction; }
            set
            {
                // The field is stored before SetMouseCursor, which reads MouseLeftAction, and the
                // change event fires on every set, even when the value is unchanged.
                _MouseLeftAction = value;

                SetMouseCursor();

                OnMouseLeftActionChanged();
            }
        }

        /// <summary>
        /// Mouse action.
        /// </summary>
        private MouseAction _MouseLeftAction = MouseAction.None;

        /// <summary>
        /// Get the setting of drawing object e.g pen , graphics
        /// </summary>
        GraphicalSetting m_GraphicalSetting = null;

        /// <summary>
        /// Get the setting of drawing object e.g pen , graphics
        /// </summary>
        public GraphicalSetting GraphicalSetting
        {
            get { return m_GraphicalSetting; }
        }

        /// <summary>
        /// Scroll limits.
        /// </summary>
        public double ScrollMinX
        {
            get { return _ScrollMinX; }
            set { _ScrollMinX = value; }
        }

        /// <summary>
        /// Scroll limits.
        /// </summary>
        public double ScrollMaxX
        {
            get { return _ScrollMaxX; }
            set { _ScrollMaxX = value; }
        }

        /// <summary>
        /// Scroll limits.
        /// </summary>
        public double ScrollMinY
        {
            get { return _ScrollMinY; }
            set { _ScrollMinY = value; }
        }

        /// <summary>
        /// Scroll limits.
        /// </summary>
        public double ScrollMaxY
        {
            get { return _ScrollMaxY; }
            set { _ScrollMaxY = value; }
        }

        /// <summary>
        /// World-coordinate scroll limits; a scroll bar maps its range onto axis Min from min up to
        /// max minus the visible span. They stay zero until ZoomAll, RestoreView or a caller sets
        /// them.
        /// </summary>
        double _ScrollMinX;
        double _ScrollMaxX;
        double _ScrollMinY;
        double _ScrollMaxY;
        #endregion
        #region PanelControl
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PanelControl()
        {
            // OnResize can run while InitializeComponent sets Size, before _Canvas is created,
            // which is why OnResize checks _Canvas for null.
            InitializeComponent();
            
            // User paint with double buffering and AllPaintingInWmPaint lets OnPaint clear and
            // redraw the whole surface without flicker; ResizeRedraw repaints on every size
            // change.
            SetStyle(ControlStyles.UserPaint 
                | ControlStyles.ResizeRedraw 
                | ControlStyles.AllPaintingInWmPaint 
                | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.Opaque, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Cursor.Current = Cursors.Cross;
            
            UpdateStyles();

            _Canvas = new Canvas();

            // GraphicalSetting receives the axes' World2Screen methods as delegates bound to this
            // canvas's axis objects, so transforms use those axes' state at the time they are
            // called.
            m_GraphicalSetting = new GraphicalSetting(
                _Canvas,
                new TransformCoord(_Canvas.AxisX.World2Screen),
                new TransformCoord(_Canvas.AxisY.World2Screen));

            // Any pen whose colour equals the background (the Window colour set in
            // InitializeComponent) is switched to black so its lines stay visible; ToArgb compares
            // the actual colour values.
            foreach (Pen i_Pen in m_GraphicalSetting.XmlDrawProperties.GetLGOPens())
            {
                Color BkgColour = this.BackColor;
                if (BkgColour.ToArgb() == i_Pen.Color.ToArgb())
                    i_Pen.Color = Color.Black;
            }
        }

        /// <summary>
        /// Releases all resources used by this Component.  
        /// </summary>
        /// <remarks>
        ///             <para><strong><font color="#FF0000">Hint: </font></strong><em>Implements 
        ///             <see cref="IDisposable" /></em>.</para>
        ///             <para>
        ///                 <strong><font color="#FF0000">Hint: </font></strong><em>This is the 
        /// IDisposable interface Dispose method.</em>This method is called to clean up resources.</para>
        ///             </remarks>
        /// <param name="disposing"><c>true</c> to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uxHScrollBar = new System.Windows.Forms.HScrollBar();
            this.uxVScrollBar = new System.Windows.Forms.VScrollBar();
            this.uxRightCorner = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // uxHScrollBar
            //
            this.uxHScrollBar.Location = new System.Drawing.Point(0, 325);
            this.uxHScrollBar.Name = "uxHScrollBar";
            this.uxHScrollBar.Size = new System.Drawing.Size(656, 16);
            this.uxHScrollBar.TabIndex = 2;
            this.uxHScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            //
            // uxVScrollBar
            //
            this.uxVScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uxVScrollBar.Location = new System.Drawing.Point(659, 0);
            this.uxVScrollBar.Name = "uxVScrollBar";
            this.uxVScrollBar.Size = new System.Drawing.Size(16, 326);
            this.uxVScrollBar.TabIndex = 1;
            this.uxVScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            //
            // uxRightCorner
            //
            this.uxRightCorner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxRightCorner.Location = new System.Drawing.Point(660, 327);
            this.uxRightCorner.Name = "uxRightCorner";
            this.uxRightCorner.Size = new System.Drawing.Size(14, 13);
            this.uxRightCorner.TabIndex = 0;
            this.uxRightCorner.DoubleClick += new System.EventHandler(this.uxRightCorner_DoubleClick);
            //
            // PanelControl
            //
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CausesValidation = false;
            this.Controls.Add(this.uxRightCorner);
            this.Controls.Add(this.uxVScrollBar);
            this.Controls.Add(this.uxHScrollBar);
            this.Name = "PanelControl";
            this.Size = new System.Drawing.Size(675, 343);
            this.ResumeLayout(false);
        }

        #endregion
        #region Methods
        
        /// <summary>
        /// Save user view by going to exact same position. This is useful before reload a file.
        /// </summary>
        public void SaveView()
        {
            // Captures the current world window and the four scroll limits so RestoreView can
            // return to them, for example around replacing the items on a file reload.
            _LastWordRectangle = _Canvas.PanelWorld;
            _ScrollLimits[0] = _ScrollMinX;
            _ScrollLimits[1] = _ScrollMaxX;
            _ScrollLimits[2] = _ScrollMinY;
            _ScrollLimits[3] = _ScrollMaxY;
        }

        /// <summary>
        /// Restore user view (for instance after a file reload).
        /// </summary>
        public void RestoreView()
        {
            // Restores only when SaveView captured a non-empty window; the saved window is cleared
            // afterwards in either case, so a second call does nothing.
            if (!_LastWordRectangle.IsEmpty)
            {
                _Canvas.ResizeWorld(_LastWordRectangle);
                _ScrollMinX = _ScrollLimits[0];
                _ScrollMaxX = _ScrollLimits[1];
                _ScrollMinY = _ScrollLimits[2];
                _ScrollMaxY = _ScrollLimits[3];
                this.Invalidate();
            }
            _LastWordRectangle = RectangleD.Empty;
        }

        #endregion
        #region Scrolling
        private void hScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // Both scroll handlers pass the current limits and the range computed by the most
            // recent SetScroll.
            HandleScroll(_Canvas.AxisX, e.NewValue, _ScrollMinX, _ScrollMaxX, _ScrollRangeX, _Canvas.AxisX.IsReverse);
        }

        private void vScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            HandleScroll(_Canvas.AxisY, e.NewValue, _ScrollMinY, _ScrollMaxY, _ScrollRangeY, _Canvas.AxisY.IsReverse);
        }

        /// <summary>
        /// Maps a scroll position linearly onto axis Min while keeping the visible length: position
        /// 0 puts Min at scrollMin, position scrollRange puts it at scrollMax minus the length.
        /// Example: limits 0..1000, visible length 100, range 100, position 50 gives newMin =
        /// 50/100 × 900 = 450 and Max = 550.
        /// </summary>
        private void HandleScroll(Axis axis, int newValue, double scrollMin, double scrollMax, int scrollRange, bool reverse)
        {
            // A zero or negative range would divide by zero below, so the scroll is ignored.
            if (scrollRange <= 0)
            {
                return;
            }

            // On a reversed axis the bar runs the other way, so the position is mirrored here,
            // matching the mirror applied in SetScroll.
            if (reverse)
            {
                newValue = scrollRange - newValue;
            }

            double len = axis.Max - axis.Min;
            double scrollMaxLimit = scrollMax - len;
            double newMin = scrollMin + (double)newValue / scrollRange * (scrollMaxLimit - scrollMin);
            axis.Min = newMin;
            axis.Max = newMin + len;

            this.Invalidate();
        }

        /// <summary>
        /// Works as the inverse of HandleScroll: it sizes the bar from the limits and places the
        /// thumb where the axis Min currently sits. OnPaint calls it on every paint, which keeps
        /// the bars in step after any zoom, pan or keyboard scroll.
        /// </summary>
        private void SetScroll(ScrollBar scrollBar, Axis axis, double scrollMin, double scrollMax)
        {
            int val = 0;

            double worldScreen = axis.Max - axis.Min;

            // A zero, tiny or NaN visible span would make the range division meaningless, so the
            // bar is left as it is.
            if (worldScreen < 1e-6 || double.IsNaN(worldScreen)) return;

            double scrollMaxLimit = scrollMax - worldScreen;
            int scrollRange;

            if (axis is AxisX)
            {
                // The range counts tenths of the visible span across the full limits. Example:
                // limits 0..1000 with 100 visible gives a range of 100, so one position step moves
                // (1000 − 100) / 100 = 9 world units.
                this._ScrollRangeX = (int)((scrollMax - scrollMin) / (worldScreen * 0.1));
                scrollRange = this._ScrollRangeX;
            }
            else
            {
                this._ScrollRangeY = (int)((scrollMax - scrollMin) / (worldScreen * 0.1));
                scrollRange = this._ScrollRangeY;
            }

            // Performar inte babban bölu með núlli!
            if (scrollMin >= scrollMaxLimit)
            {
                // When the limits are no wider than the visible span there is nothing to scroll,
                // so the bar is disabled and zeroed; returning here also keeps the scaling below
                // from using a zero or negative span.
                scrollBar.Enabled = false;
                scrollBar.Value = 0;
                scrollBar.Minimum = 0;
                scrollBar.Maximum = 0;
                return;
            }

            scrollBar.Enabled = true;

            scrollBar.Minimum = 0;
            // A WinForms scroll bar can reach only Maximum − LargeChange + 1 through user input,
            // so adding LargeChange − 1 lets the thumb reach exactly scrollRange.
            scrollBar.Maximum = scrollRange + scrollBar.LargeChange - 1;
            
            if (scrollMaxLimit - scrollMin > 1e-5)
            {
                // Takes the fraction of the way Min lies between scrollMin and scrollMaxLimit,
                // scales it to the range and rounds by adding .5 before truncating. Example: Min
                // 450, limits 0..900, range 100 gives 50.
                val = (int)(((axis.Min - scrollMin) / (scrollMaxLimit - scrollMin)) * scrollRange + .5);
            }
            else
            {
                // When the span is 1e-5 or less, the raw offset is used unscaled so it is never
                // divided by a near-zero span.
                val = (int)((axis.Min - scrollMin) * scrollRange + .5);
            }

            // Zooming or panning can put the axis outside the limits, so the position is clamped
            // to 0..scrollRange.
            if (val < 0)
            {
                val = 0;
            }
            else if (val > scrollRange)
            {
                val = scrollRange;
            }

            if (axis.IsReverse)
            {
                val = scrollRange - val;
            }

            try
            {
                // Setting Value throws if it falls outside Minimum..Maximum; the exception is only
                // traced, and the bar keeps its previous value.
                scrollBar.Value = val;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Exception in SetScroll");
                System.Diagnostics.Trace.WriteLine(e.Message);
            }
        }
        #endregion

        #region Handle mouse events

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // Mono does not move the focus to a clicked UserControl, as Windows does.
            Focus();
            if (e.Clicks == 1 || _DragRect.IsEmpty)
            {
                // The drag origin is kept in screen coordinates because DrawReversibleFrame draws
                // in screen space. A double click keeps the existing origin when one is still set.
                _DragRect = new System.Drawing.Rectangle( this.PointToScreen(new System.Drawing.Point(e.X,e.Y)), new System.Drawing.Size(0,0) );
            }
            
            // The frame starts hidden; only a left press in ZoomIn mode, or in Select mode with a
            // selection controller, makes it visible for this drag.
            _IsDragRectVisible = false;

            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (_SelectionController != null)
                    {
                        _SelectionController.MouseDown(this, e);
                    }
                    if (_MouseLeftAction == MouseAction.ZoomIn ||
                       (_MouseLeftAction == MouseAction.Select && _SelectionController != null))
                    {
                        _IsDragRectVisible = true;
                    }
                    break;
                case MouseButtons.Middle:
                    // The middle button switches to Pan only while held; the current action is
                    // saved here and restored on middle-button release in OnMouseUp.
                    _MouseLeftActionLast = this.MouseLeftAction;
                    this.MouseLeftAction = MouseAction.Pan;
                    _IsDragRectVisible = false;
                    this.Cursor = Cursors.Hand;
                    break;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            System.Drawing.Point endPt = new System.Drawing.Point(e.X, e.Y);
            
            // OnMouseUp resets _DragRect to all zeros, so a non-empty rectangle means a button is
            // held and a drag is in progress.
            if (!_DragRect.IsEmpty)
            {
                // _PanelRect is in client coordinates and excludes the scroll bars, so moves over
                // the bars or outside the control leave the frame and readout as they were.
                if (_PanelRect.Contains(endPt))
                {
                    if (_IsDragRectVisible)
                    {
                        // DrawReversibleFrame inverts pixels, so drawing the previous frame again
                        // erases it before the new one is drawn. The draws must stay paired,
                        // including the final erase in OnMouseUp, or a ghost frame stays on
                        // screen.
                        System.Windows.Forms.ControlPaint.DrawReversibleFrame(_DragRect, this.BackColor,
                            System.Windows.Forms.FrameStyle.Dashed);
                    }

                    System.Drawing.Point curPt = this.PointToScreen(endPt);
                    // Width and height are signed and go negative when dragging up or left;
                    // DoZoomIn and DoPan allow for that.
                    _DragRect.Width = curPt.X - _DragRect.X;
                    _DragRect.Height = curPt.Y - _DragRect.Y;

                    if (_IsDragRectVisible) 
                    {
                        System.Windows.Forms.ControlPaint.DrawReversibleFrame(_DragRect, this.BackColor,
                           System.Windows.Forms.FrameStyle.Dashed);
                    }

                    if (_StatusBar != null)
                    {
                        // The origin is kept in screen coordinates, so it is converted back to
                        // client coordinates before Screen2World.
                        System.Drawing.Point firstPt = this.PointToClient(_DragRect.Location);
                        _StatusBar.Text = String.Format("( {0} ; {1} ) -> ({2} ; {3} )",
                            UnitConfig.DistanceUnit.ToString(_Canvas.AxisX.Screen2World(firstPt.X)),
                            UnitConfig.DistanceUnit.ToString(_Canvas.AxisY.Screen2World(firstPt.Y)),
                            UnitConfig.DistanceUnit.ToString(_Canvas.AxisX.Screen2World(e.X)),
                            UnitConfig.DistanceUnit.ToString(_Canvas.AxisY.Screen2World(e.Y)));
                    }
                }
            }
            else if (_StatusBar != null)
            {
                _StatusBar.Text = String.Format("( {0} ; {1} )",
                    UnitConfig.DistanceUnit.ToString(_Canvas.AxisX.Screen2World(e.X)),
                    UnitConfig.DistanceUnit.ToString(_Canvas.AxisY.Screen2World(e.Y)));
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // Screen coordinates are needed so DoZoomIn can compare the release point with the
            // drag origin, which is also held in screen coordinates.
            System.Drawing.Point curPt = this.PointToScreen(new System.Drawing.Point(e.X, e.Y));
            switch (e.Button)
            {
                case MouseButtons.Left:
                    switch (MouseLeftAction)
                    {
                        case MouseAction.ZoomIn:
                            this.DoZoomIn(e, curPt);
                            break;
                        case MouseAction.ZoomOut:
                            this.DoZoomOut(e);
                            break;
                        case MouseAction.Pan:
                            this.DoPan();
                            break;
                        case MouseAction.Select:
                            if (_SelectionController != null)
                            {
                                _SelectionController.MouseUp(this, e);
                            }
                            break;
                    }
                    break;
                case MouseButtons.Middle:
                    // Restores the action saved on middle press and then pans by the drag;
                    // _DragRect is still set here because it is cleared only further down.
                    this.MouseLeftAction = _MouseLeftActionLast;
                    this.DoPan();
                    break;
                case System.Windows.Forms.MouseButtons.Right:
                    if (RightClickController != null)
                    {
                        _RightClickController.MouseUp(this, e);
                    }
                    break;
            }
            
            // Erases the last frame drawn by OnMouseMove before the drag rectangle is cleared.
            if (_IsDragRectVisible)
            {
                System.Windows.Forms.ControlPaint.DrawReversibleFrame(_DragRect, this.BackColor, System.Windows.Forms.FrameStyle.Dashed);
            }
            
            _DragRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            
            // Resets the cursor for the current action, undoing the Hand cursor forced by a middle
            // press.
            this.SetMouseCursor();
            
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            // Wheel zoom keeps the world point under the cursor fixed on screen. A negative Delta
            // (wheel toward the user) enlarges the window by 1.5, zooming out, and a positive
            // Delta shrinks it by 1/1.5.
            double curX = _Canvas.AxisX.Screen2World(e.X);
            double curY = _Canvas.AxisY.Screen2World(e.Y);

            double ctrX = (_Canvas.AxisX.Max + _Canvas.AxisX.Min)*0.5;
            double ctrY = (_Canvas.AxisY.Max + _Canvas.AxisY.Min)*0.5;

            double dispX = curX - ctrX;
            double dispY = curY - ctrY;

            double factor = e.Delta < 0 ? 1.5 : 1.0/1.5;

            RectangleD newRect = new RectangleD(_Canvas.PanelWorld);

            double newHeight = newRect.Height * factor;
            double newWidth = newRect.Width * factor;

            // The new centre keeps the cursor at the same fraction across the window. Example:
            // window 0..100 (centre 50), cursor at 80, zooming out gives width 150 and centre 80 −
            // 150 × 30 / 100 = 35, so the window is −40..110 and 80 is still 80% across.
            double newCtrX = curX - newWidth * dispX / newRect.Width;
            double newCtrY = curY - newHeight * dispY / newRect.Height;

            newHeight *= 0.5;
            newWidth *= 0.5;
            // Top is set above the centre and Bottom below it, so Top holds the larger world Y.
            newRect.Top = newCtrY + newHeight;
            newRect.Bottom = newCtrY - newHeight;
            newRect.Left = newCtrX - newWidth;
            newRect.Right = newCtrX + newWidth;


            // Results narrower than MinSize or at least MaxSize are ignored, so the wheel simply
            // stops at those limits.
            if (!(newRect.Width < MinSize || newRect.Height < MinSize || newRect.Width >= MaxSize || newRect.Height >= MaxSize))
            {
                _Canvas.ResizeWorld(newRect);
                this.Invalidate();
                OnViewChanged();
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Zoom to all elements in the collection.
        /// </summary>
        public void ZoomAll()
        {
            RectangleD rect = RectangleD.Empty;

            // Unions the bounding boxes of all items, skipping any whose Left is double.MaxValue,
            // which this code treats as an item with no extent.
            foreach (IDrawable i_Drawable in this.ItemCollection)
            {
                if (i_Drawable.BoundingBox.Left != double.MaxValue)
                {
                    rect += i_Drawable.BoundingBox;
                }
            }

            // With no measurable items nothing changes, not even the scroll limits.
            if (rect.IsEmpty)
            {
                return;
            }

            // Pads every side by 15% of the larger dimension; a box of zero size gets a border of
            // one world unit. Example: a 200 × 100 box gets a border of 30 and becomes 260 × 160.
            double borderSize = Math.Max(rect.Width * 0.15, rect.Height * 0.15);
            if (borderSize == 0) borderSize = 1;
            rect.Left -= borderSize;
            rect.Right += borderSize;
            rect.Bottom -= borderSize;
            rect.Top += borderSize;

               _Canvas.ResizeWorld(rect);

            // The scroll limits extend a further 25% of the larger padded dimension beyond the
            // axes as they stand after ResizeWorld. Example: 260 × 160 gives a margin of 65 on
            // each side.
            double ScrollMinimum = (System.Math.Max(System.Math.Abs(rect.Width), System.Math.Abs(rect.Height))*0.25);

            ScrollMinX = _Canvas.AxisX.Min - ScrollMinimum;
            ScrollMaxX = _Canvas.AxisX.Max + ScrollMinimum;
            ScrollMinY = _Canvas.AxisY.Min - ScrollMinimum;
            ScrollMaxY = _Canvas.AxisY.Max + ScrollMinimum;

            this.Invalidate();
            this.OnViewChanged();
        }

        private void DoPan()
        {
            // A drag under 5 pixels on both axes counts as a click and does not pan.
            if (Math.Abs(_DragRect.Width) < 5 && Math.Abs(_DragRect.Height) < 5)
            {
                return;
            }

            // Moves the window centre opposite to the drag: pixel offsets are scaled by each axis
            // Scale. X is subtracted and Y added because screen Y grows downward while Top sits
            // above Bottom in the world.
            double curX = (_Canvas.AxisX.Max + _Canvas.AxisX.Min) / 2;
            double curY = (_Canvas.AxisY.Max + _Canvas.AxisY.Min) / 2;

            curX -= _DragRect.Width * _Canvas.AxisX.Scale;
            curY += _DragRect.Height * _Canvas.AxisY.Scale;

            // The window size is kept; only its centre moves.
            RectangleD newRect = _Canvas.PanelWorld;
            double val;
            val = _Canvas.PanelWorld.Height;

            newRect.Top = curY + val / 2;
            newRect.Bottom = curY - val / 2;

            val = _Canvas.PanelWorld.Width;
            newRect.Left = curX - val / 2;
            newRect.Right = curX + val / 2;

            _Canvas.ResizeWorld(newRect);
            this.Invalidate();
            OnViewChanged();
        }

        /// <summary>
        /// Centres a window ZoomClickParam times larger on the clicked point; for example, a view
        /// 100 wide becomes 300 wide around the click. Only the upper size limit is checked.
        /// </summary>
        private void DoZoomOut(System.Windows.Forms.MouseEventArgs e)
        {
            double curX = _Canvas.AxisX.Screen2World(e.X);
            double curY = _Canvas.AxisY.Screen2World(e.Y);

            RectangleD newRect = _Canvas.PanelWorld;
            double val;
            val = _Canvas.PanelWorld.Height * ZoomClickParam * 0.5;
            newRect.Top = curY + val;
            newRect.Bottom = curY - val;

            val = _Canvas.PanelWorld.Width * ZoomClickParam * 0.5;
            newRect.Left = curX - val;
            newRect.Right = curX + val;
            
            if (!(newRect.Width > MaxSize || newRect.Height > MaxSize))
            {
                _Canvas.ResizeWorld(newRect);
                this.Invalidate();
                OnViewChanged();
            }
        }

        /// <summary>
        /// Zooms to the dragged rectangle or, for a release within 4 pixels of the origin, to a
        /// window one ZoomClickParam-th the size centred on the click.
        /// </summary>
        private void DoZoomIn(System.Windows.Forms.MouseEventArgs e, System.Drawing.Point curPt)
        {
            double curX = _Canvas.AxisX.Screen2World(e.X);
            double curY = _Canvas.AxisY.Screen2World(e.Y);

            RectangleD newRect = new RectangleD();

            // Both axes must move more than 4 screen pixels; a thin drag along one axis is treated
            // as a click.
            if (Math.Abs(curPt.X - _DragRect.X) > 4 && Math.Abs(curPt.Y - _DragRect.Y) > 4)
            {
                PointF firstPt = (PointF)this.PointToClient(_DragRect.Location);
                // Taking the smaller of origin and release point, plus the absolute drag size,
                // turns a drag in any direction into a top-left and bottom-right pair.
                firstPt.X = Math.Min(firstPt.X, e.X);
                firstPt.Y = Math.Min(firstPt.Y, e.Y);

                PointF lastPt = new PointF(firstPt.X + Math.Abs(_DragRect.Width),
                firstPt.Y + Math.Abs(_DragRect.Height));


                newRect.Left = _Canvas.AxisX.Screen2World(firstPt.X);
                newRect.Right = _Canvas.AxisX.Screen2World(lastPt.X);
                // Top comes from the smaller screen Y and Bottom from the larger.
                newRect.Top = _Canvas.AxisY.Screen2World(firstPt.Y);
                newRect.Bottom = _Canvas.AxisY.Screen2World(lastPt.Y);
            }
            else
            {
                newRect = _Canvas.PanelWorld;
                
                double val;
                val = _Canvas.PanelWorld.Height / ZoomClickParam * 0.5;
                newRect.Top = curY + val;
                newRect.Bottom = curY - val;
                
                val = _Canvas.PanelWorld.Width / ZoomClickParam * 0.5;
                newRect.Left = curX - val;
                newRect.Right = curX + val;
            }
            
            // A dragged or click window smaller than MinSize on either axis is ignored.
            if (!(newRect.Width < MinSize || newRect.Height < MinSize))
            {
                _Canvas.ResizeWorld(newRect);
                this.Invalidate();
                OnViewChanged();
            }
        }

        #endregion

        #region Handle key events

        protected override bool IsInputKey(Keys keyData)
        {
            // We need to catch the arrow keys, because they're not normally passed to the control
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// On key down.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            // A held key repeats KeyDown; this flag lets only the first one act, so
            // _MouseLeftActionLast is not overwritten with the temporary action.
            if (_KeyPressed)
                return;
            
            // Saved before any switch so OnKeyUp can restore it.
            _MouseLeftActionLast = this.MouseLeftAction;
            e.Handled = true;
            this._KeyPressed = true;
            
            // e.Modifiers must equal a single modifier exactly; combinations such as Shift+Control
            // fall to the default branch.
            switch (e.Modifiers)
            {
                case Keys.Shift:
                    this.MouseLeftAction = MouseAction.ZoomIn;
                    break;
                case Keys.Control:
                    this.MouseLeftAction = MouseAction.ZoomOut;
                    break;
                case Keys.Alt:
                    this.MouseLeftAction = MouseAction.Pan;
                    break;
                default:
                    // The key is not a mode key, so the flags are cleared and the arrow keys below
                    // get a chance to handle it.
                    e.Handled = false;
                    _KeyPressed = false;
                    break;
            }

            if (!e.Handled)
            {
                e.Handled = true;
                switch (e.KeyCode)
                {
                    case Keys.Left:
                        // Each arrow key steps one position from the bar's current value and
                        // applies it through HandleScroll; the resulting paint runs SetScroll and
                        // moves the thumb to match.
                        HandleScroll(_Canvas.AxisX, this.uxHScrollBar.Value - 1, _ScrollMinX, _ScrollMaxX, _ScrollRangeX, _Canvas.AxisX.IsReverse);
                        break;
                    case Keys.Right:
                        HandleScroll(_Canvas.AxisX, this.uxHScrollBar.Value + 1, _ScrollMinX, _ScrollMaxX, _ScrollRangeX, _Canvas.AxisX.IsReverse);
                        break;
                    case Keys.Up:
                        HandleScroll(_Canvas.AxisY, this.uxVScrollBar.Value - 1, _ScrollMinY, _ScrollMaxY, _ScrollRangeY, _Canvas.AxisY.IsReverse);
                        break;
                    case Keys.Down:
                        HandleScroll(_Canvas.AxisY, this.uxVScrollBar.Value + 1, _ScrollMinY, _ScrollMaxY, _ScrollRangeY, _Canvas.AxisY.IsReverse);
                        break;

                    default:
                        e.Handled = false;
                        _KeyPressed = false;
                        break;
                }
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            // Releasing any key ends a temporary mode or arrow scroll and restores the action
            // saved on key down.
            if (_KeyPressed)
            {
                Cursor.Current = Cursors.Default;
                this.MouseLeftAction = _MouseLeftActionLast;
                _KeyPressed = false;
            }

            base.OnKeyUp(e);
        }
        #endregion

        /// <summary>
        /// The client area minus the vertical bar's width and the horizontal bar's height;
        /// UpdatePanelRect computes the same shape from Size.
        /// </summary>
        public System.Drawing.Rectangle DrawRectangle
        {
            get
            {
                System.Drawing.Rectangle rect = this.ClientRectangle;
                rect.Width -= this.uxVScrollBar.Width;
                rect.Height -= this.uxHScrollBar.Height;
                return rect;
            }
        }

        /// <summary>
        /// On load control.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer, the canvas is not sized.
            if (DesignMode)
            {
                return;
            }

            UpdatePanelRect();
            // The canvas pixel area must match the region left by the scroll bars before the first
            // paint, or screen and world conversions are off.
            _Canvas.ResizePix(_PanelRect);
        }

        /// <summary>
        /// On paint event.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);

            if (DesignMode)
            {
                return;
            }

            try
            {
                // Both scroll bars are resynchronised from the axes on every paint; any exception
                // here is swallowed so drawing still goes ahead.
                SetScroll(uxHScrollBar, _Canvas.AxisX, this._ScrollMinX, _ScrollMaxX);

                SetScroll(uxVScrollBar, _Canvas.AxisY, this._ScrollMinY, _ScrollMaxY);
            }
            catch
            {
            }

            System.Drawing.Graphics g = e.Graphics;
            g.Clear(this.BackColor);

            // Scales are recomputed before any item or the canvas is drawn, so drawing uses the
            // current axis ranges.
            _Canvas.AxisX.ComputeScale();
            _Canvas.AxisY.ComputeScale();

            foreach (IDrawable i_Drawable in _ItemsCollection)
            {
                i_Drawable.Draw(g, m_GraphicalSetting.XmlDrawProperties);
            }
            // The canvas is drawn after the items, so it appears on top of them.
            _Canvas.Draw(g, m_GraphicalSetting);
        }

        /// <summary>
        /// On resize event.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // The bars run along the bottom and right edges of the panel rectangle, and the corner
            // label fills the square where they meet.
            UpdatePanelRect();

            uxHScrollBar.Visible = true;
            uxHScrollBar.Location = new System.Drawing.Point(_PanelRect.Left, _PanelRect.Top + _PanelRect.Height);
            uxHScrollBar.Size = new System.Drawing.Size(_PanelRect.Width, uxHScrollBar.Height);

            uxVScrollBar.Visible = true;
            uxVScrollBar.Location = new Point(_PanelRect.Left + _PanelRect.Width, _PanelRect.Top);
            uxVScrollBar.Size = new System.Drawing.Size(uxVScrollBar.Width, _PanelRect.Height);

            uxRightCorner.Left = uxHScrollBar.Right;
            uxRightCorner.Top = uxVScrollBar.Bottom;
            uxRightCorner.Width = uxVScrollBar.Width;
            uxRightCorner.Height = uxHScrollBar.Height;


            // _Canvas is null when a resize fires inside InitializeComponent, before the
            // constructor creates the canvas.
            if (_Canvas != null) 
            {
                _Canvas.ResizePix(_PanelRect);
            }
            this.Invalidate();
        }

        /// <summary>
        /// Event on mouse left change.
        /// </summary>
        public event EventHandler MouseLeftActionChanged;

        /// <summary>
        /// On mouse left change.
        /// </summary>
        protected virtual void OnMouseLeftActionChanged()
        {
            if (MouseLeftActionChanged != null)
            {
                this.MouseLeftActionChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// View changed.
        /// </summary>
        public event EventHandler ViewChanged;

        /// <summary>
        /// On view changed.
        /// </summary>
        protected virtual void OnViewChanged()
        {
            if (ViewChanged != null)
            {
                ViewChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Set mouse cursor depending on mouse action.
        /// </summary>
        private void SetMouseCursor()
        {
            // Select and None fall through to the default arrow cursor.
            switch (this.MouseLeftAction)
            {
                case MouseAction.Pan:
                    this.Cursor = Cursors.Hand;
                    break;

                case MouseAction.ZoomIn:
                case MouseAction.ZoomOut:
                    this.Cursor = Cursors.Cross;
                    break;

                default:
                    this.Cursor = Cursors.Default;
                    break;
            }
        }

        /// <summary>
        /// Update panel rectangle.
        /// </summary>
        private void UpdatePanelRect()
        {
            // The panel starts at the client origin and excludes the scroll bar strips on the
            // right and bottom; OnMouseMove uses it to limit drag tracking and OnResize uses it to
            // place the bars.
            _PanelRect = new System.Drawing.Rectangle(
                0,
                0,
                this.Size.Width - uxVScrollBar.Size.Width,
                this.Size.Height - uxHScrollBar.Size.Height);
        }

        private void uxRightCorner_DoubleClick(object sender, EventArgs e)
        {

        }
    }
}
