/*
 * Holds one cross section at a chainage as four ordered point lists (talud, cuneta, subrasante,
 * rasante) and moves it to and from binary streams. Reading takes a double chainage, discards one
 * Int32, then reads four count-prefixed point lists in that fixed order. Each point is four
 * doubles. Writing splits the output across two writers. The section writer gets the data with a
 * marker character before each layer. The second writer gets a record of the chainage and a
 * position in the section stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Formats.Zenvitra
{
	public class CrSection
	{
		private const char TaludMark = 'T';
		private const char CunetaMark = 'C';
		private const char SubrasanteMark = 'S';
		private const char RasanteMark = 'R';

		private double _Chainage;

		private IList<Point> _Talud = new List<Point>();
		private IList<Point> _Cuneta = new List<Point>();
		private IList<Point> _Subrasante = new List<Point>();
		private IList<Point> _Rasante = new List<Point>();

		public double Chainage
		{
			get { return _Chainage; }
		}
		public IList<Point> Talud
		{
			get { return _Talud; }
		}
		public IList<Point> Cuneta
		{
			get { return _Cuneta; }
		}
		public IList<Point> Subrasante
		{
			get { return _Subrasante; }
		}
		public IList<Point> Rasante
		{
			get { return _Rasante; }
		}
		public int Count
		{
			// Sums the points of all four layers. For example, 3 + 2 + 4 + 5 gives 14, and this
			// total is what ToStream writes before the layers.
			get { return (_Talud.Count + _Cuneta.Count + _Subrasante.Count + _Rasante.Count); }
		}
		public CrSection(double chainage)
		{
			_Chainage = chainage;
		}
        public CrSection(BinaryReader reader)
		{
			FromStream(reader);
		}

        public void FromStream(BinaryReader reader)
		{
			_Chainage = reader.ReadDouble();
			// This Int32 is read and dropped; the per-layer counts that follow are what size the
			// lists.
			reader.ReadInt32();
			// The layer order here must match the order ToStream writes them in.
			ReadLayer(_Talud, reader);
			ReadLayer(_Cuneta, reader);
			ReadLayer(_Subrasante, reader);
			ReadLayer(_Rasante, reader);
		}
        public void ToStream(BinaryWriter writerSCT, BinaryWriter writerSTD)
		{
			writerSCT.Write(_Chainage);
			writerSCT.Write(Count);

			writerSTD.Write(_Chainage);
			// Records the section stream's position after the chainage (8 bytes) and count (4
			// bytes), plus one, taken before any marker or layer is written. A section starting at
			// byte 0 records 13.
			writerSTD.Write((int)(writerSCT.BaseStream.Position + 1));

			writerSCT.Write(TaludMark);
			WriteLayer(_Talud, writerSCT);
			writerSCT.Write(CunetaMark);
			WriteLayer(_Cuneta, writerSCT);
			writerSCT.Write(SubrasanteMark);
			WriteLayer(_Subrasante, writerSCT);
			writerSCT.Write(RasanteMark);
			WriteLayer(_Rasante, writerSCT);
		}
		private static void WriteLayer(IList<CrSection.Point> list, System.IO.BinaryWriter writer)
		{
			writer.Write(list.Count);
			foreach (CrSection.Point point in list) {
				point.ToStream(writer);
			}
		}
		private static void ReadLayer(IList<CrSection.Point> list, BinaryReader reader)
		{
			// Clearing first makes reading into an existing section replace its points instead of
			// appending to them.
			list.Clear();
			int cnt = reader.ReadInt32();
			for (int i = 0; i < cnt; i++) {
				list.Add(new CrSection.Point(reader));
			}
		}

		public class Point
		{
			private double _Offset;
			private double _Height;
			private double _Slope;
            private double _Code;

			public double Offset
			{
				get { return _Offset; }
			}
			public double Height
			{
				get { return _Height; }
			}
			public double Slope
			{
				get { return _Slope; }
			}

			/// <summary>
			/// With this constructor the fourth value, _Code, stays 0 and is written as 0 by
			/// ToStream.
			/// </summary>
			public Point(double offset, double height, double slope)
			{
				_Offset = offset;
				_Height = height;
				_Slope = slope;
			}
			public Point(BinaryReader reader)
			{
			    FromStream(reader);
			}

			public void FromStream(BinaryReader reader)
			{
				_Offset = reader.ReadDouble();
				_Height = reader.ReadDouble();
				_Slope = reader.ReadDouble();
                _Code = reader.ReadDouble();
                }

			
            public void ToStream(BinaryWriter writer)
			{
				writer.Write(_Offset);
				writer.Write(_Height);
				writer.Write(_Slope);
                writer.Write(_Code);
			}
		}
	}
}
