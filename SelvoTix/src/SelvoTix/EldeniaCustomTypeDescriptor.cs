/*
 * Exposes an object's properties through ICustomTypeDescriptor so that whole categories can be
 * hidden. Most members forward to TypeDescriptor with the noCustomTypeDesc flag set, which reads
 * the type's default metadata instead. GetProperties builds a filtered collection, wrapping each
 * visible descriptor in RsiPropertyDescriptor, and caches it until ShowCategory clears the cache.
 * GetConverter(string) looks names up in that same filtered set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;


namespace SelvoTix
{
    [Serializable]
    public class EldeniaCustomTypeDescriptor: ICustomTypeDescriptor
    {
        /// <summary>
        /// Not serialized, so a deserialized instance starts with no cache and no hidden
        /// categories.
        /// </summary>
        [NonSerialized]
        private PropertyDescriptorCollection myProps = null;
        [NonSerialized]
        private List<string> hiddenCategories;

        public EldeniaCustomTypeDescriptor()
        {
        }

        #region ICustomTypeDescriptor Members

        public string GetClassName()
        {
            // Passing true skips this object's own ICustomTypeDescriptor; without it
            // TypeDescriptor would call back into these methods recursively.
            return TypeDescriptor.GetClassName(this, true);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is not applied, so callers get the same cached,
            // category-filtered collection as the parameterless overload.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // The wrapped collection is built once and cached, so later changes to the object's
            // properties do not alter the descriptors returned; changing hidden categories rebuilds it.
            if (myProps != null)
                return myProps;
            else
                myProps = new PropertyDescriptorCollection(null);
            var props = TypeDescriptor.GetProperties(this, true);
            foreach (PropertyDescriptor p in props)
            {
                // Categories match by exact string, since List.Contains uses default string
                // equality.
                if (hiddenCategories != null && hiddenCategories.Contains(p.Category))
                    continue;
                var rp = new RsiPropertyDescriptor(p);
                myProps.Add(rp);
            }
            return myProps;
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion


        /// <summary>
        /// Passing false adds cat only once however often it is repeated; passing true removes it
        /// and does nothing if it is absent.
        /// </summary>
        public void ShowCategory(string cat,bool show)
        {
            if (hiddenCategories == null)
                hiddenCategories = new List<string>();
            if (show)
                hiddenCategories.Remove(cat);
            else if (!hiddenCategories.Contains(cat))
                hiddenCategories.Add(cat);
            // Clearing the cache makes the next GetProperties call rebuild the collection with the
            // new hidden set.
            myProps = null;
        }

        public TypeConverter GetConverter(string propertyName)
        {
            // Only visible properties are searched, so a name that is hidden or unknown yields
            // null, because the name indexer returns null on a miss.
            var prop = GetProperties()[propertyName];
            if (prop == null)
                return null;
            else
                return prop.Converter;
        }
    }


}
