// Stand-in for the outside PropertyGrid helper (PropertyBag, PropertySpec, PropertySpecCollection,
// PropertySpecEventArgs) that no registry serves: only the members the project calls, written from
// its callers. A PropertyBag describes itself to a PropertyGrid through ICustomTypeDescriptor and
// reads and writes each property's value through OnGetValue/OnSetValue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZENLARIX.Forms
{
    [Serializable]
    public class PropertySpec
    {
        public PropertySpec(string name, Type type, string category, string description)
        {
            Name = name;
            TypeName = type.AssemblyQualifiedName;
            Category = category;
            Description = description;
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string TypeName { get; set; }
    }

    public class PropertySpecEventArgs : EventArgs
    {
        public PropertySpecEventArgs(PropertySpec property, object value)
        {
            Property = property;
            Value = value;
        }

        public PropertySpec Property { get; private set; }
        public object Value { get; set; }
    }

    [Serializable]
    public class PropertySpecCollection : IEnumerable<PropertySpec>
    {
        private readonly List<PropertySpec> items = new List<PropertySpec>();

        public int Count { get { return items.Count; } }

        public PropertySpec this[int index] { get { return items[index]; } }

        public int Add(PropertySpec value)
        {
            items.Add(value);
            return items.Count - 1;
        }

        public int IndexOf(string name)
        {
            return items.FindIndex(p => p.Name == name);
        }

        public IEnumerator<PropertySpec> GetEnumerator() { return items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    [Serializable]
    public class PropertyBag : ICustomTypeDescriptor
    {
        private readonly PropertySpecCollection properties = new PropertySpecCollection();

        public PropertySpecCollection Properties { get { return properties; } }

        /// <summary>
        /// These do nothing in this stub, so a value comes only from a subclass override; the
        /// public PropertyBag raises its GetValue and SetValue events from them.
        /// </summary>
        protected virtual void OnGetValue(PropertySpecEventArgs e) { }

        protected virtual void OnSetValue(PropertySpecEventArgs e) { }

        private class SpecDescriptor : PropertyDescriptor
        {
            private readonly PropertyBag bag;
            private readonly PropertySpec spec;

            public SpecDescriptor(PropertyBag bag, PropertySpec spec)
                : base(spec.Name, new Attribute[] { new CategoryAttribute(spec.Category), new DescriptionAttribute(spec.Description) })
            {
                this.bag = bag;
                this.spec = spec;
            }

            public override Type ComponentType { get { return bag.GetType(); } }
            /// <summary>
            /// Every property is writable in this stub; the public class makes a property read-only
            /// when its attributes include ReadOnlyAttribute.Yes.
            /// </summary>
            public override bool IsReadOnly { get { return false; } }
            public override Type PropertyType { get { return Type.GetType(spec.TypeName); } }
            public override TypeConverter Converter
            {
                get { return typeof(PropertyBag).IsAssignableFrom(PropertyType) ? new ExpandableObjectConverter() : base.Converter; }
            }
            /// <summary>
            /// Nothing can be reset here; the public class compares the value with the spec's
            /// DefaultValue.
            /// </summary>
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            public override object GetValue(object component)
            {
                var e = new PropertySpecEventArgs(spec, null);
                bag.OnGetValue(e);
                return e.Value;
            }

            public override void SetValue(object component, object value)
            {
                bag.OnSetValue(new PropertySpecEventArgs(spec, value));
            }
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            var list = new List<PropertyDescriptor>();
            foreach (var spec in properties)
                list.Add(new SpecDescriptor(this, spec));
            return new PropertyDescriptorCollection(list.ToArray());
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
