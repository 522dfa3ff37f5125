using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZENLARIX;
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;
using static ZENLARIX.UnitConfig;

namespace Editor
{
  /// <summary>
  /// Control principal del editor de conexiones
  /// </summary>
  public class MainCtrl
  {
    #region Class-Level Declarations

    // índices de abscissas a dibujar (abscissa 0 a 0+inc, abscissa 0+inc a 0+2inc, abscissa 0+2inc a 0+3inc)
    private int m_ChainageIdx;

    // temporizador para reproducción del projecto
    private Timer m_Timer;

    // línea de control 1
    private DrawXZCtrl m_DrawXZCtrl1;
    private SelectVertexCtrl m_SelectVertexCtrl1;

    // línea de control 2
    private DrawXZCtrl m_DrawXZCtrl2;
    private SelectVertexCtrl m_SelectVertexCtrl2;

    // línea de control 3
    private DrawXZCtrl m_DrawXZCtrl3;
    private SelectVertexCtrl m_SelectVertexCtrl3;

    /// <summary>
    /// Set only by a successful SetUp. While it is false, ChangeSelectedVertex and UpdateControls
    /// return at once, so no control field is used before SetUp has filled it.
    /// </summary>
    private bool m_IsSetUp = false;

    /// <summary>
    /// Toolbar buttons supplied by the caller. UpdateConnectionCtrl enables at most one of Connect
    /// and DisConnect, and UpdateContinueControls enables at most one of Continue and Break.
    /// </summary>
    private ToolStripButton m_ConnectCtrl;
    private ToolStripButton m_DisConnectCtrl;
    private ToolStripButton m_ContinueCtrl;
    private ToolStripButton m_BreakCtrl;
    private DrawXYCtrl m_DrawXYCtrl;
    private ScrollBar m_ChainageScroller;
    private ArrayList m_DrawXZCtrlCollection;
    private ArrayList m_SelectVertexCtrlCollection;
    private XmlAlignment m_XmlAlignment;
    /// <summary>
    /// Back vertex of the selected pair. ChangeSelectedVertex stores clicks from view 1 here, and
    /// clicks from view 2 in some cases. Continue, Break and UpdateContinueControls use this vertex
    /// in preference to m_VertexSelected whenever it is not null.
    /// </summary>
    private ChangeSelectedVertexEventArgs m_VertexSelectedBack;
    /// <summary>
    /// Main vertex of the selected pair, taking clicks from view 3 and, in some cases, from view 2.
    /// Its layer holds the connection collections that Connect, Disconnect and UpdateConnectionCtrl
    /// work on. Null means no vertex has been picked since the last refresh.
    /// </summary>
    private ChangeSelectedVertexEventArgs m_VertexSelected;

    #endregion

    #region Public Properties

    public ToolStripButton ConnectCtrl
    {
      get { return m_ConnectCtrl; }
      set { m_ConnectCtrl = value; }
    }

    public ToolStripButton DisConnectCtrl
    {
      get { return m_DisConnectCtrl; }
      set { m_DisConnectCtrl = value; }
    }

    public ToolStripButton ContinueCtrl
    {
      get { return m_ContinueCtrl; }
      set { m_ContinueCtrl = value; }
    }

    public ToolStripButton BreakCtrl
    {
      get { return m_BreakCtrl; }
      set { m_BreakCtrl = value; }
    }

    public DrawXYCtrl DrawXYCtrl
    {
      get { return m_DrawXYCtrl; }
      set { m_DrawXYCtrl = value; }
    }

    public ScrollBar ChainageScroller
    {
      get { return m_ChainageScroller; }
      set { m_ChainageScroller = value; }
    }

    /// <summary>
    /// Returns the list itself; callers add the three cross-section views to it before calling
    /// SetUp.
    /// </summary>
    public ArrayList DrawXZCtrlCollection
    {
      get { return m_DrawXZCtrlCollection; }
    }

    public ArrayList SelectVertexCtrlCollection
    {
      get { return m_SelectVertexCtrlCollection; }
    }

    /// <summary>
    /// Write-only. It must be assigned before SetUp; the rule methods, the batch methods, Continue
    /// and Break use it without a null check.
    /// </summary>
    public XmlAlignment XmlAlignment
    {
      set { m_XmlAlignment = value; }
    }

    /// <summary>
    /// Index of the station shown in view 1. The scroller's range, and the range the navigation
    /// methods allow, is 0 to Count - 2.
    /// </summary>
    public int ChainageIdx
    {
      get { return m_ChainageIdx; }
    }

    #endregion

    #region Non-Public Methods

    /// <summary>
    /// Constructor por defecto del main controller
    /// </summary>
    public MainCtrl()
    {
      // The capacity of 3 only presizes the lists. They start empty, and SetUp fails until the
      // caller adds three controls to each.
      m_DrawXZCtrlCollection = new ArrayList(3);
      m_SelectVertexCtrlCollection = new ArrayList(3);
    }

