/*
 * Draws a horizontal scale bar near the bottom-left of the panel when the setting asks for it. It
 * refreshes Scale first and picks a world length covering about a fifth of the axis width. It
 * rounds that length, then converts it back to pixels so the four alternating outlined and filled
 * blocks match the labelled length.
 */
namespace Viewer.DrawControl
{
	using System;
	using System.Drawing;
	using ZENLARIX;

	/// <summary>
	/// X 轴
	/// </summary>
	public sealed class AxisX : Axis
	{
		public AxisX()
		{
		}
		
		public AxisX(double minWorld, double maxWorld, float minPix, float maxPix) 
			: base(minWorld, maxWorld, minPix, maxPix)
		{
		}
		
		private const int ScaleLeft = 10;
		private const int iScaleBottom = 20;
		private const int ScaleHeight = 3;
		
		public override void Draw(System.Drawing.Graphics g, GraphicalSetting setting)
		{
			ComputeScale();
			
			if (setting == null)
			{
				return;
			}
			
			if (setting.ShowScale)
			{
				if (m_Scale == 0) return;
				
				int inTabs = (int)(m_MaxPix - m_MinPix) / 5;
				
				float width = (float)(inTabs * m_Scale);
				
				if (width >= 1)
				{
					width = (float)Math.Round(width, 0);
				}
				else
				{
					width = (float)Math.Round(width, 3);
				}
				
				// Example: 500 pixels give 100; at Scale 0.123 that is 12.3, rounded to 12, so the
				// bar becomes (int)(12 / 0.123) = 97 pixels, with each block 24.
				inTabs = (int)(width / m_Scale);
				
				int itemw = inTabs / 4;
				int labelOffset = inTabs / 3;
				
				float scaleBottom = setting.PanelDraw.PanelPix.Height - iScaleBottom;
				
				using(Pen pen = new Pen(Brushes.Black, 1))
				{
					g.DrawRectangle(pen, ScaleLeft,      scaleBottom, itemw, ScaleHeight);
					g.DrawRectangle(pen, ScaleLeft+2*itemw, scaleBottom, itemw, ScaleHeight);
					g.FillRectangle(Brushes.Black, ScaleLeft+itemw,   scaleBottom, itemw, ScaleHeight + 1);
					g.FillRectangle(Brushes.Black, ScaleLeft+3*itemw, scaleBottom, itemw, ScaleHeight + 1);
				}
				
				using(Font font = new Font("Arial", 8))
				{
					string strUnit = Units.GetString(setting.Units);
					
					g.DrawString(String.Format("{0:#0.00} {1}", width, strUnit),
					             font, Brushes.Black,
					             ScaleLeft + labelOffset,
					             //这么排版保证了,标尺线在刻度的正上方
					             scaleBottom - ScaleHeight - 10);
				}
			}
		}
	}
}
