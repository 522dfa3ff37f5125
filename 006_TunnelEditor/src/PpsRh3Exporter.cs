/*
 * Writes each visible layer of a TunnelModel to its own text file in a chosen folder, made of
 * profile headers and segment rows. Export walks the layers, builds each file name, asks before
 * replacing an existing file, then pairs neighbouring profiles by theoretical-profile name and
 * passes each group to WriteProfileHeader and WriteTheoreticalProfile. Those two writers share the
 * _Writer field, which is open only during one layer's pass inside Export, so they cannot be
 * called from anywhere else. Lengths pass through Convert, which scales design units to metres
 * with a factor fixed at construction.
 */
using System;
using System.IO;
using System.Globalization;

using ZENLARIX;
using ZENLARIX.Geometry;

using TunnelEditor.Xml;
using D2F;

namespace TunnelEditor
{
    public class PpsRh3Exporter
    {
        /// <summary>
        /// Five right-aligned columns with four decimals, the first 9 wide and the rest 8 wide;
        /// line, curve and end rows all use it, so every row has the same layout.
        /// </summary>
        const string SegFormat = "{0,9:f4} {1,8:f4} {2,8:f4} {3,8:f4} {4,8:f4}";

        private IFormatProvider _Format;
        private StreamWriter _Writer;
        private TunnelModel _TunnelModel;
        /// <summary>
        /// Multiplier from the design model's linear unit to metres; it keeps 1.0 only until the
        /// constructor replaces it.
        /// </summary>
        private double _ConversionFactor = 1.0;

        private double Convert(double value)
        {
            return value * _ConversionFactor;
        }

        public PpsRh3Exporter(TunnelModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException();
            }
            _TunnelModel = model;
            // The invariant number format always writes a dot as the decimal separator, whatever
            // the user's culture.
            _Format = NumberFormatInfo.InvariantInfo;

            // creates a new conversion factor each time the exporter is created
            _ConversionFactor = ZENLARIX.Units.GetFactor(model.DesignModel.LinearUnit, ZENLARIX.Units.LinearUnit.Meter);
        }

        public bool Export(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException();
            }

            // An empty layer collection returns false before any file or prompt is touched.
            if (_TunnelModel.DesignModel.LayerCollection.IsEmpty)
            {
                return false; // operation aborted
            }

            string fileName;
            string fileFullPath;
            string promptStr;
            System.Windows.Forms.DialogResult result;

            Profile origin;
            Profile next;

            int i;

            foreach (Layer layer in _TunnelModel.DesignModel.LayerCollection)
            {
                if (layer.Show)
                {
                    if (layer.Rotate)
                    {
                        // Throwing here stops the whole export, and files already written for
                        // earlier layers stay on disk.
                        throw new NotImplementedException("Exporter does not implement the rotation table.");
                    }

                    fileName = string.Empty;

                    // figure out what the filename will be
                    if (!string.IsNullOrEmpty(_TunnelModel.FileName))
                    {
                        // Example: model file North.xml and layer Invert give "North Invert.txt";
                        // with no model file name the result is just "Invert.txt".
                        fileName = string.Format("{0} {1}.txt", Path.GetFileNameWithoutExtension(_TunnelModel.FileName), layer.Name);
                    }
                    else
                    {
                        fileName = string.Format("{0}.txt", layer.Name);
                    }

                    fileFullPath = Path.Combine(path, fileName);

                    if (File.Exists(fileFullPath))
                    {
                        promptStr = string.Format("File '{0}' already exists. Do you want to replace it?", Path.GetFileName(fileFullPath));
                        result = System.Windows.Forms.MessageBox.Show
                            (promptStr, string.Empty,
                            System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                            System.Windows.Forms.MessageBoxIcon.Exclamation,
                            System.Windows.Forms.MessageBoxDefaultButton.Button1);

                        // Cancel ends the whole export with false, No skips only this layer, and
                        // Yes falls through and overwrites the file.
                        if (result == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return false; // operation aborted
                        }

                        if (result != System.Windows.Forms.DialogResult.Yes)
                        {
                            continue; // don't touch this file
                        }
                    }

                    _Writer = new StreamWriter(fileFullPath);

                    // write file
                    next = null;
                    // origin holds the profile not yet written; next is its right-hand neighbour.
                    origin = layer.ProfileCollection[0];

                    for (i = 1; i < layer.ProfileCollection.Count; i++)
                    {
                        next = layer.ProfileCollection[i];

                        // Equal names write one header from origin's chainage to next's chainage
                        // and step past next. Only pairs are joined: names A,A,A give a header A0
                        // to A1, then A2 becomes origin and is written alone after the loop. The
                        // extra ++i plus the loop's own i++ means the new origin is compared with
                        // the profile after it.
                        if (origin.TheoreticalProfileName.Equals(next.TheoreticalProfileName))
                        {
                            WriteProfileHeader(origin.TheoreticalProfileName, Convert(origin.Chainage), Convert(next.Chainage));
                            WriteTheoreticalProfile(origin.GetTheoreticalProfile());

                            // consecutive profiles with the same profile shape are represented by one, with an extended chainage
                            if (++i < layer.ProfileCollection.Count)
                            {
                                origin = layer.ProfileCollection[i];
                            }
                            else
                            {
                                // Null tells the code after the loop that the pair just written
                                // used up the last profile.
                                origin = null;
                            }
                        }
                        else
                        {
                            // A profile whose name differs from its neighbour gets a header ending
                            // at its own chainage plus 0.01; the 0.01 is added after conversion,
                            // so it is in metres.
                            WriteProfileHeader(origin.TheoreticalProfileName, Convert(origin.Chainage), Convert(origin.Chainage) + 0.01);
                            WriteTheoreticalProfile(origin.GetTheoreticalProfile());

                            origin = next;
                        }
                    }

                    // make sure to write the last profile if it hasn't been written
                    if (origin != null)
                    {
                        // Reached when the loop ends with an unwritten origin, e.g. a layer with
                        // one profile (the loop never runs) or names A,B where B is left over.
                        WriteProfileHeader(origin.TheoreticalProfileName, Convert(origin.Chainage), Convert(origin.Chainage) + 0.01);
                        WriteTheoreticalProfile(origin.GetTheoreticalProfile());
                    }

                    // The writer is flushed, closed and cleared so the next layer opens a fresh
                    // one.
                    _Writer.Flush();
                    _Writer.Close();
                    _Writer = null;
                }
            }