    /// <summary>
    /// Returns true when at least one layer checked in Model.Instance.LayersCtrl exists, by name,
    /// in the station at chainageIdx. An index at or past the end gives false, and so does an empty
    /// checked list. ChainageNext, ChainageBack and UpdateControls use this to skip stations that
    /// would draw nothing.
    /// </summary>
    private bool HasDataSelectedLayersIn(int chainageIdx)
    {
      if (chainageIdx >= m_XmlAlignment.CrossSects.ChainageCollection.Count)
      {
        return false;
      }

      Layer visibleLayer;
      CrLayer checkLayer;

      CrChainage chainage =
          m_XmlAlignment.CrossSects.ChainageCollection[chainageIdx];
      bool hasDataInLayer = false;
      foreach (int idx in Model.Instance.LayersCtrl.CheckedIndices)
      {
        visibleLayer = (Layer)Model.Instance.LayersCtrl.Items[idx];
        checkLayer = chainage.GetLayer(visibleLayer.Name);

        if (checkLayer != null)
        {
          hasDataInLayer = true;
          break;
        }
      }

      return hasDataInLayer;
    }

    /// <summary>
    /// Avanza el índice de cadenamiento
    /// </summary>
    /// <returns>Devuelve true si el índice de cadenamiento pudo avanzar y
    /// false en caso contrario</returns>
    public bool ChainageNext()
    {
      if (m_XmlAlignment == null)
      {
        return false;
      }

      // Start indices stop at Count - 2, so at least one station always follows the one in view 1.
      // With Count 6 and the index at 1, the loop moves to 2; if station 2 has no data it moves on
      // to 3, then to 4, and stops at 4. At or past Count - 2, or with fewer than two stations,
      // nothing moves and the method returns false.
      if (m_ChainageIdx < m_XmlAlignment.CrossSects.ChainageCollection.Count - 2)
      {
        do
        {
          m_ChainageIdx++;
        }
        // Skips stations without data in any checked layer, but stops at the last valid start index
        // even if it has none, so the loop always ends.
        while (m_ChainageIdx < m_XmlAlignment.CrossSects.ChainageCollection.Count - 2
            && false == HasDataSelectedLayersIn(m_ChainageIdx));

        // UpdateControls runs only when the index actually moved, and it also clears the current
        // vertex pair.
        UpdateControls();
        return true;
      }

      return false;
    }

    /// <summary>
    /// Retrocede el índice de cadenamiento
    /// </summary>
    /// <returns>Devuelve true si el índice de cadenamiento pudo retroceder y
    /// false en caso contrario</returns>
    public bool ChainageBack()
    {
      if (m_XmlAlignment == null)
      {
        return false;
      }

      // Mirrors ChainageNext downward. From index 3, stations 2 and 1 are skipped while they lack
      // data in a checked layer, and the loop always stops at 0.
      if (m_ChainageIdx > 0)
      {
        do
        {
          m_ChainageIdx--;
        }
        while (m_ChainageIdx > 0
            && false == HasDataSelectedLayersIn(m_ChainageIdx));

        UpdateControls();
        return true;
      }

      return false;
    }

    /// <summary>
    /// Posiciona el índice de cadenamiento en la última abscisa
    /// </summary>
    public void ChainageLast()
    {
      if (m_XmlAlignment == null)
      {
        return;
      }

      // Puts the last two stations in views 1 and 2 without checking them for data. With a single
      // station the index becomes -1, and UpdateControls then finds no station for view 1.
      m_ChainageIdx = m_XmlAlignment.CrossSects.ChainageCollection.Count - 2;
      UpdateControls();
    }

    /// <summary>
    /// Posiciona el índice de cadenamiento en la primera abscisa
    /// </summary>
    public void ChainageFirst()
    {
      if (m_XmlAlignment == null)
      {
        return;
      }

      // Station 0 is shown even when it has no data in a checked layer.
      m_ChainageIdx = 0;
      UpdateControls();
    }

