/*
 * Base for collections that mirror a parent's database OLAP objects as wrapper objects in a linked
 * dictionary keyed by unique name, ignoring case. Subclasses supply the inner objects and the
 * wrapper factory. The constructor fills the dictionary once, and Refresh rebuilds it and notifies
 * subscribers.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
	abstract class OlapObjects<TP, TV, TVInner> : LinkedDictionary<string, TV>, IOlapObjects<TV>, IRefreshable
		where TV : IOlapObject
		where TVInner : EltaNor.DatabaseObjectModel.Olap.IOlapObject
	{
        private event EventHandler<EventArgs> _refreshed;

		public OlapObjects(TP _parent) : base(StringComparer.InvariantCultureIgnoreCase)
		{
			// The parent is stored before OnAccess because the inner collection and the wrapper
			// factory both read it.
			parent = _parent;
			OnAccess();
		}

        protected TP parent;
        protected abstract IEnumerable<TVInner> GetInnerCollection();
		protected abstract TV GetWrapper(TP parent, TVInner inner);

		#region IRefreshable Members

		public bool Refresh()
		{
			DoRefresh();

			// Clearing after the DoRefresh hook and before refilling drops wrappers for objects
			// that no longer exist; the method always reports true.
			this.Clear();

			OnAccess();

            if (_refreshed != null)
                _refreshed.Invoke(this, EventArgs.Empty);

			return true;
		}

        public event EventHandler<EventArgs> Refreshed
        {
            add
            {
                _refreshed += value;
            }
            remove
            {
                _refreshed -= value;
            }
        }
        #endregion
        #region Virtual methods

        protected virtual void DoRefresh()
		{}

        protected virtual void OnAccess()
		{
			foreach (TVInner inner in GetInnerCollection())
			{
				this.Put(inner.UniqueName, GetWrapper(parent, inner));
			}
		}
        #endregion
        #region IOlapObjects<TV> Member

        int IOlapObjects<TV>.Count
        {
            get
            {
                return base.Count;
            }
        }
        #endregion
    }
}
