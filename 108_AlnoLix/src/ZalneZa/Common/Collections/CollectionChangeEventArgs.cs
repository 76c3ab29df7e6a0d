/*
 * Event data carrying one changed item and its kind of change; the item is fixed at construction,
 * the kind stays settable.
 */
using System;

namespace ZalneZa.Common.Collections
{
    public class CollectionChangeEventArgs<T> : EventArgs
    {
        public CollectionChangeEventArgs(T item, CollectionChangeType eventType)
        {
            Item = item;
            EventType = eventType;
        }

        public T Item { get; private set; }

        public CollectionChangeType EventType { get; set; }
    }
}
