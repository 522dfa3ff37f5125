/*
 * Cancelable event arguments that pair an item with an index handlers may change. The base
 * constructor rejects a null item.
 */
using System;
using System.ComponentModel;

namespace ZENLARIX.Collections {
	public class BeforeItemInsertEventArgs<T> : CancelEventArgs<T>{

		private int index;

		public int Index {
			get {
				return index;
			}
			set {
				index = value;
			}
		}

		public BeforeItemInsertEventArgs( int index, T item ) : base( item ) {			
			this.index = index;
		}
	}
}
