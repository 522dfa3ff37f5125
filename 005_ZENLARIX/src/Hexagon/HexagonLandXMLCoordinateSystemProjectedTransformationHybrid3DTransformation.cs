/*
 * Pairs a 2D Helmert transformation with an approximate 1D transformation as two child elements;
 * either one is left out of the XML while its property is null.
 */
using System;
using System.Xml.Serialization;

namespace ZENLARIX.Hexagon
{
    [Serializable]
    [XmlType(AnonymousType = true, Namespace="http://xml.hexagon.com/schema/HeXML-1.2")]
    public class HexagonLandXMLCoordinateSystemProjectedTransformationHybrid3DTransformation
    {
        public Helmert2DTransformationType Helmert2DTransformation {get; set;}
        
        public Approx1DTransformationType Approx1DTransformation {get; set;}
    }
}
