/*
 * Turns one vertical (VtSegment) or horizontal (HzSegment) alignment element into a single GSI
 * text line. Each ToString builds numeric and text words with fixed word numbers, fills the
 * element-type keyword and any radii according to Geometric, and hands them in order to a LineGSI.
 * That LineGSI is built with its default GSI16 format, so the line always starts with the GSI16
 * marker. Radius words start as NaN and receive a value only for element types that use a radius.
 */
using System;

namespace Formats.GSI
  {
  /// <summary>
  /// Vertical alignment element: station, height, element type and, for curves and parabolas, a
  /// radius.
  /// </summary>
  public class VtSegment
    {
    /// <summary>
    /// Keywords written into the element-type word. They are separate strings that only share names
    /// with the Element members.
    /// </summary>
    const string Straight = "STRAIGHT";
    const string CircularCurve = "CURVE";
    const string Parabola = "PARABOLA";
    const string EndOfProject = "EOP";
    private double _Station;
    private double _Height;
    private Element _Geometric;
    private double _Radius;
    private NumericGSI.Unit _Units;

    public double Station
      {
      get { return _Station; }
      set { _Station = value; }
      }

    public double Height
      {
      get { return _Height; }
      set { _Height = value; }
      }

    public Element Geometric
      {
      get { return _Geometric; }
      set { _Geometric = value; }
      }

    public double Radius
      {
      get { return _Radius; }
      set { _Radius = value; }
      }

    public NumericGSI.Unit Units
      {
      get { return _Units; }
      set { _Units = value; }
      }

    public enum Element : int { Straight, CircularCurve, Parabola, EndOfProject };

    /// <summary>
    /// Creates a straight element. Radius stays 0 and ToString does not write it, because the
    /// straight case never copies Radius.
    /// </summary>
    public VtSegment( NumericGSI.Unit units, double station, double height )
      {
      _Units = units;
      _Station = station;
      _Height = height;
      _Geometric = Element.Straight;
      }

    /// <summary>
    /// Only CircularCurve or Parabola are accepted here. A straight element needs the first
    /// constructor, and EndOfProject can only be set afterwards through Geometric.
    /// </summary>
    public VtSegment( NumericGSI.Unit units, double station, double height, double radius, Element type )
      {
      if ( type != Element.CircularCurve &&
        type != Element.Parabola )
        {
        throw new ArgumentException( "Wrong element type", "type" );
        }
      _Units = units;
      _Station = station;
      _Height = height;
      _Radius = radius;
      _Geometric = type;
      }

    public override string ToString( )
      {
      NumericGSI sta = new NumericGSI( 11, _Units, Station );
      sta.Information = "....";
      
      TextGSI sgmtGSI = new TextGSI( 71, string.Empty );

      // Starts as NaN. Only the curve and parabola cases replace it with Radius, so straight and
      // end-of-project lines still carry the NaN value.
      NumericGSI radius = new NumericGSI( 72, _Units, double.NaN );
      radius.Information = "....";

      NumericGSI height = new NumericGSI( 83, _Units, Height );
      height.InputMode = NumericGSI.ImputMode.Manual;

      // An Element value outside the enum matches no case and leaves the keyword empty and the
      // radius NaN.
      switch ( Geometric )
        {
        case Element.Straight:
          {
          sgmtGSI.Data = Straight;
          break;
          }

        case Element.EndOfProject:
          {
          sgmtGSI.Data = EndOfProject;
          break;
          }

        case Element.CircularCurve:
          {
          sgmtGSI.Data = CircularCurve;
          radius.Data = Radius;
          break;
          }

        case Element.Parabola:
          {
          sgmtGSI.Data = Parabola;
          radius.Data = Radius;
          break;
          }
        }
      // Word order on the line is station, element type, radius, height.
      LineGSI result = new LineGSI( sta, sgmtGSI, radius, height );

      return result.ToString();
      }
    }

  /// <summary>
  /// Horizontal alignment element: station, easting, northing, optional cross-section name, and up
  /// to two radii depending on the element type.
  /// </summary>
  public class HzSegment
    {
    const string Straight = "STRAIGHT";
    const string CircularCurve = "CURVE";
    const string SpiralIn = "SPIRIN";
    const string SpiralOut = "SPIROUT";
    const string CurveIn = "CURVEIN";
    const string CurveOut = "CURVEOUT";
    const string EndOfProject = "EOP";
    private double _Station;
    private Element _Geometric;
    private double _Easting;
    private double _Northing;
    private string _CrossSection;
    private double _Radius1;
    private double _Radius2;
    private NumericGSI.Unit _Units;

    public double Station
      {
      get { return _Station; }
      set { _Station = value; }
      }

    public Element Geometric
      {
      get { return _Geometric; }
      set { _Geometric = value; }
      }

    public double Easting
      {
      get { return _Easting; }
      set { _Easting = value; }
      }

    public double Northing
      {
      get { return _Northing; }
      set { _Northing = value; }
      }

    public string CrossSection
      {
      get { return _CrossSection; }
      set { _CrossSection = value; }
      }

    public double Radius1
      {
      get { return _Radius1; }
      set { _Radius1 = value; }
      }

    public double Radius2
      {
      get { return _Radius2; }
      set { _Radius2 = value; }
      }

    public NumericGSI.Unit Units
      {
      get { return _Units; }
      set { _Units = value; }
      }

    public enum Element : int { Straight, CircularCurve, SpiralIn, SpiralOut, CurveIn, CurveOut, EndOfProject };

    public HzSegment( NumericGSI.Unit units, double station, double easting, double northing )
      {
      this._Units = units;
      this._Station = station;
      this._Easting = easting;
      this._Northing = northing;
      this._Geometric = Element.Straight;
      }

    /// <summary>
    /// Creates a circular curve with its radius in Radius1.
    /// </summary>
    public HzSegment( NumericGSI.Unit units, double station, double easting, double northing, double radius )
      {
      this._Units = units;
      this._Station = station;
      this._Easting = easting;
      this._Northing = northing;
      this._Radius1 = radius;
      this._Geometric = Element.CircularCurve;
      }

    /// <summary>
    /// Stores param in Radius1 and accepts any Element, including spirals. For CurveIn or CurveOut
    /// built this way, Radius2 stays 0 and is written as 0.
    /// </summary>
    public HzSegment( NumericGSI.Unit units, double station, double easting, double northing, double param, Element type )
      {
      this._Units = units;
      this._Station = station;
      this._Easting = easting;
      this._Northing = northing;
      this._Radius1 = param;
      this._Geometric = type;
      }

    /// <summary>
    /// Chooses the curve direction from the two radii. For example, 500 then 200 gives CurveIn and
    /// 200 then 500 gives CurveOut. Exactly equal radii throw, because neither direction applies.
    /// </summary>
    public HzSegment( NumericGSI.Unit units, double station, double easting, double northing, double radius1, double radius2 )
      {
      if ( radius1 == radius2 )
        throw new ArgumentException( "Radius In equal to Radius Out" );
      this._Units = units;
      this._Station = station;
      this._Easting = easting;
      this._Northing = northing;
      this._Radius1 = radius1;
      this._Radius2 = radius2;
      this._Geometric = ( radius1 > radius2 ? Element.CurveIn : Element.CurveOut );
      }

    public override string ToString( )
      {
      NumericGSI sta = new NumericGSI( 11, _Units, Station );
      sta.Information = "....";

      TextGSI segType = new TextGSI( 71, string.Empty );

      NumericGSI radius1 = new NumericGSI( 72, _Units, double.NaN );
      radius1.Information = "....";

      // Stays NaN unless the case is CurveIn or CurveOut. The NaN check after the switch decides
      // whether this word is written at all.
      NumericGSI radius2 = new NumericGSI( 74, _Units, double.NaN );
      radius2.Information = "....";
      radius2.Data = double.NaN;

      // A null cross-section name is written as an empty text word.
      TextGSI crossSection = new TextGSI( 73, CrossSection ?? string.Empty );

      NumericGSI easting = new NumericGSI( 81, _Units, Easting );
      easting.InputMode = NumericGSI.ImputMode.Manual;
      
      NumericGSI northing = new NumericGSI( 82, _Units, Northing );
      northing.InputMode = NumericGSI.ImputMode.Manual;

      switch ( Geometric )
        {
        case Element.Straight:
          {
          segType.Data = Straight;
          break;
          }

        case Element.EndOfProject:
          {
          segType.Data = EndOfProject;
          break;
          }

        case Element.CircularCurve:
          {
          segType.Data = CircularCurve;
          radius1.Data = Radius1;
          break;
          }

        case Element.SpiralIn:
          {
          segType.Data = SpiralIn;
          radius1.Data = Radius1;
          break;
          }

        case Element.SpiralOut:
          {
          segType.Data = SpiralOut;
          radius1.Data = Radius1;
          break;
          }

        case Element.CurveIn:
          {
          segType.Data = CurveIn;
          radius1.Data = Radius1;
          radius2.Data = Radius2;
          break;
          }

        case Element.CurveOut:
          {
          segType.Data = CurveOut;
          radius1.Data = Radius1;
          radius2.Data = Radius2;
          break;
          }
        }
      // Fixed order: station, type, radius1, cross section, then radius2 only when it holds a
      // number, then easting and northing. A CurveIn or CurveOut whose Radius2 is NaN therefore
      // also loses the word.
      LineGSI result = new LineGSI( sta, segType, radius1, crossSection );
      if ( !double.IsNaN( radius2.Data ) )
        result.Add( radius2 );
      result.Add( easting, northing );

      return result.ToString();
      }
    }
  }
