/*
 * Collects GSI blocks into one output line. Each block added through Add is given the line's
 * format, and setting Format later re-applies it to every block already held, so one line never
 * mixes formats. ToString joins the blocks' text in insertion order and puts the GSI16 marker in
 * front when the format is GSI16.
 */
using System.Text;

namespace Formats.GSI
  {
  public class LineGSI : System.Collections.CollectionBase
    {
    const string MarkGSI16 = "*";
    private BlockGSI.DataLeng _Format = BlockGSI.DataLeng.GSI16;
    public BlockGSI.DataLeng Format
      {
      get { return _Format; }
      set
        {
        _Format = value;
        foreach ( BlockGSI block in List )
          block.Format = _Format;
        }
      }

    public LineGSI( )
      {
      }

    public LineGSI( BlockGSI.DataLeng format )
      {
      _Format = format;
      }

    public LineGSI( params BlockGSI[] blocks )
      {
      Add( blocks );
      }

    public int Add( BlockGSI value )
      {
      return AddCore( value );
      }

    public void Add( params BlockGSI[] blocks )
      {
      foreach ( BlockGSI blk in blocks )
        AddCore( blk );
      }

    /// <summary>
    /// Both Add overloads and the params constructor go through here, so no block enters the list
    /// without its format being set.
    /// </summary>
    private int AddCore( BlockGSI value )
      {
      value.Format = _Format;
      return List.Add( value );
      }

    public override string ToString( )
      {
      StringBuilder lineBuilder = new StringBuilder();

      // The marker is written once at the start of the line, not once per block.
      if ( _Format == BlockGSI.DataLeng.GSI16 )
        lineBuilder.Append( MarkGSI16 );
      foreach ( BlockGSI block in List )
        lineBuilder.Append( block.ToString() );

      return lineBuilder.ToString();
      }
    }
  }
