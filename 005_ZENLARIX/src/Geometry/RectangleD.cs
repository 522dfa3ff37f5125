using System;

namespace ZENLARIX.Geometry
{
	/// <summary>
	/// Summary description for RectangleD.
	/// </summary>
	public struct RectangleD		
	{
		/// <summary>
		/// Y grows upward here, so a normal rectangle has Top above Bottom and Height is Top minus
		/// Bottom.
		/// </summary>
		private double m_Left;  
		private double m_Top;  
		private double m_Right;  
		private double m_Bottom;

		public double Left {
			get	{
				return this.m_Left;
			}
			set	{
				m_Left = value;
			}
		}

		public double Top {
			get	{
				return this.m_Top;
			}
			set	{
				m_Top = value;
			}
		}

		public double Right {
			get	{
				return this.m_Right;
			}
			set	{
				m_Right = value;
			}
		}

		public double Bottom {
			get	{
				return this.m_Bottom;
			}
			set	{
				m_Bottom = value;
			}
		}

		public double Width	{
			get	{
				return (m_Right - m_Left);
			}
			set	{
				// Setting Width keeps Left fixed and moves Right.
				m_Right = m_Left + value;
			}
		}

		public double Height {
			get {
				return (m_Top - m_Bottom);
			}
			set {
				// Setting Height keeps Bottom fixed and moves Top.
				m_Top = m_Bottom + value;
			}
		}

		/// <summary>Gets an empty Rectangle.</summary>
		/// <returns>Gets an empty Rectangle.</returns>
		public static RectangleD Empty {
			get	{
				// The extremes are inverted, so IsEmpty is true and the first real rectangle added
				// with + simply replaces this one.
				return new RectangleD(double.MaxValue, double.MinValue, double.MinValue, double.MaxValue);
			}
		}

		/// <summary>Gets if the rectangle object is empty.</summary>
		/// <returns>Gets if the rectangle object is empty.</returns>
		public bool IsEmpty {
			get	{
				// Any one inverted extreme marks the rectangle empty, and + then skips it instead
				// of merging it.
				return (double.MinValue == m_Left) || (double.MaxValue == m_Right) || 
					(double.MinValue == m_Top) || (double.MaxValue == m_Bottom);
			}
		}

		/// <summary>Initializes a new instance of the <see cref="RectangleD"/> class with the specified location and size.</summary>
		/// <param name="left">Left.</param>
		/// <param name="right">Right.</param>
		/// <param name="top">Top.</param>
		/// <param name="bottom">Bottom.</param>
		public RectangleD(double left, double right, double top, double bottom) {
			m_Left = left;
			m_Right = right;
			m_Top = top;
			m_Bottom = bottom;
		}

		/// <summary>Initializes a new instance of the <see cref="RectangleD"/> class with the specified location and size.</summary>
		/// <param name="rect">RectangleD.</param>
		public RectangleD(RectangleD rect) {
			m_Left = rect.Left;
			m_Right = rect.Right;
			m_Top = rect.Top;
			m_Bottom = rect.Bottom;
		}

		/// <summary>Determines if the specified point is contained within the rectangular region defined by this Rectangle .</summary>
		/// <param name="point">Point.</param>
		/// <returns>true if the specified point is contained within the rectangular region defined by this Rectangle; otherwise, false.</returns>
		public bool Contains(Point3D point) {
			// Points exactly on an edge are outside, because every comparison is strict.
			if ((point.X > m_Left) && (point.X < m_Right) && (point.Y > m_Bottom) && (point.Y < m_Top)) {
				return true;
			}
			else {
				return false;
			}
		}

		/// <summary>+</summary>
		/// <param name="op1">RectangleD.</param>
		/// <param name="op2">RectangleD.</param>
		/// <returns>Combine Result.</returns>
		public static RectangleD operator+(RectangleD op1, RectangleD op2) {
			// An empty operand is skipped, so starting from Empty and adding rectangles gives
			// their combined bounds.
			if (true == op1.IsEmpty) {
				return op2;
			}
			else if (true == op2.IsEmpty) {
				return op1;
			}
			else {
				return new RectangleD
					(
					Math.Min(op1.Left, op2.Left),
					Math.Max(op1.Right, op2.Right),
					Math.Max(op1.Top, op2.Top),
					Math.Min(op1.Bottom, op2.Bottom)
					);
			}
		}

		/// <summary>RectangleD.ToString.</summary>
		/// <returns>RectangleD.ToString.</returns>
		public override string ToString () {
			// X and Y are the bottom-left corner, Left and Bottom.
			return String.Format ("[X={0} Y={1} Width={2} Height={3}]", Left, Bottom, Width, Height);
		}
	}
}
