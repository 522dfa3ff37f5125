using System;
using System.IO;
using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;

namespace Formats.GSI
{
  /// <summary>
  /// GSI exporter: writes each alignment as GSI16 lines, the horizontal alignment to NAME_HZ.GSI
  /// (one HzSegment line per element and an EOP line at its end) and the vertical alignment to
  /// NAME_VT.GSI (one VtSegment line per element and an EOP line at its end).
  /// </summary>
  public class Exporter : LandXmlExporter
  {
    #region Constants

    private const string HzFileFormat = "{0}_HZ.GSI";
    private const string VtFileFormat = "{0}_VT.GSI";

    #endregion

    /// <summary>
    /// Exports design geometry.
    /// </summary>
    /// <param name="geometryCollection">Design geometry</param>
    /// <param name="units">Unit of length for linear geometry</param>
    public override void Export(XmlGeometryCollection geometryCollection, Units.LinearUnit units)
    {
      // GSI records feet or metres; any other unit is written in metres.
      if (units == Units.LinearUnit.Foot || units == Units.LinearUnit.USSurveyFoot)
      {
        _Units = NumericGSI.Unit.Foot;
        _ConversionFactor = 1d;
      }
      else
      {
        _Units = NumericGSI.Unit.Meter_mm;
        _ConversionFactor = Units.GetFactor(units, Units.LinearUnit.Meter);
      }

      base.Export(geometryCollection, units);
    }

    /// <summary>
    /// Writes exported Alignment.
    /// </summary>
    protected override void onAlignment(XmlAlignment alignment)
    {
      string name = (alignment as XmlGeometry).Name;
      _EndStation = double.NaN;

      if (alignment.CoordGeomCollection.Count > 0)
      {
        _HzWriter = Files.CreateText(string.Format(HzFileFormat, name));
      }

      if (!IsCanceled && alignment.ProfileCollection.Count > 0)
      {
        _VtWriter = Files.CreateText(string.Format(VtFileFormat, name));
      }

      try
      {
        base.onAlignment(alignment);
      }
      finally
      {
        if (_HzWriter != null)
        {
          _HzWriter.Close();
          _HzWriter = null;
        }

        if (_VtWriter != null)
        {
          _VtWriter.Close();
          _VtWriter = null;
        }
      }
    }

    /// <summary>
    /// Closes the horizontal alignment with its end of project line.
    /// </summary>
    protected override void onAlignmentEnd(XmlAlignment alignment)
    {
      base.onAlignmentEnd(alignment);

      if (_HzWriter == null || double.IsNaN(_EndStation))
      {
        return;
      }

      WriteHz(new HzSegment(_Units, Convert(_EndStation), Convert(_EndPoint.X), Convert(_EndPoint.Y),
        double.NaN, HzSegment.Element.EndOfProject));
    }

    /// <summary>
    /// Writes a tangent.
    /// </summary>
    protected override void onLine(XmlLine xmlLine)
    {
      base.onLine(xmlLine);

      if (_HzWriter == null)
      {
        return;
      }

      Line line = xmlLine.Geometry;
      double chainage = double.IsNaN(xmlLine.StaStart) ? StaStart : xmlLine.StaStart;

      WriteHz(new HzSegment(_Units, Convert(chainage), Convert(line.PointStart.X), Convert(line.PointStart.Y)));
      SetEnd(chainage + line.Length, line.PointEnd);
    }

    /// <summary>
    /// Writes a circular curve; the radius is positive for a curve to the right.
    /// </summary>
    protected override void onCurve(XmlCurve xmlCurve)
    {
      base.onCurve(xmlCurve);

      if (_HzWriter == null)
      {
        return;
      }

      CircularArc arc = xmlCurve.Geometry;
      double chainage = double.IsNaN(xmlCurve.StaStart) ? StaStart : xmlCurve.StaStart;

      WriteHz(new HzSegment(_Units, Convert(chainage), Convert(arc.PointStart.X), Convert(arc.PointStart.Y),
        Convert(Signed(arc.Radius, arc.IsClockwise))));
      SetEnd(chainage + arc.Length, arc.PointEnd);
    }

