/*
 * Starts the viewer. It first sets up a trace log in the temp folder and parses the command line.
 * It then builds the XML serializer for the LandXML file on a background worker while the main
 * form runs on the UI thread. The worker stores its result in the shared App object, so
 * App.HeSerializer is null until the worker finishes, and stays null if the file could not be
 * read. GetSerializer checks the root element's namespace and may rewrite the file on disk.
 * ParseJob, which Main does not call itself, parses a job, stores it by type in App.Job and shows
 * any reports. After the form closes, Main deletes a job file whose extension marks it as
 * temporary.
 */
namespace Viewer
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;

    using D2F;
    using ZENLARIX.Diagnostic;
    using ZENLARIX.Forms;
    using ZENLARIX.Hexagon;
    using ZENLARIX.LandXml;

    /// <summary>
    /// Main class.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Main Application object
        /// </summary>
        private static App _App;

        /// <summary>
        /// Gets the main Application object
        /// </summary>
        public static App App
        {
            get
            {
                return _App;
            }
        }

        /// <summary>
        /// Program main entry
        /// </summary>
        /// <param name="args">Arguments</param>
        /// <returns>OS</returns>
        [STAThread]
        private static int Main(string[] args)
        {
            Cursor.Current = Cursors.AppStarting;

            // Tracing is configured first so the trace listener is in place before any later log
            // call, including the command-line message below.
            ConfigTracert();
            Program._App = new App();

            Log.Message("CommandLine: " + string.Join(" ", args));
            CommandLineManager commandLine = new CommandLineManager(args);
            // If parsing fails, the help text is shown and the process exits with code 1 before
            // any worker or form exists. Otherwise the parsed options go into App, where
            // worker_DoWork reads the LandXML file name.
            if (commandLine.Parse())
            {
                Program._App.CommandLine = commandLine;
            }
            else
            {
                MessageBox.Show(commandLine.Help(), D2F.Viewer.FrmTitle);
                return 1;   // Otherwise return control to OS
            }

            // Nothing waits for this worker, so the form can show before the possibly slow rewrite
            // in GetSerializer is done.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerAsync();

            MainForm mainForm = new MainForm();

            // Apply the argument location & size
            if (!commandLine.PointLeftUpperPt.IsEmpty && !commandLine.PointRightBottom.IsEmpty)
            {
                // The form is placed only when both corners are given, and its size is the
                // difference between them. For example, corners (100,50) and (900,650) give left
                // 100, top 50, width 800 and height 600.
                mainForm.Left = commandLine.PointLeftUpperPt.X;
                mainForm.Top = commandLine.PointLeftUpperPt.Y;
                mainForm.Width = commandLine.PointRightBottom.X - commandLine.PointLeftUpperPt.X;
                mainForm.Height = commandLine.PointRightBottom.Y - commandLine.PointLeftUpperPt.Y;
                // Mono rescales the form from AutoScaleBaseSize to its own font before Load, which changes this size.
                mainForm.AutoScale = false;
            }

            // Blocks until the main form closes, so everything below runs at shutdown.
            Application.Run(mainForm);

            worker.Dispose();

            try
            {
                if (_App.Job != null)
                {
                    // If the Viewer is launched with a D2F or JOB file, delete the file if it is a temporary file
                    string ext = Path.GetExtension(Program._App.Job.Filename);
                    // A job file with no extension or a ".tmp" extension is deleted, so "job.tmp"
                    // is removed while "job.xml" is kept.
                    if (string.IsNullOrEmpty(ext) || ext == ".tmp")
                    {
                        File.Delete(Program._App.Job.Filename);
                        Log.Message("Deleted File: " + Program._App.Job.Filename);
                    }
                }
            }
            catch (Exception e)
            {
                if (_App.Job == null)
                {
                    Log.Error(e, "Program.Main()");
                }
                else
                {
                    Log.Error(e, "Program.Main()");
                }
            }

            // Closes the listener added in ConfigTracert, which flushes the log file.
            Trace.Close();

            return 0;
        }

        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            Log.Message("Creating HeSerializer...");
            try
            {
                // GetSerializer handles its own failures by returning null, and that null is
                // stored as is, so the timing message below is still logged.
                _App.HeSerializer = GetSerializer(_App.CommandLine.LandXmlFile);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "worker_DoWork()");
                return;
            }

            Log.Message(string.Format("HeSerializer created. Time elapsed: {0} ms.", sw.Elapsed.TotalMilliseconds));
        }

        /// <summary>
        /// Returns a serializer for HexagonLandXML, or null when any step fails, including a
        /// missing or malformed file. If the root namespace does not end in "1.2", the file is
        /// first rewritten with a new root header, so the file on disk changes as a side effect.
        /// </summary>
        private static XmlSerializer GetSerializer(string xmlFile)
        {
            try
            {
                // Avoid XmlSerializer namespace bug with xml version 1.2 (2012).
                XmlReaderSettings rSettings = new XmlReaderSettings();
                // The same settings serve both readers. CloseInput makes each reader close the
                // file stream it opened.
                rSettings.IgnoreComments = true;
                rSettings.IgnoreWhitespace = true;
                rSettings.CloseInput = true;
                using (XmlReader xrLocalLand = XmlReader.Create(xmlFile, rSettings))
                {
                    // ReadToFollowing moves to the first element with this name. If that element
                    // is found and its namespace ends in "1.2", the file is used unchanged. If no
                    // such element exists, the code falls through to the rewrite.
                    if (xrLocalLand.ReadToFollowing("HexagonLandXML") && xrLocalLand.NamespaceURI.EndsWith("1.2"))
                    {
                        // Standard xml version 1.2
                        XmlSerializer serializerlocalLand;
                        serializerlocalLand = new XmlSerializer(typeof(HexagonLandXML));

                        return serializerlocalLand;
                    }
                }

                // Perhaps a xml version 1.1 (2009) fix namespace and parse
                // WARN, This is slow! for big files...
                using (XmlTextWriter xw = new XmlTextWriter(xmlFile + "tmp", Encoding.UTF8))
                {
                    // The copy is written next to the original with "tmp" appended, so
                    // "survey.xml" becomes "survey.xmltmp". Indented output with zero indentation
                    // puts each node on its own line without leading spaces.
                    xw.Indentation = 0;
                    xw.Formatting = System.Xml.Formatting.Indented;

                    using (XmlReader xrLocalLand = XmlReader.Create(xmlFile, rSettings))
                    {
                        try
                        {
                            // WriteNode in the default branch already moves the reader onto the
                            // next node. The flag makes the loop handle that node without calling
                            // Read, which would skip it. The EOF check ends the loop once
                            // WriteNode has consumed the rest.
                            bool firstRead = false;
                            while ((firstRead && !xrLocalLand.EOF) || xrLocalLand.Read())
                            {
                                firstRead = false;
                                switch (xrLocalLand.NodeType)
                                {
                                    case XmlNodeType.Element:
                                        // Only the root element is replaced. Its tag is written
                                        // from a separate reader over a fixed header string
                                        // carrying the 1.2 namespace declarations, so the original
                                        // root's attributes are not read.
                                        if (xrLocalLand.Name == "HexagonLandXML")
                                        {
                                            MemoryStream myStream = new MemoryStream(Encoding.UTF8.GetBytes("<HexagonLandXML xmlns='http://xml.hexagon.com/schema/HeXML-1.2' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:schemaLocation='http://xml.hexagon.com/schema/HeXML-1.2 http://xml.hexagon.com/schema/HeXML-1.2.xsd' xmlns:landxml='http://www.landxml.org/schema/LandXML-1.2'>"));
                                            XmlReader xrHeader = XmlReader.Create(myStream);
                                            xrHeader.Read();
                                            XmlUtils.WriteTag(xw, xrHeader);
                                        }
                                        else
                                        {
                                            XmlUtils.WriteTag(xw, xrLocalLand);
                                        }

                                        break;
                                    case XmlNodeType.EndElement:
                                        // Closes the writer's innermost open element, so nesting
                                        // carries over purely by the order of start and end nodes.
                                        xw.WriteEndElement();
                                        break;
                                    case XmlNodeType.Text:
                                        xw.WriteString(xrLocalLand.Value);
                                        break;
                                    case XmlNodeType.XmlDeclaration:
                                        // The declaration is regenerated by the writer and matches
                                        // its UTF-8 encoding rather than the source's.
                                        xw.WriteStartDocument();
                                        break;
                                    default:
                                        // Any other node kind is copied whole from the reader.
                                        xw.WriteNode(xrLocalLand, false);
                                        firstRead = true;
                                        break;
                                }
                            }
                        }
                        catch (XmlException)
                        {
                            // The reader's state is logged and the exception rethrown. The outer
                            // catch then turns it into a null result.
                            Log.Message(string.Format("Reader: {0}", xrLocalLand.ToString()));
                            throw;
                        }
                        catch (Exception)
                        {
                            Log.Message(string.Format("Reader: {0}", xrLocalLand.ToString()));
                            throw;
                        }
                        finally
                        {
                            // Both are closed here, before the file swap, so neither still holds
                            // the original or the copy open when they are deleted and moved.
                            if (xrLocalLand != null)
                            {
                                xrLocalLand.Close();
                            }

                            if (xw != null)
                            {
                                xw.Flush();
                                xw.Close();
                            }
                        }

                        // The original is replaced by the rewritten copy, so a later GetSerializer
                        // call on the same file takes the fast "1.2" path.
                        File.Delete(xmlFile);
                        File.Move(xmlFile + "tmp", xmlFile);
                    }
                }
            }
            catch (Exception)
            {
                // It's not a LandXML file
                return null;
            }

            return new XmlSerializer(typeof(HexagonLandXML));
        }

        /// <summary>
        /// Parse job
        /// </summary>
        /// <param name="filename">Filename of job</param>
        /// <param name="type">Type of Job</param>
        /// <returns>Success of failure</returns>
        public static bool ParseJob(string filename, JobType type)
        {
            // A generic JobBase parses the file first, then JobBase.Create builds the typed job
            // from it. Reports are shown modally at either stage.
            Cursor.Current = Cursors.WaitCursor;
            ZENLARIX.Diagnostic.Log.Message("Parsing job...");

            try
            {
                JobBase jobBase = new JobBase();
                jobBase.Filename = filename;
                // On a failed parse, App.Job is left untouched and only the collected reports, if
                // any, are shown.
                if (!jobBase.Parse())
                {
                    if (jobBase.ReportCollection.Count > 0)
                    {
                        using (ReportForm frmReport = new ReportForm())
                        {
                            frmReport.Items = jobBase.ReportCollection;
                            frmReport.ShowDialog();
                        }
                    }

                    return false;
                }

                // App.Job is assigned before the type check, so a result that is not a JobBase
                // still replaces the previous job even though false is returned.
                Program._App.Job = JobBase.Create(type, jobBase);
                if (!((jobBase = Program._App.Job as JobBase) is JobBase))
                {
                    return false;
                }

                // OnParsed runs before the report dialog, so reports it adds are included.
                jobBase.OnParsed();

                if (jobBase.ReportCollection.Count > 0)
                {
                    using (ReportForm frmReport = new ReportForm())
                    {
                        frmReport.Items = jobBase.ReportCollection;
                        frmReport.ShowDialog();
                    }
                }

                // The first layer is selected by default, and an empty collection leaves the
                // selection as it was.
                if (Program._App.Job.LayerCollection.Count > 0)
                {
                    Program._App.Job.LayerCollection.Selected = Program._App.Job.LayerCollection[0];
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and reported as failure, and App.Job may already hold
                // the new job at that point.
                Log.Error(e, "ParseJob()");
                return false;
            }

            Log.Message(string.Format(".. End parsing job {0}", Program._App.Job.Filename));

            return true;
        }

        /// <summary>
        /// Configures the tracert.
        /// </summary>
        private static void ConfigTracert()
        {
            // Init log
            string log = Path.Combine(Path.GetTempPath(), "ZENLARIX_Viewer.log");
            // A fixed log name in the temp folder is cleared for a fresh log each run. If deletion
            // fails with an IOException, a new unique temp file is used instead.
            if (File.Exists(log))
            {
                try
                {
                    File.Delete(log);
                }
                catch (IOException)
                {
                    log = Path.GetTempFileName();
                }
            }

            TextWriterTraceListener twTrace = new TextWriterTraceListener(log);
            // Each entry carries date, time and process id. AutoFlush writes every entry to the
            // file immediately rather than at close.
            twTrace.TraceOutputOptions |= TraceOptions.DateTime | TraceOptions.ProcessId;
            Trace.Listeners.Add(twTrace);
            Trace.AutoFlush = true;
            Log.Message(Application.ProductName + " " + Application.ProductVersion);

            Trace.WriteLine(" CurrentCulture: " + Application.CurrentCulture);
            Trace.WriteLine(" ExecutablePath: " + Application.ExecutablePath);
            Trace.WriteLine(" UserAppDataPath: " + Application.UserAppDataPath);
            Trace.WriteLine(" ------------------------------------------------");
        }
    }
}
