/*
 * Hosts the editor for a theoretical profile: a grid of segments bound to a segment-collection
 * binding source that hangs off the profile binding source, and the canvas uses the same segment
 * source. The constructor sets up bindings, table styles, the row context menu and localized texts
 * in that order. The grid handlers work as a chain. RowPrePaint records each row's segment type in
 * _RenderingRowType, and CellFormatting then uses that field to blank or grey cells that do not
 * apply to that type. Non-type cells pass through FormatDistanceCell and ParseDistanceCell with
 * the model's linear unit factor.
 */
namespace TunnelEditor.GUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using ZENLARIX.Forms;

    using D2F;

    /// <summary>
    /// Represents the form for type <see cref="TheoreticalProfile"/>.
    /// </summary>
    public partial class TheoreticalProfileForm : HzSplitedForm
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TheoreticalProfileForm"/> class.
        /// </summary>
        /// <param name="controller">父窗体共用的控制器对象</param>
        public TheoreticalProfileForm(MainController controller)
            : base(controller)
        {
            InitializeComponent();
            Icon = Resources.Icons.Profile16;

            // Runs after InitializeComponent because it styles columns and hooks the grid created
            // there.
            SetupTable();

            BindingSource = _theoreticalProfileBindingSource;
            CommondFunctions.BindToCurrentMember(_segmentCollectionBindingSource, _theoreticalProfileBindingSource, "SegmentCollection");
            // The canvas uses the same segment source as the grid, so both read the same list.
            CanvasControl.BindingSource = _segmentCollectionBindingSource;
            // The context menu works on the segment source; its BeforeItemInsert hook below sets
            // the start of inserted rows.
            uxSegments.ContextMenuStrip = new ContextMenuRowBinding()
            {
                BindingSource = _segmentCollectionBindingSource
            };

            (uxSegments.ContextMenuStrip as ContextMenuRowBinding).BeforeItemInsert += new EventHandler<RowBindingEventArgs>(MenuBinding_BeforeItemInsert);

            // Must follow the menu assignment above, since Localizate translates
            // uxSegments.ContextMenuStrip.
            Localizate();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// 设置线元队列的数据行显示样式
        /// </summary>
        private void SetupTable()
        {
            // A copy of the distance style, greyed to mark the computed columns; X, Y and Radius
            // share the original style object itself rather than copies.
            DataGridViewCellStyle cs = new DataGridViewCellStyle(CommondFunctions.DistancesCellStyle);
            cs.BackColor = SystemColors.InactiveBorder;
            cs.SelectionBackColor = SystemColors.InactiveCaption;
            cs.SelectionForeColor = SystemColors.ControlText;
            _ColX.DefaultCellStyle = CommondFunctions.DistancesCellStyle;
            _ColY.DefaultCellStyle = CommondFunctions.DistancesCellStyle;
            _ColRadius.DefaultCellStyle = CommondFunctions.DistancesCellStyle;
            _ColLength.DefaultCellStyle = cs;
            _ColLength.ReadOnly = true;
            _ColCenterX.DefaultCellStyle = cs;
            _ColCenterX.ReadOnly = true;
            _ColCenterY.DefaultCellStyle = cs;
            _ColCenterY.ReadOnly = true;


            CommondFunctions.SelectRowWithAnyMouseClick(uxSegments, _segmentCollectionBindingSource);
            CommondFunctions.ParseCellsUnderMono(uxSegments);

            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            columns.Add(_ColType);
            CommondFunctions.EndEditWhenValueChange(uxSegments, columns);
        }

        /// <summary>
        /// 本地化控件的界面文本
        /// </summary>
        private void Localizate()
        {
            _ColX.HeaderText = Tunnel.Profile_ColX;
            _ColY.HeaderText = Tunnel.Profile_ColY;
            _ColType.HeaderText = Tunnel.Profile_ColType;
            _ColRadius.HeaderText = Tunnel.Profile_ColRadius;
            _ColLength.HeaderText = Tunnel.Profile_ColLength;
            _ColCenterX.HeaderText = Tunnel.Profile_ColCenterX;
            _ColCenterY.HeaderText = Tunnel.Profile_ColCenterY;

            // Only Line and Curve are offered, so End cannot be picked from the combo; ValueMember
            // and DisplayMember below name NamedObject's Object and Name properties.
            List<NamedObject<Enum>> segments = new List<NamedObject<Enum>>(2);
            segments.Add(new NamedObject<Enum>(Segment.SegmentTypes.Line, Tunnel.SegmentLine));
            segments.Add(new NamedObject<Enum>(Segment.SegmentTypes.Curve, Tunnel.SegmentCurve));
            _ColType.DataSource = segments;
            _ColType.ValueMember = "Object";
            _ColType.DisplayMember = "Name";


            CommondFunctions.TranslateMenuBindingNavigator(uxSegments.ContextMenuStrip);
        }

        /// <summary>
        /// 为适应用户的操作习惯,创建一个新行时,将预设行项的X,Y值为表格最后一行的终点值
        /// </summary>
        private void SegmentCollectionBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            BindingSource b = sender as BindingSource;
            if (b == null) { return; }

            // With an empty list NewObject stays unset and the binding source creates the item its
            // default way.
            if (b.List.Count <= 0) { return; }

            // The last item is normally the End row, whose start point SegmentCollection keeps at
            // the previous segment's end point, so the new row begins where the profile currently
            // ends.
            MutatableSegment lastSegment = b.List[b.List.Count - 1] as MutatableSegment;
            MutatableSegment newSegment = new MutatableSegment();
            newSegment.X = lastSegment.X;
            newSegment.Y = lastSegment.Y;
            e.NewObject = newSegment;
        }

        /// <summary>
        /// 为适应用户的操作习惯,创建一个新行时,将预设行项的X,Y值为选中行的终点值
        /// </summary>
        private void MenuBinding_BeforeItemInsert(object sender, RowBindingEventArgs e)
        {
            ContextMenuRowBinding cmrb = sender as ContextMenuRowBinding;
            if (cmrb == null) { return; }

            if (cmrb.BindingSource.List.Count <= 0) { return; }

            // e.Index is the row the insert is relative to, not the list end; the count check only
            // guards an empty list.
            MutatableSegment lastSegment = cmrb.BindingSource.List[e.Index] as MutatableSegment;
            MutatableSegment newSegment = new MutatableSegment();
            newSegment.X = lastSegment.X;
            newSegment.Y = lastSegment.Y;
            e.Item = newSegment;
        }

        /// <summary>
        /// 确保线元队列中的终点行项是不可编辑的
        /// </summary>
        private void uxSegments_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            if (d == null) { return; }

            // A row whose type cell holds no SegmentTypes value leaves both the cell and
            // _RenderingRowType unchanged, so the field keeps the previous row's type.
            if (d[_ColType.Index, e.RowIndex].Value is Segment.SegmentTypes)
            {
                // Stored for CellFormatting, which reads this field rather than the row's own type
                // cell and so depends on RowPrePaint running for a row before its cells are
                // formatted.
                _RenderingRowType = (Segment.SegmentTypes)d[_ColType.Index, e.RowIndex].Value;
                if (_RenderingRowType == Segment.SegmentTypes.End)
                {
                    // The End row's type is locked and greyed, because SegmentCollection creates
                    // that row itself.
                    d[_ColType.Index, e.RowIndex].ReadOnly = true;
                    d[_ColType.Index, e.RowIndex].Style.BackColor = SystemColors.InactiveBorder;
                    d[_ColType.Index, e.RowIndex].Style.SelectionBackColor = SystemColors.InactiveCaption;
                }
                else
                {
                    d[_ColType.Index, e.RowIndex].ReadOnly = false;
                    // Puts back the column's default style object, undoing the grey left by an
                    // earlier paint of this row as End.
                    d[_ColType.Index, e.RowIndex].Style = d[_ColType.Index, e.RowIndex].OwningColumn.DefaultCellStyle;
                }
            }
        }

        /// <summary>
        /// 格式化显示值
        /// </summary>
        private void uxSegments_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == null) { return; }
            DataGridView dgv = sender as DataGridView;
            if (dgv == null) { return; }

            // Radius is greyed for every type except Curve.
            if (_ColRadius.Index == e.ColumnIndex && _RenderingRowType != Segment.SegmentTypes.Curve)
            {
                e.CellStyle.BackColor = SystemColors.InactiveBorder;
                e.CellStyle.SelectionBackColor = SystemColors.InactiveCaption;
            }

            // Radius and centre are blanked for Line and End, and length for End; e.g. a Line row
            // shows X, Y and Length, while a Curve row shows every value.
            if (e.ColumnIndex == _ColRadius.Index || e.ColumnIndex == _ColCenterX.Index || e.ColumnIndex == _ColCenterY.Index)
            {
                if (_RenderingRowType == Segment.SegmentTypes.Line || _RenderingRowType == Segment.SegmentTypes.End)
                {
                    e.Value = string.Empty;
                    e.FormattingApplied = true;
                }
            }
            else if (e.ColumnIndex == _ColLength.Index && _RenderingRowType == Segment.SegmentTypes.End)
            {
                e.Value = string.Empty;
                e.FormattingApplied = true;
            }

            if (_ColType.Index != e.ColumnIndex)
            {
                // Applies to every non-type column, including cells blanked above; the type column
                // shows its combo names.
                CommondFunctions.FormatDistanceCell(e, Controller.Model.LinearUnitFactor);
            }
        }

        /// <summary>
        /// 由GUI文本框中的值解析为对象的属性值
        /// </summary>
        private void uxSegments_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Uses the same factor as formatting so parsed numbers go back in model units; the
            // type column keeps its combo value.
            if (_ColType.Index != e.ColumnIndex)
            {
                CommondFunctions.ParseDistanceCell(e, Controller.Model.LinearUnitFactor);
            }
        }

        /// <summary>
        /// 屏蔽Invailed Format 异常直接跳出对话框
        /// </summary>
        private void uxSegments_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            if (d == null) { return; }
            // Type column errors keep the event's defaults; for the other columns the error is
            // cancelled and not thrown.
            if (e.ColumnIndex == _ColType.Index) { return; }
            e.Cancel = true;
            e.ThrowException = false;
        }

        /// <summary>
        /// 半径输入框按下回车结束编辑
        /// </summary>
        private void uxSegments_KeyPress(object sender, KeyPressEventArgs e)
        {
            DataGridView d = sender as DataGridView;
            if (d == null) { return; }
            // A carriage return is marked handled only in the radius column; other keys and
            // columns pass through.
            if (d.CurrentCell != null && d.CurrentCell.ColumnIndex == _ColRadius.Index)
            {
                if (e.KeyChar == '\r')
                {
                    e.Handled = true;
                }
            }
        }

        #endregion
    }
}
