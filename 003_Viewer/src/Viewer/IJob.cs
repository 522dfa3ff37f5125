/*
 * Declares the job contract: a drawable project with its type, file name, units, layers, geometry,
 * pending modifications and optional Hexagon extension, plus parsing, saving and exporting. It
 * also declares the layer contract: a named group of geometry with visible and enabled flags that
 * draws itself and knows its owning collection.
 */
namespace Viewer
  {
  using System.IO;
  using ZENLARIX.LandXml;
  using ZENLARIX.Geometry;
  using Viewer.DrawControl;
  using static ZENLARIX.Units;
  using ZENLARIX.Hexagon;
  using ZENLARIX.Controls;

  /// <summary>
  /// Specify all possible actions related with a project job.
  /// </summary>
  public interface IJob : IDrawable
    {
    #region Properties
    JobType Type { get; }

    XmlProject Project { get; set; }

    string Filename { get; set; }

    LinearUnit Units { get; set; }

    LayerCollection LayerCollection { get; }

    XmlGeometryCollection GeometryCollection { get; }

    /// <summary>
    /// Collects element additions, replacements and removals. Commands and export hooks write to
    /// it.
    /// </summary>
    ModificationsBag Modifications { get; }

    HexagonLandXML HexagonExt { get; set; }

    bool CanCreateNewLayers { get; }
    #endregion

    #region Methods
    #region ILayer
    ILayer CreateNewLayer( );
    #endregion // ILayer
    bool Parse( );

    bool Save( StreamWriter writer );

    bool Export( StreamWriter writer );
    #endregion
    }

  /// <summary>
  /// Layers are comparable for equality, which lets collections match them.
  /// </summary>
  public interface ILayer : IObjectVisibleEnable, System.IEquatable<ILayer>
    {
    XmlGeometryCollection GeometryCollection { get; }

    void Draw(System.Drawing.Graphics g, XmlDrawProperties defaultProperties );

    LayerCollection Parent { get; set; }
    }
  }
