/*
 * Holds the panel's pixel rectangle and the X and Y axes that convert between screen and world
 * coordinates. ResizeWorld and ResizePix widen the world extent along one axis so its
 * width-to-height ratio matches RatioPix, which is the pixel ratio times VerticalExaggeration.
 * Both then recompute the two scales. Draw lets each axis paint its own decorations.
 */
namespace Viewer.DrawControl
{
	using System;
	using System.Drawing;
	using ZENLARIX.Geometry;
	
	public enum AxisStyle
	{
		Normal,
		Reverse
	}
	
	/// <summary>
	/// Canvas 负责坐标转换
	/// </summary>
	public class Canvas
	{
		private Double m_RatioPix;//长宽比（像素）
		private Double m_RatioWorld;//长宽比（地理）
		private Rectangle m_PanelPix;//像素
		private RectangleD m_PanelWorld;//地理
		private Axis m_AxisX;//X轴
		private Axis m_AxisY;//Y轴
		
		public Double RatioPix
		{
			get
			{
				return m_RatioPix;
			}
		}
		
		public Double RatioWorld
		{
			get
			{
				return m_RatioWorld;
			}
		}
		
		public Rectangle PanelPix
		{
			get
			{
				return m_PanelPix;
			}
		}
		
		public RectangleD PanelWorld
		{
			get
			{
				return m_PanelWorld;
			}
		}
		
		public Axis AxisX
		{
			get
			{
				return m_AxisX;
			}
			set
			{
				m_AxisX = value;
			}
		}
		
		public Axis AxisY
		{
			get
			{
				return m_AxisY;
			}
			set
			{
				m_AxisY = value;
			}
		}
		
		public float VerticalExaggeration
		{
			get
			{
				return _VerticalExaggeration;
			}
			set
			{
				_VerticalExaggeration = value;
				// Only RatioPix is recomputed here; the axes keep their limits until the next
				// ResizeWorld or ResizePix.
				SetPanelPix(this.m_PanelPix);
			}
		}
		
		/// <summary>
		/// Initialised here because the constructor's SetPanelPix call reads VerticalExaggeration
		/// before any setter runs.
		/// </summary>
		private float _VerticalExaggeration = 1.0f;
		
		public Canvas() : this(new Rectangle(0, 0, 0, 0))
		{}
		
		public Canvas(Rectangle rect)
		{
			SetPanelPix(rect);
			
			// For a non-empty rectangle, both axes start with a zero-width world range, so their
			// scale stays 0 until ResizeWorld sets real limits.
			this.m_AxisX = new AxisX(0, 0, rect.Left, rect.Right);
			this.m_AxisY = new AxisY(0, 0, rect.Top, rect.Bottom);
		}

		/// <summary>
		/// Change the canvas size and adjust world's real length to ensure the world get the same rate
		/// </summary>
		/// <param name="rect"></param>
		public void ResizePix(Rectangle rect)
		{
			SetPanelPix(rect);
			
			this.AxisX.MinPix = rect.Left;
			this.AxisX.MaxPix = rect.Right;
			this.AxisY.MinPix = rect.Top;
			this.AxisY.MaxPix = rect.Bottom;
			
			Double dblPanelWorldWidth = Math.Abs(this.AxisX.Max - this.AxisX.Min);
			Double dblPanelWorldHeight = Math.Abs(this.AxisY.Max - this.AxisY.Min);
			
			// Pads the axis with the smaller world extent so the extents keep the pixel ratio,
			// splitting the padding evenly on both sides.
			if (dblPanelWorldWidth > dblPanelWorldHeight)
			{
				Double inNeedPanelH = dblPanelWorldWidth / RatioPix;
				
				this.AxisY.Min -= (inNeedPanelH - dblPanelWorldHeight) * 0.5;
				this.AxisY.Max += (inNeedPanelH - dblPanelWorldHeight) * 0.5;
				
				Double panelPixWorldDisHeight = Math.Abs(rect.Top - rect.Bottom);
			}
			else
			{
				Double inNeedPanelW = dblPanelWorldHeight * RatioPix;
				
				this.AxisX.Min -= (inNeedPanelW - dblPanelWorldWidth) * 0.5;
				this.AxisX.Max += (inNeedPanelW - dblPanelWorldWidth) * 0.5;
				
				Double panelPixWorldDisWidth = Math.Abs(rect.Right - rect.Left);
			}
			// Both scales follow the new limits at once, not only when the X axis is drawn.
			this.AxisX.ComputeScale();
			this.AxisY.ComputeScale();
		}
		
		public void ResizeWorld(RectangleD rect)
		{
			this.AxisX.Min = rect.Left;
			this.AxisX.Max = rect.Right;
			this.AxisY.Min = rect.Bottom;
			this.AxisY.Max = rect.Top;
			//Create world from
			//1. Post real world BBOX
			//2. Looking like the pix ratio
			//m_RatioWorld must be same as m_RatioPix
			if (rect.Width / rect.Height > RatioPix)
			{
				Double inNeedPanelH = rect.Width / RatioPix;
				
				this.AxisY.Min -= (inNeedPanelH - rect.Height) * 0.5;
				this.AxisY.Max += (inNeedPanelH - rect.Height) * 0.5;
			}
			else
			{
				Double inNeedPanelW = rect.Height * RatioPix;
				
				this.AxisX.Min -= (inNeedPanelW - rect.Width) * 0.5;
				this.AxisX.Max += (inNeedPanelW - rect.Width) * 0.5;
			}
			
			RectangleD world = new RectangleD(this.AxisX.Min, this.AxisX.Max,//x
			                                  this.AxisY.Max, this.AxisY.Min); //y 
			SetPanelWorld(world);
			this.AxisX.ComputeScale();
			this.AxisY.ComputeScale();
		}
		
		public void Draw(Graphics g, GraphicalSetting prop)
		{
			// Y is drawn before X, so the X axis scale bar paints over anything the Y axis draws.
			if (m_AxisY != null)
			{
				m_AxisY.Draw(g, prop);
			}
			
			if (m_AxisX != null)
			{
				m_AxisX.Draw(g, prop);
			}
		}
		
		private void SetPanelWorld(RectangleD panelWorld)
		{
			m_PanelWorld = panelWorld;
			m_RatioWorld = panelWorld.Width / panelWorld.Height;
		}
		
		private void SetPanelPix(Rectangle panelPix)
		{
			m_PanelPix = panelPix;
			// The default 0 by 0 panel gives 0/0, so RatioPix is NaN until a real size is set.
			m_RatioPix = ((Double)panelPix.Width / (Double)panelPix.Height) * this.VerticalExaggeration;
		}
	}
}
