/*
 * Tests that drive the Viewer's export dialogs end to end and check the files they write. Each
 * test writes the road job into its own temp folder and opens it through ViewerJobs.Open with
 * command-line switches. It then fills the dialog's named controls and presses OK through Ok,
 * whose timer answers the dialogs that open and collects report messages. The constructor creates
 * the folder and Dispose deletes it, so a test reads only the outputs it wrote itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Viewer;
using Viewer.Exporters;
using Viewer.Tests.Viewer;
using Xunit;
using ZENLARIX.Forms;

namespace Viewer.Tests.ViewerExport
{
    /// <summary>
    /// The Viewer's export jobs as MainForm's Export button joins them: ExportToForm over the job
    /// (the on-board job through the Wraper.dll stand-in, the centerline report, GSI), and with R
    /// held PointsAnalisysReportForm. The axis runs north from (E 0, N 0) to N 100, then turns
    /// right on a radius of 50 to (E 50, N 150); stations start at 1000; the profile rises from
    /// 10 to 14 at 1080 (parabola of 40) and ends at 12.
    /// </summary>
    public class ViewerExportTests : IDisposable
    {
        /// <summary>
        /// The LandXML points are northing first, so "100 0" is N 100, E 0 and the centre "100 50"
        /// is N 100, E 50. The length is 100 plus the quarter circle 50·π/2 = 78.539816, so the
        /// axis ends at station 1178.539816.
        /// </summary>
        const string Road = ViewerJobs.Head +
            "<Project name=\"RoadJob\"/><Alignments name=\"Road\"><Alignment name=\"Axis\" staStart=\"1000\" length=\"178.539816\"><CoordGeom>" +
            "<Line><Start>0 0</Start><End>100 0</End></Line><Curve rot=\"cw\" radius=\"50\"><Start>100 0</Start><Center>100 50</Center><End>150 50</End></Curve></CoordGeom>" +
            "<Profile><ProfAlign name=\"P\"><PVI>1000 10</PVI><ParaCurve length=\"40\">1080 14</ParaCurve><PVI>1178.539816 12</PVI></ProfAlign></Profile>" +
            "</Alignment></Alignments>" + ViewerJobs.Tail;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder.
        /// </summary>
        readonly string _Dir = Path.Combine(Path.GetTempPath(), "viewexport_" + Guid.NewGuid().ToString("N"));

        public ViewerExportTests() { Directory.CreateDirectory(_Dir); }

        /// <summary>
        /// Recursive, so every file and folder an export left behind goes as well.
        /// </summary>
        public void Dispose() { Directory.Delete(_Dir, true); }

        /// <summary>As Program.Main and Program.ParseJob, without the dialogs.</summary>
        JobBase Open(params string[] args)
        {
            string path = Path.Combine(_Dir, "job.xml");
            File.WriteAllText(path, Road);
            // The job path goes after the switches, so edition and job-type switches are read
            // first.
            JobBase job = ViewerJobs.Open(args.Concat(new[] { path }).ToArray());
            job.LayerCollection.Selected = job.LayerCollection[0];
            return job;
        }

        /// <summary>
        /// Find searches nested containers; Single throws if the name is missing or duplicated, so
        /// a renamed control fails the test instead of being skipped.
        /// </summary>
        static T Ctrl<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>The Export dialog as the button opens it, with the format chosen and the location set.</summary>
        ExportToForm Export(JobBase job, string format, string location)
        {
            var form = new ExportToForm(job);
            form.Show();
            Ctrl<ComboBox>(form, "uxFormat").SelectedItem = format;
            Ctrl<TextBox>(form, "uxLocation").Text = location;
            return form;
        }

        /// <summary>
        /// Presses OK; the dialogs that it opens are answered as a user would: OK on a message box,
        /// and a report is read and closed. Returns the messages of the reports.
        /// </summary>
        static List<string> Ok(Form form)
        {
            var reports = new List<string>();
            // A Windows Forms timer ticks on the UI thread; the modal dialogs that OK opens run
            // their own message loops, so the timer keeps ticking while PerformClick is blocked.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Skips the form under test, hidden forms and forms owned by another thread;
                // ToList copies the list because closing a form changes OpenForms during the loop.
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible && f.TopLevel && !f.InvokeRequired).ToList())
                {
                    if (open is ReportForm report)
                    {
                        reports.AddRange(report.Items.Select(i => i.Message.Trim()));
                        report.Close();
                    }
                    else
                        open.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "OK").PerformClick();
                }
            };
            timer.Start();
            // PerformClick returns only once every dialog it opened has been closed by the timer.
            try { ((Button)form.AcceptButton).PerformClick(); }
            finally { timer.Dispose(); }
            return reports;
        }

        /// <summary>
        /// A token that fails to parse becomes NaN, so columns stay in place: "P3 0.000 100.000
        /// ----" gives [NaN, 0, 100, NaN].
        /// </summary>
        static double[] Numbers(string line) =>
            line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();

        [Fact]
        public void OnBoardJob_ReplacesTheExistingJobFolderWithTheConvertedJob()
        {
            JobBase job = Open("--road");
            string folder = Path.Combine(_Dir, "Site");
            Directory.CreateDirectory(folder);
            // An earlier job with a file the export does not write, to show the folder is replaced
            // and not merged.
            File.WriteAllText(Path.Combine(folder, "old.txt"), "old job");
            ExportToForm form = Export(job, D2F.Viewer.MoExporterRoadRunner, _Dir);
            Ctrl<TextBox>(form, "uxName").Text = "Site";

            Assert.Empty(Ok(form));   // the job-exists question is answered OK; no report on success

            // old.txt is gone and only the converted job remains.
            Assert.Equal(new[] { "Site.xml" }, Directory.GetFiles(folder).Select(Path.GetFileName));
            Assert.False(Directory.Exists(folder + "_@_bck_@_"));
            // LocalName ignores the LandXML namespace.
            XElement alignment = XDocument.Load(Path.Combine(folder, "Site.xml")).Descendants().First(e => e.Name.LocalName == "Alignment");
            Assert.Equal("Axis", (string)alignment.Attribute("name"));
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }

        [Fact]
        public void OnBoardJob_ConverterFailure_ShowsItsLog()
        {
            JobBase job = Open("--road");
            ExportToForm form = Export(job, D2F.Viewer.MoExporterRoadRunner, _Dir);
            // A folder name the file system takes, but not with ".xml" added: the converter can't write the job.
            string name = new string('J', 252);
            // 252 characters plus ".xml" makes 256, one more than the 255 a file name may have on
            // NTFS.
            Ctrl<TextBox>(form, "uxName").Text = name;

            List<string> report = Ok(form);

            // The first message is the generic error; the converter's log lines follow it.
            Assert.Equal(D2F.Viewer.ErrDbGenerating, report[0]);
            Assert.Contains(report, m => m.StartsWith("Cannot write the job: ") && m.EndsWith(name + ".xml"));
            // The failed job's folder is removed again.
            Assert.Equal(new[] { "job.xml" }, Directory.GetFileSystemEntries(_Dir, "*", SearchOption.AllDirectories).Select(Path.GetFileName));
        }

        [Fact]
        public void CenterlineReport_RowsFromStartToEndAtTheIncrementWithTangentPoints()
        {
            JobBase job = Open("--road");
            ExportToForm form = Export(job, D2F.Viewer.MoExporterCenterline, _Dir);
            // The name defaults to the project name with ".txt".
            Assert.Equal("RoadJob.txt", Ctrl<TextBox>(form, "uxName").Text);
            Ctrl<TextBox>(form, "uxIncrement").Text = "30";

            List<string> report = Ok(form);

            Assert.Equal(D2F.Viewer.MsgFilesCreatedInFolderFormat(_Dir), report[0]);
            string[] lines = File.ReadAllLines(Path.Combine(_Dir, "RoadJob.txt"));
            Assert.StartsWith(D2F.Viewer.FrmReportClColChainage, lines[0].Trim());
            double[][] rows = lines.Skip(1).Select(Numbers).ToArray();
            // The grid from the start, the tangent point at 1100 and the end.
            Assert.Equal(new[] { 1000, 1030, 1060, 1090, 1100, 1120, 1150, 1178.54 }, rows.Select(r => Math.Round(r[0], 2)));
            // Row 1 is station 1030 on the straight, at E 0, N 30, so easting comes before
            // northing.
            Assert.Equal(new double[] { 0, 30 }, rows[1].Skip(1).Take(2).Select(v => Math.Round(v, 3)));
            // 20 m into the curve: 0.4 rad round the centre (E 50, N 100).
            Assert.Equal(new[] { 50 - 50 * Math.Cos(0.4), 100 + 50 * Math.Sin(0.4) }.Select(v => Math.Round(v, 3)), rows[5].Skip(1).Take(2));
            // lines[4] is station 1090 (the header is lines[0]), still on the straight.
            Assert.Contains("Line", lines[4]);
            // lines[5] is the tangent point 1100, which carries the arc that starts there.
            Assert.Contains("CircularArc", lines[5]);
        }

        [Fact]
        public void Gsi_WritesTheHorizontalAndVerticalBlocks()
        {
            JobBase job = Open("--road");
            ExportToForm form = Export(job, D2F.Viewer.MoExporterGsi, _Dir);

            List<string> report = Ok(form);

            // The first message is skipped; the rest name one file for each block.
            Assert.Equal(new[] { "Axis_HZ.GSI", "Axis_VT.GSI" }, report.Skip(1));
            string[] hz = File.ReadAllLines(Path.Combine(_Dir, "Axis_HZ.GSI"));
            // Numbers are in thousandths: 11 is the station (1000000 is 1000.000), 72 the radius
            // (50000 is 50 m) or NON, 81 and 82 the easting and northing where the element starts,
            // so the curve starts at N 100 and the end is E 50, N 150.
            Assert.Equal(new[]
            {
                "*11....+0000000001000000 71....+00000000STRAIGHT 72....+0000000000000NON 73....+0000000000000000 81..10+0000000000000000 82..10+0000000000000000 ",
                "*11....+0000000001100000 71....+00000000000CURVE 72....+0000000000050000 73....+0000000000000000 81..10+0000000000000000 82..10+0000000000100000 ",
                "*11....+0000000001178540 71....+0000000000000EOP 72....+0000000000000NON 73....+0000000000000000 81..10+0000000000050000 82..10+0000000000150000 ",
            }, hz);
            string[] vt = File.ReadAllLines(Path.Combine(_Dir, "Axis_VT.GSI"));
            // Grades are 4/80 = 0.05 in and -2/98.539816 = -0.020297 out. The parabola starts at
            // 1080 - 40/2 = 1060, at 10 + 0.05·60 = 13.000. Its 72 value matches 40 / (-0.020297 -
            // 0.05) = -569.019. It ends at 1100 on 14 - 20·0.020297 = 13.594.
            Assert.Equal(new[]
            {
                "*11....+0000000001000000 71....+00000000STRAIGHT 72....+0000000000000NON 83..10+0000000000010000 ",
                "*11....+0000000001060000 71....+00000000PARABOLA 72....-0000000000569019 83..10+0000000000013000 ",
                "*11....+0000000001100000 71....+00000000STRAIGHT 72....+0000000000000NON 83..10+0000000000013594 ",
                "*11....+0000000001178540 71....+0000000000000EOP 72....+0000000000000NON 83..10+0000000000012000 ",
            }, vt);
        }

        /// <summary>
        /// Road and tunnel jobs must give the same numbers for the same axis.
        /// </summary>
        [Theory]
        [InlineData("--road")]
        [InlineData("--tunnel")]
        public void PointsReport_ChainageAndOffsetsOfEachPoint(string jobSwitch)
        {
            JobBase job = Open(jobSwitch);
            string points = Path.Combine(_Dir, "points.txt"), output = Path.Combine(_Dir, "report.txt");
            // "bad line" cannot be read and P3 has no Z.
            File.WriteAllText(points, "P1 2 50 12\nP2 -3 20 9\nbad line\nP3 0 100\n");
            using (var form = new PointsAnalisysReportForm(job))
            {
                form.Show();
                Ctrl<TextBox>(form, "uxFilein").Text = points;
                Ctrl<TextBox>(form, "uxFileout").Text = output;

                List<string> report = Ok(form);

                // The final message counts the three points that were read.
                Assert.Equal(D2F.Viewer.MsgPointsCountFormat(3), report.Last());
            }
            string[] lines = File.ReadAllLines(output);
            // A header and one row for each of the three points.
            Assert.Equal(4, lines.Length);
            // Right of the axis is positive; the vertical offset is Z less the profile's height.
            Assert.Equal(new[] { 2, 50, 12, 1050, 2, -0.5 }, Numbers(lines[1]).Skip(1));
            // P2 at N 20 is station 1020; E -3 is left of the axis; the profile there is 10 +
            // 0.05·20 = 11, so 9 - 11 = -2. P1 likewise: 12 - 12.5 = -0.5.
            Assert.Equal(new double[] { -3, 20, 9, 1020, -3, -2 }, Numbers(lines[2]).Skip(1));
            // P3 sits on the tangent point 1100 with no offset; with no Z, both Z and the vertical
            // offset print "----".
            Assert.Equal(new[] { "P3", "0.000", "100.000", "----", "1100.000", "0.000", "----" }, lines[3].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Theory]
        [InlineData(null, new[] { "RoadRunner", "Centerline", "Gsi" })]
        [InlineData("--FlexOffice", new[] { "Gsi" })]
        [InlineData("--ZalnoLix", new[] { "ZalnoLix", "Centerline" })]
        public void ExportersOfferedPerEdition(string edition, string[] expected)
        {
            // The edition switch comes before "--road".
            JobBase job = Open(edition == null ? new[] { "--road" } : new[] { edition, "--road" });
            // Maps each short key to the text the combo box shows; ZalnoLix is shown under its own
            // name.
            var names = new Dictionary<string, string>
            {
                ["RoadRunner"] = D2F.Viewer.MoExporterRoadRunner, ["Centerline"] = D2F.Viewer.MoExporterCenterline,
                ["Gsi"] = D2F.Viewer.MoExporterGsi, ["ZalnoLix"] = "ZalnoLix",
            };
            using (var form = new ExportToForm(job))
                Assert.Equal(expected.Select(k => names[k]), Ctrl<ComboBox>(form, "uxFormat").Items.Cast<string>());
        }
    }
}
