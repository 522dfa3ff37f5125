/*
 * Exercises the LandXML reader, geometry and saver end to end. Each test writes a small document
 * into a per-instance temporary folder and reads it back through Parse, which hands every
 * Alignments or Surfaces element to its container's constructor. It then checks computed geometry
 * or saved output. Alignment tests walk the axis with AlignmentRunner and check points, azimuths
 * and profile heights. Cross-section tests place sections beside the axis and run the auto-connect
 * rules. Save tests queue changed elements in a ModificationsBag, apply it over the original file
 * and read the result again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Xunit;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;

namespace Viewer.Tests.LandXml
{
    /// <summary>
    /// Reads small LandXML files the way the Viewer's AlrinorXmlParser does (one XmlReader that
    /// skips whitespace; Alignments and Surfaces read their whole subtree) and saves them the way
    /// JobBase.Save does (ModificationsBag.Apply over the original file).
    /// </summary>
    public class LandXmlTests : IDisposable
    {
        /// <summary>
        /// Head opens the LandXML 1.2 root in its default namespace and Tail closes it; each test
        /// document is Head, one container element, then Tail.
        /// </summary>
        const string Head = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<LandXML xmlns=\"http://www.landxml.org/schema/LandXML-1.2\" version=\"1.2\">\n";
        const string Tail = "</LandXML>\n";

        // Line north, clothoid INF->R100 (L 50, cw), arc R100 cw to due east; crest ParaCurve.
        const string RoadXml = Head +
@" <Alignments name=""Road"">
  <Alignment name=""Axis"" staStart=""0"" length=""282.079633"">
   <CoordGeom>
    <Line><Start>0 0</Start><End>100 0</End></Line>
    <Spiral length=""50"" radiusStart=""INF"" radiusEnd=""100"" rot=""cw"" spiType=""clothoid""><Start>100 0</Start><PI>133.443117 0</PI><End>149.688403 4.148102</End></Spiral>
    <Curve rot=""cw"" radius=""100""><Start>149.688403 4.148102</Start><Center>124.948007 101.039345</Center><End>224.948007 101.039345</End></Curve>
   </CoordGeom>
   <Profile><ProfAlign name=""P""><PVI>0 10</PVI><ParaCurve length=""80"">140 24</ParaCurve><PVI>280 10</PVI></ProfAlign></Profile>
  </Alignment>
 </Alignments>
" + Tail;

        /// <summary>
        /// Wraps the given CrossSect elements in one 100 m straight axis from 0 0 to 100 0, which
        /// runs north, so in the tests below a station becomes Y and an offset becomes X.
        /// </summary>
        static string CrossXml(string sections) => Head +
@" <Alignments name=""Road"">
  <Alignment name=""Axis"" staStart=""0"" length=""100"">
   <CoordGeom><Line><Start>0 0</Start><End>100 0</End></Line></CoordGeom>
   <CrossSects>" + sections + @"</CrossSects>
  </Alignment>
 </Alignments>
" + Tail;

        /// <summary>
        /// A unique folder per test instance; xUnit builds a new instance for each test, so files
        /// with the same name never clash, and Dispose removes the folder with all its files.
        /// </summary>
        readonly string _Dir = Path.Combine(Path.GetTempPath(), "landxml_" + Guid.NewGuid().ToString("N"));

        public LandXmlTests() { Directory.CreateDirectory(_Dir); }

        public void Dispose() { Directory.Delete(_Dir, true); }

        string Write(string name, string text)
        {
            // Returns the full path so the caller can parse the file or pass it as the original to
            // a save.
            string path = Path.Combine(_Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Collects the top-level containers as AlrinorXmlParser.StartElement does.</summary>
        static List<XmlGeometry> Parse(string path)
        {
            // CgPointCollection is static and shared by every reading; clearing it makes each
            // parse start from an empty point set.
            XmlGeometry.CgPointCollection.Clear();
            // Whitespace and comments are skipped, so the container constructors see element nodes
            // with no whitespace nodes between them.
            var settings = new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true };
            var found = new List<XmlGeometry>();
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                while (reader.Read())
                {
                    // Only start elements are dispatched; end tags, text and other containers such
                    // as Units or Project are passed over.
                    if (reader.NodeType != XmlNodeType.Element) continue;
                    if (reader.Name == "Alignments") found.Add(new XmlAlignments(reader));
                    else if (reader.Name == "Surfaces") found.Add(new XmlSurfaces(reader));
                }
            }
            return found;
        }

        /// <summary>
        /// Takes the first alignment of the first container; every document passed here holds one
        /// Alignments with one Alignment.
        /// </summary>
        static XmlAlignment ReadAlignment(string path) =>
            (XmlAlignment)((XmlAlignments)Parse(path)[0]).AlignmentCollection[0];

        /// <summary>
        /// Reduces connections to (back offset, front offset) pairs sorted by back offset, so the
        /// assertions do not depend on the order in which the linkers added them.
        /// </summary>
        static List<(double back, double front)> Pairs(List<CrVertexConnection> connections) =>
            connections.Select(c => (c.CrVertexBack.Offset, c.CrVertexFront.Offset)).OrderBy(p => p.Item1).ToList();

        [Fact]
        public void AlignmentRunnerGivesPointAzimuthAndProfileHeightOnLineSpiralAndCurve()
        {
            XmlAlignment alg = ReadAlignment(Write("road.xml", RoadXml));
            var runner = new AlignmentRunner(alg);
            // Keys are rounded to 3 decimals so stations such as 125 can be looked up even if
            // stepping leaves floating-point noise.
            var points = runner.Chainages(0, 280, 25, false).ToDictionary(c => Math.Round(c.Chainage, 3));

            // Expected values come from integrating the clothoid (A^2 = 5000) and from the arc
            // centre; heights from the parabola of grades +0.1/-0.1 over 100..180 (K = -400).
            var line = points[50];
            // Station 50 lies on the opening line: the axis runs north, so X (east) stays 0, Y
            // equals the station, azimuth is 0, and the height is 10 + 0.1 × 50 = 15 on the rising
            // grade.
            Assert.IsType<XmlLine>(line.Segment);
            Assert.Equal(0.0, line.Point.X, 6);
            Assert.Equal(50.0, line.Point.Y, 6);
            Assert.Equal(0.0, line.Azimuth, 6);
            Assert.Equal(15.0, line.Point.Z, 6);

            // 25 m into the spiral the azimuth is s²/(2A²) = 625/10000 = 0.0625 rad; the height is
            // the tangent value 22.5 less 0.2/(2 × 80) × 25² = 0.78125, giving 21.71875.
            var spiral = points[125];
            Assert.IsType<XmlSpiral>(spiral.Segment);
            Assert.Equal(0.520688, spiral.Point.X, 3);
            Assert.Equal(124.990236, spiral.Point.Y, 3);
            Assert.Equal(25.0 * 25.0 / 10000.0, spiral.Azimuth, 4);
            Assert.Equal(21.71875, spiral.Point.Z, 6);

            // Station 200 is 50 m into the arc: azimuth 0.25 (the spiral's L/2R) plus 50/100 =
            // 0.75, and the falling grade gives 24 − 0.1 × 60 = 18.
            var curve = points[200];
            Assert.IsType<XmlCurve>(curve.Segment);
            Assert.Equal(27.870458, curve.Point.X, 3);
            Assert.Equal(193.111883, curve.Point.Y, 3);
            Assert.Equal(0.75, curve.Azimuth, 4);
            Assert.Equal(18.0, curve.Point.Z, 6);

            // The walk ends on its end station 280 even though 280 is not a multiple of the 25 m
            // step.
            Assert.Equal(280.0, points.Keys.Max());
            var prof = (XmlProfAlign)((XmlProfile)alg.ProfileCollection[0]).ProfAlignCollection[0];
            // At the parabola's middle, 140, the height is 24 − 0.00125 × 40² = 22, two below the
            // intersection point.
            Assert.Equal(22.0, prof.GetHeightAtChainage(140), 6);
            // Total length is 100 + 50 + 100 × (π/2 − 0.25) = 282.0796, the arc turning from
            // azimuth 0.25 to due east.
            Assert.Equal(282.079633, ((ISegment)alg.GetGeometry()).Length, 4);
        }

        [Fact]
        public void AlignmentRunnerWalkingBackwardsGivesTheEndStationOnItsOwnSegment()
        {
            XmlAlignment alg = ReadAlignment(Write("road.xml", RoadXml));
            var runner = new AlignmentRunner(alg);
            // Stations are set as JobBase does on opening; the backward walk needs them.
            runner.Segments(0, 1e9).ToList();
            // The step from 115 passes both the spiral start (100) and the end station 95.
            var end = runner.Chainages(140, 95, 25, false).Last();

            // The last chainage must be exactly 95 and must be computed on the line, not on the
            // spiral reached first when stepping back from 115.
            Assert.Equal(95.0, end.Chainage, 6);
            Assert.IsType<XmlLine>(end.Segment);
            Assert.Equal(0.0, end.Point.X, 6);
            Assert.Equal(95.0, end.Point.Y, 6);
        }

        [Fact]
        public void CrossSectionsArePlacedBesideTheAxisAndAutoConnectLinksByOffsetEndAndProximity()
        {
            XmlAlignment alg = ReadAlignment(Write("cross.xml", CrossXml(
                "<CrossSect sta=\"0\"><CrossSectSurf name=\"Road\"><PntList2D>-5 1 -2 1.2 0 1.3 5 1</PntList2D></CrossSectSurf></CrossSect>" +
                "<CrossSect sta=\"10\"><CrossSectSurf name=\"Road\"><PntList2D>-6 1 -3 1.2 0 1.3 5 1</PntList2D></CrossSectSurf></CrossSect>")));

            // As RoadCrSecJob.CreateLayers: place the vertices, then one layer of points and lines.
            alg.ComputeCrossSection();
            // After ComputeCrossSection has placed the vertices, the generated geometry holds a
            // line per station and a point per vertex, here 2 stations × 4 vertices = 8 points.
            var generated = alg.GenerateCrossSections("Road").Cast<XmlGeometry>().ToList();
            // The section line at station 10 runs from offset −6 to 5 at Y 10, because the axis
            // runs north along E 0.
            var cross = generated.OfType<XmlLine>().Single(l => l.StaStart == 10).Geometry;
            Assert.Equal(-6.0, cross.PointStart.X, 6);
            Assert.Equal(10.0, cross.PointStart.Y, 6);
            Assert.Equal(5.0, cross.PointEnd.X, 6);
            Assert.Equal(8, generated.OfType<XmlCgPoint>().Count());

            // As RoadCrSecJob.AutomaticConnection for a layer without vertex names.
            var helper = alg.CrossSects.Helper;
            helper.AutoConnectRules.Add(new OffsetVertexLinker());
            helper.AutoConnectRules.Add(new EndVertexLinker());
            helper.AutoConnectRules.Add(new ProximityVertexLinker());
            helper.AutoConnectRules.Add(new ContinueUnconnectedLinker());
            // VertexNaming runs before AutoConnect and names the vertices; the second vertex of
            // station 0 is checked below as L1:1.
            helper.VertexNaming("Road");
            helper.AutoConnect("Road");

            CrLayer front = alg.CrossSects.ChainageCollection[1].GetLayer("Road");
            // 0 and 5 match by offset, the left ends -5/-6 are joined by the end rule and -2/-3
            // between them by proximity; nothing is left to continue.
            Assert.Equal(new List<(double, double)> { (-5, -6), (-2, -3), (0, 0), (5, 5) },
                Pairs(front.CrConnections.InterpolateCollection));
            // With every vertex interpolated, the link and continue lists are never created, so
            // they stay null rather than empty.
            Assert.Null(front.CrConnections.LinkCollection);
            Assert.Null(front.CrConnections.ContinueCollection);
            Assert.Equal("L1:1", alg.CrossSects.ChainageCollection[0].GetLayer("Road").CrVertexCollection[1].Name);
        }

        [Fact]
        public void NameLinkerJoinsEqualNamesAcrossAStationWithoutTheLayer()
        {
            // Station 10 has only a Ditch layer, so the Road layers at 0 and 20 must be linked
            // across it.
            XmlAlignment alg = ReadAlignment(Write("names.xml", CrossXml(
                "<CrossSect sta=\"0\"><CrossSectSurf name=\"Road\"><PntList2D>-4 1 4 1</PntList2D><Feature code=\"RR Vertex Name\">A,B</Feature></CrossSectSurf></CrossSect>" +
                "<CrossSect sta=\"10\"><CrossSectSurf name=\"Ditch\"><PntList2D>-1 0 1 0</PntList2D><Feature code=\"RR Vertex Name\">A,B</Feature></CrossSectSurf></CrossSect>" +
                "<CrossSect sta=\"20\"><CrossSectSurf name=\"Road\"><PntList2D>-3 1 3 1</PntList2D><Feature code=\"RR Vertex Name\">B,A</Feature></CrossSectSurf></CrossSect>")));

            var helper = alg.CrossSects.Helper;
            helper.AutoConnectRules.Add(new NameVertexLinker());
            helper.AutoConnect();

            CrLayer road20 = alg.CrossSects.ChainageCollection[2].GetLayer("Road");
            // At station 20 the names are reversed (B,A), so A joins −4 to 3 and B joins 4 to −3.
            Assert.Equal(new List<(double, double)> { (-4, 3), (4, -3) }, Pairs(road20.CrConnections.InterpolateCollection));
            // Ditch appears at one station only, so it has nothing with equal names to join and
            // gets no connections.
            Assert.False(alg.CrossSects.ChainageCollection[1].GetLayer("Ditch").HasConnections);
        }

        [Fact]
        public void OffsetLinkerConnectsALayerThatFirstAppearsAfterTwoStationsWithoutIt()
        {
            // Ditch is at 0 and 10 and Road starts at 20; the Road layer at 30 must still find its
            // predecessor at 20 despite the two earlier stations without it.
            XmlAlignment alg = ReadAlignment(Write("late.xml", CrossXml(
                "<CrossSect sta=\"0\"><CrossSectSurf name=\"Ditch\"><PntList2D>-1 0 1 0</PntList2D></CrossSectSurf></CrossSect>" +
                "<CrossSect sta=\"10\"><CrossSectSurf name=\"Ditch\"><PntList2D>-1 0 1 0</PntList2D></CrossSectSurf></CrossSect>" +
                "<CrossSect sta=\"20\"><CrossSectSurf name=\"Road\"><PntList2D>-4 1 4 1</PntList2D></CrossSectSurf></CrossSect>" +
                "<CrossSect sta=\"30\"><CrossSectSurf name=\"Road\"><PntList2D>-4 1 4 1</PntList2D></CrossSectSurf></CrossSect>")));

            var helper = alg.CrossSects.Helper;
            helper.AutoConnectRules.Add(new OffsetVertexLinker());
            helper.VertexNaming("Road");
            helper.AutoConnect("Road");

            CrLayer road30 = alg.CrossSects.ChainageCollection[3].GetLayer("Road");
            Assert.True(road30.HasConnections);
            // Equal offsets −4 and 4 pair up directly.
            Assert.Equal(new List<(double, double)> { (-4, -4), (4, 4) }, Pairs(road30.CrConnections.InterpolateCollection));
        }

        [Fact]
        public void SavingCrossSectionsEndsWhenAHexagonSectionMatchesNoStation()
        {
            string path = Write("hex.xml", CrossXml(
                "<CrossSect sta=\"0\"><CrossSectSurf name=\"Road\"><PntList2D>-5 1 5 1</PntList2D></CrossSectSurf></CrossSect>" +
                "<CrossSect sta=\"10\"><CrossSectSurf name=\"Road\"><PntList2D>-5 2 5 2</PntList2D></CrossSectSurf></CrossSect>"));
            XmlAlignment alg = ReadAlignment(path);
            // As HeXmlParser: the extension holds a section at 5, where the file has no station.
            alg.HexAlignment = new ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignment
            {
                CrossSect = new[] { new ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignmentCrossSect { sta = 5 } }
            };
            // The whole CrossSects element is queued for replacement, and writing it has to cope
            // with the extension's section at 5, which matches no station.
            var bag = new ModificationsBag();
            bag.ReplaceElement(alg.CrossSects);

            string saved = Path.Combine(_Dir, "saved.xml");
            // Apply runs on a worker task so that a save which never ends fails the test after 20
            // seconds instead of hanging the run.
            var save = System.Threading.Tasks.Task.Run(() =>
            {
                using (var writer = new StreamWriter(saved))
                    return bag.Apply(new XmlTextReader(path), writer, ZENLARIX.LandXml.XmlElement.WriteMethod.SaveXml);
            });
            Assert.True(save.Wait(TimeSpan.FromSeconds(20)), "the save does not end");
            Assert.True(save.Result);
            // The saved file still has exactly the two stations; the unmatched section adds none.
            Assert.Equal(2, ReadAlignment(saved).CrossSects.ChainageCollection.Count);
        }

        [Fact]
        public void SurfaceReadsIntoItsTinAndBoundary()
        {
            // Five points and three faces, the last naming the absent point 9, plus a closed outer
            // boundary around the 10 by 10 square; point 5 is used by no face.
            string path = Write("dtm.xml", Head +
@" <Surfaces name=""S"">
  <Surface name=""Ground"">
   <Definition surfType=""TIN"">
    <Pnts><P id=""1"">0 0 10</P><P id=""2"">0 10 11</P><P id=""3"">10 10 12</P><P id=""4"">10 0 13</P><P id=""5"">20 20 14</P></Pnts>
    <Faces><F>1 2 3</F><F>1 3 4</F><F>1 3 9</F></Faces>
   </Definition>
   <Boundary name=""Edge"" bndType=""outer""><PntList2D>0 0 0 10 10 10 10 0 0 0</PntList2D></Boundary>
  </Surface>
 </Surfaces>
" + Tail);
            var surfaces = (XmlSurfaces)Parse(path).Single();
            var surface = (XmlSurface)surfaces.SurfaceCollection[0];
            var tin = (TerrainModel)surface.GetGeometry();

            Assert.Equal(5, tin.VertexCollection.Count);
            // The face naming point 9 is dropped; the others share the edge 1-3.
            Assert.Equal(2, tin.FaceCollection.Count);
            // Two faces have six edges, and the shared edge 1-3 is stored once: 6 − 1 = 5.
            Assert.Equal(5, tin.m_LineHash.Count);
            Face face = tin.FaceCollection[1];
            // Face corners are indices into VertexCollection; mapping them back to file ids shows
            // the second face is 1 3 4.
            var ids = new[] { face.Pt1, face.Pt2, face.Pt3 }.Select(i => ((Vertex)tin.VertexCollection[i]).Id).OrderBy(i => i);
            Assert.Equal(new[] { 1, 3, 4 }, ids);
            // "N E Z": point 4 lies at E 0, N 10.
            Point3D p4 = tin.VertexCollection[tin.VertexCollection.GetVertexIndex(4)];
            Assert.Equal(0.0, p4.X, 6);
            Assert.Equal(10.0, p4.Y, 6);
            Assert.Equal(13.0, p4.Z, 6);
            // The extent reaches E 20 through point 5, even though no face uses it.
            Assert.Equal(20.0, surfaces.BoundRect.Right, 6);

            XmlBoundary edge = surface.Boundaries.Single();
            Assert.Equal(XmlBoundary.BoundaryType.Outer, edge.BndType);
            // The boundary keeps its closing point: five points and four sides of 10, for a length
            // of 40.
            Assert.Equal(5, edge.Geometry.Count);
            Assert.Equal(40.0, edge.Geometry.Length, 6);
        }

        /// <summary>
        /// Both forms are run because an XmlReader reports the self-closing one as a single empty
        /// element with no end tag, while the other has a separate end element.
        /// </summary>
        [Theory]
        [InlineData("<PntList2D/>")]
        [InlineData("<PntList2D></PntList2D>")]
        public void AnEmptyBreaklinePointListLeavesTheNextBreaklineItsPoints(string empty)
        {
            string path = Write("breaklines.xml", Head +
@" <Surfaces name=""S"">
  <Surface name=""Ground"">
   <Breakline>" + empty + @"</Breakline>
   <Breakline><PntList2D>0 0 10 10</PntList2D></Breakline>
  </Surface>
 </Surfaces>
" + Tail);
            var surface = (XmlSurface)((XmlSurfaces)Parse(path).Single()).SurfaceCollection[0];
            // The empty list gives a breakline of 0 points and the second keeps both of its
            // points.
            Assert.Equal(new[] { 0, 2 }, surface.BreakLines.Select(l => l.Geometry.Count));
        }

        [Fact]
        public void ASurfaceWithAOnePointBreaklineIsDrawn()
        {
            string path = Write("breakline.xml", Head +
@" <Surfaces name=""S"">
  <Surface name=""Ground""><Breakline><PntList2D>5 5</PntList2D></Breakline></Surface>
 </Surfaces>
" + Tail);
            var surface = (XmlSurface)((XmlSurfaces)Parse(path).Single()).SurfaceCollection[0];
            // Draws onto a small bitmap with identity transforms; the test passes as long as Draw
            // does not throw on a one-point breakline.
            using (var bitmap = new Bitmap(20, 20))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var prop = new XmlDrawProperties { TransformX = x => (float)x, TransformY = y => (float)y })
                surface.Draw(g, prop);
        }

        [Fact]
        public void ApplyWritesTheFileBackWithTheRenamedElementsReplacedAndTheRestUnchanged()
        {
            string sections =
                "<CrossSect sta=\"0\"><CrossSectSurf name=\"Road\"><PntList2D>-5 1 5 1</PntList2D><Feature code=\"RR Vertex Name\">L1,R1</Feature></CrossSectSurf></CrossSect>" +
                "<CrossSect sta=\"10\"><CrossSectSurf name=\"Road\"><PntList2D>-5 2 5 2</PntList2D><Feature code=\"RR Vertex Name\">L1,R1</Feature></CrossSectSurf></CrossSect>";
            // A Project element is added before Alignments so the comparison also checks that
            // untouched elements are copied unchanged.
            string text = CrossXml(sections).Replace(" <Alignments", " <Project name=\"Job\" />\n <Alignments");
            string path = Write("job.xml", text);
            XmlAlignment alg = ReadAlignment(path);

            // As AlignmentNameCmd and RoadCrSecJob.LayerCollection_LayerNameChanged.
            var bag = new ModificationsBag();
            alg.Name = "Axis 2";
            // Only the Alignment's start tag with the new name is queued, while the renamed layers
            // need the whole CrossSects element replaced.
            bag.ReplaceElementHeader(alg);
            alg.CrossSects.RenameLayerName("Road", "Pavement");
            bag.ReplaceElement(alg.CrossSects);

            string saved = Path.Combine(_Dir, "saved.xml");
            using (var writer = new StreamWriter(saved))
                Assert.True(new ModificationsBag(bag).Apply(new XmlTextReader(path), writer, ZENLARIX.LandXml.XmlElement.WriteMethod.SaveXml));

            // The expected document is the input with just the two renames, so DeepEquals on the
            // roots fails on any other difference, and the message shows the saved XML.
            XDocument expected = XDocument.Parse(text);
            XNamespace ns = "http://www.landxml.org/schema/LandXML-1.2";
            expected.Descendants(ns + "Alignment").Single().SetAttributeValue("name", "Axis 2");
            foreach (XElement surf in expected.Descendants(ns + "CrossSectSurf"))
                surf.SetAttributeValue("name", "Pavement");
            XDocument actual = XDocument.Load(saved);
            Assert.True(XNode.DeepEquals(expected.Root, actual.Root), actual.ToString());
        }
        [Fact]
        public void TunnelProfilesReadGiveCrossSectionsAndAreWrittenBackShifted()
        {
            // Three lines of an open box whose points span −4 to 4 in the second coordinate and 0
            // to 5 in the first, which the bounding box below reports as X and Y.
            string box = "<TunnelCoordGeom name=\"Box\"><Line><Start>0 -4</Start><End>5 -4</End></Line><Line><Start>5 -4</Start><End>5 4</End></Line>" +
                "<Line><Start>5 4</Start><End>0 4</End></Line></TunnelCoordGeom>";
            string tunnel = "<TunnelProfiles name=\"T\" profileType=\"vertical\">" +
                "<TunnelProfile sta=\"10\"><TunnelProfSurf name=\"Lining\" state=\"proposed\">" + box + "</TunnelProfSurf></TunnelProfile>" +
                "<TunnelProfile sta=\"30\"><TunnelProfSurf name=\"Lining\" state=\"proposed\">" + box + "</TunnelProfSurf></TunnelProfile></TunnelProfiles>";
            // The tunnel profiles take the place of the empty CrossSects element, and a Feature
            // follows them to check that the alignment's other children survive the save.
            string path = Write("tunnel.xml", CrossXml("").Replace("<CrossSects></CrossSects>", tunnel + "<Feature code=\"Keep\" />"));
            XmlAlignment alg = ReadAlignment(path);
            Assert.Single(alg.FeatureCollection);

            // As TunnelJob: one layer of lines per tunnel layer.
            var lines = alg.GenerateCrossSections("Lining").Cast<XmlGeometry>().OfType<XmlSegment>().ToList();
            Assert.Equal(4, lines.Count);
            // At station 30 the line runs across the axis from −4 to 4, at Y 30 because the axis
            // runs north.
            Line at30 = ((XmlLine)lines.Single(l => l.StaStart == 30)).Geometry;
            Assert.Equal(-4.0, at30.PointStart.X, 6);
            Assert.Equal(4.0, at30.PointEnd.X, 6);
            Assert.Equal(30.0, at30.PointEnd.Y, 6);

            // As AlignmentStaStartCmd: shift the profiles and replace the element on save.
            foreach (TunnelEditor.Profile profile in alg.TunnelProfiles.TunnelModel.FindLayer("Lining").ProfileCollection)
                profile.Chainage += 5;
            // Only TunnelProfiles is replaced; the shifted chainages must appear in the saved
            // file.
            var bag = new ModificationsBag();
            bag.ReplaceElement(alg.TunnelProfiles);
            string saved = Path.Combine(_Dir, "saved.xml");
            using (var writer = new StreamWriter(saved))
                Assert.True(bag.Apply(new XmlTextReader(path), writer, ZENLARIX.LandXml.XmlElement.WriteMethod.SaveXml));

            XmlAlignment again = ReadAlignment(saved);
            TunnelEditor.Layer layer = again.TunnelProfiles.TunnelModel.FindLayer("Lining");
            // 10 + 5 and 30 + 5.
            Assert.Equal(new[] { 15.0, 35.0 }, layer.ProfileCollection.Select(p => p.Chainage));
            // RectangleF(−4, 0, 8, 5) means X from −4 to 4 and Y from 0 to 5, so the shape is
            // written back unchanged.
            Assert.Equal(new RectangleF(-4, 0, 8, 5), layer.ProfileCollection[1].GetTheoreticalProfile().BoundingBox());
            // The Keep feature is still the alignment's only feature after its sibling is
            // replaced.
            Assert.Single(again.FeatureCollection);
        }
    }
}