    /// <summary>
    /// Posiciona el índice de cadenamiento en la abscisa solicitada
    /// </summary>
    /// <returns>Devuelve true si se alcanzó la abscisa y false en caso
    /// contrario</returns>
    public bool Chainage(double sta)
    {
      if (m_XmlAlignment == null)
      {
        return false;
      }

      List<CrChainage> chainageCollection =
          m_XmlAlignment.CrossSects.ChainageCollection;
      // Finds the first station, in collection order, whose chainage is at least sta. The last
      // station is never checked, because a start index must leave one station after it. With
      // stations 0, 20, 40 and 60, sta 25 gives index 2; sta 50 matches nothing, so the method
      // returns false and the index stays where it was. Nothing is refreshed here;
      // SelectVertexEventRaised does that afterwards.
      for (int i = 0; i < chainageCollection.Count - 1; i++)
      {
        if (chainageCollection[i].Chainage >= sta)
        {
          m_ChainageIdx = i;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Reproducción automática
    /// </summary>
    /// <param name="presentationTime">Tiempo de cada presentación 
    /// en milisegundos</param>
    public void Play(int presentationTime)
    {
      if (m_XmlAlignment == null)
      {
        return;
      }

      // Each call creates a new Windows Forms Timer, whose ticks run OnTimedEvent on the UI
      // thread. Interval must be at least 1 ms, or the Timer throws.
      m_Timer = new Timer();
      m_Timer.Interval = presentationTime;
      m_Timer.Tick += new EventHandler(OnTimedEvent);
      m_Timer.Start();
    }

    /// <summary>
    /// Indica que se detenga la reproducción automática
    /// </summary>
    public void Stop()
    {
      // Stops only the timer from the latest Play, and does nothing if Play has never run.
      if (m_Timer != null)
      {
        m_Timer.Stop();
      }
    }

    public void Save()
    {
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Reproducción al haber transcurrido el tiempo especificado
    /// </summary>
    public void OnTimedEvent(object source, EventArgs e)
    {
      // Each tick advances one step. Once ChainageNext can no longer move, or no alignment is set,
      // the timer stops itself.
      if (!ChainageNext())
      {
        m_Timer.Stop();
      }
    }

    public void Connect()
    {
      // The link is stored in the connections of m_VertexSelected's layer. Both fields must be
      // non-null here. The Connect button is enabled only when UpdateConnectionCtrl found both
      // vertices set, distinct, in layers of the same name and not yet linked.
      m_VertexSelected.CrLayer.CrConnections.Connect(
          m_VertexSelected.CrVertex,
          m_VertexSelectedBack.CrVertex);
    }

    public void Disconnect()
    {
      // Removes the link from the same collection Connect writes to. The DisConnect button is
      // enabled only when UpdateConnectionCtrl found an interpolate or link connection between the
      // pair.
      m_VertexSelected.CrLayer.CrConnections.Disconnect(
          m_VertexSelected.CrVertex,
          m_VertexSelectedBack.CrVertex);
    }

    public void Continue()
    {
      ChangeSelectedVertexEventArgs choosenOne = null;

      // Picks m_VertexSelectedBack when it is set, otherwise m_VertexSelected, the same choice
      // UpdateContinueControls makes for the button state. At least one of them must be set; when
      // neither is, both buttons are disabled.
      if (m_VertexSelected != null)
      {
        choosenOne = m_VertexSelected;
      }
      if (m_VertexSelectedBack != null)
      {
        choosenOne = m_VertexSelectedBack;
      }

      // The continuation is recorded at the station after the chosen vertex's station, in the
      // layer of the same name there. If there is no later station, no such layer or no
      // connections object, nothing happens.
      CrChainage chainageNext = m_XmlAlignment.CrossSects.GetChainageNext(
          choosenOne.CrChainage.Chainage);
      if (chainageNext != null)
      {
        CrLayer layerCheck = chainageNext.GetLayer(choosenOne.CrLayer.Name);
        if (layerCheck != null && layerCheck.CrConnections != null)
        {
          layerCheck.CrConnections.Continue(choosenOne.CrVertex);
        }
      }
    }

    public void Break()
    {
      ChangeSelectedVertexEventArgs choosenOne = null;

      if (m_VertexSelected != null)
      {
        choosenOne = m_VertexSelected;
      }
      if (m_VertexSelectedBack != null)
      {
        choosenOne = m_VertexSelectedBack;
      }

      // Uses the same lookup as Continue. Break is enabled only when UpdateContinueControls found
      // a continuation from the chosen vertex in that layer's ContinueCollection.
      CrChainage chainageNext = m_XmlAlignment.CrossSects.GetChainageNext(
          choosenOne.CrChainage.Chainage);
      if (chainageNext != null)
      {
        CrLayer layerCheck = chainageNext.GetLayer(choosenOne.CrLayer.Name);
        if (layerCheck != null && layerCheck.CrConnections != null)
        {
          layerCheck.CrConnections.Break(choosenOne.CrVertex);
        }
      }
    }

    public void AutoConnectAll()
    {
      // Runs the helper's automatic connection once for each layer checked in the layer list. The
      // views are not refreshed here.
      foreach (Layer layer in VisibleLayers())
      {
        m_XmlAlignment.CrossSects.Helper.AutoConnect(layer.Name);
      }
    }

    public void DisconnectAll()
    {
      foreach (Layer layer in VisibleLayers())
      {
        // Only checked layers are passed to the helper; connections in unchecked layers are left
        // alone.
        m_XmlAlignment.CrossSects.Helper.Disconnect(layer.Name);
      }
    }

    public void Autonaming()
    {
      foreach (Layer layer in VisibleLayers())
      {
        // Because a layer's names are deleted before VertexNaming runs, naming always starts from
        // a layer with no vertex names.
        m_XmlAlignment.CrossSects.Helper.DeleteVertexNames(layer.Name);
        m_XmlAlignment.CrossSects.Helper.VertexNaming(layer.Name);
      }
    }

    /// <summary>
    /// Recorre las capas visibles y las devuelve una a una
    /// </summary>
    private IEnumerable<Layer> VisibleLayers()
    {
      // Lazy iterator: CheckedIndices is read while the caller enumerates, so the checked state at
      // that moment is what counts.
      foreach (int i in Model.Instance.LayersCtrl.CheckedIndices)
      {
        Layer visibleLayer = (Layer)Model.Instance.LayersCtrl.Items[i];
        yield return visibleLayer;
      }
    }

    #region Connection Rule Controls

    /// <summary>
    /// Numbering starts at 1. GetRuleType and EnableRule map each member to one VertexLinker
    /// subclass; any other value maps to nothing.
    /// </summary>
    public enum ConnectionRules
    {
      ByOffset = 1,
      ByEnds = 2,
      ByProximity = 3,
      ByName = 4,
      ContinueUnconnected = 5
    }

    private Type GetRuleType(ConnectionRules rule)
    {
      switch (rule)
      {
        case ConnectionRules.ByName: return typeof(NameVertexLinker);
        case ConnectionRules.ByOffset: return typeof(OffsetVertexLinker);
        case ConnectionRules.ByEnds: return typeof(EndVertexLinker);
        case ConnectionRules.ByProximity: return typeof(ProximityVertexLinker);
        case ConnectionRules.ContinueUnconnected: return typeof(ContinueUnconnectedLinker);
        default: return null;
      }
    }

    public void EnableRule(ConnectionRules rule)
    {
      Type ruleType = GetRuleType(rule);

      // Rules are matched by exact runtime type, so this method adds at most one linker of each
      // type, and enabling a rule that is already on changes nothing. An undefined enum value has
      // a null type, matches nothing and creates nothing.
      foreach (VertexLinker vl in m_XmlAlignment.CrossSects.Helper.AutoConnectRules)
      {
        if (vl.GetType() == ruleType) return;
      }

      VertexLinker newRule = null;

      switch (rule)
      {
        case ConnectionRules.ByName:
          newRule = new NameVertexLinker();
          break;

        case ConnectionRules.ByOffset:
          newRule = new OffsetVertexLinker();
          break;

        case ConnectionRules.ByEnds:
          newRule = new EndVertexLinker();
          break;

        case ConnectionRules.ByProximity:
          newRule = new ProximityVertexLinker();
          break;

        case ConnectionRules.ContinueUnconnected:
          newRule = new ContinueUnconnectedLinker();
          break;
      }

      if (newRule != null)
      {
        // New rules are appended, so the list keeps the order in which the rules were enabled.
        m_XmlAlignment.CrossSects.Helper.AutoConnectRules.Add(newRule);
      }
    }

    public void DisableRule(ConnectionRules rule)
    {
      Type ruleType = GetRuleType(rule);

      // Only the first linker of the exact type is removed, which is enough because EnableRule
      // adds at most one. The break also ends the foreach right after the collection changes.
      foreach (VertexLinker vl in m_XmlAlignment.CrossSects.Helper.AutoConnectRules)
      {
        if (vl.GetType() == ruleType)
        {
          m_XmlAlignment.CrossSects.Helper.AutoConnectRules.Remove(vl);
          break;
        }
      }
    }

    public void DisableRules()
    {
      // Removes every rule, of any type.
      m_XmlAlignment.CrossSects.Helper.AutoConnectRules.Clear();
    }

    public bool IsEnableRule(ConnectionRules rule)
    {
      Type ruleType = GetRuleType(rule);

      // Returns true only for an exact type match; an instance of a subclass does not count.
      foreach (VertexLinker vl in m_XmlAlignment.CrossSects.Helper.AutoConnectRules)
      {
        if (vl.GetType() == ruleType) return true;
      }

      return false;
    }

    #endregion Connection Rules

    /// <summary>
    /// Keeps the selected pair in step with clicks in the three cross-section views. The branches
    /// place m_VertexSelectedBack in a lower-numbered view than m_VertexSelected, and each branch
    /// pushes its result to all three lines through ChangeVertexSelectedInAllControl. SetUp
    /// subscribes this handler only to the DrawXZCtrl events, so picks made in the vertex boxes or
    /// the plan view do not change the pair.
    /// </summary>
    public void ChangeSelectedVertex(object sender, ChangeSelectedVertexEventArgs e)
    {
      if (!m_IsSetUp)
      {
        return;
      }

      // An empty argument object; passing it to a line clears that line's selection.
      ChangeSelectedVertexEventArgs e_remp = new ChangeSelectedVertexEventArgs(); ;

      // First pick after UpdateControls cleared the pair. Both fields then point to the same
      // object, which UpdateConnectionCtrl treats as no pair, so only the Continue and Break
      // buttons are refreshed.
      if (m_VertexSelected == null)
      {
        m_VertexSelected = e;
        m_VertexSelectedBack = e;

        UpdateContinueControls();
        return;
      }
      else
      {
        // A sender that is not a DrawXZCtrl changes nothing; only the button refresh at the end
        // runs.
        DrawXZCtrl senderCtrl = sender as DrawXZCtrl;

        if (senderCtrl != null)
        {
          if (senderCtrl == m_DrawXZCtrl1)
          {
            // Click in view 1. When views 2 and 3 both hold a selection, the old
            // m_VertexSelectedBack becomes m_VertexSelected and is shown in view 2, so the new
            // pair spans views 1 and 2. View 3 is cleared in every case.
            if (m_DrawXZCtrl2.VertexSelected.CrVertex != null
                && m_DrawXZCtrl3.VertexSelected.CrVertex != null)
            {
              // hay algo en ambos costados
              m_VertexSelected = m_VertexSelectedBack;
              ChangeVertexSelectedInAllControl(2, m_VertexSelected);
            }

            m_VertexSelectedBack = e;
            ChangeVertexSelectedInAllControl(1, m_VertexSelectedBack);
            ChangeVertexSelectedInAllControl(3, e_remp);
          }
          else if (senderCtrl == m_DrawXZCtrl3)
          {
            // Click in view 3, the mirror case. With views 1 and 2 both selected, the old
            // m_VertexSelected becomes m_VertexSelectedBack in view 2. With only view 1 selected,
            // the back vertex is dropped and view 2 cleared, so Connect stays disabled until view
            // 2 gets a pick.
            if (m_DrawXZCtrl2.VertexSelected.CrVertex != null
                && m_DrawXZCtrl1.VertexSelected.CrVertex != null)
            {
              // hay algo en ambos costados
              m_VertexSelectedBack = m_VertexSelected;
              ChangeVertexSelectedInAllControl(2, m_VertexSelectedBack);
            }
            // solo a una izquierda
            else if (m_DrawXZCtrl1.VertexSelected.CrVertex != null)
            {
              m_VertexSelectedBack = null;
              ChangeVertexSelectedInAllControl(2, e_remp);
            }

            m_VertexSelected = e;
            ChangeVertexSelectedInAllControl(1, e_remp);
            ChangeVertexSelectedInAllControl(3, m_VertexSelected);
          }
          else
          {
            // si hay solo algo en uno de los laterales
            if (m_DrawXZCtrl1.VertexSelected.CrVertex != null)
            {
              m_VertexSelected = e;
              ChangeVertexSelectedInAllControl(1, m_VertexSelectedBack);
              ChangeVertexSelectedInAllControl(2, m_VertexSelected);
              ChangeVertexSelectedInAllControl(3, e_remp);
            }
            else if (m_DrawXZCtrl3.VertexSelected.CrVertex != null)
            {
              m_VertexSelectedBack = e;
              ChangeVertexSelectedInAllControl(1, e_remp);
              ChangeVertexSelectedInAllControl(2, m_VertexSelectedBack);
              ChangeVertexSelectedInAllControl(3, m_VertexSelected);
            }

            // si no hay nada en los dos laterales
            else
            {
              // With nothing selected on either side, the click becomes m_VertexSelected, shown
              // alone in view 2. m_VertexSelectedBack keeps its value, and both side views are
              // cleared.
              m_VertexSelected = e;
              ChangeVertexSelectedInAllControl(1, e_remp);
              ChangeVertexSelectedInAllControl(2, m_VertexSelected);
              ChangeVertexSelectedInAllControl(3, e_remp);
            }
          }
        }
      }
      // Recomputes all four toolbar buttons from the new pair.
      UpdateConnectionCtrl();
    }

    public void SelectVertexEventRaised(
      object sender, SelectVertexCtrl.SelectVertexEventArgs e)
    {
      switch (e.EventType)
      {
        // Go in box 1, 2 or 3 moves the window so that the entered station falls in that view: the
        // found index is reduced by 0, 1 or 2. From box 3, a station at index 5 gives a start of
        // 3. The reduction is skipped when the index is too small, so index 1 from box 3 stays 1.
        // Views 2 and 3 show the next stations that have data, so the entered station lands there
        // only if the stations before it in the window have data.
        case SelectVertexCtrl.SelectVertexEventArgs.EventRaised.GoPressed:
          {
            if (sender == m_SelectVertexCtrl1)
            {
              Chainage(e.Chainage);
            }
            else if (sender == m_SelectVertexCtrl2)
            {
              Chainage(e.Chainage);

              if (m_ChainageIdx >= 1)
              {
                m_ChainageIdx--;
              }
            }
            else if (sender == m_SelectVertexCtrl3)
            {
              Chainage(e.Chainage);

              if (m_ChainageIdx >= 2)
              {
                m_ChainageIdx -= 2;
              }
            }
            break;
          }
        case SelectVertexCtrl.SelectVertexEventArgs.EventRaised.ChangeVertexName:
          {
            if (m_VertexSelected != null)
            {
              // Asks for a station range whose low end starts at the selected vertex's station. It
              // then passes the layer, the station, the range, the vertex's current name and
              // e.VertexName to RenameVertex, and shows the count that call returns.
              RangeChainages rangeForm = new RangeChainages(m_XmlAlignment);
              rangeForm.LowChainage = m_VertexSelected.CrChainage.Chainage;
              if (DialogResult.OK == rangeForm.ShowDialog())
              {
                double lowChainage = rangeForm.LowChainage;
                double highChainage = rangeForm.HighChainage;

                int count = m_XmlAlignment.CrossSects.RenameVertex(
                    m_VertexSelected.CrLayer.Name,
                    m_VertexSelected.CrChainage.Chainage,
                    lowChainage,
                    highChainage,
                    m_VertexSelected.CrVertex.Name,
                    e.VertexName);
                MessageBox.Show(D2F.Connection.MsgVertexRenamedFormat(count));
              }
            }
            break;
          }
      }
      // Runs for every event type, so the views are rebuilt and the selected pair is cleared,
      // including after a rename.
      UpdateControls();
    }

    #endregion

    #region Private Members

    private void ChangeVertexSelectedInAllControl(
      int lineCtrl, ChangeSelectedVertexEventArgs e)
    {
      // Lines are numbered 1 to 3, as the views are. Each case updates the plan view's slot
      // together with that line's cross-section view and vertex box; any other number does
      // nothing.
      switch (lineCtrl)
      {
        case 1:
          {
            m_DrawXYCtrl.ChangeSelectedVertex1(this, e);
            m_DrawXZCtrl1.ChangeSelectedVertex(this, e);
            m_SelectVertexCtrl1.ChangeSelectedVertex(this, e);
            break;
          }
        case 2:
          {
            m_DrawXYCtrl.ChangeSelectedVertex2(this, e);
            m_DrawXZCtrl2.ChangeSelectedVertex(this, e);
            m_SelectVertexCtrl2.ChangeSelectedVertex(this, e);
            break;
          }
        case 3:
          {
            m_DrawXYCtrl.ChangeSelectedVertex3(this, e);
            m_DrawXZCtrl3.ChangeSelectedVertex(this, e);
            m_SelectVertexCtrl3.ChangeSelectedVertex(this, e);
            break;
          }
      }
    }

    private void UpdateContinueControls()
    {
      // Same choice as Continue and Break: the back vertex wins when it is set.
      ChangeSelectedVertexEventArgs choosenOne = null;

      if (m_VertexSelected != null)
      {
        choosenOne = m_VertexSelected;
      }
      if (m_VertexSelectedBack != null)
      {
        choosenOne = m_VertexSelectedBack;
      }

      // With no selection both buttons are disabled, which keeps Continue and Break from running
      // without a chosen vertex.
      if (choosenOne == null)
      {
        m_ContinueCtrl.Enabled = false;
        m_BreakCtrl.Enabled = false;
        return;
      }

      bool isContinue = false;

      // The buttons reflect whether the next station's layer of the same name already has a
      // continuation whose CrVertexBack is this exact vertex object. If it does, only Break is
      // enabled; otherwise only Continue is, including when there is no next station or no such
      // layer.
      CrChainage chainageNext = m_XmlAlignment.CrossSects.GetChainageNext(
          choosenOne.CrChainage.Chainage);
      if (chainageNext != null)
      {
        CrLayer layerCheck = chainageNext.GetLayer(choosenOne.CrLayer.Name);
        if (layerCheck != null && layerCheck.CrConnections != null
            && layerCheck.CrConnections.ContinueCollection != null)
        {
          foreach (CrVertexConnection c in layerCheck.CrConnections.ContinueCollection)
          {
            if (c.CrVertexBack == choosenOne.CrVertex)
            {
              isContinue = true;
              break;
            }
          }
        }
      }
      if (isContinue)
      {
        m_ContinueCtrl.Enabled = false;
        m_BreakCtrl.Enabled = true;
      }
      else
      {
        m_ContinueCtrl.Enabled = true;
        m_BreakCtrl.Enabled = false;
      }
    }

    /// <summary>
    /// Actualiza los controles de conexion
    /// </summary>
    public void UpdateConnectionCtrl()
    {
      UpdateContinueControls();

      bool connectionEnable = false;

      // A pair needs both fields set, both holding vertices, and two distinct argument objects.
      // After a first pick both fields hold the same object, so the buttons stay disabled.
      if (m_VertexSelected != null && m_VertexSelected.CrVertex != null
          && m_VertexSelectedBack != null && m_VertexSelectedBack.CrVertex != null
          && m_VertexSelectedBack != m_VertexSelected)
      {
        connectionEnable = true;
      }

      if (!connectionEnable)
      {
        m_ConnectCtrl.Enabled = false;
        m_DisConnectCtrl.Enabled = false;
      }
      else
      {
        // Vertices in layers with different names cannot be linked, so both buttons are disabled.
        // Otherwise the pair is looked up in the interpolate and link collections of
        // m_VertexSelected's layer: a non-negative index in either enables DisConnect, and no
        // match enables Connect.
        if (m_VertexSelectedBack.CrLayer.Name == m_VertexSelected.CrLayer.Name)
        {
          int indexInterpolate = CrConnections.SearchConnection(
              m_VertexSelected.CrVertex,
              m_VertexSelectedBack.CrVertex,
              m_VertexSelected.CrLayer.CrConnections.InterpolateCollection);
          int indexLink = CrConnections.SearchConnection(
              m_VertexSelected.CrVertex,
              m_VertexSelectedBack.CrVertex,
              m_VertexSelected.CrLayer.CrConnections.LinkCollection);

          if (indexInterpolate >= 0 || indexLink >= 0)
          {
            m_ConnectCtrl.Enabled = false;
            m_DisConnectCtrl.Enabled = true;
          }
          else
          {
            m_ConnectCtrl.Enabled = true;
            m_DisConnectCtrl.Enabled = false;
          }
        }
        else
        {
          m_ConnectCtrl.Enabled = false;
          m_DisConnectCtrl.Enabled = false;
        }
      }
    }

    /// <summary>
    /// Inicializa las variables locales
    /// </summary>
    public bool SetUp()
    {
      // Needs the alignment and the plan view assigned and three controls in each collection;
      // otherwise m_IsSetUp is cleared and nothing is wired. The scroller is used further down
      // without a check, so it must be assigned as well.
      if (m_XmlAlignment == null || m_DrawXYCtrl == null
          || m_DrawXZCtrlCollection.Count < 3
          || m_SelectVertexCtrlCollection.Count < 3)
      {
        m_IsSetUp = false;
        return false;
      }

      // Entries must be of these types, because as yields null for anything else.
      m_DrawXZCtrl1 = m_DrawXZCtrlCollection[0] as DrawXZCtrl;
      m_DrawXZCtrl2 = m_DrawXZCtrlCollection[1] as DrawXZCtrl;
      m_DrawXZCtrl3 = m_DrawXZCtrlCollection[2] as DrawXZCtrl;
      m_SelectVertexCtrl1 = m_SelectVertexCtrlCollection[0] as SelectVertexCtrl;
      m_SelectVertexCtrl2 = m_SelectVertexCtrlCollection[1] as SelectVertexCtrl;
      m_SelectVertexCtrl3 = m_SelectVertexCtrlCollection[2] as SelectVertexCtrl;

      #region DrawCtrl1

      // Línea 1
      m_DrawXZCtrl1.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_SelectVertexCtrl1.ChangeSelectedVertex);
      // Within each line the three controls forward selection changes to one another. The
      // cross-section view notifies the vertex box, the plan view's slot and ChangeSelectedVertex;
      // the vertex box notifies the view, the plan slot and SelectVertexEventRaised; the plan slot
      // notifies the view and the box. Each += adds a further subscription, so every successful
      // SetUp call subscribes again.
      m_DrawXZCtrl1.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXYCtrl.ChangeSelectedVertex1);
      m_DrawXZCtrl1.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          this.ChangeSelectedVertex); ;

      // SelectCtrl1
      m_SelectVertexCtrl1.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXZCtrl1.ChangeSelectedVertex);
      m_SelectVertexCtrl1.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXYCtrl.ChangeSelectedVertex1);
      m_SelectVertexCtrl1.SelectVertexEvent +=
        new SelectVertexCtrl.SelectVertexHandler(
          this.SelectVertexEventRaised);

