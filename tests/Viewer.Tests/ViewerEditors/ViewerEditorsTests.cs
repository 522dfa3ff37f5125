/*
 * Drives the Viewer's main window through real WinForms message loops. Start writes a job file,
 * sets up App as the program does and shows a MainForm whose OnShown parses the job. The editor
 * tests open a modal editor through WithModal, whose timer edits and closes it. They then check
 * that the job's layers were rebuilt with their visibility kept and that Save writes the edit
 * back. The remaining tests call protected mouse and drag-drop handlers by reflection to check
 * focus, the status chainage and reopening a job from a dropped file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Viewer.Tests.Viewer;
using Xunit;
using ZENLARIX;
using ZENLARIX.LandXml;

namespace Viewer.Tests.ViewerEditors
{
    /// <summary>
    /// Runs MainForm.RunTunnerEditor and MainForm.RunConnectionEditor on a shown MainForm that opened
    /// its job as Program does (OnShown, ParseJob). The modal windows are worked and closed from a
    /// timer, as a user would: an edit, the window closed, "No" to the Tunnel Editor's save question.
    /// </summary>
    public class ViewerEditorsTests : IDisposable
    {
        /// <summary>
        /// Head leaves Alignment and Alignments open so each document can add its own children
        /// before closing them; the axis runs north for 100 m with heights from 10 to 12.
        /// </summary>
        const string Head = ViewerJobs.Head +
            "<Alignments name=\"A\"><Alignment name=\"Axis\" staStart=\"0\" length=\"100\"><CoordGeom><Line><Start>0 0</Start><End>100 0</End></Line></CoordGeom>" +
            "<Profile><ProfAlign name=\"P\"><PVI>0 10</PVI><PVI>100 12</PVI></ProfAlign></Profile>";

        /// <summary>
        /// Box and HexBox build the same two-line profile at a station, once in plain LandXML form
        /// and once in the extension form with lx-prefixed LandXML geometry.
        /// </summary>
        static string Box(string sta) => $"<TunnelProfile sta=\"{sta}\"><TunnelProfSurf name=\"Lining\" state=\"proposed\"><TunnelCoordGeom name=\"Box\">" +
            "<Line><Start>0 -4</Start><End>5 -4</End></Line><Line><Start>5 -4</Start><End>5 4</End></Line></TunnelCoordGeom></TunnelProfSurf></TunnelProfile>";

        static string HexBox(string sta) => $"<TunnelProfile sta=\"{sta}\"><TunnelProfileLayer name=\"Lining\"><TunnelCoordGeom name=\"Box\">" +
            "<lx:Line><lx:Start>0 -4</lx:Start><lx:End>5 -4</lx:End></lx:Line><lx:Line><lx:Start>5 -4</lx:Start><lx:End>5 4</lx:End></lx:Line></TunnelCoordGeom></TunnelProfileLayer></TunnelProfile>";

        /// <summary>
        /// Three named vertices per station at heights z.8, z.9 and z.8; every station but 0 also
        /// stores interpolate connections pairing each name with itself.
        /// </summary>
        static string Section(int sta, string z) => $"<CrossSect sta=\"{sta}\"><CrossSectSurf name=\"Road\"><PntList2D>-5 {z}.8 0 {z}.9 5 {z}.8</PntList2D>" +
            "<Feature code=\"RR Vertex Name\">L1:1,C1:1,R1:1</Feature>" + (sta == 0 ? "" :
            "<Feature code=\"RR Vertex Connections\"><Feature code=\"RR Vertex Interpolate\">L1:1,L1:1,C1:1,C1:1,R1:1,R1:1</Feature></Feature>") + "</CrossSectSurf></CrossSect>";

        static readonly string Plain = Head + "<TunnelProfiles name=\"T\">" + Box("10") + Box("60") + "</TunnelProfiles></Alignment></Alignments></LandXML>";

        /// <summary>
        /// Leaves the alignment itself empty and puts the same profiles, with their layer settings,
        /// in the extension block.
        /// </summary>
        static readonly string Hexagon = Head + "</Alignment></Alignments>" + ViewerJobs.He +
            "<Alignments name=\"A\"><Alignment name=\"Axis\"><TunnelProfiles>" + HexBox("10") + HexBox("60") +
            "<RRTunnelLayers><RRTunnelLayer name=\"Lining\" profileType=\"vertical\" rotate=\"false\" show=\"true\" /></RRTunnelLayers></TunnelProfiles></Alignment></Alignments></HexagonLandXML></LandXML>";

        /// <summary>
        /// Sections at 0, 50 and 100; the connection editor test opens the one at 50.
        /// </summary>
        static readonly string Road = Head + "<CrossSects>" + Section(0, "9") + Section(50, "10") + Section(100, "11") + "</CrossSects></Alignment></Alignments></LandXML>";

        readonly string _Dir = Path.Combine(Path.GetTempPath(), "vieweditors_" + Guid.NewGuid().ToString("N"));

        public ViewerEditorsTests() { Directory.CreateDirectory(_Dir); }

        public void Dispose() { Directory.Delete(_Dir, true); }

        /// <summary>As Program.Main: the command line and serializer on App, then the MainForm shown (OnShown parses the job).</summary>
        MainForm Start(string jobSwitch, string content)
        {
            string path = Path.Combine(_Dir, "job.xml");
            File.WriteAllText(path, content);
            ViewerJobs.Start(jobSwitch, path);
            var form = new MainForm();
            form.Show();
            // DoEvents lets the Shown event run, which parses the job; the assertion catches a job
            // that failed to open.
            Application.DoEvents();
            Assert.NotNull(Job(form));
            return form;
        }

        static JobBase Job(MainForm form) => (JobBase)typeof(MainForm).GetField("_Job", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>While <paramref name="run"/> runs, each new modal form of type <typeparamref name="T"/> gets the edit and is closed; a message box is answered No.</summary>
        static void WithModal<T>(Action run, Action<T> edit) where T : Form
        {
            // Remembers each form already handled, so a form still visible on a later tick is not
            // edited twice.
            var edited = new System.Collections.Generic.List<T>();
            // A WinForms timer ticks on this thread inside the modal loop that run starts, so the
            // callback can touch the forms directly.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    // Only the visible forms of this thread.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Visible).ToList())
                    {
                        if (f is T modal && !edited.Contains(modal))
                        {
                            edited.Add(modal);
                            edit(modal);
                            // The close is posted with BeginInvoke so it runs after the tick
                            // returns rather than inside the timer callback.
                            modal.BeginInvoke(new Action(modal.Close));
                        }
                        else if (f.GetType().Name == "MessageBoxForm")
                        {
                            // Setting DialogResult on a modal message box closes it with No, the
                            // answer to the Tunnel Editor's save question.
                            f.DialogResult = DialogResult.No;
                        }
                    }
                };
                timer.Start();
                run();
            }
            // Exactly one editor window must have opened while run was running.
            Assert.Single(edited);
        }

        string Save(MainForm form)
        {
            string saved = Path.Combine(_Dir, "saved.xml");
            using (var writer = new StreamWriter(saved))
            {
                // Save writes the whole job through the given writer; the text is read back for
                // string checks.
                Assert.True(Job(form).Save(writer));
            }
            return File.ReadAllText(saved);
        }

        [Theory]
        [InlineData("plain", "<TunnelProfile sta=\"80\">")]
        [InlineData("hexagon", "<TunnelProfile sta=\"80\">")]
        public void TheTunnelDesignIsWrittenBackAndTheLayersRebuiltWithTheirVisibility(string file, string written)
        {
            // Both the plain and the extension form of the file must give the same two layers.
            using (MainForm form = Start("--tunnel", file == "plain" ? Plain : Hexagon))
            {
                JobBase job = Job(form);
                Assert.Equal(new[] { "Axis", "Lining" }, job.LayerCollection.Cast<ILayer>().Select(l => l.Name));
                // Lining is hidden before the edit to check that the rebuilt layer keeps its
                // visibility.
                job.LayerCollection[1].IsVisible = false;

                WithModal<TunnelEditor.GUI.MainForm>(form.RunTunnerEditor, editor =>
                {
                    var ctrl = (TunnelEditor.MainController)Field(editor, "_Controller");
                    // The single edit moves the last profile from 60 to 80 in the editor's own
                    // design model.
                    ctrl.Model.DesignModel.FindLayer("Lining").ProfileCollection.Cast<TunnelEditor.Profile>().Last().Chainage = 80;
                });

                ILayer lining = job.LayerCollection[1];
                Assert.Equal("Lining", lining.Name);
                Assert.False(lining.IsVisible);
                Assert.True(job.LayerCollection[0].IsVisible);
                // The lines along the tunnel now end at the moved profile (the axis runs north).
                Assert.Equal(80, lining.GeometryCollection.Cast<XmlGeometry>().OfType<XmlIrregularLine>().Max(l => l.Geometry.PointEnd.Y), 6);
                // The rebuild must add no reports.
                Assert.Empty(job.ReportCollection);

                string xml = Save(form);
                Assert.Contains(written, xml);
                Assert.DoesNotContain("sta=\"60\"", xml);
                // The extension file keeps its TunnelProfileLayer form on save, while the plain
                // file never gains it.
                Assert.Equal(file == "hexagon", xml.Contains("<TunnelProfileLayer name=\"Lining\""));
            }
        }

        [Fact]
        public void TheCrossSectionEditsAreWrittenBackAndTheLayersRebuiltWithTheirVisibility()
        {
            using (MainForm form = Start("--road", Road))
            {
                JobBase job = Job(form);
                Assert.Equal(JobType.RoadCrSec, job.Type);
                ILayer road = job.LayerCollection.Cast<ILayer>().Single(l => l.Name == "Road");
                ILayer axis = job.LayerCollection[0];
                // Hidden before the edit so the rebuilt layer's visibility can be checked.
                road.IsVisible = false;

                WithModal<Editor.ConnectionEditorDlg>(() => form.RunConnectionEditor(50), dlg =>
                {
                    var main = (Editor.MainCtrl)Field(dlg, "m_MainCtrl");
                    // The editor opens at the requested station 50.
                    Assert.Equal(50, main.DrawXZCtrlCollection.Cast<Editor.DrawXZCtrl>().First().CrChainage.Chainage);
                    // Removing every connection is the edit; afterwards the saved file has no
                    // interpolate feature, only the names.
                    main.DisconnectAll();
                });

                ILayer rebuilt = job.LayerCollection.Cast<ILayer>().Single(l => l.Name == "Road");
                // The Road layer is replaced by a new instance, while the axis layer is kept as
                // the same object.
                Assert.NotSame(road, rebuilt);
                Assert.False(rebuilt.IsVisible);
                // Rebuilt from the recomputed sections: three vertices and a line a station.
                Assert.Equal(12, rebuilt.GeometryCollection.Count);
                Assert.Same(axis, job.LayerCollection[0]);

                string xml = Save(form);
                Assert.Contains("RR Vertex Name", xml);
                Assert.DoesNotContain("RR Vertex Interpolate", xml);
            }
        }
    

        [Fact]
        public void AClickOnTheDrawingGivesItTheKeyboardAgain()
        {
            using (MainForm form = Start("--road", Road))
            {
                // ZoomAll and Refresh set up the panel's world-to-screen axes that convert the
                // click point below.
                var panel = (global::Viewer.DrawControl.PanelControl)Field(form, "uxPanelDraw");
                panel.ZoomAll();
                panel.Refresh();
                // Another control has the focus, as after a dialog.
                var other = new TextBox();
                form.Controls.Add(other);
                // A text box takes the focus first, so the click must move it back to the panel.
                Assert.True(other.Focus());

                // OnMouseDown, OnMouseUp and OnMouseMove are protected on Control, so they are
                // invoked by reflection to play a click at world (2, 40).
                MethodInfo mouse(string name) => typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
                int x = (int)panel.Canvas.AxisX.World2Screen(2), y = (int)panel.Canvas.AxisY.World2Screen(40);
                mouse("OnMouseDown").Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                mouse("OnMouseUp").Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                mouse("OnMouseMove").Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, y, 0) });

                Assert.True(panel.Focused);
                // The status bar's chainage follows the mouse (the axis runs north along E 0).
                var controller = (global::Viewer.HorizontalAlignment.AlignmentProyectionController)Field(form, "_CtrlAlgProyection");
                // The point lies 2 m east of the axis at N 40, so its chainage is 40 to the
                // nearest unit.
                Assert.Equal(40, controller.Chainage, 0);
            }
        }

        [Fact]
        public void ACtrlDropOfAnXmlFileReopensTheJobFromIt()
        {
            using (MainForm form = Start("--road", Road))
            {
                string other = Path.Combine(_Dir, "other.xml");
                File.WriteAllText(other, Head + "</Alignment></Alignments></LandXML>");
                // OnDragDrop is private and has the event handler signature, so it is looked up
                // with its parameter types.
                MethodInfo drop = typeof(MainForm).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(DragEventArgs) }, null);
                // In DragEventArgs.KeyState, 1 is the left mouse button and 8 the Ctrl key.
                Func<int, DragEventArgs> dropped = keys =>
                    new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { other }), keys, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);

                // Without Ctrl nothing happens.
                JobBase first = Job(form);
                drop.Invoke(form, new object[] { form, dropped(1) });
                Assert.Same(first, Job(form));

                // With Ctrl, after the warning is answered OK, the dropped file is the job.
                using (var timer = new Timer { Interval = 200 })
                {
                    // Answers OK on each message box the Ctrl drop opens, from the timer, while
                    // the box runs modally.
                    timer.Tick += delegate
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                            f.DialogResult = DialogResult.OK;
                    };
                    timer.Start();
                    drop.Invoke(form, new object[] { form, dropped(8 | 1) });
                }
                JobBase job = Job(form);
                Assert.NotSame(first, job);
                // The dropped file, which has an axis but no cross sections, becomes the job's
                // file and opens as a RoadStrLnJob.
                Assert.Equal(other, job.Filename);
                Assert.IsType<RoadStrLnJob>(job);
            }
        }
    }
}
