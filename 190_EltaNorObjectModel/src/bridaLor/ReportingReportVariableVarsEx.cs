/*
 * Presents a report variable's stored values as an IVariableValues collection, where a user or a
 * role owns each value. Lookups go through the inherited dictionary and cast its entries to the
 * interface types. Adding a value checks the owner, then creates, fills and updates the new value
 * inside a repository transaction that is rolled back on any exception. Refresh reloads through
 * the base class and then raises the Refreshed event.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using QuateTo.ObjectModel;
    using AlnoLix.Tree;
    using AlnoLix.ObjectModel;

    internal sealed class ReportingReportVariableVarsEx : ReportingReportVariableVars, IVariableValues
    {
        private ReportDefinitionVariable variable;
        /// <summary>
        /// Backing delegate for Refreshed, changed only through the compare-exchange loops in the
        /// event accessors.
        /// </summary>
        private EventHandler<EventArgs> ea;

        /// <summary>
        /// variable is null when the parent is not a ReportDefinitionVariable; Permission reads
        /// through it.
        /// </summary>
        public ReportingReportVariableVarsEx(DataObjectBase parent)
            : base(parent, false)
        {
            variable = parent as ReportDefinitionVariable;
        }

        public event EventHandler<EventArgs> Refreshed
        {
            add
            {
                // Retries until no other thread has replaced the handler between the read and the
                // swap, so subscriptions made at the same time are not lost.
                EventHandler<EventArgs> oldEventHandler, eventHandler = ea;
                do
                {
                    oldEventHandler = eventHandler;
                    EventHandler<EventArgs> newEventHandler = (EventHandler<EventArgs>)Delegate.Combine(oldEventHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref ea, newEventHandler, oldEventHandler);
                } while (eventHandler != (object)oldEventHandler);
            }
            remove
            {
                // Same retry loop for unsubscribing.
                EventHandler<EventArgs> oldEventHandler, eventHandler = ea;
                do
                {
                    oldEventHandler = eventHandler;
                    EventHandler<EventArgs> newEventHandler = (EventHandler<EventArgs>)Delegate.Remove(oldEventHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref ea, newEventHandler, oldEventHandler);
                } while (eventHandler != (object)oldEventHandler);
            }
        }
        public CollectionPermissionAccess Permission
        {
            get
            {
                CollectionPermissionAccess result = CollectionPermissionAccess.Read;
                if ((variable.ParentReport.Permission & ObjectPermissionAccess.Read) == ObjectPermissionAccess.Read)
                    result |= CollectionPermissionAccess.Read;
                return result;
            }
        }
        /// <summary>
        /// Hides the base indexer. The as-cast yields null when the entry does not implement
        /// IVariableValue.
        /// </summary>
        public new IVariableValue this[int index]
        {
            get { return base[index] as IVariableValue; }
        }
        public new IVariableValue this[Guid guid]
        {
            get { return base[guid] as IVariableValue; }
        }
        /// <summary>
        /// Finds the value whose role or user object matches the owner's service object. Any other
        /// owner type, or no match, returns null. Cast throws if a stored value is not a
        /// ReportingReportVariableVarEx.
        /// </summary>
        public IVariableValue this[ISecurityEntity owner]
        {
            get
            {
                if ((owner.Type == SecurityEntityType.Role))
                {
                    ReportingRole role = owner.Service<ReportingRole>();
                    return this.Dictionary.Values.Cast<ReportingReportVariableVarEx>().FirstOrDefault(v => v.ReportingRole == role);
                }
                if ((owner.Type == SecurityEntityType.User))
                {
                    AuthorizationObject ao = owner.Service<AuthorizationObject>();
                    return this.Dictionary.Values.Cast<ReportingReportVariableVarEx>().FirstOrDefault(v => v.AuthorizationObject == ao);
                }
                return null;
            }
        }


        #region ·Public IVariableValues Methods·
        /// <summary>
        /// Handlers run after the base reload, so they see the new values; the method always
        /// returns true.
        /// </summary>
        public bool Refresh()
        {
            this.Refresh(true);

            if (this.ea != null)
                this.ea(this, EventArgs.Empty);

            return true;
        }
        /// <summary>
        /// Only users and roles can own a value. A null owner or any other type returns null
        /// without opening a transaction.
        /// </summary>
        public IVariableValue Add(ISecurityEntity owner, string value)
        {
            if (owner == null)
                return null;

            if (owner.Type != SecurityEntityType.User && owner.Type != SecurityEntityType.Role)
                return null;

            return AddInternal(owner, value);
        }
        #endregion

        #region ·Public IEnumerable Methods·
        /// <summary>
        /// Enumerates the dictionary values in dictionary order; Cast throws on an entry that is
        /// not an IVariableValue.
        /// </summary>
        public new IEnumerator<IVariableValue> GetEnumerator()
        {
            return this.Dictionary.Values.Cast<IVariableValue>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region ·Private/Internal Methods·
        /// <summary>
        /// The transaction is opened for the variable-value object type. Update and commit run
        /// inside it, and any exception rolls it back and returns null.
        /// </summary>
        private IVariableValue AddInternal(ISecurityEntity owner, string value)
        {
            try
            {
                Root().BeginTransaction(new string[] { ReportingReportVariableVar.ObjectName() });
                ReportingReportVariableVar vv = base.Add();
                vv.Content = value;

                if (owner.Type == SecurityEntityType.User)
                {
                    vv.AuthorizationObject = owner.Service<AuthorizationObject>();
                }
                else if (owner.Type == SecurityEntityType.Role)
                {
                    vv.ReportingRole = owner.Service<ReportingRole>();
                }
                else
                {
                    return null;
                }

                DWCoreObjectUpdater.Update(vv);
                Root().CommitTransaction();

                return vv as IVariableValue;
            }
            catch (Exception)
            {
                Root().RollbackTransaction();
            }
            return null;
        }
        #endregion

        #region IRepositoryObjects Members

        /// <summary>
        /// Explicit implementation, so callers holding IRepositoryObjects get the base count.
        /// </summary>
        int IRepositoryObjects.Count
        {
            get { return base.Count; }
        }
        #endregion
    };
}
