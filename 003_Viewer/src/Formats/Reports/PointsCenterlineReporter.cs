/*
 * Reads named points from a text stream and projects each one onto an alignment's horizontal
 * geometry. For every point it writes a fixed-width row with coordinates, chainage, signed
 * horizontal offset and, when the alignment has a profile, the height difference to that profile.
 * The caller sets TextIn, TextOut and Alignment and then calls Run. Progress goes through the
 * Writer base: ItemsToProcess is set from the input length, and each line read reports its own
 * length.
 */
using Formats;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Formats.Reports
  {
  public class PointsCenterlineReporter : Writer
    {
    #region Private members
    private TextWriter _Out;
    private StreamReader _In;
    private XmlAlignment _Alignment;
    private int _Points;
    /// <summary>
    /// Space, semicolon and tab all split fields. Runs of separators collapse because empty entries
    /// are removed.
    /// </summary>
    private static char[] Separators = new char[] { ' ', ';', '\t' };
    #endregion Private members

    #region Public methods
    public TextWriter TextOut
      {
      get { return _Out; }
      set { _Out = value; }
      }
    /// <summary>
    /// Setting a stream sets the progress total to its byte length, while Run reports each line's
    /// character count plus the newline length.
    /// </summary>
    public StreamReader TextIn
      {
      get { return _In; }
      set
        {
        _In = value;
        if ( _In != null )
          ItemsToProcess = _In.BaseStream.Length;
        }
      }
    public XmlAlignment Alignment
      {
      get { return _Alignment; }
      set { _Alignment = value; }
      }
    public int PointCount
      {
      get { return _Points; }
      }

    public PointsCenterlineReporter( )
      : base()
      {
      }

    private void Init( )
      {
      ItemsProcessed = 0;
      _Points = 0;
      }

    /// <summary>
    /// Returns false and writes nothing if any input is missing or the geometry is not an ISegment.
    /// Otherwise it writes the header and one row per line that GetPoint accepts, skips other lines
    /// without notice, and returns true.
    /// </summary>
    public bool Run( )
      {
      Point3D ptOnSegment = new Point3D();
      double chainage = 0, distance = 0;

      if ( _In == null || _Out == null || _Alignment == null )
        return false;

      ISegment segment = _Alignment.GetGeometry() as ISegment;
      XmlProfAlign profAlignment = null;
      // Only the first profile and its first profile alignment are used for heights.
      if ( _Alignment.ProfileCollection.Count > 0 )
        {
        XmlProfile profile = _Alignment.ProfileCollection[ 0 ] as XmlProfile;
        if ( profile != null && profile.ProfAlignCollection.Count > 0 )
          profAlignment = profile.ProfAlignCollection[ 0 ] as XmlProfAlign;
        }

      if ( segment == null )
        return false;

      // Resets the progress and point counters so that running again on a new stream starts from
      // zero.
      Init();
      string header = string.Format( "{0,-11} {1,11} {2,11} {3,9} {4,9} {5,9} {6,9}",
        "Pt", "X", "Y", "Z", "Chainage", "Offset Hz", "Offset Vt" );
      _Out.WriteLine( header );
      string line, ptName = string.Empty;
      Point3D point = new Point3D();
      if ( profAlignment != null )
        {
        double distZ;
        StringBuilder lineBuilder = new StringBuilder();
        while ( !_In.EndOfStream )
          {
          line = _In.ReadLine();
          if ( !GetPoint( ref ptName, ref point, line ) )
            continue;

          segment.ProjectPoint( out ptOnSegment, out chainage, out distance, point );
          // The projection distance is given a sign from the side the point lies on. A result of 0
          // (no direction) keeps it positive.
          distance *= ( PointPosition( segment, ptOnSegment, chainage, point ) < 0 ? -1 : 1 );
          // Projected chainage runs from the segment start, so StaStart is added before the height
          // lookup. For example, 120.5 with StaStart 1000 gives 1120.5.
          chainage += _Alignment.StaStart;
          // NaN when the point had no Z value or the profile gives no height at that chainage.
          distZ = point.Z - profAlignment.GetHeightAtChainage( chainage );
          lineBuilder.AppendFormat( NumberFormatInfo.InvariantInfo, "{0,-11} {1,11:F3} {2,11:F3} ", ptName, point.X, point.Y );
          // The Z and vertical-offset columns print "----". The format skips argument 3, so the
          // NaN itself is never printed.
          if ( double.IsNaN( distZ ) )
            lineBuilder.AppendFormat( NumberFormatInfo.InvariantInfo, "{0,9} {1,9:F3} {2,9:F3} {4,9}", "----", chainage, distance, distZ, "----" );
          else
            lineBuilder.AppendFormat( NumberFormatInfo.InvariantInfo, "{0,9:F3} {1,9:F3} {2,9:F3} {3,9:F3}", point.Z, chainage, distance, distZ );
          _Out.WriteLine( lineBuilder.ToString() );
          // Clears the builder so it can be reused for the next row.
          lineBuilder.Length = 0;
          ++_Points;
          OnItemsProcessed( line.Length + Environment.NewLine.Length );
          }
        }
      else
        {
        // Without a profile, the Z and vertical-offset columns are always "----", even for points
        // that have a Z value.
        while ( !_In.EndOfStream )
          {
          line = _In.ReadLine();
          if ( !GetPoint( ref ptName, ref point, line ) )
            continue;

          segment.ProjectPoint( out ptOnSegment, out chainage, out distance, point );
          distance *= ( PointPosition( segment, ptOnSegment, chainage, point ) < 0 ? -1 : 1 );
          chainage += _Alignment.StaStart;
          string txt =
            string.Format( NumberFormatInfo.InvariantInfo,
            "{0,-11} {1,11:F3} {2,11:F3} {3,9} {4,9:F3} {5,9:F3} {6,9}", ptName, point.X, point.Y, "----", chainage, distance, "----" );
          _Out.WriteLine( txt );
          ++_Points;
          OnItemsProcessed( line.Length + Environment.NewLine.Length );
          }
        }
      return true;
      }

    /// <summary>
    /// Expects a name, X and Y, plus an optional Z, parsed with invariant culture. For example,
    /// "P1;100.5;200.25" gives X 100.5, Y 200.25 and Z NaN. On any failure it clears the name, sets
    /// all three coordinates to NaN and returns false.
    /// </summary>
    public static bool GetPoint( ref string ptName, ref Point3D point, string line )
      {
      string[] fields = line.Split( Separators, StringSplitOptions.RemoveEmptyEntries );
      if ( fields.Length >= 3 )
        {
        try
          {
          double value;
          if ( double.TryParse( fields[ 1 ], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out value ) )
            {
            point.X = value;
            if ( double.TryParse( fields[ 2 ], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out value ) )
              {
              point.Y = value;
              ptName = fields[ 0 ];
              if ( fields.Length > 3 && double.TryParse( fields[ 3 ], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out value ) )
                point.Z = value;
              else
                point.Z = double.NaN;
              return true;
              }
            }
          }
        catch ( Exception ) { }
        }
      ptName = string.Empty;
      point.Set( double.NaN, double.NaN, double.NaN );
      return false;
      }

    /// <summary>
    /// Builds a line from the projected point to a point 10 units along the tangent at that
    /// chainage, and returns which side of it the point lies on. Returns 0 when the direction is
    /// NaN.
    /// </summary>
    public static int PointPosition( ISegment segment, Point3D ptOnSegment, double chainage, Point3D point )
      {
      double direction = segment.CalcDirectionAtDist( chainage );
      if ( double.IsNaN( direction ) )
        return 0;

      Line line = new Line( ptOnSegment, ptOnSegment.ComputePoint( direction, 10 ) );
      return line.PointPosition( point );
      }
    #endregion Public methods
    }
  }
