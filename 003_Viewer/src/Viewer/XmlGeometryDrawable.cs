/*
 * Wraps an XmlGeometry so it can be used as an IDrawable. BoundingBox and Draw pass straight
 * through to the geometry's BoundRect and Draw, so changes to the geometry show up on the next
 * call.
 */
using ZENLARIX.Geometry;
using ZENLARIX.LandXml;
using System.Drawing;
using Viewer.DrawControl;

namespace Viewer
  {
  public class XmlGeometryDrawable : IDrawable
    {
    XmlGeometry _Geometry;

    public XmlGeometryDrawable(XmlGeometry geometry)
      {
      _Geometry = geometry;
      }

    public RectangleD BoundingBox
      {
      get
        {
        return _Geometry.BoundRect;
        }
      }

    public void Draw( Graphics g, XmlDrawProperties prop )
      {
      _Geometry.Draw( g, prop );
      }
    }
  }
