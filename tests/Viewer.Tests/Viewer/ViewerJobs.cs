using System;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;

namespace Viewer.Tests.Viewer
{
    /// <summary>
    /// Opens a Viewer job the way Viewer.Program joins the classes (Main: CommandLineManager, App with
    /// the serializer of the private GetSerializer, set as Program._App; ParseJob: JobBase.Parse,
    /// JobBase.Create, OnParsed), without the dialogs; and the LandXML text the test files share.
    /// </summary>
    internal static class ViewerJobs
    {
        /// <summary>The LandXML 1.2 start, with metric units.</summary>
        public const string Head = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<LandXML xmlns=\"http://www.landxml.org/schema/LandXML-1.2\" version=\"1.2\">\n" +
            "<Units><Metric linearUnit=\"meter\" areaUnit=\"squareMeter\" volumeUnit=\"cubicMeter\" angularUnit=\"decimal degrees\" directionUnit=\"decimal degrees\"/></Units>\n";
        public const string Tail = "</LandXML>\n";
        /// <summary>The HexagonLandXML block's start tag, with the LandXML namespace as lx.</summary>
        public const string He = "<HexagonLandXML xmlns=\"http://xml.hexagon.com/schema/HeXML-1.2\" xmlns:lx=\"http://www.landxml.org/schema/LandXML-1.2\">";

        static readonly Type ProgramType = typeof(JobBase).Assembly.GetType("Viewer.Program");

        /// <summary>As Program.Main: the parsed command line and its file's serializer on a new App, which becomes Program._App.</summary>
        public static App Start(params string[] args)
        {
            var commandLine = new CommandLineManager(args);
            Assert.True(commandLine.Parse());
            var app = new App();
            app.CommandLine = commandLine;
            app.HeSerializer = (XmlSerializer)ProgramType.GetMethod("GetSerializer", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { commandLine.LandXmlFile });
            ProgramType.GetField("_App", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, app);
            return app;
        }

        /// <summary>As Program.Main and Program.ParseJob: the job of the command line's file, on App.</summary>
        public static JobBase Open(params string[] args)
        {
            App app = Start(args);
            var jobBase = new JobBase { Filename = app.CommandLine.LandXmlFile };
            Assert.True(jobBase.Parse());
            var job = (JobBase)JobBase.Create(app.CommandLine.JobType, jobBase);
            job.OnParsed();
            app.Job = job;
            return job;
        }
    }
}
