/*
 * Models one tunnel profile segment in three kinds: a straight line, a circular arc given by two
 * endpoints and a signed radius, and an end marker that carries only a start point. The abstract
 * base stores the points, type and radius. It also supplies the default length and the X/Y
 * shortcuts to the start point, while subclasses override what differs. An arc keeps its center
 * derived: changing its radius or start X/Y, or its end point when the radius is nonzero,
 * recomputes CenterPoint. The center becomes NaN when no circle fits, and drawing and bounds check
 * for that. Each kind renders itself in world coordinates and converts to its XML counterpart.
 */
using System;
using System.Drawing;
using System.Collections.Generic;


using ZENLARIX.Geometry;
using ZENLARIX.Forms;

using TunnelEditor.Xml;
using static TunnelEditor.Xml.Types;

namespace TunnelEditor
{
    public abstract class Segment : ISegmentRowBinging, ICanvasItem, ICloneable
    {
        /// <summary>
        /// Tag for the concrete class; each subclass constructor sets it, and the base copy
        /// constructor does not copy it.
        /// </summary>
        public enum SegmentTypes { Line, Curve, End };

        private Point3D _StartPoint = null;
        private Point3D _EndPoint = null;
        private Point3D _CenterPoint = null;
        private SegmentTypes _SegmentType;
        private double _Radius = 0.0;

        public abstract object Clone();
        public abstract XmlSegment ToXmlSegment();
        public abstract RectangleF BoundingBox();
        public abstract void Draw(Graphics g, Canvas canvas);

        /// <summary>
        /// Every point starts as a fresh Point3D, so a new segment has non-null points for the X/Y
        /// shortcuts and drawing to read.
        /// </summary>
        protected Segment()
        {
            _StartPoint = new Point3D();
            _EndPoint = new Point3D();
            _CenterPoint = new Point3D();
            _Radius = 0.0;
        }

        public Segment(Segment other)
        {
            // Assigns the other segment's Point3D objects, not copies, so old and new segment
            // share them. The virtual setters run, so a CurveSegment recomputes its center when
            // Radius is assigned last.
            this.StartPoint = other.StartPoint;
            this.EndPoint = other.EndPoint;
            this.CenterPoint = other.CenterPoint;
            this.Radius = other.Radius;
        }

        #region Implement ISegmentRowBinging

        public virtual Point3D StartPoint
        {
            get { return _StartPoint; }
            set { _StartPoint = value; }
        }
        public virtual Point3D EndPoint
        {
            get { return _EndPoint; }
            set { _EndPoint = value; }
        }
        public virtual Point3D CenterPoint
        {
            get { return _CenterPoint; }
            set { _CenterPoint = value; }
        }

        public double CenterX { get { return CenterPoint.X; } }
        public double CenterY { get { return CenterPoint.Y; } }

        /// <summary>
        /// X and Y edit the start point in place rather than replacing it, so any holder of that
        /// same Point3D sees the change.
        /// </summary>
        public virtual double X
        {
            get { return StartPoint.X; }
            set { StartPoint.X = value; }
        }
        public virtual double Y
        {
            get { return StartPoint.Y; }
            set { StartPoint.Y = value; }
        }

        public virtual SegmentTypes SegmentType
        {
            get { return _SegmentType; }
            set { _SegmentType = value; }
        }
        public virtual double Radius
        {
            get { return _Radius; }
            set { _Radius = value; }
        }
        /// <summary>
        /// Straight start-to-end distance; CurveSegment and EndSegment override it.
        /// </summary>
        public virtual double Length { get { return StartPoint.ClosestDistance(EndPoint, true); } }

        #endregion

        public override string ToString() { return StartPoint.ToString() + " -> " + EndPoint.ToString(); }

        #region Helper

        /// <summary>
        /// Projects to the drawing plane by dropping Z and narrowing to float; an empty point
        /// yields (0,0).
        /// </summary>
        public static PointF ConvertToPointF(Point3D point3D)
        {
            PointF p= default(PointF);
            if (!point3D.IsEmpty)
            {
                p.X = (float)point3D.X;
                p.Y = (float)point3D.Y;
            }

            return p;
        }


        #endregion
    }
    
    public class LineSegment : Segment
    {
        public LineSegment()
        {
            SegmentType = SegmentTypes.Line; 
        }
        public LineSegment(Segment other) : base(other) 
        {
            SegmentType = SegmentTypes.Line; 
        }

