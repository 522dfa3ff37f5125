using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace TunnelEditor.GUI
{
  [DesignerCategory("Code")]
  class MyDataGridView : DataGridView
  {
    public MyDataGridView() { }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Escape on the first row of a two-row grid clears the whole bound list, dropping the row
      // being added along with the only data row.
      if (keyData == Keys.Escape && Rows.Count == 2 && CurrentCell.RowIndex == 0)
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
