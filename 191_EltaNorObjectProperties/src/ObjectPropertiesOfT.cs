/*
 * Wraps one object for display as properties and, when that object is refreshable, relays its
 * Refreshed event as this wrapper's Refresh event. The wrapper subscribes in the constructor and
 * stays attached until Detach unsubscribes it.
 */
using System;

namespace EltaNor.ObjectProperties
{
    abstract class ObjectProperties<T> : IObjectProperties
    {
        private readonly T _obj;
        private bool _attached;

        public abstract string ObjectName { get;}

        protected ObjectProperties(T obj)
        {
            _obj = obj;
            _attached = true;

            if (_obj is Torvodex.Olap.ObjectModel.IRefreshable)
            {
                Torvodex.Olap.ObjectModel.IRefreshable pObj = (Torvodex.Olap.ObjectModel.IRefreshable)_obj;
                pObj.Refreshed += Refreshed;
            }
        }

        /// <summary>
        /// Re-raises the wrapped object's refresh with this wrapper as sender and empty event data;
        /// the handler is copied first so an unsubscribe between the null check and the call cannot
        /// leave it null.
        /// </summary>
        void Refreshed(object sender, EventArgs e)
        {
            var handler = Refresh;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler Refresh;

        public bool Attached
        {
            get { return _attached; }
        }

        public void Detach()
        {
            _attached = false;
            if (_obj is Torvodex.Olap.ObjectModel.IRefreshable)
            {
                Torvodex.Olap.ObjectModel.IRefreshable pObj = (Torvodex.Olap.ObjectModel.IRefreshable)_obj;
                pObj.Refreshed -= Refreshed;
            }
        }

        public T Object
        {
            get
            {
                return _obj;
            }
        }

        public int HashCode
        {
            get
            {
                return _obj.GetHashCode();
            }
        }
    }
}
