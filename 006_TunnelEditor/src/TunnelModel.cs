using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using TunnelEditor.Properties;

namespace TunnelEditor
{
    /// <summary>
    /// Container for all data compriing the Tunnel Model.
    /// </summary>
    [Serializable]
    [XmlRoot("TunnelEditor")]
    public class TunnelModel
    {
        /// <summary>
        /// File extension of the tunnel files.
        /// </summary>
        public const string ExtensionTPE = "tpe";

        /// <summary>
        /// Version.
        /// </summary>
        private string _version;
        /// <summary>
        /// Gets the file format version.
        /// </summary>
        [XmlAttribute("version")]
        public string Version
        {
            // The getter always returns the current format version, so files are saved with it
            // whatever version was read.
            get { return "1.0.0.0"; }
            set { _version = value; }
        }

        /// <summary>
        /// Internal representation of the desing data.
        /// </summary>
        private DesignModel _designModel;
        /// <summary>
        /// Gets or sets the tunnel design model.
        /// </summary>
        [XmlElement("Design")]
        public DesignModel DesignModel
        {
            get { return _designModel; }
            set { _designModel = value; }
        }
        
        /// <summary>
        /// <see cref="LinearUnits"/>.
        /// </summary>
        private LinearUnits _linearUnit;
        /// <summary>
        /// Gets or sets the linear units using in the file.
        /// </summary>
        [XmlAttribute("linearUnit")]
        public LinearUnits LinearUnit
        {
            get { return _linearUnit; }
            set
            {
                _linearUnit = value;
                // The factor is computed before listeners are told, so handlers read the new
                // factor.
                SetLinearUnitFactor();
                OnUnitModified();
            }
        }

        /// <summary>
        /// <see cref="AngularUnits"/>.
        /// </summary>
        private AngularUnits _rotationUnit;
        /// <summary>
        /// Gets or sets the units for the rotation attribute.
        /// </summary>
        /// <value>By default the settings of the application.</value>
        [XmlAttribute("rotationUnit")]
        public AngularUnits RotationUnit
        {
            get { return _rotationUnit; }
            set
            {
                _rotationUnit = value;
                OnUnitModified();
            }
        }

        /// <summary>
        /// The current factor for the LinearUnits.
        /// </summary>
        private double _linearUnitFactor = 1;
        /// <summary>
        /// Gets the current factor for the linear units.
        /// </summary>
        /// <remarks>Use this property and not the property LinearUnitFactor in DesignModel.</remarks>
        [XmlIgnore]
        public double LinearUnitFactor
        {
            get { return _linearUnitFactor; }
        }
        /// <summary>
        /// Sets the factor for the <see cref="_linearUnit"/> depeding of <see cref="DesignModel.LinearUnit"/>.
        /// </summary>
        private void SetLinearUnitFactor()
        {
            // With no unit in the design, distances are shown unconverted (factor 1). A unit with
            // no case below keeps the previous factor.
            if (DesignModel.LinearUnit != ZENLARIX.Units.LinearUnit.Unknown)
            {
                switch (_linearUnit)
                {
                    case LinearUnits.Foot:
                        _linearUnitFactor = ZENLARIX.Units.GetFactor(ZENLARIX.Units.LinearUnit.Foot,
                            DesignModel.LinearUnit);
                        break;
                    case LinearUnits.USFoot:
                        _linearUnitFactor = ZENLARIX.Units.GetFactor(ZENLARIX.Units.LinearUnit.USSurveyFoot,
                            DesignModel.LinearUnit);
                        break;
                    case LinearUnits.Meter:
                        _linearUnitFactor = ZENLARIX.Units.GetFactor(ZENLARIX.Units.LinearUnit.Meter,
                            DesignModel.LinearUnit);
                        break;
                }
            }
            else
            {
                _linearUnitFactor = 1;
            }
        }
        
        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        [XmlIgnore]
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Gets if the <see cref="TunnelModel"/> ( or composite objects ) has been modified.
        /// </summary>
        private bool _isModified;
        /// <summary>
        /// Gets a value indicating whether this <see cref="TunnelModel"/> was modified.
        /// </summary>
        [XmlIgnore]
        public bool IsModified
        {
            // Changes made in the design also count as changes to this model.
            get { return _isModified | DesignModel.IsModified; }
        }
        
