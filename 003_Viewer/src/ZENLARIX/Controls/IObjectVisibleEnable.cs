/*
 * Gives an object a name and two flags, visible and enabled. PlaJob export removes geometry of
 * layers that are not enabled.
 */
namespace ZENLARIX.Controls
  {
  public interface IObjectVisibleEnable
    {
    string Name { get; set; }
    bool IsVisible { get; set; }
    bool IsEnable { get; set; }
    }
  }
