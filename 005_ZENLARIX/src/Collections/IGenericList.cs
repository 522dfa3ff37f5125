using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;

namespace ZENLARIX.Collections
{
    /// <summary>
    /// This interface extends the IList and ICollection interfaces
    /// Adding new events to these base interfaces
    /// </summary>
    public interface IGenericList<T> : 
            System.Collections.IList, 
            System.Collections.ICollection, 
            System.Collections.IEnumerable
    {
        #region ---Added events
        /// <summary>
        /// Occurs before an item is added to the <see cref="IGenericList{T}"/>.
        /// </summary>
        event EventHandler<CancelEventArgs<T>> BeforeAdd;

        /// <summary>
        /// Occurs before the list is cleared.
        /// </summary>
        event EventHandler<System.ComponentModel.CancelEventArgs> BeforeClear;

        /// <summary>
        /// Occurs before an item is inserted in <see cref="IGenericList{T}"/>.
        /// </summary>
        event EventHandler<BeforeItemInsertEventArgs<T>> BeforeItemInsert;

        /// <summary>
        /// Occurs before an item is removed from the <see cref="IGenericList{T}"/>.
        /// </summary>
        event EventHandler<CancelEventArgs<T>> BeforeRemove;

        /// <summary>
        /// Occurs before the item at the specified index is removed from the <see cref="IGenericList{T}"/>.
        /// </summary>
        event EventHandler<BeforeRemoveAtEventArgs> BeforeRemoveAt;

        /// <summary>
        /// Occurs when the <see cref="IGenericList{T}"/> is cleared.
        /// </summary>
        event EventHandler Cleared;

        /// <summary>
        /// Occurs after an item is added to the <see cref="IGenericList{T}"/>.
        /// </summary>
        event EventHandler<ItemAddedEventArgs<T>> ItemAdded;

        /// <summary>
        /// Occurs after an item is inserted in <see cref="IGenericList{T}"/>.
        /// </summary>
        event EventHandler<ItemInsertedEventArgs<T>> ItemInserted;

        /// <summary>
        /// Occurs after an item is removed from the <see cref="IGenericList{T}"/>.
        /// </summary>
        event EventHandler<ItemRemovedEventArgs<T>> ItemRemoved;

        /// <summary>
        /// Occurs after the item at the specified index is removed from the <see cref="IGenericList{T}"/>.
        /// </summary>
        event EventHandler<ItemRemovedAtEventArgs> ItemRemovedAt;
        #endregion

        #region ---Added Methods
        /// <summary>
        /// Searches for an element that matches the conditions defined by the specified <b>predicate</b>,
        /// and returns the zero-based index of the first occurrence within the entire <see cref="IGenericList{T}"/>.
        /// </summary>
        /// <param name="match">
        /// The delegate that defines the conditions of the element to search for.
        /// </param>
        /// <returns>
        /// The zero-based index of the first occurrence of an element that matches the conditions defined by <paramref name="match"/>, if found; otherwise, –1.
        /// </returns>
        int FindIndex(Predicate<T> match);
        /// <summary>
        /// True when at least one element matches the predicate.
        /// </summary>
        bool Exists(Predicate<T> match);

        #endregion
    }
}
