/*
 * Declares the handler signature for events that carry PropertySpecEventArgs.
 */
namespace ZENLARIX.Forms
{
    #region ---Event Declaration

    public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);


    #endregion


}
