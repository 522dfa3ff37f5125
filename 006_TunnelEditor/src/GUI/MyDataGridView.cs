using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace TunnelEditor.GUI
{
  [DesignerCategory("Code")]
  class MyDataGridView : DataGridView
  {
    /// <summary>
    /// True while the current row was the new-row placeholder when it was entered, so typing in it
    /// makes it a row being added.
    /// </summary>
    private bool _EnteredNewRow;

    public MyDataGridView() { }

    protected override void OnRowEnter(DataGridViewCellEventArgs e)
    {
      _EnteredNewRow = e.RowIndex == NewRowIndex;
      base.OnRowEnter(e);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Escape on the first row of a two-row grid, while that row is being added to an empty
      // list, clears the bound list, which drops that row; a committed row is left to the base.
      if (keyData == Keys.Escape && Rows.Count == 2 && CurrentCell.RowIndex == 0 && _EnteredNewRow)
      {
        IBindingList iBL = DataSource as IBindingList;
        iBL.Clear();
        return true;
      }
      else
        return base.ProcessCmdKey(ref msg, keyData);
    }
  }
}
