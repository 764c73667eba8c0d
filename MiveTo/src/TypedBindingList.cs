using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MiveTo
{
    /// <summary>
    /// Binding list that supplies its own list name and property descriptors, so bound controls see
    /// the properties of T even when the list is empty.
    /// </summary>
    public class TypedBindingList<T> : BindingList<T>, ITypedList
    {
        [NonSerialized]
        private PropertyDescriptorCollection properties;
        private string listName;

        public TypedBindingList(string listName)
        {
            this.listName = listName;
            // Descriptors are read once here and reused on every GetItemProperties call with no
            // accessors.
            this.properties = TypeDescriptor.GetProperties(typeof(T));
        }

        public PropertyDescriptorCollection GetItemProperties(
            PropertyDescriptor[] listAccessors)
        {
            PropertyDescriptorCollection pdc;
            // If any properties are passed in return the property descriptors for 
            //  the type of that property. Something like "Orders[0]", where
            // Orders is a property name of an object in this list.
            if (listAccessors != null && listAccessors.Length > 0)
            {
                // Only the first accessor is used; deeper accessor chains are not followed.
                pdc = ListBindingHelper.GetListItemProperties(
                    listAccessors[0].PropertyType);
            }
            else
            {
                pdc = this.properties;
            }
            return pdc;
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return this.listName;
        }
    }
}
