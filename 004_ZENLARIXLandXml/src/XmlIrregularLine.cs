/*
 * Turns a LandXml IrregularLine element into a MultipointLine of points and writes it back out in
 * the same layout. Read collects the optional Start and End points and any PntList2D or PntList3D
 * text into the geometry, then places Start and End at the ends only when they differ from the
 * listed points. Write emits Start, End and one point list, choosing 2D or 3D from the first
 * point. Draw projects the points to screen space, and GetGeometry hands callers the live geometry
 * instance.
 */
using System;
using System.Xml;
using System.Text;
using System.Collections.Generic;

using ZENLARIX.Geometry;

namespace ZENLARIX.LandXml
{
    #region Class XmlIrregularLine

    /// <summary>
    /// Class that represents a line that is neither straight, nor curved,
    /// but rather, is irregular.
    /// </summary>
    public sealed class XmlIrregularLine : XmlSegment
    {
        #region Members

        #region Methods

        #region U-T-Ors

        public const string IrregularLineTag = "IrregularLine";
        public const string PntList2DTag = "PntList2D";
        public const string PntList3DTag = "PntList3D";

        #endregion

        #region Overridden methods

        /// <summary>
        /// The tag name for a Land Xml Irregular Line element is
        /// "IrregularLine".
        /// </summary>
        public override string Tag
        {
            get { return IrregularLineTag; }
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Casts the base geometry field, so anything stored in m_Geometry through another path
        /// must also be a MultipointLine or the getter throws.
        /// </summary>
        public MultipointLine Geometry
        {
            get { return (MultipointLine)m_Geometry; }
            set { m_Geometry = value; }
        }

        #endregion

        #endregion

        #region Constructors

        public XmlIrregularLine()
        {
            // Every constructor chains here or to the base copy, so Read can add points straight
            // into Geometry.List without a null check.
            m_Geometry = new MultipointLine();
        }

        public XmlIrregularLine(XmlReader oNode) : this()
        {
            Read(oNode);
        }

        public XmlIrregularLine(XmlIrregularLine other) : base(other)
        {
            // Clones the points so the copy and the source do not share or change each other's
            // geometry.
            if (other.Geometry != null)
                m_Geometry = (MultipointLine)other.Geometry.Clone();
        }

        #endregion

        #region Methods

        public override object Clone()
        {
            return new XmlIrregularLine(this);
        }

        public override void Read(XmlReader oNode)
        {
            base.Read(oNode);
            // A self-closing IrregularLine has no children to read, so the geometry stays empty.
            if (oNode.IsEmptyElement) return;

            Point3D start = null;
            Point3D end = null;

            // The irregular line may or may not have a start and an end element,
            // so we need to read until we reach the "</IrregularLine>" end element.
            while (oNode.Read() && oNode.Name != XmlIrregularLine.IrregularLineTag)
            {
                switch (oNode.Name)
                {
                    case StartTag:
                        start = XmlUtils.GetPoint(oNode);
                        break;

                    case EndTag:
                        end = XmlUtils.GetPoint(oNode);
                        break;

                    case PntList2DTag:
                        // An empty list reads no points and leaves the reader on its own tag.
                        string text2D = XmlUtils.ReadText(oNode);
                        // A null text means nothing was parsed, so the extra Read below is skipped
                        // as well.
                        if (text2D == null) break;
                        XmlUtils.GetPointCollection2D((Point3DCollection)Geometry.List, text2D);
                        // Moves one node on before the loop's own Read, after the list text has
                        // been parsed.
                        oNode.Read();
                        break;

                    case PntList3DTag:
                        string text3D = XmlUtils.ReadText(oNode);
                        if (text3D == null) break;
                        XmlUtils.GetPointCollection3D((Point3DCollection)Geometry.List, text3D);
                        oNode.Read();
                        break;
                }
            }

            if (Geometry.List.Count > 0)
            {
                // the start and end points may be clones of the first and last points in
                // the "<PntList2D>" set or may be unique -- only add them if they are unique...
                if (null != start && !start.Equals(Geometry[0]))
                {
                    // The start point is added before the first point, so its distance to that
                    // point is added to the length by hand, while the end point goes through
                    // Geometry.Add instead.
                    Geometry.Length += start.ClosestDistance(Geometry[0], true);
                    Geometry.List.Insert(0, start);
                }

                if (null != end && !end.Equals(Geometry.List[Geometry.List.Count - 1]))
                    Geometry.Add(end);
            }
            else if (null != start && null != end)
            {
                Geometry.List.Add(start);
                Geometry.List.Add(end);
            }

            m_BoundRect = Geometry.BoundRect;
        }

        public override void Write(XmlWriter writer, WriteMethod method)
        {
            if (Geometry.IsEmpty) return;

            WriteHeader(writer, method);

            StringBuilder sb = new StringBuilder();
            // The first point decides the format for the whole list, so a mix of 2D and 3D points
            // is written as whichever the first one is.
            if (Geometry[0].Is2D)
            {
                writer.WriteElementString(StartTag, XmlUtils.GetPoint(Geometry.PointStart));
                writer.WriteElementString(EndTag, XmlUtils.GetPoint(Geometry.PointEnd));

                foreach (Point3D p in Geometry)
                    sb.AppendFormat("{0} {1} ", ToString(p.Y), ToString(p.X));

                // Drops the trailing space; the IsEmpty check above means at least one point was
                // appended, so the builder is never empty here.
                sb.Remove(sb.Length - 1, 1);
                writer.WriteElementString(PntList2DTag, sb.ToString());
            }
            else
            {
                writer.WriteElementString(StartTag, XmlUtils.GetPoint3D(Geometry.PointStart));
                writer.WriteElementString(EndTag, XmlUtils.GetPoint3D(Geometry.PointEnd));

                foreach (Point3D p in Geometry)
                    sb.AppendFormat("{0} {1} {2} ", ToString(p.Y), ToString(p.X), ToString(p.Z));

                sb.Remove(sb.Length - 1, 1);
                writer.WriteElementString(PntList3DTag, sb.ToString());
            }

            // Closes the IrregularLine element that WriteHeader opened.
            writer.WriteEndElement();
        }

        public override void WriteHeader(XmlWriter writer, WriteMethod method)
        {
            writer.WriteStartElement(IrregularLineTag);
            base.WriteHeader(writer, method);
        }

        public override void Draw(System.Drawing.Graphics g, XmlDrawProperties properties)
        {
            int idx = 0;
            System.Drawing.Point[] points = new System.Drawing.Point[Geometry.List.Count];

            foreach (Point3D p in Geometry.List)
            {
                points[idx].X = (int)properties.TransformX(p.X);
                points[idx].Y = (int)properties.TransformY(p.Y);
                ++idx;
            }

            System.Drawing.Pen pen = properties.GetPen(LGOColor);
            // A polyline needs at least two points, so a line with one point draws nothing of its
            // own, but base.Draw still runs.
            if (points.Length > 1)
                g.DrawLines(pen, points);

            base.Draw(g, properties);
        }

        public override IGeometry GetGeometry()
        {
            // Returns the same instance, not a copy, so callers that change it change this
            // segment.
            return Geometry;
        }

        public override void SetDirty()
        {
        }

        #endregion
    }

    #endregion
}
