using System;
using ZENLARIX.LandXml;

namespace Editor
{
  /// <summary>
  /// Handler of a change of the selected vertex in one of the editor views
  /// </summary>
  public delegate void ChangeSelectedVertexHandler(object sender, ChangeSelectedVertexEventArgs e);

  /// <summary>
  /// Selected vertex with its layer and station; all three are null when nothing is selected
  /// </summary>
  public class ChangeSelectedVertexEventArgs : EventArgs
  {
    #region Class-Level Declarations

    private CrVertex m_CrVertex;
    private CrLayer m_CrLayer;
    private CrChainage m_CrChainage;

    #endregion

    #region Public Properties

    public CrVertex CrVertex
    {
      get { return m_CrVertex; }
      set { m_CrVertex = value; }
    }

    public CrLayer CrLayer
    {
      get { return m_CrLayer; }
      set { m_CrLayer = value; }
    }

    public CrChainage CrChainage
    {
      get { return m_CrChainage; }
      set { m_CrChainage = value; }
    }

    #endregion

    public ChangeSelectedVertexEventArgs()
    {
    }

    public ChangeSelectedVertexEventArgs(CrVertex vertex, CrLayer layer, CrChainage chainage)
    {
      m_CrVertex = vertex;
      m_CrLayer = layer;
      m_CrChainage = chainage;
    }
  } // class ChangeSelectedVertexEventArgs
} // namespace Editor
