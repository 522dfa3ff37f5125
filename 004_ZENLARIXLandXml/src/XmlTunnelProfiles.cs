/*
 * Wraps a tunnel design model as a LandXML geometry element. Read imports the element's subtree
 * into the model in millimetres. Write exports the model, first filling the held Hexagon profile
 * object from it when one is set, and writes nothing for an empty model. GenerateCrossSections
 * walks one layer's profiles in order, and for each consecutive pair JoinProfiles adds a
 * transverse line at each end plus left and right edge lines whose widths are interpolated along
 * the alignment.
 */
namespace ZENLARIX.LandXml
{
	using System;
	using System.Drawing;
	using System.Linq;
	using System.Xml;
	using ZENLARIX.Geometry;
    using TunnelEditor;

	public partial class XmlTunnelProfiles : XmlGeometry
    {
		#region Constants & Readonly

        public const string TunnelProfilesTag = "TunnelProfiles";

		#endregion

		#region Fields & Properties

		private TunnelEditor.DesignModel _TunnelModel;
		private ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignmentTunnelProfiles _HexTunnelProfiles;

		public override string Tag
		{
			get
			{
				return TunnelProfilesTag;
			}
		}

		public TunnelEditor.DesignModel TunnelModel
		{
			get
			{
				return _TunnelModel;
			}
			set
			{
				_TunnelModel = value;
			}
		}

		public ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignmentTunnelProfiles HexTunnelProfiles
		{
			get
			{
				return _HexTunnelProfiles;
			}
			set
			{
				_HexTunnelProfiles = value;
			}
		}
		#endregion

		#region Constructor & Destructor & Clone

		///
		///Construct a default instance.
		///
		public XmlTunnelProfiles()
		{
			_TunnelModel = new TunnelEditor.DesignModel();
		}

		///
		///Construct a default instance.
		///
		public XmlTunnelProfiles(XmlReader oNode) : this()
		{
			Read(oNode);
		}

		///
		///Make a copy of the specific instance.
		///
		public XmlTunnelProfiles(XmlTunnelProfiles other) : base(other)
		{
			// The Hexagon profile object is not copied, so a clone's Write skips the fill step
			// until one is set.
			_TunnelModel   = (TunnelEditor.DesignModel) other.TunnelModel.Clone();
		}

		public override Object Clone()
		{
			return new XmlTunnelProfiles(this);
		}

		#endregion

		#region Methods

		///
		///Read from XML.
		///
		public override void Read(XmlReader oNode)
		{
			// The base read runs on the outer reader first to take the line position and name
			// attributes. ReadSubtree then bounds the import to this element.
			base.Read (oNode);

            _TunnelModel.LinearUnit = Units.LinearUnit.Millimeter;
			_TunnelModel.ImportFromLandxml(oNode.ReadSubtree());
		}

		///
		///Write out the element to the stream.
		///
		public override void Write(XmlWriter writer, WriteMethod method)
		{
			if (!_TunnelModel.IsEmpty)
			{
				if (_HexTunnelProfiles != null)
				{
					TunnelEditor.DesignModel.FillTunnelProfiles(_HexTunnelProfiles, _TunnelModel);
					_TunnelModel.ExportToLandXml(writer);
				}
				else
				{
					_TunnelModel.ExportToLandXml(writer);
				}
			}
		}

		///
		///Draw the xml geometry in the specified display context using the specified colors.
		///
		public override void Draw(Graphics g, XmlDrawProperties properties)
		{
			throw new InvalidOperationException("todo:");
		}

		///
		///The tunnel profiles have no plan geometry of their own; GenerateCrossSections
		///gives their lines along the alignment.
		///
		public override IGeometry GetGeometry()
		{
			return m_Geometry;
		}

