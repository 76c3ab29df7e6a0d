/*
 * Presents one AlnoLix.Tree.AuthorizationObjects store as a filtered, typed collection. Every
 * member walks the whole store, casts each entry to AuthorizationObjectEx and keeps only the
 * entries that the virtual IsMyAuthorization accepts. Users and Groups override that filter to
 * keep active entries of their own SecurityEntityType. Nothing is cached, so Count, both indexers
 * and enumeration always see the store's current contents. Refresh reloads the store and then
 * raises Refreshed.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.SecurityObjectModel
{
    internal class AuthorizationObjects<T> : IAuthorizationObjects<T>
        where T : class, IAuthorizationObject
    {
        #region Fields (2) 

        /// <summary>
        /// Every read goes through this store on each call.
        /// </summary>
        private AlnoLix.Tree.AuthorizationObjects authorizations;

        /// <summary>
        /// Backing delegate for Refreshed; it stays null until a handler subscribes.
        /// </summary>
        private EventHandler<EventArgs> al;

        #endregion Fields 

        #region Constructors (1) 

        public AuthorizationObjects(AlnoLix.Tree.AuthorizationObjects _authorizations)
        {
            authorizations = _authorizations;
        }

        #endregion Constructors 

        #region Properties (3) 

        public int Count
        {
            get
            {
                // Walks the whole store on each call, counting only accepted entries.
                int result = 0;
                foreach (AlnoLix.Tree.AuthorizationObject authorization in authorizations) {
                    // Throws InvalidCastException if the store yields an entry that is not an
                    // AuthorizationObjectEx.
                    AuthorizationObjectEx authorizationEx = (AuthorizationObjectEx)authorization;
                    if (IsMyAuthorization(authorizationEx)) {
                        result++;
                    }
                }
                return result;
            }
        }

        public T this[int index]
        {
            get {
                // The index counts accepted entries only. For example, with store entries [group,
                // user A, user B], Users[1] returns user B. A negative or too-large index returns
                // null rather than throwing.
                int curIndex = 0;
                foreach (AlnoLix.Tree.AuthorizationObject authorization in authorizations) {
                    AuthorizationObjectEx authorizationEx = (AuthorizationObjectEx)authorization;
                    if (IsMyAuthorization(authorizationEx)) {
                        if (curIndex == index) {
                            // The as cast yields null if the entry does not implement T.
                            return authorizationEx as T;
                        }
                        curIndex++;
                    }
                }
                return null;
            }
        }

        public T this[Guid id]
        {
            get {
                foreach (AlnoLix.Tree.AuthorizationObject authorization in authorizations) {
                    AuthorizationObjectEx authorizationEx = (AuthorizationObjectEx)authorization;
                    // Returns the first accepted entry in store order with this ID, or null if
                    // none matches.
                    if (IsMyAuthorization(authorizationEx) && authorizationEx.ID == id) {
                        return authorizationEx as T;
                    }
                }
                return null;
            }
        }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (2) 

        public bool Refresh()
        {
            // The store reloads before the event is raised, so handlers read refreshed data.
            authorizations.Refresh(true);
            if (al != null) {
                al(this, EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// Iterator with deferred execution: the filter runs only as the caller iterates.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            foreach (AlnoLix.Tree.AuthorizationObject authorization in authorizations) {
                AuthorizationObjectEx authorizationEx = (AuthorizationObjectEx)authorization;  
                if (IsMyAuthorization(authorizationEx)) {
                    yield return authorizationEx as T;
                }
            }
        }

        // Private Methods (1) 

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Non-generic enumeration yields the same filtered sequence.
            return GetEnumerator();
        }

        #endregion Methods 

        #region Event and Protected Methods (2) 

        public event EventHandler<EventArgs> Refreshed
        {
            add
            {
                EventHandler<EventArgs> @event, comparand;
                @event = al;
                // Lock-free subscribe: the loop retries until no other thread has changed al
                // between the read and the CompareExchange.
                do
                {
                    comparand = @event;
                    EventHandler<EventArgs> newEvent = (EventHandler<EventArgs>)Delegate.Combine(comparand, value);
                    @event = System.Threading.Interlocked.CompareExchange(ref al,
                        newEvent, comparand);
                } while (@event != comparand);
            }
            remove
            {
                EventHandler<EventArgs> @event, comparand;
                @event = al;
                do
                {
                    comparand = @event;
                    // Delegate.Remove leaves the list unchanged when value was never subscribed.
                    EventHandler<EventArgs> newEvent = (EventHandler<EventArgs>)Delegate.Remove(comparand, value);
                    @event = System.Threading.Interlocked.CompareExchange(ref al,
                        newEvent, comparand);
                } while (@event != comparand);
            }
        }

        protected virtual bool IsMyAuthorization(AuthorizationObjectEx authorization)
        {
            // The base filter accepts every entry, including inactive ones.
            return true;
        }

        #endregion Event and Protected Methods 
    }

    internal class Users : AuthorizationObjects<IUser>, IUsers
    {
        #region Constructors (1) 

        public Users(AlnoLix.Tree.AuthorizationObjects authorizations)
            : base(authorizations)
        {
        }

        #endregion Constructors 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override bool IsMyAuthorization(AuthorizationObjectEx authorization)
        {
            // Inactive users are hidden from Count, both indexers and enumeration.
            return authorization.Active && authorization.Type == AlnoLix.ObjectModel.SecurityEntityType.User;
        }

        #endregion Methods 
    }

    internal class Groups : AuthorizationObjects<IGroup>, IGroups
    {
        #region Constructors (1) 

        public Groups(AlnoLix.Tree.AuthorizationObjects authorizations) :
            base(authorizations)
        {
        }

        #endregion Constructors 

        #region Methods (1) 

        // Protected Methods (1) 

        protected override bool IsMyAuthorization(AuthorizationObjectEx authorization)
        {
            // Inactive groups are hidden in the same way.
            return authorization.Active && authorization.Type == AlnoLix.ObjectModel.SecurityEntityType.Group;
        }

        #endregion Methods 
    }
}