        #region Constructors.
        /// <summary>
        /// Initializes a new instance of the <see cref="TunnelModel"/> class.
        /// </summary>
        public TunnelModel()
        {
            _designModel = new DesignModel();
            // New models start with the angular unit from the application settings.
            _rotationUnit = (AngularUnits)Settings.Default.AngularUnit;
        }
        #endregion

        /// <summary>
        /// Setup the instance with the provide model. Used internal to load
        /// from the file.
        /// </summary>
        /// <param name="other"><see cref="TunnelModel"/>.</param>
        private void SetModel(TunnelModel other)
        {
            // LinearUnit is set after DesignModel because its setter reads DesignModel.LinearUnit
            // to compute the factor.
            Version = other.Version;
            this.DesignModel = other.DesignModel;
            LinearUnit = other.LinearUnit;
            RotationUnit = other.RotationUnit;
            FileName = other.FileName;
        }

        #region Events definition.
        /// <summary>
        /// Using events to nofy units has been changed.
        /// </summary>
        public event EventHandler UnitModified;

        /// <summary>
        /// It's called when the units has been modified.
        /// Useful to notify to tell that the GUI must show the changes.
        /// </summary>
        protected virtual void OnUnitModified()
        {
            if (UnitModified != null)
            {
                UnitModified(this, new EventArgs());
            }
        }
        #endregion