		///
		///Generate cross sections for viewing in HexSW.
		///
		public XmlGeometryCollection GenerateCrossSections(string layerName, XmlAlignment alignment)
		{
			XmlGeometryCollection coll = new XmlGeometryCollection();

			Polyline poly = (Polyline)alignment.GetGeometry();
			TunnelEditor.Layer layer = _TunnelModel.FindLayer(layerName);
			var iter = layer.ProfileCollection.GetEnumerator();
			// With zero or one profile there is no pair to join, so the collection comes back
			// empty.
			if (!iter.MoveNext()) { return coll; }
			var back = iter.Current;
			while (iter.MoveNext())
			{
				var front = iter.Current;
				JoinProfiles(coll, back, front, alignment);
				back = front;
			}

			return coll;
		}

		private void JoinProfiles(
				XmlGeometryCollection collection, 
				TunnelEditor.Profile back, 
				TunnelEditor.Profile next, 
				XmlAlignment alg)
		{
			var runner = new AlignmentRunner(alg);
			// Samples the alignment between the two profile chainages at a step of 1.0. With no
			// samples, nothing is added for this pair.
			var iter   = runner.Chainages(back.Chainage, next.Chainage, 1.0, false).GetEnumerator();
			if(!iter.MoveNext()) { return; }

			var firstData = iter.Current;
			var rect1     = back.GetTheoreticalProfile().BoundingBox();
			var rect2     = next.GetTheoreticalProfile().BoundingBox();
			// These are the per-chainage rates at which the left and right box edges change. For
			// example, with Left -3 at chainage 100 and -5 at 120, ls = -0.1, so at deltaCh 10 the
			// left width is |-3 + -1| = 4.
			double ls = (rect2.Left - rect1.Left)/(next.Chainage - back.Chainage);
			double rs = (rect2.Right - rect1.Right)/(next.Chainage - back.Chainage);
			// The start line's end points seed the left and right edge lines.
			var line = AddProfile(collection, rect1, firstData);
			var leftLine = new XmlIrregularLine();
			leftLine.Geometry.Add(line.Geometry.PointStart);
			var rightLine = new XmlIrregularLine();
			rightLine.Geometry.Add(line.Geometry.PointEnd);
			double deltaCh = 0.0;
			ChainageData last = null;
			XmlSegment segment = firstData.Segment;
			while(iter.MoveNext())
			{
				// skip over straight segments
				while (segment is XmlLine && iter.MoveNext())
				{
					segment = iter.Current.Segment;
				}
				segment = iter.Current.Segment;
				last   = iter.Current;
				deltaCh = last.Chainage - firstData.Chainage;
				// The left edge is offset at azimuth minus pi/2 and the right at plus pi/2.
				// Math.Abs turns the signed box edge into a distance.
				leftLine.Geometry.Add(last.Point.ComputePoint(last.Azimuth - Math.PI/2, Math.Abs(rect1.Left+ls*deltaCh)));
				rightLine.Geometry.Add(last.Point.ComputePoint(last.Azimuth + Math.PI/2, Math.Abs(rect1.Right+rs*deltaCh)));
			}

			// If there was only one sample, last stays null. No closing line is added, and each
			// edge line keeps one point.
			if(last != null)
			{
				line   = AddProfile(collection, rect2, last);
				leftLine.Geometry.Add(line.Geometry.PointStart);
				rightLine.Geometry.Add(line.Geometry.PointEnd);
			}

			// An edge line needs at least two points to be added, so a pair with a single sample
			// yields only the start line.
			if(leftLine.Geometry.Count >= 2)
				collection.Add(leftLine);

			if (rightLine.Geometry.Count >= 2)
				collection.Add(rightLine);
		}

		private static XmlLine AddProfile(XmlGeometryCollection collection, RectangleF rectProfile, ChainageData ch)
		{
			var line = new XmlLine();
			line.StaStart = ch.Chainage;
			line.Geometry.PointStart = ch.Point.ComputePoint(ch.Azimuth - Math.PI/2, Math.Abs(rectProfile.Left));
			line.Geometry.PointEnd   = ch.Point.ComputePoint(ch.Azimuth + Math.PI/2, Math.Abs(rectProfile.Right));

			collection.Add(line);
			return line;
		}
		#endregion
    }
} 
