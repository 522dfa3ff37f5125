using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TunnelEditor.Xml
{
    /// <summary>
    /// Helper class to suport use a Feature a class.
    /// Use as example the Feature from LandXml 1.2.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName="Feature")]
    public class Feature
    {
        /// <summary>
        /// Tag to select nodes.
        /// </summary>
        public const string Tag = "Feature";
        /// <summary>
        /// Tag to select the attribute code.
        /// </summary>
        public const string AttrCode = "code";

        /// <summary>
        /// Instance of an empty Feature.
        /// </summary>
        public static readonly Feature Empty = new Feature();

        /// <summary>
        /// The code attribute value.
        /// </summary>
        private string _code;

        /// <summary>
        /// Initializes a new instance of the <see cref="Feature"/> class.
        /// </summary>
        public Feature()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Feature"/> class.
        /// </summary>
        /// <param name="code">Code of the Feature.</param>
        public Feature(string code)
        {
            // A null code is allowed, and GetFeature and ToString then return null.
            _code = code;
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        [XmlAttribute(AttributeName="code")]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        
        /// <summary>
        /// Gets or sets the property collection.
        /// </summary>
        private List<Property> _propertyCollection = new List<Property>();
        /// <summary>
        /// Gets or sets the property collection.
        /// </summary>
        [XmlElement(ElementName="Property", Type=typeof(Property))]
        public List<Property> PropertyCollection
        {
            // The list is created when the object is built, so XmlSerializer adds to it and a
            // feature with no Property elements has an empty list.
            get { return _propertyCollection; }
            set { _propertyCollection = value; }
        }

        /// <summary>
        /// Gets or sets feature collection.
        /// </summary>
        private List<Feature> _featureCollection = new List<Feature>();
        /// <summary>
        /// Gets or sets feature collection.
        /// </summary>
        [XmlElement(ElementName="Feature", Type=typeof(Feature))]
        public List<Feature> FeatureCollection
        {
            get { return _featureCollection; }
            set { _featureCollection = value; }
        }

        /// <summary>
        /// Gets a Feature instance for the specified code.
        /// </summary>
        /// <param name="code">Code of the feature to be selected.</param>
        /// <returns>A feature instance or <see cref="TunnelEditor.Xml.Feature.Empty"/> in the case that there is not.</returns>
        public Feature GetFeature(string code)
        {
            // Callers get the shared Empty instance when nothing matches, so they should compare
            // with Empty and not change it.
            Feature feature = Empty;
            
            // Only the first feature with this code is returned, and the match is case-sensitive,
            // unlike GetFeatures.
            int _index = FeatureCollection.FindIndex(
                delegate(Feature feat)
                {
                    return String.Equals(feat.Code, code, StringComparison.Ordinal);
                }
            );
            if (_index >= 0)
            {
                feature = _featureCollection[_index];
            }

            return feature;
        }

        /// <summary>
        /// Gets the Feature instances for the specified code.
        /// </summary>
        /// <param name="code">Code of the feature to be selected.</param>
        /// <returns>A Feature collection.</returns>
        public List<Feature> GetFeatures(string code)
        {
            // The match ignores case, so "feature" and "Feature" are both returned. No match gives
            // an empty list, never null.
            return FeatureCollection.FindAll(
                delegate(Feature f)
                {
                    return String.Equals(f.Code, code, StringComparison.OrdinalIgnoreCase);
                }
            );
        }
        
        /// <summary>
        /// Gets a Property instance for the specified label.
        /// </summary>
        /// <param name="label">Label of the feature to be selected.</param>
        /// <returns>A Feature instance or <see cref="TunnelEditor.Xml.Property.Empty"/> in the case that there is not.</returns>
        public Property GetProperty(string label)
        {
            // Missing labels return the shared Property.Empty; the match ignores case.
            Property property = Property.Empty;

            int _index = PropertyCollection.FindIndex(
                delegate(Property prop)
                {
                    return String.Equals(prop.Label, label, StringComparison.OrdinalIgnoreCase);
                }
            );
            if (_index >= 0)
            {
                property = PropertyCollection[_index];
            }

            return property;
        }

        #region Overlayed object methods.
        /// <summary>
        /// Gets the string representation of <see cref="Feature"/>. 
        /// </summary>
        /// <returns>The string object represeting the feature.</returns>
        public override string ToString()
        {
            // This can return null when the feature was built without a code.
            return _code;
        }
        #endregion
    }
}
