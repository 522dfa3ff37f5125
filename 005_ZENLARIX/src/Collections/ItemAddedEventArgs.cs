/*
 * Non-cancelable event arguments built on EventArgs<T> for list changes: an item alone, an item
 * with an index, a removed index, or a removed item.
 */
using System;

namespace ZENLARIX.Collections {
	/// <summary>
	/// Summary description for ItemAddedEventArgs.
	/// </summary>
	public class ItemAddedEventArgs<T> : EventArgs<T>  {

		public ItemAddedEventArgs( T item ) : base( item ) {			
		}
	}

	/// <summary>
	/// Summary description for ItemInsertedEventArgs.
	/// </summary>
	public class ItemInsertedEventArgs<T> : ItemAddedEventArgs<T> {

		private int index;

		public int Index {
			get {
				return index;
			}
			set {
				index = value;
			}
		}

		public ItemInsertedEventArgs( int index, T item ) : base( item ) {			
			this.index = index;
		}
	}

	

	/// <summary>
	/// The index itself is the payload that Data returns; as an int it always passes the base null
	/// check.
	/// </summary>
	public class ItemRemovedAtEventArgs : EventArgs<int>  {

		public ItemRemovedAtEventArgs( int index ) : base( index ) {
		}
	}

	public class ItemRemovedEventArgs<T> : EventArgs<T> {
		public ItemRemovedEventArgs(T item) : base(item) {
		}
	}

}
