/*
 * Declares a settable Name string for objects that expose one.
 */
namespace TunnelEditor.Model
{
    public interface IName
    {
        #region Properties

        string Name
        {
            get;
            set;
        }
        #endregion
    }
}
