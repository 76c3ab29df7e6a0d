/*
 * Wraps one repository registration's admin data record as an editable client object and runs its
 * schema and user-management operations on the server. Property setters hand old and new values to
 * the base class's SetValue, and setters or operations that change security-relevant state call
 * Parent.VerifyAdminAccess first. Server work is delegated to Parent.Admin, keyed by this
 * registration's Id. Saving runs through the base Save into DoSave, which validates, applies the
 * pending master flag, sends the contract through Parent.SaveServer and then replaces Data in
 * UpdateLocal. Removal runs through DoRemove, and adding is not supported.
 */
namespace ZalneZa.Repository.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    using ZalneZa.Common;
    using ZalneZa.Common.Application;
    using ZalneZa.Common.Collections;
    using ZalneZa.Common.Database;
    using ZalneZa.Common.Database.Connection;
    using ZalneZa.Common.Database.Schema;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Common.Security;
    using ZalneZa.Common.Utils;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Administration;
    using ZalneZa.Repository.Common.Utils;
    using ZalneZa.Repository.Contracts.DataContracts;

    internal class RepositoryRegistration : ClientObjectEx<ObjectId, RepositoryRegistrationAdminInfo>,
        IRepositoryRegistrationEx, ZalneZa.Repository.Common.Metadata.IRepositoryRegistration, ITypedServiceProvider
    {
        /// <summary>
        /// Pending IsMaster value kept outside Data: null means no change was requested, and the
        /// IsMaster getter keeps reading Data until DoSave copies this into the contract and
        /// UpdateLocal clears it.
        /// </summary>
        private bool? _isMasterTemp;

        public RepositoryRegistration(RepositoryRegistrations parent, RepositoryRegistrationAdminInfo info)
            : base(info.Id, info, true)
        {
            this.Parent = parent;
            // Each instance gets its own UserData, which is handed out by Service<IUserData> and
            // disposed in OnRemoved.
            this.UserData = new UserData();
        }

        public RepositoryRegistrations Parent { get; private set; }

        /// <summary>
        /// Hides the base member only to expose a public setter; both accessors delegate straight
        /// to the base.
        /// </summary>
        public new bool IsModified
        {
            get
            {
                return base.IsModified;
            }
            set
            {
                base.IsModified = value;
            }
        }

        #region IRepositoryRegistration Members

        public override ObjectId Id { get; set; }

        public string Name
        {
            get
            {
                return this.Data.Name;
            }

            set
            {
                this.SetValue(v => { this.Data.Name = v; }, value, this.Data.Name);
            }
        }

        public string UniqueName
        {
            get
            {
                return this.Data.UniqueName;
            }

            set
            {
                this.SetValue(v => { this.Data.UniqueName = v; }, value, this.Data.UniqueName);
            }
        }

        public string Description
        {
            get
            {
                return this.Data.Description;
            }

            set
            {
                this.SetValue(v => { this.Data.Description = v; }, value, this.Data.Description);
            }
        }

        public Tenant Tenant
        {
            get
            {
                return this.Data.Tenant;
            }

            set
            {
                this.SetValue(v => { this.Data.Tenant = v; }, value, this.Data.Tenant);
            }
        }

        public ConnectionStringPacket Connection
        {
            get
            {
                return this.Data.Connection;
            }

            set
            {
                this.Parent.VerifyAdminAccess();

                // A null connection is stored as ConnectionStringPacket.Empty, so the Provider and
                // ConnectionString accessors can dereference Connection without a null check.
                this.SetValue(v => { this.Data.Connection = v; }, value ?? ConnectionStringPacket.Empty, this.Data.Connection);
            }
        }

        public IEnumerable<ObjectId> AuthenticationSystems
        {
            get
            {
                // The result always contains ObjectId.Empty, even when the stored list lacks it,
                // and Distinct drops repeats: stored {A, A} yields {A, Empty}.
                return (from m in this.Data.AuthenticationSystems.EmptyIfNull() select m)
                    .Concat(new[] { ObjectId.Empty })
                    .Distinct();
            }

            set
            {
                // The incoming set gets Empty added and is compared with the getter ignoring
                // order, so only a real change is written. With stored {A}, assigning {Empty, A}
                // writes nothing, and the list that is stored is made distinct but has no Empty
                // added.
                if (!(value.EmptyIfNull().Concat(new[] { ObjectId.Empty }).Distinct().SequenceEqualNoOrder(this.AuthenticationSystems)))
                {
                    this.SetValue(v => { this.Data.AuthenticationSystems = v; }, value.EmptyIfNull().Distinct().ToList(), this.Data.AuthenticationSystems);
                }
            }
        }

        public IEnumerable<AuthenticationSystem> AuthenticationSystemsEx
        {
            get
            {
                // Ids that the AuthenticationSystems lookup cannot resolve are dropped rather than
                // returned as nulls.
                return (from m in this.AuthenticationSystems
                    select ZalneZa.Common.Security.AuthenticationSystems.Get(m)
                    into s
                    where s != null
                    select s).Distinct();
            }
        }

        public ProviderType Provider
        {
            get
            {
                return this.Connection.Provider;
            }

            set
            {
                // Rebuilds the whole packet while keeping the data source type and connection
                // string, and it assigns through Connection, so this setter also requires admin
                // access.
                this.Connection = new ConnectionStringPacket(value, this.Connection.DataSourceType, this.ConnectionString);
            }
        }

        public string ConnectionString
        {
            get
            {
                return this.Connection.ConnectionString;
            }

            set
            {
                // Same as Provider: the packet is replaced, not mutated, and the Connection
                // setter's admin check applies.
                this.Connection = new ConnectionStringPacket(this.Provider, this.Connection.DataSourceType, value);
            }
        }

        public RepositoryRegistrationState State
        {
            get
            {
                return this.Data.State;
            }

            set
            {
                this.Parent.VerifyAdminAccess();

                this.SetValue(v => { this.Data.State = v; }, value, this.Data.State);
            }
        }

        public ApplicationDescriptor[] Applications
        {
            get
            {
                // Only application ids are stored. Ids that no longer resolve are silently left
                // out, so the array can be shorter than the stored list.
                return (from m in this.Data.Applications.EmptyIfNull() select ZalneZa.Common.Applications.Get(m))
                    .Where(a => a != null)
                    .ToArray();
            }

            set
            {
                // A null value stores an empty id list.
                this.SetValue(
                    v => { this.Data.Applications = v; }, (from a in value.EmptyIfNull() select a.Id).ToList(), this.Data.Applications);
            }
        }

        public bool IsMaster
        {
            get
            {
                return this.Data.IsMaster;
            }

            set
            {
                this.Parent.VerifyAdminAccess();
                // Writes only the pending field, so Data.IsMaster and the getter stay unchanged
                // until a successful save.
                this.SetValue(ref this._isMasterTemp, value);
            }
        }

        public IUserData UserData { get; private set; }

        #region IRepositoryRegistrationEx Members

        public string Export()
        {
            this.Parent.VerifyAdminAccess();
            // The serialized Data is encrypted before it is returned. Only admins may export
            // because the data includes the connection.
            string result = RepositoryRegistrationSerializer.Save(this.Data, true, true);
            return Cryptography.Encrypt(result);
        }

        public void Save(RepositoryRegistrationSaveArguments arguments)
        {
            // The arguments travel as the untyped save context, and DoSave casts them back with
            // "as".
            this.Save(context: arguments);
        }

        public bool Remove()
        {
            // Returns true whenever base.Remove returns without throwing.
            base.Remove();

            return true;
        }

        public RepositoryDatabaseSchemaStatus GetDatabaseSchemaStatus()
        {
            return this.GetDatabaseSchemaStatusEx().Status;
        }

        public RepositorySchemaStatusDescriptor GetDatabaseSchemaStatusEx()
        {
            // Asks the server on every call, using the parent's current user descriptor;
            // GetDatabaseSchemaStatus keeps only the Status part.
            return this.Parent.Admin.GetDatabaseSchemaStatus(this.Parent.GetUserDescriptor(), this.Id);
        }

        public void CreateRepositorySchema(CreateDatabaseDescriptor descriptor)
        {
            this.Parent.VerifyAdminAccess();
            // Schema creation and deletion run as the manager's primary repository user, not the
            // caller.
            this.Parent.Admin.CreateRepositorySchema(this.Parent.Manager.PrimaryRepositoryUser, this.Id, descriptor);
        }

        public void DeleteRepositorySchema(DropDatabaseDescriptor descriptor)
        {
            // The descriptor is checked for null before the admin check, so a null argument fails
            // even for admins.
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            this.Parent.VerifyAdminAccess();
            this.Parent.Admin.DeleteRepositorySchema(this.Parent.Manager.PrimaryRepositoryUser, this.Id, descriptor);
        }

        public void UpdateRepositorySchema()
        {
            this.Parent.VerifyAdminAccess();
            this.Parent.Admin.UpdateRepositorySchema(this.Id);
        }

        public void UpdateRepositorySchema(string user, string password)
        {
            this.Parent.VerifyAdminAccess();
            this.Parent.Admin.UpdateRepositorySchemaWithSimpleAuthentication(this.Id, new AuthenticationContext(user, password));
        }

        public void ApplyUserManagementLink()
        {
            this.Parent.VerifyAdminAccess();
            this.Parent.Admin.ApplyUserManagementLink(this.Id);
        }

        public void ResetUserManagementLink(ObjectId providerId, string userName, string password)
        {
            this.Parent.VerifyAdminAccess();
            // The plain password is wrapped in a SecuredString before it is sent to the admin
            // service.
            this.Parent.Admin.ResetUserManagementLink(
                this.Id, providerId, userName, new SecuredString(password));
        }

        public bool IsVisibleInCurrentApplication()
        {
            // With no applications listed the registration is visible everywhere. Because
            // unresolved ids are dropped, a list whose ids all fail to resolve also counts as
            // visible everywhere.
            if (this.Applications == null || this.Applications.Length == 0)
            {
                return true;
            }

            return this.Applications.EmptyIfNull().Contains(ApplicationContext.Descriptor);
        }

        public bool TryRemoveSsoProvider(ObjectId id)
        {
            // The list comes from the getter, so it always includes ObjectId.Empty. Removing Empty
            // returns true, but the setter's comparison re-adds it, so nothing is written.
            List<ObjectId> ssoProvider = this.AuthenticationSystems.ToList();
            if (ssoProvider.Remove(id))
            {
                this.AuthenticationSystems = ssoProvider.ToList();
                return true;
            }

            return false;
        }

        public bool TryAddSsoProvider(ObjectId id)
        {
            // Since the getter already yields ObjectId.Empty, adding Empty always returns false.
            List<ObjectId> ssoProvider = this.AuthenticationSystems.EmptyIfNull().ToList();
            if (!ssoProvider.Contains(id))
            {
                ssoProvider.Add(id);
                this.AuthenticationSystems = ssoProvider.ToList();
                return true;
            }

            return false;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{0} ({1})", this.Name, this.Id);
        }

        #endregion

        #region Implementation of ITypedServiceProvider

        public T Service<T>() where T : class
        {
            // IUserData is the only service this provider offers; other types go to
            // AssertServiceNotSupported, and null is returned only if that call returns.
            if (typeof(T) == typeof(IUserData))
            {
                return (T)this.UserData;
            }

            TypedServiceProvider.AssertServiceNotSupported<T>();

            return null;
        }

        #endregion

        protected override RepositoryRegistrationAdminInfo LoadData()
        {
            // Reloads the record from the server by Id.
            return this.Parent.Admin.GetRegistration(this.Id);
        }

        protected override void DoSave(RepositoryRegistrationAdminInfo contract, object context)
        {
            // Both checks run before any server call, and an empty string is rejected the same way
            // as null.
            if (string.IsNullOrEmpty(this.Name))
            {
                throw new ValidationException("Name of repository registration cannot be null.");
            }

            if (string.IsNullOrEmpty(this.ConnectionString))
            {
                throw new ValidationException("Connection string of repository registration cannot be null.");
            }

            // Without a pending value, the contract keeps the IsMaster it was created with.
            if (this._isMasterTemp.HasValue)
            {
                contract.IsMaster = this._isMasterTemp.Value;
            }

            // UpdateLocal runs only after the server save returns, so if SaveServer throws, Data
            // and the pending master flag stay as they were.
            this.Parent.SaveServer(this, contract, context as RepositoryRegistrationSaveArguments);

            this.UpdateLocal(contract, context);
        }

        protected override void DoRemove(ObjectId id, object context)
        {
            this.Parent.VerifyAdminAccess();
            // Ignores the id parameter and removes by this registration's own Id.
            this.Parent.RemoveInternal(this.Id);
        }

        protected override bool UpdateLocal(RepositoryRegistrationAdminInfo data, object context)
        {
            // The saved contract becomes the local Data, and the pending flag is cleared because
            // the contract now carries its value.
            this.Data = data;

            this._isMasterTemp = null;

            return true;
        }

        protected override ObjectId DoAdd(RepositoryRegistrationAdminInfo contract, object context)
        {
            // Registrations cannot be created through this object; any add path ends here.
            throw new NotSupportedException();
        }

        #region Overrides of ClientObject<ObjectId,RepositoryRegistrationAdminInfo>

        public override RepositoryRegistrationAdminInfo CreateContract()
        {
            // Builds the contract with the copy constructor from the current Data.
            return new RepositoryRegistrationAdminInfo(this.Data);
        }

        #endregion

        public void OnRemoved()
        {
            // Releases this registration's UserData once it has been removed.
            this.UserData.Dispose();
        }
    }
}
