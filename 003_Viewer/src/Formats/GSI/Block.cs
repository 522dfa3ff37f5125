/*
 * Builds fixed-width text records, one block per value. Each block is a two-digit WI, a
 * four-character information field, a sign, a zero-padded value of 8 or 16 characters depending on
 * Format, and a trailing space. BlockGSI holds the settings shared by both kinds of block. TextGSI
 * pads a string value as given, while NumericGSI scales a double by its unit into a whole number
 * and fills the information field from the unit and input mode. Each ToString throws
 * ArgumentOutOfRangeException when the value, or an explicit Information string, does not fit its
 * field.
 */
using System;

namespace Formats.GSI
{
  public abstract class BlockGSI
  {
    #region Exceptions

    /// <summary>
    /// Message texts shared by the range exceptions that the subclasses throw.
    /// </summary>
    protected struct ExceptionMsg
  {
      public const string NumberTooLarge = "Data record contains number too large to record in the current format.";
      public const string InformationTooLarge = "Information string is greater than 4 chars";
  }

    #endregion
    #region Enumerators

    public enum DataLeng : int
    {
        // Summary:
        //     8 digits precision
        GSI8 = 0,
        //
        // Summary:
        //     16 digits precision
        GSI16 = 1,
    }

    #endregion
    #region Fields

    /// <summary>
    /// Written when no Information is set; NumericGSI also uses it as a template and overwrites its
    /// last two characters.
    /// </summary>
    public const string EmptyInformation = "....";

    /// <summary>
    /// Blocks use the 16-character value width until Format is changed.
    /// </summary>
    private DataLeng _Format = DataLeng.GSI16;

    private string _Information = String.Empty;
    private byte _WI;

    #endregion
    #region Properties

    public DataLeng Format
    {
      get { return _Format; }
      set { _Format = value; }
    }

    public byte WI
    {
      get { return _WI; }
      set { _WI = value; }
    }

    public string Information
    {
      get { return _Information; }
      set { _Information = value; }
    }

    #endregion
  }

  #region TextGSI

  public class TextGSI : BlockGSI
  {
    #region Fields

    private string _Data;

    #endregion
    #region Constructors

    public TextGSI(byte wi, string data)
    {
      WI = wi;
      _Data = data;
    }

    #endregion
    #region Overrides

    /// <summary>
    /// Data must not be null, since PadLeft is called on it directly. The sign is always "+".
    /// Example with WI 11, Data "A12", Format GSI8 and no Information: the value pads to "00000A12"
    /// and the result is "11....+00000A12 ".
    /// </summary>
    public override string ToString()
    {
      string item = _Data.PadLeft((Format == DataLeng.GSI8) ? 8 : 16, '0');
      // PadLeft never shortens a string, so this fires only when Data is already longer than the
      // width.
      if(((Format == DataLeng.GSI8) && item.Length > 8) || item.Length > 16) {
        throw new ArgumentOutOfRangeException("Data", item, ExceptionMsg.NumberTooLarge);
      }

      string info;
      if(String.IsNullOrEmpty(Information)) {
        info = EmptyInformation;
      }
      else {
        info = Information;
        if(info.Length > 4) {
          throw new ArgumentOutOfRangeException("Information", ExceptionMsg.InformationTooLarge);
        }
      }

      // D2 gives WI at least two digits; values from 100 up print three.
      return String.Format("{0:D2}{1}+{2} ", WI, info, item);
    }

    #endregion
    #region Properties

    public string Data
    {
      get { return _Data; }
      set { _Data = value; }
    }

    #endregion
  }

  #endregion
  #region NumericGSI

  public class NumericGSI : BlockGSI
  {
    #region Fields

    private const string SignPositive = "+";
    private const string SignMinus = "-";
    private const string NAN = "NON";
    private double _Data;
    private ImputMode _InputMode;

    public enum ImputMode
    {
        Unknown = 0,
        Intrument = 1,
        Manual = 2,
        HzCorrectionOn = 3,
        HzCorrectionOff = 4,
        Result = 5,
    }

    public enum Unit
    {
        None = 0,
        Meter_mm = 1,
        Meter_dmm = 2,
        Meter_cmm = 3,
        Foot = 4,
        Foot2 = 5,
        Gon = 6,
        Decimal = 7,
        Sexagesimal = 8,
        Mil = 9,
    }

