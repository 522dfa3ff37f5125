/*
 * Holds one rotation entry at a chainage: an angle in radians plus horizontal and vertical
 * offsets. The values round-trip through XmlSerializer attributes and through a property Feature
 * via FromXmlFeature and ToXmlFeature. Entries sort by chainage and clone through the copy
 * constructor. On a canvas an entry draws as a pair of arrowed axes, rotated and shifted by its
 * own values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.Forms;

using TunnelEditor.Xml;
using static TunnelEditor.Xml.Types;

namespace TunnelEditor
{
    [XmlRoot("Rotation")]
    public class Rotation : IComparable<Rotation>, ICloneable, ICanvasItem
    {
        private double _chainage;
        [XmlAttribute("chainage")]
        public double Chainage
        {
            get
            {
                return _chainage;
            }
            set
            {
                _chainage = value;
            }
        }

        /// <summary>
        /// Angle in radians; CreateDefaultSection converts it to degrees for drawing.
        /// </summary>
        private double _rotation;
        [XmlAttribute("rotation")]
        public double RotationValue
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
            }
        }

        private double _hzOffset;
        [XmlAttribute("offsetHz")]
        public double HzOffset
        {
            get
            {
                return _hzOffset;
            }
            set
            {
                _hzOffset = value;
            }
        }

        private double _vtOffset;
        [XmlAttribute("offsetVt")]
        public double VtOffset
        {
            get
            {
                return _vtOffset;
            }
            set
            {
                _vtOffset = value;
            }
        }

        public Rotation()
        {
        }

        /// <summary>
        /// Copies all four values; other must not be null.
        /// </summary>
        public Rotation(Rotation other)
        {
            Chainage = other.Chainage;
            RotationValue = other.RotationValue;
            HzOffset = other.HzOffset;
            VtOffset = other.VtOffset;
        }

        public void FromXmlFeature(Feature feature)
        {
            Property chainageProperty = feature.GetProperty(Xml.Types.Features.RotationProperties.staStart.ToString());

            // Property defines no equality operator, so this compares references with the shared
            // Property.Empty instance. Without a staStart property the object keeps its current
            // values and the other three properties are not read.
            if (chainageProperty != Property.Empty)
            {
                Chainage = System.Xml.XmlConvert.ToDouble(chainageProperty.Value);

                Property rotationProperty = feature.GetProperty(Xml.Types.Features.RotationProperties.Rotation.ToString());
                // Once staStart is found, the other three values are read with XmlConvert, which
                // expects the invariant XML number form (1.5, not 1,5).
                RotationValue = System.Xml.XmlConvert.ToDouble(rotationProperty.Value);

                Property hzOffsetProperty = feature.GetProperty(Xml.Types.Features.RotationProperties.RotateOffsetHz.ToString());
                HzOffset = System.Xml.XmlConvert.ToDouble(hzOffsetProperty.Value);

                Property vtOffsetProperty = feature.GetProperty(Xml.Types.Features.RotationProperties.RotateOffsetVt.ToString());
                VtOffset = System.Xml.XmlConvert.ToDouble(vtOffsetProperty.Value);
            }
        }

        public Feature ToXmlFeature()
        {
            // This feature name must match the one RotationTable.FromXmlFeature looks for, or
            // tables load without their rotations.
            Feature result = new Feature("RR Tunnel Rotation");

            result.PropertyCollection.Add(
                new Property(Xml.Types.Features.RotationProperties.staStart.ToString(), System.Xml.XmlConvert.ToString(Chainage)));

            result.PropertyCollection.Add(
                new Property(Xml.Types.Features.RotationProperties.Rotation.ToString(), System.Xml.XmlConvert.ToString(RotationValue)));

            result.PropertyCollection.Add(
                new Property(Xml.Types.Features.RotationProperties.RotateOffsetHz.ToString(), System.Xml.XmlConvert.ToString(HzOffset)));

            result.PropertyCollection.Add(
                new Property(Xml.Types.Features.RotationProperties.RotateOffsetVt.ToString(), System.Xml.XmlConvert.ToString(VtOffset)));

            return result;
        }

        #region IComparable<Rotation> Members

        /// <summary>
        /// Orders by chainage alone, so two entries at the same chainage compare as 0 whatever
        /// their angles.
        /// </summary>
        public int CompareTo(Rotation other)
        {
            return Chainage.CompareTo(other.Chainage);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new Rotation(this);
        }

        #endregion

        #region IComparable<Rotation> Members

        /// <summary>
        /// Calls made through the IComparable&lt;Rotation&gt; interface reach this method rather
        /// than the public one; both compare chainage the same way.
        /// </summary>
        int IComparable<Rotation>.CompareTo(Rotation other)
        {
            return Chainage.CompareTo(other.Chainage);
        }

        #endregion

        #region ICanvasItem Members

        /// <summary>
        /// Bounds of the transformed axes, so they follow both the offsets and the angle.
        /// </summary>
        public RectangleF BoundingBox()
        {
            return CreateDefaultSection().GetBounds();
        }

        public void Draw(Graphics g, Canvas canvas)
        {
            g.DrawPath(canvas.ItemsPen, CreateDefaultSection());
        }

        private GraphicsPath CreateDefaultSection()
        {
            GraphicsPath gfxPath = new GraphicsPath();

            Xml.Line xAxis = new Xml.Line();
            // Horizontal axis from -3.5 to 5, with two short strokes at (5,0) forming its
            // arrowhead.
            gfxPath.AddLine(new PointF(-3.5f, 0f), new PointF(5f, 0f));
            gfxPath.AddLine(new PointF(5f, 0f), new PointF(4.8f, +.2f));
            gfxPath.AddLine(new PointF(5f, 0f), new PointF(4.8f, -.2f));

            // StartFigure keeps the vertical axis from being joined to the end of the horizontal
            // one.
            gfxPath.StartFigure();

            // Vertical axis from -2 to 5, with its arrowhead at (0,5).
            gfxPath.AddLine(new PointF(0f, -2f), new PointF(0f, 5f));
            gfxPath.AddLine(new PointF(0f, 5f), new PointF(-.2f, 4.8f));
            gfxPath.AddLine(new PointF(0f, 5f), new PointF(.2f, 4.8f));

            Matrix transform = new Matrix();
            // Matrix.Translate and Rotate both prepend by default, so points are rotated about the
            // origin first and then shifted by the offsets; e.g. angle 0 and offsets (1,2) put the
            // horizontal arrowhead at (6,2).
            transform.Translate((float)_hzOffset, (float)_vtOffset);
            // The radian value is converted to degrees and its sign is flipped before the rotation
            // is applied.
            transform.Rotate(-(float)ZENLARIX.Units.RadToDeg(_rotation));

            gfxPath.Transform(transform);

            return gfxPath;
        }

        #endregion
    }
}
