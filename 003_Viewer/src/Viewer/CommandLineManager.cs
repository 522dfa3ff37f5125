using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.Drawing;

namespace Viewer
{
    /// <summary>
    /// Class that manage all the programs commandline arguments
    /// </summary>
    public class CommandLineManager
    {
        #region Members

        private string[] _CommandLine;
        private string _LandXmlFile;
        private JobType _JobType;
        private Point _LeftUpper;
        private Point _RightBottom;
        private bool _FlexOffice;
        private bool _ZalnoLix;

        #endregion

        #region Properties

        /// <summary>
        /// Allows to set/get the LandXml filename.
        /// </summary>
        public string LandXmlFile
        {
            get { return _LandXmlFile; }
            set { _LandXmlFile = value; }
        }

        /// <summary>
        /// Allows to set/get the type of job.
        /// </summary>
        public JobType JobType
        {
            get { return _JobType; }
            set { _JobType = value; }
        }

        /// <summary>
        /// Gets the left upper point of the application window.
        /// </summary>
        public Point PointLeftUpperPt
        {
            get { return _LeftUpper; }
        }

        /// <summary>
        /// Gets the right bottom point of the application window.
        /// </summary>
        public Point PointRightBottom
        {
            get { return _RightBottom; }
        }

        /// <summary>
        /// Gets a value indicating whether to open the application stylized with flex office.
        /// </summary>
        public bool FlexOffice
        {
            get { return _FlexOffice; }
        }

        /// <summary>
        /// Gets a value indicating whether to open the application stylized with ZalnoLix.
        /// </summary>
        public bool ZalnoLix
        {
            get { return _ZalnoLix; }
        }

        #endregion

        #region Constructors

        /// <summary>
        ///Initializes a new instance of the <see cref="CommandLineManager"/> class.
        /// </summary>
        protected CommandLineManager() { }

        /// <summary>
        ///Initializes a new instance of the <see cref="CommandLineManager"/> class.
        /// </summary>
        /// 
        /// <param name="commandLine">
        /// An <see cref="string"/> that represent the Command line string array.
        /// </param> 
        public CommandLineManager(string[] commandLine)
        {
            // JobType starts as Unknown so Parse can tell that no job switch was given.
            _CommandLine = commandLine;
            _JobType = JobType.Unknown;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Parses all the command line parameters.
        /// </summary>
        /// 
        /// <returns>
        /// A <see cref="bool"/> that represents if it is possible parse the file.
        /// </returns> 
        public bool Parse()
        {
            // Switches are matched after trimming and are case-sensitive; unknown tokens are
            // skipped, and a repeated switch overwrites the earlier value.
            IEnumerator strEnumerator = _CommandLine.GetEnumerator();
            while (strEnumerator.MoveNext())
            {
                switch (strEnumerator.Current.ToString().Trim())
                {
                    case "--dtm":
                        _JobType = JobType.Dtm;
                        _LandXmlFile = ReadFileName(strEnumerator);
                        break;
                    case "--pla":
                        _JobType = JobType.Pla;
                        _LandXmlFile = ReadFileName(strEnumerator);
                        break;
                    case "--road":
                        _JobType = JobType.Road;
                        _LandXmlFile = ReadFileName(strEnumerator);
                        break;
                    case "--rail":
                        _JobType = JobType.Rail;
                        _LandXmlFile = ReadFileName(strEnumerator);
                        break;
                    case "--tunnel":
                        _JobType = JobType.Tunnel;
                        _LandXmlFile = ReadFileName(strEnumerator);
                        break;
                    // GetInt returns Int32.MinValue when the value is absent or not an integer, so
                    // the coordinate keeps its prior value; a genuine Int32.MinValue is ignored
                    // too.
                    case "-x1":
                        int x = GetInt(strEnumerator);
                        if (x == Int32.MinValue) break;
                        _LeftUpper.X = x;
                        break;
                    case "-y1":
                        int y = GetInt(strEnumerator);
                        if (y == Int32.MinValue) break;
                        _LeftUpper.Y = y;
                        break;
                    case "-x2":
                        int xx = GetInt(strEnumerator);
                        if (xx == Int32.MinValue) break;
                        _RightBottom.X = xx;
                        break;
                    case "-y2":
                        int yy = GetInt(strEnumerator);
                        if (yy == Int32.MinValue) break;
                        _RightBottom.Y = yy;
                        break;

                    case "--FlexOffice":
                        _FlexOffice = true;
                        break;
                    case "--ZalnoLix":
                        _ZalnoLix = true;
                        break;                        
                }
            }

            // Parsing succeeds only when a job switch and a non-empty file name were both seen;
            // window coordinates are optional.
            if (_JobType == JobType.Unknown || String.IsNullOrEmpty(_LandXmlFile))
                return false;

            return true;
        }

        /// <summary>
        /// Builds the help text that describes the command line parameters.
        /// </summary>
        public string Help()
        {
            StringBuilder str = new StringBuilder();

            str.AppendLine("CommandLine parameters.");
            str.AppendLine();
            str.AppendLine(" Jobtype and filename to read:");
            str.AppendLine(" --dtm \"unit:\\path\\landXml.xml\"");
            str.AppendLine(" --pla \"unit:\\path\\landXml.xml\"");
            str.AppendLine(" --road \"unit:\\path\\landXml.xml\"");
            str.AppendLine(" --rail \"unit:\\path\\landXml.xml\"");
            str.AppendLine(" --tunnel \"unit:\\path\\landXml.xml\"");
            str.AppendLine();
            str.AppendLine(" Application window start position (LeftUpper and RightButtom point coordinates):");
            str.AppendLine(" -x1 value -y1 value -x2 value -y2 value");
            str.AppendLine();
            str.AppendLine(" Example:");
            str.AppendLine(" D2FViewerXml.exe --road \"C:\\Datas\\landXml.xml\" -x1 0 -y1 0 -x2 640 -y2 480");
            str.AppendLine();
            str.AppendLine(" Note: The files without extension or with .tmp extension will be deleted when application finish.");

            return str.ToString();
        }

        /// <summary>
        /// Consumes the next token as the file name; at the end of the arguments it returns an
        /// empty string, which makes Parse fail.
        /// </summary>
        private string ReadFileName(IEnumerator strEnumerator)
        {
            string filename = string.Empty;

            if (strEnumerator.MoveNext())
                filename += strEnumerator.Current.ToString();

            return filename;
        }

        /// <summary>
        /// Consumes the next token even when it is not a number, so "-x1 --road f" loses the --road
        /// switch.
        /// </summary>
        private int GetInt(IEnumerator strEnumerator)
        {
            int r = Int32.MinValue;

            if (strEnumerator.MoveNext())
                if (!Int32.TryParse(strEnumerator.Current.ToString(), out r))
                    r = Int32.MinValue;

            return r;
        }

        #endregion
    }
}