    /// <summary>
    /// Returns -1, 0 or 1 from Math.Sign, and 0 for NaN, because Math.Sign throws on NaN.
    /// </summary>
    [CLSCompliant(false)]
    public sbyte Sign
    {
        get
        {
            if (Double.IsNaN(_Data))
                return 0;

            return (sbyte)Math.Sign(_Data);
        }
    }

    private Unit _Units;

    public double Data
    {
      get { return _Data; }
      set { _Data = value; }
    }

    public Unit Units
    {
      get { return _Units; }
      set { _Units = value; }
    }

    public ImputMode InputMode
    {
      get { return _InputMode; }
      set { _InputMode = value; }
    }

    #endregion

    #region Constructors

    public NumericGSI(byte wi, double data)
    {
      WI = wi;
      Units = Unit.None;
      Data = data;
    }

    /// <summary>
    /// Units is assigned after the chained constructor has set it to None.
    /// </summary>
    public NumericGSI(byte wi, Unit units, double data)
      : this(wi, data)
    {
      _Units = units;
    }

    #endregion
    #region Overrides

    /// <summary>
    /// Example with WI 81, Units Meter_mm, Data -12.3456, GSI16 and InputMode Unknown: 12345.6
    /// rounds to 12346, the sign is "-", the information field is "...0", and the result is
    /// "81...0-0000000000012346 ".
    /// </summary>
    public override string ToString()
    {
      string item = String.Empty;
      string signal = String.Empty;
      string info = String.Empty;
      // Position 3 receives a unit code and position 2 an input-mode code; the array is used only
      // when Information is empty.
      char[] leftover = EmptyInformation.ToCharArray();

      if(!Double.IsNaN(_Data)) {
        UInt64 integral = 0;
        switch(Units) {
          case Unit.Meter_mm:
            leftover[3] = '0';
            // Scaling by the unit's factor and rounding gives a whole count of its smallest step.
            // Math.Round sends exact halves to the even neighbour, and only the magnitude is kept
            // because the sign is written separately.
            integral = (UInt64)Math.Abs(Math.Round(_Data * 1000.0));
            break;
          // Foot uses the same 1000 factor as Meter_mm and differs only in its code character.
          case Unit.Foot:
            leftover[3] = '1';
            integral = (UInt64)Math.Abs(Math.Round(_Data * 1000.0));
            break;
          case Unit.Meter_dmm:
            leftover[3] = '6';
            integral = (UInt64)Math.Abs(Math.Round(_Data * 10000.0));
            break;
          case Unit.Meter_cmm:
            leftover[3] = '8';
            integral = (UInt64)Math.Abs(Math.Round(_Data * 100000.0));
            break;
          case Unit.Foot2:
            leftover[3] = '7';
            integral = (UInt64)Math.Abs(Math.Round(_Data * 10000.0));
            break;
          case Unit.None:
            leftover[3] = '.';
            integral = (UInt64)Math.Abs(Math.Round(_Data));
            break;
          // Gon, Decimal, Sexagesimal and Mil have no scale here and throw.
          default:
            throw new NotImplementedException();            
        }

        item = integral.ToString();
        signal = Sign >= 0 ? SignPositive : SignMinus;
      }
      else {
        // NaN is written as the NAN text with a "+" sign in place of a number.
        item = NAN;
        signal = SignPositive;
      }

      // Unknown matches no case and leaves position 2 as '.'.
      switch(_InputMode) {
        case ImputMode.Intrument:
          leftover[2] = '0'; break;
        case ImputMode.Manual:
          leftover[2] = '1'; break;
        case ImputMode.HzCorrectionOn:
          leftover[2] = '2'; break;
        case ImputMode.HzCorrectionOff:
          leftover[2] = '3'; break;
        case ImputMode.Result:
          leftover[2] = '4'; break;
      }

      // An explicit Information replaces the unit and input-mode codes entirely.
      if(!String.IsNullOrEmpty(Information)) {
          info = Information;
        if(info.Length > 4) {
          throw new ArgumentOutOfRangeException("Information",
                                                "Information string is greater than 4 chars");
        }
      }
      else {
        info = new String(leftover);
      }

      // Padding happens after the NaN branch, so the NAN text is also filled to full width with
      // leading zeros.
      item = item.PadLeft((Format == DataLeng.GSI8) ? 8 : 16, '0');
      if(((Format == DataLeng.GSI8) && item.Length > 8) || item.Length > 16) {
        throw new ArgumentOutOfRangeException("Data", ExceptionMsg.NumberTooLarge);
      }

      return String.Format("{0:D2}{1}{2}{3} ", WI, info, signal, item);
    }

    #endregion
  }

  #endregion
}