            // Returns true even when every layer was hidden or skipped with No.
            return true;
        }

        private void WriteProfileHeader(string name, double chStart, double chEnd)
        {
            // Header row: the profile name in quotes, then start and end chainage with three
            // decimals, e.g. "P1" 10.000 10.010.
            _Writer.WriteLine("\"{0}\" {1} {2}",
                name.ToString(),
                chStart.ToString("f3", _Format),
                chEnd.ToString("f3", _Format));
        }

        private void WriteTheoreticalProfile(TheoreticalProfile profile)
        {
            string line = string.Empty;

            Vector start2Center;
            double startBrg;
            double endBrg;

            foreach (MutatableSegment segment in profile.SegmentCollection)
            {
                switch (segment.SegmentType)
                {
                    case Segment.SegmentTypes.Line:
                        // Line row: 0 in the first column, then the converted start X, Y and end
                        // X, Y.
                        line = string.Format(_Format, SegFormat,
                            0, // "0" for a straight line
                            Convert(segment.StartPoint.X), Convert(segment.StartPoint.Y),
                            Convert(segment.EndPoint.X), Convert(segment.EndPoint.Y));
                        _Writer.WriteLine(line);
                        break;
                    case Segment.SegmentTypes.Curve:
                        start2Center = new Vector(segment.CenterPoint, segment.StartPoint);
                        // Each bearing comes from a Vector built from the centre and the start or
                        // end point, then SwitchMathSurveyAngle turns the math angle into a survey
                        // angle.
                        startBrg = ZENLARIX.Units.SwitchMathSurveyAngle(start2Center.Angle()); // to survey angle

                        start2Center = new Vector(segment.CenterPoint, segment.EndPoint);
                        endBrg = ZENLARIX.Units.SwitchMathSurveyAngle(start2Center.Angle()); // to survey angle

                        // Curve row: the converted radius, both bearings passed through RadToGra
                        // (angles are not scaled by the length factor), then the converted centre
                        // X and Y.
                        line = string.Format(_Format, SegFormat,
                            Convert(segment.Radius),
                            ZENLARIX.Units.RadToGra(startBrg), ZENLARIX.Units.RadToGra(endBrg),
                            Convert(segment.CenterPoint.X), Convert(segment.CenterPoint.Y));
                        _Writer.WriteLine(line);
                        break;
                    case Segment.SegmentTypes.End:
                        // End row: 999 followed by four zeros, in the same column layout.
                        line = string.Format(_Format, SegFormat, 999, 0, 0, 0, 0);
                        _Writer.WriteLine(line);
                        break;
                    default:
                        // Any other segment type writes nothing.
                        line = string.Empty; // this should never happen
                        break;
                }
            }
        }
    }
}
