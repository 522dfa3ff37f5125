/*
 * Lets the user edit rotation tables in one grid and the rotations of the selected table in the
 * other. The rotation binding source draws its rows from the current table's RotationCollection,
 * so selecting another table swaps the detail rows, and the canvas shares that same source. Trying
 * to remove a table that a layer uses shows a message and sets Cancel on the model's removal
 * event, and renaming a table rewrites the layers that use it. Editing a chainage re-sorts the
 * rotations and reselects the edited row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZENLARIX.Forms;
using ZENLARIX.Collections;
using TunnelEditor.GUI;
using TunnelEditor.GUI.Resources;
using TunnelEditor.Xml;
using TunnelEditor;

namespace TunnelEditor.GUI
{
  public partial class RotationsForm : HzSplitedForm
  {
    UniqueElementValidator<String> _uniqueTableNameValidator;
    UniqueElementValidator<Double> _uniqueRotationChainageValidator;
    CellModifyHelper _cellTableNameModifyHelper;

    /// <summary>
    /// InitializeComponent must run first because SetupTable and the bindings use its columns and
    /// sources; Localizate must run last because it translates the context menus assigned just
    /// before it.
    /// </summary>
    public RotationsForm(MainController controller) : base(controller)
    {
      InitializeComponent();

      Icon = GUI.Resources.Icons.Rotations16;

      SetupTable();

      BindingSource = _rotationTableBindingSource;
      CommondFunctions.BindToCurrentMember(_rotationBindingSource, _rotationTableBindingSource, "RotationCollection");
      CanvasControl.BindingSource = _rotationBindingSource;

      ContextMenuRowBinding cMenu = new ContextMenuRowBinding();
      cMenu.BindingSource = _rotationTableBindingSource;
      uxRotationTables.ContextMenuStrip = cMenu;

      cMenu = new ContextMenuRowBinding();
      cMenu.BindingSource = _rotationBindingSource;
      uxRotations.ContextMenuStrip = cMenu;
      cMenu.BeforeItemInsert += new EventHandler<RowBindingEventArgs>(RotationsMenu_BeforeItemInsert);

      // Attached to the model's table collection, not to a grid; the Dispose override detaches it,
      // so the two lines must change together.
      Controller.Model.DesignModel.RotationTableCollection.BeforeRemoveAt += new EventHandler<BeforeRemoveAtEventArgs>(RotationTableCollection_BeforeRemoveAt);

      Localizate();
    }

    private void SetupTable()
    {
      _colRotation.DefaultCellStyle = CommondFunctions.AngularsCellStyle;
      _colChainage.DefaultCellStyle = CommondFunctions.DistancesCellStyle;
      _colHzOffset.DefaultCellStyle = CommondFunctions.DistancesCellStyle;
      _colVtOffset.DefaultCellStyle = CommondFunctions.DistancesCellStyle;

      _colName.MaxInputLength = 16;

      CommondFunctions.SelectRowWithAnyMouseClick(uxRotationTables, _rotationTableBindingSource);
      CommondFunctions.SelectRowWithAnyMouseClick(uxRotations, _rotationBindingSource);
      CommondFunctions.ParseCellsUnderMono(uxRotations);

      // Duplicate checks cover the table name column with string values and the chainage column
      // with double values, each with its own message.
      _uniqueTableNameValidator = new UniqueElementValidator<string>(uxRotationTables);
      _uniqueTableNameValidator.Cancel = false;
      _uniqueTableNameValidator.ErrorMessage = D2F.Tunnel.MsgElementRepeated;
      _uniqueTableNameValidator.ColumnsCollection.Add(_colName);

      _uniqueRotationChainageValidator = new UniqueElementValidator<double>(uxRotations);
      _uniqueRotationChainageValidator.Cancel = false;
      _uniqueRotationChainageValidator.ErrorMessage = D2F.Tunnel.MsgChRepeated;
      _uniqueRotationChainageValidator.ColumnsCollection.Add(_colChainage);

      // When a name cell changes, CellTableNameModifyHelper_CellModified carries the new name into
      // every layer that still refers to the old one.
      _cellTableNameModifyHelper = new CellModifyHelper(uxRotationTables);
      _cellTableNameModifyHelper.ColumnsCollection.Add(_colName);
      _cellTableNameModifyHelper.CellModified += new EventHandler<CellModifyEventArgs>(CellTableNameModifyHelper_CellModified);
    }

    private void Localizate()
    {
      Text = D2F.Tunnel.RotationsOverview;

      _colName.HeaderText = D2F.Tunnel.Rotations_ColName;
      _colChainage.HeaderText = D2F.Tunnel.Rotations_ColChainage;
      _colRotation.HeaderText = D2F.Tunnel.Rotations_ColRotation;
      _colHzOffset.HeaderText = D2F.Tunnel.Rotations_ColOffsetHz;
      _colVtOffset.HeaderText = D2F.Tunnel.Rotations_ColOffsetVt;


      CommondFunctions.TranslateMenuBindingNavigator(uxRotationTables.ContextMenuStrip);
      CommondFunctions.TranslateMenuBindingNavigator(uxRotations.ContextMenuStrip);

    }

    #region Binding navigators

    private void RotationTableBindingSource_AddingNew(object sender, AddingNewEventArgs e)
    {
      RotationTable newTable = new RotationTable(D2F.Tunnel.DefaultRotationName); /*default name*/
      e.NewObject = newTable;
    }

    /// <summary>
    /// Check if the table is not in a layer
    /// </summary>
    private void RotationTableCollection_BeforeRemoveAt(object sender,
      BeforeRemoveAtEventArgs e)
    {
      // The name is read while e.Index still points at the table; a null or empty name skips the
      // check and leaves the removal event untouched.
      String tableName = Controller.Model.DesignModel.RotationTableCollection[e.Index].Name;
      if (String.IsNullOrEmpty(tableName)) { return; }

      StringBuilder layers = new StringBuilder();
      foreach (Layer layer in Controller.Model.DesignModel.LayerCollection)
      {
        if (tableName == layer.RotationTableName)
        {
          layers.Append(layer.Name);
          layers.Append(", ");
        }
      }

      // For layers A and B the loop builds "A, B, "; the prepended newline and the trimmed
      // trailing ", " leave a newline then "A, B". With no match only the newline is left, at most
      // two characters, so the length test fails and nothing is cancelled.
      layers.Insert(0, Environment.NewLine);
      if (layers.Length > 3)
      {
        layers.Remove(layers.Length - 2, 2);
        String msg = String.Format(D2F.Tunnel.MsgRotationTableInLayers, tableName, layers.ToString());
        MessageBox.Show(msg, D2F.Tunnel.AppName,
          MessageBoxButtons.OK, MessageBoxIcon.Information);
        e.Cancel = true;
      }
    }

    private void _rotationTableBindingSource_ListChanged(object sender, ListChangedEventArgs e)
    {
      BindingSource bS = sender as BindingSource;
      // Only adds, deletes and resets are checked: with zero tables the rotations grid is disabled
      // with its headers hidden, and with one or more it is enabled with headers shown again.
      if ((e.ListChangedType == ListChangedType.ItemAdded) ||
        (e.ListChangedType == ListChangedType.ItemDeleted) || 
        (e.ListChangedType == ListChangedType.Reset))
      {
        if (bS.Count > 0)
        {
          uxRotations.Enabled = true;
          uxRotations.RowHeadersVisible = true;
          uxRotations.ColumnHeadersVisible = true;
        }
        else
        {
          uxRotations.RowHeadersVisible = false;
          uxRotations.ColumnHeadersVisible = false;
          uxRotations.Enabled = false;
        }
      }
    }

    #endregion

    #region BindingSource

    private void RotationBindingSource_AddingNew(object sender, AddingNewEventArgs e)
    {
      BindingSource bS = sender as BindingSource;
      Rotation newRotation = new Rotation();
      // A new rotation goes 10 past the last row's chainage, e.g. 120 gives 130; on an empty list
      // the chainage keeps whatever the new Rotation sets.
      if (bS.List.Count > 0)
      {
        newRotation.Chainage = (bS.List[bS.List.Count - 1] as Rotation).Chainage + 10.0;
      }
      e.NewObject = newRotation;
    }
    /// <summary>
    /// Picks the midpoint between the row before the insert index (0 at the top) and the row at it
    /// (0 past the end): index 1 between 100 and 120 gives 110, and index 0 above 50 gives 25. If
    /// the lower value is not below the upper one, it first drops by 10, so index 0 above 0 gives
    /// -5. An empty list returns without setting e.Item.
    /// </summary>
    private void RotationsMenu_BeforeItemInsert(object sender, RowBindingEventArgs e)
    {
      ContextMenuRowBinding cMenu = sender as ContextMenuRowBinding;
      if (cMenu.BindingSource.List.Count <= 0) { return; }
      Double chainageDown = 0.0;
      Double chainageUp = 0.0;
      if (e.Index > 0)
      {
        chainageDown = (cMenu.BindingSource.List[e.Index - 1] as Rotation).Chainage;
      }

      if (e.Index < cMenu.BindingSource.List.Count)
      {
        chainageUp = (cMenu.BindingSource.List[e.Index] as Rotation).Chainage;
      }

      if (chainageDown >= chainageUp)
      {
        chainageDown -= 10.0;
      }

      Rotation newRotation = new Rotation();
      newRotation.Chainage = chainageDown + (chainageUp - chainageDown) * 0.5;
      e.Item = newRotation;
    }

    #endregion

    private void CellTableNameModifyHelper_CellModified(object sender, CellModifyEventArgs e)
    {
      // Rewrites every layer whose RotationTableName equals the old name, so layer references
      // follow a rename; the comparison is exact and case-sensitive.
      String oldValue = e.OldValue.ToString();
      foreach (Layer layer in Controller.Model.DesignModel.LayerCollection)
      {
        if (layer.RotationTableName == oldValue)
        {
          layer.RotationTableName = e.NewValue.ToString();
        }
      }
    }

    private void uxRotations_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      // Chainage and both offsets go through the distance helper with the model's linear unit
      // factor, and the rotation column through the angle helper with the rotation unit;
      // uxRotations_CellParsing splits the columns the same way.
      if (e.ColumnIndex == _colChainage.Index ||
          e.ColumnIndex == _colHzOffset.Index ||
          e.ColumnIndex == _colVtOffset.Index)
      {
        CommondFunctions.FormatDistanceCell(e, Controller.Model.LinearUnitFactor);
      }
      else if (e.ColumnIndex == _colRotation.Index)
      {
        CommondFunctions.FormatAngularCell(e, Controller.Model.RotationUnit);
      }
    }

    private void uxRotations_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
      if (e.ColumnIndex == _colChainage.Index ||
          e.ColumnIndex == _colHzOffset.Index ||
          e.ColumnIndex == _colVtOffset.Index)
      {
        CommondFunctions.ParseDistanceCell(e, Controller.Model.LinearUnitFactor);
      }
      else if (e.ColumnIndex == _colRotation.Index)
      {
        CommondFunctions.ParseAngleCell(e, Controller.Model.RotationUnit);
      }
    }

    /// <summary>
    /// Using cell end edit event because the necessity of chaining a property value that
    /// should alter the row order before switch cell.
    /// </summary>
    private void uxRotations_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      DataGridView dataGridView = sender as DataGridView;

      // Only chainage edits can reorder rows, and display text that does not parse skips the step.
      // For rows 10, 20, 30 with 10 edited to 25, the sort gives 20, 25, 30 and the position moves
      // to index 1. The row is matched by exact equality with the parsed display text, so if that
      // text does not convert back to the stored chainage, the position stays where the reset left
      // it.
      if (e.ColumnIndex == _colChainage.Index)
      {
        double chainage = double.NaN;
        if (double.TryParse(dataGridView[e.ColumnIndex, e.RowIndex].FormattedValue.ToString(), out chainage))
        {
          // EndEdit commits the value before sorting; the cast needs the list to be a
          // List<Rotation>, ordered by Rotation's own comparison, and ResetBindings(true) redraws
          // the rows afterwards.
          _rotationBindingSource.EndEdit();
          _rotationBindingSource.SuspendBinding();
          (_rotationBindingSource.List as List<Rotation>).Sort();
          _rotationBindingSource.ResumeBinding();
          _rotationBindingSource.ResetBindings(true);
          for (int i = 0; i <= _rotationBindingSource.Count - 1; i++)
          {
            Rotation rot = (Rotation)_rotationBindingSource[i];
            if (rot.Chainage == chainage)
            {
              _rotationBindingSource.Position = i;
              return;
            }
          }
        }
      }
    }



  }


}
