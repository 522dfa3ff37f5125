/*
 * Reads a small HeXML document that mixes its own tags with LandXML tags under the lx prefix,
 * writes it back, reads it again, and checks that the string-line layers, tunnel layers, rotation
 * tables and profile geometry all survive the round trip.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;
using ZENLARIX.Hexagon;

namespace Viewer.Tests.Base
{
    public class HeXmlTests
    {
        /// <summary>
        /// The RRTunnelLayer name L1 and rotationTable R1 match the profile layer and the rotation
        /// table declared in the same TunnelProfiles.
        /// </summary>
        private const string Document =
@"<HexagonLandXML xmlns=""http://xml.hexagon.com/schema/HeXML-1.2"" xmlns:lx=""http://www.landxml.org/schema/LandXML-1.2"">
  <Alignments name=""set"">
    <Alignment name=""C1"">
      <TunnelProfiles name=""T"">
        <TunnelProfile sta=""10"">
          <TunnelProfileLayer name=""L1"">
            <TunnelCoordGeom name=""P1"">
              <lx:Line><lx:Start>0 0</lx:Start><lx:End>0 5</lx:End></lx:Line>
              <lx:Curve rot=""ccw"" crvType=""arc"" radius=""5""><lx:Start>0 5</lx:Start><lx:Center>5 5</lx:Center><lx:End>10 5</lx:End></lx:Curve>
            </TunnelCoordGeom>
          </TunnelProfileLayer>
        </TunnelProfile>
        <RRTunnelLayers><RRTunnelLayer name=""L1"" profileType=""perpendicular"" rotate=""true"" rotationTable=""R1"" show=""true"" /></RRTunnelLayers>
        <RRTunnelRotations><RRTunnelRotationTable name=""R1""><RRTunnelRotation staStart=""10"" RotateOffsetHz=""0.5"" RotateOffsetVt=""1.5"" Rotation=""2"" /></RRTunnelRotationTable></RRTunnelRotations>
      </TunnelProfiles>
    </Alignment>
    <RRStringLineLayers><RRStringLineLayer name=""Road"" centreLine=""C1"" inclStringlines=""A,B"" excluded=""C"" sorted=""true"" /></RRStringLineLayers>
  </Alignments>
</HexagonLandXML>";

        [Fact]
        public void StringLineLayersAndTunnelProfilesSurviveARoundTrip()
        {
            var serializer = new XmlSerializer(typeof(HexagonLandXML));
            // Only the second read is checked, so each value must survive the serializer's write
            // as well as its read.
            var first = (HexagonLandXML)serializer.Deserialize(new StringReader(Document));
            var writer = new StringWriter();
            serializer.Serialize(writer, first);
            var doc = (HexagonLandXML)serializer.Deserialize(new StringReader(writer.ToString()));

            var layer = doc.Alignments[0].RRStringLineLayers.Single();
            Assert.Equal(new[] { "Road", "C1", "A,B", "C" }, new[] { layer.name, layer.centreLine, layer.inclStringlines, layer.excluded });
            // XmlSerializer writes an optional value type only when its Specified flag is set, so
            // sortedSpecified must be true for sorted to be written back at all.
            Assert.True(layer.sortedSpecified && layer.sorted);

            var tunnel = doc.Alignments[0].Alignment[0].TunnelProfiles;
            var rrLayer = tunnel.RRTunnelLayers.Single();
            Assert.Equal(profileTypeType.perpendicular, rrLayer.profileType);
            Assert.True(rrLayer.rotate && rrLayer.show && rrLayer.showSpecified);
            Assert.Equal("R1", rrLayer.rotationTable);
            var rotation = tunnel.RRTunnelRotations.Single().RRTunnelRotation.Single();
            // The mixed literals make both arrays double[]; these numeric attributes are compared
            // as numbers, not as text.
            Assert.Equal(new[] { 10, 0.5, 1.5, 2 }, new[] { rotation.staStart, rotation.RotateOffsetHz, rotation.RotateOffsetVt, rotation.Rotation });

            var items = tunnel.TunnelProfile[0].TunnelProfileLayer[0].TunnelCoordGeom.Items;
            var line = Assert.IsType<Line>(items[0]);
            // Point elements keep their coordinates as raw text, so the end of the line is the
            // string "0 5", not parsed numbers.
            Assert.Equal("0 5", line.End.Text[0]);
            var curve = Assert.IsType<Curve>(items[1]);
            Assert.Equal(clockwise.ccw, curve.rot);
            Assert.True(curve.radiusSpecified);
            Assert.Equal(5, curve.radius);
            // ItemsElementName records which element each choice item came from, in document
            // order; without it Start, Center and End could not be told apart on writing.
            Assert.Equal(new[] { ItemsChoiceType.Start, ItemsChoiceType.Center, ItemsChoiceType.End }, curve.ItemsElementName);
            // Items[1] is the Center, whose text is "5 5".
            Assert.Equal("5 5", ((PointType)curve.Items[1]).Text[0]);
        }
    }
}
