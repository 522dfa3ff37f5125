/*
 * Groups the constants and enums shared by the XML model: the coordinate separator, internal error
 * texts, feature codes with property names, and enums whose XmlEnum names fix the strings written
 * to and read from XML.
 */
using System;
using System.Xml.Serialization;

using TunnelEditor.Xml;
namespace TunnelEditor.Xml
{
  [Serializable]
  public abstract class Types
  {
    public const Char CoordSeparator = ' ';

    internal sealed class InternalMessages
    {
      public const string StringEmpty = "The string is null or empty.";
      public const string PointEmpty = "The point is empty.";
      public const string BadArcType = "Only arc curve type is read.";
      public const string RadiusContradiction = "Contradiction computing the radius.";

    }

    /// <summary>
    /// Serialized as "cw" and "ccw"; renaming a member leaves the XML unchanged, but changing an
    /// XmlEnum name does not.
    /// </summary>
    public enum Clockwises
    {
      [XmlEnum(Name = "cw")]
      Clockwise,
      [XmlEnum(Name = "ccw")]
      CounterClockwse
    }

    /// <summary>
    /// Feature code strings for layers, profiles and rotations, with an enum of property names for
    /// each feature kind.
    /// </summary>
    public static class Features
    {
      public const String LayersCode = "RR Tunnel Layers";
      public const String LayerCode = "RR Tunnel Layer";
      public const String ProfilesCode = "RR Tunnel Profiles";
      public const String ProfileCode = "RR Tunnel Profile";
      public const String RotationsCode = "RR Tunnel Rotations";
      public const String RotationTableCode = "RR Tunnel Rotation Table";
      public const String RotationCode = "RR Tunnel Rotation";


      public enum ProfileProperties
      {
        ProfileName,
        Show
      }
      public enum LayerProperties
      {
        LayerName,
        ProfileType,
        Show,
        Rotate,
        RotationTable
      }
      public enum RotationTableProperties
      {
        name
      }
      public enum RotationProperties
      {
        staStart,
        Rotation,
        RotateOffsetHz,
        RotateOffsetVt
      }
    }

    public enum ProfileTypes
    {
      [XmlEnum(Name = "vertical")]
      Vertical,
      [XmlEnum(Name = "perpendicular")]
      Perpendicular,
      [XmlEnum(Name = "horizontal")]
      Horizontal
    }

    /// <summary>
    /// Numbered from 1, so a States value left at its default of 0 matches no named member.
    /// </summary>
    public enum States
    {
      [XmlEnum(Name = "proposed")]
      Proposed = 1,
      [XmlEnum(Name = "abandoned")]
      Abandoned = 2,
      [XmlEnum(Name = "destroyed")]
      Destroyed = 3,
      [XmlEnum(Name = "existing")]
      Existing = 4
    }

  }
}
