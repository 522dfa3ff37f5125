/*
 * Root object of the tunnel profile XML document, mapped by XmlSerializer. Name, description and
 * profile type become attributes, and each profile and feature becomes a repeated TunnelProfile or
 * Feature element directly under the root. Two lookups run over the loaded collections: one
 * gathers the coordinate geometries used across profiles without duplicates, the other finds a
 * feature by its code.
 */
using System;
using System.Collections.Generic;

using static TunnelEditor.Xml.Types;

namespace TunnelEditor.Xml
{
    [System.Serializable, System.Xml.Serialization.XmlRoot(ElementName = TunnelProfiles.Tag)]
    public class TunnelProfiles
    {
        #region XML TAGS

        public const string Tag = "TunnelProfiles";

        #endregion

        #region Members containing XML Data

        string _name;
        string _description;
        ProfileTypes _profileType;
        /// <summary>
        /// The lists start empty so an instance built in code can be filled without null checks;
        /// the setters let the serializer or callers replace them.
        /// </summary>
        List<TunnelProfile> _tunnelProfileCollection = new List<TunnelProfile>();
        List<Feature> _featureCollection = new List<Feature>();

        #endregion

        #region Data Properties

        [System.Xml.Serialization.XmlAttribute(DataType = "string", AttributeName = "name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [System.Xml.Serialization.XmlAttribute(DataType = "string", AttributeName = "desc")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        [System.Xml.Serialization.XmlAttribute(AttributeName = "profileType")]
        public ProfileTypes ProfileType
        {
            get { return _profileType; }
            set { _profileType = value; }
        }

        [System.Xml.Serialization.XmlElement(ElementName = "TunnelProfile", Type = typeof(TunnelProfile))]
        public List<TunnelProfile> TunnelProfileCollection { get { return _tunnelProfileCollection; } set { _tunnelProfileCollection = value; } }
        [System.Xml.Serialization.XmlElement(ElementName = "Feature", Type = typeof(Feature))]
        public List<Feature> FeatureCollection { get { return _featureCollection; } set { _featureCollection = value; } }

        #endregion

        #region Methods RE - ELEMENT SEARCH

        /// <summary>
        /// Walks every surface of every profile in order and keeps the first TunnelCoordGeom seen
        /// for each Name. Later ones with the same name are dropped even if their content differs,
        /// and two with null names count as duplicates. Each lookup scans the result so far.
        /// </summary>
        public List<TunnelCoordGeom> GetUniqueTunnelCoordGeoms()
        {
            List<TunnelCoordGeom> tunnelCoordGeoms = new List<TunnelCoordGeom>();
            foreach (var tunnelProfile in this.TunnelProfileCollection)
            {
                foreach (var tunnelProfSurf in tunnelProfile.TunnelProfSurfCollection)
                {
                    //find if we already have one like it
                    if (tunnelCoordGeoms.FindIndex(t => t.Name == tunnelProfSurf.TunnelCoordGeom.Name) < 0)
                    {
                        tunnelCoordGeoms.Add(tunnelProfSurf.TunnelCoordGeom);
                    }
                }
            }
            // Releases unused capacity before the list is handed out.
            tunnelCoordGeoms.TrimExcess();
            return tunnelCoordGeoms;
        }
        /// <summary>
        /// Finds and returns the intended feature if found, if not found, an Empty feature is returned.
        /// </summary>
        /// <param name="code">The code of the feature you are searching for in the FeatureCollection property.</param>
        /// <returns>The intended feature or empty feature.</returns>
        public Feature GetFeature(string code)
        {
            // Fallback for a code with no match, including a null code when no feature has a null
            // code.
            Feature returnFeature = Feature.Empty;

            // String == compares ordinally and case-sensitively, and with duplicate codes the
            // first match wins.
            int foundIndex = FeatureCollection.FindIndex(delegate(Feature feat) { return feat.Code == code; });
            if (foundIndex >= 0)
            {
                // The backing field is the same list the FeatureCollection property returns, so
                // the index found there is valid here.
                returnFeature = _featureCollection[foundIndex];
            }

            return returnFeature;
            
        }

        #endregion

    }
}