        #region File methods.
        /// <summary>
        /// Loads a specific file.
        /// </summary>
        /// <param name="fileName">File to load.</param>
        public void Load(string fileName)
        {
            Trace.TraceInformation("TunnelModel: Load file: {0}", fileName);
            // Trace.Assert only reports a missing file; execution goes on and the reader then
            // throws.
            Trace.Assert(File.Exists(fileName));

            XmlTextReader reader = null;
            TunnelModel _model = null;
            try
            {
                reader = new XmlTextReader(fileName);
                // With no resolver, external DTDs and entities in the file are not fetched.
                reader.XmlResolver = null;
                try
                {
                    var serializer = new XmlSerializer(typeof(TunnelModel));
                    _model = (TunnelModel)serializer.Deserialize(reader);
                    // The file is fully read and updated before Reset, so a bad file leaves the
                    // current model as it was.
                    _model.DesignModel.UpdateModel();

                    // SetModel replaces FileName with the empty value read from the file, so the
                    // real name is set again afterwards.
                    Reset();
                    SetModel(_model);
                    _fileName = fileName;
                }
                catch (Exception e)
                {
                    Trace.TraceError("Unknown error deserializing file: '{0}'", e.Message);
                    throw e;
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error opening file '{0}', {1} ", fileName, ex.Message);
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Loads from a stream.
        /// </summary>
        /// <param name="stream">Stream to load.</param>
        public void Load(Stream stream)
        {
            XmlTextReader reader = null;
            TunnelModel _model = null;
            try
            {
                reader = new XmlTextReader(stream);
                reader.XmlResolver = null;
                try
                {
                    var serializer = new XmlSerializer(typeof(TunnelModel));
                    _model = (TunnelModel)serializer.Deserialize(reader);
                    _model.DesignModel.UpdateModel();

                    Reset();
                    SetModel(_model);
                }
                catch (Exception e)
                {
                    Trace.TraceError("Unknown error deserializing file: '{0}'", e.Message);
                    throw e;
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Saves an XML file.
        /// </summary>
        /// <param name="fileName">Name of the file to write.</param>
        public void Save(string fileName)
        {
            Trace.TraceInformation("TunnelModel: Save file: {0}", fileName);
            Trace.Assert(!String.IsNullOrEmpty(fileName), "Required a filename to save the datas.");

            TextWriter textWriter = null;
            try
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // The empty prefix and namespace stop the serializer from writing the xsi and xsd
                // declarations.
                namespaces.Add(String.Empty, String.Empty);

                var serializer = new XmlSerializer(typeof(TunnelModel));
                textWriter = new StreamWriter(fileName);
                serializer.Serialize(textWriter, this, namespaces);

                _fileName = fileName;
                // This clears only this model's flag; IsModified stays true while DesignModel
                // reports changes.
                _isModified = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (textWriter != null)
                {
                    textWriter.Close();
                }
            }
        }

        /// <summary>
        /// Export to PPSRH3.
        /// </summary>
        /// <param name="folder">Folder to store the PPSRH3 files.</param>
        public void ExportToPPS_RH3(string folder)
        {
            var exporter = new PpsRh3Exporter(this);
            exporter.Export(folder);
        }
        #endregion

        /// <summary>
        /// It resets the model instance to factory settings.
        /// </summary>
        public void Reset()
        {
            DesignModel.Reset();
            _fileName = String.Empty;
            _isModified = false;
        }

        public enum LinearUnits
        {
            /// <summary>
            /// Meters.
            /// </summary>
            [XmlEnum("meter")] Meter,
            /// <summary>
            /// International feet.
            /// </summary>
            [XmlEnum("foot")] Foot,
            /// <summary>
            /// US FOOT
            /// </summary>
            [XmlEnum("usfoot")] USFoot
        }

        public enum AngularUnits
        {
            [XmlEnum("percent")] Percent,
            [XmlEnum("degrees")] Degrees,
            [XmlEnum("gons")] Gons
        }

        /// <summary>
        /// Reads the linear unit from a file LandXml.
        /// </summary>
        /// <param name="fileName">LandXml file.</param>
        /// <returns>A instance of LinearUnit.</returns>
        /// This function read the Application element from the LandXml and analizes its attributes
        /// to determinate the using LinearUnit.
        public static ZENLARIX.Units.LinearUnit GetLinearUnitFromLandXml(string fileName)
        {
            ZENLARIX.Units.LinearUnit linearUnit = ZENLARIX.Units.LinearUnit.Unknown;
            ZENLARIX.Xml.LandXmlTextReader reader = null;

            try
            {
                reader = new ZENLARIX.Xml.LandXmlTextReader(fileName);
                // The file is searched for Metric first. If it is not found, the reader is at end
                // of file, so it is reopened for Imperial.
                if (reader.ReadToFollowing("Metric"))
                {
                    // Meter is used in case the Metric element cannot be deserialized.
                    linearUnit = ZENLARIX.Units.LinearUnit.Meter;
                    try
                    {
                        var serializer = new XmlSerializer(typeof(Xml.Metric));
                        var metric = (Xml.Metric)serializer.Deserialize(reader);
                        linearUnit = metric.LinearUnit;
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError("Unknown error deserializing file '{0}' searching the units. {1}", fileName, e.Message);
                    }
                }
                else
                {
                    reader.Close();
                    reader = new ZENLARIX.Xml.LandXmlTextReader(fileName);
                    if (reader.ReadToFollowing("Imperial"))
                    {
                        // Foot is used in case the Imperial element cannot be deserialized.
                        linearUnit = ZENLARIX.Units.LinearUnit.Foot;
                        try
                        {
                            var serializer = new XmlSerializer(typeof(Xml.Imperial));
                            var imperial = (Xml.Imperial)serializer.Deserialize(reader);
                            linearUnit = imperial.LinearUnit;
                        }
                        catch (Exception e)
                        {
                            Trace.TraceError("Unknown error deserializing file '{0}' searching the units. {1}", fileName, e.Message);
                        }
                    }
                    else
                    {
                        // This returns Undefined, which gives a linear factor of 1.
                        Trace.TraceWarning("Landxml file {0} has not units. Meters will be used by default.", fileName);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.TraceError("Unknown error openig file '{0}'. {1}", fileName, e.Message);
                throw e;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return linearUnit;
        }
    }
}