        /// <summary>
        /// ICloneable
        /// </summary>
        public override object Clone()
        {
            // Deep copy: each point is cloned so the clone can be edited independently, and the
            // type comes from the default constructor.
            return new LineSegment()
            {
                StartPoint = (Point3D)this.StartPoint.Clone(),
                EndPoint = (Point3D)this.EndPoint.Clone(),
                CenterPoint = (Point3D)this.CenterPoint.Clone(),
                Radius = this.Radius
            };
        }
        /// <summary>
        /// ICanvasItem
        /// </summary>
        public override RectangleF BoundingBox() 
        { 
            return Canvas.BoundingBox(new List<PointF>(2)
		    {
                ConvertToPointF(StartPoint),
                ConvertToPointF(EndPoint),
            });

        }
        public override void Draw(Graphics g, Canvas canvas) 
        {
            PointF[] ps = new PointF[]{ ConvertToPointF(StartPoint), ConvertToPointF(EndPoint) };
            g.DrawLine(canvas.ItemsPen, ps[0], ps[1]);
        }

        public override XmlSegment ToXmlSegment()
        {
            // The XML object receives the same Point3D instances, not copies.
            XmlSegment xmlSeg = new Xml.Line();
            xmlSeg.StartPoint = this.StartPoint;
            xmlSeg.EndPoint = this.EndPoint;

            return xmlSeg;
        }
    }
    public class CurveSegment : Segment
    {
        public override Point3D EndPoint
        {
            get { return base.EndPoint; }
            set 
            { 
                base.EndPoint = value;
                // Skipped when the radius is zero, including a NaN radius, which the getter reads
                // as 0.
                if ( Radius != 0 ) ComputeCenterPoint();
            }
        }

        public override double X
        {
            get { return base.X; }
            set
            {
                base.X = value;
                // Only a start coordinate changed, so the center is derived again; with a zero
                // radius this clears it to NaN.
                ComputeCenterPoint();
            }
        }

        public override double Y
        {
            get { return base.Y; }
            set
            {
                base.Y = value;
                ComputeCenterPoint();
            }
        }

        public override double Radius
        {
            get
            {
                // A NaN radius, as copied from an EndSegment, reads as 0, which the rest of the
                // class treats as no arc.
                if (double.IsNaN(base.Radius)) return 0.0;
                return base.Radius;
            }
            set
            {
                base.Radius = value;
                ComputeCenterPoint();
            }
        }

        /// <summary>
        /// Arc length is central angle times radius, made absolute because the radius is signed.
        /// Example: chord 2 and radius -2 give angle 2·asin(0.5) = π/3, so the length is 2π/3 ≈
        /// 2.09.
        /// </summary>
        public override double Length { get { return Math.Abs(ComputeCenterAngle() * Radius); } }

        public CurveSegment() 
        {
            SegmentType = SegmentTypes.Curve; 
        }
        public CurveSegment(Segment other) : base(other) 
        {
            SegmentType = SegmentTypes.Curve; 
        }

        /// <summary>
        /// ICloneable
        /// </summary>
        public override object Clone()
        {
            // Radius is set last so its setter recomputes the clone's center from the cloned
            // endpoints, overwriting the copied center values.
            return new CurveSegment()
            {
                StartPoint = (Point3D)this.StartPoint.Clone(),
                EndPoint = (Point3D)this.EndPoint.Clone(),
                CenterPoint = (Point3D)this.CenterPoint.Clone(),
                Radius = this.Radius
            };
        }

