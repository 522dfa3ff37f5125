/*
 * Writes a fixed-width text report of one named alignment, sampled at chainage steps. Export
 * records the factor from the given unit to meters and then hands off to the base exporter.
 * onAlignment acts only for the alignment whose name matches AlignmentName. Each entry in Columns
 * adds a header cell and a composite format item whose index is its ColumnData value. Each sampled
 * row fills an 11-slot argument array in that same enum order, so a column picks its value by
 * type, and columns can be listed in any order or left out.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ZENLARIX;
using ZENLARIX.Geometry;
using LandXml = ZENLARIX.LandXml;

namespace Formats.Reports {

	public class CenterlineReporter : LandXmlExporter {

		#region  Member Variables 

		private StreamWriter _Writer;
		private double _ChFirst;
		private string _Filename;
		private string _AlignmentName;
		private double _ChStart;
		private double _ChEnd;
		private double _ChInterval = 10;
		private double _ConversionFactor = 1;
		private double _AzRotation;
		private bool _IncludeLengthTotal;
		private bool _IncludeTangentPoints;
		private List<Column> _Columns = new List<Column>(11);

		#endregion

		#region  Public Properties 

		public string Filename {
			set { _Filename = value; }
		}

		public string AlignmentName {
			set { _AlignmentName = value; }
		}

		public double ChainageStart {
			set { _ChStart = value; }
		}

		public double ChainageEnd {
			set { _ChEnd = value; }
		}

		public double ChainageInterval {
			set { _ChInterval = value; }
		}
		public double AzRotation {
			get { return _AzRotation; }
			set { _AzRotation = value; }
		}

		public bool IncludeLengthTotal {
			get { return _IncludeLengthTotal; }
			set { _IncludeLengthTotal = value; }
		}

		public bool IncludeTangentPoints {
			get { return _IncludeTangentPoints; }
			set { _IncludeTangentPoints = value; }
		}

		public IList<Column> Columns {
			get { return _Columns; }
		}

		#endregion

		#region  Override Methods 
	
		public override void Export(LandXml.XmlGeometryCollection geometryCollection, Units.LinearUnit units) {
			_ConversionFactor = Units.GetFactor(units, Units.LinearUnit.Meter);
			base.Export(geometryCollection, units);
		}

		protected override void onAlignment(LandXml.XmlAlignment alignment) {
			// Any other alignment, or one with no coordinate geometry, writes nothing and leaves
			// an earlier report file as it was.
			if (string.CompareOrdinal(_AlignmentName, alignment.Name) != 0 || alignment.CoordGeomCollection.Count <= 0)
				return;

			if (_Writer != null)
				_Writer.Close();

			_Writer = Files.CreateText(_Filename);
			
			//Numberformaters
			var nf = new NumberFormatInfo();
			// Numeric values that are NaN print as this dash string rather than the default
			// symbol.
			nf.NaNSymbol = "----";

			var headerFormat = new StringBuilder(120);
			var dataFormat = new StringBuilder(120);
			foreach (var column in _Columns) {
				headerFormat.Append(column.ToHeader() + " ");
				dataFormat.Append("{");
				// For example, a column with DataType X (1) and Format ",12:F3" yields the item
				// "{1,12:F3} ".
				dataFormat.AppendFormat("{0}{1}", (int) column.DataType, column.Format);
				dataFormat.Append("} ");
			}

			// Write report
			var data = dataFormat.ToString();
			_Writer.WriteLine(headerFormat.ToString());
			try {
				var runner = new LandXml.AlignmentRunner(alignment);
				object[] parameters;
				foreach (var cd in runner.Chainages(_ChStart, _ChEnd, _ChInterval, _IncludeTangentPoints)) {
					// A new array is made for each row. Slots a segment type doesn't set stay null
					// and print as empty text, so line rows leave the radius and parameter columns
					// blank.
					parameters = new object[11];
					parameters[0] = cd.Chainage;
					parameters[1] = cd.Point.X;
					parameters[2] = cd.Point.Y;
					parameters[3] = cd.Point.Z;
					// The azimuth plus the user rotation, wrapped into 0..2π, is passed as a
					// string, so only the width part of the Az column's Format takes effect.
					parameters[4] = ZENLARIX.UnitConfig.HzAngleUnit.ToString(MyMath.AngleFrom0To2Pi(cd.Azimuth + _AzRotation));
					parameters[7] = cd.Length;
					var segment = cd.Segment.GetGeometry() as ISegment;
					// A row is written only when the segment geometry is an ISegment; other
					// samples are skipped.
					if (segment != null) {
						parameters[5] = segment.GeometryType.ToString();
						parameters[6] = segment.Length;
						switch (cd.Segment.Tag) {
							case "Line":
							case "IrregularLine":
								break;
							case "Curve": {
								var arc = segment as CircularArc;
								if (arc == null)
									break;

								// The radius is signed: positive for clockwise arcs and negative
								// otherwise, so a counter-clockwise arc of radius 250 prints -250.
								parameters[8] = (arc.IsClockwise ? 1 : -1) * arc.Radius;
							}
							break;
							case "Spiral": {
								var spr = segment as Clothoid;
								if (spr == null)
									break;

								if (spr.IsClockwise) {
									parameters[8] = spr.RadiusStart;
									parameters[9] = spr.RadiusEnd;
								} else {
									// Counter-clockwise spirals negate finite radii but keep an
									// infinite radius positive, so it never prints as negative
									// infinity.
									parameters[8] = (Double.IsInfinity(spr.RadiusStart) ? 1 : -1)*spr.RadiusStart;
									parameters[9] = (Double.IsInfinity(spr.RadiusEnd) ? 1 : -1)*spr.RadiusEnd;
								}
								parameters[10] = spr.Parameter;
							}
							break;
						}
						string line = String.Format(nf, data, parameters);
						_Writer.WriteLine(line);
					}
				}
			}
			finally {
				if (_Writer != null) {
					// Closing and nulling the writer in finally releases the file even when
					// sampling throws, and lets the next matching alignment open a fresh writer.
					_Writer.Close();
					_Writer = null;
				}
			}
		}

		#endregion

		#region Private Methods 

		private double Convert(double value) {
			return value * _ConversionFactor;
		}
		
		#endregion

		#region  Structures 

		public struct Column {
			public ColumnData DataType;
			public string Caption;
			public string Format;

			public Column(ColumnData type, string caption, string format) {
				DataType = type;
				Caption = caption;
				Format = format;
			}

			public string ToHeader() {
				int iPos = Format.LastIndexOf(":");
			    // Only the alignment part of the format is kept, so the caption gets the same
			    // width as the data cell. For example, ",12:F3" becomes "{0,12}", which
			    // right-aligns the caption in 12 characters.
			    var format = iPos < 0 ? "{0" + Format + "}" : "{0" + Format.Substring(0, Format.LastIndexOf(":")) + "}";
			    return string.Format(format, Caption);
			}

		    public string ToCellFormat() {
				return "{" + string.Format("{0}{1}", (int)DataType, Format) + "}";
			}
		}

		/// <summary>
		/// Values 0 to 10 are the slot indices of the row argument array that onAlignment fills.
		/// </summary>
		public enum ColumnData : int {
			Chainage,
			X,
			Y,
			Z,
			Az,
			Type,
			Length,
			LengthTotal,
			RadiusIn,
			RadiusOut,
			Parameter,
			End
		}

		#endregion
	}
}
