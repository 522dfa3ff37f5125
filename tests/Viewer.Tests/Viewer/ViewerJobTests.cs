/*
 * Builds small LandXML files from string fragments and writes each one, wrapped in ViewerJobs.Head
 * and Tail, into a per-test temporary folder. Each file is then opened through ViewerJobs.Open
 * with a job switch such as --road or --dtm. The tests check the job type and layer names each
 * file yields, and how layers pick up their centrelines, rails and surfaces. They also cover the
 * command-line parser, the persisted unit settings, and how PanelControl, XmlPropertiesToolBox and
 * AlignmentProyectionController respond to zoom and mouse input on a shown form, with private
 * members reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Viewer;
using Viewer.DrawControl;
using Viewer.HorizontalAlignment;
using Xunit;
using ZENLARIX;
using ZENLARIX.IO;
using ZENLARIX.LandXml;

namespace Viewer.Tests.Viewer
{
    /// <summary>
    /// Opens small LandXML files the way Viewer.Program joins the classes: CommandLineManager,
    /// App, Program.GetSerializer, JobBase.Parse, JobBase.Create and OnParsed.
    /// </summary>
    public class ViewerJobTests : IDisposable
    {
        /// <summary>
        /// A straight alignment running north. Start and End are Y X pairs, so offset is the
        /// easting and length is the distance north; inner places a profile or sections inside the
        /// alignment.
        /// </summary>
        static string Line(string name, double offset, double length, string inner = "") =>
            $"<Alignment name=\"{name}\" staStart=\"0\" length=\"{length}\"><CoordGeom><Line><Start>0 {offset}</Start><End>{length} {offset}</End></Line></CoordGeom>{inner}</Alignment>";

        /// <summary>
        /// A vertical profile that rises from 10 at station 0 to 12 at station 100.
        /// </summary>
        const string Profile = "<Profile><ProfAlign name=\"P\"><PVI>0 10</PVI><PVI>100 12</PVI></ProfAlign></Profile>";

        /// <summary>
        /// One cross section at station sta with a single surface; pts is a flat list of offset and
        /// elevation pairs.
        /// </summary>
        static string Section(double sta, string surf, string pts) =>
            $"<CrossSect sta=\"{sta}\"><CrossSectSurf name=\"{surf}\"><PntList2D>{pts}</PntList2D></CrossSectSurf></CrossSect>";

        /// <summary>
        /// A TIN surface whose points and faces are passed in as raw XML.
        /// </summary>
        static string Tin(string name, string pnts, string faces) =>
            $"<Surface name=\"{name}\"><Definition surfType=\"TIN\"><Pnts>{pnts}</Pnts><Faces>{faces}</Faces></Definition></Surface>";

        /// <summary>
        /// Axis carries the profile, and string lines run 5 m to either side of it.
        /// </summary>
        static readonly string StringLines = Line("Axis", 0, 100, Profile) + Line("Left", -5, 100) + Line("Right", 5, 100);

        /// <summary>
        /// One fragment per test file, keyed by the name that Open uses for the file.
        /// </summary>
        static readonly Dictionary<string, string> Files = new Dictionary<string, string>
        {
            ["dtm"] = "<Surfaces>" + Tin("Ground", "<P id=\"1\">0 0 10</P><P id=\"2\">0 100 12</P><P id=\"3\">100 100 15</P>", "<F>1 2 3</F>") +
                Tin("Design", "<P id=\"1\">20 20 9</P><P id=\"2\">20 80 9</P><P id=\"3\">80 50 9.5</P>", "<F>1 2 3</F>") + "</Surfaces>",
            ["pla"] = "<CgPoints><CgPoint name=\"P1\" code=\"TREE\">10 10 5</CgPoint><CgPoint name=\"P2\" code=\"POLE\">30 40 6</CgPoint><CgPoint name=\"P3\">50 50 7</CgPoint></CgPoints>" +
                "<PlanFeatures name=\"PF\"><PlanFeature name=\"Fence\"><CoordGeom><Line><Start>0 0</Start><End>0 60</End></Line></CoordGeom></PlanFeature>" +
                "<PlanFeature name=\"Kerb\"><CoordGeom><Line><Start>60 0</Start><End>60 60</End></Line></CoordGeom></PlanFeature></PlanFeatures>" +
                "<Parcels><Parcel name=\"Lot1\"><CoordGeom><Line><Start>70 70</Start><End>70 90</End></Line><Line><Start>70 90</Start><End>90 90</End></Line>" +
                "<Line><Start>90 90</Start><End>70 70</End></Line></CoordGeom></Parcel></Parcels>" +
                ViewerJobs.He + "<PlanFeature name=\"Fence\"><LineCode code=\"FN\" codeGroup=\"Boundaries\"/></PlanFeature><Parcel name=\"Lot1\"><AreaCode code=\"LOT\" codeGroup=\"Areas\"/></Parcel></HexagonLandXML>",
            ["pla11"] = "<PlanFeatures name=\"PF\"><PlanFeature name=\"Fence\"><CoordGeom><Line><Start>0 0</Start><End>0 60</End></Line></CoordGeom>" +
                "<Feature code=\"lineCode\"><Property label=\"codeGroup\" value=\"Fences\"/></Feature></PlanFeature></PlanFeatures>",
            ["crsec"] = "<Alignments name=\"Road\">" + Line("Axis", 0, 100, Profile + "<CrossSects>" +
                Section(0, "Road", "-5 9.8 0 10 5 9.8") + Section(50, "Road", "-5 10.8 0 11 5 10.8") + "</CrossSects>") + "</Alignments>",
            ["strln"] = "<Alignments name=\"Road\">" + StringLines + "</Alignments>",
            ["wide"] = "<Alignments name=\"Road\">" + Line("West", 0, 350) + Line("East", 400, 350) + "</Alignments>",
            ["hexagon"] = "<Alignments name=\"Road\">" + StringLines + "</Alignments>" + ViewerJobs.He + "<Alignments name=\"Road\"><RRStringLineLayers>" +
                "<RRStringLineLayer name=\"Carriageway\" centreLine=\"Axis\" inclStringlines=\"Left,Right\" /><RRStringLineLayer name=\"Verge\" centreLine=\"Axis\" inclStringlines=\"Left\" />" +
                "</RRStringLineLayers></Alignments></HexagonLandXML>",
            ["feature"] = "<Alignments name=\"Road\">" + StringLines + "<Feature code=\"RR Stringline Layers\"><Feature code=\"RR Stringline Layer\">" +
                "<Property label=\"name\" value=\"Lanes\"/><Property label=\"centerline\" value=\"Axis\"/>Axis,Left</Feature></Feature></Alignments>",
            ["rail"] = "<Alignments name=\"Track\">" + Line("CL", 0, 200, Profile + "<CrossSects>" + Section(0, "Rails", "-0.7175 50.1 0.7175 50.1") +
                Section(200, "Rails", "-0.7175 52.1 0.7175 52.1") + "</CrossSects>") + Line("CH", 0.01, 200) + Line("R1", -0.7175, 200) + Line("R2", 0.7175, 200) +
                "</Alignments>" + ViewerJobs.He + "<Alignments name=\"Track\"><RRStringLineLayers><RRStringLineLayer name=\"Track1\" centreLine=\"CL\" inclStringlines=\"CH,R1,R2\" excluded=\"CH\" />" +
                "</RRStringLineLayers></Alignments></HexagonLandXML>",
            ["tunnel"] = "<Alignments name=\"Tunnel\">" + Line("TAxis", 0, 100, Profile + "<TunnelProfiles name=\"T\" profileType=\"vertical\">" +
                "<TunnelProfile sta=\"10\"><TunnelProfSurf name=\"Lining\" state=\"proposed\"><TunnelCoordGeom name=\"Box\"><Line><Start>0 -4</Start><End>5 -4</End></Line>" +
                "<Line><Start>5 -4</Start><End>5 4</End></Line></TunnelCoordGeom></TunnelProfSurf></TunnelProfile></TunnelProfiles>") + "</Alignments>",
        };

        /// <summary>
        /// Each test instance gets its own folder, which Dispose deletes along with its files.
        /// </summary>
        readonly string _Dir = Path.Combine(Path.GetTempPath(), "viewer_" + Guid.NewGuid().ToString("N"));

        public ViewerJobTests() { Directory.CreateDirectory(_Dir); }

        public void Dispose() { Directory.Delete(_Dir, true); }

        /// <summary>As Program.Main and ParseJob, without the dialogs.</summary>
        JobBase Open(string jobSwitch, string file)
        {
            string path = Path.Combine(_Dir, file + ".xml");
            // The fragment is wrapped in the shared head and tail before the file is opened with
            // the switch.
            File.WriteAllText(path, ViewerJobs.Head + Files[file] + ViewerJobs.Tail);
            return ViewerJobs.Open(jobSwitch, path);
        }

        /// <summary>
        /// Layer names in collection order, joined with | so they can be compared with one expected
        /// string.
        /// </summary>
        static string Names(JobBase job) => string.Join("|", job.LayerCollection.Cast<ILayer>().Select(l => l.Name));

        [Theory]
        [InlineData("--dtm", "dtm", JobType.Dtm, "Ground|Design")]
        [InlineData("--pla", "pla", JobType.Pla, "TREE|POLE|0|Boundaries|Areas")]
        [InlineData("--pla", "pla11", JobType.Pla, "Fences")]
        [InlineData("--road", "crsec", JobType.RoadCrSec, "<Alignment>_Axis|Road")]
        [InlineData("--road", "hexagon", JobType.RoadStrLn, "Carriageway|Verge")]
        [InlineData("--road", "feature", JobType.RoadStrLn, "Lanes")]
        [InlineData("--road", "strln", JobType.RoadStrLn, "Road")]
        [InlineData("--rail", "rail", JobType.Rail, "Track1|Track1_Rails")]
        [InlineData("--tunnel", "tunnel", JobType.Tunnel, "TAxis|Lining")]
        public void EachJobTypeOpensWithTheLayersOnParsedBuilds(string jobSwitch, string file, JobType type, string layers)
        {
            JobBase job = Open(jobSwitch, file);
            Assert.Equal(type, job.Type);
            // The resource text D2F.Common.Alignment is swapped for a placeholder, so the
            // expectations do not depend on its value.
            Assert.Equal(layers, Names(job).Replace(D2F.Common.Alignment, "<Alignment>"));
        }

        [Fact]
        public void TheAlignmentsAfterAHexagonBlockAreRead()
        {
            string path = Path.Combine(_Dir, "hefirst.xml");
            // The Hexagon block is closed before the alignments start, so the alignments follow it
            // in the file.
            File.WriteAllText(path, ViewerJobs.Head + ViewerJobs.He + "</HexagonLandXML>" + Files["strln"] + ViewerJobs.Tail);
            JobBase job = ViewerJobs.Open("--road", path);
            Assert.Equal("Road", Names(job));
            // Axis, Left and Right are all expected among the geometry.
            Assert.Equal(3, job.GeometryCollection.Gets<XmlAlignment>().Count());
        }

        [Fact]
        public void AProcessingInstructionInTheFileDoesNotCutTheFileShort()
        {
            // Without a HexagonLandXML 1.2 block Program.GetSerializer rewrites the file in place.
            string path = Path.Combine(_Dir, "pi.xml");
            // A processing instruction is inserted inside Units, ahead of the alignments.
            File.WriteAllText(path, ViewerJobs.Head.Replace("</Units>", "<?note x?></Units>") + Files["strln"] + ViewerJobs.Tail);
            Assert.Equal("Road", Names(ViewerJobs.Open("--road", path)));
            // The last alignment must still be in the rewritten file, which shows the rewrite kept
            // the whole content.
            Assert.Contains("name=\"Right\"", File.ReadAllText(path));
        }

        [Fact]
        public void CrossSectionLayersHoldTheGeneratedSectionsAndTheUnnamedVerticesAreReported()
        {
            var job = (RoadCrSecJob)Open("--road", "crsec");
            Assert.Equal("Axis", job.Centerline.Name);
            // Layer 1 is the Road surface layer, and a line at station 50 comes from the second
            // cross section.
            Assert.Contains(job.LayerCollection[1].GeometryCollection.Cast<XmlGeometry>(), g => g is XmlLine line && line.StaStart == 50);
            // The section points have no names, so a report about automatic vertex naming is
            // expected.
            Assert.Contains(job.ReportCollection.Cast<ZENLARIX.Forms.ReportItem>(), r => r.Message.Contains(D2F.Viewer.MsgVertexAutomaticNaming));
        }

        [Fact]
        public void StringLineAndRailLayersTakeTheirCenterlineAndRails()
        {
            var road = (RoadLayer)Open("--road", "hexagon").LayerCollection[0];
            Assert.Equal("Axis", road.Centerline.Name);
            // Left and Right are expected first, in inclStringlines order, with the centre line
            // last.
            Assert.Equal(new[] { "Left", "Right", "Axis" }, road.GeometryCollection.Gets<XmlAlignment>().Select(a => a.Name));

            JobBase rail = Open("--rail", "rail");
            var track = (RailLayer)rail.LayerCollection[0];
            // CH, R1 and R2 from inclStringlines become the chainage centreline and the two rails,
            // in that order.
            Assert.Equal(new[] { "CL", "CH", "R1", "R2" }, new[] { track.Centerline.Name, track.ChainageCenterline.Name, track.Rail1.Name, track.Rail2.Name });
            Assert.True(rail.CanCreateNewLayers);
            // CreateNewLayer is expected to return a RailLayer and add it, taking the count from
            // two to three.
            Assert.IsType<RailLayer>(rail.CreateNewLayer());
            Assert.Equal(3, rail.LayerCollection.Count);
        }

        [Fact]
        public void ABadCommandLineIsRefusedWithTheHelpText()
        {
            // A job switch with no file, and coordinates with no job switch, are both refused.
            Assert.False(new CommandLineManager(new[] { "--road" }).Parse());
            Assert.False(new CommandLineManager(new[] { "-x1", "10", "file.xml" }).Parse());
            Assert.Contains("--tunnel", new CommandLineManager(new string[0]).Help());

            // "-y2 x" does not parse as a number; the expected point shows it becomes 0 while the
            // parse as a whole still succeeds.
            var good = new CommandLineManager(new[] { "--rail", "f.xml", "-x1", "10", "-y1", "20", "-x2", "810", "-y2", "x", "--ZalnoLix" });
            Assert.True(good.Parse());
            Assert.Equal(new System.Drawing.Point(10, 20), good.PointLeftUpperPt);
            Assert.Equal(new System.Drawing.Point(810, 0), good.PointRightBottom);
            Assert.True(good.ZalnoLix);
        }

        [Fact]
        public void ALayerRenameRenamesTheSurfaceAndAVisibilityChangeIsSignalled()
        {
            JobBase job = Open("--dtm", "dtm");
            var changed = new List<int>();
            ((IBindingList)job.LayerCollection).ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.ItemChanged) changed.Add(e.NewIndex); };

            // Index 1 is the Design surface, so both expected change events carry index 1.
            ILayer design = job.LayerCollection[1];
            design.Name = "Proposed";
            // Renaming the layer is expected to rename its surface geometry as well.
            Assert.Equal("Proposed", ((XmlSurface)design.GeometryCollection[0]).Name);

            design.IsVisible = false;
            Assert.False(design.IsVisible);
            // One ItemChanged event for the rename and one for the visibility change.
            Assert.Equal(new[] { 1, 1 }, changed);
        }

        [Fact]
        public void TheGraphicalSettingsAreKeptAndReadBack()
        {
            UnitConfig.Load();
            // The current value is read first, so the test can choose a different one and restore
            // the original afterwards.
            byte places = UnitConfig.DistanceUnit.DecimalPlaces;
            try
            {
                using (var panel = new PanelControl())
                using (var dialog = new GraphicalSettingDlg(panel.GraphicalSetting))
                {
                    dialog.Show();
                    ((CheckBox)Field(dialog, "chkGenScale")).Checked = false;
                    ((NumericUpDown)Field(dialog, "uxDecimalPlacesLinear")).Value = places == 1 ? 2 : 1;
                    // The private OK handler is invoked directly, as a button click would invoke
                    // it, and is expected to apply the dialog to the panel and save the unit
                    // settings.
                    typeof(GraphicalSettingDlg).GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
                    Assert.False(panel.GraphicalSetting.ShowScale);
                }
                byte chosen = places == 1 ? (byte)2 : (byte)1;
                // The in-memory value is reset to the old one, so Load returns the chosen value
                // only if OK actually saved it.
                UnitConfig.DistanceUnit.DecimalPlaces = places;
                UnitConfig.Load();
                Assert.Equal(chosen, UnitConfig.DistanceUnit.DecimalPlaces);
            }
            finally
            {
                // The original value is put back and saved even when an assertion has failed.
                UnitConfig.DistanceUnit.DecimalPlaces = places;
                UnitConfig.Save();
            }
        }

        /// <summary>
        /// An untyped reflection read of a private instance field.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        [Fact]
        public void ThePropertiesOfTheNearestAlignmentSegmentAreListed()
        {
            JobBase job = Open("--road", "strln");
            // As XmlPropertiesToolBox.SelectSegment for a click beside the axis.
            XmlAlignment alignment = job.LayerCollection.FindNearest<XmlAlignment>(out double dist, 1, 60);
            XmlSegment segment = alignment.FindNearest(out dist, 1, 60);
            ZENLARIX.Forms.PropertyTable table = new XmlPropertiesExtractor().TopExtract(segment);

            Assert.Equal("Axis", alignment.Name);
            // The decimal separator is normalised, so the check also holds under cultures that
            // write a comma.
            Assert.Equal("100.000", table[XmlPropertiesExtractor.GeometryLength].ToString().Replace(",", "."));
            Assert.Equal("0.000", table[XmlPropertiesExtractor.StaStart].ToString().Replace(",", "."));
        }

        [Fact]
        public void AClickBesideTheProfileAfterAPlanPickClearsTheToolBox()
        {
            JobBase job = Open("--road", "strln");
            using (var form = new Form { Width = 600, Height = 400 })
            using (var panel = new PanelControl { Dock = DockStyle.Fill })
            using (var toolBox = new XmlPropertiesToolBox(panel))
            {
                form.Controls.Add(panel);
                form.Show();
                panel.ItemCollection.Add(job);
                panel.ZoomAll();
                // As MainForm's properties button, then a click beside the axis.
                typeof(JobBase).Assembly.GetType("Viewer.IJobController").GetMethod("Start").Invoke(toolBox, new object[] { job });
                IMouseController mouse = toolBox;
                // World point 1, 60 is converted to screen pixels, which gives a click beside the
                // axis.
                mouse.MouseDown(panel, new MouseEventArgs(MouseButtons.Left, 1, (int)panel.Canvas.AxisX.World2Screen(1), (int)panel.Canvas.AxisY.World2Screen(60), 0));
                XmlGeometry picked = (XmlGeometry)Field(toolBox, "_GeometryRaised");
                // The picked geometry's LGOColor is expected to be -2 after the pick.
                Assert.Equal(-2, picked.LGOColor);

                // The vertical-alignment button, then a click left of the profile's first station.
                toolBox.VerticalAlignment = job.GeometryCollection.Find<XmlAlignment>("Axis");
                // Once the toolbox shows the vertical alignment, pixel 0,0 lies left of the
                // profile's first station.
                mouse.MouseDown(panel, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.Equal(D2F.Viewer.XmlToolBox, toolBox.Text);
                // The second click is expected to reset the title and to change the first pick's
                // LGOColor again.
                Assert.NotEqual(-2, picked.LGOColor);
            }
        }

        [Fact]
        public void ZoomAllShowsTheWholeJobInAPanelWiderThanTheJob()
        {
            // 400 m east-west by 350 m north-south, in a panel about twice as wide as tall.
            JobBase job = Open("--road", "wide");
            using (var form = new Form { Width = 800, Height = 400 })
            using (var panel = new PanelControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(panel);
                form.Show();
                panel.ItemCollection.Add(job);
                panel.ZoomAll();
                Axis x = panel.Canvas.AxisX, y = panel.Canvas.AxisY;
                // ZoomAll must fit both extents, and the failure message prints the axis ranges.
                Assert.True(x.Min <= 0 && x.Max >= 400 && y.Min <= 0 && y.Max >= 350, $"x {x.Min}..{x.Max} y {y.Min}..{y.Max}");
                // Before any paint, the panel's corners give the world's corners on both axes.
                Assert.Equal(x.Max, x.Screen2World(x.MaxPix), 6);
                // Screen Y grows downward, so the top pixel, MinPix, maps to the largest world Y.
                Assert.Equal(y.Max, y.Screen2World(y.MinPix), 6);
            }
        }

        [Fact]
        public void TheStationAndOffsetOfThePointUnderTheCursorAreShown()
        {
            JobBase job = Open("--road", "crsec");
            using (var form = new Form { Width = 600, Height = 400 })
            using (var panel = new PanelControl { Dock = DockStyle.Fill })
            {
                form.Controls.Add(panel);
                form.Show();
                panel.ItemCollection.Add(job);
                panel.ZoomAll();
                panel.Refresh();
                form.Activate();
                panel.Focus();
                // The panel is painted, activated and focused before the controller starts, and
                // the test asserts that the focus took hold.
                Assert.True(panel.Focused);
                var controller = new AlignmentProyectionController(panel);
                // As MainForm.SetupAlignmentProyectionController: IJobController.Start.
                typeof(AlignmentProyectionController).GetMethod("Viewer.IJobController.Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller, new object[] { job });
                Assert.Equal("Axis", controller.Alignment.Name);

                // The world point 3 m right of station 40 (the axis runs north along Y).
                int x = (int)Math.Round(panel.Canvas.AxisX.World2Screen(3)), y = (int)Math.Round(panel.Canvas.AxisY.World2Screen(40));
                // The private mouse-move handler is called directly with the screen position of
                // that world point.
                typeof(AlignmentProyectionController).GetMethod("DrawCtrl_MouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(controller, new object[] { panel, new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });
                // With precision 0 both values are rounded, so pixel rounding of the cursor
                // position cannot fail the check.
                Assert.Equal(40, controller.Chainage, 0);
                Assert.Equal(3, controller.Offset, 0);
            }
        }
    }
}
