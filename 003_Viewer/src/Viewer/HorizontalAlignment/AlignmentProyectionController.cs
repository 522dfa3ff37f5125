/*
 * Tracks the mouse over a PanelControl and projects the cursor's world position onto the current
 * alignment. It draws a reversible line from the cursor to the projected point and publishes
 * chainage and offset text through ProyectionChanged. Starting it for a rail, road or tunnel job
 * hooks the mouse, paint and layer-selection events and picks the alignment from the selected or
 * first layer; Stop unhooks them and clears the alignment. Each line is drawn by XOR, so Hide
 * erases it by drawing the same line again before any new move, paint or mouse leave.
 */
namespace Viewer.HorizontalAlignment
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;
	using ZENLARIX.Geometry;
	using ZENLARIX.LandXml;
	using Viewer.DrawControl;
	
	public class AlignmentProyectionController : IJobController
	{
		private PanelControl _DrawCtrl;
		/// <summary>
		/// _LastCursor and _Proyection are the screen endpoints of the line now on screen;
		/// Point.Empty in _Proyection means no line is drawn.
		/// </summary>
		private Point _LastCursor;
		/// <summary>
		/// Set only after a line is drawn; a move back to that same pixel is ignored.
		/// </summary>
		private Point _LastMousePosition;
		private Point _Proyection = Point.Empty;
		
		private IJob _Job;
		private string _InformationFormat;
		private XmlAlignment _Alignment;
		private double _Chainage;
		private double _Offset;
		private string _ProyectionInfo;
		private bool _AlignmentLock;
		
		/// <summary>
		/// 获取或设置要对其进行投影的平面线形（XmlAlignment）。地理坐标点将对齐到此平面线形
		/// </summary>
		public XmlAlignment Alignment
		{
			get
			{
				return _Alignment;
			}
			set
			{
				_Alignment = value;
				OnAlignmentChanged();
			}
		}
		
		public double Chainage
		{
			get
			{
				return _Chainage;
			}
		}
		
		public double Offset
		{
			get
			{
				return _Offset;
			}
		}
		
		public string ProyectionInfo
		{
			get
			{
				return _ProyectionInfo;
			}
			private set
			{
				_ProyectionInfo = value;
				OnProyectionChanged();
			}
		}
		
		/// <summary>
		/// When unlocked, the centerline is chosen again at once; while locked, layer selection
		/// changes leave the alignment alone.
		/// </summary>
		public bool AlignmentLock
		{
			set
			{
				_AlignmentLock = value;
				if (!_AlignmentLock && _Job != null) SelectCenterline();
			}
		}
		
		/// <summary>
		/// 构造对象
		/// </summary>
		/// <param name="drawControl">总体面板</param>
		public AlignmentProyectionController(PanelControl drawControl)
		{
			if (drawControl == null)
				throw new ArgumentNullException();
			
			_DrawCtrl = drawControl;
			_InformationFormat = D2F.Viewer.MsgProjectedPointOnAlignment;
		}
		
		private void DrawCtrl_MouseMove(object sender, MouseEventArgs e)
		{
			// Coordinates are integers, so this skips only a move to the exact position of the
			// last drawn line.
			if (Math.Abs(_LastMousePosition.X - e.X) < 1 && Math.Abs(_LastMousePosition.Y - e.Y) < 1)
				return;
			
			Hide();
			
			if (_Alignment == null)
				return;
			
			PanelControl drawCtrl = (PanelControl)sender;
			
			// No projection while the panel lacks focus or the left button is set to zoom or pan.
			if (!drawCtrl.Focused || drawCtrl.MouseLeftAction == PanelControl.MouseAction.ZoomIn
			    || drawCtrl.MouseLeftAction == PanelControl.MouseAction.ZoomOut
			    || drawCtrl.MouseLeftAction == PanelControl.MouseAction.Pan)
				return;
			
			ISegment seg = _Alignment.GetGeometry() as ISegment;
			if (seg != null)
			{
				Canvas cv = drawCtrl.Canvas;
				Point3D t = new Point3D(cv.AxisX.Screen2World(e.X), cv.AxisY.Screen2World(e.Y));
				
				if (Double.IsNaN(t.X))
					return;
				
				//得到点t 映射到轴线_Alignment 上的投影点 proyection
				Point3D proyection = default(Point3D);
				// Writes straight into _Chainage and _Offset; Draw then adds the alignment start
				// station to _Chainage.
				seg.ProjectPoint(out proyection, out _Chainage, out _Offset, t);
				
				if (Double.IsNaN(proyection.X) || Double.IsInfinity(proyection.X))
					return;
				
				Point proyectionPosition = new Point((int)cv.AxisX.World2Screen(proyection.X), (int)cv.AxisY.World2Screen(proyection.Y));
				
				Point screenP1 = drawCtrl.PointToScreen(proyectionPosition);
				Point screenP2 = drawCtrl.PointToScreen(e.Location);
				
				Rectangle r = drawCtrl.DrawRectangle;
				
				// Projection inside the drawing area: the line runs to it, unless the segment
				// would cross a visible owned form, in which case nothing is drawn.
				if (r.Contains(proyectionPosition))
				{
					//屏蔽相交
					Form frmOwner = _DrawCtrl.ParentForm;
					foreach (Form o in frmOwner.OwnedForms)
					{
						if (o.Visible)
						{
							foreach (Point ip in GetIntersectPoints(o.DesktopBounds, screenP2, screenP1))
							{
								return;
							}
						}
					}
					
					_Proyection = screenP1;
					Draw();
					_LastMousePosition = e.Location;
					return;
				}
				else
				{
					Rectangle panelPixRect = new Rectangle(drawCtrl.PointToScreen(cv.PanelPix.Location), cv.PanelPix.Size);
					// Projection off the drawing area: the line is cut at the first point where it
					// meets the panel's screen rectangle, and only that one point is used.
					foreach (Point p in GetIntersectPoints(panelPixRect, screenP2, screenP1))
					{
						//屏蔽相交点
						Form frmOwner = _DrawCtrl.ParentForm;
						foreach (Form o in frmOwner.OwnedForms)
						{
							if (o.Visible)
							{
								foreach (Point ip in GetIntersectPoints(o.DesktopBounds, screenP2, screenP1))
								{
									return;
								}
							}
						}
						
						_Proyection = p;
						Draw();
						_LastMousePosition = e.Location;
						break;
					}
				}
			}
		}
		
		private void DrawCtrl_Paint(object sender, PaintEventArgs e)
		{
			Hide();
		}
		
		private void DrawCtrl_MouseLeave(object sender, EventArgs e)
		{
			Hide();
		}
		
		public event EventHandler ProyectionChanged;
		
		protected virtual void OnProyectionChanged()
		{
			if (ProyectionChanged != null)
			{
				ProyectionChanged(this, new EventArgs());
			}
		}
		
		private void Draw()
		{
			// The cursor position is saved so Hide can redraw exactly this line after the cursor
			// has moved.
			_LastCursor = Cursor.Position;
			//画虚线到窗体停靠在部分的边框上，后果：在窗体的边框上会报投影点
			ControlPaint.DrawReversibleLine(_LastCursor, _Proyection, Color.Brown);
			
			// Example: StaStart 1000 and a projected distance of 250 give a chainage of 1250; the
			// ProyectionInfo setter then raises ProyectionChanged.
			_Chainage = _Alignment.StaStart + _Chainage;
			ProyectionInfo = String.Format(_InformationFormat, ZENLARIX.UnitConfig.DistanceUnit.ToString(_Chainage),
			                                              ZENLARIX.UnitConfig.DistanceUnit.ToString(_Offset));
		}

		public event EventHandler AlignmentChanged;
		
		protected virtual void OnAlignmentChanged()
		{
			if (AlignmentChanged != null)
			{
				AlignmentChanged(this, new EventArgs());
			}
		}
		
		private void Hide()
		{
			// Drawing the same reversible line a second time restores the pixels under it.
			if (_Proyection != Point.Empty)
			{
				//return to initial condition, for delete what was not seen by the eye
				ControlPaint.DrawReversibleLine(_LastCursor, _Proyection, Color.Brown);
				_Proyection = Point.Empty;
			}
		}
		
		/// <summary>
		/// 获取一个由线段和矩形界面相交的所有点
		/// </summary>
		/// <param name="rec"></param>
		/// <param name="lineStart"></param>
		/// <param name="lineEnd"></param>
		/// <returns></returns>
		public static IEnumerable<Point> GetIntersectPoints(Rectangle rec, Point lineStart, Point lineEnd)
		{
			// Cohen–Sutherland style clipping in screen coordinates: each stage moves one outside
			// endpoint onto a rectangle edge along the line, for at most four stages, and yields
			// each edge point that passes the BetWeen checks.
			Point clipMin = rec.Location;
			Point clipMax = new Point(rec.Right, rec.Bottom);
			
			int startCode = GetPointCode(lineStart, clipMin, clipMax);
			int endCode = GetPointCode(lineEnd, clipMin, clipMax);
			
			int vecX = lineEnd.X - lineStart.X;
			int vecY = lineEnd.Y - lineStart.Y;
			float dxdy = 0;
			float dydx = 0;
			
			if (vecX != 0)
				dydx = (float)vecY / (float)vecX;  //k
			if (vecY != 0)
				dxdy = (float)vecX / (float)vecY;  //1/k
			
			//经过多次边界点判断
			for (int stage = 0; stage < 4; stage++)
			{
				// Example: rectangle (0, 0, 100, 100) and segment (-50, 50) to (50, 50): the start
				// has code 1, so stage 0 computes (0, 50), the start's code becomes 0, and stage 1
				// stops.
				if ((startCode | endCode) == 0)//线在矩形内
					break;
				
				if ((startCode & endCode) != 0)//线在矩形外
					break;
				
				int outCode = (startCode != 0) ? (startCode) : (endCode);
				
				float X = lineStart.X;
				float Y = lineStart.Y;
				if ((outCode & 1) == 1) //如果第一位为1   直线必与左边界相交
				{
					Y += dydx * (clipMin.X - lineStart.X);
					X = clipMin.X;
				}
				else if ((outCode & 2) == 2) //如果第二位为1   直线必与右边界相交
				{
					Y += dydx * (clipMax.X - lineStart.X);
					X = clipMax.X;
				}
				else if ((outCode & 4) == 4) //如果第三位为1   直线必与上边界相交
				{
					X += dxdy * (clipMax.Y - lineStart.Y);
					Y = clipMax.Y;
				}
				else if ((outCode & 8) == 8) //如果第四位为1   直线必与下边界相交
				{
					X += dxdy * (clipMin.Y - lineStart.Y);
					Y = clipMin.Y;
				}
				
				Point pt = new Point((int)X, (int)Y);
				if (MyMath.BetWeen(pt.X, clipMin.X, clipMax.X) + MyMath.BetWeen(pt.Y, clipMin.Y, clipMax.Y) == 0)
					yield return pt;
				
				if (outCode == startCode)
					startCode = GetPointCode(pt, clipMin, clipMax);
				else
					endCode = GetPointCode(pt, clipMin, clipMax);
			}
		}
		
		/// <summary>
		/// 获取特定点相对于特定矩形的位置
		/// </summary>
		/// <param name="point"></param>
		/// <param name="clipMin"></param>
		/// <param name="clipMax"></param>
		/// <returns></returns>
		private static int GetPointCode(Point point, Point clipMin, Point clipMax)
		{
			// Bit 1 means left of the rectangle, 2 right, 4 past Bottom (larger screen Y), and 8
			// above Top; code++ sets bit 1 because code is still 0.
			int code = 0;
			if (point.X < clipMin.X)
			{
				code++;
			}
			else if (point.X > clipMax.X)
			{
				code |= 0x02;
			}
			
			if (point.Y > clipMax.Y)
			{
				code |= 0x04;
			}
			else if (point.Y < clipMin.Y)
			{
				code |= 0x08;
			}
			return code;
		}
		
		bool IJobController.IsStarted
		{
			get
			{
				return (_Job != null);
			}
		}
		
		void IJobController.Start(IJob job)
		{
			// Restarting first unhooks the previous job's events so its handlers are not left
			// attached.
			if (((IJobController)this).IsStarted)
				((IJobController)this).Stop();
			
			switch (job.Type)
			{
				case JobType.RoadStrLn:
				case JobType.RoadCrSec:
				case JobType.Rail:
				case JobType.Tunnel:
					job.LayerCollection.SelectedChanged += LayerCollection_SelectedChanged;
					StartController();
					// _Job must be set before SelectCenterline, which reads its type and layers;
					// other job types leave the controller stopped.
					_Job = job;
					SelectCenterline();//初始化中心线
					break;
			}
		}
		
		void IJobController.Stop()
		{
			if (((IJobController)this).IsStarted)
			{
				StopController();
				_Job.LayerCollection.SelectedChanged -= LayerCollection_SelectedChanged;
				_Job = null;
				// Set through the property so that AlignmentChanged fires.
				Alignment = null; //清空
			}
		}
		
		private void LayerCollection_SelectedChanged(object sender, EventArgs e)
		{
			if (!_AlignmentLock)
				SelectCenterline();
		}
		
		private void SelectCenterline()
		{
			// Shows NaN chainage and offset, raising ProyectionChanged, before a new alignment is
			// picked; if the selected layer doesn't match, the previous alignment stays.
			ProyectionInfo = ProyectionInfo = String.Format(_InformationFormat, Double.NaN, Double.NaN);
			
			switch (_Job.Type)
			{
				case JobType.Rail:
					RailLayer rl = _Job.LayerCollection.Selected as RailLayer;
					if (rl != null)
					{
						// The chainage centerline is preferred when the rail layer has one.
						Alignment = rl.ChainageCenterline != null ? rl.ChainageCenterline : rl.Centerline;
					}
					break;
				
				case JobType.RoadStrLn:
					RoadLayer rdl = _Job.LayerCollection.Selected as RoadLayer;
					if (rdl != null)
					{
						Alignment = rdl.Centerline;
					}
					break;
					
				case JobType.RoadCrSec:
				case JobType.Tunnel:
					if (_Job.LayerCollection.Count > 0)
					{
						ILayer layer = _Job.LayerCollection[0];
						if (layer != null)
						{
							// Cross-section and tunnel jobs use the first layer's alignment,
							// whatever layer is selected.
							Alignment = layer.GeometryCollection.Find<XmlAlignment>();
						}
					}
					break;
			}
		}
		
		private void StartController()
		{
			_DrawCtrl.MouseMove += DrawCtrl_MouseMove;
			_DrawCtrl.Paint += DrawCtrl_Paint;
			_DrawCtrl.MouseLeave += DrawCtrl_MouseLeave;
		}
		
		private void StopController()
		{
			_DrawCtrl.MouseMove -= DrawCtrl_MouseMove;
			_DrawCtrl.Paint -= DrawCtrl_Paint;
			_DrawCtrl.MouseLeave -= DrawCtrl_MouseLeave;
		}
	}
}
