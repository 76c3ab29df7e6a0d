/*
 * Holds the repository's SSO link definition, read from the administration data when the object is
 * built, and exposes whether it is defined, which registered repository it points to, and the
 * resulting connection string and provider. Edits change only the in-memory definition until Save
 * hands it to the data layer through SetSsoLink. After the write succeeds, an audit event is
 * recorded. The constructor snapshots the repository id and connection as a baseline. IsChanged
 * compares against that baseline, so AuditChanges can choose between a remove, add or change
 * event. The baseline is then reset to the saved values.
 */
using ZalneZa.Repository.Metadata.Objects;
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Audit;
using ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata.Administration
{
	internal class SsoLink : ISsoLink
	{
		private RepositoryAdministration _administration;
		private SsoLinkDefinition _link;
		/// <summary>
		/// Baseline repository id, taken at construction and replaced after each save; AuditChanges
		/// reports it as the previous link target.
		/// </summary>
		private ObjectId _oldRepositoryId;
		private ConnectionStringPacket _oldConnectionString;


		public SsoLink(RepositoryAdministration administration)
		{
			_administration = administration;
			_link = _administration.Data.GetSsoLink();
			_oldRepositoryId = _link.RepositoryId;
			_oldConnectionString = _link.Connection;
		}


		private bool IsChanged
		{
			// When neither value differs from the baseline, AuditChanges records nothing, even
			// though the data layer was still written.
			get { return _oldRepositoryId != _link.RepositoryId || _oldConnectionString != _link.Connection; }
		}


		#region ISsoLink implementation


		public bool IsDefined
		{
			get { return _link.IsDefined; }
			set
			{
				_administration.Repository.CheckPermission(GetType(), PermissionID.RepositoryPermission.AdministerSSOLink);

				_link.IsDefined = value;

				// Clearing the definition also clears its target and connection, so the link no
				// longer differs from a baseline that had values, and AuditChanges records a
				// removal.
				if (!_link.IsDefined)
				{
					_link.RepositoryId = null;
					_link.Connection = null;
				}
			}
		}


		public IRepositoryRegistrationEx Repository
		{
			get
			{
				if (_link.RepositoryId == null)
					return null;

				return ((IRepositoryRegistrationsEx) _administration.Repository.Manager.Registrations)[_link.RepositoryId];
			}
			set
			{
				// Assignments are silently ignored while the link is undefined, so IsDefined must
				// be set to true before a target repository is assigned.
				if (!_link.IsDefined)
					return;

				ArgumentValidator.IsNotNull("value", value);

				// This check runs before the permission check, so a self-link throws
				// SsoLinkException even for callers who lack the permission.
				if (value.Id == _administration.Repository.Registration.Id)
					throw new SsoLinkException(GetType(), "SSO link cannot point to repository itself.");

				_administration.Repository.CheckPermission(GetType(), PermissionID.RepositoryPermission.AdministerSSOLink);

				_link.RepositoryId = value.Id;
			}
		}


		public string ConnectionString
		{
			get
			{
				// Uses the registered repository's connection string when Repository is non-null,
				// and otherwise the connection stored in the link.
				if (_link.IsDefined)
					return (this.Repository != null) ? this.Repository.ConnectionString : _link.Connection.ConnectionString;

				return null;
			}
		}


		public ProviderType ProviderType
		{
			get
			{
				// An undefined link reports SqlServer rather than throwing.
				if (!this.IsDefined)
					return ProviderType.SqlServer;

				return (this.Repository != null) ? this.Repository.Provider : _link.Connection.Provider;
			}
		}


		public void Validate()
		{
			_administration.Repository.CheckPermission(GetType(), PermissionID.RepositoryPermission.AdministerSSOLink);

			_administration.Data.ValidateSsoLink(_link);
		}


		public void Save()
		{
			this.DoSave(null, null, null);
		}


		/// <summary>
		/// The parameterless Save passes nulls here instead, so DoSave builds an
		/// AuthenticationContext with a null user name and password.
		/// </summary>
		public void Save(ISsoProvider provider, string userName, string password)
		{
			ArgumentValidator.IsNotNull("provider", provider);
			ArgumentValidator.IsNotNull("userName", userName);
			ArgumentValidator.IsNotNull("password", password);

			this.DoSave(provider.Type.Id, userName, password);
		}


		#endregion

		private void DoSave(ObjectId providerId, string userName, string password)
		{
			_administration.Repository.CheckPermission(GetType(), PermissionID.RepositoryPermission.AdministerSSOLink);

			AuthenticationContext provisioningUser = new AuthenticationContext(userName, password);

			// The link is persisted before auditing. If SetSsoLink throws, no audit is written and
			// the baseline keeps its old values.
			_administration.Data.SetSsoLink(_link, providerId, provisioningUser);

			this.AuditChanges();

			// The baseline is reset to the saved values, so a later save only audits newer edits.
			_oldRepositoryId = _link.RepositoryId;
			_oldConnectionString = _link.Connection;
		}


		private void AuditChanges()
		{
			if (!this.IsChanged)
				return;

			// An undefined link after a change means the link was removed; the event names the old
			// target.
			if (!this.IsDefined)
			{
				RemoveUserManagementLinkAuditData link = new RemoveUserManagementLinkAuditData
				                                         {
					                                         RepositoryId = RepositoryIdToString(_oldRepositoryId)
				                                         };
				_administration.Repository.AuditNonSoa(AuditEvents.RemoveUserManagementLink, null, link);
			}

			else
			{
				// The builder is parsed from the link's current provider and connection string,
				// and supplies the database and server fields for the audit data.
				IConnectionStringBuilder connectionString = ConnectionStrings.GetConnectionStringBuilder(this.ProviderType, this.ConnectionString);

				// An empty or null old id means a new link, for example null becoming a repository
				// id. Any other change, including a connection-only change with the same id, is
				// audited as a change.
				if (ObjectId.IsNullOrEmpty(_oldRepositoryId))
				{
					AddUserManagementLinkAuditData link = new AddUserManagementLinkAuditData
					                                      {
						                                      Database = this.GetDatabase(connectionString),
						                                      DatabaseServer = this.GetDatabaseServer(connectionString),
						                                      RepositoryId = RepositoryIdToString(_link.RepositoryId)
					                                      };
					_administration.Repository.AuditNonSoa(AuditEvents.AddUserManagementLink, null, link);
				}

				else
				{
					ChangeUserManagementLinkAuditData link = new ChangeUserManagementLinkAuditData
					                                         {
						                                         Database = this.GetDatabase(connectionString),
						                                         DatabaseServer = this.GetDatabaseServer(connectionString),
						                                         OldRepositoryId = RepositoryIdToString(_oldRepositoryId),
						                                         RepositoryId = RepositoryIdToString(_link.RepositoryId)
					                                         };
					_administration.Repository.AuditNonSoa(AuditEvents.ChangeUserManagementLink, null, link);
				}
			}			
		}


		private string RepositoryIdToString(ObjectId repositoryId)
		{
			// Null ids are written to the audit as the literal "<unknown>".
			return (repositoryId != null) ? repositoryId.ToString() : "<unknown>";
		}


		private string GetDatabaseServer(IConnectionStringBuilder connectionString)
		{
			switch (connectionString.ProviderType)
			{
				case ProviderType.SqlServer:
					return ((ISqlConnectionStringBuilder) connectionString).DataSource.ToString();

				case ProviderType.Oracle:
					IOracleConnectionStringBuilder oraConnectionString = (IOracleConnectionStringBuilder) connectionString;
					// Oracle with an advanced description yields "host\servicename"; otherwise the
					// data source's own string form is used.
					return oraConnectionString.DataSource.UseAdvancedDescription
						       ? oraConnectionString.DataSource.Host + "\\" + oraConnectionString.DataSource.AdvancedDescription.ServiceName
						       : oraConnectionString.DataSource.ToString();

				case ProviderType.PostgreSql:
					IPostgreConnectionStringBuilder postgreConnectionString = (IPostgreConnectionStringBuilder) connectionString;
					// PostgreSQL yields "host:port", for example "dbhost:5432".
					return postgreConnectionString.DataSource.Host + ":" + postgreConnectionString.DataSource.Port;

				default:
					// Other providers throw here. Because this runs during auditing, the exception
					// leaves DoSave after SetSsoLink has already stored the link.
					throw new ArgumentOutOfRangeException();
			}
		}


		private string GetDatabase(IConnectionStringBuilder connectionString)
		{
			switch (connectionString.ProviderType)
			{
				case ProviderType.SqlServer:
					return ((ISqlConnectionStringBuilder) connectionString).InitialCatalog;

				case ProviderType.Oracle:
					// For Oracle the user id is reported as the database.
					return connectionString.UserId;

				case ProviderType.PostgreSql:
					return ((IPostgreConnectionStringBuilder) connectionString).Database;

				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
