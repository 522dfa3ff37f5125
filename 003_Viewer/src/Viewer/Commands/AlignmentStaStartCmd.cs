/*
 * Command that moves an alignment's start station to a new value. Every station-bearing item tied
 * to the alignment is shifted by the same difference: geometry segments, profiles and their PVIs,
 * cross-section chainages, Hexagon cross sections and tunnel data, tunnel profiles and rotations.
 * Changed elements are recorded in the job's modification bag. The difference is taken from the
 * current StaStart before anything changes, and StaStart is overwritten last.
 */
using ZENLARIX.LandXml;
using System;

namespace Viewer.Commands
  {
  public class AlignmentStaStartCmd : ZENLARIX.ICommand
    {
    private IJob _Job;
    private XmlAlignment _Alg;
    private double _NewSta = double.NaN;

    public AlignmentStaStartCmd(IJob job, XmlAlignment alg, double newStaStart)
      {
      if ( job == null )
        throw new ArgumentNullException( "job" );
      if ( alg == null )
        throw new ArgumentNullException( "alignment" );

      _Job = job;
      _Alg = alg;
      _NewSta = newStaStart;
      }

    public void Execute( )
      {
      // Computed against the current StaStart. For example, 1000 changed to 1500 adds 500
      // everywhere. Running Execute a second time finds a difference of 0 and does nothing.
      double diff = _NewSta - _Alg.StaStart;
      // Changes smaller than 1e-6 are ignored and nothing is recorded.
      if ( Math.Abs( diff ) < 1e-06 )
        return;

      foreach ( XmlCoordGeom coordGeom in _Alg.CoordGeomCollection.Gets<XmlCoordGeom>() )
        {
        foreach ( XmlSegment segment in coordGeom.GeometryCollection.Gets<XmlSegment>() )
          {
          segment.StaStart += diff;

          _Job.Modifications.ReplaceElementHeader( segment );
          }  
        }

      if ( _Alg.ProfileCollection.Count > 0 )
        {
        foreach ( XmlProfile profile in _Alg.ProfileCollection.Gets<XmlProfile>() )
          {
          profile.StaStart += diff;
          _Job.Modifications.ReplaceElementHeader( profile );

          foreach ( XmlProfAlign profAlign in profile.ProfAlignCollection.Gets<XmlProfAlign>() )
            {
            foreach ( XmlPVI pvi in profAlign.PviCollection )
              pvi.Station += diff;
            }

          // The whole profile is replaced, not just its header, because the PVI stations shifted
          // above are part of its content.
          _Job.Modifications.ReplaceElement( profile );
          }
        }

      if ( _Alg.CrossSects != null && _Alg.CrossSects.ChainageCollection.Count > 0 )
        {
        foreach ( CrChainage crSecChain in _Alg.CrossSects.ChainageCollection )
          {
          crSecChain.Chainage += diff;
          }

        _Job.Modifications.ReplaceElement( _Alg.CrossSects );
        }

      if ( _Alg.HexAlignment != null && _Alg.HexAlignment.CrossSect != null )
        {
        // These Hexagon cross-section stations are shifted in place without a modification call
        // here.
        foreach ( ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignmentCrossSect crChain in _Alg.HexAlignment.CrossSect )
          crChain.sta += diff;
        }

      if ( _Alg.TunnelProfiles != null )
        {
        TunnelEditor.DesignModel designModel = _Alg.TunnelProfiles.TunnelModel;
        if ( designModel != null )
          {
          foreach ( TunnelEditor.Layer tunnelLayer in designModel.LayerCollection )
            foreach ( TunnelEditor.Profile profile in tunnelLayer.ProfileCollection )
              profile.Chainage += diff;

          foreach ( TunnelEditor.RotationTable rotTbl in designModel.RotationTableCollection )
            foreach ( TunnelEditor.Rotation rotation in rotTbl.RotationCollection )
              rotation.Chainage += diff;

          // Recorded only when a design model exists. Without one, nothing tunnel-related was
          // shifted.
          _Job.Modifications.ReplaceElement( _Alg.TunnelProfiles );
          }
        }

      if ( _Alg.HexAlignment != null && _Alg.HexAlignment.TunnelProfiles != null )
        {
        if ( _Alg.HexAlignment.TunnelProfiles.TunnelProfile != null )
          {
          foreach ( ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignmentTunnelProfilesTunnelProfile tunProf in _Alg.HexAlignment.TunnelProfiles.TunnelProfile )
            {
            tunProf.sta += diff;
            }
          }

        if ( _Alg.HexAlignment.TunnelProfiles.RRTunnelRotations != null )
          {
          foreach ( ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTable tunTbl in _Alg.HexAlignment.TunnelProfiles.RRTunnelRotations )
            foreach ( ZENLARIX.Hexagon.HexagonLandXMLAlignmentsAlignmentTunnelProfilesRRTunnelRotationTableRRTunnelRotation tunRot in tunTbl.RRTunnelRotation )
              tunRot.staStart += diff;
          }
        }
      // Set last, because every shift above depends on the difference from the old value.
      _Alg.StaStart = _NewSta;
      _Job.Modifications.ReplaceElementHeader( _Alg );
      }
    }
  }
