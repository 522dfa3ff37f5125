/*
 * Modal dialog that shows the stations of an alignment's cross sections in two drop-down lists,
 * with layout and controls built in code. Both lists hold the same items in the same order as the
 * chainage list, so a selected index maps straight back to a CrChainage and its station. The
 * caller reads LowChainage and HighChainage after OK, and either one is NaN when its list has no
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZENLARIX.LandXml;
using static ZENLARIX.UnitConfig;

namespace Editor
{
  /// <summary>
  /// "Vertex Rename" dialog: asks the From and To stations of the alignment's cross sections
  /// over which a vertex is renamed
  /// </summary>
  public class RangeChainages : Form
  {
    #region Class-Level Declarations

    /// <summary>
    /// Indices of both drop-down lists point into this list.
    /// </summary>
    private List<CrChainage> m_Chainages;
    private ComboBox m_FromBox;
    private ComboBox m_ToBox;

    #endregion

    #region Public Properties

    /// <summary>
    /// From station; setting it selects the first station at or after the value
    /// </summary>
    public double LowChainage
    {
      get { return GetChainage(m_FromBox); }
      set { SetChainage(m_FromBox, value); }
    }

    /// <summary>
    /// To station; the last station until set
    /// </summary>
    public double HighChainage
    {
      get { return GetChainage(m_ToBox); }
      set { SetChainage(m_ToBox, value); }
    }

    #endregion

    public RangeChainages(XmlAlignment alignment)
    {
      // Must be set before the AddRow calls below, because AddRow fills each list from it.
      m_Chainages = alignment.CrossSects.ChainageCollection;

      Text = D2F.Connection.FrmSelChVertexRename;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(260, 110);

      m_FromBox = AddRow(D2F.Connection.FrmSelChFrom, 12);
      m_ToBox = AddRow(D2F.Connection.FrmSelChTo, 42);

      Button ok = new Button();
      ok.Text = D2F.Common.BtnOK;
      ok.DialogResult = DialogResult.OK;
      ok.SetBounds(92, 76, 75, 24);
      Button cancel = new Button();
      cancel.Text = D2F.Common.BtnCancel;
      cancel.DialogResult = DialogResult.Cancel;
      cancel.SetBounds(173, 76, 75, 24);
      Controls.Add(ok);
      Controls.Add(cancel);
      AcceptButton = ok;
      CancelButton = cancel;

      // The default covers the whole range, first station to last. With no stations, both lists
      // stay unselected and read back NaN.
      if (m_Chainages.Count > 0)
      {
        m_FromBox.SelectedIndex = 0;
        m_ToBox.SelectedIndex = m_Chainages.Count - 1;
      }
    }

    #region Non-Public Methods

    /// <summary>
    /// Adds a label and a non-editable drop-down at height y, filled with every station formatted
    /// by DistanceUnit, in list order.
    /// </summary>
    private ComboBox AddRow(string text, int y)
    {
      Label label = new Label();
      label.Text = text;
      label.SetBounds(12, y + 3, 70, 20);
      ComboBox box = new ComboBox();
      box.DropDownStyle = ComboBoxStyle.DropDownList;
      box.SetBounds(88, y, 160, 21);
      foreach (CrChainage ch in m_Chainages)
      {
        box.Items.Add(DistanceUnit.ToString(ch.Chainage));
      }
      Controls.Add(label);
      Controls.Add(box);
      return box;
    }

    private double GetChainage(ComboBox box)
    {
      // With no selection there is no station to look up, so NaN is returned instead of indexing
      // with -1.
      return box.SelectedIndex >= 0 ? m_Chainages[box.SelectedIndex].Chainage : double.NaN;
    }

    private void SetChainage(ComboBox box, double chainage)
    {
      for (int i = 0; i < m_Chainages.Count; i++)
      {
        // Picks the first station not below the value. Example: with stations 0, 20 and 40, a
        // value of 25 selects 40. If every station is below the value, the selection is left
        // unchanged.
        if (m_Chainages[i].Chainage >= chainage)
        {
          box.SelectedIndex = i;
          return;
        }
      }
    }

    #endregion
  } // class RangeChainages
} // namespace Editor
