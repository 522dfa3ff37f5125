/*
 * Edits an angle stored as a double in a standard unit and shown in a selectable display unit.
 * Setting ValueStd or Text writes the converted value into the text boxes. When a box is
 * validated, UpdateValueStdFromControls reads all the boxes back into the stored value.
 * Double-clicking cycles the display unit through degrees-minutes-seconds, decimal degrees, gon,
 * mil, radians and back, re-laying out the boxes before showing the same stored angle. Validation
 * rejects stored values outside ±2π with a tooltip giving the limits in the display unit.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using ZENLARIX;

using D2F;
#endregion

namespace Viewer.Controls
{
#region Class
  [ToolboxBitmap(typeof(TextBox))]
  [ToolboxItem(true)]
  public partial class UnitAngleCtrl : UserControl
  {
  #region Attributes

    private const double AngleMinRad = -2.0 * Math.PI;
    private const double AngleMaxRad = 2.0 * Math.PI;

    /// <summary>
    /// Starts in radians, so the constructor lays out the single-box view.
    /// </summary>
    UnitAngle _Unit = new UnitAngle(Units.AngularUnit.Rad);

    #endregion
  #region Constructors

    public UnitAngleCtrl()
    {
      InitializeComponent();

      // The tooltip goes on the labels and the control itself because these are what raise
      // Control_DoubleClick.
      string tt = D2F.Common.TtAngleDoubleClickToChange;
      uxToolTip.SetToolTip(lblDegree, tt);
      uxToolTip.SetToolTip(lblMin, tt);
      uxToolTip.SetToolTip(lblSeg, tt);
      uxToolTip.SetToolTip(this, tt);

      // Must follow InitializeComponent, since it configures the designer-created boxes.
      UpdateControlForSelectedUnit();
    }

    #endregion
  #region Overrides

    public override string Text
    {
      get { return _Unit.ToStringWithAbbreviation(_ValueStd); }
      // Goes through ValueStd so the boxes are refreshed with the parsed value.
      set { ValueStd = UnitAngle.FromString(value); }
    }

    /// <summary>
    /// Checks the stored value, not the box text; the boxes are read back on their Validated
    /// events. Cancelling keeps focus in the control, and the message stays for five seconds.
    /// </summary>
    protected override void OnValidating(CancelEventArgs e)
    {
      if((_ValueStd < AngleMinRad) ||
        (_ValueStd > AngleMaxRad)) {
        e.Cancel = true;
        uxToolTip.Show(
          D2F.Common.ErrTtInvalidRangeFormat(
            _Unit.ConvertStdTo(AngleMinRad), 
            _Unit.ConvertStdTo(AngleMaxRad)),
          this, 5000);
      }

      base.OnValidating(e);
    }
    #endregion


  #region Properties

    public UnitAngle Unit
    {
      get { return _Unit; }
      set
      {
        // Only the layout and limits change here; the displayed number is not rewritten, so
        // Control_DoubleClick calls UpdateValueForSelectedUnit afterwards.
        _Unit = value;
        UpdateControlForSelectedUnit();
      }
    }

    private double _ValueStd;
    public double ValueStd
    {
      get { return _ValueStd; }
      set 
      {
        _ValueStd = value;
        UpdateValueForSelectedUnit();
      }
    }

    #endregion
  #region Methods

    private void UpdateValueForSelectedUnit()
    {
      // In DMS mode, Units.DegToDMS splits the converted value into whole degrees, minutes and
      // seconds across the three boxes; every other unit uses the degree box alone.
      if(_Unit.AngularUnit == Units.AngularUnit.DegreeMinSec) {
        int deg;
        int min;
        float seg;
        Units.DegToDMS(out deg, out min, out seg,
                       _Unit.ConvertStdTo(_ValueStd),
                       0);
        uxDegree.Value = deg;
        uxMin.Value = min;
        uxSeg.Value = seg;
      }
      else {
        uxDegree.Value = _Unit.ConvertStdTo(_ValueStd);
      }
    }

    private void UpdateControlForSelectedUnit()
    {
      // The box limits follow the ±2π range in the new unit, so each unit change resets them.
      uxDegree.ValueMin = _Unit.ConvertStdTo(AngleMinRad);
      uxDegree.ValueMax = _Unit.ConvertStdTo(AngleMaxRad);

      // A unit not listed keeps the previous layout.
      switch(_Unit.AngularUnit) {
        case Units.AngularUnit.DegreeMinSec:
          UpdateControlForDMS(true);
          break;
        case Units.AngularUnit.DegreeDecimal:
          UpdateControlForDMS(false);
          break;
        case Units.AngularUnit.Gon:
          UpdateControlForDMS(false);
          break;
        case Units.AngularUnit.Rad:
          UpdateControlForDMS(false);
          break;
        case Units.AngularUnit.Mil:
          UpdateControlForDMS(false);
          break;
      }
    }

    private void UpdateControlForDMS(bool isDMS)
    {
      uxMin.CausesValidation = isDMS;
      uxSeg.CausesValidation = isDMS;
      uxMin.Visible = isDMS;
      uxSeg.Visible = isDMS;
      lblMin.Visible = isDMS;
      lblSeg.Visible = isDMS;

      if(isDMS) {
        lblDegree.Text = "°";
        uxDegree.DecimalPlaces = 0;
        uxDegree.MaxLength = 4;

        // The seconds box allows two digits, a point and the unit's decimal places; for example, 2
        // decimals gives 5 characters.
        uxSeg.DecimalPlaces = _Unit.DecimalPlaces;
        uxSeg.MaxLength = 3 + _Unit.DecimalPlaces;

        uxDegree.Width = 29;
        lblDegree.Location = 
          new Point(uxDegree.Right, lblDegree.Location.Y);

      }
      else {
        lblDegree.Text = _Unit.Abbreviation;
        uxDegree.DecimalPlaces = _Unit.DecimalPlaces;
        uxDegree.MaxLength = 5 + _Unit.DecimalPlaces;

        // The single box takes the width left beside the unit label, and the label moves to its
        // right edge.
        uxDegree.Width = this.Width - lblDegree.Width;
        lblDegree.Location =
          new Point(uxDegree.Right, lblDegree.Location.Y);

      }
    }

    private void UpdateValueStdFromControls()
    {
      //atualiza a Angle baseada nos campos caso tenham sido alterados
      //manualmente
      if(_Unit.AngularUnit == Units.AngularUnit.DegreeMinSec) {
        // Degree and minute values are truncated to int before being recombined.
        double item = Units.DMS2Deg((int)uxDegree.Value, (int)uxMin.Value, uxSeg.Value);
        // The field is written directly, so the boxes the user just edited are not rewritten.
        _ValueStd = _Unit.ConvertToStd(item);
      }
      else {
        _ValueStd = _Unit.ConvertToStd(uxDegree.Value);
      }
    }
    #endregion

  #region Events Handler

    private void Control_DoubleClick(object sender, EventArgs e)
    {
      // Pending edits in the focused box are validated first, so the unit switch uses the typed
      // value; if validation fails, the unit stays unchanged.
      if(ContainsFocus) {
        TextBox tb = ActiveControl as TextBox;
        if(tb != null) {
          if(tb.Modified) {
            if(!ValidateChildren()) {
              return;
            }
          }
        }
      }

      // The default case leaves the unit as it is.
      switch(_Unit.AngularUnit) {
        case Units.AngularUnit.DegreeMinSec:
          Unit = new UnitAngle(Units.AngularUnit.DegreeDecimal);
          break;
        case Units.AngularUnit.DegreeDecimal:
          Unit = new UnitAngle(Units.AngularUnit.Gon);
          break;
        case Units.AngularUnit.Gon:
          Unit = new UnitAngle(Units.AngularUnit.Mil);
          break;
        case Units.AngularUnit.Mil:
          Unit = new UnitAngle(Units.AngularUnit.Rad);
          break;
        case Units.AngularUnit.Rad:
          Unit = new UnitAngle(Units.AngularUnit.DegreeMinSec);
          break;
        default:
          break;
      }

      UpdateValueForSelectedUnit();
    }

    private void uxAngle_Validated(object sender, EventArgs e)
    {
      // Any of the three boxes triggers a full recomputation from all of them.
      UpdateValueStdFromControls();
    }

    #endregion
  }

  #endregion
}
