/*
 * Runs the cross-section connection editor as a form built in code: a toolbar, a checked layer
 * list over a plan view, three rows of section view plus vertex list, and a station scroll bar.
 * The constructor builds the controls, lists the layers, hands every view and connection button to
 * one MainCtrl, calls its SetUp, and then moves to the requested station. Toolbar actions call
 * MainCtrl and then refresh the buttons and views. Bulk deletions and renaming first ask for a
 * Yes. Layer check changes reach MainCtrl only after the check has taken effect.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZENLARIX.LandXml;

namespace Editor
{
  /// <summary>
  /// Cross-section connection editor: three consecutive stations, their plan and the layer list,
  /// run by a <see cref="MainCtrl"/>. The edits are made in place in the alignment's cross sections.
  /// </summary>
  public class ConnectionEditorDlg : Form
  {
    #region Class-Level Declarations

    // Interval of the automatic stepping, in milliseconds
    private const int c_PlayInterval = 1000;

    /// <summary>
    /// Assigned only after InitializeComponent; the toolbar delegates read this field when clicked,
    /// so it can still be null while they are being created.
    /// </summary>
    private MainCtrl m_MainCtrl;
    private XmlAlignment m_XmlAlignment;

    private CheckedListBox m_LayersCtrl;
    private DrawXYCtrl m_DrawXYCtrl;
    /// <summary>
    /// Index i of both arrays is one line of the editor: the section view and vertex list placed
    /// side by side in row i.
    /// </summary>
    private DrawXZCtrl[] m_DrawXZCtrls = new DrawXZCtrl[3];
    private SelectVertexCtrl[] m_SelectVertexCtrls = new SelectVertexCtrl[3];
    private HScrollBar m_ChainageScroller;

    private ToolStrip m_ToolStrip;
    private ToolStripButton m_PlayCtrl;
    private ToolStripButton m_ConnectCtrl;
    private ToolStripButton m_DisConnectCtrl;
    private ToolStripButton m_ContinueCtrl;
    private ToolStripButton m_BreakCtrl;
    private ToolStripSplitButton m_ConnectAllCtrl;
    private ToolStripButton m_ShowNamesCtrl;

    #endregion

    /// <summary>
    /// Opens the editor on the alignment's cross sections at the given station
    /// </summary>
    /// <param name="alignment">Alignment with cross sections</param>
    /// <param name="chainage">Station to show first; double.MinValue for the first one</param>
    public ConnectionEditorDlg(XmlAlignment alignment, double chainage)
    {
      m_XmlAlignment = alignment;
      // Must run first: FillLayers adds to the list this creates, and the wiring below passes on
      // the controls it creates.
      InitializeComponent();
      FillLayers();

      m_MainCtrl = new MainCtrl();
      m_MainCtrl.XmlAlignment = alignment;
      m_MainCtrl.DrawXYCtrl = m_DrawXYCtrl;
      for (int i = 0; i < 3; i++)
      {
        m_MainCtrl.DrawXZCtrlCollection.Add(m_DrawXZCtrls[i]);
        m_MainCtrl.SelectVertexCtrlCollection.Add(m_SelectVertexCtrls[i]);
      }
      m_MainCtrl.ChainageScroller = m_ChainageScroller;
      m_MainCtrl.ConnectCtrl = m_ConnectCtrl;
      m_MainCtrl.DisConnectCtrl = m_DisConnectCtrl;
      m_MainCtrl.ContinueCtrl = m_ContinueCtrl;
      m_MainCtrl.BreakCtrl = m_BreakCtrl;
      // Called only after every control and button has been assigned.
      m_MainCtrl.SetUp();

      // double.MinValue selects the first station. Only the other branch calls UpdateControls
      // here.
      if (chainage == double.MinValue)
      {
        m_MainCtrl.ChainageFirst();
      }
      else
      {
        m_MainCtrl.Chainage(chainage);
        m_MainCtrl.UpdateControls();
      }
    }

    #region Layout

    /// <summary>
    /// The main container is added before the scroll bar and toolbar, so WinForms docks it last and
    /// it fills only the space they leave.
    /// </summary>
    private void InitializeComponent()
    {
      Text = D2F.Connection.Frm;
      ClientSize = new Size(1100, 720);
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;

      m_ToolStrip = new ToolStrip();
      m_ToolStrip.GripStyle = ToolStripGripStyle.Hidden;
      AddButton(EditorDraw.Glyph.First, D2F.Connection.TtChFirst, delegate { m_MainCtrl.ChainageFirst(); });
      AddButton(EditorDraw.Glyph.Back, D2F.Connection.TtChBack, delegate { m_MainCtrl.ChainageBack(); });
      m_PlayCtrl = AddButton(EditorDraw.Glyph.Play, D2F.Connection.TtChPlay, OnPlayClick);
      m_PlayCtrl.CheckOnClick = true;
      AddButton(EditorDraw.Glyph.Next, D2F.Connection.TtChNext, delegate { m_MainCtrl.ChainageNext(); });
      AddButton(EditorDraw.Glyph.Last, D2F.Connection.TtChEnd, delegate { m_MainCtrl.ChainageLast(); });
      m_ToolStrip.Items.Add(new ToolStripSeparator());
      m_ConnectCtrl = AddButton(EditorDraw.Glyph.Connect, D2F.Connection.TtConnect,
          delegate { m_MainCtrl.Connect(); AfterConnectionChange(); });
      m_DisConnectCtrl = AddButton(EditorDraw.Glyph.Disconnect, D2F.Connection.TtDisconnect,
          delegate { m_MainCtrl.Disconnect(); AfterConnectionChange(); });
      m_ContinueCtrl = AddButton(EditorDraw.Glyph.Continue, D2F.Connection.TtContinue,
          delegate { m_MainCtrl.Continue(); AfterConnectionChange(); });
      m_BreakCtrl = AddButton(EditorDraw.Glyph.Break, D2F.Connection.TtBreak,
          delegate { m_MainCtrl.Break(); AfterConnectionChange(); });
      m_ToolStrip.Items.Add(new ToolStripSeparator());

      // Connect all runs the checked connection rules, which its drop-down turns on and off.
      m_ConnectAllCtrl = new ToolStripSplitButton();
      m_ConnectAllCtrl.DisplayStyle = ToolStripItemDisplayStyle.Image;
      m_ConnectAllCtrl.Image = EditorDraw.MakeGlyph(EditorDraw.Glyph.ConnectAll);
      m_ConnectAllCtrl.ToolTipText = D2F.Connection.TtAutoConnectAll;
      m_ConnectAllCtrl.ButtonClick += new EventHandler(OnConnectAllClick);
      foreach (MainCtrl.ConnectionRules rule in Enum.GetValues(typeof(MainCtrl.ConnectionRules)))
      {
        ToolStripMenuItem item = new ToolStripMenuItem(rule.ToString());
        item.Tag = rule;
        item.Click += new EventHandler(OnRuleClick);
        m_ConnectAllCtrl.DropDownItems.Add(item);
      }
      m_ConnectAllCtrl.DropDownOpening += new EventHandler(OnRulesOpening);
      m_ToolStrip.Items.Add(m_ConnectAllCtrl);
      AddButton(EditorDraw.Glyph.DisconnectAll, D2F.Connection.TtDisconnectAll, OnDisconnectAllClick);
      m_ToolStrip.Items.Add(new ToolStripSeparator());

      ToolStripDropDownButton rename = new ToolStripDropDownButton();
      rename.DisplayStyle = ToolStripItemDisplayStyle.Image;
      rename.Image = EditorDraw.MakeGlyph(EditorDraw.Glyph.Rename);
      rename.ToolTipText = D2F.Connection.TtAutorename;
      ToolStripMenuItem byName = new ToolStripMenuItem(D2F.Connection.MoByNameMenuItem);
      byName.ToolTipText = D2F.Connection.TtMoByNameMenuItem;
      byName.Click += new EventHandler(OnRenameByNameClick);
      ToolStripMenuItem byRules = new ToolStripMenuItem(D2F.Connection.MoByRulesMenuItem);
      byRules.ToolTipText = D2F.Connection.TtMoByRulesMenuItem;
      byRules.Click += new EventHandler(OnRenameByRulesClick);
      rename.DropDownItems.Add(byName);
      rename.DropDownItems.Add(byRules);
      m_ToolStrip.Items.Add(rename);
      m_ShowNamesCtrl = AddButton(EditorDraw.Glyph.Names, D2F.Connection.TtShowNames, OnShowNamesClick);
      m_ShowNamesCtrl.CheckOnClick = true;

      m_ChainageScroller = new HScrollBar();
      m_ChainageScroller.Dock = DockStyle.Bottom;
      m_ChainageScroller.Scroll += new ScrollEventHandler(OnChainageScroll);

      // Left: the layer list over the plan; right: the three lines of section and vertex list.
      m_LayersCtrl = new CheckedListBox();
      m_LayersCtrl.Dock = DockStyle.Fill;
      m_LayersCtrl.CheckOnClick = true;
      m_LayersCtrl.IntegralHeight = false;
      m_LayersCtrl.ItemCheck += new ItemCheckEventHandler(OnLayerItemCheck);
      m_DrawXYCtrl = new DrawXYCtrl();
      m_DrawXYCtrl.Dock = DockStyle.Fill;

      SplitContainer left = new SplitContainer();
      left.Dock = DockStyle.Fill;
      left.Orientation = Orientation.Horizontal;
      left.Panel1.Controls.Add(m_LayersCtrl);
      left.Panel2.Controls.Add(m_DrawXYCtrl);

      TableLayoutPanel lines = new TableLayoutPanel();
      lines.Dock = DockStyle.Fill;
      lines.ColumnCount = 2;
      lines.RowCount = 3;
      lines.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
      lines.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 250f));
      for (int i = 0; i < 3; i++)
      {
        lines.RowStyles.Add(new RowStyle(SizeType.Percent, 33.3f));
        m_DrawXZCtrls[i] = new DrawXZCtrl();
        m_DrawXZCtrls[i].Dock = DockStyle.Fill;
        m_SelectVertexCtrls[i] = new SelectVertexCtrl();
        m_SelectVertexCtrls[i].Dock = DockStyle.Fill;
        lines.Controls.Add(m_DrawXZCtrls[i], 0, i);
        lines.Controls.Add(m_SelectVertexCtrls[i], 1, i);
      }

      SplitContainer main = new SplitContainer();
      main.Dock = DockStyle.Fill;
      main.Panel1.Controls.Add(left);
      main.Panel2.Controls.Add(lines);

      Controls.Add(main);
      Controls.Add(m_ChainageScroller);
      Controls.Add(m_ToolStrip);

      main.SplitterDistance = 300;
      left.SplitterDistance = 180;
    }

    /// <summary>
    /// Buttons appear in the toolbar in the order of the calls. The button is returned so the
    /// caller can keep it or set CheckOnClick.
    /// </summary>
    private ToolStripButton AddButton(EditorDraw.Glyph glyph, string toolTip, EventHandler click)
    {
      ToolStripButton button = new ToolStripButton();
      button.DisplayStyle = ToolStripItemDisplayStyle.Image;
      button.Image = EditorDraw.MakeGlyph(glyph);
      button.ToolTipText = toolTip;
      button.Click += click;
      m_ToolStrip.Items.Add(button);
      return button;
    }

    /// <summary>
    /// Lists the alignment's cross-section layers, all checked, as the layer list MainCtrl reads
    /// </summary>
    private void FillLayers()
    {
      foreach (string name in m_XmlAlignment.CrossSects.LayerNameCollection)
      {
        m_LayersCtrl.Items.Add(new Layer(name), true);
      }
      Model.Instance.LayersCtrl = m_LayersCtrl;
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// With CheckOnClick, Checked is already toggled when Click fires, so checked means playback
    /// has just been asked for.
    /// </summary>
    private void OnPlayClick(object sender, EventArgs e)
    {
      if (m_PlayCtrl.Checked)
      {
        m_MainCtrl.Play(c_PlayInterval);
      }
      else
      {
        m_MainCtrl.Stop();
      }
    }

    /// <summary>
    /// After connect, disconnect, continue or break the selection stays; the buttons and views are
    /// refreshed
    /// </summary>
    private void AfterConnectionChange()
    {
      m_MainCtrl.UpdateConnectionCtrl();
      RefreshViews();
    }

    private void RefreshViews()
    {
      m_DrawXYCtrl.Invalidate();
      foreach (DrawXZCtrl ctrl in m_DrawXZCtrls)
      {
        ctrl.Invalidate();
      }
    }

    /// <summary>
    /// Runs only the rules currently enabled in MainCtrl, then refreshes every control.
    /// </summary>
    private void OnConnectAllClick(object sender, EventArgs e)
    {
      m_MainCtrl.AutoConnectAll();
      m_MainCtrl.UpdateControls();
    }

    /// <summary>
    /// Rule clicks change only MainCtrl's state, so the check marks are read back from it each time
    /// the menu opens.
    /// </summary>
    private void OnRulesOpening(object sender, EventArgs e)
    {
      foreach (ToolStripMenuItem item in m_ConnectAllCtrl.DropDownItems)
      {
        item.Checked = m_MainCtrl.IsEnableRule((MainCtrl.ConnectionRules)item.Tag);
      }
    }

    private void OnRuleClick(object sender, EventArgs e)
    {
      // Tag holds the rule value set when the menu was built.
      MainCtrl.ConnectionRules rule = (MainCtrl.ConnectionRules)((ToolStripItem)sender).Tag;
      if (m_MainCtrl.IsEnableRule(rule))
      {
        m_MainCtrl.DisableRule(rule);
      }
      else
      {
        m_MainCtrl.EnableRule(rule);
      }
    }

    private void OnDisconnectAllClick(object sender, EventArgs e)
    {
      if (DialogResult.Yes == MessageBox.Show(this, D2F.Connection.MsgConnectionDel, Text,
          MessageBoxButtons.YesNo, MessageBoxIcon.Question))
      {
        m_MainCtrl.DisconnectAll();
        m_MainCtrl.UpdateControls();
      }
    }

    private void OnRenameByNameClick(object sender, EventArgs e)
    {
      if (DialogResult.Yes == MessageBox.Show(this, D2F.Connection.MgsNamesDel, Text,
          MessageBoxButtons.YesNo, MessageBoxIcon.Question))
      {
        m_MainCtrl.Autonaming();
        m_MainCtrl.UpdateControls();
      }
    }

    /// <summary>
    /// The names and connections of the checked layers are cleared and given again by the connection
    /// rules, which name each vertex they connect after the vertex it comes from
    /// </summary>
    private void OnRenameByRulesClick(object sender, EventArgs e)
    {
      if (DialogResult.Yes == MessageBox.Show(this, D2F.Connection.MgsNamesDel, Text,
          MessageBoxButtons.YesNo, MessageBoxIcon.Question))
      {
        // Only checked layers are cleared. Each item's ToString is passed as the layer name.
        foreach (int idx in m_LayersCtrl.CheckedIndices)
        {
          m_XmlAlignment.CrossSects.Helper.DeleteVertexNames(m_LayersCtrl.Items[idx].ToString());
          m_XmlAlignment.CrossSects.Helper.Disconnect(m_LayersCtrl.Items[idx].ToString());
        }
        // The connections cleared above are rebuilt here with the enabled rules.
        m_MainCtrl.AutoConnectAll();
        m_MainCtrl.UpdateControls();
      }
    }

    private void OnShowNamesClick(object sender, EventArgs e)
    {
      foreach (DrawXZCtrl ctrl in m_DrawXZCtrls)
      {
        ctrl.ShowNames = m_ShowNamesCtrl.Checked;
      }
      m_DrawXYCtrl.ShowNames = m_ShowNamesCtrl.Checked;
    }

    private void OnChainageScroll(object sender, ScrollEventArgs e)
    {
      // Skips the current station and any index beyond the station list. For example, with 5
      // stations a NewValue of 5 is ignored.
      if (e.NewValue != m_MainCtrl.ChainageIdx
          && e.NewValue < m_XmlAlignment.CrossSects.ChainageCollection.Count)
      {
        m_MainCtrl.Chainage(m_XmlAlignment.CrossSects.ChainageCollection[e.NewValue].Chainage);
        m_MainCtrl.UpdateControls();
      }
    }

    private void OnLayerItemCheck(object sender, ItemCheckEventArgs e)
    {
      // The checked indices change after this event, so the views are redrawn afterwards.
      if (IsHandleCreated)
      {
        // BeginInvoke needs a window handle. The guard also keeps checks made before the form is
        // shown, while m_MainCtrl may still be null, from building this delegate.
        BeginInvoke(new MethodInvoker(m_MainCtrl.UpdateControls));
      }
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
      // Stepping is stopped when the form closes.
      m_MainCtrl.Stop();
      base.OnFormClosed(e);
    }

    #endregion
  } // class ConnectionEditorDlg
} // namespace Editor
