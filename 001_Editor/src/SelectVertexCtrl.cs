using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ZENLARIX.LandXml;
using static ZENLARIX.UnitConfig;

namespace Editor
{
  /// <summary>
  /// The station of one editor line with a Go action, and the vertices of the selected vertex's
  /// layer in a list (name, offset, height) where a vertex can be picked or renamed
  /// </summary>
  public class SelectVertexCtrl : UserControl
  {
    #region Nested Types

    public delegate void SelectVertexHandler(object sender, SelectVertexEventArgs e);

    public class SelectVertexEventArgs : EventArgs
    {
      public enum EventRaised
      {
        GoPressed,
        ChangeVertexName
      }

      private EventRaised m_EventType;
      private double m_Chainage;
      private string m_VertexName;

      public EventRaised EventType
      {
        get { return m_EventType; }
      }

      public double Chainage
      {
        get { return m_Chainage; }
      }

      public string VertexName
      {
        get { return m_VertexName; }
      }

      public SelectVertexEventArgs(EventRaised eventType, double chainage, string vertexName)
      {
        m_EventType = eventType;
        m_Chainage = chainage;
        m_VertexName = vertexName;
      }
    }

    #endregion

    #region Class-Level Declarations

    private TextBox m_ChainageBox;
    private Button m_GoButton;
    private ListView m_VertexList;

    private List<CrVertex> m_CrVertexCollection;
    private CrLayer m_CrLayer;
    private CrChainage m_CrChainage;
    private CrVertex m_CrVertex;
    // Set while the list is filled or selected from code, so that no pick is reported.
    private bool m_Updating;

    public event ChangeSelectedVertexHandler SelectedVertexChanged;
    public event SelectVertexHandler SelectVertexEvent;

    #endregion

    #region Public Properties

    /// <summary>
    /// Station text shown in the chainage box
    /// </summary>
    public string Chainage
    {
      get { return m_ChainageBox.Text; }
      set { m_ChainageBox.Text = value; }
    }

    /// <summary>
    /// Vertices listed; null empties the list
    /// </summary>
    public List<CrVertex> CrVertexCollection
    {
      get { return m_CrVertexCollection; }
      set { m_CrVertexCollection = value; }
    }

    #endregion

    public SelectVertexCtrl()
    {
      Label label = new Label();
      label.Text = D2F.Connection.FrmVertexChainage;
      label.AutoSize = true;
      label.Dock = DockStyle.Left;
      label.Padding = new Padding(0, 4, 0, 0);

      m_ChainageBox = new TextBox();
      m_ChainageBox.Dock = DockStyle.Fill;
      m_ChainageBox.KeyDown += new KeyEventHandler(OnChainageKeyDown);

      m_GoButton = new Button();
      m_GoButton.Image = EditorDraw.MakeGlyph(EditorDraw.Glyph.Go);
      m_GoButton.Width = 28;
      m_GoButton.Dock = DockStyle.Right;
      m_GoButton.Click += new EventHandler(OnGoClick);

      Panel top = new Panel();
      top.Height = 24;
      top.Dock = DockStyle.Top;
      top.Controls.Add(m_ChainageBox);
      top.Controls.Add(m_GoButton);
      top.Controls.Add(label);

      m_VertexList = new ListView();
      m_VertexList.Dock = DockStyle.Fill;
      m_VertexList.View = View.Details;
      m_VertexList.FullRowSelect = true;
      m_VertexList.HideSelection = false;
      m_VertexList.MultiSelect = false;
      m_VertexList.LabelEdit = true;
      m_VertexList.Columns.Add(D2F.Connection.FrmVertexName, 90);
      m_VertexList.Columns.Add(D2F.Connection.FrmVertexOffset, 70, HorizontalAlignment.Right);
      m_VertexList.Columns.Add(D2F.Connection.FrmVertexHeight, 70, HorizontalAlignment.Right);
      m_VertexList.SelectedIndexChanged += new EventHandler(OnVertexListSelectedIndexChanged);
      m_VertexList.AfterLabelEdit += new LabelEditEventHandler(OnVertexListAfterLabelEdit);

      Controls.Add(m_VertexList);
      Controls.Add(top);
    }

    #region Public Methods

