using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using D2F;
using ZENLARIX;

namespace Viewer.Controls
{
  [ToolboxBitmap(typeof(TextBox))]
  public class NumericTextBox : TextBox
  {
    private const int WM_COPY = 0x301;
    private const int WM_PASTE = 0x302;
    private const int WM_CUT = 0x300;

    /// <summary>
    /// Both patterns also match an empty string or a lone sign or point, so such pastes pass
    /// through here and are rejected only in OnValidating.
    /// </summary>
    private const string DecimalTemplate = @"^[-+]?\d*\.?\d*$";
    private const string PositiveDecimalTemplate = @"^[+]?\d*\.?\d*$";

    private bool _PositiveOnly = false;
    private double _Value = 0;
    private double _ValueMax = double.MaxValue;
    private double _ValueMin = double.MinValue;
    private byte _DecimalPlaces;

    /// <summary>
    /// Get/Set if only positive numbers are allow.
    /// </summary>
    [Description("Get/Set if only positive numbers are allow.")]
    [Browsable(true)]
    public bool PositiveOnly
    {
      get { return _PositiveOnly; }
      set { _PositiveOnly = value; }
    }

    /// <summary>
    /// Gets/Sets the maximum value of the accepted range.
    /// </summary>
    [Browsable(true)]
    [Description("Gets/Sets the maximum value of the accepted range.")]
    public double ValueMax
    {
      get { return _ValueMax; }
      set { _ValueMax = value; }
    }

    /// <summary>
    /// Gets/Sets the minimum value of the accepted range.
    /// </summary>
    [Browsable(true)]
    [Description("Gets/Sets the minimum value of the accepted range.")]
    public double ValueMin
    {
      get { return _ValueMin; }
      set { _ValueMin = value; }
    }

    /// <summary>
    /// Numeric value asociated to the control.
    /// </summary>
    [Description("The numeric value asociated with the control.")]
    [Browsable(true)]
    public double Value
    {
      get { return _Value; }
      set
      {
        _Value = value;
        UpdateText(_Value);
      }
    }

    /// <summary>
    /// Sets the number of digits after the decimal point.
    /// </summary>
    [Browsable(true)]
    [Description("The number of digits after the decimal point.")]
    public byte DecimalPlaces
    {
      get { return _DecimalPlaces; }
      set
      {
        _DecimalPlaces = value;
        UpdateText(_Value);
      }
    }

    protected override void WndProc(ref System.Windows.Forms.Message m)
    {
      //Pastes the contents of the Clipboard Object onto the control
      //if the Clipboard is holding a numeric

      if (m.Msg == WM_PASTE)
      {
        // A paste of anything other than text is dropped here, as is text that fails the pattern;
        // every other message, including copy and cut, goes to the base control.
        string st = Clipboard.GetDataObject().GetData(DataFormats.Text) as string;

        if (st == null)
        {
          return;
        }

        if (_PositiveOnly)
        {
          if (!Regex.IsMatch(st, PositiveDecimalTemplate))
          {
            return;
          }
        }
        else if (!Regex.IsMatch(st, DecimalTemplate))
        {
          return;
        }
      }

      base.WndProc(ref m);
    }

    /// <summary>
    /// Validates text entered in the control and updates the "Value" property.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnValidating(CancelEventArgs e)
    {
      double value = double.NaN;

      // Parsing uses the invariant culture, so only a point is accepted as the decimal separator.
      if (!double.TryParse(Text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out value))
      {
        e.Cancel = true;
        ToolTip tip = new ToolTip();
        tip.Show(Common.ErrTtInvalidValue, this, 5000);
      }
      else if (value > _ValueMax || value < _ValueMin)
      {
        // The text is left as typed, but focus cannot leave until the text is in range.
        e.Cancel = true;
        ToolTip tip = new ToolTip();
        tip.Show(Common.ErrTtInvalidRangeFormat(_ValueMin, _ValueMax), this, 5000);
      }
      else
      {
        _Value = value;
        // The text is rewritten with the set number of decimals, so 2.5 with DecimalPlaces 3 shows
        // as 2.500.
        UpdateText(value);
      }

      base.OnValidating(e);
    }

    /// <summary>
    /// Configures the text box to admit only values that represent a number.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
      base.OnKeyPress(e);

      string keyChar = e.KeyChar.ToString();

      //If the character is a digit then let it be written as a char
      if (Char.IsDigit(e.KeyChar))
      {
        return;
      }// if

      // Allow only one point.
      if (keyChar.Equals("."))
      {
        // A point is refused if one already appears anywhere in the text, even inside the
        // selection being replaced.
        if (Text.Contains(keyChar))
        {
          e.Handled = true;
          return;
        }
      }
      // Allow only one minus symbol and is placed at the beginning.
      else if (!PositiveOnly && keyChar.Equals("-"))
      {
        if (Text.Contains(keyChar))
        {
          e.Handled = true;
          return;
        }
        // Keeps the cursor at its position after the inserted sign.
        int k = SelectionStart;
        // The minus sign is always put at the front, wherever the caret is, and the caret is moved
        // one place right.
        Text = keyChar + Text;
        SelectionStart = ++k;
        e.Handled = true;
      }
      // Do not allow any character.
      else
      {
        // Character 8 is backspace.
        if (e.KeyChar == 8)
        {
          return;
        }

        // Keeps shortcuts such as Ctrl+V and Ctrl+C working.
        if ((Control.ModifierKeys & (Keys.Alt | Keys.Control)) != 0)
        {
          return;
        }

        e.Handled = true;
      }
    }

    private void UpdateText(double value)
    {
      string format = string.Format("F{0}", _DecimalPlaces);
      Text = value.ToString(format, NumberFormatInfo.InvariantInfo);
    }

    /// <summary>
    /// Reads the current text directly rather than Value, so it reflects text that has not been
    /// validated yet; NaN is returned when the text does not parse.
    /// </summary>
    public double GetDouble()
    {
      double number = double.NaN;

      if (double.TryParse(Text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out number))
      {
        return number;
      }
      else
      {
        return double.NaN;
      }
    }
  }
}