        /// <summary>
        /// ICanvasItem
        /// </summary>
        public override RectangleF BoundingBox()
        {
            List<PointF> ps = new List<PointF>(2);
            ps.Add(ConvertToPointF(StartPoint));
            ps.Add(ConvertToPointF(EndPoint));
            
            // Without a center, only the endpoints bound the arc. With one, the circle's extreme
            // top, bottom, left or right point is added when the endpoints lie on opposite sides
            // of the center's vertical or horizontal axis.
            if (!double.IsNaN(CenterPoint.X))
            {
                float radius = (float)Math.Abs(Radius);
                // Math.Sign(0) is 0, so a coordinate exactly level with the center counts as the
                // non-negative side.
                bool xn1stZero = Math.Sign(StartPoint.X - CenterPoint.X) < 0;
                bool yn1stZero = Math.Sign(StartPoint.Y - CenterPoint.Y) < 0;
                bool xn2ndZero = Math.Sign(EndPoint.X - CenterPoint.X) < 0;
                bool yn2ndZero = Math.Sign(EndPoint.Y - CenterPoint.Y) < 0;
                if (xn1stZero != xn2ndZero)
                {
                    PointF p = ConvertToPointF(CenterPoint);
                    // The differing signs guarantee the endpoints' X values differ, so this
                    // division is defined. The chord's Y at the center's X picks the circle's
                    // extreme point on the same side of the center as the chord. Example: center
                    // (0,0), r 1, start (-0.6,-0.8) and end (0.6,-0.8) give yChord -0.8, so (0,-1)
                    // is added.
                    double yChord = StartPoint.Y + (CenterPoint.X - StartPoint.X) / (EndPoint.X - StartPoint.X) * (EndPoint.Y - StartPoint.Y);
                    if (yChord < CenterPoint.Y) p.Y += -1.0f * radius;
                    else p.Y += radius;
                    ps.Add(p);
                }
                if (yn1stZero != yn2ndZero)
                {
                    PointF p = ConvertToPointF(CenterPoint);
                    // Same test on the horizontal axis: the chord's X at the center's Y picks the
                    // leftmost or rightmost circle point.
                    double xChord = StartPoint.X + (CenterPoint.Y - StartPoint.Y) / (EndPoint.Y - StartPoint.Y) * (EndPoint.X - StartPoint.X);
                    if (xChord < CenterPoint.X) p.X += -1.0f * radius;
                    else p.X += radius;
                    ps.Add(p);
                }
            }

            return Canvas.BoundingBox(ps);
        }
        
        public override void Draw(Graphics g, Canvas canvas)
        {
            // An arc with no valid center, from a zero radius or a chord longer than the diameter,
            // is not drawn.
            if (double.IsNaN(CenterPoint.X)) return;

            CircularArc arc = null;
            try
            {
                // Any exception from building the arc skips this segment, so it does not reach the
                // caller.
                arc = new CircularArc(this.StartPoint, this.EndPoint, this.CenterPoint, (ComputeRotation()== Clockwises.Clockwise)?true:false );
            }
            catch (Exception)
            {
                return;
            }

            // Element 0 of the world-to-device matrix serves as the scale that turns radius and
            // length into device units.
            int divs = CalcDivisions(canvas.MatrixWorld2Device.Elements[0], Radius, Length);

            // Two or fewer divisions means the arc is drawn as its straight chord.
            if (divs <= 2)
            {
                PointF[] ps = new PointF[] { ConvertToPointF(StartPoint), ConvertToPointF(EndPoint) };
                g.DrawLine(canvas.ItemsPen, ps[0], ps[1]);
            }
            else
            {
                // Builds divs+1 points: the exact endpoints plus divs-1 points spaced evenly along
                // the arc, passed to DrawCurve, which draws a smooth spline through them.
                PointF[] ps = new PointF[divs + 1];
                ps[0] = ConvertToPointF(StartPoint);

                double length = arc.Length / divs;
                double lengthAlong = 0.0;
                for (int i = 1; i < divs; i++)
                {
                    lengthAlong += length;
                    Point3D p = arc.ComputePointAlong(lengthAlong);
                    ps[i] = ConvertToPointF(p);
                }
                ps[divs] = ConvertToPointF(EndPoint);

                g.DrawCurve(canvas.ItemsPen, ps);
            }
        }

        public override XmlSegment ToXmlSegment()
        {
            // The center is refreshed first so the export matches the current endpoints and
            // radius.
            ComputeCenterPoint();
            Curve xmlSeg = new Curve();
            xmlSeg.StartPoint = this.StartPoint;
            xmlSeg.EndPoint = this.EndPoint;
            xmlSeg.CenterPoint = this.CenterPoint;
            xmlSeg.Rotation = ComputeRotation();

            return xmlSeg;
        }

        /// <summary>
        /// Chooses how many steps to draw so that each step's chord stays within 2 device units of
        /// the arc.
        /// </summary>
        public static int CalcDivisions(double scale, double radius, double length)
        {
            int divs = 2;

            if (scale != 0)
            {
                float r = (float)(Math.Abs(radius) * scale);
                float d = (float)(length * scale);
                // A chord whose sagitta is 2 units subtends angle 2·acos(1 − 2/r), and interval is
                // that step's arc length. Example: r 100 gives about 0.40 rad and interval ≈ 40,
                // so length 200 yields 2 + 4 = 6 divisions. For r below 1 the acos argument drops
                // under −1, giving NaN, and divs stays 2.
                double angle = 2.0 * Math.Acos(1.0f - 2.0f / r);
                double interval = r * angle;

                // Line divisions
                if ((interval > 0.0) && (interval < d)) divs = 2 + (int)(d / interval);
            }

            return divs;
        }

