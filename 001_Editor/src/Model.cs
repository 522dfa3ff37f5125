using System.Windows.Forms;

namespace Editor
{
  /// <summary>
  /// State shared by the editor controls: the checked list of the cross-section layers shown
  /// </summary>
  public sealed class Model
  {
    private static readonly Model s_Instance = new Model();

    private CheckedListBox m_LayersCtrl;

    public static Model Instance
    {
      get { return s_Instance; }
    }

    /// <summary>
    /// Checked list of <see cref="Layer"/> items; only the checked layers are drawn and edited
    /// </summary>
    public CheckedListBox LayersCtrl
    {
      get { return m_LayersCtrl; }
      set { m_LayersCtrl = value; }
    }

    private Model()
    {
    }
  } // class Model
} // namespace Editor
