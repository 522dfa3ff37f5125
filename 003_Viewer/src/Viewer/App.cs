/*
 * Holds application-wide settings: a bit-flag set of enabled exporters, the help file name, the
 * current job and a shared XML serializer. Assigning CommandLine resets the exporter set to one
 * fixed to the command-line mode, so it overrides any earlier AvailableExporters assignment. In
 * FlexOffice and ZalnoLix modes it also switches the help file.
 */
using ZENLARIX;
using ZENLARIX.IO;
using ZENLARIX.LandXml;
using static ZENLARIX.Units;
using System;
using System.Windows.Forms;
using ZENLARIX.Hexagon;

namespace Viewer
{
	public sealed class App
	{
        /// <summary>
        /// Each member is a distinct power of two, so several exporters can be combined with | and
        /// tested with IsAvailable.
        /// </summary>
        [Flags]
        public enum ExporterKind
        {
            None = 0,
            LandXml = 1 << 0,
            Multipiste = 1 << 1,
            Zenvitra = 1 << 2,
            GSIRoadEd = 1 << 3,
            Dbx = 1 << 4
        }

        private ExporterKind _AvailableExporters = ExporterKind.LandXml | ExporterKind.Multipiste | ExporterKind.Zenvitra | ExporterKind.GSIRoadEd | ExporterKind.Dbx;
        private string _HelpFile = "LGO_Combined.chm";

        public ExporterKind AvailableExporters { get { return _AvailableExporters; } set { _AvailableExporters = value; } }

        /// <summary>
        /// True only when every bit of the argument is set: with Dbx|LandXml, passing LandXml|Dbx
        /// gives true and LandXml|GSIRoadEd gives false. None always gives true, because x &amp; 0
        /// == 0.
        /// </summary>
        public bool IsAvailable(ExporterKind exporter)
        {
            return (_AvailableExporters & exporter) == exporter;
        }
		
        private IJob _Job;
		
        public IJob Job
		{
			get { return _Job; }
            set { _Job = value; }
		}

        private CommandLineManager _CommandLine;
        public bool IsFlexOffice { get { return _CommandLine.FlexOffice; } }
        public bool IsZalnoLix { get { return _CommandLine.ZalnoLix; } }
        public string HelpFile { get { return _HelpFile; } }
        /// <summary>
        /// Must be assigned before IsFlexOffice or IsZalnoLix is read, since both dereference it.
        /// Setting null throws. FlexOffice takes precedence over ZalnoLix.
        /// </summary>
        public CommandLineManager CommandLine
        {
            get { return _CommandLine; }
            set
            {
                _CommandLine = value;
                if (_CommandLine.FlexOffice)
                {
                    _AvailableExporters = ExporterKind.GSIRoadEd;
                    _HelpFile = "FlexOffice_Advanced.chm";
                }
                else if (_CommandLine.ZalnoLix)
                {
                    _AvailableExporters = ExporterKind.Dbx;
                    _HelpFile = "GGO.chm";
                }
                else
                {
                    // The default mode ends with Dbx|LandXml|GSIRoadEd, dropping Multipiste and
                    // Zenvitra, and leaves the help file as it was.
                    AvailableExporters = ExporterKind.Dbx;
                    AvailableExporters |= ExporterKind.LandXml;
                    AvailableExporters |= ExporterKind.GSIRoadEd;
                }
            }
        }

        private System.Xml.Serialization.XmlSerializer _HeSerializer;
		
        public System.Xml.Serialization.XmlSerializer HeSerializer
		{
			get { return _HeSerializer; }
            set { _HeSerializer = value; }
		}
	}
}