        /// <summary>
        /// Solves for the center at distance |Radius| from both endpoints. It uses p = Start −
        /// Center and D = End − Start: |p| = r and |p + D| = r give xp from yp, and yp = −dy/2 ±
        /// sqrt(r²/(1+A²) − dx²/4).
        /// </summary>
        private void ComputeCenterPoint()
        {
            if (Radius != 0.0)
            {
                double r = Math.Abs(Radius);
                double dx = EndPoint.X - StartPoint.X;
                double dy = EndPoint.Y - StartPoint.Y;

                // A near-vertical chord gets a tiny positive dx so the slope A and the divisions
                // by dx stay finite.
                if (Math.Abs(dx) < 1e-5) dx = 1e-5;

                double A = dy / dx;
                double k = -dx * dx / 4 + r * r / (1.0 + A * A);
                // k below zero means the chord is longer than the diameter; no circle fits, so the
                // center is marked NaN.
                if (k < 0.0)
                {
                    CenterPoint.Set(double.NaN, double.NaN);
                    return;
                }
                double d = Math.Sqrt(k);
                double yp1 = -dy / 2.0 + d;
                double yp2 = -dy / 2.0 - d;
                double xp1 = -(dx * dx + dy * dy + 2.0 * yp1 * dy) / 2.0 / dx;
                double xp2 = -(dx * dx + dy * dy + 2.0 * yp2 * dy) / 2.0 / dx;
                double xc1 = StartPoint.X - xp1;
                double yc1 = StartPoint.Y - yp1;
                double xc2 = StartPoint.X - xp2;
                double yc2 = StartPoint.Y - yp2;

                var line = new ZENLARIX.Geometry.Line(StartPoint, EndPoint);

                // The two candidates mirror each other across the chord, and the side of the
                // start-to-end line must match the sign of Radius. Example: start (0,0), end (2,0)
                // and r √2 give candidates (1,−1) and (1,1).
                CenterPoint.Set(xc1, yc1);
                if (line.PointPosition(CenterPoint) != Math.Sign(Radius))
                {
                    CenterPoint.Set(xc2, yc2);
                }
            }
            else if (CenterPoint != null)
            {
                // With a zero radius there is no circle, so the center is cleared to NaN, which
                // Draw and BoundingBox test for.
                CenterPoint.Set(double.NaN, double.NaN);
            }
        }
        private Clockwises ComputeRotation()
        {
            // A positive radius maps to Clockwise; zero or negative gives CounterClockwse.
            if (Radius > 0.0) return Clockwises.Clockwise;
            return Clockwises.CounterClockwse;
        }
        private double ComputeCenterAngle()
        {
            if (Radius != 0)
            {
                // Half the chord over |radius| is the sine of half the central angle; a chord
                // longer than the diameter puts this above 1, and Math.Asin then returns NaN.
                double middleLine = StartPoint.ClosestDistance(EndPoint, true) * 0.5;
                return Math.Asin(middleLine / Math.Abs(Radius)) * 2.0;
            }

            return 0.0;
        }

    }
    public class EndSegment : Segment
    {
        /// <summary>
        /// An end marker has no extent: Length and Radius read as NaN, though the setter still
        /// stores the value in the base.
        /// </summary>
        public override double Length { get { return double.NaN; } }
        public override double Radius
        {
            get
            {
                return double.NaN;
            }
            set
            {
                base.Radius = value;
            }
        }
        public EndSegment() { SegmentType = SegmentTypes.End; }
        public EndSegment(Segment other) : base(other) 
        { 
            SegmentType = SegmentTypes.End;
            this.StartPoint = other.StartPoint;
        }

        /// <summary>
        /// ICloneable
        /// </summary>
        public override object Clone()
        {
            // The clone keeps only the start point; end and center are fresh points from the
            // default constructor.
            return new EndSegment() { StartPoint = (Point3D)this.StartPoint.Clone() };
        }
        /// <summary>
        /// ICanvasItem
        /// </summary>
        public override RectangleF BoundingBox() { return new RectangleF(ConvertToPointF(StartPoint), new SizeF(0, 0)); }
        /// <summary>
        /// Nothing is drawn for an end marker, and its bounding box is the zero-size rectangle at
        /// the start point.
        /// </summary>
        public override void Draw(Graphics g, Canvas canvas) { }

        public override XmlSegment ToXmlSegment()
        {
            // Exports an empty Xml.Line with no points set.
            return new Xml.Line();
        }
    }
}