    /// <summary>
    /// Refills the list from the vertex collection and marks the selected vertex
    /// </summary>
    public void UpdateControls()
    {
      m_Updating = true;
      try
      {
        m_VertexList.BeginUpdate();
        m_VertexList.Items.Clear();
        if (m_CrVertexCollection != null)
        {
          foreach (CrVertex v in m_CrVertexCollection)
          {
            ListViewItem item = new ListViewItem(new string[] {
                v.Name ?? string.Empty,
                DistanceUnit.ToString(v.Offset),
                DistanceUnit.ToString(v.Height) });
            item.Tag = v;
            if (v == m_CrVertex)
            {
              item.Selected = true;
            }
            m_VertexList.Items.Add(item);
          }
        }
        m_VertexList.EndUpdate();
        foreach (ListViewItem item in m_VertexList.SelectedItems)
        {
          item.EnsureVisible();
        }
      }
      finally
      {
        m_Updating = false;
      }
    }

    /// <summary>
    /// Shows the layer of the selected vertex with that vertex marked; an empty selection empties
    /// the list
    /// </summary>
    public void ChangeSelectedVertex(object sender, ChangeSelectedVertexEventArgs e)
    {
      if (e != null && e.CrLayer != null && e.CrLayer.CrVertexCollection == m_CrVertexCollection)
      {
        // Same layer: only the marked vertex moves, so a pick made in the list keeps its items.
        m_CrChainage = e.CrChainage;
        m_CrVertex = e.CrVertex;
        m_Updating = true;
        try
        {
          foreach (ListViewItem item in m_VertexList.Items)
          {
            item.Selected = item.Tag == m_CrVertex;
          }
        }
        finally
        {
          m_Updating = false;
        }
        return;
      }
      if (e != null && e.CrLayer != null)
      {
        m_CrLayer = e.CrLayer;
        m_CrChainage = e.CrChainage;
        m_CrVertex = e.CrVertex;
        m_CrVertexCollection = e.CrLayer.CrVertexCollection;
      }
      else
      {
        m_CrLayer = null;
        m_CrChainage = null;
        m_CrVertex = null;
        m_CrVertexCollection = null;
      }
      UpdateControls();
    }

    #endregion

    #region Event Handlers

    private void OnVertexListSelectedIndexChanged(object sender, EventArgs e)
    {
      if (m_Updating || m_VertexList.SelectedItems.Count == 0 || m_CrLayer == null)
      {
        return;
      }
      m_CrVertex = (CrVertex)m_VertexList.SelectedItems[0].Tag;
      if (SelectedVertexChanged != null)
      {
        SelectedVertexChanged(this, new ChangeSelectedVertexEventArgs(m_CrVertex, m_CrLayer, m_CrChainage));
      }
    }

    private void OnVertexListAfterLabelEdit(object sender, LabelEditEventArgs e)
    {
      // The list keeps the old text: the rename is done by the handler, which refreshes the list.
      e.CancelEdit = true;
      if (e.Label == null || m_CrChainage == null)
      {
        return;
      }
      SelectVertexEventArgs args = new SelectVertexEventArgs(
          SelectVertexEventArgs.EventRaised.ChangeVertexName, m_CrChainage.Chainage, e.Label);
      // Raised once the edit has ended, since the handler may open a dialog.
      BeginInvoke(new MethodInvoker(delegate { RaiseSelectVertexEvent(args); }));
    }

    private void OnGoClick(object sender, EventArgs e)
    {
      double value;
      if (!double.TryParse(m_ChainageBox.Text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out value))
      {
        MessageBox.Show(this, D2F.Common.ErrTtInvalidValue, D2F.Common.ErrError,
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      RaiseSelectVertexEvent(new SelectVertexEventArgs(
          SelectVertexEventArgs.EventRaised.GoPressed, DistanceUnit.ConvertToStd(value), null));
    }

    private void OnChainageKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        e.SuppressKeyPress = true;
        OnGoClick(sender, e);
      }
    }

    private void RaiseSelectVertexEvent(SelectVertexEventArgs args)
    {
      if (SelectVertexEvent != null)
      {
        SelectVertexEvent(this, args);
      }
    }

    #endregion
  } // class SelectVertexCtrl
} // namespace Editor
