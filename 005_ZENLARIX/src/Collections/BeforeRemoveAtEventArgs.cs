/*
 * Cancelable event arguments that hold only an index, which handlers may read or replace.
 */
using System;
using System.ComponentModel;

namespace ZENLARIX.Collections {
	public class BeforeRemoveAtEventArgs : CancelEventArgs {

		private int index;

		public int Index {
			get {
				return index;
			}
			set {
				index = value;
			}
		}

		public BeforeRemoveAtEventArgs( int index ) {			
			this.index = index;
		}
	}
}
