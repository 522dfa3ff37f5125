/*
 * Writes LandXML design geometry as Multipiste text files: for each alignment a .PTC horizontal
 * file, a .LON vertical file and one .PRO cross-section file per layer, each opened through
 * Files.CreateText. onAlignment opens the writers, runs the base handling, then flushes the last
 * pending horizontal record and closes every writer. Horizontal records are held back: each
 * element's record waits in _Line with a length placeholder until the next element's start
 * chainage, or the alignment end, gives its length. The profile kept by onProfAlign supplies
 * centerline heights for the cross-sections, and every length written is scaled by the factor set
 * in Export.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;

namespace Formats.Multipiste
{
  /// <summary>
  /// Multipiste exporter.
  /// </summary>
  public class Exporter: LandXmlExporter
  {
    #region Constants

    /// <summary>
    /// Placeholder for the L field, replaced in WriteLastHzElement once the start chainage of the
    /// following element is known.
    /// </summary>
    private const string LengthMark = "%L%";
    private const string HzBasicElmFormat = "AO={0:F4};L={1};X={2:F4};Y={3:F4};G={4:F4}";
    /// <summary>
    /// The L field takes argument {1} without a numeric format because it receives either
    /// LengthMark or a length already formatted as text, as onIrregularLine passes.
    /// </summary>
    private const string HzLineFormat = "D;AO={0:F4};L={1};X={2:F4};Y={3:F4};G={4:F4}";
    private const string HzCurveFormat = "C;AO={0:F4};L={1};X={2:F4};Y={3:F4};G={4:F4};R={5:F4}";
    private const string HzClothoidFormat = "A;AO={0:F4};L={1};X={2:F4};Y={3:F4};G={4:F4};R={5:F4};A={6:F4}";
    private const string HzParabolaFormat = "B;AO={0:F4};L={1};X={2:F4};Y={3:F4};G={4:F4};R={5:F4};A={6:F4};LR={7:F4}";

    private const string VtBasicElmFormat = "S={0:F4};SL={1:F4};Z={2:F4};P={3:F4}";
    private const string VtLineFormat = "D;S={0:F4};SL={1:F4};Z={2:F4};P={3:F4}";
    private const string VtParabolaFormat = "P;S={0:F4};SL={1:F4};Z={2:F4};P={3:F4};RP={4:F4};SJ={5:F4};ZJ={6:F4}";

    /// <summary>
    /// Header of every cross-section record; CrLeft and CrRight both have six characters, so the
    /// header's own ";PMDEV" starts at index 10, below the index 17 limit onCrossSects uses when
    /// looking for the last point.
    /// </summary>
    private const string CrBasicElmFormat = "P;L={0};PMDEV={1:F4};TPC=non;";
    private const string CrLeft = "GAUCHE";
    private const string CrRight = "DROITE";
    /// <summary>
    /// One point per vertex: D{n} is the converted distance from the previous point and P{n} the
    /// slope in percent; the trailing semicolon is what onCrossSects finds first when it searches
    /// for ";N=".
    /// </summary>
    private const string CrPointFormat = "D{0}={1:F4};P{0}={2:F4};";
    private const string CrCounterFormat = "N={0}";
    #endregion

    /// <summary>
    /// Exports design geometry.
    /// </summary>
    /// <param name="geometryCollection">Design geometry</param>
    /// <param name="units">Unit of length for linear geometry</param>
    public override void Export(XmlGeometryCollection geometryCollection, Units.LinearUnit units)
    {
      // Every value written later goes through Convert with this factor, which stays 1 until
      // Export sets it.
      _ConversionFactor = Units.GetFactor(units, Units.LinearUnit.Meter);

      base.Export(geometryCollection, units);
    }

    /// <summary>
    /// Writes exported Alignment.
    /// </summary>
    protected override void onAlignment(XmlAlignment alignment)
    {
      _AlignmentName = (alignment as XmlGeometry).Name;

      // Writers still set from an earlier alignment are closed before new files replace them.
      if (_HzWriter != null)
      {
        _HzWriter.Close();
      }

      if (_VtWriter != null)
      {
        _VtWriter.Close();
      }

      // Per-alignment state is reset so no pending record, chainage or profile from an earlier
      // alignment leaks in; a NaN chainage means no record is pending.
      _Line = string.Empty;
      _LastChainage = double.NaN;
      _ProfAlign = null;

      // create horizontal file
      if (alignment.CoordGeomCollection.Count > 0)
      {
        string path = string.Format("{0}.PTC", (alignment as XmlGeometry).Name);
        // A null writer from Files.CreateText makes every horizontal handler return early, since
        // each checks _HzWriter.
        _HzWriter = Files.CreateText(path);
      }

      // create vertical file
      if (!IsCanceled && alignment.ProfileCollection.Count > 0)
      {
        string path = string.Format("{0}.LON", (alignment as XmlGeometry).Name);
        _VtWriter = Files.CreateText(path);
      }

      base.onAlignment(alignment);

      // The last record is still pending because no following element gave its length; its end is
      // its start plus the current segment length, e.g. 1200 plus 85.5 gives 1285.5.
      if (!string.IsNullOrEmpty(_Line))
      {
        XmlSegment XmlLastSegment = CurrentSegment;

        if (XmlLastSegment != null)
        {
          ISegment LastSegment = XmlLastSegment.GetGeometry() as ISegment;

          if (LastSegment != null)
          {
            double AlignmentEnd = _LastChainage + LastSegment.Length;
            WriteLastHzElement(AlignmentEnd);
          }
        }
      }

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

      if (_CrWriter != null)
      {
        _CrWriter.Close();
        _CrWriter = null;
      }
    }

    /// <summary>
    /// Writes a tangent.
    /// </summary>
    /// <param name="xmlLine">XML <see cref="XmlLine"/> instance.</param>
    protected override void onLine(XmlLine xmlLine)
    {
      base.onLine(xmlLine);

      if (_HzWriter == null)
      {
        return;
      }

      Line line = xmlLine.Geometry;
      Point3D start = line.PointStart;

      // A NaN element station falls back to StaStart; the value starts this record and ends the
      // previous pending one.
      double chainage = (double.IsNaN(xmlLine.StaStart)) ? StaStart : xmlLine.StaStart;

      // The flush must come before _Line is replaced, because WriteLastHzElement writes the old
      // _Line with its length up to this chainage.
      WriteLastHzElement(chainage);

      // Chainage and coordinates are converted, while the start-to-end azimuth is only turned from
      // radians to gradians.
      _Line = string.Format(
        NumberFormatInfo.InvariantInfo,
        HzLineFormat,
        Convert(chainage),
        LengthMark,
        Convert(start.X),
        Convert(start.Y),
        Units.RadToGra(line.PointStart.AzimutTo(line.PointEnd)));
    }

    /// <summary>
    /// Writes a circular curve.
    /// </summary>
    /// <param name="xmlCurve">XML <see cref="CircularArc"/> instance.</param>
    protected override void onCurve(XmlCurve xmlCurve)
    {
      base.onCurve(xmlCurve);

      if (_HzWriter == null)
      {
        return;
      }

      CircularArc arc = xmlCurve.Geometry;
      Point3D start = arc.PointStart;
      double radius = arc.Radius;
      double chainage = (double.IsNaN(xmlCurve.StaStart)) ? StaStart : xmlCurve.StaStart;

      // The direction at distance 0 is the tangent direction at the arc start.
      double direction = arc.CalcDirectionAtDist(0);

      WriteLastHzElement(chainage);

      // R is signed: with a factor of 1, a clockwise arc of radius 500 is written as R=-500.0000
      // and an anticlockwise one as R=500.0000.
      _Line = string.Format(
        NumberFormatInfo.InvariantInfo,
        HzCurveFormat,
        Convert(chainage),
        LengthMark,
        Convert(start.X),
        Convert(start.Y),
        Units.RadToGra(direction),
        Convert((arc.IsClockwise) ? -radius : radius));
    }

    /// <summary>
    /// Writes a spiral (clothoid).
    /// </summary>
    /// <param name="xmlSpiral">XML <see cref="Clothoid"/> instance.</param>
    protected override void onSpiral(XmlSpiral xmlSpiral)
    {
      base.onSpiral(xmlSpiral);

      if (_HzWriter == null)
      {
        return;
      }

      // Any spiral type other than a clothoid aborts the export with the type name in the
      // exception.
      if (xmlSpiral.SpiType != XmlSpiral.SpiralType.clothoid)
      {
        throw new NoConvertibleGeometryException()
        { Geometry = xmlSpiral.SpiType.ToString(), Data = { { NoConvertibleGeometryException.DataKey.DesignElement, NoConvertibleGeometryException.ElementDataValue.CoordGeom } } };
      }

      Clothoid spiral = (xmlSpiral.GetGeometry() as Clothoid);
      Point3D start = spiral.PointStart;
      double chainage = (double.IsNaN(xmlSpiral.StaStart)) ? StaStart : xmlSpiral.StaStart;
      double direction = spiral.CalcDirectionAtDist(0);
      // The start radius is signed like curves, negative when clockwise; an infinite start radius
      // is written as 0.
      double radius = (spiral.IsClockwise) ? -1 : 1;
      radius *= (double.IsPositiveInfinity(spiral.RadiusStart)) ? 0 : spiral.RadiusStart;
      // A is negative for a clockwise spiral with decreasing radius and positive for an
      // anticlockwise one; increasing radius flips both. Parameter 150, radius from infinity to
      // 300, clockwise: -1 * 150 * 1 = -150.
      double parameter = (spiral.RadiusEnd < spiral.RadiusStart) ? -1 : 1;
      parameter *= spiral.Parameter * ((spiral.IsClockwise) ? 1 : -1);
      

      WriteLastHzElement(chainage);

      _Line = string.Format(
        NumberFormatInfo.InvariantInfo,
        HzClothoidFormat,
        Convert(chainage),
        LengthMark,
        Convert(start.X),
        Convert(start.Y),
        Units.RadToGra(direction),
        Convert(radius),
        Convert(parameter));
    }

    /// <summary>
    /// Writes an irregular line.
    /// </summary>
    /// <param name="xmlIrrLine">XML <see cref="MultipointLine"/> instance.</param>
    protected override void onIrregularLine(XmlIrregularLine xmlIrrLine)
    {
      base.onIrregularLine(xmlIrrLine);

      if (_HzWriter == null)
      {
        return;
      }

      MultipointLine line = xmlIrrLine.GetGeometry() as MultipointLine;
      double chainage = double.IsNaN(xmlIrrLine.StaStart) ? StaStart : xmlIrrLine.StaStart;

      // After the flush, _Line and _LastChainage are cleared: these segments are written at once
      // with explicit lengths, and the next element's WriteLastHzElement sees NaN and writes
      // nothing for them.
      WriteLastHzElement(chainage);
      _Line = string.Empty;
      _LastChainage = double.NaN;

      // One tangent record per pair of consecutive points, none with fewer than two points;
      // chainage grows by raw lengths, so points 40 then 25 apart from 500 give records at 500 and
      // 540.
      for (int i = 0; i < line.List.Count - 1; i++)
      {
        double length = line[i].ClosestDistance(line[i + 1], true);
        string str = string.Format(
          NumberFormatInfo.InvariantInfo,
          HzLineFormat,
          Convert(chainage),
          Convert(length).ToString("F4", NumberFormatInfo.InvariantInfo),
          Convert(line[i].X),
          Convert(line[i].Y),
          Units.RadToGra(line[i].AzimutTo(line[i + 1])));

        _HzWriter.WriteLine(str);

        chainage += length;
      }
    }

    /// <summary>
    /// Checks if the last line string has to be written to the file before creating a new one.
    /// </summary>
    /// <param name="chainage">Current chainage.</param>
    private void WriteLastHzElement(double chainage)
    {
      if (_HzWriter == null)
      {
        return;
      }

      // NaN means nothing is pending, so only the chainage is stored; otherwise a record pending
      // from 300 and a new element at 420 give L=120.0000 with a factor of 1.
      if (!double.IsNaN(_LastChainage))
      {
        double length = chainage - _LastChainage;
        string lastLine = _Line.Replace(LengthMark, Convert(length).ToString("F4", NumberFormatInfo.InvariantInfo));
        _HzWriter.WriteLine(lastLine);
      }

      // _LastChainage keeps the unconverted value; Convert is applied only when writing.
      _LastChainage = chainage;
    }

    /// <summary>
    /// Adds profile.
    /// </summary>
    /// <param name="profAlign">XmlProfAlign instance.</param>
    protected override void onProfAlign(XmlProfAlign profAlign)
    {
      // Stored before the writer check so cross-section export can use the profile heights even
      // when no .LON file is open.
      _ProfAlign = profAlign;

      if (_VtWriter == null)
      {
        return;
      }

      foreach (XmlProfAlign.Segment segment in profAlign)
      {
        string str = string.Empty;

        switch (segment.SegmentType)
        {
          case XmlProfAlign.Segment.Kind.Straight:
            // Slope is a ratio written as percent, 0.025 giving 2.5000, and is not converted,
            // unlike chainage, length and height.
            str = string.Format(
              NumberFormatInfo.InvariantInfo,
              VtLineFormat,
              Convert(segment.Chainage),
              Convert(segment.Length),
              Convert(segment.Height),
              segment.Slope * 100);
            break;

          case XmlProfAlign.Segment.Kind.Parabolic:
            double chainage = Convert(segment.Chainage);
            double height = Convert(segment.Height);
            // Parameter is converted like chainage and height. SJ/ZJ give the parabola vertex: for
            // a parameter of 1000 and a slope of 0.02, SJ is 20 before the chainage, and ZJ is 0.2
            // below the height.
            double parameter = Convert(segment.Parameter);

            str = string.Format(
              NumberFormatInfo.InvariantInfo,
              VtParabolaFormat,
              chainage,
              Convert(segment.Length),
              height,
              segment.Slope * 100,
              parameter,
              chainage - parameter * segment.Slope,
              height - parameter * 0.5 * segment.Slope * segment.Slope);
            break;

          case XmlProfAlign.Segment.Kind.Circular:
            // Circular vertical curves abort the export; Unknown segments leave str empty and
            // write nothing.
            throw new NoConvertibleGeometryException() { Geometry = XmlProfAlign.Segment.Kind.Circular.ToString() };

          case XmlProfAlign.Segment.Kind.Unknown:
          default:
            break;
        }

        if (!string.IsNullOrEmpty(str))
        {
          _VtWriter.WriteLine(str);
        }
      }
    }

    /// <summary>
    /// Writes cross-section files.
    /// </summary>
    /// <param name="crossSections">XML cross-sections.</param>
    protected override void onCrossSects(XmlCrossSects crossSections)
    {
      // Vertices are grouped per layer, and each layer gives one .PRO file named from the
      // alignment and the upper-cased layer key.
      CrossSectionLayers layerCollection = new CrossSectionLayers(crossSections);

      foreach (KeyValuePair<string, CrossSectionLayers.LayerInfo> kvp in layerCollection.LayerCollection)
      {
        CrossSectionLayers.LayerInfo layer = kvp.Value;
        // WriteChainage adds the left record and then the right one, so below even indices are
        // left records and odd ones right records.
        List<string> stringList = new List<string>(crossSections.ChainageCollection.Count * 2);
        int countsMaxLeft = 0;
        int countsMaxRight = 0;

        foreach (CrossSectionLayers.ChainageInfo chainage in layer)
        {
          int countLeft, countRight;
          WriteChainage(chainage, stringList, out countLeft, out countRight);
          
          // Maxima per side let every record of that side be padded to the same point count.
          countsMaxLeft = Math.Max(countsMaxLeft, countLeft);
          countsMaxRight = Math.Max(countsMaxRight, countRight);
        }

        // Adds extra points at alignment for constant X & Y in multipiste files sections
        _CrWriter = Files.CreateText(_AlignmentName + kvp.Key.ToUpperInvariant() + ".PRO");

        // A failed or cancelled file creation stops all remaining layers, not only this one.
        if (_CrWriter == null || IsCanceled)
        {
          return;
        }

        for (int i = 0; i < stringList.Count; i++)
        {
          double height = 0;
          string line = stringList[i];
          // The ";N=" match starts at the semicolon ending the last point or the header, so
          // removing from there also drops that separator, which is appended again below.
          int lastIndex = line.LastIndexOf(";N=");

          int extCounts = int.Parse(line.Substring(lastIndex + 3));
          line = line.Remove(lastIndex);

          // An index above 17 skips the header's ";PMDEV"; with at least one point the match is
          // the last P{n} field, whose slope is reused for padding, otherwise the value stays 0.
          int lastHeightIndex = line.LastIndexOf(";P");
          if (lastHeightIndex > 17)
          {
            string[] heightStr = line.Substring(lastHeightIndex + 1).Split('=');
            height = double.Parse(heightStr[1], NumberFormatInfo.InvariantInfo);
          }

          int countsMax = (i % 2 == 0) ? countsMaxLeft : countsMaxRight;
          StringBuilder sb = new StringBuilder(line);
          sb.Append(";");

          // Padding points are numbered on from the existing count up to the side maximum, each
          // 0.001 long; 3 points with a maximum of 5 add D4 and D5 and end with N=5.
          extCounts++;
          for (; extCounts <= countsMax; extCounts++)
          {
            sb.AppendFormat(NumberFormatInfo.InvariantInfo, CrPointFormat, extCounts, 0.001, height);
          }

          // The loop leaves extCounts one past the last point number.
          sb.AppendFormat(CrCounterFormat, extCounts - 1);

          _CrWriter.WriteLine(sb.ToString());
        }

        _CrWriter.Close();
      }
    }

    /// <summary>
    /// Builds the left and right records of one chainage and returns each side's point count; the
    /// first slope on each side is measured from offset 0 at the profile height, or at the layer
    /// height when no profile is set.
    /// </summary>
    private void WriteChainage(CrossSectionLayers.ChainageInfo chainage, IList<string> lines, out int countLeft, out int countRight)
    {
      double layerHeight = LayerHeight(chainage);
      double profileHeight = (_ProfAlign != null) ? _ProfAlign.GetHeightAtChainage(chainage.Chainage) : layerHeight;

      bool addCenter = false;

      // A NaN layer height makes the difference compare false, so then only the center vertex
      // count decides.
      if (Math.Abs(profileHeight - layerHeight) > 0.002 || chainage.CenterCount >= 2)
      {
        addCenter = true;
      }

      StringBuilder sbLeft = new StringBuilder();
      sbLeft.AppendFormat(NumberFormatInfo.InvariantInfo, CrBasicElmFormat, CrLeft, Convert(chainage.Chainage));

      countLeft = 0;
      double lastOffset = 0;
      double lastHeight = profileHeight;

      if (chainage.LeftCount > 0)
      {
        if (addCenter)
        {
          // Vertices from index LeftCount through LeftCount+CenterCount-1 count as center ones;
          // the left centerline point takes the first one's height, or the layer height when there
          // are none.
          double height = (chainage.CenterCount == 0) ? layerHeight : chainage.CrVertexCollection[chainage.LeftCount].Height;
          AddVertex(sbLeft, -0.001, ref lastOffset, height, ref lastHeight, ref countLeft);
        }

        // Left vertices are visited from LeftCount-1 down to 0, outward from the centerline, so
        // each side length is measured from the previous point.
        for (int i = chainage.LeftCount - 1; i >= 0; i--)
        {
          AddVertex(
            sbLeft,
            chainage.CrVertexCollection[i].Offset,
            ref lastOffset,
            chainage.CrVertexCollection[i].Height,
            ref lastHeight, ref countLeft);
        }
      }

      sbLeft.AppendFormat(CrCounterFormat, countLeft);
      lines.Add(sbLeft.ToString());

      StringBuilder sbRight = new StringBuilder();
      sbRight.AppendFormat(NumberFormatInfo.InvariantInfo, CrBasicElmFormat, CrRight, Convert(chainage.Chainage));
      
      countRight = 0;
      lastOffset = 0;
      lastHeight = profileHeight;

      if (chainage.RightCount > 0)
      {
        if (addCenter)
        {
          // The right centerline point uses the last center vertex; the clamp keeps the index
          // valid when LeftCount and CenterCount are both 0.
          int index = chainage.LeftCount + chainage.CenterCount - 1;
          double height = (chainage.CenterCount == 0) ? layerHeight : chainage.CrVertexCollection[(index >= 0) ? index : 0].Height;
          AddVertex(sbRight, 0.001, ref lastOffset, height, ref lastHeight, ref countRight);
        }

        for (int i = chainage.LeftCount; i < chainage.CrVertexCollection.Count; i++)
        {
          // Offsets of 0.0001 or less are skipped, which leaves out center vertices met from index
          // LeftCount on.
          if (chainage.CrVertexCollection[i].Offset > 0.0001)
          {
            AddVertex(
              sbRight,
              chainage.CrVertexCollection[i].Offset,
              ref lastOffset,
              chainage.CrVertexCollection[i].Height,
              ref lastHeight, ref countRight);
          }
        }
      }

      sbRight.AppendFormat(CrCounterFormat, countRight);
      lines.Add(sbRight.ToString());
    }

    /// <summary>
    /// Calculates the height that profile has in layer x = 0.
    /// </summary>
    /// <param name="chainage">Current cross-section information.</param>
    /// <returns>Height (elevation) of position (x, y)= (0, 0).</returns>
    private double LayerHeight(CrossSectionLayers.ChainageInfo chainage)
    {
      if (chainage.CrVertexCollection.Count == 0)
      {
        return double.NaN;
      }

      double height = double.NaN;

      // With only left vertices, the two innermost are passed to Interpolate for offset 0; a
      // single vertex gives its own height.
      if (chainage.RightCount == 0 && chainage.CenterCount == 0)
      {
        if (chainage.LeftCount > 1)
        {
          height = LandXmlExporter.Interpolate(
            0,
            chainage.CrVertexCollection[chainage.LeftCount - 2],
            chainage.CrVertexCollection[chainage.LeftCount - 1]);
        }
        else
        {
          height = chainage.CrVertexCollection[0].Height;
        }
      }
      else if (Math.Sign(chainage.CrVertexCollection[chainage.LeftCount].Offset) == 0)
      {
        // A vertex right after the left ones at exactly offset 0 gives the height directly.
        height = chainage.CrVertexCollection[chainage.LeftCount].Height;
      }
      else if (chainage.LeftCount != 0 && chainage.RightCount != 0)
      {
        // With both sides present and no zero-offset vertex, the last left vertex and the next one
        // are used.
        height = LandXmlExporter.Interpolate(
          0,
          chainage.CrVertexCollection[chainage.LeftCount - 1],
          chainage.CrVertexCollection[chainage.LeftCount]);
      }
      else if (chainage.LeftCount == 0)
      {
        // With only right vertices the first two are used, a single one gives its height; cases
        // matching no branch return NaN.
        if (chainage.RightCount > 1)
        {
          height = LandXmlExporter.Interpolate(
            0,
            chainage.CrVertexCollection[0],
            chainage.CrVertexCollection[1]);
        }
        else
        {
          height = chainage.CrVertexCollection[0].Height;
        }
      }

      return height;
    }

    private void AddVertex(StringBuilder sb, double offset, ref double lastOffset, double height, ref double lastHeight, ref int counter)
    {
      double sideLength = Math.Abs(offset - lastOffset);

      // A point whose offset is exactly ±0.001, such as a centerline point, is dropped without
      // counting when within 0.001 of the previous one; any other close point gets a length of
      // 0.001 so the slope division never divides by zero.
      if (sideLength < 0.001)
      {
        if (Math.Abs(offset) == 0.001)
        {
          return;
        }
        else
        {
          sideLength = 0.001;
        }
      }

      double slope = 0;
      // Going from height 10 to 9.93 over 3.5 gives a slope of -2 percent.
      slope = 100 * (height - lastHeight) / sideLength;

      // The base moves only when a point is written, so a dropped point does not shift the next
      // slope.
      lastOffset = offset;
      lastHeight = height;

      counter++;
      // Points are numbered from 1; the side length is converted, the slope is not.
      sb.AppendFormat(NumberFormatInfo.InvariantInfo, CrPointFormat, counter, Convert(sideLength), slope);
    }

    /// <summary>
    /// Calculates a value applying the conversion factor to the specified one.
    /// </summary>
    /// <param name="value">Value to be converted.</param>
    /// <returns>The converted value.</returns>
    private double Convert(double value)
    {
      // Values are kept in the input unit everywhere else and scaled only here, when written.
      return value * _ConversionFactor;
    }

    private double _ConversionFactor = 1;
    /// <summary>
    /// Pending horizontal record, still holding LengthMark.
    /// </summary>
    private string _Line = string.Empty;
    private double _LastChainage = double.NaN;
    private string _AlignmentName = string.Empty;
    private TextWriter _HzWriter;
    private TextWriter _VtWriter;
    private TextWriter _CrWriter;
    /// <summary>
    /// Reset for each alignment; when null, cross-sections use the layer height at offset 0 instead
    /// of a profile height.
    /// </summary>
    private XmlProfAlign _ProfAlign;
  }
}
