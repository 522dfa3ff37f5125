/*
 * Receives mouse press and release events together with the PanelControl that raised them.
 */
namespace Viewer.DrawControl
  {
  using System.Windows.Forms;

  public interface IMouseController
    {
    void MouseDown( PanelControl drawControl, MouseEventArgs e );

    void MouseUp( PanelControl drawControl, MouseEventArgs e );
    }
  }
