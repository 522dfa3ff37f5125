namespace TunnelEditor
{
    using System;

    /// <summary>
    ///  Represents a read only object to display in the UI.
    /// </summary>
    /// <typeparam name="T">
    /// The type of object we need to display as a String in the UI.
    /// </typeparam>
    public class NamedObject<T>
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the NamedObject class.
        /// </summary>
        public NamedObject(T obj, String name)
        {
            _name = name;
            _object = obj;
        }

        #endregion

        #region Properties

        public String Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        public T Object
        {
            get
            {
                return _object;
            }

            set
            {
                _object = value;
            }
        }
        #endregion

        /// <summary>
        /// Lets controls that do not use DisplayMember still show the name.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }

        #region Fields

        private String _name;

        private T _object;
        #endregion
    }
}
