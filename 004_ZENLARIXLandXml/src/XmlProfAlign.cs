/*
 * Models a LandXML vertical profile as an ordered list of PVIs, some of which carry parabolic,
 * unsymmetrical parabolic or circular vertical curves. Read collects the PVI elements and Write
 * emits them again. The enumerator turns consecutive PVIs into Segment records for straight grades
 * and curves, closed by an End marker. GetGeometry converts those records into a Polyline of
 * lines, parabolas and arcs, which Draw renders together with the PVI points, and
 * GetHeightAtChainage evaluates the same records at a given chainage. The enumerator keeps its
 * pending straight in the _LastPVI field, so every enumeration rewrites that field.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZENLARIX.Geometry;
using System.Collections.ObjectModel;
using System.Collections;
using sw = System.Windows;
using ZENLARIX;
using SWTG = System.Windows;
using sd = System.Drawing;

namespace ZENLARIX.LandXml {
	public sealed class XmlProfAlign : XmlGeometry, IEnumerable {
		#region Constructors

		public XmlProfAlign()  {
			_PviCollection = new List<XmlPVI>();
		}

		public XmlProfAlign(XmlReader oNode) : this() {
			Read(oNode);
		}

		/// <summary>
		/// Each PVI is added as its Clone() result, not as the same reference.
		/// </summary>
		public XmlProfAlign(XmlProfAlign  other) : base(other) {
			_PviCollection = new List<XmlPVI>();
			if (other.PviCollection != null) {
				foreach (XmlPVI pvi in other.PviCollection) {
					_PviCollection.Add((XmlPVI)pvi.Clone());
				}
			}
		}

		#endregion

		#region XmlElement Implementation

		public const string ProfAlignTag = "ProfAlign";
		

		public override string Tag { get { return ProfAlignTag; } }

		public override object Clone() {
			return new XmlProfAlign(this);
		}

		public override void Read(System.Xml.XmlReader oNode) {
			
			base.Read (oNode);

			// A self-closing ProfAlign has no PVIs; the loop is skipped and the bounds are not
			// recomputed.
			if (oNode.IsEmptyElement) return;
			// Reads until the next node named ProfAlign, its end tag. Each recognised child tag is
			// built into its matching PVI type, which reads its own element, and unknown nodes are
			// skipped.
			do {
				XmlPVI pvi = null;
				switch (oNode.Name) {
					case XmlPVI.PviTag:
						pvi = new XmlPVI(oNode);
						break;
					case XmlParaCurve.ParaCurveTag:
						pvi = new XmlParaCurve(oNode);
						break;
					case XmlUnsymParaCurve.UnsymParaCurveTag:
						pvi = new XmlUnsymParaCurve(oNode);
						break;
					case XmlCircCurve.CircCurveTag:
						pvi = new XmlCircCurve(oNode);
						break;
				}
				if (pvi != null) {
					_PviCollection.Add (pvi);
					pvi.Parent = this;
				}
			} while (oNode.Read() && oNode.Name != this.Tag) ;

			// Bounds come from the rebuilt polyline, so they cover the curve geometry as well as
			// the PVI points.
			m_BoundRect = GetGeometry ().BoundRect;
		}

		/// <summary>
		/// Writes only the element start, plus the name attribute when the name is non-empty;
		/// base.WriteHeader is not called.
		/// </summary>
		public override void  WriteHeader(XmlWriter writer, WriteMethod method)
		{
			writer.WriteStartElement(ProfAlignTag);
			if (!string.IsNullOrEmpty (this.Name)) {
				writer.WriteAttributeString(NameAttr,m_Name);
			}
		}

		public override void Write(XmlWriter writer, WriteMethod method)
		{
			WriteHeader(writer,method);

			// PVIs are written in list order, the same order Read restores them in.
			foreach (XmlPVI pvi in _PviCollection) {
				pvi.Write(writer, method);
			}
			writer.WriteEndElement ();
		}

		public override void Draw(System.Drawing.Graphics g, XmlDrawProperties prop)
		{
			
			// Draws in layers: the PVI points, labelled with their formatted station when the
			// alignment's Sta flag is set, then the profile segments, the dark red polygon joining
			// the PVIs, the alignment name and the selected segment.
			List<sd.Point> pts = new List<sd.Point>(_PviCollection.Count);
			XmlCgPoint cg = new XmlCgPoint();
			if (prop.XmlAlignment.Visibility != DrawPropertySegment.VisibilityFlags.None &&
				(prop.XmlAlignment.Visibility & DrawPropertySegment.VisibilityFlags.Sta) == DrawPropertySegment.VisibilityFlags.Sta) {
				// The CgPoint Name flag is switched on only so the station labels show; the
				// caller's flags are restored afterwards.
				DrawPropertyPoint.VisibilityFlags visibility = prop.XmlCgPoint.Visibility;
				prop.XmlCgPoint.Visibility |= DrawPropertyPoint.VisibilityFlags.Name;
				foreach (XmlPVI pvi in _PviCollection) {
					cg.OfficialId = UnitConfig.DistanceUnit.ToString(pvi.Station);
					// Station is used as X and height as both Y and Z, matching how the profile is
					// plotted.
					cg.Geometry.Set(pvi.Station, pvi.Height, pvi.Height);					
					cg.Draw(g, prop);
					pts.Add(new sd.Point((int)prop.TransformX(pvi.Station), (int)prop.TransformY(pvi.Height)));
				}
				prop.XmlCgPoint.Visibility = visibility;
			} else {
				foreach (XmlPVI pvi in _PviCollection) {
					cg.Geometry.Set(pvi.Station, pvi.Height, pvi.Height);
					cg.Draw(g, prop);
					pts.Add(new sd.Point((int)prop.TransformX(pvi.Station), (int)prop.TransformY(pvi.Height)));
				}
			}

			// GetGeometry rebuilds the polyline here, which runs the enumerator again.
			Polyline pl = (Polyline)this.GetGeometry();
			foreach (ISegment geo in  pl) {
				Draw(g, prop, geo);
			}
			// DrawLines needs at least two points, so the polygon is drawn only with two or more
			// PVIs.
			if (pts.Count > 1) {
				g.DrawLines(sd.Pens.DarkRed, pts.ToArray());
			}
			if (prop.XmlAlignment.Visibility != DrawPropertySegment.VisibilityFlags.None &&
				(prop.XmlAlignment.Visibility & DrawPropertySegment.VisibilityFlags.Name
					) == DrawPropertySegment.VisibilityFlags.Name) {
				int x = (int)prop.TransformX(pl.PointStart.X);
				int y = (int)prop.TransformY(pl.PointStart.Y);
				sd.StringFormat sf = new sd.StringFormat();
				sf.Alignment = sd.StringAlignment.Far;
				g.DrawString(Name, prop.Font, sd.Brushes.Black, x + 5, y + 5, sf);
			}
			// The pen colour is swapped to the colour of GetPen(-2) for the highlight and put back
			// afterwards, so later drawing is unaffected.
			if (_Selected != null) {
				sd.Color C = prop.Pen.Color;
				// Wiping slope.
				prop.Pen.Color = prop.GetPen(-2).Color;
				Draw(g, prop, _Selected);
				prop.Pen.Color = C;
			}
		}

		/// <summary>
		/// Rebuilt on every call because the field is cleared first. Each enumerated Segment is
		/// paired with the next one, and the piece between them follows the earlier segment's kind:
		/// a straight gives a Line, a parabolic segment gives a Parabola with its in and out
		/// slopes, a circular one gives a CircularArc, and an End gives nothing.
		/// </summary>
		public override ZENLARIX.Geometry.IGeometry GetGeometry() {
			m_Geometry = null;
			if (m_Geometry == null) {
				Polyline polyline = new Polyline();
				Segment prev = null;
				foreach (Segment segment in this) {
					if (prev != null) {
						ISegment geo = null;
						switch (prev.SegmentType) {
							case Segment.Kind.Straight:
								geo = new Line(new Point3D(prev.Chainage, prev.Height), new Point3D(segment.Chainage, segment.Height));
								break;
							case Segment.Kind.Parabolic:
								geo = new Parabola(new Point3D(prev.Chainage, prev.Height), new Point3D(segment.Chainage, segment.Height), prev.Slope, prev.SlopeOut);
								break;
							case Segment.Kind.Circular:
								double alpha = ComputeAlpha(prev.Slope, prev.SlopeOut, prev.Radius);
								// The third argument is sign(R)·tan(alpha/4), where alpha is the
								// deflection between the grades. For example, grades 0.02 and
								// -0.02 give alpha ≈ 0.04 rad, so a negative radius yields about
								// -0.01.
								CircularArc arc = new CircularArc(new Point3D(prev.Chainage, prev.Height), new Point3D(segment.Chainage, segment.Height), Math.Sign(prev.Radius) * Math.Tan(alpha / 4d));
								arc.RadiusPvi = prev.Radius;
								geo = arc;
								break;
							case Segment.Kind.End:
								break;
						}
						if (geo != null) {
							polyline.Add(geo);
						}
					}
					prev = segment;
				}
				if (prev != null && prev.SegmentType == Segment.Kind.Straight) {
					ISegment last = prev.GetGeometry();
					if (last != null) {
						polyline.Add(last);
					}
				}
				if (polyline.Count == 0 && PviCollection.Count == 1) {
					polyline.Add(new Line(new Point3D(PviCollection[0].Station, PviCollection[0].Height), new Point3D(PviCollection[0].Station + 0.001, PviCollection[0].Height)));
				}
				m_Geometry = polyline;
			}
			return m_Geometry;
		}

		/// <summary>
		/// Dispatches on geometry type. Lines and arcs are wrapped in temporary XmlLine and
		/// XmlCurve objects that draw themselves, and any other type is ignored.
		/// </summary>
		public static void Draw(sd.Graphics g, XmlDrawProperties prop, ISegment segment) {
			if (segment == null) return;
			switch (segment.GeometryType) {
				case ZENLARIX.Geometry.GeometryType.Line:
					XmlLine l = new XmlLine();
					l.Geometry = (Line)segment;
					l.Draw(g, prop);
					break;
				case ZENLARIX.Geometry.GeometryType.Parabola:
					Parabola p = (Parabola)segment;
					// Vertical pixels per drawing unit, measured over one Parameter of height;
					// XmlCurve.CalcDivisions combines it with the parameter and the length to
					// choose the number of sampled pieces.
					double pix = (prop.TransformY (p.PointStart.Y + p.Parameter) - prop.TransformY (p.PointStart.Y)) / p.Parameter;
					int divs = XmlCurve.CalcDivisions (pix, p.Parameter, p.Length);
					// Two or fewer pieces are drawn as a straight chord between the ends.
					if (divs <= 2) {
						XmlLine xl = new XmlLine();
						xl.Geometry.PointStart = p.PointStart;
						xl.Geometry.PointEnd = p.PointEnd;
						xl.Draw (g,prop);
						break;
					}
						
					// Builds divs+1 points: the exact end points plus divs-1 interior samples
					// spaced Length/divs apart, joined by a DrawCurve spline.
					sd.Point[] pts = new sd.Point[divs + 1];
					pts[0].X = (int)prop.TransformX(p.PointStart.X);
					pts[0].Y = (int)prop.TransformY(p.PointStart.Y);
					double inc = p.Length / divs;
					double along = 0d;
					for (int i = 1; i < divs; i++) {
						along += inc;
						Point3D pt = p.ComputePointAlong(along);
						pts[i].X = (int)prop.TransformX(pt.X);
						pts[i].Y = (int)prop.TransformY(pt.Y);
					}
					pts[divs].X = (int)prop.TransformX(p.PointEnd.X);
					pts[divs].Y = (int)prop.TransformY(p.PointEnd.Y);
					g.DrawCurve(prop.Pen ,pts);
					break;
				case ZENLARIX.Geometry.GeometryType.CircularArc:
					XmlCurve c = new XmlCurve();
					c.Geometry = (CircularArc)segment;
					c.Draw(g, prop);
					break;
			}
		}
		#endregion

		#region Instance members

		private List<XmlPVI> _PviCollection = null;
		/// <summary>
		/// Wraps the internal list without copying it, so adding or removing through the returned
		/// Collection changes this alignment. A new wrapper is made on each call.
		/// </summary>
		public Collection<XmlPVI> PviCollection {
			get {
				return new Collection<XmlPVI>(_PviCollection);
			}
		}

		// Wiping slope.
		private ISegment _Selected = null;
		/// <summary>
		/// Write-only. When set, Draw paints this segment again in the highlight colour; null turns
		/// the highlight off.
		/// </summary>
		public ISegment Selected {
			set {
				_Selected = value;
			}
		}

		/// <summary>
		/// Pending straight built by GetEnumerator. It starts at a PVI or a curve end with a NaN
		/// length, and that length is set once the next curve start or PVI is known.
		/// </summary>
		private Segment _LastPVI = null;

		/// <summary>
		/// Returns NaN when there are no PVIs, and clamps chainages outside the PVI range to the
		/// first or last PVI height. Otherwise it picks the last enumerated segment that starts at
		/// or before the chainage and evaluates it from the grade-line height, Height + dx·Slope.
		/// </summary>
		public double GetHeightAtChainage(double chainage) {
			if (_PviCollection.Count == 0) return double.NaN;
			if (chainage - this._PviCollection[0].Station <= 0d) return _PviCollection[0].Height;
			if (chainage - this._PviCollection[this._PviCollection.Count - 1].Station >= 0d) return this._PviCollection[this._PviCollection.Count - 1].Height;
			Segment segment = null;
			foreach (Segment pviSegment in this) {
				if (pviSegment.Chainage > chainage) break;
				segment = pviSegment;
			}
			
			double height = double.NaN;

			// along the grade segment
			double dx = chainage - segment.Chainage;
			double dy = segment.Height + dx * segment.Slope;
			switch (segment.SegmentType) {
				case Segment.Kind.Straight:
					height = dy;
					break;

				case Segment.Kind.Parabolic:
					// Parabolic offset dx²/(2K). For a curve from grade -0.02 to 0.02 over a
					// length of 100, K = 2500, so 50 into the curve the height is the start height
					// minus 1 plus 0.5.
					double dypara = (dx * dx / (segment.Parameter * 2));
					height = dy + dypara;
					break;

				case Segment.Kind.Circular:
					// The centre lies |R| from the curve start, perpendicular to the incoming
					// grade: below it for a negative R and above it for a positive R. The height
					// is taken on the matching branch of the circle.
					double alpha = Math.Atan(segment.Slope);
					double absalpha = Math.Abs (alpha);
					double absRadius = Math.Abs(segment.Radius);
					double xc = segment.Chainage;
					double yc = segment.Height;
					if (segment.Radius < 0) {
						xc = xc + Math.Sign(alpha) * absRadius * Math.Sin(absalpha);
						yc = yc - absRadius * Math.Cos(absalpha);
					} else {
						xc = xc - Math.Sign(alpha) * absRadius * Math.Sin(absalpha);
						yc = yc + absRadius * Math.Cos(absalpha);
					}
					double dxc = segment.Chainage + dx - xc;
					height = yc - (Math.Sign(segment.Radius) * Math.Sqrt ((segment.Radius * segment.Radius) - (dxc * dxc)));
					break;

				// End and unknown kinds leave the height NaN.
				case Segment.Kind.End:
					break;
				default:
					break;
			}

			return height;
		}

		/// <summary>
		/// Slides a prev/curr/next window over the PVIs, so only interior PVIs can add curves,
		/// while the first and last PVI only bound straights. Fewer than two PVIs yield nothing.
		/// Each yielded straight is the pending _LastPVI once its length is fixed, and the sequence
		/// ends with an End marker at the last PVI.
		/// </summary>
		public IEnumerator GetEnumerator() {
			XmlPVI prev = null;
			XmlPVI curr = null;
			XmlPVI next = null;
			if (this.PviCollection.Count >= 2) {
				foreach (XmlPVI pvi in this.PviCollection) {
					prev = curr;
					curr = next;
					next = pvi;
					if (curr == null) continue;
					if (prev == null) {
						// The first PVI opens the pending straight, using the grade towards the
						// second PVI.
						this._LastPVI = new Segment(curr.Station, curr.Height, double.NaN, ComputeSlope(curr, next));
						continue;
					}
					XmlParaCurve parapvi = curr as XmlParaCurve;
					if (parapvi != null) {
						double grd_before_curve = ComputeSlope(prev, curr);
						double grd_after_curve = ComputeSlope(curr, next);
						// A symmetric curve starts L/2 before the PVI on the incoming grade and
						// ends L/2 after it on the outgoing grade, with K = L/(gOut - gIn). For a
						// PVI at 200 with height 10, L = 100 and grades 0.02 and -0.02, it starts
						// at 150 with height 9, ends at 250 with height 9, and K = -2500.
						double chain_before_curve = parapvi.Station - parapvi.Length * 0.5;
						double height_before_curve = parapvi.Height - parapvi.Length * (0.5 * grd_before_curve);
						double para = parapvi.Length / (grd_after_curve - grd_before_curve);

						// Setting last length to rest of transition.
						double rest_transition = chain_before_curve - this._LastPVI.Chainage;
						// A gap of 0.001 or less is not emitted; instead the curve start snaps to
						// the pending straight's chainage, while its height stays as computed.
						if (Math.Abs (rest_transition) > 0.001) {
							this._LastPVI.Length = rest_transition;
							yield return this._LastPVI;
						} else {
							chain_before_curve = this._LastPVI.Chainage;
						}

						yield return new Segment(chain_before_curve, height_before_curve, parapvi.Length, grd_before_curve, grd_after_curve, double.NaN, para);

						double chain_after_curve = parapvi.Station + parapvi.Length * 0.5;
						double height_after_curve = parapvi.Height + parapvi.Length * 0.5 * grd_after_curve;
						this._LastPVI = new Segment(chain_after_curve, height_after_curve, double.NaN, grd_after_curve);
						continue;
					}

					XmlUnsymParaCurve upvi = curr as XmlUnsymParaCurve;
					if (upvi != null) {
						double grd_before_curve = ComputeSlope(prev, curr);
						double grd_after_curve = ComputeSlope(curr, next);

						// The grade at the PVI (grdCf) is the slope between the midpoints of the
						// in and out tangents. The curve is then split into two parabolas that
						// meet at the PVI station, one LengthIn before it and one LengthOut after
						// it.
						XmlPVI pviIn = new XmlPVI();
						pviIn.Station = upvi.Station - upvi.LengthIn * 0.5;
						pviIn.Height = upvi.Height - upvi.LengthIn * 0.5 * grd_before_curve;
						XmlPVI pviOut = new XmlPVI();
						pviOut.Station = upvi.Station + upvi.LengthOut * 0.5;
						pviOut.Height = upvi.Height + upvi.LengthOut * 0.5 * grd_after_curve;
						double grdCf = ComputeSlope(pviIn, pviOut);
						double chain_before_curve = upvi.Station - upvi.LengthIn;
						double height_before_curve = upvi.Height - upvi.LengthIn * grd_before_curve;
						double para = upvi.LengthIn / (grdCf - grd_before_curve);
						// Setting last length to rest of transition.
						double rest_transition = chain_before_curve - this._LastPVI.Chainage;
						if (Math.Abs (rest_transition) > 0.001) {
							this._LastPVI.Length = rest_transition;
							yield return this._LastPVI;
						} else {
							chain_before_curve = this._LastPVI.Chainage;
						}

						yield return new Segment(chain_before_curve, height_before_curve, upvi.LengthIn, grd_before_curve, grdCf, double.NaN, para);

						double chain_at_pvi = upvi.Station;
						// Height at the end of the first parabola: the start height plus
						// LengthIn·gIn cancels back to the PVI height, leaving the PVI height plus
						// LengthIn²/(2K).
						double height_at_pvi = upvi.Height + upvi.LengthIn * upvi.LengthIn / (para * 2d);
						double paraOut = upvi.LengthOut / (grd_after_curve - grdCf);
						yield return new Segment(chain_at_pvi, height_at_pvi, upvi.LengthOut, grdCf, grd_after_curve, double.NaN, paraOut);

						double chain_after_curve = upvi.Station + upvi.LengthOut;
						double height_after_curve = upvi.Height + upvi.LengthOut * grd_after_curve;
						this._LastPVI = new Segment(chain_after_curve, height_after_curve, double.NaN, grd_after_curve);
						continue;
					}

					XmlCircCurve cpvi = curr as XmlCircCurve;
					if (cpvi != null) {
						double grd_before_curve = ComputeSlope(prev, curr);
						double grd_after_curve = ComputeSlope(curr, next);
						// finding angle
						double alpha = ComputeAlpha(grd_before_curve, grd_after_curve, cpvi.Radius);
						// compute arc length
						double arc = Math.Abs (cpvi.Radius * Math.Tan (alpha/2));

						double tangentInLenght = arc * Math.Cos (Math.Atan(grd_before_curve));
						double tangentOutLenght = arc * Math.Cos (Math.Atan(grd_after_curve));
						double chain_before_curve = cpvi.Station - tangentInLenght;
						double height_before_curve = cpvi.Height - tangentInLenght * grd_before_curve;

						// Setting last length to rest of transition.
						double rest_transition = Math.Round (chain_before_curve - this._LastPVI.Chainage, 5);
						if (Math.Abs (rest_transition) > 0.001) {
							this._LastPVI.Length = rest_transition;
							yield return this._LastPVI;
						} else {
							chain_before_curve = this._LastPVI.Chainage;
						}

						// The radius is negative where the grade falls across the curve and
						// positive where it rises. The Segment stores the tangent length as its
						// Length.
						double rStr = (grd_after_curve - grd_before_curve) < 0 ? -1d : 1d;
						rStr = rStr * Math.Abs (cpvi.Radius);

						yield return new Segment(chain_before_curve, height_before_curve, arc, grd_before_curve, grd_after_curve, rStr, double.NaN);

						double chain_after_curve = cpvi.Station + tangentOutLenght;
						double height_after_curve = cpvi.Height + tangentOutLenght * grd_after_curve;
						this._LastPVI = new Segment(chain_after_curve, height_after_curve, double.NaN, grd_after_curve);
						continue;
					}

					// At a plain PVI the pending straight is emitted up to that PVI only if it is
					// more than 0.001 long; otherwise it is replaced without being emitted.
					double straight_transition = Math.Round (curr.Station - this._LastPVI.Chainage, 5);
					if (straight_transition > 0.001) {
						this._LastPVI.Length = straight_transition;
						yield return this._LastPVI;
						this._LastPVI = new Segment(curr.Station, curr.Height, double.NaN, ComputeSlope(curr, next));
						continue;
					}

					this._LastPVI = new Segment(curr.Station, curr.Height, double.NaN, ComputeSlope(curr, next));
				}
				prev = curr;
				curr = next;
				next = null;
				// After the loop, curr is the last PVI. The pending straight is closed there and
				// followed by an End marker whose Length is double.Epsilon; a pending straight of
				// zero length is dropped.
				this._LastPVI.Length = curr.Station - this._LastPVI.Chainage;
				if (Geometry.MyMath.Equal (this._LastPVI.Length, 0d, 3)) {
					yield return new Segment(curr.Station, curr.Height, double.Epsilon, this._LastPVI.Slope);
				} else {
					yield return this._LastPVI;
					yield return new Segment(curr.Station, curr.Height, double.Epsilon, this._LastPVI.Slope);
				}
			}
			yield break;
		}

		/// <summary>
		/// Grade as rise over run: (100, 10) to (200, 12) gives 0.02. A zero or negative run yields
		/// 0.
		/// </summary>
		public static double ComputeSlope(XmlPVI startPvi, XmlPVI endPvi) {
			double d = endPvi.Station - startPvi.Station;
			if (d > 0.0) {
				return (endPvi.Height - startPvi.Height) / d;
			}
			return 0.0;
		}

		/// <summary>
		/// Angle between the inclinations of the two grades; values above π are replaced by 2π
		/// minus the value.
		/// </summary>
		public static double ComputeAlpha(double slopeIn, double slopeOut, double radius) {
			double alpha = Geometry.MyMath.AngleDiference(Math.Atan(slopeIn), Math.Atan(slopeOut));
			if (alpha > Math.PI) alpha = (2 * Math.PI) - alpha;
			return alpha;
		}
		#endregion

		#region Nested classes
		/// <summary>
		/// Used to retrive parameters (kind, slope, radius, parameter) of PVI for geometry computations.
		/// This has no representation in xml.
		/// Created from XmlPVI.
		/// </summary>
		public class Segment {

			#region Parameters

			private double _Chainage;
			public double Chainage {
				get { return _Chainage; }
			}

			private double _Height;
			public double Height {
				get { return _Height; }
			}

			/// <summary>
			/// Settable because the enumerator fixes a pending straight's length after the segment
			/// is created.
			/// </summary>
			private double _Length;
			public double Length {
				get { return _Length; }
				set { _Length = value; }
			}

			private double _Radius;
			/// <summary>
			/// Curve Radius
			/// </summary>
			public double Radius {
				get { return _Radius; }
			}

			private double _Parameter;
			/// <summary>
			/// Curve Parameter (Kv) [Also known as K or Tangent Modulus]
			/// </summary>
			public double Parameter {
				get { return _Parameter; }
				set { _Parameter = value; }
			}

			private double _Slope;
			public double Slope {
				get { return _Slope; }
			}

			private double _SlopeOut;
			public double SlopeOut {
				get { return _SlopeOut; }
			}

			public enum Kind {
				Unknown,
				Straight,
				Parabolic,
				Circular,
				End
			}

			/// <summary>
			/// The kind follows from which fields are NaN. A Length equal to double.Epsilon marks
			/// End. NaN Parameter and NaN Radius mean Straight, NaN Radius alone means Parabolic,
			/// NaN Parameter alone means Circular, and both set gives Unknown.
			/// </summary>
			public Kind SegmentType {
				get {
					if (this._Length == double.Epsilon) return Kind.End;
					if (double.IsNaN(this._Parameter) && double.IsNaN(this._Radius))
						return Kind.Straight;
					if (double.IsNaN(this._Radius))
						return Kind.Parabolic;
					if (double.IsNaN(this._Parameter))
						return Kind.Circular;
					return Kind.Unknown;
				}
			}
			#endregion

			#region Constructors
			/// <summary>
			/// Straight constructor: SlopeOut equals Slope, and both curve fields are NaN.
			/// </summary>
			public Segment(double station, double height, double length, double slope) {
				this._Chainage = station;
				this._Height = height;
				this._Length = length;
				this._Slope = slope;
				this._SlopeOut = slope;
				this._Radius = double.NaN;
				this._Parameter = double.NaN;
			}

			public Segment(double station, double height, double length, double slope, double slopeOut, double radius, double parameter) :
				this(station, height, length, slope) {
				this._Radius = radius;
				this._Parameter = parameter;
				this._SlopeOut = slopeOut;
			}
			#endregion

			#region Public methods

			/// <summary>
			/// Only straights produce geometry: a Line running Length along Slope from the start. A
			/// NaN Length, as on a pending straight, gives NaN end coordinates. Every other kind
			/// returns null.
			/// </summary>
			public ISegment GetGeometry() {
				ISegment geometry = null;
				switch (this.SegmentType) {
					case Kind.Straight:
						geometry = new Line(new Point3D(_Chainage,_Height), new Point3D(_Chainage + _Length, _Height + (_Length * _Slope)));
						break;
					case Kind.Parabolic:
						break;
					default:
						break;
				}
				return geometry;
			}
			#endregion
			/// <summary>
			/// Prints the stored values for text output; SlopeOut is not included.
			/// </summary>
			public override string ToString()
			{
				return string.Format (" Station: {0} Elevation: {1} Length: {2} Slope: {3} Kv: {4} R: {5}",
				                      _Chainage,_Height,_Length,_Slope,_Parameter,_Radius);
			}
		}
		#endregion
	}
}
