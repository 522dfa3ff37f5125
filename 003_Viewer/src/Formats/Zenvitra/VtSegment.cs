using System;
using System.IO;

namespace Formats.Zenvitra
{
	/// <summary>
	/// Vertical Alignment Segment.
	/// </summary>
	public class VtSegment
	{
		#region private fields

		/// <summary>
		/// All values stay 0 until a constructor or FromStream sets them.
		/// </summary>
		private double m_Chainage = 0.0;

		private double m_Height = 0.0;

		private double m_Slope = 0.0;

		private double m_Parameter = 0.0;

		private double m_Length = 0.0;

		#endregion private fields

		/// <summary>
		/// property definition
		/// </summary>
		public double Chainage
		{
			// getter
			get {return m_Chainage;}
		}

		/// <summary>
		/// property definition
		/// </summary>
		public double Height
		{
			// getter
			get {return m_Height;}
		}

		/// <summary>
		/// property definition
		/// </summary>
		public double Slope
		{
			// getter
			get {return m_Slope;}
		}

		/// <summary>
		/// property definition
		/// </summary>
		public double Parameter
		{
			// getter
			get {return m_Parameter;}
		}

		/// <summary>
		/// property definition
		/// </summary>
		public double Length
		{
			// getter
			get {return m_Length;}
		}

		#region constructor
		/// <summary>
		/// Constructor without parameter
		/// </summary>
		public VtSegment(double chainage,
						 double height,
						 double slope,
						 double length)
		{
			m_Chainage = chainage;
			m_Height = height;
			m_Slope = slope;
			m_Length = length;
			// Segments without a parameter store 0, so a file always holds five doubles per
			// record.
			m_Parameter = 0.0; // default
		}

		/// <summary>
		/// Constructor with parameter
		/// </summary>
		public VtSegment(double chainage,
						 double height,
						 double slope,
						 double parameter,
						 double length)
			: this( chainage,
				height,
				slope,
				length )
		{
			m_Parameter = parameter;
		}

		/// <summary>
		/// Create by file
		/// </summary>
		public VtSegment(BinaryReader reader)
		{
			// Reads a single record; the reader must be positioned at the start of that record.
			FromStream( reader );
		}
		#endregion constructor

		#region I/O

		/// <summary>
		/// Reads the object from a stream.
		/// </summary>
		/// <param name="reader">binary filestream</param>
		public void FromStream(BinaryReader reader)
		{
			// Record layout is an int32 index followed by five doubles, in the order written by
			// ToStream: 44 bytes in all. The index is read and thrown away so the stream stays
			// aligned.
			reader.ReadInt32();	// never need counter
			m_Chainage	= reader.ReadDouble();
			m_Height	= reader.ReadDouble();
			m_Slope		= reader.ReadDouble();
			m_Parameter	= reader.ReadDouble();
			m_Length	= reader.ReadDouble();
		}

		/// <summary>
		/// Writes the object to a stream.
		/// </summary>
		/// <param name="writer">binary file stream</param>
		/// <param name="counter">the index of the segment in a profile</param>
		public void ToStream(BinaryWriter writer, int counter)
		{
			// The counter is written only to keep the layout. It is never read back into the
			// segment.
			writer.Write( counter );
			writer.Write( m_Chainage );
			writer.Write( m_Height );
			writer.Write( m_Slope );
			writer.Write( m_Parameter );
			writer.Write( m_Length );
		}

		#endregion I/O

		/// <summary>
		/// Whole string represenatation of the object data, for debug purposes.
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			return String.Format( "Ch:{0:F3} Z:{1:F4} SL:{2:F4} Param:{3:F4} L:{4:F3}"
				, m_Chainage
				, m_Height
				, m_Slope
				, m_Parameter
				, m_Length);
		}
	}
}
