/*
 * Provides a bindable list that can sort by several properties at once. A single-property or
 * multi-property sort request becomes a PropertyComparerCollection, which holds one
 * PropertyComparer per key and asks them in order until one reports a difference. The list keeps
 * that collection as its only sort state: a non-null value means sorted and supplies the reported
 * primary property, direction and sort descriptions. The filtering members throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZennoNor.Utilities {
    public class AdvancedList<T> : BindingList<T>, IBindingListView {
        /// <summary>
        /// Sort most recently applied by ApplySort; null means the list counts as unsorted.
        /// </summary>
        private PropertyComparerCollection<T> sorts;
        protected override bool IsSortedCore {
            get {
                return (sorts != null);
            }
        }

        /// <summary>
        /// Only forgets the sort state: the items keep their current order and no change event is
        /// raised here.
        /// </summary>
        protected override void RemoveSortCore() {
            sorts = null;
        }

        protected override bool SupportsSortingCore {
            get {
                return true;
            }
        }

        /// <summary>
        /// Reports the direction of the first sort key only, and Ascending when unsorted.
        /// </summary>
        protected override ListSortDirection SortDirectionCore {
            get {
                if (sorts != null) {
                    return sorts.PrimaryDirection;
                }
                return ListSortDirection.Ascending;
            }
        }

        protected override PropertyDescriptor SortPropertyCore {
            get {
                if (sorts != null) {
                    return sorts.PrimaryProperty;
                }
                return null;
            }
        }

        /// <summary>
        /// Wraps the single property in a one-element collection so single and multi-key sorts
        /// share the ApplySort path.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction) {
            ListSortDescription[] sorts = new ListSortDescription[] { new ListSortDescription(prop, direction) };
            ApplySort(new ListSortDescriptionCollection(sorts));
        }

        /// <summary>
        /// Copies the items out, sorts the copy, then writes each item back by position. List.Sort
        /// is not stable, so items that compare equal on every key may change their relative order.
        /// </summary>
        public void ApplySort(ListSortDescriptionCollection sortCollection) {
            bool oldValue = RaiseListChangedEvents;
            // Without this, each SetItem call below would raise its own ItemChanged event.
            RaiseListChangedEvents = false;
            try {
                PropertyComparerCollection<T> sorts = new PropertyComparerCollection<T>(sortCollection);

                List<T> itemsList = new List<T>(this);
                itemsList.Sort(sorts);
                int i = 0;
                foreach (T item in itemsList) {
                    SetItem(i++, item);
                }
                // Recorded only after sorting and writing back succeed, so an exception from a
                // comparer leaves the previous sort state in place.
                this.sorts = sorts;
            }
            finally {
                RaiseListChangedEvents = oldValue;
                // Runs even after a failure, so bound controls always get one Reset notification
                // and reload the list.
                ResetBindings();
            }
        }

        string IBindingListView.Filter {
            get {
                throw new NotSupportedException();
            }
            set {
                throw new NotSupportedException();
            }
        }

        void IBindingListView.RemoveFilter() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Null when unsorted; otherwise the exact collection passed to ApplySort.
        /// </summary>
        ListSortDescriptionCollection IBindingListView.SortDescriptions {
            get {
                if (sorts != null) {
                    return sorts.Sorts;
                }
                return null;
            }
        }

        bool IBindingListView.SupportsAdvancedSorting {
            get {
                return true;
            }
        }

        bool IBindingListView.SupportsFiltering {
            get {
                return false;
            }
        }
    }

    public class PropertyComparerCollection<T> : IComparer<T> {
        private readonly ListSortDescriptionCollection sorts;
        private readonly PropertyComparer<T>[] comparers;
        public ListSortDescriptionCollection Sorts {
            get {
                return sorts;
            }
        }

        /// <summary>
        /// A null collection throws; an empty one yields no comparers, so every pair compares equal
        /// and PrimaryProperty is null. A description with a null property throws from
        /// PropertyComparer.
        /// </summary>
        public PropertyComparerCollection(ListSortDescriptionCollection sorts) {
            if (sorts == null) {
                throw new ArgumentNullException("sorts");
            }
            this.sorts = sorts;
            List<PropertyComparer<T>> comparers = new List<PropertyComparer<T>>();
            foreach (ListSortDescription desc in sorts) {
                comparers.Add(new PropertyComparer<T>(desc.PropertyDescriptor, (desc.SortDirection == ListSortDirection.Descending)));
            }
            this.comparers = comparers.ToArray();
        }

        public PropertyDescriptor PrimaryProperty {
            get {
                if (comparers.Length > 0) {
                    return comparers[0].Property;
                }
                return null;
            }
        }

        public ListSortDirection PrimaryDirection {
            get {
                if (comparers.Length > 0) {
                    return comparers[0].Descending ? ListSortDirection.Descending : ListSortDirection.Ascending;
                }
                return ListSortDirection.Ascending;
            }
        }

        /// <summary>
        /// The first key that tells the items apart decides. Example: keys LastName ascending then
        /// Age descending; two items with the same LastName and ages 30 and 40 get 0 from the first
        /// comparer, then the second compares 30 with 40, gets -1 and negates it to 1, so the 40
        /// sorts first.
        /// </summary>
        int IComparer<T>.Compare(T x, T y) {
            int diff = 0;
            for(int i = 0; i<comparers.Length; i++) {
                diff = comparers[i].Compare(x, y);
                if (diff != 0) {
                    break;
                }
            }
            return diff;
        }
    }

    public class PropertyComparer<T> : IComparer<T> {
        private readonly bool descending;
        private readonly PropertyDescriptor property;

        public bool Descending {
            get {
                return descending;
            }
        }
        public PropertyDescriptor Property {
            get {
                return property;
            }
        }

        public PropertyComparer(PropertyDescriptor property, bool descending) {
            if (property == null) {
                throw new ArgumentNullException("property");
            }
            this.descending = descending;
            this.property = property;
        }
        /// <summary>
        /// Comparer.Default compares the two property values through IComparable: null sorts before
        /// any non-null value, and values whose type does not implement IComparable cause an
        /// ArgumentException.
        /// </summary>
        public int Compare(T x, T y) {
            int cmp = Comparer.Default.Compare(
            property.GetValue(x), property.GetValue(y));
            return descending ? -cmp : cmp;
        }
    }
}
