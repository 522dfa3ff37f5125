/*
 * Job for a tunnel. After parsing, it takes the first alignment as the centerline and checks that
 * its tunnel profile and rotation chainages lie on it. It then builds one layer for the
 * centerline, followed by one layer per tunnel design layer holding cross sections generated from
 * it. GetCrSecLayers depends on that order. Export is refused when no centerline was found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZENLARIX.LandXml;
using TunnelEditor;

namespace Viewer
  {
  public class TunnelJob : JobBase
    {
    #region Private members
    /// <summary>
    /// Null until CreateLayers finds an alignment in the parsed file.
    /// </summary>
    private XmlAlignment _Centerline;
    #endregion Private members

    #region Public methods
    public XmlAlignment Centerline
      {
      get { return _Centerline; }
      }

    public TunnelJob()
      : base() { }

    public TunnelJob( JobBase other )
      : base( other ) { }

    #region Type property
    public override JobType Type
      {
      get { return JobType.Tunnel; }
      }
    #endregion Type property

    public override void OnParsed( )
      {
      CreateLayers();
      }

    /// <summary>
    /// Returns false when parsing found no usable centerline.
    /// </summary>
    protected override bool OnExporting( ModificationsBag modifications )
      {
      if ( _Centerline == null )
        return false;

      return true;
      }

    /// <summary>
    /// Skips index 0, the centerline layer added first in CreateLayers. Layers are yielded lazily
    /// on enumeration.
    /// </summary>
    public IEnumerable<ILayer> GetCrSecLayers()
      {
      for ( int idx = 1; idx < LayerCollection.Count; idx++ )
        yield return LayerCollection[ idx ];
      }
    #endregion Public methods

    #region Private methods
    private void CreateLayers( )
      {
      XmlAlignments algs = GetAlignmentsTag();

      // With no alignments, no layers are created and Centerline stays null.
      if ( algs == null || algs.AlignmentCollection.Count < 1 )
        return;

      _Centerline = algs.AlignmentCollection[0] as XmlAlignment;
      if ( _Centerline == null )
        return;

      _Centerline.LGOColor = CenterlineLGOColor;
      CheckAlignments( algs );
      // The result is not used. Out-of-range chainages only add errors to the report, and layers
      // are still built.
      CheckProfiles( _Centerline );
      ILayer lyCentr = LayerCollection.AddNew( new LayerBase( _Centerline.Name ) );
      lyCentr.GeometryCollection.Add( _Centerline );

      // An alignment with vertical profiles but no tunnel profiles gets an empty set. It is
      // recorded as a new element only when no Hexagon extension is loaded.
      if ( _Centerline.TunnelProfiles == null && _Centerline.ProfileCollection.Count > 0 )
        {
        _Centerline.TunnelProfiles = new XmlTunnelProfiles();
        if ( HexagonExt == null )
          Modifications.AddElement( _Centerline, _Centerline.TunnelProfiles );
        }

      if ( _Centerline.TunnelProfiles != null )
        {
        DesignModel mdl = _Centerline.TunnelProfiles.TunnelModel;
        foreach ( Layer lay in mdl.LayerCollection )
          {
          ILayer laySec = LayerCollection.AddNew( new LayerBase( lay.Name ) );
          // Each design layer's name selects which cross sections the centerline generates for
          // that layer.
          foreach ( XmlGeometry xmlG in _Centerline.GenerateCrossSections( lay.Name ) )
            laySec.GeometryCollection.Add( xmlG );
          }
        }
      }

    /// <summary>
    /// Returns false when there are no tunnel profiles. Otherwise it checks every profile and
    /// rotation chainage against the range StaStart to StaStart plus Length, and reports each one
    /// outside it. For example, StaStart 1000 and Length 250 allow 1000 to 1250, so 1260 is
    /// reported as too large. It returns false if any chainage fell outside.
    /// </summary>
    public bool CheckProfiles( XmlAlignment alg )
      {
      if ( alg.TunnelProfiles == null )
        return false;
      bool success = true;

      DesignModel mdl = alg.TunnelProfiles.TunnelModel;

      foreach ( Layer layer in mdl.LayerCollection )
        foreach ( Profile prof in layer.ProfileCollection )
          {
          if ( prof.Chainage < alg.StaStart )
            {
            ReportCollection.AddError( D2F.Viewer.ErrTunnelProfileSmallFormat( prof.Chainage, alg.StaStart ) );
            success = false;
            }
          else if ( prof.Chainage > alg.StaStart + alg.Length )
            {
            ReportCollection.AddError( D2F.Viewer.ErrTunnelProfileBigFormat( prof.Chainage, ( alg.StaStart + alg.Length ) ) );
            success = false;
            }
          }

      foreach ( RotationTable rotTbl in mdl.RotationTableCollection )
        foreach ( Rotation rotation in rotTbl.RotationCollection )
          {
          if ( rotation.Chainage < alg.StaStart )
            {
            ReportCollection.AddError( D2F.Viewer.ErrTunnelRotationSmallFormat( rotation.Chainage, alg.StaStart ) );
            success = false;
            }
          else if ( rotation.Chainage > alg.StaStart + alg.Length )
            {
            ReportCollection.AddError( D2F.Viewer.ErrTunnelRotationBigFormat( rotation.Chainage, ( alg.StaStart + alg.Length ) ) );
            success = false;
            }
          }

      return success;
      }
    #endregion // Private methods
    }
  }
