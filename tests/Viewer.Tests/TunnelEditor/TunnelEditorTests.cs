/*
 * Exercises the Tunnel Editor end to end: designs are imported from LandXML, ASCII and InRoads
 * text written to a per-test temporary folder, saved and reloaded as .tpe projects, exported to
 * LandXML and PPS RH3, and edited through a live MainForm driven by MainController. Start wires
 * the window in the same order as the application and keeps it in _Ctrl, so that Dispose can close
 * it before deleting the folder. Answering lets a test call code that shows modal dialogs by
 * polling open forms on a UI timer. Field reaches private grids and binding sources by reflection,
 * so TypeInto can edit cells the way a user would.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TunnelEditor;
using Xunit;

namespace Viewer.Tests.Tunnel
{
    /// <summary>Windows Forms and the dialog timer must not run beside other test classes.</summary>
    [CollectionDefinition("TunnelEditor", DisableParallelization = true)]
    public class TunnelEditorCollection
    {
    }

    /// <summary>
    /// The Tunnel Editor's jobs through its own classes: the models, the importers and exporters, and
    /// the main window (MainController with MainForm, shown) as ApplicationController.Run joins them.
    /// Modal dialogs are answered by a timer.
    /// </summary>
    [Collection("TunnelEditor")]
    public class TunnelEditorTests : IDisposable
    {
        // Points are written "Y X". P1: floor, right wall, roof arc (centre below the chord), left wall.
        const string Geom = @"<TunnelCoordGeom name=""P1""><Line><Start>0 -3</Start><End>0 3</End></Line>
 <Line><Start>0 3</Start><End>3 3</End></Line><Curve rot=""ccw""><Start>3 3</Start><Center>1 0</Center><End>3 -3</End></Curve>
 <Line><Start>3 -3</Start><End>0 -3</End></Line></TunnelCoordGeom>";
        /// <summary>
        /// Metric LandXML with two TunnelProfile entries, at stations 100 and 120, that put layer
        /// L1 on profile P1. Feature/Property blocks make L1 vertical and not rotated, on table R1,
        /// and give R1 one row with rotation 0.02 and horizontal offset 0.5. The tests below read
        /// these numbers back, so changing one here changes their expectations.
        /// </summary>
        const string Plain = @"<?xml version=""1.0""?><LandXML><Units><Metric linearUnit=""meter"" /></Units>
<TunnelProfiles name=""T"">
 <TunnelProfile sta=""100""><TunnelProfSurf name=""L1"" desc=""first"">" + Geom + @"</TunnelProfSurf></TunnelProfile>
 <TunnelProfile sta=""120""><TunnelProfSurf name=""L1"" desc=""first"">" + Geom + @"</TunnelProfSurf></TunnelProfile>
 <Feature code=""RR Tunnel Layers""><Feature code=""RR Tunnel Layer""><Property label=""LayerName"" value=""L1"" />
  <Property label=""ProfileType"" value=""vertical"" /><Property label=""Rotate"" value=""NO"" /><Property label=""RotationTable"" value=""R1"" /></Feature></Feature>
 <Feature code=""RR Tunnel Rotations""><Feature code=""RR Tunnel Rotation Table""><Property label=""name"" value=""R1"" />
  <Feature code=""RR Tunnel Rotation""><Property label=""staStart"" value=""100"" /><Property label=""Rotation"" value=""0.02"" />
  <Property label=""RotateOffsetHz"" value=""0.5"" /><Property label=""RotateOffsetVt"" value=""0"" /></Feature></Feature></Feature>
</TunnelProfiles></LandXML>";
        /// <summary>
        /// Hexagon-schema variant with no Units element. Layer HL1 is perpendicular and rotated on
        /// table HR1, and its profile is a line plus an arc from 0 2 to 0 -2 around -1 0. In Y X
        /// order the arc's start lies 1 and 2 from the centre, so the import test expects a radius
        /// of sqrt(1 + 4) = sqrt(5), not the radius="2" attribute.
        /// </summary>
        const string Hexagon = @"<HexagonLandXML xmlns=""http://xml.hexagon.com/schema/HeXML-1.2"" xmlns:lx=""http://www.landxml.org/schema/LandXML-1.2"">
 <Alignments name=""A""><Alignment name=""C1""><TunnelProfiles name=""T"">
  <TunnelProfile sta=""10""><TunnelProfileLayer name=""HL1"" desc=""hex""><TunnelCoordGeom name=""P1"">
   <lx:Line><lx:Start>0 -2</lx:Start><lx:End>0 2</lx:End></lx:Line>
   <lx:Curve rot=""ccw"" crvType=""arc"" radius=""2""><lx:Start>0 2</lx:Start><lx:Center>-1 0</lx:Center><lx:End>0 -2</lx:End></lx:Curve>
  </TunnelCoordGeom></TunnelProfileLayer></TunnelProfile>
  <RRTunnelLayers><RRTunnelLayer name=""HL1"" profileType=""perpendicular"" rotate=""true"" rotationTable=""HR1"" show=""true"" /></RRTunnelLayers>
  <RRTunnelRotations><RRTunnelRotationTable name=""HR1""><RRTunnelRotation staStart=""10"" RotateOffsetHz=""0.5"" RotateOffsetVt=""1.5"" Rotation=""0.1"" /></RRTunnelRotationTable></RRTunnelRotations>
 </TunnelProfiles></Alignment></Alignments></HexagonLandXML>";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and never
        /// sees another test's files.
        /// </summary>
        readonly string _Dir = Path.Combine(Path.GetTempPath(), "tunnel_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set only by Start; Dispose uses it to close the main window a test opened.
        /// </summary>
        MainController _Ctrl;

        /// <summary>
        /// The folder exists before any test writes through Write or saves a project into it.
        /// </summary>
        public TunnelEditorTests()
        {
            Directory.CreateDirectory(_Dir);
        }

        public void Dispose()
        {
            // Tests that never call Start leave this null, so there is no window to dispose.
            if (_Ctrl != null)
                _Ctrl.MainForm.Dispose();
            // The recursive delete removes every imported, saved and exported file the test left
            // behind.
            Directory.Delete(_Dir, true);
        }

        /// <summary>
        /// Writes text into the test folder, overwriting a file of the same name, and returns the
        /// full path for an importer to read.
        /// </summary>
        string Write(string name, string text)
        {
            string path = Path.Combine(_Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// ImportFromLandXml reads Plain into a separate DesignModel, AddModel merges it into the
        /// new model's own design, and UpdateModel runs after the merge.
        /// </summary>
        TunnelModel PlainModel()
        {
            var model = new TunnelModel();
            model.DesignModel.AddModel(DesignModel.ImportFromLandXml(Write("plain.xml", Plain)));
            model.DesignModel.UpdateModel();
            return model;
        }

        /// <summary>The main window as ApplicationController.Run builds it, on the plain design.</summary>
        MainController Start()
        {
            // The order follows ApplicationController.Run: controller, model, then a form bound to
            // the controller, and New before the window is shown.
            _Ctrl = new MainController();
            _Ctrl.Model = new TunnelModel();
            _Ctrl.MainForm = new TunnelEditor.GUI.MainForm(_Ctrl);
            _Ctrl.New();
            _Ctrl.MainForm.Show();
            // The Plain design is merged only after New has run, so New does not empty it;
            // UpdateModel follows the merge, as in PlainModel.
            _Ctrl.Model.DesignModel.AddModel(PlainModel().DesignModel);
            _Ctrl.Model.DesignModel.UpdateModel();
            return _Ctrl;
        }

        /// <summary>Runs the action while a timer hands every modal dialog to the answer.</summary>
        static int Answering(Action action, Action<Form> answer)
        {
            // Holds every modal form already answered, so a dialog still open on the next tick is
            // not answered twice; its size is the return value.
            var dialogs = new System.Collections.Generic.HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread and keeps ticking inside a modal
            // dialog's own message loop, which is how the answer reaches a dialog that action is
            // blocked on.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // ToArray takes a copy first, because answering can close a form and change
                // Application.OpenForms while it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    if (dialogs.Add(f))
                        answer(f);
                }
            };
            // The timer runs only around action, and disposing it in finally stops the polling
            // even when action throws, so a later test's dialogs are not answered by this one.
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            // The number of distinct modal dialogs seen; for example, two imports that each ask
            // for a unit and show a summary give 4.
            return dialogs.Count;
        }

        static string Types(TheoreticalProfile profile)
        {
            // Segment types in order, separated by spaces, such as "Line Line Curve Line End", so
            // a profile's shape can be checked with one string comparison.
            return string.Join(" ", profile.SegmentCollection.Cast<MutatableSegment>().Select(s => s.SegmentType));
        }

        static T Field<T>(object owner, string name)
        {
            // GetField returns null for a misspelled or renamed field, and the test then fails
            // here with a NullReferenceException rather than with an assertion message.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// A saved .tpe project reloads with its file name, display unit, layer stations, profile
        /// links and rotation values.
        /// </summary>
        [Fact]
        public void ProjectSavedAsTpeOpensAgain()
        {
            TunnelModel model = PlainModel();
            // The display unit is set to feet before saving to show that it is stored in the
            // project, while the design keeps the metre unit it took from the Units element.
            model.LinearUnit = TunnelModel.LinearUnits.Foot;
            string file = Path.Combine(_Dir, "p.tpe");
            model.Save(file);

            var loaded = new TunnelModel();
            loaded.Load(file);

            Assert.Equal(file, loaded.FileName);
            Assert.Equal(TunnelModel.LinearUnits.Foot, loaded.LinearUnit);
            Assert.Equal(ZENLARIX.Units.LinearUnit.Meter, loaded.DesignModel.LinearUnit);
            Layer layer = loaded.DesignModel.FindLayer("L1");
            Assert.Equal(new[] { 100.0, 120.0 }, layer.ProfileCollection.Select(p => p.Chainage));
            // The parent links are restored, so a layer profile finds its theoretical profile.
            Assert.Equal(5, layer.ProfileCollection[0].GetTheoreticalProfile().SegmentCollection.Count);
            Assert.Equal(0.02, loaded.DesignModel.FindRotationTable("R1").RotationCollection[0].RotationValue);
        }

        [Fact]
        public void PlainTunnelProfilesBlockImports()
        {
            DesignModel model = DesignModel.ImportFromLandXml(Write("plain.xml", Plain));

            Assert.Equal(ZENLARIX.Units.LinearUnit.Meter, model.LinearUnit);
            // Both TunnelProfile entries use the same P1 geometry, and the import is expected to
            // hold it as a single theoretical profile.
            TheoreticalProfile profile = model.TheoreticalProfilesCollection.Single();
            // The five entries are P1's three Line elements and one Curve element in file order,
            // followed by a closing End segment.
            Assert.Equal("Line Line Curve Line End", Types(profile));
            Layer layer = model.LayerCollection.Single();
            Assert.Equal("first", layer.Description);
            // The Rotate property value "NO" is read as false.
            Assert.False(layer.Rotate);
            Assert.Equal("R1", layer.RotationTableName);
            Assert.All(layer.ProfileCollection, p => Assert.Equal("P1", p.TheoreticalProfileName));
            Assert.Equal(0.5, model.RotationTableCollection.Single().RotationCollection.Single().HzOffset);
        }

        [Fact]
        public void HexagonTunnelBlockImportsWithoutUnit()
        {
            DesignModel model = DesignModel.ImportFromLandXml(Write("hex.xml", Hexagon));

            // With no Units element the unit stays Unknown rather than falling back to metres.
            Assert.Equal(ZENLARIX.Units.LinearUnit.Unknown, model.LinearUnit);
            Layer layer = model.LayerCollection.Single();
            // Here profileType and rotate come from attributes on RRTunnelLayer, not from Feature
            // properties as in the plain file.
            Assert.Equal(TunnelEditor.Xml.Types.ProfileTypes.Perpendicular, layer.LayerType);
            Assert.True(layer.Rotate);
            Assert.Equal("HR1", layer.RotationTableName);
            MutatableSegment curve = model.TheoreticalProfilesCollection.Single().SegmentCollection[1];
            Assert.Equal(Segment.SegmentTypes.Curve, curve.SegmentType);
            // The arc's start and centre differ by 1 and 2, which gives sqrt(5) ≈ 2.236; Abs makes
            // the check independent of the radius's sign.
            Assert.Equal(Math.Sqrt(5), Math.Abs(curve.Radius), 6);
            Assert.Equal(1.5, model.RotationTableCollection.Single().RotationCollection.Single().VtOffset);
        }

        [Fact]
        public void XyRadiusTextGivesOneProfile()
        {
            // A radius on a point bends the segment that leaves it; a line that does not parse is skipped.
            string text = "-3 0\n3 0\n3 3 3\nnot a point\n-3 3\n-3 0\n";
            // The text is read from memory, so no file is needed. Five parsable points give four
            // segments plus End: "3 3 3" adds radius 3 to the segment that leaves it, and "not a
            // point" is dropped.
            TheoreticalProfile profile = DesignModel.ImportFromAscii(new StreamReader(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(text))));

            var segments = profile.SegmentCollection.Cast<MutatableSegment>().ToList();
            Assert.Equal("Line Line Curve Line End", Types(profile));
            Assert.Equal(3, segments[2].Radius);
            // The curve ends at the point "-3 3", and the test reads its first value as X.
            Assert.Equal(-3, segments[2].EndPoint.X);
        }

        [Fact]
        public void InroadsSectionsImportWithUniqueNames()
        {
            // The third data line lists three points and a trailing 3, which the test expects as
            // the radius of the arc through 3 3, 0 6 and -3 3.
            string section = "[Begin Section]\n[Name]=\"IR1\"\n[Description]=\"roof\"\n[Begin Data]\n-3 0|3 0\n3 0|3 3\n3 3|0 6|-3 3|3\n[End Data]\n[End Section]\n";
            // A block with no name and no [End Section] line.
            string unnamed = "[Begin Section]\n[Begin Data]\n0 0|1 1\n[End Data]\n";
            // The named block appears twice; the expected names show the second copy renamed IR11
            // and no profile taken from the unnamed block.
            var profiles = DesignModel.ImportFromAsciiInroad(new StreamReader(Write("ir.txt", section + unnamed + section)));

            Assert.Equal(new[] { "IR1", "IR11" }, profiles.Select(p => p.Name));
            Assert.Equal("roof", profiles[0].Description);
            MutatableSegment arc = profiles[0].SegmentCollection[2];
            Assert.Equal(Segment.SegmentTypes.Curve, arc.SegmentType);
            Assert.Equal(3, arc.Radius);
        }

        [Fact]
        public void ImportAsksForAMissingUnitAndRenamesClashes()
        {
            MainController ctrl = Start();
            string hex = Write("hex.xml", Hexagon);
            // Each import is expected to show two modal dialogs, the unit question and the import
            // summary, which makes the count of 4 checked below.
            int dialogs = Answering(() => { ctrl.ImportProfiles(hex); ctrl.ImportProfiles(hex); }, f =>
            {
                // SelectUnitForm keeps Meters; the import summary is closed.
                if (f is TunnelEditor.GUI.SelectUnitForm)
                    f.DialogResult = DialogResult.OK;
                else
                    f.Close();
            });

            Assert.Equal(4, dialogs);
            // P1 comes from Start, and each Hexagon import brings another P1, renamed with a
            // number appended: P11, then P12. HL1 and HR1 clash only on the second import, so they
            // gain a single suffix.
            Assert.Equal(new[] { "P1", "P11", "P12" }, ctrl.Model.DesignModel.TheoreticalProfilesCollection.Select(p => p.Name));
            Assert.Equal(new[] { "L1", "HL1", "HL11" }, ctrl.Model.DesignModel.LayerCollection.Select(l => l.Name));
            Assert.Equal(new[] { "R1", "HR1", "HR11" }, ctrl.Model.DesignModel.RotationTableCollection.Select(r => r.Name));
        }

        [Fact]
        public void EditingFormsOpenOnceEachAsTabs()
        {
            MainController ctrl = Start();
            // Six Show calls but five tabs, because the repeated ShowProfile("P1") is expected to
            // select the existing tab instead of adding one.
            ctrl.ShowProfilesOverview();
            ctrl.ShowProfile("P1");
            ctrl.ShowLayersOverview();
            ctrl.ShowLayer("L1");
            ctrl.ShowRotations();
            ctrl.ShowProfile("P1");
            // DoEvents lets the queued tab and layout work run before the tab pages are inspected.
            Application.DoEvents();

            Assert.Equal(new[] { "TheoreticalProfilesForm", "TheoreticalProfileForm", "LayersForm", "LayerForm", "RotationsForm" },
                ctrl.MainForm.TabControl.TabPages.Select(t => t.Form.GetType().Name));
            // The second ShowProfile selected the open tab, and the zoom strip works on its canvas.
            var profileForm = (TunnelEditor.GUI.TheoreticalProfileForm)ctrl.MainForm.TabControl.SelectedForm;
            Assert.Same(profileForm.CanvasControl, ctrl.MainForm.ZoomToolStripControl.CanvasControl);
            // Five rows, matching P1's five segments including End.
            Assert.Equal(5, Field<DataGridView>(profileForm, "uxSegments").Rows.Count);
            // Tab index 3 is the LayerForm, by the order asserted above.
            var layerForm = (TunnelEditor.GUI.LayerForm)ctrl.MainForm.TabControl.TabPages[3].Form;
            Assert.Equal("P1", ((TheoreticalProfile)layerForm.ProfileCanvasControl.ItemCollection.Single()).Name);

            // Closing the form is expected to remove its tab, which leaves four.
            profileForm.Close();
            Assert.Equal(4, ctrl.MainForm.TabControl.TabPages.Count);
        }

        [Fact]
        public void ALayerWithoutProfilesKeepsItsProfileCanvasWhenTheWindowIsResized()
        {
            MainController ctrl = Start();
            ctrl.ShowLayer("L1");
            Application.DoEvents();
            var layerForm = (TunnelEditor.GUI.LayerForm)ctrl.MainForm.TabControl.SelectedForm;
            // The private binding source behind the layer's profile grid; removing rows through it
            // takes the same path as a user deleting them, and the canvas is expected to follow.
            var profiles = Field<BindingSource>(layerForm, "_profileBindingSource");
            // Every profile row is deleted, so the profile canvas is zoomed onto nothing.
            while (profiles.Count > 0)
                profiles.RemoveCurrent();
            Assert.Empty(layerForm.ProfileCanvasControl.ItemCollection);

            // The window is widened; an exception in the canvas's resize would end the program.
            Exception thrown = null;
            // When a handler is attached, exceptions raised in Windows Forms message handling go
            // to Application.ThreadException, so recording them here turns a crash into a failed
            // assertion.
            System.Threading.ThreadExceptionEventHandler record = (s, e) => thrown = e.Exception;
            Application.ThreadException += record;
            // The handler is detached in finally, so it cannot catch exceptions from later tests.
            try { ctrl.MainForm.Width += 40; }
            finally { Application.ThreadException -= record; }
            Assert.Null(thrown);
        }

        [Fact]
        public void NewClosesEveryTabAndTheProjectOpensAgain()
        {
            MainController ctrl = Start();
            string file = Path.Combine(_Dir, "p.tpe");
            // The project is saved before any tab opens, so Open below can reload the Plain design
            // after New has emptied the model.
            ctrl.Model.Save(file);
            ctrl.ShowProfilesOverview();
            ctrl.ShowLayersOverview();
            ctrl.ShowRotations();
            Application.DoEvents();
            // The user works in the last tab's grid, so the focus is inside the tab New closes.
            Assert.True(Field<DataGridView>(ctrl.MainForm.TabControl.SelectedForm, "uxRotations").Focus());

            // File > New; the save question, if any, is answered No.
            Answering(() => typeof(TunnelEditor.GUI.MainForm).GetMethod("newToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ctrl.MainForm, new object[] { null, EventArgs.Empty }), f => f.DialogResult = DialogResult.No);

            // New is expected to close every tab and empty the design.
            Assert.Empty(ctrl.MainForm.TabControl.TabPages);
            Assert.Empty(ctrl.Model.DesignModel.TheoreticalProfilesCollection);
            // The reopened project must fill a newly opened overview, where column 1 of row 0
            // holds the profile name.
            ctrl.Open(file);
            ctrl.ShowProfilesOverview();
            var grid = Field<DataGridView>(ctrl.MainForm.TabControl.SelectedForm, "uxTheoreticalProfiles");
            Assert.Equal("P1", grid[1, 0].Value);
        }

        [Fact]
        public void ProfileAndTableUsedByALayerAreNotDeletedAndRenamesReachTheLayer()
        {
            MainController ctrl = Start();
            ctrl.ShowProfilesOverview();
            ctrl.ShowRotations();
            DesignModel design = ctrl.Model.DesignModel;
            // Layer L1 uses profile P1 and table R1, so each removal is expected to be refused
            // with one message, which the answer just closes.
            int dialogs = Answering(() =>
            {
                design.TheoreticalProfilesCollection.RemoveAt(0);
                design.RotationTableCollection.RemoveAt(0);
            }, f => f.Close());

            Assert.Equal(2, dialogs);
            Assert.Single(design.TheoreticalProfilesCollection);
            Assert.Single(design.RotationTableCollection);

            ctrl.ShowProfilesOverview();
            var grid = Field<DataGridView>(ctrl.MainForm.TabControl.TabPages[0].Form, "uxTheoreticalProfiles");
            // A new name typed into column 1 of the overview grid is expected to rename the
            // profile and every layer profile that refers to it.
            TypeInto(grid, 1, 0, "PX");
            Assert.Equal("PX", design.TheoreticalProfilesCollection[0].Name);
            Assert.All(design.LayerCollection[0].ProfileCollection, p => Assert.Equal("PX", p.TheoreticalProfileName));
        }

        [Fact]
        public void ExportedLandXmlImportsBack()
        {
            TunnelModel model = PlainModel();
            string file = Path.Combine(_Dir, "out.xml");
            // The merged Plain design is exported and then read straight back through the
            // importer.
            model.DesignModel.ExportToLandXml(file);

            DesignModel back = DesignModel.ImportFromLandXml(file);

            // The export writes no Units element.
            Assert.Equal(ZENLARIX.Units.LinearUnit.Unknown, back.LinearUnit);
            Assert.Equal(new[] { 100.0, 120.0 }, back.LayerCollection.Single().ProfileCollection.Select(p => p.Chainage));
            Assert.Equal(TunnelEditor.Xml.Types.ProfileTypes.Vertical, back.LayerCollection[0].LayerType);
            MutatableSegment arc = back.TheoreticalProfilesCollection.Single().SegmentCollection[2];
            // The arc radius is compared, to 6 decimals, with the source model's own radius rather
            // than with a fixed number, so only the round trip is tested.
            Assert.Equal(model.DesignModel.TheoreticalProfilesCollection[0].SegmentCollection[2].Radius, arc.Radius, 6);
            Assert.Equal(0.02, back.RotationTableCollection.Single().RotationCollection.Single().RotationValue);
        }

        [Fact]
        public void PpsRh3WritesOneFilePerVisibleLayer()
        {
            TunnelModel model = PlainModel();
            // One file per visible layer, named after it; L1 is the only layer, which gives
            // L1.txt.
            model.ExportToPPS_RH3(_Dir);

            string[] rows = File.ReadAllLines(Path.Combine(_Dir, "L1.txt"));
            // Two adjoining profiles of the same shape are one block from the first chainage to the second.
            Assert.Equal("\"P1\" 100.000 120.000", rows[0]);
            // The floor line, which runs from 0 -3 to 0 3 in the LandXML Y X order.
            Assert.Equal("   0.0000  -3.0000   0.0000   3.0000   0.0000", rows[1]);
            // The arc's row starts with its radius: start 3 3 and centre 1 0 differ by 2 and 3, so
            // the radius is sqrt(13) ≈ 3.6056, written here with a minus sign.
            Assert.StartsWith("  -3.6056", rows[3]);
            Assert.Equal(" 999.0000   0.0000   0.0000   0.0000   0.0000", rows[5]);

            // Once the layer is rotated, the same export is expected to throw
            // NotImplementedException.
            model.DesignModel.LayerCollection[0].Rotate = true;
            Assert.Throws<NotImplementedException>(() => model.ExportToPPS_RH3(_Dir));
        }

        [Fact]
        public void UnitsChangeWhatTheFormsShow()
        {
            MainController ctrl = Start();
            ctrl.ShowProfile("P1");
            ctrl.ShowRotations();
            // Tab 0 holds the profile form and tab 1 the rotations form, in the order they were
            // shown.
            var segments = Field<DataGridView>(ctrl.MainForm.TabControl.TabPages[0].Form, "uxSegments");
            var rotations = Field<DataGridView>(ctrl.MainForm.TabControl.TabPages[1].Form, "uxRotations");

            ctrl.Model.LinearUnit = TunnelModel.LinearUnits.Foot;
            ctrl.Model.RotationUnit = TunnelModel.AngularUnits.Degrees;

            // Stored in metres: -3 m shows as -9.843 ft; 0.02 rad shows as 1.1459 degrees.
            Assert.Equal(0.3048, ctrl.Model.LinearUnitFactor, 9);
            // -3 m / 0.3048 = -9.8425, shown to three decimals as -9.843.
            Assert.Equal("-9.843", segments[0, 0].FormattedValue);
            // Column 0 of the rotations grid is the station: 100 m / 0.3048 = 328.084 ft.
            Assert.Equal("328.084", rotations[0, 0].FormattedValue);
            // 0.02 rad × 180/π = 1.1459°.
            Assert.Equal("1.1459", rotations[1, 0].FormattedValue);

            // What is typed is taken in the display units: 10 ft is stored as 3.048 m, 2 % as atan(0.02) rad.
            ctrl.Model.RotationUnit = TunnelModel.AngularUnits.Percent;
            // Column 0 of the segment grid is X; 10 ft × 0.3048 = 3.048 m is the value stored.
            TypeInto(segments, 0, 0, "10");
            // The unit is now percent, so 2 is a gradient of 0.02, stored as the angle atan(0.02).
            TypeInto(rotations, 1, 0, "2");
            Assert.Equal(3.048, ctrl.Model.DesignModel.TheoreticalProfilesCollection[0].SegmentCollection[0].X, 9);
            Assert.Equal(Math.Atan(0.02), ctrl.Model.DesignModel.RotationTableCollection[0].RotationCollection[0].RotationValue, 9);
        }

        static void TypeInto(DataGridView grid, int column, int row, string text)
        {
            // Selecting the cell first makes BeginEdit open an editing control on it; setting the
            // control's Text and calling EndEdit then commits the value through the grid's own
            // parsing, as typing would.
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        [Fact]
        public void AReplacedSegmentKeepsTheGridsRowCount()
        {
            // A bare SegmentCollection bound through a BindingSource, with none of the editor's
            // forms involved.
            var segments = new SegmentCollection();
            segments.Add(new MutatableSegment());
            using (var form = new Form())
            using (var grid = new DataGridView { DataSource = new BindingSource { DataSource = segments } })
            {
                form.Controls.Add(grid);
                // Showing the form makes the grid create its handle and build its rows before they
                // are counted.
                form.Show();
                int rows = grid.Rows.Count;
                // Replacing an item through the indexer is expected to neither add nor drop a grid
                // row.
                segments[0] = new MutatableSegment();
                Assert.Equal(rows, grid.Rows.Count);
            }
        }

        [Fact]
        public void MergingAModelInOtherUnitsScalesIt()
        {
            // The target design is in metres and the merged one in millimetres, so AddModel is
            // expected to scale by 0.001.
            var design = new DesignModel { LinearUnit = ZENLARIX.Units.LinearUnit.Meter };
            DesignModel mm = DesignModel.ImportFromLandXml(Write("plain.xml", Plain.Replace("\"meter\"", "\"millimeter\"")));

            design.AddModel(mm);

            // Station 100 mm becomes 0.1 m.
            Assert.Equal(0.1, design.LayerCollection[0].ProfileCollection[0].Chainage, 9);
            // The floor's start X of -3 mm becomes -0.003 m.
            Assert.Equal(-0.003, design.TheoreticalProfilesCollection[0].SegmentCollection[0].StartPoint.X, 9);
            // An end point is the next segment's start, so it is scaled once, not twice.
            Assert.Equal(0.003, design.TheoreticalProfilesCollection[0].SegmentCollection[0].EndPoint.X, 9);
        }

        [Fact]
        public void MergingTheSameDesignTwiceKeepsEachLayerOnItsOwnProfileAndTable()
        {
            var design = new DesignModel();
            // The same file is imported twice into one empty design, so both copies carry L1, P1
            // and R1.
            design.AddModel(DesignModel.ImportFromLandXml(Write("plain.xml", Plain)));
            design.AddModel(DesignModel.ImportFromLandXml(Write("plain.xml", Plain)));

            // The second copies are renamed on merge, and the second layer follows the renames.
            Layer second = design.FindLayer("L11");
            Assert.Equal("R11", second.RotationTableName);
            Assert.All(second.ProfileCollection, p => Assert.Equal("P11", p.TheoreticalProfileName));
            // The merged layer is expected to point back to the design it now belongs to.
            Assert.Same(design, second.Parent);
        }

        [Fact]
        public void NewKeepsTheProjectWhenItsSaveIsCancelled()
        {
            MainController ctrl = Start();

            // File > New: the save question is answered Yes, and the save dialog is cancelled.
            Answering(() => typeof(TunnelEditor.GUI.MainForm).GetMethod("newToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ctrl.MainForm, new object[] { null, EventArgs.Empty }),
                f => f.DialogResult = f.GetType().Name.Contains("MessageBox") ? DialogResult.Yes : DialogResult.Cancel);

            // Cancelling the save dialog is expected to abort New, so the project stays modified
            // and keeps its layer.
            Assert.True(ctrl.Model.IsModified);
            Assert.Single(ctrl.Model.DesignModel.LayerCollection);
        }

        [Fact]
        public void TokensTestListsTheMissingResourceKeys()
        {
            var output = new StringWriter();
            TextWriter saved = Console.Out;
            // Console output is captured so the program's report can be compared, and the original
            // writer is restored in finally even if Main throws.
            Console.SetOut(output);
            try
            {
                // Main is private and static, so it is reached by reflection and given the
                // --TokensTest switch with a resource name.
                typeof(ApplicationController).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "--TokensTest", "D2F.Tunnel" } });
            }
            finally { Console.SetOut(saved); }
            // Trim drops the line break after the reported line.
            Assert.Equal("No missing tokens for D2F.Tunnel.", output.ToString().Trim());
        }
    }
}
