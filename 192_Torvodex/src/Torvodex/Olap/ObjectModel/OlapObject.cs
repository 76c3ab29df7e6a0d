using System;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Base of the model's wrappers of the database object model's OLAP objects (cubes,
    /// dimensions, hierarchies, levels, ...): the wrapped object, its parent in this model, its
    /// names, and Refresh. The metadata member that lists the object is created on first request.
    /// </summary>
    internal abstract class OlapObject<TParentInterface, TParent, TInner> : IOlapObject, IRefreshable
        where TParent : TParentInterface
        where TInner : EltaNor.DatabaseObjectModel.Olap.IOlapObject
    {
        protected TParent parent;
        protected TInner inner;
        private OlapMetaDataMemberBase metaDataMember;

        protected OlapObject(TParent _parent, TInner _inner)
        {
            parent = _parent;
            inner = _inner;
        }

        public TParentInterface Parent
        {
            get { return parent; }
        }

        internal TParent ParentEx
        {
            get { return parent; }
        }

        internal TInner DbObject
        {
            get { return inner; }
        }

        public virtual string UniqueName
        {
            get { return inner == null ? null : inner.UniqueName; }
        }

        public virtual string DisplayName
        {
            get { return inner == null ? null : inner.Caption; }
        }

        public virtual string Description
        {
            get { return inner == null ? null : inner.Description; }
        }

        internal OlapMetaDataMemberBase OlapMetaDataMember
        {
            get
            {
                if (metaDataMember == null)
                    metaDataMember = CreateMetadataProvider();
                return metaDataMember;
            }
        }

        protected abstract OlapMetaDataMemberBase CreateMetadataProvider();

        protected virtual void DoRefresh()
        {
        }

        /// <summary>
        /// Drops what the object built from the wrapped one, then tells the listeners.
        /// </summary>
        public bool Refresh()
        {
            DoRefresh();
            metaDataMember = null;
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public event EventHandler<EventArgs> Refreshed;
    }
}
