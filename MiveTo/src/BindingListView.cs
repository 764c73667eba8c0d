using System;
using System.ComponentModel;

namespace MiveTo
{
    /// <summary>
    /// A live, filtered view of a BindingList for list boxes and grids: it follows the source's
    /// changes, and setting FilterPredicate (null shows all) filters it again. The list name
    /// reaches a DataGrid's table style through TypedBindingList.
    /// </summary>
    public class BindingListView<T> : TypedBindingList<T>
    {
        private readonly BindingList<T> source;
        private Func<T, bool> filterPredicate;

        public BindingListView(string listName, BindingList<T> source, Func<T, bool> filter)
            : base(listName)
        {
            this.source = source;
            this.filterPredicate = filter;
            source.ListChanged += Source_ListChanged;
            Refilter();
        }

        public Func<T, bool> FilterPredicate
        {
            get { return filterPredicate; }
            set
            {
                filterPredicate = value;
                Refilter();
            }
        }

        private void Source_ListChanged(object sender, ListChangedEventArgs e)
        {
            // A changed item raises ItemChanged here too, because the view holds the same items.
            if (e.ListChangedType != ListChangedType.ItemChanged)
                Refilter();
        }

        private void Refilter()
        {
            RaiseListChangedEvents = false;
            ClearItems();
            foreach (T item in source)
            {
                if (filterPredicate == null || filterPredicate(item))
                    Add(item);
            }
            RaiseListChangedEvents = true;
            ResetBindings();
        }
    }
}
