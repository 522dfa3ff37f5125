/*
 * Runs the Viewer's editing paths end to end on real files. Each test writes a LandXML job into
 * its own temp folder and opens it as Program would. It then edits the job the way the UI does: by
 * filling dialog boxes and invoking button clicks through reflection, or by right-clicking the
 * drawing and clicking named context-menu items. It saves to a second file and checks the XML, and
 * some tests reopen that file to check the edits read back. The temp folder and the single drawing
 * form are the shared state, and Dispose releases both; RightClick only works on a controller
 * returned by Drawing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Viewer;
using Viewer.DrawControl;
using Viewer.HorizontalAlignment;
using Viewer.Tests.Viewer;
using Xunit;
using ZENLARIX.LandXml;

namespace Viewer.Tests.ViewerEdit
{
    /// <summary>
    /// The Viewer's editing jobs as MainForm joins them: the layers dialog's rename, the alignment
    /// properties dialog (XmlAligmentPropertiesForm), the right-click menu of string-line and rail
    /// jobs (MouseRightClickController on a PanelControl), then the Save button's JobBase.Save,
    /// read back from the written file. Alignments run east along Y = their offset, X 0..100.
    /// </summary>
    public class ViewerEditTests : IDisposable
    {
        /// <summary>
        /// The LandXML 1.2 namespace, under which the saved alignments, surfaces, features and
        /// cross sections are queried.
        /// </summary>
        static readonly XNamespace L = "http://www.landxml.org/schema/LandXML-1.2";
        /// <summary>
        /// Elements written inside the Hexagon block are looked up under this namespace in the
        /// saved document.
        /// </summary>
        static readonly XNamespace H = "http://xml.hexagon.com/schema/HeXML-1.2";

        /// <summary>
        /// One straight alignment of length 100 from station 0; each coordinate pair is written
        /// offset first, so Alg("Left", -5) runs from "-5 0" to "-5 100". Inner text lands after
        /// CoordGeom, inside the alignment, which is where profiles and cross sections go.
        /// </summary>
        static string Alg(string name, double y, string inner = "") =>
            $"<Alignment name=\"{name}\" staStart=\"0\" length=\"100\"><CoordGeom><Line staStart=\"0\"><Start>{y} 0</Start><End>{y} 100</End></Line></CoordGeom>{inner}</Alignment>";

        /// <summary>
        /// Two PVIs, elevation 10 at station 0 and 12 at station 100, so a shift or a reversal
        /// shows directly in the saved PVI text.
        /// </summary>
        const string Profile = "<Profile name=\"P\" staStart=\"0\"><ProfAlign name=\"PA\"><PVI>0 10</PVI><PVI>100 12</PVI></ProfAlign></Profile>";

        /// <summary>
        /// A three-point cross section at offsets -5, 0 and 5, with vertex names carried in the "RR
        /// Vertex Name" feature.
        /// </summary>
        static string Section(double sta) =>
            $"<CrossSect sta=\"{sta}\"><CrossSectSurf name=\"Road\"><PntList2D>-5 9.8 0 10 5 9.8</PntList2D><Feature code=\"RR Vertex Name\">L,C,R</Feature></CrossSectSurf></CrossSect>";

        /// <summary>
        /// The Hexagon-block counterpart of Section, holding only the vertex names for a station.
        /// </summary>
        static string HeSection(double sta) => $"<CrossSect sta=\"{sta}\"><CrossSectSurf name=\"Road\"><RRVertexName>L,C,R</RRVertexName></CrossSectSurf></CrossSect>";

        /// <summary>
        /// A tunnel profile with layer L1 built from two lines; the lx prefix must be bound by the
        /// surrounding text for the file to parse.
        /// </summary>
        static string HeTunnelProfile(double sta) =>
            $"<TunnelProfile sta=\"{sta}\"><TunnelProfileLayer name=\"L1\"><TunnelCoordGeom name=\"P1\"><lx:Line><lx:Start>-4 0</lx:Start><lx:End>-4 5</lx:End></lx:Line>" +
            "<lx:Line><lx:Start>-4 5</lx:Start><lx:End>4 5</lx:End></lx:Line></TunnelCoordGeom></TunnelProfileLayer></TunnelProfile>";

        /// <summary>
        /// Two single-triangle TIN surfaces; tests rename only "Top" and expect "Ground" to come
        /// back byte-for-byte equal in XML terms.
        /// </summary>
        const string Surfaces = "<Surfaces><Surface name=\"Ground\"><Definition surfType=\"TIN\"><Pnts><P id=\"1\">0 0 10</P><P id=\"2\">0 100 11</P><P id=\"3\">100 0 12</P></Pnts><Faces><F>1 2 3</F></Faces></Definition></Surface>" +
            "<Surface name=\"Top\"><Definition surfType=\"TIN\"><Pnts><P id=\"1\">0 0 20</P><P id=\"2\">0 50 21</P><P id=\"3\">50 0 22</P></Pnts><Faces><F>1 2 3</F></Faces></Definition></Surface></Surfaces>";

        /// <summary>
        /// The "Road" string lines: Axis at offset 0 carries the profile, Left sits at -5 and Right
        /// at +5, which is where RightClick aims.
        /// </summary>
        static readonly string StringLines = "<Alignments name=\"Road\">" + Alg("Axis", 0, Profile) + Alg("Left", -5) + Alg("Right", 5) + "</Alignments>";

        /// <summary>
        /// ToolStrip.OnItemClicked is protected. Invoking it raises ItemClicked the way a real
        /// click does, so the menu's handlers run without a mouse.
        /// </summary>
        static readonly MethodInfo OnItemClicked = typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// A fresh GUID folder per instance; xUnit builds a new instance for each test, so no two
        /// tests share files.
        /// </summary>
        readonly string _Dir = Path.Combine(Path.GetTempPath(), "viewedit_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set only by Drawing, so it stays null in tests that never draw; hence the
        /// null-conditional in Dispose.
        /// </summary>
        Form _Form;

        public ViewerEditTests() { Directory.CreateDirectory(_Dir); }

        public void Dispose()
        {
            // The form goes first, then the recursive delete removes both the job file and the
            // saved file.
            _Form?.Dispose();
            Directory.Delete(_Dir, true);
        }

        /// <summary>As Program.Main and Program.ParseJob, without the dialogs.</summary>
        JobBase Open(string jobSwitch, string path)
        {
            JobBase job = ViewerJobs.Open(jobSwitch, path);
            // Mirrors the active-layer box. Copy and move menu items act on the selected layer, so
            // a job with layers always has one selected.
            if (job.LayerCollection.Count > 0)
                job.LayerCollection.Selected = job.LayerCollection[0];   // as the active-layer box
            return job;
        }

        JobBase Write(string jobSwitch, string body, string name = "job.xml")
        {
            string path = Path.Combine(_Dir, name);
            // The body is wrapped in ViewerJobs.Head and Tail. The default name job.xml keeps the
            // parsed file apart from saved.xml, since Save needs the parsed file still present.
            File.WriteAllText(path, ViewerJobs.Head + body + ViewerJobs.Tail);
            return Open(jobSwitch, path);
        }

        /// <summary>As MainForm's Save button, to a file of its own.</summary>
        XDocument Save(JobBase job, string name = "saved.xml")
        {
            string path = Path.Combine(_Dir, name);
            // Save reports failure by returning false, not by throwing, so the result is asserted
            // before the file is read back.
            Assert.True(job.Save(new StreamWriter(path)));
            return XDocument.Load(path);
        }

        /// <summary>
        /// Alignments are looked up by name among the job's geometry, typed as XmlAlignment.
        /// </summary>
        static XmlAlignment Find(JobBase job, string name) => job.GeometryCollection.Find<XmlAlignment>(name);

        static Control Ctrl(Form form, string name) => form.Controls[name];

        /// <summary>A button's click, whatever window has the focus while the tests run.</summary>
        static void Click(Control button) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });

        /// <summary>As the right-click menu's Properties item: the dialog over the alignment.</summary>
        static void Properties(JobBase job, XmlAlignment alg, Action<XmlAligmentPropertiesForm> edit)
        {
            // The dialog works on the live alignment and job, so accepted edits change the
            // in-memory model before any Save.
            using (var form = new XmlAligmentPropertiesForm(alg, job))
            {
                // Show rather than ShowDialog keeps control in the test, so edit can set boxes and
                // OK can be clicked.
                form.Show();
                edit(form);
                // Controls are found by their designer names; a misspelt name yields no control
                // and the click fails.
                Click(Ctrl(form, "btnOK"));
                // OK only counts as accepted if the dialog set its result. Invalid input would
                // leave a different result here.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        /// <summary>The drawing as MainForm sets it up, with its right-click controller.</summary>
        MouseRightClickController Drawing(JobBase job)
        {
            // A fixed client size gives the canvas a definite world-to-screen mapping for
            // RightClick to use.
            _Form = new Form { ClientSize = new Size(600, 400) };
            var panel = new PanelControl { Dock = DockStyle.Fill };
            _Form.Controls.Add(panel);
            // The form is shown before the job is added and zoomed, so ZoomAll fits every
            // alignment into the laid-out panel.
            _Form.Show();
            panel.ItemCollection.Add(job);
            // After ZoomAll all three test offsets (-10 to 40 across, 0 to 100 along) are on
            // screen, so each click point maps inside the panel.
            panel.ZoomAll();
            var controller = new MouseRightClickController(panel);
            panel.RightClickController = controller;
            // IJobController is found by name in the Viewer assembly and Start is called on it.
            // This binds the controller to the job, as MainForm does.
            typeof(JobBase).Assembly.GetType("Viewer.IJobController").GetMethod("Start").Invoke(controller, new object[] { job });
            return controller;
        }

        /// <summary>A right click on the drawing at (x, y), then a click on the named menu item.</summary>
        static void RightClick(MouseRightClickController controller, double x, double y, string item)
        {
            // The controller keeps its panel in a private field; the panel is needed for its axes
            // and as the MouseUp sender.
            var panel = (PanelControl)controller.GetType().GetField("_DrawControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
            // World coordinates are converted to pixels and truncated to int. For example, (50,
            // -5) lands on the middle of Left, 5 units below Axis.
            var e = new MouseEventArgs(MouseButtons.Right, 1, (int)panel.Canvas.AxisX.World2Screen(x), (int)panel.Canvas.AxisY.World2Screen(y), 0);
            ((IMouseController)controller).MouseUp(panel, e);
            // Items are matched by Name. A missing item yields null, and the assert message then
            // lists the names the menu did offer.
            ToolStripItem menuItem = controller.ContextMenu.Items[item];
            Assert.True(menuItem != null, string.Join(",", controller.ContextMenu.Items.Cast<ToolStripItem>().Select(i => i.Name)));
            OnItemClicked.Invoke(controller.ContextMenu, new object[] { new ToolStripItemClickedEventArgs(menuItem) });
            // Closing the menu leaves the next right click to rebuild it for whatever lies under
            // the new point.
            controller.ContextMenu.Close();
        }

        /// <summary>
        /// Single throws unless exactly one "RR Stringline Layer" feature carries a name property
        /// with this value.
        /// </summary>
        static XElement Layer(XDocument doc, string name) =>
            doc.Descendants(L + "Feature").Single(f => (string)f.Attribute("code") == "RR Stringline Layer" &&
                f.Elements(L + "Property").Any(p => (string)p.Attribute("label") == "name" && (string)p.Attribute("value") == name));

        /// <summary>
        /// Repeated properties with one label are joined with "|", so two excluded entries read
        /// "ChCL|CL"; a label that is absent gives "".
        /// </summary>
        static string Prop(XElement feature, string label) =>
            string.Join("|", feature.Elements(L + "Property").Where(p => (string)p.Attribute("label") == label).Select(p => (string)p.Attribute("value")));

        [Fact]
        public void SaveAfterASurfaceLayerRenameGivesTheOriginalWithOnlyThatSurfaceRenamed()
        {
            JobBase job = Write("--dtm", Surfaces);
            // The expected document is the file as written, before any edit, so the comparison
            // covers everything that must stay untouched.
            XDocument expected = XDocument.Load(job.Filename);
            job.LayerCollection["Top"].Name = "Roof";   // as the layers dialog's name box

            expected.Descendants(L + "Surface").Single(s => (string)s.Attribute("name") == "Top").SetAttributeValue("name", "Roof");
            XDocument saved = Save(job);
            // DeepEquals compares the whole tree; on failure the saved XML is printed for
            // inspection.
            Assert.True(XNode.DeepEquals(expected.Root, saved.Root), saved.ToString());
        }

        [Fact]
        public void SaveFailsWhenTheParsedFileIsGone()
        {
            // MainForm shows ErrFileUnhandled for this result.
            JobBase job = Write("--dtm", Surfaces);
            // A rename is made first, so that Save has an edit to write and must read the parsed
            // file to do it.
            job.LayerCollection["Top"].Name = "Roof";
            File.Delete(job.Filename);
            Assert.False(job.Save(new StreamWriter(Path.Combine(_Dir, "saved.xml"))));
        }

        [Fact]
        public void PropertiesRenameAndNewStartChainageShiftSegmentsProfilesCrossSectionsAndHexagonData()
        {
            JobBase job = Write("--road", "<Alignments name=\"Road\">" + Alg("Axis", 0, Profile + "<CrossSects>" + Section(0) + Section(50) + "</CrossSects>") + "</Alignments>" +
                ViewerJobs.He + "<Alignments name=\"Road\"><Alignment name=\"Axis\">" + HeSection(0) + HeSection(50) + "</Alignment></Alignments></HexagonLandXML>");
            // Cross sections in the file make this a cross-section road job, the type whose dialog
            // disables reversing.
            Assert.Equal(JobType.RoadCrSec, job.Type);

            Properties(job, Find(job, "Axis"), form =>
            {
                // Reversing is not offered for an alignment with cross sections.
                Assert.False(Ctrl(form, "btnOppositeDirection").Enabled);
                Ctrl(form, "uxName").Text = "Main";
                // A start of 1000 from 0 shifts every station by +1000: PVIs 0 and 100 become 1000
                // and 1100, and sections 0 and 50 become 1000 and 1050.
                Ctrl(form, "uxStaStart").Text = "1000";
            });

            XDocument saved = Save(job);
            XElement alg = saved.Descendants(L + "Alignment").Single();
            Assert.Equal("Main", (string)alg.Attribute("name"));
            Assert.Equal("1000", (string)alg.Attribute("staStart"));
            Assert.Equal("1000", (string)alg.Descendants(L + "Line").Single().Attribute("staStart"));
            Assert.Equal("1000", (string)alg.Element(L + "Profile").Attribute("staStart"));
            Assert.Equal(new[] { "1000 10", "1100 12" }, alg.Descendants(L + "PVI").Select(p => p.Value));
            Assert.Equal(new[] { "1000", "1050" }, alg.Descendants(L + "CrossSect").Select(c => (string)c.Attribute("sta")));
            // The Hexagon copy of the alignment must follow both the rename and the station shift.
            XElement he = saved.Descendants(H + "Alignment").Single();
            Assert.Equal("Main", (string)he.Attribute("name"));
            Assert.Equal(new[] { "1000", "1050" }, he.Elements(H + "CrossSect").Select(c => (string)c.Attribute("sta")));
        }

        [Fact]
        public void NewStartChainageShiftsTheTunnelDesignAndItsRotations()
        {
            // Two tunnel profiles at stations 10 and 40, and a rotation table whose only row
            // starts at 10.
            JobBase job = Write("--tunnel", "<Alignments name=\"Road\">" + Alg("C1", 0, Profile) + "</Alignments>" + ViewerJobs.He +
                "<Alignments name=\"Road\"><Alignment name=\"C1\"><TunnelProfiles name=\"T\">" + HeTunnelProfile(10) + HeTunnelProfile(40) +
                "<RRTunnelLayers><RRTunnelLayer name=\"L1\" profileType=\"vertical\" rotate=\"true\" rotationTable=\"R1\" show=\"true\" /></RRTunnelLayers>" +
                "<RRTunnelRotations><RRTunnelRotationTable name=\"R1\"><RRTunnelRotation staStart=\"10\" RotateOffsetHz=\"0\" RotateOffsetVt=\"0\" Rotation=\"2\" /></RRTunnelRotationTable></RRTunnelRotations>" +
                "</TunnelProfiles></Alignment></Alignments></HexagonLandXML>");
            XmlAlignment c1 = Find(job, "C1");

            Properties(job, c1, form =>
            {
                Assert.False(Ctrl(form, "btnOppositeDirection").Enabled);
                // A new start of 100 shifts everything by +100, so 10 and 40 become 110 and 140
                // and the rotation row becomes 110.
                Ctrl(form, "uxStaStart").Text = "100";
            });

            // The in-memory tunnel model is checked before Save, showing the dialog itself shifted
            // it.
            Assert.Equal(new[] { 110.0, 140.0 }, c1.TunnelProfiles.TunnelModel.FindLayer("L1").ProfileCollection.Select(p => p.Chainage));
            XElement tunnel = Save(job).Descendants(H + "TunnelProfiles").Single();
            Assert.Equal(new[] { "110", "140" }, tunnel.Elements(H + "TunnelProfile").Select(p => (string)p.Attribute("sta")));
            Assert.Equal("110", (string)tunnel.Descendants(H + "RRTunnelRotation").Single().Attribute("staStart"));
        }

        [Fact]
        public void ARenameOfATunnelCentrelineWithoutTunnelProfilesIsSaved()
        {
            // The job records its new, empty tunnel-profiles block as added at the centreline, where the rename stands too.
            JobBase job = Write("--tunnel", "<Alignments name=\"Road\">" + Alg("C1", 0, Profile) + "</Alignments>");
            // No Hexagon block is written here, so the centreline has no tunnel profiles at all.
            Properties(job, Find(job, "C1"), form => Ctrl(form, "uxName").Text = "Main");
            Assert.Equal("Main", (string)Save(job).Descendants(L + "Alignment").Single().Attribute("name"));
        }

        [Fact]
        public void ChangeDirectionReversesTheSegmentsAndTheProfile()
        {
            JobBase job = Write("--road", StringLines);
            Properties(job, Find(job, "Axis"), form => Click(Ctrl(form, "btnOppositeDirection")));

            XElement axis = Save(job).Descendants(L + "Alignment").Single(a => (string)a.Attribute("name") == "Axis");
            XElement line = axis.Descendants(L + "Line").Single();
            // Reversal swaps the ends: the line now starts at "0 100" and ends at "0 0".
            Assert.Equal(new[] { "0 100", "0 0" }, new[] { line.Element(L + "Start").Value, line.Element(L + "End").Value });
            // Stations are mirrored as 100 minus s: the old (100, 12) becomes (0, 12) and the old
            // (0, 10) becomes (100, 10).
            Assert.Equal(new[] { "0 12", "100 10" }, axis.Descendants(L + "PVI").Select(p => p.Value));
        }

        [Fact]
        public void ChangeDirectionReversesTheCoordGeomsAndKeepsTheGapBetweenThem()
        {
            // Two pieces, 0..50 and 60..100 east, with a gap of 10.
            JobBase job = Write("--road", "<Alignments name=\"Road\"><Alignment name=\"Axis\" staStart=\"0\" length=\"90\">" +
                "<CoordGeom><Line staStart=\"0\"><Start>0 0</Start><End>0 50</End></Line></CoordGeom>" +
                "<CoordGeom><Line staStart=\"60\"><Start>0 60</Start><End>0 100</End></Line></CoordGeom></Alignment></Alignments>");
            Properties(job, Find(job, "Axis"), form => Click(Ctrl(form, "btnOppositeDirection")));

            XElement[] lines = Save(job).Descendants(L + "Line").ToArray();
            // The old 60..100 piece (length 40) now comes first at 0..40; the gap of 10 keeps the
            // old 0..50 piece starting at 50.
            Assert.Equal(new[] { "0", "50" }, lines.Select(l => (string)l.Attribute("staStart")));
            Assert.Equal(new[] { "0 100", "0 50" }, lines.Select(l => l.Element(L + "Start").Value));
        }

        [Fact]
        public void EditsAfterAReplacedAlignmentAreSavedToo()
        {
            // The reversed Axis is written whole; its segment headers, rewritten for the new start, lie inside it.
            JobBase job = Write("--road", StringLines);
            Properties(job, Find(job, "Axis"), form =>
            {
                Click(Ctrl(form, "btnOppositeDirection"));
                Ctrl(form, "uxStaStart").Text = "500";
            });
            // Right is edited after Axis was replaced whole, so this rename must still be found
            // and written.
            Properties(job, Find(job, "Right"), form => Ctrl(form, "uxName").Text = "RightEdge");

            XDocument saved = Save(job);
            // Document order is kept, and Axis keeps its name through the reversal.
            Assert.Equal(new[] { "Axis", "Left", "RightEdge" }, saved.Descendants(L + "Alignment").Select(a => (string)a.Attribute("name")));
            XElement axis = saved.Descendants(L + "Alignment").First();
            // The alignment and its line both carry the new start of 500, and the line starts at
            // the old far end, "0 100".
            Assert.Equal(new[] { "500", "500", "0 100" }, new[] { (string)axis.Attribute("staStart"), (string)axis.Descendants(L + "Line").Single().Attribute("staStart"),
                axis.Descendants(L + "Start").Single().Value });
        }

        [Fact]
        public void StringLineMenuChangesAreWrittenToTheStringlineLayersFeatureAndReadBack()
        {
            JobBase job = Write("--road", StringLines);
            MouseRightClickController menu = Drawing(job);
            // A click at (50, -5) hits Left.
            RightClick(menu, 50, -5, "_@RCL");      // Left becomes the centerline of "Road"
            RightClick(menu, 50, 5, "_EX");         // Right is no longer exported
            // As the new-layer button; its generated name is read back through second.Name.
            ILayer second = job.CreateNewLayer();   // as the new-layer button
            job.LayerCollection.Selected = second;
            RightClick(menu, 50, -5, "_CO");        // Left copied to the new layer
            RightClick(menu, 50, 0, "_MO");         // Axis moved to the new layer
            Assert.False(Find(job, "Right").IsEnable);

            XDocument saved = Save(job);
            // One layer feature per layer, found by name: the original "Road" and the new one.
            XElement road = Layer(saved, "Road"), other = Layer(saved, second.Name);
            // Road now lists only Left, because Axis moved out and Right is disabled; Left is also
            // its centerline.
            Assert.Equal(new[] { "Left", "Left", "Right" }, new[] { road.Nodes().OfType<XText>().Single().Value, Prop(road, "centerline"), Prop(road, "DisabledAlignments") });
            Assert.Equal("Left,Axis", other.Nodes().OfType<XText>().Single().Value);

            // Reopening the saved file checks that the layer feature is read back, not just
            // written.
            JobBase again = Open("--road", Path.Combine(_Dir, "saved.xml"));
            var layers = again.LayerCollection.Cast<ILayer>().OfType<RoadLayer>().ToList();
            Assert.Equal(new[] { "Road", second.Name }, layers.Select(l => l.Name));
            Assert.Equal("Left", layers[0].Centerline.Name);
            Assert.Equal(new[] { "Left", "Axis" }, layers[1].GeometryCollection.Gets<XmlAlignment>().Select(a => a.Name));
        }

        [Fact]
        public void StringLineLayersOfAFileWithAHexagonBlockAreWrittenToRRStringLineLayers()
        {
            // The block holds no RRStringLineLayers yet; Save adds them there, not to the feature.
            JobBase job = Write("--road", StringLines + ViewerJobs.He + "<Point uniqueID=\"X1\"><PointCode code=\"A\" codeGroup=\"G\" /></Point></HexagonLandXML>");
            MouseRightClickController menu = Drawing(job);
            RightClick(menu, 50, -5, "_@RCL");
            // Right belonged only to Road, so removing it leaves it in no layer.
            RightClick(menu, 50, 5, "_RE");         // Right removed from its only layer: disabled

            XDocument saved = Save(job);
            Assert.DoesNotContain(saved.Descendants(L + "Feature"), f => (string)f.Attribute("code") == "RR Stringline Layers");
            XElement layer = saved.Descendants(H + "RRStringLineLayer").Single();
            // The Hexagon layer element carries the name, the centre line and the included string
            // lines as attributes.
            Assert.Equal(new[] { "Road", "Left", "Axis,Left" }, new[] { "name", "centreLine", "inclStringlines" }.Select(a => (string)layer.Attribute(a)));
            // On this path a disabled alignment leaves the file.
            Assert.Equal(new[] { "Axis", "Left" }, saved.Descendants(L + "Alignment").Select(a => (string)a.Attribute("name")));

            JobBase again = Open("--road", Path.Combine(_Dir, "saved.xml"));
            Assert.Equal("Left", ((RoadLayer)again.LayerCollection["Road"]).Centerline.Name);
        }

        [Fact]
        public void ARoadWhoseFirstAlignmentHasNoCrossSectionsIsSaved()
        {
            // Left, which comes first, has no cross sections; only Axis does.
            JobBase job = Write("--road", "<Alignments name=\"Road\">" + Alg("Left", -5) + Alg("Axis", 0, Profile + "<CrossSects>" + Section(0) + Section(50) + "</CrossSects>") + "</Alignments>");
            // One alignment with cross sections is enough for the cross-section road type.
            Assert.Equal(JobType.RoadCrSec, job.Type);
            Assert.Equal(new[] { "Left", "Axis" }, Save(job).Descendants(L + "Alignment").Select(a => (string)a.Attribute("name")));
        }

        [Fact]
        public void AJobWhoseHexagonBlockHasASectionAtNoStationOpensAndSaves()
        {
            // The Hexagon section at 20 has no LandXML section at that station, which holds only 0
            // and 50. Opening runs on a task so a hang fails after 20 seconds instead of stalling
            // the run.
            var open = System.Threading.Tasks.Task.Run(() => Write("--road", "<Alignments name=\"Road\">" + Alg("Axis", 0, Profile + "<CrossSects>" + Section(0) + Section(50) + "</CrossSects>") + "</Alignments>" +
                ViewerJobs.He + "<Alignments name=\"Road\"><Alignment name=\"Axis\">" + HeSection(0) + HeSection(20) + "</Alignment></Alignments></HexagonLandXML>"));
            Assert.True(open.Wait(TimeSpan.FromSeconds(20)), "the job does not open");
            // Only the two LandXML cross sections are expected in the saved file.
            Assert.Equal(2, Save(open.Result).Descendants(L + "CrossSect").Count());
        }

        [Fact]
        public void ARailLayerKeepsItsRailsWhenAnotherAlignmentNameIsPartOfThem()
        {
            // "R" has no role, so it is cut from the stringlines; "R1" must stay whole.
            JobBase job = Write("--rail", "<Alignments name=\"Track\">" + Alg("CL", 0, Profile) + Alg("R1", -10) + Alg("R2", 10) + Alg("R", 40) + "</Alignments>");
            MouseRightClickController menu = Drawing(job);
            RightClick(menu, 50, -10, "_@TR1");
            RightClick(menu, 50, 10, "_@TR2");
            // The expected list shows whole names only: R is gone while R1 and R2 are intact.
            Assert.Equal("CL,R1,R2", Layer(Save(job), "Track").Nodes().OfType<XText>().Single().Value);
        }

        [Fact]
        public void RailMenuRolesAreKeptInTheTrackLayer()
        {
            JobBase job = Write("--rail", "<Alignments name=\"Track\">" + Alg("CL", 0, Profile) + Alg("ChCL", 20) + Alg("R1", -10) + Alg("R2", 10) + Alg("Other", 40) + "</Alignments>");
            var track = (RailLayer)job.LayerCollection["Track"];
            // Before any menu click the track layer's centerline is CL.
            Assert.Equal("CL", track.Centerline.Name);
            MouseRightClickController menu = Drawing(job);
            // ChCL at offset 20 becomes the chainage centerline; R1 at -10 and R2 at +10 become
            // the two rails.
            RightClick(menu, 50, 20, "_@ChCenterLn");
            RightClick(menu, 50, -10, "_@TR1");
            RightClick(menu, 50, 10, "_@TR2");

            XElement layer = Layer(Save(job), "Track");
            Assert.Equal("CL,ChCL,R1,R2", layer.Nodes().OfType<XText>().Single().Value);
            // Other, which has no role, is saved as disabled; the excluded property appears twice.
            Assert.Equal(new[] { "CL", "ChCL|CL", "Other" }, new[] { "centerline", "excluded", "DisabledAlignments" }.Select(p => Prop(layer, p)));

            var again = (RailLayer)Open("--rail", Path.Combine(_Dir, "saved.xml")).LayerCollection["Track"];
            // Reopening restores each of the four roles from the saved properties.
            Assert.Equal(new[] { "CL", "ChCL", "R1", "R2" }, new[] { again.Centerline, again.ChainageCenterline, again.Rail1, again.Rail2 }.Select(a => a.Name));
        }
    }
}
