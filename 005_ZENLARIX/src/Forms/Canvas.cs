using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZENLARIX.Forms
{
	/// <summary>
	/// Canvas is a Windows Forms Control where you can draw a BindingSource, that encapsulate an ICanvasItem collection and a List of ICanvasItem objects.
	/// </summary>
	/// <remarks>
	/// <para>It can draw points, polylines, circles, etc., if this the encapsules are a class like a Vertex (point), Polyline, Polygon, etc. Here is an example of class.
	/// <example>
	/// <code>
	///  public class Vertex : ICanvasItem
	///  {
	///    private PointF _point;
	///    
	///    public override bool HitTest(PointF point, float width)
	///    {
	///      //Here the code to test if the point given is inside the bound of this point ( << width / 2 ) in the both coordinates
	///    }
	///    
	///    public override RectangleF BoundingBox()
	///    {
	///      //Return the bounds for this point item
	///    }
	///    
	///    public override void Draw(Graphics g, Canvas canvas)
	///    {
	///       //Here the code to draw the point
	///    }
	///  }
	/// </code>
	/// </example>
	/// </para>
	/// Light weight windowless controls can not be added to a Canvas control.
	/// </remarks>
#pragma warning disable RECS0154 // Parameter is never used diagnostic
		public class Canvas : Control
	{

		#region Default struct
#pragma warning disable RECS0154 // Parameter is never used diagnostic
		public struct Default
		{
			public struct Pens
			{
				public static readonly Pen Axis;
				public static readonly Pen Item;
				public static readonly Pen SelectedItem;

				// Static constructor
				static Pens()
				{
					Axis = new Pen(Color.LightGray, 0f);
					Axis.DashPattern = new float[] { 8, 3 };
					Item = new Pen(Color.Black, 0f);
					SelectedItem = new Pen(Color.Red, 0f);
				}
			}
		}
#pragma warning restore RECS0154 // Parameter is never used diagnostic
#endregion

		#region Constants

		/// <summary>
		/// Zoom factors scale the visible world size: 0.8 shows 80% of the current width (zoom in)
		/// and 1.25 is its inverse, so one step in and one out leave the view unchanged.
		/// </summary>
		private const float ZoomInFactor = 0.8f;
		private const float ZoomOutFactor = 1.25f;
		#endregion

		#region Private attributes

		private float _scaleX = 1f;
		private float _scaleY = 1f;
		private bool _drawAxis = true;
		/// <summary>
		/// Each canvas clones the shared static pens, because UpdateWorld2DeviceMatrix and
		/// DrawBindingSource change width, dash pattern and the ItemsPen reference on these
		/// instances.
		/// </summary>
		Pen _itemsPen=(Pen)Canvas.Default.Pens.Item.Clone();
		Pen _axisPen=(Pen)Canvas.Default.Pens.Axis.Clone();
		private Rectangle _dragRect;
		private bool _IsDragVisible;
		private Keys _keyPressed;
		private BindingSource _bindingSource;
		List<ICanvasItem> _itemsCollection;
		private ICanvasMouseActionControl _mouseActionControl;
		private bool _drawBindingFirst;

		// World to Device matrix for this DrawControl.
		private Matrix _world2DeviceMatrix;
		// Device to World matrix for this DrawControl.
		private Matrix _device2WorldMatrix;

		// Rectangle in world space occupied by the view.
		RectangleF _clientRectangleWorld;

		private IContainer components;

		#endregion

		#region Event handlers

#pragma warning disable CS0067
		/// <summary>
		/// Delegate for the <see cref="Painted"/> event.
		/// </summary>
		[Description ("Occurs when the canvas is drawn.")]
		public EventHandler Painted;
		#endregion
		
		/// <summary>
		/// Creates an instance of this DrawControl class and initializes all class attributes to its default values.
		/// </summary>
		/// <remarks>
		/// Creates an instance of this DrawControl class and initializes all class attributes to its default values.
		/// </remarks>
		public Canvas()
		{
			InitializeComponent();
			this.DoubleBuffered = true;
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			//Set the BackColor
			this.BackColor = SystemColors.Window;
			//Initialize the m_ItemsCollection
			this._itemsCollection = new List<ICanvasItem>();
			this._bindingSource = new BindingSource();
			this._bindingSource.ListChanged += this.BindingSource_ListChanged;
			this._bindingSource.PositionChanged += this.BindingSource_PositionChanged;
		}

		#region Private methods

		void BindingSource_PositionChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		private void BindingSource_ListChanged(object sender, ListChangedEventArgs e)
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (_bindingSource != null)
			{
				// Nothing is drawn until a fit or zoom has built an invertible world-to-device
				// matrix; a new canvas shows a blank area until ZoomAll or Zoom is called.
				if (_world2DeviceMatrix != null && _world2DeviceMatrix.IsInvertible)
					Draw(e.Graphics);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Keeps the world point at the old centre of the view in the centre after a resize.
			// Example: client width grows by 100 world units, so the view pans 50 to each side.
			if (MatrixDevice2Word != null)
			{
				// The field still holds the rectangle from the last ClientRectangleWorld read,
				// which was taken at the old size, so it must be read before the property
				// recomputes it.
				RectangleF rectangle2 = _clientRectangleWorld;
				RectangleF rectangle = ClientRectangleWorld;
				if (rectangle2 != RectangleF.Empty)
				{
					float dx = (rectangle.Width - rectangle2.Width) / 2f;
					float dy = (rectangle.Height - rectangle2.Height) / 2f;
					this.Pan(dx, dy);
				}
			}
			this.Invalidate();
		}

		#endregion

		#region Event handlers
		/// <summary>
		/// It sets the mouse cursor when the mouse enter in the Control.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.Focus();
			this.SetMouseCursor();
		}

		/// <summary>
		/// Handles <see cref="Control.MouseDown"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (_device2WorldMatrix == null)
				return;
			// The drag start is kept in screen coordinates because DrawReversibleFrame draws on
			// the screen; an empty size marks that no drag is in progress.
			_dragRect = new Rectangle(PointToScreen(new Point(e.X, e.Y)), Size.Empty);
			if (this.Action == CanvasMouseAction.ZoomIn)
				//Draw a frame around the zone of zoom in
				_IsDragVisible = true;
			else
				_IsDragVisible = false;
			if (e.Button == MouseButtons.Middle)
			{
				this.Cursor = Cursors.Hand;
				_IsDragVisible = false;
			}
		}

		/// <summary>
		/// Handles <see cref="Control.MouseMove"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (_device2WorldMatrix == null)
				return;
			Point point;
			Point point2 = new Point(e.X, e.Y);
			if (!this._dragRect.IsEmpty)
			{
				if (ClientRectangle.Contains(point2))
				{
					// A reversible frame is erased by drawing it again, so the old frame is
					// redrawn before the size changes and the new one is drawn after.
					if (this._IsDragVisible)
						ControlPaint.DrawReversibleFrame(this._dragRect, BackColor, FrameStyle.Dashed);
					point = base.PointToScreen(point2);
					this._dragRect.Width = point.X - this._dragRect.X;
					this._dragRect.Height = point.Y - this._dragRect.Y;
					if (this._IsDragVisible)
						ControlPaint.DrawReversibleFrame(this._dragRect, BackColor, FrameStyle.Dashed);
				}
			}
		}

		/// <summary>
		/// Handles <see cref="Control.MouseUp"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (this._device2WorldMatrix == null)
				return;
			PointF pointF = Transform(MatrixDevice2Word, new PointF(e.X, e.Y));
			if (this._IsDragVisible)
				ControlPaint.DrawReversibleFrame(this._dragRect, BackColor, FrameStyle.Dashed);
			if (e.Button != MouseButtons.Right)
			{
				if (this.Action == CanvasMouseAction.Pan || e.Button == MouseButtons.Middle)
				{
					// The drag is in pixels; elements 0 and 3 of the device-to-world matrix turn
					// it into world units. Right-button releases never pan or zoom.
					this.Pan(this.MatrixDevice2Word.Elements[0] * this._dragRect.Width, this.MatrixDevice2Word.Elements[3] * this._dragRect.Height);
				}
				else if (this.Action == CanvasMouseAction.ZoomIn || _keyPressed == Keys.Shift)
				{
					// A drag of 5 pixels or less on either side counts as a click, so the view
					// zooms around the click point instead of into a tiny box.
					if (Math.Abs(_dragRect.Width) > 5 && Math.Abs(_dragRect.Height) > 5)
					{
						PointF pointF2 = (PointF)PointToClient(_dragRect.Location);
						// The top-left corner is the smaller of the start and end coordinates, so
						// a drag made up or to the left still gives a positive rectangle.
						pointF2.X = Math.Min(pointF2.X, e.X);
						pointF2.Y = Math.Min(pointF2.Y, e.Y);
						PointF pointF3 = new PointF(pointF2.X + Math.Abs(this._dragRect.Width), pointF2.Y + Math.Abs(this._dragRect.Height));
						PointF[] points = new PointF[] { pointF2, pointF3 };
						this.MatrixDevice2Word.TransformPoints(points);
						RectangleF worldRect = BoundingBox(points);
						this.Zoom(worldRect);
					}
					else
						this.Zoom(pointF, Canvas.ZoomInFactor);
				}
				else if (this.Action == CanvasMouseAction.ZoomOut || this._keyPressed == Keys.Control)
				{
					this.Zoom(pointF, Canvas.ZoomOutFactor);
				}
			}
			this._dragRect = Rectangle.Empty;
			this.SetMouseCursor();
		}

		/// <summary>
		/// Handles <see cref="Control.MouseWheel"/> event.
		/// </summary>
		/// <param name="e">Event data.</param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			if (_device2WorldMatrix == null)
				return;
			PointF point = Transform(MatrixDevice2Word, new PointF(e.X, e.Y));
			// Negative wheel delta (scrolling toward the user) zooms out; ZoomRel keeps the point
			// under the cursor in place.
			if (e.Delta < 0)
				this.ZoomRel(point, Canvas.ZoomOutFactor);
			else
				this.ZoomRel(point, Canvas.ZoomInFactor);
		}

		/// <summary>
		/// Set the cursor when a key or combination of keys are pressed.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Only the modifier keys are stored, and only Shift alone or Control alone change the
			// mouse-up behaviour, so Shift+Control matches neither.
			_keyPressed = e.Modifiers;
			if (_keyPressed == Keys.Shift || _keyPressed == Keys.Control)
				this.Cursor = Cursors.Cross;
		}

		/// <summary>
		/// Set the previous state affected by the KeyDown method.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			_keyPressed = Keys.None;
			this.SetMouseCursor();
		}

		#endregion

		#region Private and Internal methods

		/// <summary>
		/// It sets the Cursor depending on the value of Action property.
		/// </summary>
		private void SetMouseCursor()
		{
			switch (Action)
			{
				case CanvasMouseAction.Pan:
					this.Cursor = Cursors.Hand;
					break;
				case CanvasMouseAction.ZoomIn:
				case CanvasMouseAction.ZoomOut:
					this.Cursor = Cursors.Cross;
					break;
				default:
					this.Cursor = Cursors.Default;
					break;
			}
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Get/Set the bindingsource with the encapsulated datas to draw.  
		/// </summary>
		[Description ("Get/Set the bindingsource with the encapsulated datas to draw.")]
		public BindingSource BindingSource
		{
			get { return _bindingSource; }
			set
			{
				// Handlers are moved from the old source to the new one, so only the current
				// source triggers repaints; assigning the same instance again does nothing.
				if (this._bindingSource != value)
				{
					if (this._bindingSource != null)
					{
						this._bindingSource.ListChanged -= this.BindingSource_ListChanged;
						this._bindingSource.PositionChanged -= this.BindingSource_PositionChanged;
					}
					this._bindingSource = value;
					if (this._bindingSource != null)
					{
						this._bindingSource.ListChanged += this.BindingSource_ListChanged;
						this._bindingSource.PositionChanged += this.BindingSource_PositionChanged;
					}
				}
			}
		}

		/// <summary>
		/// Get/Set the collection with the items to draw.
		/// </summary>
		[Description ("Get/Set the collection with the items to draw.")]
		[Browsable(false)]
		[SettingsBindable(false)]
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[ComVisible(false)]
		public List<ICanvasItem> ItemCollection
		{
			get { return _itemsCollection; }
			set { _itemsCollection = value; }
		}

		/// <summary>
		/// The control that has the action to do when user click on the DrawControl. The control must to implement the IMouseActionControl interface.
		/// </summary>
		[Description ("The control that has the action to do when user click on the DrawControl. The control must to implement the IMouseActionControl interface.")]
		public ICanvasMouseActionControl MouseActionControl
		{
			get { return _mouseActionControl; }
			set { this._mouseActionControl = value; }
		}

		/// <summary>
		/// It gets the Action of the ICanvasMouseActionControl.
		/// </summary>
		private CanvasMouseAction Action
		{
			get
			{
				// Without a mouse action control the action is None, leaving only middle-button
				// pan, Shift zoom in, Control zoom out and the wheel.
				if (this._mouseActionControl != null)
					return _mouseActionControl.MouseAction;
				else
					return CanvasMouseAction.None;
			}
		}

		/// <summary>
		/// The scale for X axis. It property is not yet tested.
		/// </summary>
		[Description ("The scale for X axis. It property is not yet tested.")]
		public float ScaleX
		{
			set
			{
				// Scaling by the ratio of the new value to the old one replaces the previous
				// axis scale, and the device-to-world matrix is rebuilt from the result.
				if (_world2DeviceMatrix != null)
				{
					_world2DeviceMatrix.Scale(value / _scaleX, 1);
					UpdateWorld2DeviceMatrix(_world2DeviceMatrix);
				}
				_scaleX = value;
			}
			get { return _scaleX; }
		}

		/// <summary>
		/// The scale for Y axis. Only scale values of 1.0 or -1.0 are supported at the moment.
		/// </summary>
		[Description ("The scale for Y axis. Only scale values of 1.0 or -1.0 are supported at the moment.")]
		public float ScaleY
		{
			set
			{
				if (_world2DeviceMatrix != null)
				{
					_world2DeviceMatrix.Scale(1, value / _scaleY);
					UpdateWorld2DeviceMatrix(_world2DeviceMatrix);
				}
				_scaleY = value;
			}
			get { return _scaleY; }
		}

		/// <summary>
		/// The items in BindingSource will be drawn before to the items in ItemCollection
		/// </summary>
		[Description ("The items in BindingSource will be drawn before to the items in ItemCollection")]
		public bool DrawBindingFirst
		{
			set { this._drawBindingFirst = value; }
			get { return _drawBindingFirst; }
		}

		/// <summary>
		/// Get/Set if axis will be drawn.
		/// </summary>
		[Description ("Get/Set if axis will be drawn.")]
		public bool DrawAxis
		{
			get { return _drawAxis; }
			set { _drawAxis = value; }
		}

		/// <summary>
		/// Pen to use when drawing elements on canvas.
		/// </summary>
		[Description ("Pen to use when drawing elements on canvas.")]
		public Pen ItemsPen
		{
			get { return this._itemsPen; }
			set { _itemsPen = value; }
		}

		/// <summary>
		/// Pen to use when drawing the axis on canvas.
		/// </summary>
		[Description ("Pen to use when drawing the axis on canvas.")]
		public Pen AxisPen
		{
			get { return this._axisPen; }
			set { _axisPen = value; }
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Gets the world-to-device matrix.
		/// </summary>
		[Browsable(false)]
		public Matrix MatrixWorld2Device
		{
			get
			{
				return _world2DeviceMatrix;
			}
		}

		/// <summary>
		/// Gets the device-to-world matrix.
		/// </summary>
		[Browsable(false)]
		public Matrix MatrixDevice2Word
		{
			get
			{
				return _device2WorldMatrix;
			}
		}

		/// <summary>
		/// Gets the portion of the world that is visible in the control client area.
		/// </summary>
		public RectangleF ClientRectangleWorld
		{
			get
			{
				// This getter also stores the result in the field that OnResize uses as the
				// previous view rectangle.
				_clientRectangleWorld
				  = new RectangleF(Transform(MatrixDevice2Word, ClientRectangle.Location),
				  ClientSizeWorld);
				return _clientRectangleWorld;
			}
		}

		/// <summary>
		/// Gets the size of the world that is visible in the control client area.
		/// </summary>
		public SizeF ClientSizeWorld
		{
			get
			{
				Rectangle rect = ClientRectangle;
				// Elements 0 and 3 are the device-to-world scale factors, so these sizes can be
				// negative when an axis is flipped; ScaleToFitWorld always flips Y.
				return new SizeF(rect.Width * MatrixDevice2Word.Elements[0],
								   ClientRectangle.Height * MatrixDevice2Word.Elements[3]);
			}
		}

		#region Pan and Zoom
		/// <summary>
		/// It moves canvas.
		/// </summary>
		/// <param name="offsetHz">A distance to move the horizontal axis of canvas.</param>
		/// <param name="offsetVt">A distance to move the vertical axis of canvas.</param>
		/// <remarks>
		/// The values are applied pixel to pixel. (in device coordinates)
		/// </remarks>
		public void Pan(float offsetHz, float offsetVt)
		{
			// Translation is prepended to the world-to-device matrix, so the offsets are applied
			// in world units, and the device-to-world matrix is rebuilt from it afterwards.
			this.MatrixWorld2Device.Translate(offsetHz, offsetVt);
			UpdateWorld2DeviceMatrix(MatrixWorld2Device);
			Invalidate();
		}

		/// <summary>
		/// It moves the canvas to a new coordinate.
		/// </summary>
		/// <param name="newCenter">Point where canvas center will be placed.</param>
		public void PanTo(PointF newCenter)
		{
			PointF center;
			Rectangle rectangel = ClientRectangle;
			// Finds the client centre in world coordinates; panning by centre minus target moves
			// the target there.
			center = new PointF(rectangel.Left + (ClientRectangle.Width * 0.5F), ClientRectangle.Top + (ClientRectangle.Height * 0.5F));
			center = Transform(MatrixDevice2Word, center);
			this.Pan(center.X - newCenter.X, center.Y - newCenter.Y);
		}

		/// <summary>
		/// It draws all the items in the BindingSource and ItemCollection.
		/// </summary>
		public void ZoomAll()
		{
			// Clearing the matrix makes UpdateWorld2DeviceMatrix apply ScaleX and ScaleY to the
			// new fit again; with no items the view is left cleared, so nothing is drawn.
			_world2DeviceMatrix = null;
			_device2WorldMatrix = null;
			RectangleF rect;
			rect = ComputeWordRectangle();
			if (!rect.IsEmpty)
				UpdateWorld2DeviceMatrix(ScaleToFitWorld(rect, ClientRectangle));
			Invalidate();
		}

		/// <summary>
		/// It resets the zoom of Canvas.
		/// </summary>
		/// <param name="zoomFactor">The factor that zoom will be the center, the relative point and the client rectangle.</param>
		public void Zoom(float zoomFactor)
		{
			float newWidth, newHeight;
			newWidth = ClientRectangle.Width * zoomFactor;
			newHeight = ClientRectangle.Height * zoomFactor;
			//Check the limits
			if (!CheckLimits(zoomFactor, newWidth, newHeight))
				return;
			//Resize the Canvas clientrectangle to the zoom in value
			PointF pointF = Transform(MatrixDevice2Word, new PointF(ClientRectangle.Left + (ClientRectangle.Width - newWidth) * 0.5F, ClientRectangle.Bottom - (ClientRectangle.Height - newHeight) * 0.5F));
			SizeF sizeF = new SizeF(Math.Abs(newWidth * MatrixDevice2Word.Elements[0]), Math.Abs(newHeight * MatrixDevice2Word.Elements[3]));
			RectangleF rectangle = new RectangleF(pointF,sizeF);
			_world2DeviceMatrix = null;
			UpdateWorld2DeviceMatrix(this.ScaleToFitWorld(rectangle,ClientRectangle));
			Invalidate();
		}

		/// <summary>
		/// It zooms in or out.
		/// </summary>
		/// <param name="centerPoint">That point is the center of zoom.</param>
		/// <param name="zoomFactor">The factor of zoom.</param>
		public void Zoom(PointF centerPoint, float zoomFactor)
		{
			float newWidth, newHeight;
			newWidth = Math.Abs(ClientRectangle.Width * zoomFactor * MatrixDevice2Word.Elements[0]);
			newHeight = Math.Abs(ClientRectangle.Height * zoomFactor * MatrixDevice2Word.Elements[3]);
			//Check the limits
			if (!this.CheckLimits(zoomFactor, newWidth, newHeight))
				return;
			//Resize the Canvas clientrectangle to the zoom in value
			PointF pointF = new PointF(centerPoint.X - (newWidth * 0.5F), centerPoint.Y - (newHeight * 0.5F));
			SizeF sizeF = new SizeF(newWidth, newHeight);
			RectangleF rectangle = new RectangleF(pointF, sizeF);
			_world2DeviceMatrix = null;
			this.UpdateWorld2DeviceMatrix(ScaleToFitWorld(rectangle, ClientRectangle));
			Invalidate();
		}

		/// <summary>
		/// The zoom is centered in the point given.
		/// </summary>
		/// <param name="pointRel">The center of zoom.</param>
		/// <param name="zoomFactor">The factor of zoom.</param>
		public void ZoomRel(PointF pointRel, float zoomFactor)
		{
			PointF centerPoint;
			centerPoint = Transform(MatrixDevice2Word, new PointF(ClientRectangle.Left + (ClientRectangle.Width * 0.5F), ClientRectangle.Bottom - (ClientRectangle.Height * 0.5F)));
			float units2PointRelX = pointRel.X - centerPoint.X;
			float units2PointRelY = pointRel.Y - centerPoint.Y;

			float dcurrWidth = Math.Abs(ClientRectangle.Width * MatrixDevice2Word.Elements[0]);
			float dcurrHeight = Math.Abs(this.ClientRectangle.Height * MatrixDevice2Word.Elements[3]);

			float dnewWidth = dcurrWidth * zoomFactor;
			float dnewHeight = dcurrHeight * zoomFactor;

			// Keeps pointRel fixed on screen. Example: pointRel 10 units right of centre with
			// factor 0.8 puts the new centre 8 units to the left of pointRel.
			PointF centerPoint2 = new PointF(pointRel.X - (dnewWidth * units2PointRelX / dcurrWidth), pointRel.Y - (dnewHeight * units2PointRelY / dcurrHeight));
			this.Zoom(centerPoint2, zoomFactor);
		}

		/// <summary>
		/// It zooms the canvas in a specified rectangle of world coordinates.
		/// </summary>
		/// <param name="worldRect">Rectangle to be scaled to fit the client rectangle.</param>
		public void Zoom(RectangleF worldRect)
		{
			_world2DeviceMatrix = null;
			UpdateWorld2DeviceMatrix(ScaleToFitWorld(worldRect, ClientRectangle));
			Invalidate();
		}

		#endregion

		#endregion

		/// <summary>
		/// Check the number of the canvas for be noneless of 0.01 and noneless of 10000000000000000.
		/// </summary>
		/// <param name="zoomFactor"></param>
		/// <param name="newWidth"></param>
		/// <param name="newHeight"></param>
		/// <returns></returns>
		private bool CheckLimits(float zoomFactor, float newWidth, float newHeight)
		{
			// A factor below 1 zooms in and is checked only against the minimum size; any other
			// factor is checked only against the maximum.
			if (zoomFactor < 1)
			{
				if ((newWidth < 0.01) || (newHeight < 0.01))
					return false;
			}
			else if ((newWidth > 1E+16) || (newHeight > 1E+16))
				return false;
			return true;
		}


		/// <summary>
		/// The specified matrix will be our WorldToDevice matrix.
		/// </summary>
		/// <param name="matrix"></param>
		private void UpdateWorld2DeviceMatrix(Matrix matrix)
		{
			// A singular matrix is dropped and the previous matrices are kept, so a failed fit
			// (for example a zero-size world rectangle) does not break later mouse handling.
			if (!matrix.IsInvertible)
				return;

			// Axis scales are applied only to freshly computed fit matrices; Pan passes back the
			// already-scaled matrix and must not scale it twice.
			if (_world2DeviceMatrix == null)
				matrix.Scale(this.ScaleX, ScaleY);

			// Update the world-to-device and device-to-world matrices.
			this._world2DeviceMatrix = matrix;
			_device2WorldMatrix = _world2DeviceMatrix.Clone();
			if (_device2WorldMatrix.IsInvertible)
					_device2WorldMatrix.Invert();

			// Pen widths and dash lengths are set in world units so they keep the same pixel size
			// at every zoom, since the Graphics transform scales them back.
			float scaleXabs = Math.Abs(_device2WorldMatrix.Elements[0]);
			this.AxisPen.Width = Default.Pens.Axis.Width * scaleXabs;
			this.ItemsPen.Width = Default.Pens.Item.Width * scaleXabs;
			this.AxisPen.DashPattern = Array.ConvertAll<float, float>(Default.Pens.Axis.DashPattern, f => f * scaleXabs);
		}
		
		/// <summary>
		/// Compute the word rectangle of the elements to draw in world coordinates. This rectangle sizes is added a 10% to ensure that the elements are completely drawn. 
		/// </summary>
		/// <returns>World rectangle.</returns>
		private RectangleF ComputeWordRectangle()
		{
			RectangleF wordRectangle = RectangleF.Empty;
			// Items from both sources are combined; starting from the first item's box and not
			// from Empty keeps the origin out of the union.
			if (BindingSource.Count <= 0 && ItemCollection.Count <= 0)
				return wordRectangle;
			if (this.BindingSource.Count > 0)
				wordRectangle = ((ICanvasItem)BindingSource.List[0]).BoundingBox();
			else
				wordRectangle = ItemCollection[0].BoundingBox();
			foreach (ICanvasItem item in BindingSource)
				wordRectangle = RectangleF.Union(wordRectangle, item.BoundingBox());
			foreach (ICanvasItem item in ItemCollection)
				wordRectangle = RectangleF.Union(wordRectangle, item.BoundingBox());
			// Padding uses 10% of the larger side on every edge. Example: a 100x40 box grows by 10
			// on each side to 120x60.
			float pad = Math.Max(wordRectangle.Width, wordRectangle.Height) * 0.10f;
			wordRectangle.Inflate(pad, pad);
			return wordRectangle;
		}

		/// <summary>
		/// It draws all the elements.
		/// </summary>
		/// <param name="g">Graphics instance used to draw.</param>
		protected virtual void Draw(Graphics g)
		{
			if (BindingSource.Count <= 0 && ItemCollection.Count <= 0)
				return;
			g.Clear(BackColor);
			// From here on everything is drawn in world coordinates, including the axes, which
			// span the visible world rectangle along x=0 and y=0.
			g.Transform = MatrixWorld2Device;
			if (this.DrawAxis)
			{
				float miny = ClientRectangleWorld.Top;
				float maxy = ClientRectangleWorld.Bottom;
				float minx = ClientRectangleWorld.Left;
				float maxx = ClientRectangleWorld.Right;
				g.DrawLine(AxisPen, minx, 0, maxx, 0);
				g.DrawLine(AxisPen, 0, miny, 0, maxy);
			}
			if (this.DrawBindingFirst)
			{
				this.DrawBindingSource(g);
				this.DrawItemCollection(g);
			}
			else
			{
				this.DrawItemCollection(g);
				this.DrawBindingSource(g);
			}
			//Run the handled of the Painted event
			OnPainted(new EventArgs());
		}

		/// <summary>
		/// It draws the collection of items.
		/// </summary>
		/// <param name="g"></param>
		private void DrawItemCollection(Graphics g)
		{
			foreach (ICanvasItem item in this.ItemCollection)
			{
				try
				{
					item.Draw(g, this);
				}
				catch { }
			}
		}

		/// <summary>
		/// It draws the bindingsource list.
		/// </summary>
		/// <param name="g"></param>
		private void DrawBindingSource(Graphics g)
		{
			foreach (ICanvasItem item in (IEnumerable)BindingSource)
			{
				try
				{
					item.Draw(g, this);
				}
				catch { }
			}

			//Draw the selected element.
			ICanvasItem selitem;
			// Position is -1 when the list is empty or has no current item.
			if (BindingSource.Position >= 0)
				selitem = BindingSource.Current as ICanvasItem;
			else
				selitem = null;
			if (selitem != null)
			{
				Pen pen = (Pen)this.ItemsPen.Clone();
				// The selected item is drawn a second time, on top, with ItemsPen temporarily set
				// to the red pen, because items draw with canvas.ItemsPen; the saved clone is then
				// put back.
				using (ItemsPen = (Pen)Default.Pens.SelectedItem.Clone())
				{
					try
					{
						selitem.Draw(g, this);
					}
					catch { }
				}
				ItemsPen = pen;
			}
		}

		/// <summary>
		/// Center the world into the device without scaling it.
		/// </summary>
		/// <remarks>
		/// Only a translation is applied; the world is not distorted.
		/// </remarks>
		private static Matrix CenterWorld(RectangleF worldRect, RectangleF deviceRect)
		{
			float dx = deviceRect.Left - worldRect.Left + (deviceRect.Width - worldRect.Width) * 0.5f;
			float dy = deviceRect.Top - worldRect.Top + (deviceRect.Height - worldRect.Height) * 0.5f;
			Matrix matrix = new Matrix();
			matrix.Translate(dx, dy);
			return matrix;
		}

		/// <summary>
		/// It scales the world like in the StretchToFitWorld method, but the scale is the same in X and Y.
		/// </summary>
		/// <param name="worldRect"></param>
		/// <param name="deviceRect"></param>
		/// <returns></returns>
		private Matrix ScaleToFitWorld(RectangleF worldRect, RectangleF deviceRect)
		{
			//Determine matrix
			float sx, sy;
			float dx, dy;
			//Calculate the scale factor
			if (worldRect.Height / worldRect.Width > deviceRect.Height / deviceRect.Width)
			{
				sx = deviceRect.Height / worldRect.Height;
			}
			else
			{
				sx = deviceRect.Width / worldRect.Width;
			}
			// Device Y grows downwards, so world Y is flipped to make it grow upwards.
			sy = -sx;
			Matrix matrix = new Matrix();
			//We have to add these values for de-center the window coordinates. Without adding these values, the window coordinates system have his origin on the center of the control.
			dx = (ScaleX > 0 ? -worldRect.Left : worldRect.Right);
			dy = (ScaleY > 0 ? -worldRect.Bottom : worldRect.Top);
			matrix.Translate(dx, dy);
			matrix.Scale(sx, sy, MatrixOrder.Append);
			//Get the new size of the rect depending on the new scale.
			float screenWidth, screenHeight;
			screenWidth = worldRect.Width * sx;
			screenHeight = worldRect.Height * sx;
			//Resize the rectangle from the client rectangle
			int x, y;
			// Centres the scaled world in the device on the axis that has spare room; the offsets
			// are truncated to whole pixels.
			x = (int)(deviceRect.Left + (deviceRect.Width - screenWidth) * 0.5f);
			y = (int)(deviceRect.Top + (deviceRect.Height - screenHeight) * 0.5f);
			//Concat the resize of the client rect to the matrix.
			matrix.Translate(x, y, MatrixOrder.Append);
			return matrix;
		}

		/// <summary>
		/// The scale factor in X and Y axis is different
		/// </summary>
		/// <param name="world_rect"></param>
		/// <param name="device_rect"></param>
		/// <returns></returns>
		private static Matrix StretchToFitWorld(RectangleF world_rect, RectangleF device_rect)
		{
			// These three points are where the world rectangle's top-left, top-right and
			// bottom-left corners go, so Y is flipped and each axis is stretched on its own.
			PointF[] device_pts = new PointF[]
			{
				new PointF(device_rect.Left, device_rect.Bottom),
				new PointF(device_rect.Right, device_rect.Bottom),
				new PointF(device_rect.Left, device_rect.Top)
			};
			return new Matrix(world_rect, device_pts);
		}

		/// <summary>
		/// Handled the Painted event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnPainted(EventArgs e)
		{
			if (this.Painted != null) {
				this.Painted(this, e);
			}
		}

		/// <summary>
		/// It returns the maximum bounding box of the points given.
		/// </summary>
		/// <param name="pointCollection"></param>
		/// <returns></returns>
		public static RectangleF BoundingBox(List<PointF> pointCollection)
		{
			RectangleF rect = (RectangleF)Rectangle.Empty;
			if (pointCollection.Count == 0)
				return rect;
			float left=pointCollection[0].X;
			float top=pointCollection[0].Y;
			float right=left;
			float bottom=top;
			foreach(PointF item in pointCollection)
			{
				// The else branches are safe because left and right both start at the first point,
				// so a value can never be both a new minimum and a new maximum.
				if (item.X < left)
					left = item.X;
				else if (item.X > right)
					right = item.X;
				if (item.Y < top)
					top = item.Y;
				else if (item.Y > bottom)
					bottom = item.Y;
			}
			rect.X = left;
			rect.Y = top;
			rect.Width = right - left;
			rect.Height = bottom - top;
			return rect;
		}

		/// <summary>
		/// It returns the maximum bounding box of the points given.
		/// </summary>
		/// <param name="pointArray"></param>
		/// <returns></returns>
		public static RectangleF BoundingBox(PointF[] pointArray)
		{
			RectangleF rect = (RectangleF)Rectangle.Empty;
			if (pointArray.GetLength(0) == 0)
				return rect;
			float left = pointArray[0].X;
			float top = pointArray[0].Y;
			float right = left;
			float bottom = top;
			foreach (PointF item in pointArray)
			{
				if (item.X < left)
					left = item.X;
				else if (item.X > right)
					right = item.X;
				if (item.Y < top)
					top = item.Y;
				else if (item.Y > bottom)
					bottom = item.Y;
			}
			rect.X = left;
			rect.Y = top;
			rect.Width = right - left;
			rect.Height = bottom - top;
			return rect;
		}

		private static PointF Transform(Matrix matrix, PointF point)
		{
			PointF[] pts = new PointF[] { point };
			matrix.TransformPoints(pts);
			return pts[0];
		}

#pragma warning disable CS0108, RECS0165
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
			this.SuspendLayout();
			this.ResumeLayout(false);
		}

		public void DrawLine(Pen pen, PointF point1, PointF point2)
		{
			// Draws right away on a temporary surface without the world transform, so the points
			// are in pixels and the line disappears at the next repaint.
			using (Graphics g = this.CreateGraphics())
			{
				g.DrawLine(pen, point1, point2);
			}
		}
	}//Canvas
}//ZENLARIX.Forms
