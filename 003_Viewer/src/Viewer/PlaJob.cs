/*
 * Job for plan data. After parsing, it sorts every point, plan feature and parcel into a layer
 * named after its code group. When a point has no code group it falls back to the point code, and
 * anything still unnamed goes to "0". When a layer is renamed, matching code groups on its
 * geometry follow the new name. On export, geometry of disabled layers is queued for removal.
 * Setup runs in both constructors so the rename handler is always subscribed.
 */
using ZENLARIX;
using ZENLARIX.LandXml;

namespace Viewer
  {
  public class PlaJob : JobBase
    {
    #region Public methods
    public PlaJob( )
      : base() 
      {
      Setup();
      }

    public PlaJob( JobBase other )
      : base( other ) 
      {
      Setup();
      }

    private void Setup() 
      {
      LayerCollection.LayerNameChanged += new System.EventHandler<ItemChangedEventArgs<ILayer,string>>( LayerCollection_LayerNameChanged );
      }

    #region Type property
    public override JobType Type
      {
      get { return JobType.Pla; }
      }
    #endregion Type propertu

    /// <summary>
    /// Layers are built only after parsing, because they are filled from GeometryCollection.
    /// </summary>
    public override void OnParsed( )
      {
      CreateLayers();
      }

    /// <summary>
    /// Every geometry in a layer that is not enabled is queued for removal. The method always
    /// returns true.
    /// </summary>
    protected override bool OnExporting( ModificationsBag modifications )
      {
      foreach ( ILayer vOb in LayerCollection )
        {
        if ( !vOb.IsEnable )
          foreach ( XmlGeometry oElms in vOb.GeometryCollection )
            modifications.RemoveElement( oElms );
        }

      return true;
      }
    #endregion Public methods

    #region Private methods
    /// <summary>
    /// Only XmlCgPoint, XmlPlanFeature and XmlParcel objects get a layer. Any other geometry leaves
    /// plaLayer null and is not placed in a layer.
    /// </summary>
    private void CreateLayers( )
      {
      foreach ( XmlGeometry plaObj in GeometryCollection )
        {
        ILayer plaLayer = null;

        if ( plaObj is XmlCgPoint )
          {
          XmlCgPoint pt = (XmlCgPoint)plaObj;

          // For example, a point with no code group and Code "TREE" goes to layer "TREE", and one
          // with neither goes to "0".
          if ( pt.HePoint == null || pt.HePoint.PointCode == null || string.IsNullOrEmpty( pt.HePoint.PointCode.codeGroup ) )
            {
            if ( !string.IsNullOrEmpty( pt.Code ) )
              {
              plaLayer = LayerCollection.Add( new LayerBase( pt.Code ) );
              }
            else
              plaLayer = LayerCollection.Add( new LayerBase( "0" ) );
            }
          else
            plaLayer = LayerCollection.Add( new LayerBase( pt.HePoint.PointCode.codeGroup ) );
          }
        else if ( plaObj is XmlPlanFeature )
          {
          XmlPlanFeature plaFeat = (XmlPlanFeature)plaObj;

          if ( plaFeat.LineCode != null && !string.IsNullOrEmpty( plaFeat.LineCode.codeGroup ) )
            plaLayer = LayerCollection.Add( new LayerBase( plaFeat.LineCode.codeGroup ) );
          else
            plaLayer = LayerCollection.Add( new LayerBase( "0" ) );
          }
        else if ( plaObj is XmlParcel )
          {
          XmlParcel plaFeat = (XmlParcel)plaObj;

          if ( plaFeat.AreaCode != null && !string.IsNullOrEmpty( plaFeat.AreaCode.codeGroup ) )
            plaLayer = LayerCollection.Add( new LayerBase( plaFeat.AreaCode.codeGroup ) );
          else
            plaLayer = LayerCollection.Add( new LayerBase( "0" ) );
          }

        if ( plaLayer != null )
          plaLayer.GeometryCollection.Add( plaObj );
        }
      }

    /// <summary>
    /// Updates only objects whose non-empty code group equals the old name exactly, using ordinal
    /// comparison. Points placed by their plain Code, or in "0" through the fallback, keep their
    /// codes.
    /// </summary>
    private void LayerCollection_LayerNameChanged( object sender, ItemChangedEventArgs<ILayer, string> e )
      {
      foreach ( XmlGeometry plaObj in e.Item.GeometryCollection )
        {
        if ( plaObj is XmlCgPoint )
          {
          XmlCgPoint pt = (XmlCgPoint)plaObj;

          if ( pt.HePoint != null && pt.HePoint.PointCode != null &&
            !string.IsNullOrEmpty( pt.HePoint.PointCode.codeGroup ) && e.OldValue.Equals( pt.HePoint.PointCode.codeGroup, System.StringComparison.Ordinal ) )
            pt.HePoint.PointCode.codeGroup = e.NewValue;
          }
        else if ( plaObj is XmlPlanFeature )
          {
          XmlPlanFeature plaFeat = (XmlPlanFeature)plaObj;

          if ( plaFeat.LineCode != null && !string.IsNullOrEmpty( plaFeat.LineCode.codeGroup ) && e.OldValue.Equals( plaFeat.LineCode.codeGroup, System.StringComparison.Ordinal ) )
            plaFeat.LineCode.codeGroup = e.NewValue;
          }
        else if ( plaObj is XmlParcel )
          {
          XmlParcel plaFeat = (XmlParcel)plaObj;

          if ( plaFeat.AreaCode != null && !string.IsNullOrEmpty( plaFeat.AreaCode.codeGroup ) && e.OldValue.Equals( plaFeat.AreaCode.codeGroup, System.StringComparison.Ordinal ) )
            plaFeat.AreaCode.codeGroup = e.NewValue;
          }
        }
      }
    #endregion Private methods
    }
  }
