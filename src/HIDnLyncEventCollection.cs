/*
 * Keeps an observable list of events that can reorder itself in place by a key, ascending,
 * descending or with a custom comparer. It moves existing items rather than replacing them, so
 * bound views receive Move notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

namespace HIDnLync2013
{
    public class HIDnLyncEventCollection : ObservableCollection<HIDnLyncEvent>
    {
        /// <summary>
        /// Any enum value other than Ascending or Descending matches no case, leaving the order
        /// unchanged.
        /// </summary>
        public void Sort<TKey>(Func<HIDnLyncEvent, TKey> keySelector, ListSortDirection direction)
        {
            switch (direction)
            {
                case ListSortDirection.Ascending:
                    {
                        ApplySort(Items.OrderBy(keySelector));
                        break;
                    }
                case ListSortDirection.Descending:
                    {
                        ApplySort(Items.OrderByDescending(keySelector));
                        break;
                    }
            }
        }
        public void Sort<TKey>(Func<HIDnLyncEvent, TKey> keySelector, IComparer<TKey> comparer)
        {
            ApplySort(Items.OrderBy(keySelector, comparer));
        }

        /// <summary>
        /// Moving each item to its target index in sorted order leaves the earlier slots finished:
        /// [C,A,B] sorted to [A,B,C] moves A from 1 to 0 giving [A,C,B], then B from 2 to 1, and C
        /// stays at 2.
        /// </summary>
        private void ApplySort(IEnumerable<HIDnLyncEvent> sortedItems)
        {
            var sortedItemsList = sortedItems.ToList();

            foreach (var item in sortedItemsList)
            {
                Move(IndexOf(item), sortedItemsList.IndexOf(item));
            }
        }
    }
}
