/*
 * Extends BindingList<T> with sorting on one or several properties at once, exposed to data
 * binding through IBindingListView. A sort request becomes a PropertyComparerCollection holding
 * one PropertyComparer per property in priority order. The list copies its items out, sorts the
 * copy, writes it back in place and keeps the comparer collection as its only sort state.
 * Filtering is reported as unsupported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace ZennoNor.MeltaLia
{
    public class AdvancedList<T> : System.ComponentModel.BindingList<T>, IBindingListView
    {
        #region State

        /// <summary>
        /// Current sort; null means unsorted, and IsSortedCore, SortDirectionCore, SortPropertyCore
        /// and SortDescriptions all read it.
        /// </summary>
        PropertyComparerCollection<T> sorts;

        protected override bool IsSortedCore
        {
            get { return sorts != null; }
        }

        protected override void RemoveSortCore()
        {
            // Only the sort state is dropped; items stay in the order the last sort left them.
            sorts = null;
        }
        #endregion
        #region Sorting
        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            // With no sort, Ascending is reported.
            get { return sorts == null ? ListSortDirection.Ascending : sorts.PrimaryDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return sorts == null ? null : sorts.PrimaryProperty; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Single-property sorts from the base class take the same path as multi-property
            // sorts, as a one-entry description collection.
            var args = new[]{new ListSortDescription(prop, direction)};
            ApplySort(new ListSortDescriptionCollection(args));
        }

        public void ApplySort(ListSortDescriptionCollection sortCollection)
        {
            // Events are switched off so the per-item writes below raise no ListChanged
            // notifications; the finally block restores the caller's setting and sends one reset
            // instead, even if sorting throws.
            var originalRaiseListChangedEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                // Built before the list is touched, so a null collection throws here with the
                // items and the previous sort unchanged.
                var newSorts = new PropertyComparerCollection<T>(sortCollection);

                // Sorting a copy and writing it back through SetItem keeps this same list instance
                // for bound controls. List.Sort is not stable, so items equal on every sort
                // property may swap places.
                List<T> items = new List<T>(this);
                items.Sort(newSorts);
                int index = 0;
                foreach (T item in items)
                {
                    this.SetItem(index++, item);
                }
                // Set only after a successful sort and rewrite; if Sort throws, the items and the
                // sort state stay as they were.
                sorts = newSorts;
            }
            finally
            {
                RaiseListChangedEvents = originalRaiseListChangedEvents;
                // Runs after the flag is restored; if it was false to begin with, ResetBindings
                // raises nothing either.
                ResetBindings();
            }
        }

        #endregion

        string IBindingListView.Filter
        {
            get
            {
                throw new NotImplementedException();

            }
            set
            {
                throw new NotImplementedException();
            }

        }
        void IBindingListView.RemoveFilter()
        {
            throw new NotImplementedException();
        }
        
        
        ListSortDescriptionCollection IBindingListView.SortDescriptions
        {
            // Null when unsorted; otherwise the same collection that was passed to ApplySort.
            get { return sorts == null ? null : sorts.Sorts; }
        }

        /// <summary>
        /// Multi-column sorting is provided by ApplySort(ListSortDescriptionCollection).
        /// </summary>
        bool IBindingListView.SupportsAdvancedSorting
        {
            get { return true; }
        }
        bool IBindingListView.SupportsFiltering
        {
            get { return false; }
        }
    }
        

    
    
    
    /// <summary>
    /// General purpose multi-property comparer
    /// </summary>
    public class PropertyComparerCollection<T> : IComparer<T>
    {
        readonly ListSortDescriptionCollection sorts;
        /// <summary>
        /// One comparer per sort description, in the collection's order; index 0 is the primary
        /// sort.
        /// </summary>
        private readonly PropertyComparer<T>[] comparers;

        /// <summary>
        /// The sorts selected for this comparer collection
        /// </summary>
        public ListSortDescriptionCollection Sorts { get { return sorts; } }


        /// <summary>
        /// General purpose multi-property comparer
        /// </summary>
        public PropertyComparerCollection(ListSortDescriptionCollection sorts)
        {
            if (sorts == null) { throw new ArgumentNullException("sorts"); }
            this.sorts = sorts;
            var list = new List<PropertyComparer<T>>();
            foreach (ListSortDescription sort in sorts)
            {
                // Any direction other than Descending counts as ascending. A description whose
                // property descriptor is null makes PropertyComparer throw ArgumentNullException.
                list.Add(new PropertyComparer<T>(sort.PropertyDescriptor, sort.SortDirection == ListSortDirection.Descending));
            }
            comparers = list.ToArray();
        }


        /// <summary>
        /// The primary PropertyDescriptor selected for this comparer collection
        /// </summary>
        public PropertyDescriptor PrimaryProperty
        {
            // An empty description collection yields null here and Ascending from
            // PrimaryDirection.
            get { return comparers.Length == 0 ? null : comparers[0].Property; }
        }
        /// <summary>
        /// The primary direction selected for this comparer collection
        /// </summary>
        public ListSortDirection PrimaryDirection
        {
            get { return (comparers.Length != 0 && comparers[0].Descending) ? ListSortDirection.Descending : ListSortDirection.Ascending; }
        }

        int IComparer<T>.Compare(T x, T y)
        {
            int r = 0;
            // Comparers are tried in priority order and the first non-zero result wins. Example:
            // sort by Name ascending, then Age descending. Two items named "Ann" with ages 30 and
            // 40 tie on Name; Age then gives -1, negated to 1, so the 40 comes first. With no
            // comparers, the result is 0.
            for (int i = 0; i < comparers.Length; i++)
            {
                r = comparers[i].Compare(x, y);
                if (r != 0) break;
            }
            return r;
        }
        
    }
    /// <summary>
    /// Describes a PropertyDescriptor + directionality
    /// </summary>
    public class PropertyComparer<T> : IComparer<T>
    {
        readonly bool descending;
        readonly PropertyDescriptor property;
        /// <summary>
        /// Whether the comparer is in descending order
        /// </summary>
        public bool Descending { get { return descending; } }

        /// <summary>
        /// The PropertyDescriptor for the comparer
        /// </summary>
        public PropertyDescriptor Property { get { return property; } }

        /// <summary>
        /// Describes a PropertyDescriptor + directionality
        /// </summary>
        public PropertyComparer(PropertyDescriptor property, bool descending)
        {
            if (property == null) throw new ArgumentNullException("property");
            this.descending = descending;
            this.property = property;
        }
        /// <summary>
        /// Perform a comparison using the current property and direction
        /// </summary>
        public int Compare(T x, T y)
        {
            // Comparer.Default puts null before any value and otherwise relies on the first
            // value's IComparable.CompareTo, throwing ArgumentException when the values are not
            // comparable.
            var result = Comparer.Default.Compare(property.GetValue(x), property.GetValue(y));
            // Descending simply negates the ascending result, e.g. -1 becomes 1.
            return descending ? -result : result;
        }
    }
    
}
