/*
 * Wraps a properties-pane item for display through the enhanced properties interface, relaying the
 * item's change notifications and modified-property calls until Detach unsubscribes.
 */
using System;
using System.ComponentModel;

namespace EltaNor.ObjectProperties.Common
{
    [TypeConverter(typeof(TypeConverters.UniTypeConverter))]
    class ItemProperties<T> : IEnhancedObjectProperties where T : PropertiesPaneItem
    {
        public event EventHandler<PropertyChangedEventArgs> Changed;

        private readonly T _inner;

        public T Inner { get { return _inner; } }

        public ItemProperties(T inner)
        {
            _inner = inner;
            // This subscription keeps the wrapper reachable from the inner item until Detach
            // removes the handler.
            _inner.Changed += OnInnerChanged;
            Attached = true;
        }

        private void OnInnerChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Changed != null) 
            {
                // The inner item's sender is passed on unchanged, so listeners see the item, not
                // this wrapper, as the source.
                Changed(sender, e);
            }
        }

        public string ObjectName { get{ return _inner.ObjectName;} }

        public event EventHandler Refresh;

        public bool Attached
        {
            get; private set;
        }

        public void Detach()
        {
            Attached = false;
            // Calling Detach twice is harmless, because removing a handler that is not subscribed
            // does nothing.
            _inner.Changed -= OnInnerChanged;
        }

        public void HandleModifiedProperty(string property)
        {
            _inner.HandleModifiedProperty(property);
        }

        private void FireRefresh()
        {
            var refresh = Refresh;
            if (refresh != null)
                refresh(this, EventArgs.Empty);
        }
    }
}
