/*
 * Runs bulk edits over the chainages and layers of one XmlCrossSects object. The edits clear layer
 * connections, name or unname vertices, and link vertices using VertexLinker rules supplied by the
 * caller. Each overload narrows the set by chainage range, layer name or both through
 * ChainagesIterator, then calls the CrLayer overload for each layer found, where the actual work
 * is done. Rules must be added to AutoConnectRules before AutoConnect is called; with no rules,
 * AutoConnect does nothing.
 */
using System;
using System.Collections.Generic;

namespace ZENLARIX.LandXml
{
  public class XmlCrossSectsHelper
  {
    /// <summary>
    /// The cross-section set that every method works on. It is fixed at construction and is never
    /// null.
    /// </summary>
    private XmlCrossSects _CrSec;
    private IList<VertexLinker> _AutoConnectRules = new List<VertexLinker>();


    public XmlCrossSectsHelper(XmlCrossSects xmlCrossSection)
    {
      if (xmlCrossSection == null)
        throw new ArgumentNullException();
      _CrSec = xmlCrossSection;
    }

    public void Disconnect()
    {
      foreach (CrChainage chainage in _CrSec.ChainagesIterator())
      {
        foreach (CrLayer layer in chainage.CrLayerCollection)
        {
          Disconnect(layer);
        }
      }
    }

    public void Disconnect(double chainageStart, double chainageEnd)
    {
      foreach (CrChainage chainage in _CrSec.ChainagesIterator(chainageStart, chainageEnd))
      {
        foreach (CrLayer layer in chainage.CrLayerCollection)
        {
          Disconnect(layer);
        }
      }
    }

    public void Disconnect(string layerName)
    {
      foreach (XmlCrossSects.Layer layer in _CrSec.ChainagesIterator(layerName))
      {
        Disconnect(layer.CrLayer);
      }
    }

    public void Disconnect(string layerName, double chainageStart, double chainageEnd)
    {
      foreach (XmlCrossSects.Layer layer in _CrSec.ChainagesIterator(layerName, chainageStart, chainageEnd))
      {
        Disconnect(layer.CrLayer);
      }
    }

    public void Disconnect(CrLayer layer)
    {
      // A null layer is ignored. Each of the three connection collections is emptied and then set
      // to null, so code reading the layer afterwards finds null rather than an empty list.
      if (layer == null)
        return;
      if (layer.CrConnections.InterpolateCollection != null)
      {
        layer.CrConnections.InterpolateCollection.Clear();
        layer.CrConnections.InterpolateCollection = null;
      }
      if (layer.CrConnections.LinkCollection != null)
      {
        layer.CrConnections.LinkCollection.Clear();
        layer.CrConnections.LinkCollection = null;
      }
      if (layer.CrConnections.ContinueCollection != null)
      {
        layer.CrConnections.ContinueCollection.Clear();
        layer.CrConnections.ContinueCollection = null;
      }
    }

    public void VertexNaming()
    {
      foreach (CrChainage chainage in _CrSec.ChainagesIterator())
      {
        foreach (CrLayer layer in chainage.CrLayerCollection)
        {
          VertexNaming(layer);
        }
      }
    }

    public void VertexNaming(string layerName)
    {
      foreach (XmlCrossSects.Layer layer in _CrSec.ChainagesIterator(layerName))
      {
        // Unlike the other name overloads, this one skips layers that have no CrLayer, because
        // VertexNaming(CrLayer) does not check for null.
        if (layer.CrLayer != null)
          VertexNaming(layer.CrLayer);
      }
    }

    public void VertexNaming(CrLayer layer)
    {
      // A name has the form: side letter, 1-based count within that side, a colon, then the
      // 1-based position of the layer name in LayerNameCollection. Example: the third left vertex
      // of the second listed layer becomes L3:2. A layer name that is not in the collection gives
      // IndexOf -1, so its index part becomes 0.
      int idx = _CrSec.LayerNameCollection.IndexOf(layer.Name) + 1;
      int r = 1;
      foreach (CrVertex v in layer.VertexCenterIterator())
      {
        v.Name = string.Format("C{0}:{1}", r, idx);
        ++r;
      }
      // The counter restarts for each side, so the numbering is separate for the center, left and
      // right vertices.
      r = 1;
      foreach (CrVertex v in layer.VertexLeftIterator())
      {
        v.Name = string.Format("L{0}:{1}", r, idx);
        ++r;
      }
      r = 1;
      foreach (CrVertex v in layer.VertexRightIterator())
      {
        v.Name = string.Format("R{0}:{1}", r, idx);
        ++r;
      }
    }


    public void DeleteVertexNames()
    {
      foreach (CrChainage chainage in _CrSec.ChainagesIterator())
      {
        foreach (CrLayer layer in chainage.CrLayerCollection)
        {
          DeleteVertexNames(layer);
        }
      }
    }

    private void DeleteVertexNames(double chainageStart, double chainageEnd)
    {
      foreach (CrChainage chainage in _CrSec.ChainagesIterator(chainageStart, chainageEnd))
      {
        foreach (CrLayer layer in chainage.CrLayerCollection)
        {
          DeleteVertexNames(layer);
        }
      }
    }

    public void DeleteVertexNames(string layerName)
    {
      foreach (XmlCrossSects.Layer layer in _CrSec.ChainagesIterator(layerName))
      {
        DeleteVertexNames(layer.CrLayer);
      }
    }

    public void DeleteVertexNames(string layerName, double chainageStart, double chainageEnd)
    {
      foreach (XmlCrossSects.Layer layer in _CrSec.ChainagesIterator(layerName, chainageStart, chainageEnd))
      {
        DeleteVertexNames(layer.CrLayer);
      }
    }

    public void DeleteVertexNames(CrLayer layer)
    {
      if (layer == null)
        return;
      // A null layer is ignored; otherwise each vertex in CrVertexCollection gets an empty name.
      foreach (CrVertex v in layer.CrVertexCollection)
      {
        v.Name = string.Empty;
      }
    }


    public void AutoConnect()
    {
      foreach (string layerName in _CrSec.LayerNameCollection)
      {
        AutoConnect(layerName);
      }
    }

    public void AutoConnect(string layerName)
    {
      // This index is 0-based, unlike the 1-based one used in vertex names, and it is -1 for an
      // unknown layer name.
      int idx = _CrSec.LayerNameCollection.IndexOf(layerName);

      foreach (VertexLinker rule in _AutoConnectRules)
      {
        rule.LayerIdx = idx;
        // Each rule receives the layer index and its own fresh enumerator over the layer. The
        // rules therefore run one after another, and each one sees the whole sequence.
        rule.Link(_CrSec.ChainagesIterator(layerName).GetEnumerator());
      }
    }

    /// <summary>
    /// The live rule list. Callers add or remove VertexLinker instances here, and AutoConnect
    /// applies them in list order.
    /// </summary>
    public IList<VertexLinker> AutoConnectRules
    {
      get { return _AutoConnectRules; }
    }
  }
}
