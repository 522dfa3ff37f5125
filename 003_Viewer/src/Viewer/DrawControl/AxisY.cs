/*
 * A vertical axis with IsReverse set, so a larger screen Y maps to a smaller world value.
 */
namespace Viewer.DrawControl
{
	/// <summary>
	/// 垂直轴
	/// </summary>
	public sealed class AxisY : Axis
	{
		public AxisY()
		{
			IsReverse = true;
		}

		public AxisY(double minWorld, double maxWorld, float minPix, float maxPix) 
			: base(minWorld, maxWorld, minPix, maxPix)
		{
			IsReverse = true;
		}
	}
}
