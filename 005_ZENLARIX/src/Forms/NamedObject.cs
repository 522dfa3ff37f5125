using System;

namespace ZENLARIX.Forms
{
	/// <summary>Defines a class which stores a key and an associated object in an AssociationList.</summary>
	public class NamedObject<T> {
		private string _name;
		private T _object;

		public string Name {
			get {
				return _name;
			}
			set {
				_name = value;
			}
		}

		public T Object {
			get {
				return _object;
			}
			set {
				_object = value;
			}
		}

		public NamedObject( T obj, string name ) {
			_name = name;
			_object = obj;
		}

		/// <summary>
		/// Returning the name lets list controls show the name instead of the type.
		/// </summary>
		public override string ToString() {
			return _name;
		}
	}
}
