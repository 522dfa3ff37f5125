/*
 * Wraps a replaceable Segment so editing code and XML serialization can keep one stable object
 * while the underlying geometry kind changes. Each setter writes through to the wrapped segment
 * and then calls OnSegmentChanged. That call reports to the owning SegmentCollection if one is
 * set. Reads go straight to the wrapped segment. Setting SegmentType to a different kind builds a
 * new LineSegment, CurveSegment or EndSegment from the current one and swaps it in, so this
 * object's identity survives the change. Drawing, bounds, text and XML export are passed through
 * unchanged.
 */
using System;
using System.Drawing;

using ZENLARIX.Geometry;
using ZENLARIX.Forms;

using TunnelEditor.Xml;
using static TunnelEditor.Xml.Types;

namespace TunnelEditor
{
    [Serializable]
    public class MutatableSegment : ISegmentRowBinging, ICanvasItem, ICloneable
    {
        /// <summary>
        /// Owning collection that is told about each edit; when it is null, edits are simply not
        /// reported.
        /// </summary>
        private SegmentCollection _Parent = null;

        /// <summary>
        /// Concrete geometry, replaced rather than altered when SegmentType changes, so a reference
        /// taken from the Segment property before a type change keeps pointing at the old object.
        /// </summary>
        private Segment _Segment = null;

        [System.Xml.Serialization.XmlIgnore]
        public SegmentCollection Parent { get { return _Parent; } set { _Parent = value; } }

        [System.Xml.Serialization.XmlIgnore]
        public Segment Segment { get { return _Segment; } }

        public MutatableSegment()
        {
            // A new instance is a zero-length line at the origin until it is edited or its type is
            // switched.
            _Segment = new LineSegment();
            _Segment.StartPoint.Set(0.0, 0.0);
            _Segment.EndPoint.Set(0.0, 0.0);
        }

        public MutatableSegment(Segment segment)
        {
            _Segment = segment;
        }

        public MutatableSegment(MutatableSegment other)
        {
            // Parent is shared so the copy reports to the same collection, while the geometry is
            // cloned so edits to the copy do not reach the source's points.
            _Parent = other.Parent;
            _Segment = (Segment)other.Segment.Clone();
        }

        #region Implement ISegmentRowBinging

        [System.Xml.Serialization.XmlElement("Start")]
        public Point3D StartPoint
        {
            get { return _Segment.StartPoint; }
            set
            {
                _Segment.StartPoint = value;
                // Notification comes only after the wrapped segment holds the new value, so the
                // collection sees the updated geometry.
                OnSegmentChanged();
            }
        }

        [System.Xml.Serialization.XmlElement("End")]
        public Point3D EndPoint
        {
            get { return _Segment.EndPoint; }
            set
            {
                _Segment.EndPoint = value;
                OnSegmentChanged();
            }
        }
        [System.Xml.Serialization.XmlElement("Center")]
        public Point3D CenterPoint
        {
            get { return _Segment.CenterPoint; }
            set
            {
                _Segment.CenterPoint = value;
                OnSegmentChanged();
            }
        }
        [System.Xml.Serialization.XmlAttribute("type")]
        public Segment.SegmentTypes SegmentType
        {
            get { return _Segment.SegmentType; }
            set
            {
                // Setting the same type is a no-op: no new object is built and no change is
                // reported.
                if (_Segment.SegmentType != value)
                {
                    switch (value)
                    {
                        // The subclass copy constructors take over the old points and radius, so
                        // switching a Line with radius 5 to Curve keeps both endpoints and
                        // computes a center from them during construction.
                        case Segment.SegmentTypes.Line: _Segment = new LineSegment(_Segment); break;
                        case Segment.SegmentTypes.Curve: _Segment = new CurveSegment(_Segment); break;
                        case Segment.SegmentTypes.End: _Segment = new EndSegment(_Segment); break;
                    }
                    OnSegmentChanged();
                }
            }
        }
        [System.Xml.Serialization.XmlAttribute("radius")]
        public double Radius
        {
            get { return _Segment.Radius; }
            set
            {
                _Segment.Radius = value;
                OnSegmentChanged();
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double Length { get { return _Segment.Length; } }

        [System.Xml.Serialization.XmlIgnore]
        public double X
        {
            get { return _Segment.X; }
            set
            {
                // For a CurveSegment this edits the start point in place and also recomputes the
                // arc's center.
                _Segment.X = value;
                OnSegmentChanged();
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double Y
        {
            get { return _Segment.Y; }
            set
            {
                _Segment.Y = value;
                OnSegmentChanged();
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public double CenterX { get { return _Segment.CenterX; } }
        [System.Xml.Serialization.XmlIgnore]
        public double CenterY { get { return _Segment.CenterY; } }

        public XmlSegment ToXmlSegment() { return _Segment.ToXmlSegment(); }

        #endregion

        /// <summary>
        /// ICloneable
        /// </summary>
        public object Clone() { return new MutatableSegment(this); }

        /// <summary>
        /// ICanvasItem
        /// </summary>
        public RectangleF BoundingBox() { return _Segment.BoundingBox(); }
        public void Draw(Graphics g, Canvas canvas) { _Segment.Draw(g, canvas); }

        public override string ToString() { return _Segment.ToString(); }

        private void OnSegmentChanged()
        {
            if ( Parent != null ) Parent.SegmentChanged(this);
        }
    }
}
