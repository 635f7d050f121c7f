using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace Meldator
{
    /// <summary>
    /// An object whose properties are defined at run time by PropertySpecs, for a PropertyGrid: the
    /// grid reads and writes each value through the GetValue and SetValue events, so the values
    /// live wherever the handlers keep them (for example in an element's transformation JSON).
    /// </summary>
    public class PropertyBag : ICustomTypeDescriptor
    {
        #region PropertySpecCollection
        /// <summary>
        /// The specs of a bag, in the order the grid lists them. A spec is found by its display
        /// name, its attribute name or "object type/attribute name".
        /// </summary>
        [Serializable]
        public class PropertySpecCollection : IList
        {
            /// <summary>
            /// Holds PropertySpec items only; the typed members cast on the way out.
            /// </summary>
            private ArrayList m_InnerArray = new ArrayList();

            public int Count
            {
                get { return m_InnerArray.Count; }
            }

            public bool IsFixedSize
            {
                get { return false; }
            }

            public bool IsReadOnly
            {
                get { return false; }
            }

            public bool IsSynchronized
            {
                get { return false; }
            }

            object ICollection.SyncRoot
            {
                get { return null; }
            }

            public PropertySpec this[int index]
            {
                get { return (PropertySpec)m_InnerArray[index]; }
                set { m_InnerArray[index] = value; }
            }

            /// <summary>
            /// Null when no spec answers to the name.
            /// </summary>
            public PropertySpec this[string name]
            {
                get
                {
                    int nIndex = IndexOf(name);
                    // A name that matches nothing gives null rather than an exception.
                    return nIndex < 0 ? null : this[nIndex];
                }
            }

            object IList.this[int index]
            {
                get { return m_InnerArray[index]; }
                // The cast throws InvalidCastException for anything but a PropertySpec or null.
                set { m_InnerArray[index] = (PropertySpec)value; }
            }

            public int Add(PropertySpec value)
            {
                return m_InnerArray.Add(value);
            }

            int IList.Add(object value)
            {
                return Add((PropertySpec)value);
            }

            public void AddRange(PropertySpec[] array)
            {
                m_InnerArray.AddRange(array);
            }

            public void Clear()
            {
                m_InnerArray.Clear();
            }

            public bool Contains(PropertySpec item)
            {
                return m_InnerArray.Contains(item);
            }

            bool IList.Contains(object value)
            {
                // No cast here, so another kind of object simply returns false.
                return m_InnerArray.Contains(value);
            }

            public bool Contains(string name)
            {
                return IndexOf(name) >= 0;
            }

            public void CopyTo(Array array, int index)
            {
                m_InnerArray.CopyTo(array, index);
            }

            public IEnumerator GetEnumerator()
            {
                return m_InnerArray.GetEnumerator();
            }

            public int IndexOf(PropertySpec value)
            {
                return m_InnerArray.IndexOf(value);
            }

            int IList.IndexOf(object value)
            {
                return m_InnerArray.IndexOf(value);
            }

            /// <summary>
            /// The display name is tried first over the whole collection, then the attribute
            /// name, then "object type/attribute name"; -1 when none matches.
            /// </summary>
            public int IndexOf(string name)
            {
                // The three passes each run over the whole collection. With spec 0 having
                // attribute name "Width" and spec 3 having display name "Width", "Width" finds
                // spec 3. Within one pass the lowest index wins.
                for (int i = 0; i < m_InnerArray.Count; i++)
                {
                    if (this[i].Name == name)
                        return i;
                }
                for (int i = 0; i < m_InnerArray.Count; i++)
                {
                    if (this[i].TransformationName == name)
                        return i;
                }
                for (int i = 0; i < m_InnerArray.Count; i++)
                {
                    PropertySpec Spec = this[i];
                    // Specs without an object type are skipped, so "/Width" never matches a spec
                    // that has none.
                    if (!string.IsNullOrEmpty(Spec.ObjType) && Spec.ObjType + "/" + Spec.TransformationName == name)
                        return i;
                }
                return -1;
            }

            public void Insert(int index, PropertySpec value)
            {
                m_InnerArray.Insert(index, value);
            }

            void IList.Insert(int index, object value)
            {
                Insert(index, (PropertySpec)value);
            }

            public void Remove(PropertySpec obj)
            {
                m_InnerArray.Remove(obj);
            }

            void IList.Remove(object value)
            {
                m_InnerArray.Remove(value);
            }

            public void Remove(string name)
            {
                int nIndex = IndexOf(name);
                // A name that is not found is ignored.
                if (nIndex >= 0)
                    RemoveAt(nIndex);
            }

            public void RemoveAt(int index)
            {
                m_InnerArray.RemoveAt(index);
            }

            public PropertySpec[] ToArray()
            {
                // Returns a new array; changing it leaves the collection as it is.
                return (PropertySpec[])m_InnerArray.ToArray(typeof(PropertySpec));
            }
        }
        #endregion

        #region PropertySpecDescriptor
        /// <summary>
        /// What the grid sees of one spec: reading and writing the value goes to the bag's events.
        /// </summary>
        public class PropertySpecDescriptor : PropertyDescriptor
        {
            private PropertyBag m_Bag;
            private PropertySpec m_Item;

            public PropertySpecDescriptor(PropertySpec item, PropertyBag bag, string name, Attribute[] attrs)
                : base(name, attrs)
            {
                m_Bag = bag;
                m_Item = item;
            }

            public PropertySpec GetItem()
            {
                return m_Item;
            }

            public override Type ComponentType
            {
                get { return m_Item.GetType(); }
            }

            public override bool IsReadOnly
            {
                // Read-only only when the attributes include ReadOnly(true), for instance from the
                // spec's own attributes.
                get { return (Attributes.Matches(ReadOnlyAttribute.Yes)); }
            }

            public override Type PropertyType
            {
                // Type.GetType returns null for a name it can't resolve, and that case, like an
                // empty name, falls back to string.
                get { return (string.IsNullOrEmpty(m_Item.TypeName) ? null : Type.GetType(m_Item.TypeName)) ?? typeof(string); }
            }

            public override bool CanResetValue(object component)
            {
                // Without a default there is nothing to reset to.
                if (m_Item.DefaultValue == null)
                    return false;
                return !m_Item.DefaultValue.Equals(GetValue(component));
            }

            public override object GetValue(object component)
            {
                // Value starts as null, so with no GetValue handler the grid sees null.
                PropertySpecEventArgs e = new PropertySpecEventArgs(m_Item, null);
                m_Bag.OnGetValue(e);
                return e.Value;
            }

            public override void ResetValue(object component)
            {
                // The reset goes through SetValue, so the handlers store the default like any user
                // edit.
                SetValue(component, m_Item.DefaultValue);
            }

            public override void SetValue(object component, object value)
            {
                PropertySpecEventArgs e = new PropertySpecEventArgs(m_Item, value);
                m_Bag.OnSetValue(e);
            }

            /// <summary>
            /// The value is written in the transformation only when it differs from the default,
            /// or when there is no default.
            /// </summary>
            public override bool ShouldSerializeValue(object component)
            {
                object val = GetValue(component);
                // Default null and value null gives false. Default 5 and value null gives true.
                // Default 5 and value 5 gives false. Any value with a null default gives true.
                if (m_Item.DefaultValue == null && val == null)
                    return false;
                return val == null || !val.Equals(m_Item.DefaultValue);
            }
        }
        #endregion

        private string m_sDefaultProperty;
        private PropertySpecCollection m_Properties;

        public PropertyBag()
        {
            m_sDefaultProperty = null;
            m_Properties = new PropertySpecCollection();
        }

        public string DefaultProperty
        {
            get { return m_sDefaultProperty; }
            set { m_sDefaultProperty = value; }
        }

        public PropertySpecCollection Properties
        {
            get { return m_Properties; }
            // Descriptors are rebuilt on every query, so a replaced collection shows the next time
            // the grid asks.
            set { m_Properties = value; }
        }

        public event PropertySpecEventHandler GetValue;
        public event PropertySpecEventHandler SetValue;

        protected virtual void OnGetValue(PropertySpecEventArgs e)
        {
            // With no handler the event args keep the value they were created with.
            GetValue?.Invoke(this, e);
        }

        protected virtual void OnSetValue(PropertySpecEventArgs e)
        {
            SetValue?.Invoke(this, e);
        }

        #region ICustomTypeDescriptor
        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            // The true argument (noCustomTypeDesc) keeps TypeDescriptor from calling back into
            // this descriptor, which would recurse.
            return TypeDescriptor.GetAttributes(this, true);
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            // Uses the same three-way name lookup as the string indexer; an unknown name gives no
            // default property.
            PropertySpec Spec = m_sDefaultProperty == null ? null : m_Properties[m_sDefaultProperty];
            return Spec == null ? null : BuildDescriptor(Spec);
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
        }

        /// <summary>
        /// One descriptor per spec, carrying the category, description, default value, editor and
        /// converter of the spec as attributes, plus the spec's own attributes.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            ArrayList Props = new ArrayList();
            // Every spec gets a descriptor, in collection order, whatever attributes are passed
            // in.
            foreach (PropertySpec Spec in m_Properties)
            {
                Props.Add(BuildDescriptor(Spec));
            }

            PropertyDescriptor[] PropArray = (PropertyDescriptor[])Props.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(PropArray);
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
        #endregion

        private PropertySpecDescriptor BuildDescriptor(PropertySpec Spec)
        {
            ArrayList Attrs = new ArrayList();

            if (Spec.Category != null)
                Attrs.Add(new CategoryAttribute(Spec.Category));
            if (Spec.Description != null)
                Attrs.Add(new DescriptionAttribute(Spec.Description));
            // The editor is given by type name and resolved when the grid asks for it, with
            // UITypeEditor as the base type.
            if (!string.IsNullOrEmpty(Spec.EditorTypeName))
                Attrs.Add(new EditorAttribute(Spec.EditorTypeName, typeof(UITypeEditor)));
            if (!string.IsNullOrEmpty(Spec.ConverterTypeName))
                Attrs.Add(new TypeConverterAttribute(Spec.ConverterTypeName));
            // The spec's own attributes are added after the ones built from its fields.
            if (Spec.Attributes != null)
                Attrs.AddRange(Spec.Attributes);

            Attribute[] AttrArray = (Attribute[])Attrs.ToArray(typeof(Attribute));
            // The display name becomes the descriptor name the grid knows the property by.
            return new PropertySpecDescriptor(Spec, this, Spec.Name, AttrArray);
        }
    }
}
