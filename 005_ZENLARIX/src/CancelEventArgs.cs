/*
 * Wraps one payload in a System.ComponentModel.CancelEventArgs, so handlers can read it and set
 * Cancel. The constructor rejects a null payload, and ToString returns the payload's own text.
 */
using System;
using System.ComponentModel;

namespace ZENLARIX
{
	/// <summary>
	/// Summary description for CancelEventArgs.
	/// </summary>
	public class CancelEventArgs<T> : CancelEventArgs 
	{
		private T data;

		public CancelEventArgs( T data ) {
			if ( data == null ) {
				throw new ArgumentNullException("data");
			}
			this.data = data;
		}

		public T Data {
			get {
				return data;
			}
			set {
				data = value;
			}
		}

		public override string ToString() {
			return data.ToString();
		}
	}
}
