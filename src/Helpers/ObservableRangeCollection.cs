/*
 * Appends a batch of items through the protected Items list, which raises no per-item events, and
 * then announces the whole batch once, so a bound view redraws once per batch rather than once per
 * item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace DorleDex.Helpers
{
    /// <summary>
    /// An ObservableCollection that adds many items with one change notification.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// The batch is copied first, so a lazy query runs only once. An empty batch returns
        /// without raising any event.
        /// </summary>
        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
        {
            var added = new List<T>(collection);
            if (added.Count == 0)
                return;

            // Index of the first new item, reported in the Add event; for example, three items
            // added to a collection of five start at index 5.
            int startIndex = Count;
            foreach (var item in added)
                Items.Add(item);

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            // "Item[]" is the name ObservableCollection itself uses to signal that the indexer
            // changed.
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // Any mode other than Add, not only Reset, sends a Reset, which tells listeners to
            // reread the whole collection.
            if (notificationMode == NotifyCollectionChangedAction.Add)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, startIndex));
            else
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
