using System.Collections;
using System.Collections.Generic;

namespace ZENLARIX.LandXml
{
    /// Generic Feature Collection ~ List<XmlFeature>
    /// <summary>
    /// Collection of %XmlFeature instances.
    /// </summary>
    public interface IFeatureCollection
    {
        /// <summary>
        /// Live list of features; callers add and remove through it.
        /// </summary>
        IList<XmlFeature> FeatureCollection { get; }
    }
}
