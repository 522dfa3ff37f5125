/*
 * Draws small marker shapes centred on a pixel point. DrawIcon picks the routine from the Icons
 * value, and each routine logs any drawing exception instead of passing it on.
 */
namespace ZENLARIX.LandXml
{
	using System;
	using System.Drawing;

	using ZENLARIX.Diagnostic;

	///
	/// The MakeIcon contains the source routines to physically draw logo on a graphic device.
	/// 
	public static class MakeIcons
	{
		public enum Icons 
		{
			None,

			Cross,

			Cross2,  // Reserved

			Circle,  // Reserved

			Triangle,
			
			Square,  // Reserved
		}

		public static void DrawIcon(
			Icons type, 
			Graphics g, 
			int x, 
			int y, 
			Pen pen, 
			Brush brush
			)
		{
			// Only Cross and Triangle have routines, so None and the other values draw nothing.
			switch(type)
			{
				case Icons.Cross:
					DrawCross(g,x,y,pen);
					break;
				case Icons.Triangle:
					DrawTriangle(g,x,y,pen,brush);
					break;
			}
		}

		public static void DrawCross(
			Graphics g, 
			int x, 
			int y, 
			Pen pen
			)
		{
			try
			{
				g.DrawLine(pen,x-4,y,x+4,y);
				g.DrawLine(pen,x,y-4,x,y+4);
			}
			catch (Exception ex)
			{
				Log.Error(ex, "DrawCross");
			}
		}

		public static void DrawTriangle(
			Graphics g, 
			int x, 
			int y, 
			Pen pen,
			Brush brush
			)
		{
			try
			{
				// Vertices lie 4 pixels from the centre: for (10,10) they are (10,6), (14,14) and
				// (6,14), with the apex up.
				Point[] pts = new Point[3];

				pts[0].X = x;  
				pts[0].Y = y-4;

				pts[1].X = x+4;
				pts[1].Y = y+4;

				pts[2].X = x-4;
				pts[2].Y = y+4;

				g.DrawPolygon(pen,pts);
				if(brush!=null)
				{
					g.FillPolygon(brush,pts);
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, "DrawTriangle");
			}
		}
	}
}
