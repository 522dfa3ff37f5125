/*
 * Contract for objects that report a bounding rectangle and draw themselves onto a Graphics
 * surface using given draw properties.
 */
namespace Viewer.DrawControl
  {
  using ZENLARIX.Geometry;
  using ZENLARIX.LandXml;
  using System.Drawing;

  public interface IDrawable
    {
    RectangleD BoundingBox { get; }

    void Draw( Graphics g, XmlDrawProperties properties );
    }
  }
