using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace TunnelEditor.GUI
{
    /// <summary>
    /// Commond functions shared betweem WinForms classes.
    /// </summary>
    public static class CommondFunctions
    {
        /// <summary>
        /// Private class with error messages for internal use.
        /// </summary>
        private static class InternalMessages
        {
            public const string ErrFormatingCell = "Error formating cell.";
            public const string ErrParsingCell = "Error parsing cell.";
            public const string NotExpectedControl = "Expected control is a MenuBindingnavigator";
        }

        /// <summary>
        /// Shared dataGridView cell style from appeareance of Distances.
        /// </summary>
        public static DataGridViewCellStyle DistancesCellStyle;

        /// <summary>
        /// Shared dataGridView cell style for apperance of angles.
        /// </summary>
        public static DataGridViewCellStyle AngularsCellStyle;

        /// <summary>
        /// Initializes static members of the <see cref="GUI.CommondFunctions"/> class.
        /// </summary>
        static CommondFunctions()
        {
            // The "F3" format shows three decimals, so 12.34567 displays as 12.346 while the cell
            // keeps the full value.
            DistancesCellStyle = new DataGridViewCellStyle();
            DistancesCellStyle.Format = "F3";

            // The "F4" format shows four decimals, so 1.570796 displays as 1.5708.
            AngularsCellStyle = new DataGridViewCellStyle();
            AngularsCellStyle.Format = "F4";
        }

        /// <summary>
        /// Translate the binding item menus with the shared language resources.
        /// </summary>
        /// <param name="control"></param>
        public static void TranslateMenuBindingNavigator(ContextMenuStrip control)
        {
            // Any menu that is not a ContextMenuRowBinding is ignored without error.
            var ctrl = control as ZENLARIX.Forms.ContextMenuRowBinding;
            if (ctrl != null)
            {
                ctrl.SetItemText(ZENLARIX.Forms.BindingMenuItems.Add, D2F.Tunnel.ContextMenuAdd);
                ctrl.SetItemText(ZENLARIX.Forms.BindingMenuItems.Copy, D2F.Tunnel.ContextMenuCopy);
                ctrl.SetItemText(ZENLARIX.Forms.BindingMenuItems.Delete, D2F.Tunnel.ContextMenuDelete);
                ctrl.SetItemText(ZENLARIX.Forms.BindingMenuItems.Insert, D2F.Tunnel.ContextMenuInsert);
                // Re-initialize to achive changes.
                ctrl.Initialize();
            }
        }

        /// <summary>
        /// Translate the ZENLARIX.Form.ZoomContextMenuStrip items with the shared language resources.
        /// </summary>
        /// <param name="control"></param>
        public static void TranslateZoomContextMenuStrip(ContextMenuStrip control)
        {
            var ctrl = control as ZENLARIX.Forms.ZoomContextMenuStrip;
            if (ctrl != null)
            {
                // Items are addressed by index, so this order must match the order of the items in
                // ZoomContextMenuStrip.
                ctrl.SetItemText(0, D2F.Tunnel.ContextMenuSelect);
                ctrl.SetItemText(1, D2F.Tunnel.ContextMenuPan);
                ctrl.SetItemText(2, D2F.Common.TtZoomAll);
                ctrl.SetItemText(3, D2F.Common.TtZoomIn);
                ctrl.SetItemText(4, D2F.Common.TtZoomOut);
            }
        }

        /// <summary>
        /// Common code to format a cell containing distance.
        /// </summary>
        /// <param name="e">DataGridView CellFormattingEventArgs by default.</param>
        /// <param name="factor">Factor to divide the cell value.</param>
        /// <remarks>This methos has effect if fomratting is enabled.</remarks>
        public static void FormatDistanceCell(DataGridViewCellFormattingEventArgs e, double factor)
        {
            // Null or empty cells keep their raw value, so a blank cell is not shown as zero.
            if (e.Value == null || String.IsNullOrEmpty(e.Value.ToString()))
            {
                e.FormattingApplied = false;
                return;
            }

            double distance;
            try
            {
                // Double.Parse follows the current culture, so the decimal separator depends on
                // the user's regional settings.
                distance = Double.Parse(e.Value.ToString());
            }
            catch (Exception)
            {
                // Text that does not parse is left unchanged, so the grid shows what the user
                // typed.
                e.FormattingApplied = false;
                return;
            }

            // FormattingApplied is not set here, so the grid still applies the column format (for
            // example "F3") to the divided value. With factor 0.3048 a stored 3.048 displays as
            // 10.000.
            e.Value = distance / factor;
        }

        /// <summary>
        /// Common code to parse a cell containing a distance.
        /// </summary>
        /// <param name="e">DataGridView CellParsingEventArgs by default.</param>
        /// <param name="factor">Factor to multiply the cell value.</param>
        public static void ParseDistanceCell(DataGridViewCellParsingEventArgs e, double factor)
        {
            if (e.Value == null || String.IsNullOrEmpty(e.Value.ToString()))
            {
                e.ParsingApplied = false;
                return;
            }

            double distance;
            try
            {
                distance = Double.Parse(e.Value.ToString());
            }
            catch (Exception)
            {
                e.ParsingApplied = false;
                return;
            }

            // This is the inverse of FormatDistanceCell: typed 10 with factor 0.3048 is stored as
            // 3.048. Formatting and parsing must use the same factor, or values drift on each
            // edit.
            e.Value = distance * factor;
            e.ParsingApplied = true;
        }

        /// <summary>
        /// Common code to format a cell containing an angle.
        /// </summary>
        /// <param name="e">DataGridView CellFormattingEventArgs by default.</param>
        /// <param name="unit">Angular unit to show the cell value in.</param>
        /// <remarks>The angular value in the Model is allways in radians.</remarks>
        public static void FormatAngularCell(DataGridViewCellFormattingEventArgs e, TunnelModel.AngularUnits unit)
        {
            if (e.Value == null || String.IsNullOrEmpty(e.Value.ToString()))
            {
                e.FormattingApplied = false;
                return;
            }

            double angle;
            try
            {
                angle = Double.Parse(e.Value.ToString());
            }
            catch (Exception)
            {
                e.FormattingApplied = false;
                return;
            }

            // An angle whose unit has no case here is shown in radians, because no conversion is
            // done.
            switch (unit)
            {
                case TunnelModel.AngularUnits.Degrees:
                    e.Value = ZENLARIX.Units.RadToDeg(angle);
                    break;
                case TunnelModel.AngularUnits.Gons:
                    e.Value = ZENLARIX.Units.RadToGra(angle);
                    break;
                case TunnelModel.AngularUnits.Percent:
                    e.Value = ZENLARIX.Units.RadToPercent(angle);
                    break;
            }
        }

        /// <summary>
        /// Common code to parse a cell containing an angle.
        /// </summary>
        /// <param name="e">DataGridView CellParsingEventArgs by default.</param>
        /// <param name="unit">Angular unit of the cell value.</param>
        /// <remarks>The angular value in the Model is allways in radians.</remarks>
        public static void ParseAngleCell(DataGridViewCellParsingEventArgs e, TunnelModel.AngularUnits unit)
        {
            if (e.Value == null || String.IsNullOrEmpty(e.Value.ToString()))
            {
                e.ParsingApplied = false;
                return;
            }

            double angle;
            try
            {
                angle = Double.Parse(e.Value.ToString());
            }
            catch
            {
                e.ParsingApplied = false;
                return;
            }

            // This mirrors the conversions in FormatAngularCell, so a value entered in degrees,
            // gons or percent goes back to radians. For example, 90 degrees is stored as about
            // 1.5708.
            switch (unit)
            {
                case TunnelModel.AngularUnits.Degrees:
                    e.Value = ZENLARIX.Units.DegToRad(angle);
                    e.ParsingApplied = true;
                    break;
                case TunnelModel.AngularUnits.Gons:
                    e.Value = ZENLARIX.Units.GraToRad(angle);
                    e.ParsingApplied = true;
                    break;
                case TunnelModel.AngularUnits.Percent:
                    e.Value = ZENLARIX.Units.PercentToRad(angle);
                    e.ParsingApplied = true;
                    break;
                // If the unit is not known, the value is not parsed, so the typed text is never
                // stored as radians.
                default:
                    e.ParsingApplied = false;
                    break;
            }
        }

        /// <summary>
        /// Mono's DataGridView never raises CellParsing, so under Mono the text cells of the grid
        /// raise it themselves when they parse what the user typed, before the value is stored.
        /// </summary>
        /// <param name="dataGridView">DataGridView whose CellParsing handlers convert typed values.</param>
        public static void ParseCellsUnderMono(DataGridView dataGridView)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            foreach (DataGridViewColumn column in dataGridView.Columns)
                if (column is DataGridViewTextBoxColumn)
                    column.CellTemplate = new CellParsingTextBoxCell();
        }

        /// <summary>
        /// Text cell that raises its grid's CellParsing event when the typed value is parsed.
        /// </summary>
        private class CellParsingTextBoxCell : DataGridViewTextBoxCell
        {
            public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle,
                TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
            {
                var e = new DataGridViewCellParsingEventArgs(RowIndex, ColumnIndex, formattedValue, ValueType, cellStyle);
                typeof(DataGridView).GetMethod("OnCellParsing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(DataGridView, new object[] { e });
                return e.ParsingApplied ? e.Value
                    : base.ParseFormattedValue(e.Value, e.InheritedCellStyle, formattedValueTypeConverter, valueTypeConverter);
            }
        }

        /// <summary>
        /// Setup a DataGridViewColumn
        /// </summary>
        /// <param name="column">Column to setup.</param>
        /// <param name="numChar">Max number of characters supported by the column.</param>
        /// <remarks>The width of the column will be calculated with the font and numChar.</remarks>
        public static void SetupSizeColumn(DataGridViewColumn column, int numChar)
        {
            // Dont allows to increase the size of the column.
            column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // The font size is truncated to whole points before multiplying, so a 8.25 pt font and
            // 10 characters give 80 pixels.
            // Mono leaves the grid's font out of the column's InheritedStyle.
            column.Width = ((int)(column.InheritedStyle.Font ?? column.DataGridView.DefaultCellStyle.Font).SizeInPoints * numChar);

            var _column = column as DataGridViewTextBoxColumn;
            if (_column != null)
            {
                // MaxInputLength exists only on text box columns, so other column types keep their
                // width but have no input limit.
                _column.MaxInputLength = numChar;
            }
        }

        /// <summary>
        /// Binds a BindingSource to a list property of the current item of another one. Mono's
        /// BindingSource drops a DataMember set on a BindingSource data source, so the child is given
        /// the member's list of the parent's current item whenever that item changes, and follows the
        /// parent's resets.
        /// </summary>
        /// <param name="child">BindingSource that shows the list.</param>
        /// <param name="parent">BindingSource whose current item owns the list.</param>
        /// <param name="member">Name of the list property.</param>
        public static void BindToCurrentMember(BindingSource child, BindingSource parent, string member)
        {
            EventHandler update = (sender, e) =>
                {
                    int position = parent.Position;
                    object current = position >= 0 && position < parent.Count ? parent[position] : null;
                    object list = current == null ? null : System.ComponentModel.TypeDescriptor.GetProperties(current)[member].GetValue(current);
                    if (!Object.ReferenceEquals(child.DataSource, list))
                    {
                        child.DataMember = String.Empty;
                        child.DataSource = list;
                    }
                };
            parent.CurrentChanged += update;
            // A reset of the parent re-reads the child's rows too.
            parent.ListChanged += (sender, e) =>
                {
                    if (e.ListChangedType == System.ComponentModel.ListChangedType.Reset)
                        child.ResetBindings(false);
                };
            update(parent, EventArgs.Empty);
        }

        /// <summary>
        /// Common code that handle the BindingSource.Position accoding the row selected when click.
        /// </summary>
        /// <param name="dataGridView">DataGridView control owner of the BindingSource.</param>
        /// <param name="bindingSource">BindingSource providing datas to the DataGridView.</param>
        public static void SelectRowWithAnyMouseClick(DataGridView dataGridView,
            BindingSource bindingSource)
        {
            // Each call adds another handler, so call this once per grid.
            dataGridView.CellMouseDown += (sender, e) =>
                {
                    // Left clicks are left to the grid; this handler only moves the current row
                    // for other buttons, such as a right click before a context menu opens.
                    if (e.Button != MouseButtons.Left)
                    {
                        // A negative RowIndex means a header click. The upper check skips RowIndex
                        // equal to Count, which is the new-row line when the grid shows one.
                        if ((e.RowIndex < 0) || (e.RowIndex >= bindingSource.Count))
                        {
                            return;
                        }

                        bindingSource.Position = e.RowIndex;
                        var dgv = sender as DataGridView;
                        if (dgv != null)
                        {
                            dgv.Rows[e.RowIndex].Selected = true;
                        }
                    }
                };
        }

        /// <summary>
        /// Common code that issue the EndEdit when values change for specified columns.
        /// </summary>
        /// <param name="dataGridView">DataGridView to use.</param>
        /// <param name="columnCollection">Collection of columns to monitor.</param>
        public static void EndEditWhenValueChange(DataGridView dataGridView, List<DataGridViewColumn> columnCollection)
        {
            // Ending the edit on the first change commits checkbox or combo values at once,
            // instead of waiting until the cell loses focus.
            dataGridView.CurrentCellDirtyStateChanged += (sender, e) =>
                {
                    var dgv = sender as DataGridView;
                    if (dgv != null && dgv.IsCurrentCellDirty)
                    {
                        foreach (var column in columnCollection)
                        {
                            // Columns are matched by Index, so the listed columns must already
                            // belong to this grid.
                            if (dgv.CurrentCell.ColumnIndex == column.Index)
                            {
                                dgv.EndEdit();
                            }
                        }
                    }
                };
        }
    }
}
