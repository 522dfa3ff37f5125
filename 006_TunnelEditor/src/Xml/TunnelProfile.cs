/*
 * Holds one tunnel profile for XML: name, description and chainage as attributes and each surface
 * as a repeated TunnelProfSurf element. Profiles compare by chainage, so sorting a list of them
 * orders it by station.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using ZENLARIX.Geometry;
using static ZENLARIX.Units;

using System.ComponentModel;

namespace TunnelEditor.Xml
{
  [Serializable]
  [XmlRoot(ElementName="TunnelProfile")]
  public class TunnelProfile : IComparable<TunnelProfile>
  {
    public const String Tag = "TunnelProfile";

    #region Members
    private String _Name;
    private String _Description;
    private Double _Chainage;
    /// <summary>
    /// Starts as an empty list, so a profile read without any surface elements still has a usable
    /// collection.
    /// </summary>
    private List<TunnelProfSurf> _TunnelProfSurfCollection = new List<TunnelProfSurf>();
    #endregion 

    #region Properties

    [XmlAttribute(DataType = "string", AttributeName = "name")]
    public String Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    [XmlAttribute(DataType = "string", AttributeName = "desc")]
    public String Description
    {
      get { return _Description; }
      set { _Description = value; }
    }

    [XmlAttribute(DataType = "double", AttributeName = "sta")]
    public Double Chainage
    {
      get { return _Chainage; }
      set { _Chainage = value; }
    }

    [XmlElement(ElementName="TunnelProfSurf", Type=typeof(TunnelProfSurf))]
    public List<TunnelProfSurf> TunnelProfSurfCollection
    {
      get { return _TunnelProfSurfCollection; }
      set { _TunnelProfSurfCollection = value; }
    }

    #endregion  Properties

    #region IComparable<TunnelProfile> Members

    /// <summary>
    /// Negative, zero or positive as this chainage is below, equal to or above the other's; a null
    /// other throws.
    /// </summary>
    public Int32 CompareTo(TunnelProfile other)
    {
      return _Chainage.CompareTo(other.Chainage);
    }

    #endregion
  }
}
