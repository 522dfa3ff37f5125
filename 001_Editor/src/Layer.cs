namespace Editor
{
  /// <summary>
  /// Item of the layer list of the connection editor: one cross-section layer by name
  /// </summary>
  public class Layer
  {
    private string m_Name;

    public string Name
    {
      get { return m_Name; }
    }

    public Layer(string name)
    {
      m_Name = name;
    }

    public override string ToString()
    {
      return m_Name;
    }
  } // class Layer
} // namespace Editor
