/*
 * Each test gets its own temporary folder holding the LandXML file. The test reads the alignment
 * from that file, creates the connection editor dialog on it and takes the private MainCtrl by
 * reflection. The steps then call MainCtrl the way the dialog's controls would, and read the
 * results straight from the alignment's cross-section layers, which the editor changes in place.
 * Which layers count is read from the checkboxes of Model.Instance.LayersCtrl. Modal dialogs
 * raised during a call are answered from Timer ticks. Dispose frees the dialog and deletes the
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Editor;
using Xunit;
using ZENLARIX.LandXml;

namespace Viewer.Tests.ConnectionEditor
{
    /// <summary>
    /// Drives the connection editor as the Viewer opens it: the dialog is created (not shown) on an
    /// alignment read from a small LandXML file, and its MainCtrl is worked as the dialog's
    /// controls do. Stations: 0 (Top, Sub), 20 (Top, linked from 0), 30 (Sub only), 40 (Top, Sub),
    /// 60 (Top, unnamed).
    /// </summary>
    public class ConnectionEditorTests : IDisposable
    {
        const string Xml =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<LandXML xmlns=""http://www.landxml.org/schema/LandXML-1.2"" version=""1.2"">
 <Alignments name=""Set"">
  <Alignment name=""Road"" staStart=""0"" length=""60"">
   <CoordGeom><Line><Start>0 0</Start><End>60 0</End></Line></CoordGeom>
   <CrossSects>
    <CrossSect sta=""0"">
     <CrossSectSurf name=""Top""><PntList2D>-6 10 -3 10.1 0 10.2 3 10.1 6 10</PntList2D>
      <Feature code=""RR Vertex Name"">L2:1,L1:1,C1:1,R1:1,R2:1</Feature></CrossSectSurf>
     <CrossSectSurf name=""Sub""><PntList2D>-8 9 0 9.5 8 9</PntList2D>
      <Feature code=""RR Vertex Name"">L1:2,C1:2,R1:2</Feature></CrossSectSurf>
    </CrossSect>
    <CrossSect sta=""20"">
     <CrossSectSurf name=""Top""><PntList2D>-6 10.3 -3 10.4 0 10.5 3 10.4 6 10.3</PntList2D>
      <Feature code=""RR Vertex Name"">L2:1,L1:1,C1:1,R1:1,R2:1</Feature>
      <Feature code=""RR Vertex Connections""><Feature code=""RR Vertex Interpolate"">C1:1,C1:1</Feature></Feature></CrossSectSurf>
    </CrossSect>
    <CrossSect sta=""30"">
     <CrossSectSurf name=""Sub""><PntList2D>-8 9.2 0 9.7 8 9.2</PntList2D></CrossSectSurf>
    </CrossSect>
    <CrossSect sta=""40"">
     <CrossSectSurf name=""Top""><PntList2D>-6 10.6 -3 10.7 0 10.8 3 10.7 6 10.6</PntList2D>
      <Feature code=""RR Vertex Name"">L2:1,L1:1,C1:1,R1:1,R2:1</Feature></CrossSectSurf>
     <CrossSectSurf name=""Sub""><PntList2D>-8 9.4 0 9.9 8 9.4</PntList2D>
      <Feature code=""RR Vertex Name"">L1:2,C1:2,R1:2</Feature></CrossSectSurf>
    </CrossSect>
    <CrossSect sta=""60"">
     <CrossSectSurf name=""Top""><PntList2D>-6 11 -3 11.1 0 11.2 3 11.1 6 11</PntList2D></CrossSectSurf>
    </CrossSect>
   </CrossSects>
  </Alignment>
 </Alignments>
</LandXML>
";

        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a folder of its own and
        /// never sees another test's file.
        /// </summary>
        readonly string _Dir = Path.Combine(Path.GetTempPath(), "connedit_" + Guid.NewGuid().ToString("N"));
        readonly XmlAlignment _Alg;
        ConnectionEditorDlg _Dlg;
        MainCtrl _Main;

        public ConnectionEditorTests()
        {
            Directory.CreateDirectory(_Dir);
            string path = Path.Combine(_Dir, "road.xml");
            File.WriteAllText(path, Xml);
            _Alg = ReadAlignment(path);
            // A start below every station opens the first line at station 0 and the second at 20.
            // The picks and steps in the tests rely on this.
            Open(double.MinValue);
        }

        public void Dispose()
        {
            // The dialog is disposed before the folder holding its source file is deleted.
            _Dlg.Dispose();
            Directory.Delete(_Dir, true);
        }

        /// <summary>Reads the Alignments container as AlrinorXmlParser.StartElementAligments does.</summary>
        static XmlAlignment ReadAlignment(string path)
        {
            var settings = new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true };
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Alignments")
                    {
                        // XmlAlignments reads from the reader positioned on the Alignments
                        // element; the first entry is the only alignment, "Road".
                        return (XmlAlignment)new XmlAlignments(reader).AlignmentCollection[0];
                    }
                }
            }
            return null;
        }

        /// <summary>Creates the dialog as MainForm.RunConnectionEditor does, without showing it.</summary>
        void Open(double sta)
        {
            // Reopening disposes the earlier dialog, so Dispose only has the last one to free.
            _Dlg?.Dispose();
            _Dlg = new ConnectionEditorDlg(_Alg, sta);
            // m_MainCtrl is a private field read by name; if it is renamed, GetField returns null
            // and every test fails in the constructor.
            _Main = (MainCtrl)typeof(ConnectionEditorDlg)
                .GetField("m_MainCtrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_Dlg);
        }

        /// <summary>
        /// The tests number the lines from 1, while the collections are indexed from 0.
        /// </summary>
        DrawXZCtrl View(int line) => (DrawXZCtrl)_Main.DrawXZCtrlCollection[line - 1];

        SelectVertexCtrl List(int line) => (SelectVertexCtrl)_Main.SelectVertexCtrlCollection[line - 1];

        CrLayer Layer(double sta, string name) =>
            _Alg.CrossSects.ChainageCollection.First(c => c.Chainage == sta).GetLayer(name);

        /// <summary>Picks a vertex of a line in its vertex list: the section view passes it on to MainCtrl.</summary>
        void Pick(int line, string layer, string vertex)
        {
            CrChainage ch = View(line).CrChainage;
            CrLayer crLayer = ch.GetLayer(layer);
            // The vertex list of the same line is passed as the sender, so MainCtrl handles the
            // pick as a pick made in that list.
            View(line).ChangeSelectedVertex(List(line),
                new ChangeSelectedVertexEventArgs(crLayer.GetCrVertex(vertex), crLayer, ch));
        }

        void SetLayerChecked(string name, bool check)
        {
            // Items are matched by their text; a name that is not in the list changes nothing.
            CheckedListBox layers = Model.Instance.LayersCtrl;
            for (int i = 0; i < layers.Items.Count; i++)
            {
                if (layers.Items[i].ToString() == name)
                    layers.SetItemChecked(i, check);
            }
        }

        [Fact]
        public void ConnectingTwoPickedVerticesAddsTheConnection()
        {
            Pick(2, "Top", "L1:1");
            Pick(1, "Top", "L1:1");
            Assert.True(_Main.ConnectCtrl.Enabled);
            Assert.False(_Main.DisConnectCtrl.Enabled);

            _Main.Connect();

            // The new connection is stored on the later station's layer, with the vertex at 20 as
            // its front and the one at 0 as its back.
            CrConnections cnx = Layer(20, "Top").CrConnections;
            Assert.True(CrConnections.SearchConnection(Layer(20, "Top").GetCrVertex("L1:1"),
                Layer(0, "Top").GetCrVertex("L1:1"), cnx.InterpolateCollection) >= 0);
            // The buttons are checked again only after an explicit UpdateConnectionCtrl.
            _Main.UpdateConnectionCtrl();
            Assert.False(_Main.ConnectCtrl.Enabled);
            Assert.True(_Main.DisConnectCtrl.Enabled);
        }

        [Fact]
        public void DisconnectRemovesTheConnectionOfThePickedVertices()
        {
            // The file already links C1:1 at station 20 back to C1:1 at station 0 through its
            // Interpolate feature, so Disconnect starts enabled.
            Pick(2, "Top", "C1:1");
            Pick(1, "Top", "C1:1");
            Assert.True(_Main.DisConnectCtrl.Enabled);

            _Main.Disconnect();

            // That was the only connection at station 20, so nothing is left.
            Assert.Empty(Layer(20, "Top").CrConnections.InterpolateCollection);
        }

        [Fact]
        public void PicksOfLayersWithOtherNamesCannotBeConnected()
        {
            // The picks are in layers with different names, Top and Sub, so neither button is
            // enabled.
            Pick(2, "Top", "C1:1");
            Pick(1, "Sub", "C1:2");

            Assert.False(_Main.ConnectCtrl.Enabled);
            Assert.False(_Main.DisConnectCtrl.Enabled);
        }

        [Fact]
        public void SteppingSkipsStationsWithNoDataInTheCheckedLayers()
        {
            // With only Top counted, station 30 (Sub only) has no data and is skipped. Index 1
            // (20, 40) becomes index 3 (40, 60). Nothing lies beyond 60, so the third line is
            // empty.
            SetLayerChecked("Sub", false);
            _Main.ChainageNext();
            _Main.ChainageNext();

            Assert.Equal(3, _Main.ChainageIdx);
            Assert.Equal(40, View(1).CrChainage.Chainage);
            Assert.Equal(60, View(2).CrChainage.Chainage);
            Assert.Null(View(3).CrChainage);
            // The vertex list shows the station with three decimals.
            Assert.Equal("40.000", List(1).Chainage);

            _Main.ChainageBack();
            Assert.Equal(20, View(1).CrChainage.Chainage);
            Assert.Equal(40, View(2).CrChainage.Chainage);
        }

        [Fact]
        public void SteppingWithNoDataAheadStopsAtTheLastStartStation()
        {
            // With no layer checked, no station ahead has data; the step still returns true and
            // stops on station 40, index 3, the next-to-last station.
            SetLayerChecked("Top", false);
            SetLayerChecked("Sub", false);

            Assert.True(_Main.ChainageNext());

            Assert.Equal(3, _Main.ChainageIdx);
            Assert.Equal(40, View(1).CrChainage.Chainage);
        }

        [Fact]
        public void OpensAtTheGivenStationAndGoesToATypedOne()
        {
            // The editor opens at station 30 even though that station has only Sub.
            Open(30);
            Assert.Equal(30, View(1).CrChainage.Chainage);

            // Go from the second line puts the typed station in that line.
            _Main.SelectVertexEventRaised(List(2), new SelectVertexCtrl.SelectVertexEventArgs(
                SelectVertexCtrl.SelectVertexEventArgs.EventRaised.GoPressed, 40, null));
            // The first line stays at 30; only the line the Go came from moves.
            Assert.Equal(30, View(1).CrChainage.Chainage);
            Assert.Equal(40, View(2).CrChainage.Chainage);
        }

        [Fact]
        public void AutorenameNamesTheVerticesOfTheCheckedLayers()
        {
            // C1:1 at station 0 is renamed to X, so the check below shows that autonaming writes
            // it back.
            Layer(0, "Top").GetCrVertex("C1:1").Name = "X";
            SetLayerChecked("Sub", false);

            _Main.Autonaming();

            // Station 60 had no names in the file and now gets the same Top names. Sub at 30 stays
            // unnamed: three empty names give ",,".
            Assert.Equal("L2:1,L1:1,C1:1,R1:1,R2:1", Layer(0, "Top").VertexNamesToString());
            Assert.Equal("L2:1,L1:1,C1:1,R1:1,R2:1", Layer(60, "Top").VertexNamesToString());
            Assert.Equal(",,", Layer(30, "Sub").VertexNamesToString());
        }

        [Fact]
        public void RenameOverARangeRenamesOnlyThere()
        {
            Pick(2, "Top", "R1:1");
            int renamed = -1;
            // Answers the modal range dialog (From 20, To 40) and the count message.
            var timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f is RangeChainages range)
                    {
                        Assert.Equal(20, range.LowChainage);
                        range.HighChainage = 40;
                        range.DialogResult = DialogResult.OK;
                    }
                    else if (f != _Dlg)
                    {
                        // Any other form besides the editor is taken to be the count message; the
                        // flag records that it appeared.
                        renamed = 1;
                        f.Close();
                    }
                }
            };
            timer.Start();
            _Main.SelectVertexEventRaised(List(2), new SelectVertexCtrl.SelectVertexEventArgs(
                SelectVertexCtrl.SelectVertexEventArgs.EventRaised.ChangeVertexName, 20, "EDGE"));
            timer.Stop();

            Assert.Equal(1, renamed);
            // Index 3 is R1:1 in L2:1, L1:1, C1:1, R1:1, R2:1. Only stations 20 and 40 lie in the
            // range; station 60 had no names and keeps none.
            Assert.Equal("R1:1", Layer(0, "Top").CrVertexCollection[3].Name);
            Assert.Equal("EDGE", Layer(20, "Top").CrVertexCollection[3].Name);
            Assert.Equal("EDGE", Layer(40, "Top").CrVertexCollection[3].Name);
            Assert.Null(Layer(60, "Top").CrVertexCollection[3].Name);
        }

        [Fact]
        public void ContinueAndBreakActOnTheNextStation()
        {
            // R2:1 at station 0 has no connection to station 20 yet, so Continue is on and Break
            // is off.
            Pick(1, "Top", "R2:1");
            Assert.True(_Main.ContinueCtrl.Enabled);
            Assert.False(_Main.BreakCtrl.Enabled);

            _Main.Continue();
            _Main.UpdateConnectionCtrl();

            CrVertex vertex = Layer(0, "Top").GetCrVertex("R2:1");
            // The continuation is stored on station 20, the next station, with the picked vertex
            // at 0 as its back.
            Assert.Same(vertex, Layer(20, "Top").CrConnections.ContinueCollection.Single().CrVertexBack);
            Assert.False(_Main.ContinueCtrl.Enabled);
            Assert.True(_Main.BreakCtrl.Enabled);

            _Main.Break();
            Assert.Empty(Layer(20, "Top").CrConnections.ContinueCollection);
        }

        [Fact]
        public void ContinueDoesNothingWhenTheNextStationLacksTheLayer()
        {
            // The next station after 0 is 20, which has no Sub layer.
            Pick(1, "Sub", "C1:2");

            _Main.Continue();

            // Nothing is added further on either: Sub at 30 still has no continue list.
            Assert.Null(Layer(30, "Sub").CrConnections.ContinueCollection);
        }

        [Fact]
        public void ConnectAllLinksByTheEnabledRulesAndDisconnectAllClears()
        {
            // Only the by-name rule is on for this auto-connect.
            _Main.EnableRule(MainCtrl.ConnectionRules.ByName);
            _Main.AutoConnectAll();

            CrLayer top40 = Layer(40, "Top");
            // Linked by name to station 20 across station 30, which has no Top.
            Assert.Same(Layer(20, "Top").GetCrVertex("R1:1"), top40.CrConnections.InterpolateCollection
                .Single(c => c.CrVertexFront == top40.GetCrVertex("R1:1")).CrVertexBack);

            // DisconnectAll clears the connections from the file as well as the new ones.
            _Main.DisconnectAll();
            Assert.False(top40.HasConnections);
            Assert.False(Layer(20, "Top").HasConnections);
        }

        [Fact]
        public void RenameByRulesOnAConnectedJobKeepsEachPairOnce()
        {
            // Only Top takes part, and linking is by offset alone.
            SetLayerChecked("Sub", false);
            _Main.EnableRule(MainCtrl.ConnectionRules.ByOffset);
            _Main.AutoConnectAll();
            CrLayer top20 = Layer(20, "Top");
            Assert.True(top20.HasConnections);

            // Autorename > By Rules, its question answered Yes.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        f.DialogResult = DialogResult.Yes;
                };
                timer.Start();
                // The private click handler is invoked by reflection with a null sender. The
                // question box is found by its type name and answered Yes.
                typeof(ConnectionEditorDlg).GetMethod("OnRenameByRulesClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_Dlg, new object[] { null, EventArgs.Empty });
            }

            // The five vertices of station 0 linked by offset to those of station 20, each pair once, and named after them.
            var pairs = new[] { top20.CrConnections.InterpolateCollection, top20.CrConnections.LinkCollection, top20.CrConnections.ContinueCollection }
                .Where(l => l != null).SelectMany(l => l).Select(c => Tuple.Create(c.CrVertexFront, c.CrVertexBack)).ToList();
            Assert.Equal(5, pairs.Count);
            // Five pairs, all distinct, mean that no pair was added twice in the same list or in
            // two different lists.
            Assert.Equal(5, pairs.Distinct().Count());
            Assert.Equal(Layer(0, "Top").VertexNamesToString(), top20.VertexNamesToString());
        }

        [Fact]
        public void ARuleTurnedOffNoLongerLinks()
        {
            // Enabling the same rule twice leaves a single entry in the helper's rule list.
            _Main.EnableRule(MainCtrl.ConnectionRules.ByName);
            _Main.EnableRule(MainCtrl.ConnectionRules.ByName);
            Assert.Single(_Alg.CrossSects.Helper.AutoConnectRules);

            _Main.DisableRule(MainCtrl.ConnectionRules.ByName);
            // With the rule off, auto-connect adds nothing, so station 40 keeps no connections.
            _Main.AutoConnectAll();

            Assert.False(_Main.IsEnableRule(MainCtrl.ConnectionRules.ByName));
            Assert.False(Layer(40, "Top").HasConnections);
        }
    }
}
