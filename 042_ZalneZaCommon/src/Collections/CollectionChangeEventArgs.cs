/*
 * Carries the changed item and the kind of change for a collection event; EventType can be changed
 * after construction.
 */
using System;

namespace ZalneZa.Common.Collections
{
    public class CollectionChangeEventArgs<T> : EventArgs
    {
        public CollectionChangeEventArgs(T item, CollectionChangeType eventType)
        {
            this.Item = item;
            this.EventType = eventType;
        }

        public T Item { get; private set; }
        public CollectionChangeType EventType { get; set; }
    }
}
