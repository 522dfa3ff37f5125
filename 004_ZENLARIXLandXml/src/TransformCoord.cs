namespace ZENLARIX.LandXml
{
    /// Define delegate Paremnter transform
    /// <summary>
    /// A means to apply a transformation function over all components of coordinates: 
    /// north, East and Height.
    /// </summary>
    /// <param name="coord">Value to transformate.</param>
    /// <returns>Transformated value.</returns>
    public delegate float TransformCoord(double coord);
}