    /// <summary>
    /// Writes a clothoid: from a tangent it is a spiral in to its end radius, to a tangent a
    /// spiral out from its start radius, and between two radii a curve in or out.
    /// </summary>
    protected override void onSpiral(XmlSpiral xmlSpiral)
    {
      base.onSpiral(xmlSpiral);

      if (_HzWriter == null)
      {
        return;
      }

      if (xmlSpiral.SpiType != XmlSpiral.SpiralType.clothoid)
      {
        throw new NoConvertibleGeometryException()
        { Geometry = xmlSpiral.SpiType.ToString(), Data = { { NoConvertibleGeometryException.DataKey.DesignElement, NoConvertibleGeometryException.ElementDataValue.CoordGeom } } };
      }

      Clothoid spiral = xmlSpiral.GetGeometry() as Clothoid;
      double chainage = double.IsNaN(xmlSpiral.StaStart) ? StaStart : xmlSpiral.StaStart;
      double x = Convert(spiral.PointStart.X);
      double y = Convert(spiral.PointStart.Y);
      double radiusStart = Convert(Signed(spiral.RadiusStart, spiral.IsClockwise));
      double radiusEnd = Convert(Signed(spiral.RadiusEnd, spiral.IsClockwise));
      HzSegment segment;

      if (double.IsInfinity(spiral.RadiusStart))
      {
        segment = new HzSegment(_Units, Convert(chainage), x, y, radiusEnd, HzSegment.Element.SpiralIn);
      }
      else if (double.IsInfinity(spiral.RadiusEnd))
      {
        segment = new HzSegment(_Units, Convert(chainage), x, y, radiusStart, HzSegment.Element.SpiralOut);
      }
      else
      {
        segment = new HzSegment(_Units, Convert(chainage), x, y, radiusStart, radiusEnd);
        // The radii carry the turning sign, so in or out follows their sizes.
        segment.Geometric = Math.Abs(radiusStart) > Math.Abs(radiusEnd) ? HzSegment.Element.CurveIn : HzSegment.Element.CurveOut;
      }

      WriteHz(segment);
      SetEnd(chainage + spiral.Length, spiral.PointEnd);
    }

    /// <summary>
    /// Writes an irregular line as one tangent for each pair of consecutive vertices.
    /// </summary>
    protected override void onIrregularLine(XmlIrregularLine xmlIrrLine)
    {
      base.onIrregularLine(xmlIrrLine);

      if (_HzWriter == null)
      {
        return;
      }

      MultipointLine line = xmlIrrLine.GetGeometry() as MultipointLine;
      double chainage = double.IsNaN(xmlIrrLine.StaStart) ? StaStart : xmlIrrLine.StaStart;

      for (int i = 0; i < line.List.Count - 1; i++)
      {
        WriteHz(new HzSegment(_Units, Convert(chainage), Convert(line[i].X), Convert(line[i].Y)));
        chainage += line[i].ClosestDistance(line[i + 1], true);
        SetEnd(chainage, line[i + 1]);
      }
    }

    /// <summary>
    /// Writes the vertical alignment: tangents, circular curves with their radius, parabolas with
    /// their parameter, and the end of project.
    /// </summary>
    protected override void onProfAlign(XmlProfAlign profAlign)
    {
      if (_VtWriter == null)
      {
        return;
      }

      foreach (XmlProfAlign.Segment segment in profAlign)
      {
        VtSegment line = null;
        double chainage = Convert(segment.Chainage);
        double height = Convert(segment.Height);

        switch (segment.SegmentType)
        {
          case XmlProfAlign.Segment.Kind.Straight:
            line = new VtSegment(_Units, chainage, height);
            break;

          case XmlProfAlign.Segment.Kind.Circular:
            line = new VtSegment(_Units, chainage, height, Convert(segment.Radius), VtSegment.Element.CircularCurve);
            break;

          case XmlProfAlign.Segment.Kind.Parabolic:
            line = new VtSegment(_Units, chainage, height, Convert(segment.Parameter), VtSegment.Element.Parabola);
            break;

          case XmlProfAlign.Segment.Kind.End:
            line = new VtSegment(_Units, chainage, height);
            line.Geometric = VtSegment.Element.EndOfProject;
            break;

          default:
            break;
        }

        if (line != null)
        {
          _VtWriter.WriteLine(line.ToString());
        }
      }
    }

    private void WriteHz(HzSegment segment)
    {
      _HzWriter.WriteLine(segment.ToString());
    }

    /// <summary>
    /// Keeps the station and point where the last written element ends, for the EOP line.
    /// </summary>
    private void SetEnd(double station, Point3D point)
    {
      _EndStation = station;
      _EndPoint = point;
    }

    private static double Signed(double radius, bool isClockwise)
    {
      return isClockwise ? radius : -radius;
    }

    /// <summary>
    /// Converts a length to the unit written.
    /// </summary>
    private double Convert(double value)
    {
      return value * _ConversionFactor;
    }

    private double _ConversionFactor = 1d;
    private NumericGSI.Unit _Units = NumericGSI.Unit.Meter_mm;
    private double _EndStation = double.NaN;
    private Point3D _EndPoint;
    private TextWriter _HzWriter;
    private TextWriter _VtWriter;
  }
}
