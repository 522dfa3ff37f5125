using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZENLARIX.Forms
{
	/// <summary>
	/// Extends the PropertyBag which provides access to the property list
	/// via ZENLARIX.Forms.PropertyBag. This class is a specialization providing a Hashtable
	/// to the PropertyBag implementation.
	/// </summary>
    [Serializable]
    public class PropertyTable : PropertyBag
    {
        /// <summary>
        /// Values live here, keyed by property name, not in the PropertySpec objects. A spec and
        /// its value are linked only through the spec's current Name.
        /// </summary>
        private Hashtable propValues;

		/// <summary>
		/// Instance property provides access to the property hashtable (read-only)
		/// </summary>
        public Hashtable Table
        {
            get
            {
                // Returns the live table, not a copy, so changes made through it show up on the
                // next value read.
                return(propValues);
            }
        }

		/// <summary>
		/// Default constructor implementation
		/// </summary>
        public PropertyTable()
        {
            // hold property hashtable
            propValues = new Hashtable();
        }

		/// <summary>
		/// Instance indexer supports access to the property hashtable using
		/// familiar table access lookup style methodology.
		/// </summary>
        public object this[string key]
        {
            get
            {
                // A Hashtable returns null for a missing key instead of throwing, so an unknown
                // name reads as null.
                return(propValues[key]);
            }
            set
            {
                propValues[key] = value;
            }
        }

		/// <summary>
		/// Factory method for updating an existing property based upon an
		/// initial "key" value. Designed for use when application localization
		/// might be required.
		/// </summary>
		/// <param name="key">source property name to update from</param>
		/// <param name="name">replacement name to use</param>
		/// <param name="description">description to use</param>
        public void Set(string key, string name, string description)
        {
            PropertySpec prop;
            int index;

            // An unknown key leaves both the property list and the value table unchanged.
            index = this.Properties.IndexOf(key);
            if(index >= 0)
            {
                prop = this.Properties[index];
                prop.Name = name;
                prop.Description = description;

                // make copy of property (indexed by new name)
                propValues[name] = propValues[key];
                // The old key is removed only after its value has been copied, because removing it
                // first would lose the value. OnGetValue looks up by the spec's Name, which now
                // holds the new name.
                if(name != key)
                    propValues.Remove(key);
            }
        }

		/// <summary>
		/// Overloads the "get" operation (fetch data based upon a property name) specific
		/// to getting property pair information that is stored in a hashtable (i.e., not within
		/// the properties collection).
		/// </summary>
		/// <param name="e">property specification</param>
        protected override void OnGetValue(PropertySpecEventArgs e)
        {
            // extract property value from HashTable
            e.Value = propValues[e.Property.Name];

            // e.Value is filled before the base call, so the base already has the stored value.
            base.OnGetValue(e);
        }

		/// <summary>
		/// Overloads the "set" value operation for properties stored within a hashtable. 
		/// </summary>
		/// <param name="e">property specification</param>
        protected override void OnSetValue(PropertySpecEventArgs e)
        {
            // The value is stored under the spec's current name, which is the same key OnGetValue
            // reads.
            propValues[e.Property.Name] = e.Value;
            base.OnSetValue(e);
        }
    }
}
