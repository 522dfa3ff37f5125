/*
 * Converts a LandXml geometry collection into binary ZENVITRA files, one set per alignment:
 * horizontal elements go to .PLA, the vertical profile to .ALZ, and cross sections to .SCT plus
 * .STD. Export fixes the factor to metres, and then the base class walks the model and calls the
 * on* hooks. onAlignment opens only the writers whose data exists, lets the base dispatch the
 * element hooks, and closes them in a finally block. Each horizontal element is held back until
 * the next element's start chainage gives its length, and onAlignmentEnd writes the last one.
 * Cross sections are written only when at least one layer name is set.
 */
using System; using System.IO; using System.Xml; using D2F; using ZENLARIX; using ZENLARIX.Geometry; using ZENLARIX.LandXml; namespace Formats.Zenvitra {
	/// <summary>
	/// Convierte un modelo LandXml a ficheros de textos ZENVITRA.
	/// </summary>
	public class Exporter: LandXmlExporter {
		#region Constructor
		/// <summary>
		/// Crea una exportación LandXml a ZENVITRA simple.
		/// </summary>
		public Exporter() : base() {}
		#endregion Constructor
		/// <summary>
		/// These writers exist only while onAlignment runs; a null writer makes the matching hooks
		/// return without writing.
		/// </summary>
		private BinaryWriter _HzWriter, _VtWriter, _CrWriter, _CrSTDWriter;
		/// <summary>
		/// The pending horizontal element; its length stays unknown until WriteLastHzElement
		/// receives the next start chainage.
		/// </summary>
		private HzSegment _LastSegment = null;
		/// <summary>
		/// Incremented before each horizontal record is written and passed to ToStream as that
		/// record's number.
		/// </summary>
		private int _HzElementCount = 0;
		private double _ConversionFactor = 1d;
		#region Performance
		/// <summary>
		/// Convierte un documento LandXml a Zenvitra.
		/// </summary>
		public override void Export(XmlGeometryCollection geometryCollection, Units.LinearUnit units) {
			// This must be set before base.Export, because the base calls the hooks that use
			// Convert.
			_ConversionFactor = Units.GetFactor(units, Units.LinearUnit.Meter);
			base.Export(geometryCollection, units);
		}
		/// <summary>
		/// Comienza con un alineamiento.
		/// </summary>
		/// <param name="alignment">El alineamiento de este documento.</param>
		protected override void onAlignment(XmlAlignment alignment) {
			if (_HzWriter != null) _HzWriter.Close();
			if (_VtWriter != null) _VtWriter.Close();
			if (_CrWriter != null) _CrWriter.Close();
			// Each file is named after the alignment plus an extension and is created only when
			// that kind of data is present.
			if (alignment.CoordGeomCollection.Count > 0) { // Planta
				var fileName = string.Format("{0}.PLA", alignment.Name);
				_HzWriter = Files.CreateBinary(fileName);
			}
			// Perfil
			if ((!IsCanceled) && (alignment.ProfileCollection.Count > 0)) {
				var fileName = string.Format("{0}.ALZ", alignment.Name);
				_VtWriter = Files.CreateBinary(fileName);
			}
			// Secciones
			if ((!IsCanceled) && (ThereAreLayersToExport()) && (alignment.CrossSects != null) && (alignment.CrossSects.ChainageCollection.Count > 0)) {
				var fileName = string.Format("{0}.SCT", alignment.Name);
				_CrWriter = Files.CreateBinary(fileName);
				fileName = string.Format("{0}.STD", alignment.Name);
				_CrSTDWriter = Files.CreateBinary(fileName);
			}
			// base.onAlignment calls the element hooks. The finally block closes the files and
			// nulls the writers even if a NoConvertibleGeometryException escapes.
			try {
				base.onAlignment(alignment);
			} finally {
				if (_HzWriter != null) {
					_HzWriter.Close();
					_HzWriter = null;
				}
				if (_VtWriter != null) {
					_VtWriter.Close();
					_VtWriter = null;
				}
				if (_CrWriter != null) {
					_CrWriter.Close(); _CrWriter = null;
					// The .STD writer is always created together with the .SCT writer, so the same
					// null check covers it.
					_CrSTDWriter.Close(); _CrSTDWriter = null;
				}
			}
		}
		/// <summary>
		/// Ha finalizado con el alineamiento.
		/// </summary>
		protected override void onAlignmentEnd(XmlAlignment alignment) {
			base.onAlignmentEnd(alignment);
			if (_HzWriter == null) return;
			// The pending element ends at _LastChainage plus the current geometry's length, and it
			// is written with that chainage.
			if (_LastSegment != null) {
				var seg = CurrentSegment;
				if (seg != null) {
					ISegment geom = seg.GetGeometry() as ISegment;
					if (geom != null) {
						var chainage = this._LastChainage + geom.Length;
						WriteLastHzElement(chainage);
						// When the alignment ends on a clothoid, one extra record is written at
						// its end point with length 0.01. An infinite end radius means the spiral
						// ends on a tangent, so that record gets no radius.
						Clothoid clot = geom as Clothoid;
						if (clot != null) {
							if (double.IsInfinity(clot.RadiusEnd))
								_LastSegment = new HzSegment(Convert(_LastChainage), Convert(clot.PointEnd.X), Convert(clot.PointEnd.Y),
									clot.CalcDirectionAtDist(clot.Length), 0.01);
							else 
								_LastSegment = new HzSegment(Convert(_LastChainage), Convert(clot.PointEnd.X), Convert(clot.PointEnd.Y),
									clot.CalcDirectionAtDist(clot.Length), 0.01, Convert(clot.RadiusEnd));
							_LastSegment.ToStream(_HzWriter, ++_HzElementCount);
						}
					}
				}
			}
			// Limpiar
			_LastChainage = double.NaN; _LastSegment = null;
		}
		/// <summary>
		/// Convierte una línea del alineamiento.
		/// </summary>
		/// <param name="xmlLine">La línea a convertir.</param>
		protected override void onLine(XmlLine xmlLine) {
			base.onLine(xmlLine);
			if (_HzWriter == null) return;
			Line line = xmlLine.Geometry;
			Point3D pt1 = line.PointStart;
			// An element without its own start station (NaN) takes StaStart from the base class.
			double staStart = double.IsNaN(xmlLine.StaStart) ? StaStart : xmlLine.StaStart;
			// Writes the previous element, whose length is now this start minus its own start,
			// before it is replaced.
			WriteLastHzElement(staStart);
			// The length is NaN for now and is filled in by WriteLastHzElement; the direction is
			// the azimuth from start to end.
			_LastSegment = new HzSegment(Convert(staStart), Convert(pt1.X), Convert(pt1.Y),
				line.PointStart.AzimutTo(line.PointEnd), double.NaN);
		}
		/// <summary>
		/// Convierte un arco del alineamiento.
		/// </summary>
		/// <param name="xmlCurve">El arco a convertir.</param>
		protected override void onCurve(XmlCurve xmlCurve) {
			base.onCurve(xmlCurve);
			if (_HzWriter == null) return;
			CircularArc curve = xmlCurve.Geometry;
			Point3D pt1 = curve.PointStart;
			var staStart = double.IsNaN(xmlCurve.StaStart) ? StaStart : xmlCurve.StaStart;
			// radiusStart holds the tangent direction at distance 0 and is passed in the same
			// position as the azimuth for lines.
			var radiusStart = curve.CalcDirectionAtDist(0);
			WriteLastHzElement(staStart);
			// The radius is signed: positive for clockwise, negative otherwise, so a
			// counter-clockwise arc of radius 500 gives -500 times the factor.
			_LastSegment = new HzSegment(Convert(staStart), Convert(pt1.X), Convert(pt1.Y),
				radiusStart, double.NaN, Convert((curve.IsClockwise ? 1d : -1d) * curve.Radius));
		}
		/// <summary>
		/// Convierte una espiral del alineamiento.
		/// </summary>
		/// <param name="xmlSpiral">La espiral a convertir.</param>
		protected override void onSpiral(XmlSpiral xmlSpiral) {
			base.onSpiral(xmlSpiral);
			if (_HzWriter == null) return;
			// Only clothoids convert. Any other spiral type throws, tagged as CoordGeom, and the
			// finally block in onAlignment then closes the files.
			if (xmlSpiral.SpiType != XmlSpiral.SpiralType.clothoid)
				throw new NoConvertibleGeometryException() { Geometry = xmlSpiral.SpiType.ToString(), Data = { { NoConvertibleGeometryException.DataKey.DesignElement, NoConvertibleGeometryException.ElementDataValue.CoordGeom } } };
			Clothoid clothoid = xmlSpiral.GetGeometry() as Clothoid;
			Point3D pt1 = clothoid.PointStart;
			var staStart = double.IsNaN(xmlSpiral.StaStart) ? StaStart : xmlSpiral.StaStart;
			var dirStart = clothoid.CalcDirectionAtDist(0);
			// A spiral starting from a tangent has an infinite start radius, so 0.001 is used
			// instead, with the sign of the turn. A counter-clockwise one gives -0.001.
			var radius = (clothoid.IsClockwise ? 1d : -1d) * (double.IsPositiveInfinity(clothoid.RadiusStart) ? 0.001 : clothoid.RadiusStart);
			// Only the magnitude of the clothoid parameter is written.
			var param = Math.Abs(clothoid.Parameter);
			WriteLastHzElement(staStart);
			_LastSegment = new HzSegment(Convert(staStart), Convert(pt1.X), Convert(pt1.Y),
				dirStart, double.NaN, Convert(radius), Convert(param));
		}
		/// <summary>
		/// Convierte una línea irregular del alineamiento.
		/// </summary>
		/// <param name="xmlIrrLine">La línea a convertir.</param>
		protected override void onIrregularLine(XmlIrregularLine xmlIrrLine) {
			base.onIrregularLine(xmlIrrLine);
			if (_HzWriter == null) return;
			MultipointLine line = xmlIrrLine.GetGeometry() as MultipointLine;
			double chainage = double.IsNaN(xmlIrrLine.StaStart) ? StaStart : xmlIrrLine.StaStart,
				distance;
			// Irregular lines are written at once, one record per pair of consecutive points.
			// Clearing _LastSegment keeps the next element from writing anything twice.
			WriteLastHzElement(chainage);
			_LastSegment = null;
			for (int i = 0; i < line.List.Count - 1; i++) {
				// The chainage grows by each piece's distance, so a three-point line writes two
				// records whose chainages run on from one another.
				distance = line[i].ClosestDistance(line[i + 1], true);
				new HzSegment(Convert(chainage), Convert(line[i].X), Convert(line[i].Y),
				line[i].AzimutTo(line[i + 1]), Convert(distance)).ToStream(_HzWriter, ++_HzElementCount);
				chainage += distance;
			}
		}
		/// <summary>
		/// Escribe el último segmento de la planta.
		/// </summary>
		private void WriteLastHzElement(double chainage) {
			// The length is the new chainage minus the pending element's start. For example, a
			// start of 120 and a next start of 250 give 130 times the factor. _LastChainage moves
			// forward even when nothing is pending.
			if (_HzWriter == null) return;
			if (_LastSegment != null) {
				var length = chainage - this._LastChainage;
				_LastSegment.Length = Convert(length);
				_LastSegment.ToStream(_HzWriter, ++_HzElementCount);
			}
			this._LastChainage = chainage;
		}
		/// <summary>
		/// Convierte la elevación del alineamiento.
		/// </summary>
		/// <param name="profAlign">El perfil a convertir.</param>
		protected override void onProfAlign(XmlProfAlign profAlign) {
			// Profile records are numbered from 1 within each profile. Straight and circular
			// segments are written, parabolic ones throw, and any other kind is skipped.
			if (_VtWriter == null) return;
			int number = 0;
			VtSegment lastSegment;
			foreach (XmlProfAlign.Segment seg in profAlign) {
				lastSegment = null;
				switch (seg.SegmentType) {
					case XmlProfAlign.Segment.Kind.Circular:
						// Chainage, height and length are converted to metres, but the parameter
						// and the slope are written as read.
						double chainage = Convert(seg.Chainage), parameter = seg.Parameter;
						lastSegment = new VtSegment(chainage, Convert(seg.Height), seg.Slope, parameter, Convert(seg.Length));
						break;
					case XmlProfAlign.Segment.Kind.Straight:
						lastSegment = new VtSegment(Convert(seg.Chainage), Convert(seg.Height), seg.Slope, Convert(seg.Length));
						break;
					case XmlProfAlign.Segment.Kind.Parabolic:
						throw new NoConvertibleGeometryException() { Data = { { NoConvertibleGeometryException.DataKey.DesignElement, NoConvertibleGeometryException.ElementDataValue.Profile } }, Geometry = XmlProfAlign.Segment.Kind.Parabolic.ToString() };
					default:
						break;
				}
				if (lastSegment != null)
					lastSegment.ToStream(_VtWriter, ++number);
			}
		}
		/// <summary>
		/// Exporta una sección transversal a ZENVITRA.
		/// </summary>
		protected override void onCrossSect(CrChainage crChainage) {
			// Each configured layer name fills one list of the section: slope to Talud, gutter to
			// Cuneta, formation to Subrasante and FRL to Rasante.
			if (!ThereAreLayersToExport()) return;
			if ((_CrWriter == null) || (_CrSTDWriter == null)) return;
			CrSection section = new CrSection(crChainage.Chainage);
			CrLayer layer;
			if (!string.IsNullOrEmpty(SlopeLayer)) {
				layer = crChainage.GetLayer(SlopeLayer);
				AddLayer(section.Talud, layer);
			}
			if (!string.IsNullOrEmpty(GutterLayer)) {
				layer = crChainage.GetLayer(GutterLayer);
				AddLayer(section.Cuneta, layer);
			}
			if (!string.IsNullOrEmpty(FormationLayer)) {
				layer = crChainage.GetLayer(FormationLayer);
				AddLayer(section.Subrasante, layer);
			}
			if (!string.IsNullOrEmpty(FRLLayer)) {
				layer = crChainage.GetLayer(FRLLayer);
				AddLayer(section.Rasante, layer);
			}
			section.ToStream(_CrWriter, _CrSTDWriter);
		}
		/// <summary>
		/// Añade una capa al array de coordenadas de la sección.
		/// </summary>
		private static void AddLayer(System.Collections.Generic.IList<CrSection.Point> layer, CrLayer crLayer) {
			// A layer that is not found adds nothing. The first vertex is read without a check, so
			// a found layer needs at least one vertex.
			if (crLayer == null) return;
			var vertex = crLayer.CrVertexCollection[0];
			var lastOffset = vertex.Offset; var lastHeight = vertex.Height;
			for (int i = 1; i < crLayer.CrVertexCollection.Count; i++)
				AddVertex(layer, crLayer.CrVertexCollection[i].Offset, ref lastOffset, crLayer.CrVertexCollection[i].Height, ref lastHeight);
			// The last vertex has no next vertex, so it is stored with slope 0.
			layer.Add(new CrSection.Point(lastOffset, lastHeight, 0));
		}
		/// <summary>
		/// Añade un vértice a los puntos definidores de la capa.
		/// </summary>
		private static void AddVertex(System.Collections.Generic.IList<CrSection.Point> layer, double offset, ref double lastOffset, double height, ref double lastHeight) {
			// Each stored point carries the slope to the next vertex in percent. For example, (0,
			// 10) to (4, 9) gives 100·(−1)/4 = −25. Equal offsets get 10000 instead of a division
			// by zero.
			var distance = Math.Abs(offset - lastOffset);
			var slope = 0d;
			if (distance > 0d) slope = 100d * (height - lastHeight) / distance;
			else slope = 10000d;
			layer.Add(new CrSection.Point(lastOffset, lastHeight, slope));
			lastHeight = height; lastOffset = offset;
		}
		#region Angular Measurements
		/// <summary>
		/// Convierte una medida lineal a metros.
		/// </summary>
		private double Convert(double value) {
			// Multiplies by the factor set in Export; only linear values pass through here, never
			// directions.
			return value * _ConversionFactor;
		}
		#endregion Angular Measurements
		/// <summary>
		/// Start chainage of the pending horizontal element; onAlignmentEnd resets it to NaN.
		/// </summary>
		private double _LastChainage = double.NaN;
		#endregion Performance
		/// <summary>
		/// True when any one of the four layer names is non-empty; it gates both creating the
		/// section files and writing sections.
		/// </summary>
		private bool ThereAreLayersToExport() {
			return !string.IsNullOrEmpty(_SlopeLayer) || !string.IsNullOrEmpty(_GutterLayer)
				|| !string.IsNullOrEmpty(_FormationLayer) || !string.IsNullOrEmpty(_FRLLayer);
		}
		private string _SlopeLayer;
		/// <summary>
		/// A null or empty layer name leaves that part of every section empty.
		/// </summary>
		public string SlopeLayer {
			get { return _SlopeLayer; }
			set { _SlopeLayer = value; }
		}
		private string _GutterLayer;
		public string GutterLayer {
			get { return _GutterLayer; }
			set { _GutterLayer = value; }
		}
		private string _FormationLayer;
		public string FormationLayer {
			get { return _FormationLayer; }
			set { _FormationLayer = value; }
		}
		private string _FRLLayer;
		public string FRLLayer {
			get { return _FRLLayer; }
			set { _FRLLayer = value; }
		}
	}
}
