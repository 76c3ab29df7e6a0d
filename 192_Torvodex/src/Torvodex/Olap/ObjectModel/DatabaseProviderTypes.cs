namespace Torvodex.Olap.ObjectModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using AlnoLix.ObjectModel;
    using AlnoLix.Tree;
    using System.ComponentModel;
    using EltaNor.Common;
    using EltaNor.Common.Exceptions;

    public class DatabaseProviderTypeEventArgs : AddedEventArgs<IDatabaseProviderType>
    {
        #region Constructors...
        internal DatabaseProviderTypeEventArgs(IDatabaseProviderType type)
            : base(type)
        {
        }

        #endregion
    }
    /// <summary>
    /// Extended object model to support object modeling
    /// </summary>
    internal class DatabaseProviderTypesEx : DatabaseProviderTypes, IDatabaseProviderTypes
    {
        private Project _parent;
        #region Events...
        public event EventHandler<DatabaseProviderTypeEventArgs> Added;

        public event EventHandler<System.EventArgs> Refreshed;
        #endregion

        public DatabaseProviderTypesEx(DataObjectBase parent)
            : base(parent, false)
        {
            _parent = parent as Project;
        }

        /// <summary>
        /// Permission of the user on the parent object
        /// </summary>
        public CollectionPermissionAccess Permission
        {
            // Permission is derived from the parent project's child permissions rather than stored
            // on the collection.
            get { return DWCoreObjectUpdater.GetChildrenPermissions(_parent); }
        }

        /// <summary>
        /// Gets a database provider at the specified index
        /// </summary>
        /// <param name="index">The index to retrieve database provider</param>
        /// <returns>Database provider type at particular index</returns>
        public IDatabaseProviderType this[int index]
        {
            get { return base[index] as IDatabaseProviderType; }
        }

        /// <summary>
        /// Gets a database provider by id
        /// </summary>
        /// <param name="guid">Object id</param>
        /// <returns>Database provider type object with the specified id</returns>
        public IDatabaseProviderType this[Guid guid]
        {
            // The as cast gives null for an entry that isn't an IDatabaseProviderType.
            get { return base[guid] as IDatabaseProviderType; }
        }

        /// <summary>
        /// Gets a database provider by UniqueName
        /// </summary>
        /// <param name="uniqueName">UniqueName of the object</param>
        /// <returns>Database provider type object with the specified name</returns>
        public IDatabaseProviderType this[string uniqueName]
        {
            get { return base[uniqueName] as IDatabaseProviderType; }
        }
        
        /// <summary>
        /// Refreshes the collection.
        /// </summary>
        /// <returns>true on success; false otherwise</returns>
        public new bool Refresh()
        {
            // This method hides the base Refresh, so only calls through this type or the interface
            // raise Refreshed. It returns true whenever the reload doesn't throw.
            base.Refresh(true);
            if (Refreshed != null)
            {
                Refreshed(this, System.EventArgs.Empty);
            }
            return true;
        }

        public IDatabaseProviderType Add(string name)
        {
            return null;
        }
        public IDatabaseProviderType Add(IDatabaseProvider provider, string name)
        {
            // The caption defaults to the name and the description to null.
            return AddInternal(provider, name, name, null);
        }
        public IDatabaseProviderType Add(IDatabaseProvider provider, string name, string caption)
        {
            return AddInternal(provider, name, caption, null);
        }
        public IDatabaseProviderType Add(IDatabaseProvider provider, string name, string caption, string description)
        {
            return AddInternal(provider, name, caption, description);
        }
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public System.Collections.Generic.IEnumerator<IDatabaseProviderType> GetEnumerator()
        {
            return Dictionary.Values.Cast<IDatabaseProviderType>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal OlapSubSystem Parent
        {
            // Resolves the OLAP subsystem through the parent project's subsystem table.
            get { return ((this._parent as IProject).SubSystems[SubSystemType.Olap] as OlapSubSystem); }
        }
        private IDatabaseProviderType AddInternal(IDatabaseProvider provider, string name, string caption, string description)
        {
            try
            {
                Root().BeginTransaction(new string[] { DatabaseProviderType.ObjectName() });
                DatabaseProviderType type = base.Add();
                // The provider is resolved by ID in the root's registry, so it must already be
                // registered there. The passed instance itself is not stored.
                type.DatabaseProvider = Root().DatabaseProviders[provider.ID];
                type.Name = name;
                type.Caption = caption;
                type.Description = description;
                DWCoreObjectUpdater.Update(type);
                Root().CommitTransaction();
                if (Added != null)
                {
                    Added(this, new DatabaseProviderTypeEventArgs(type as IDatabaseProviderType));
                }
                return type as IDatabaseProviderType;
            }
            catch(Exception dex)
            {
                Root().RollbackTransaction();
                // Failures roll back and are rethrown as CollectionAddException carrying the
                // original exception, so callers must catch that type.
                throw new CollectionAddException((this._parent as IProject).Parent.Parent.Parent, dex, DatabaseProviderType.ObjectName());
            }
        }

        /// <summary>
        /// Returns the number of databaseprovidertypes in the collection. Added to delete ambigious reference exception for
        /// Count because base class also has Count property.
        /// </summary>
        int IRepositoryObjects.Count { get { return base.Count; } }
    }
}
