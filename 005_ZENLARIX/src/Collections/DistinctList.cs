/*
 * Keeps items unique by treating an item the list already Contains as a cancelled add or insert,
 * so only new items reach the base BeforeAdd and BeforeItemInsert events.
 */
namespace ZENLARIX.Collections
{
    public class DistinctList<T> : GenericList<T> where T : System.IComparable
    {
        #region Class Technical Members

        protected override bool OnBeforeItemInsert(int index, T item)
        {
            return (Contains(item) || base.OnBeforeItemInsert(index, item));
        }

        protected override bool OnBeforeAdd(T item)
        {
            return (Contains(item) || base.OnBeforeAdd(item));
        }

        #endregion


    }
}