      // DrawXY
      m_DrawXYCtrl.SelectedVertexChanged1 +=
          new ChangeSelectedVertexHandler(
          m_DrawXZCtrl1.ChangeSelectedVertex);
      m_DrawXYCtrl.SelectedVertexChanged1 +=
          new ChangeSelectedVertexHandler(
          m_SelectVertexCtrl1.ChangeSelectedVertex);
      #endregion DrawCtrl1
      #region DrawCtrl2

      // Línea 2
      m_DrawXZCtrl2.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_SelectVertexCtrl2.ChangeSelectedVertex);
      m_DrawXZCtrl2.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXYCtrl.ChangeSelectedVertex2);
      m_DrawXZCtrl2.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          this.ChangeSelectedVertex);

      // SelectCtrl2
      m_SelectVertexCtrl2.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXZCtrl2.ChangeSelectedVertex);
      m_SelectVertexCtrl2.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXYCtrl.ChangeSelectedVertex2);
      m_SelectVertexCtrl2.SelectVertexEvent +=
          new SelectVertexCtrl.SelectVertexHandler(
          this.SelectVertexEventRaised);

      // DrawXY
      m_DrawXYCtrl.SelectedVertexChanged2 +=
          new ChangeSelectedVertexHandler(
          m_DrawXZCtrl2.ChangeSelectedVertex);
      m_DrawXYCtrl.SelectedVertexChanged2 +=
          new ChangeSelectedVertexHandler(
          m_SelectVertexCtrl2.ChangeSelectedVertex);
      #endregion DrawCtrl2
      #region DrawCtrl3

      // Línea 3
      m_DrawXZCtrl3.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_SelectVertexCtrl3.ChangeSelectedVertex);
      m_DrawXZCtrl3.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXYCtrl.ChangeSelectedVertex3);
      m_DrawXZCtrl3.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          this.ChangeSelectedVertex);

      // SelectCtrl3
      m_SelectVertexCtrl3.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXZCtrl3.ChangeSelectedVertex);
      m_SelectVertexCtrl3.SelectedVertexChanged +=
          new ChangeSelectedVertexHandler(
          m_DrawXYCtrl.ChangeSelectedVertex3);
      m_SelectVertexCtrl3.SelectVertexEvent +=
          new SelectVertexCtrl.SelectVertexHandler(
          this.SelectVertexEventRaised);

      // DrawXY
      m_DrawXYCtrl.SelectedVertexChanged3 +=
          new ChangeSelectedVertexHandler(
          m_DrawXZCtrl3.ChangeSelectedVertex);
      m_DrawXYCtrl.SelectedVertexChanged3 +=
          new ChangeSelectedVertexHandler(
          m_SelectVertexCtrl3.ChangeSelectedVertex);
      #endregion DrawCtrl3

      // The range 0 to Count - 2 matches the start indices the navigation methods allow, and
      // LargeChange equals the three views.
      m_ChainageScroller.SmallChange = 1;
      m_ChainageScroller.LargeChange = 3;
      m_ChainageScroller.Minimum = 0;
      m_ChainageScroller.Maximum = m_XmlAlignment.CrossSects.ChainageCollection.Count - 2;

      m_IsSetUp = true;

      return true;
    }

    /// <summary>
    /// Actualiza controles
    /// </summary>
    public void UpdateControls()
    {
      if (!m_IsSetUp)
      {
        return;
      }

      // Every refresh clears the selection on all three lines and drops the pair, so all four
      // buttons end up disabled.
      ChangeVertexSelectedInAllControl(
          1, new ChangeSelectedVertexEventArgs());
      ChangeVertexSelectedInAllControl(
          2, new ChangeSelectedVertexEventArgs());
      ChangeVertexSelectedInAllControl(
          3, new ChangeSelectedVertexEventArgs());

      m_VertexSelected = null;
      m_VertexSelectedBack = null;

      UpdateConnectionCtrl();

      // View 1 always shows the station at the index, whether or not it has data; a negative or
      // too large index gives no station.
      CrChainage chainage = m_ChainageIdx >= 0 && m_ChainageIdx
          < m_XmlAlignment.CrossSects.ChainageCollection.Count
          ? m_XmlAlignment.CrossSects.ChainageCollection[m_ChainageIdx]
          : null;
      CrChainage chainage2 = null;

      // Views 2 and 3 take the next two stations after it that have data in a checked layer. With
      // stations 0 to 5, index 1 and no data at station 2, the views show stations 1, 3 and 4. If
      // no second station is found, i ends at Count, the increment below stops the second search
      // from running, and chainage3 stays null.
      int i = m_ChainageIdx + 1;
      for (;
          i < m_XmlAlignment.CrossSects.ChainageCollection.Count; i++)
      {
        if (HasDataSelectedLayersIn(i))
        {
          chainage2 = m_XmlAlignment.CrossSects.ChainageCollection[i];
          break;
        }
      }

      CrChainage chainage3 = null;
      for (i++;
          i < m_XmlAlignment.CrossSects.ChainageCollection.Count; i++)
      {
        if (HasDataSelectedLayersIn(i))
        {
          chainage3 = m_XmlAlignment.CrossSects.ChainageCollection[i];
          break;
        }
      }

      // One rectangle covers all shown stations, so the three views share one scale. It is padded
      // by 15% of its width on each side and 25% of its height above and below: a width of 40 adds
      // 6 on each side, and a zero width or height is padded as if it were 2.
      RectangleD rDb = ComputeBoundRect(chainage);

      if (chainage2 != null)
      {
        rDb += ComputeBoundRect(chainage2);
      }
      if (chainage3 != null)
      {
        rDb += ComputeBoundRect(chainage3);
      }

      double oldw = rDb.Width > 0 ? rDb.Width : 2;
      rDb.Left -= oldw * .15;
      rDb.Right += oldw * .15;

      double oldh = rDb.Height > 0 ? rDb.Height : 2;
      rDb.Bottom -= oldh * .25;
      rDb.Top += oldh * .25;

      if (chainage != null)
      {
        m_SelectVertexCtrl1.Chainage =
            DistanceUnit.ToString(chainage.Chainage);
        m_SelectVertexCtrl1.UpdateControls();
        m_DrawXZCtrl1.CrChainage = chainage;
        m_DrawXZCtrl1.ResizeWorld(rDb);
        m_DrawXZCtrl1.UpdateControls();
      }

      if (chainage2 != null)
      {
        m_SelectVertexCtrl2.Chainage =
            DistanceUnit.ToString(chainage2.Chainage);
        m_SelectVertexCtrl2.UpdateControls();
        m_DrawXZCtrl2.CrChainage = chainage2;
        m_DrawXZCtrl2.ResizeWorld(rDb);
        m_DrawXZCtrl2.UpdateControls();
      }

      if (chainage3 != null)
      {
        m_SelectVertexCtrl3.Chainage =
            DistanceUnit.ToString(chainage3.Chainage);
        m_SelectVertexCtrl3.UpdateControls();
        m_DrawXZCtrl3.CrChainage = chainage3;
        m_DrawXZCtrl3.ResizeWorld(rDb);
        m_DrawXZCtrl3.UpdateControls();
      }
      else
      {
        // Without a third station, view 3 and its box are emptied so they stop showing the
        // previous window's station.
        if (m_SelectVertexCtrl3 != null)
        {
          m_SelectVertexCtrl3.CrVertexCollection = null;
          m_SelectVertexCtrl3.UpdateControls();
        }
        if (m_DrawXZCtrl3 != null)
        {
          m_DrawXZCtrl3.CrChainage = null;
          m_DrawXZCtrl3.UpdateControls();
        }
      }

      // The plan view receives all three stations, nulls included.
      m_DrawXYCtrl.CrChainage1 = chainage;
      m_DrawXYCtrl.CrChainage2 = chainage2;
      m_DrawXYCtrl.CrChainage3 = chainage3;

      // The scroller maximum is Count - 2, below 0 with fewer than two stations, where the index
      // 0 an opening leaves would be out of range; the value is therefore kept within the range.
      m_ChainageScroller.Value = Math.Max(m_ChainageScroller.Minimum,
          Math.Min(m_ChainageIdx, m_ChainageScroller.Maximum));
    }

    /// <summary>
    /// Calcular rectangulo que encierra la capa a dibujar
    /// </summary>
    public static RectangleD ComputeBoundRect(CrChainage chainage)
    {
      // Offsets give the horizontal extent and heights the vertical one. The bounds are not reset
      // between layers, so each rectangle added also covers the checked layers before it.
      RectangleD cumRect = RectangleD.Empty;
      if (chainage == null)
      {
        return cumRect;
      }

      double left = double.MaxValue;
      double bottom = double.MaxValue;
      double right = double.MinValue;
      double top = double.MinValue;

      string layerName;
      CrLayer checkLayer;

      foreach (int idx in Model.Instance.LayersCtrl.CheckedIndices)
      {
        layerName = Model.Instance.LayersCtrl.Items[idx].ToString();
        checkLayer = chainage.GetLayer(layerName);

        if (checkLayer != null)
        {
          foreach (CrVertex vertex in checkLayer.CrVertexCollection)
          {
            if (left > vertex.Offset)
            {
              left = vertex.Offset;
            }
            if (right < vertex.Offset)
            {
              right = vertex.Offset;
            }
            if (bottom > vertex.Height)
            {
              bottom = vertex.Height;
            }
            if (top < vertex.Height)
            {
              top = vertex.Height;
            }
          }

          cumRect += new RectangleD(left, right, top, bottom);
        }
      }

      // When cumRect reports empty, as it can when no checked layer exists in this station, a
      // fallback is returned: -1 to 1 horizontally and the extreme double values for the vertical
      // arguments.
      if (cumRect.IsEmpty)
      {
        cumRect = new RectangleD(
            -1.0, 1.0, double.MinValue, double.MaxValue);
      }

      return cumRect;
    }
    #endregion Private Members
  } // class MainCtrl
} // namespace Editor
