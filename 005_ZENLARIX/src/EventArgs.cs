/*
 * Wraps one payload in System.EventArgs. The constructor throws ArgumentNullException for a null
 * payload, and ToString returns the payload's own text.
 */
using System;

namespace ZENLARIX
{
	/// <summary>
	/// Summary description for EventArgs.
	/// </summary>
	public class EventArgs<T> : EventArgs 
	{
		private T data;

		public EventArgs( T data ) {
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
