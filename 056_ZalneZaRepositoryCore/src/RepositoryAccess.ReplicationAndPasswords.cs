using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using AuthenticationException = ZalneZa.Common.Security.AuthenticationException;
using SecurityException = ZalneZa.Common.Security.SecurityException;
using ZalneZa.Common.Service;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Replication;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Authentication;
using ZalneZa.Repository.Core.Connection;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Service.Common;
using ZalneZa.Repository.Resources;
using SsoPermission = ZalneZa.Repository.Metadata.Objects.PermissionID.SsoPermission;
using SsoSettings = ZalneZa.Repository.Core.Authentication.SsoSettings;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Execute operations on end users area.
    /// </summary>
    partial class RepositoryAccess
    {
        /// <summary>
        /// Selects the list of ids for the object history.
        /// The history is ordered descending by CreatedOn and CreatedBy.
        /// 
        /// The first array item of the returned list is the full
        /// object, the second is empty and the third is the first
        /// history.
        /// 
        /// If the list only contains one array item, the object has
        /// no history and no data has been returned.
        /// 
        /// CreatedOn and CreatedBy are not returned as they should
        /// be known.
        /// </summary>
        /// <param name="objectTypePacket">The type of the object for which the
        /// history should be retrieved.</param>
        /// <param name="objectId">The id of the object for which the history
        /// should be retrieved.</param>
        /// <returns>Returns the list of history entries.</returns>
        [LogMethodWithDetail]
        public List<ArrayList> SelectHistoryIds(ObjectDescriptorPacket objectTypePacket, ObjectId objectId)
        {
            #region Validation
            ArgumentValidator.IsNotNull("objectTypeId", objectTypePacket);
            ArgumentValidator.IsNotNullOrEmpty("objectId", objectId);

            CheckState();
            #endregion

            ObjectDescriptor objectType = objectTypePacket.Unwrap();
            string spName = ObjectTypes.GenerateSpName(SelectSpCode.SelectStatus, objectType, null);
            // The status procedure name is used together with the logical-history type; the
            // parameter is passed by reference and may be changed by the call.
            SpParameter parameter = new SpParameter { Type = StoredProcedureType.SelectLogicalHistory, ObjectId = objectId };

            // The user id is resolved for the system user, so reading history does not depend on
            // the caller's identity.
            ObjectId userId = GetUserId(objectType, SystemUser.User);

            return this.Connector.CallSpToRows(spName, userId, ref parameter, null, ObjectTypes[objectType].ConvertHistoryStamp);
        }

        /// <summary>
        /// Checks if history is enabled. This is 
        /// done by counting all object types that use history.
        /// </summary>
        /// <returns>Returns true, if at least one object type uses history.</returns>
        [LogMethodWithDetail]
        public bool IsHistoryEnabled()
        {
            #region Validation
            CheckState();
            #endregion

            // UseHistory is compared as the string '1'.
            object result = this.Connector.RunSqlScalar("select count(*) from sObjType where UseHistory = '1'");
            bool reached = System.Convert.ToInt32(result) > 0;
            return reached;
        }

        /// <summary>
        /// Copies the repository content to the replication target repository.
        /// </summary>
        /// <param name="config">The repository replication configuration.</param>
        /// <param name="targetRepository">The target repository</param>
        [LogMethodWithDetail]
        public void CopyData(ReplicationConfiguration config, ObjectId targetRepository)
        {
            #region Validation
            ArgumentValidator.IsNotNull("config", config);
            #endregion

            if (ReplicationProvider != null)
            {
                // The cast assumes the provider returns a RepositoryAccess; any other result gives
                // null and fails on first use below.
                var targetService = ReplicationProvider.CopyData(this, config, targetRepository) as RepositoryAccess;

                // after data is copied from a live system to a new repository, use the ticket of the system user to
                // enable write access to the repository
                if (config.Area == ReplicationArea.All || config.Area == ReplicationArea.Metadata || config.Area == ReplicationArea.Data)
                {
                    // The system ticket is authenticated on the target before any further calls,
                    // because the steps below need write access.
                    targetService.AuthenticateTicket(SystemUser.Ticket);
                }
                if (config.Area == ReplicationArea.All || config.Area == ReplicationArea.Metadata)
                {
                    // The cached providers are refreshed before the authentication systems are
                    // synchronized, so the synchronization reads the copied providers.
                    targetService.SsoProviders.Refresh();
                    ReplicationProvider.SynchronizeAuthenticationSystems(targetRepository);
                }
                if (config.Area == ReplicationArea.All)
                {
                    // set correct audit setting and timeout settings
                    if (config.AuditSetting)
                    {
                        // Audit is only switched on, never off; with AuditSetting false the target
                        // keeps whatever setting was copied.
                        targetService.SetAuditActive(true, RepositoryUserContext.UserDescriptor, false, false);
                    }

                    targetService.SetCommandTimeout(config.CommandTimeout);
                }
            }
            else
            {
                Log.Error("Cannot copy repository data to repository '{0}'. ReplicationProvider is not set.", targetRepository);
            }
        }

        /// <summary>
        /// Exports the Repository in an Export-Stream.
        /// </summary>
        /// <param name="config">The configuration of the replication.</param>
        /// <returns>Returns the stream for the export.</returns>
        [LogMethodWithDetail]
        public ReplicationDataStream ExportData(ReplicationConfiguration config)
        {
            #region Validation
            ArgumentValidator.IsNotNull("config", config);
            #endregion

            string[] definition = null;

            if (ReplicationProvider != null)
            {
                // check if replication is to a database of the same type
                if (config.Area == ReplicationArea.All || config.Area == ReplicationArea.Metadata)
                {
                    // Only the link's registration id is exported, not its connection string; the
                    // importer resolves the settings by that id.
                    if (this.SsoLink != null &&
                        this.SsoLink.IsDefined &&
                        this.SsoLink.RegistrationId != null)
                    {
                        // The flag is set on the caller's config object, so it is still set after
                        // this call returns.
                        config.HasSsoLink = true;

                        definition = new string[] { "SsoLinkConnectionString", this.SsoLink.RegistrationId.ToString() };
                    }
                }

                Stream stream = ReplicationProvider.ExportData(this, config, definition);
                return new ReplicationDataStream(stream);
            }
            else
            {
                Log.Error("Cannot export repository data. ReplicationProvider is not set.");
                // Callers get null, not an exception, when no replication provider is set.
                return null;
            }
        }

        /// <summary>
        /// Imports the specified stream into the Repository.
        /// </summary>
        /// <param name="config">The configuration of the replication.</param>
        /// <param name="replicationData">The replication data stream</param>
        [LogMethodWithDetail]
        public void ImportData(ReplicationConfiguration config, ReplicationDataStream replicationData)
        {
            #region Validation
            ArgumentValidator.IsNotNull("config", config);
            #endregion

            if (ReplicationProvider != null)
            {
                // A null replicationData throws here, because only config is validated.
                ReplicationProvider.ImportData(this, config, replicationData.Stream, ReplicationCustomDataHandler);

                if (config.Area == ReplicationArea.All || config.Area == ReplicationArea.Metadata || config.Area == ReplicationArea.Data)
                {
                    this.AuthenticateTicket(SystemUser.Ticket);
                }

                if (config.Area == ReplicationArea.All || config.Area == ReplicationArea.Metadata)
                {
                    // refresh the cached Sso providers before registering the authorization objects of the replicated user administration
                    this.SsoProviders.Refresh();

                    // Consistency is enforced as the system user, since the replicated user
                    // administration may not grant the caller the rights this needs.
                    using (RepositoryUserContext.WithUser(SystemUser.User))
                    {
                        this.SsoProviders.EnsureDatabaseConsistency();
                    }
                    ReplicationProvider.SynchronizeAuthenticationSystems(config.RepositoryId);
                }

                // Unlike CopyData, an import changes audit and timeout settings only when
                // UpdateSystemSettings is also set.
                if (config.Area == ReplicationArea.All && config.UpdateSystemSettings)
                {
                    // set correct audit setting and timeout settings
                    if (config.AuditSetting)
                    {
                        this.SetAuditActive(true, RepositoryUserContext.UserDescriptor, false, false);
                    }

                    this.SetCommandTimeout(config.CommandTimeout);
                }
            }
            else
            {
                Log.Error("Cannot import repository data. ReplicationProvider is not set.");
            }
        }

        public void ProtocolAction(ProtocolActionDescriptor descriptor)
        {
            // Reading descriptor.IsValid to pass as an argument means a null descriptor throws a
            // NullReferenceException before the validator runs.
            ArgumentValidator.IsNotNull("ProtocolActionDescriptor", descriptor, descriptor.IsValid);

            ObjectId userId;
            IDatabaseConnector connector;
            // Without an object type, the action is logged under the current user id on the
            // repository's own connector.
            if (descriptor.ObjectTypePacket != null)
            {
                ObjectDescriptor objType = descriptor.ObjectTypePacket.Unwrap();
                userId = GetUserId(objType, RepositoryUserContext.UserDescriptor);
                connector = GetConnector(objType);
            }
            else
            {
                userId = RepositoryUserContext.UserDescriptor.Id;
                connector = this.Connector;
            }
            connector.ProtocolAdministrationAction(userId, descriptor.Group, descriptor.Module, descriptor.Description);
        }

        public ProtocolInfo[] GetProtocols(string[] modules)
        {
            ArgumentValidator.IsNotNull("user", RepositoryUserContext.UserDescriptor);
            // Only users with the AdministerCOS permission may read the logs.
            AssurePermission(RepositoryUserContext.UserDescriptor, PermissionID.RepositoryPermission.AdministerCOS, "Administer Repository");

            try
            {
                DataTable protocol = this.Connector.SelectProtocols(modules);
                List<ProtocolInfo> info = new List<ProtocolInfo>();
                foreach (DataRow row in protocol.Rows.Cast<DataRow>())
                {
                    info.Add(new ProtocolInfo 
                    {
                        Description = ZalneZa.Common.Database.Common.DataConversion.ToString(row["Status"]),
                        Module = ZalneZa.Common.Database.Common.DataConversion.ToString(row["Module"]),
                        Time = (DateTime)row["Time"],
                        Group = ZalneZa.Common.Database.Common.DataConversion.ToString(row["Action"]),
                        UserName = ZalneZa.Common.Database.Common.DataConversion.ToString(row["User"])
                    });
                }

                return info.ToArray();
            }
            catch (Exception exception)
            {
                Log.Error(3010, exception,
                        "Failed to retrieve protocols from database."
                        + " See inner exception for more details.");
                throw;
            }
        }

        /// <summary>
        /// Returns a service requested by "T".
        /// </summary>
        /// <typeparam name="T">The requested service type.</typeparam>
        public override T Service<T>()
        {
            // This class answers for ICachedTicketAuthenticationHandler itself; every other
            // service type is resolved by the base class.
            if (typeof(T) == typeof(ICachedTicketAuthenticationHandler))
            {
                return (T)((object)this);
            }
            else
            {
                return base.Service<T>();
            }
        }

        /// <summary>
        /// Loads and checks the given manual user, or throws an exception.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="isCheckedOut">The usermode.</param>
        /// <returns>The user record of the manual user.</returns>
        /// <exception cref="SecurityException">
        /// - if the given manual user doesn't exist.
        /// </exception>
        private ArrayList GetManualUserOrThrow(string username, out bool isCheckedOut)
        {
            // Doubling single quotes keeps a name containing ' inside the SQL string literal; a
            // null name becomes an empty literal, which matches no user and ends in the
            // SecurityException.
            string escapedUsername = (username ?? string.Empty).Replace("'", "''");

            // try to find manual user in checkedout state
            List<ArrayList> result = this.SsoRepository.SelectObjects(ObjectDescriptors.SsoManualUser,
                string.Format("Upper(@@Name)=Upper('{0}')", escapedUsername),
                DataLoadingType.SelectNameUserStamp, DataReturnType.Relational);
            isCheckedOut = true;

            // The relational lookup finds the user only while checked out; the multidimensional
            // lookup finds the checked-in record. The out flag records which one matched so
            // ChangeUserPassword knows whether it must check the record out itself.
            if (result == null || result.Count == 0)
            {
                // try checked in manual user
                result = this.SsoRepository.SelectObjects(ObjectDescriptors.SsoManualUser,
                    string.Format("Upper(@@Name)=Upper('{0}')", escapedUsername),
                    DataLoadingType.SelectNameUserStamp, DataReturnType.Multidimensional);
                if (result == null || result.Count == 0)
                {
                    throw new SecurityException(GetType(), 2004, "The user '{0}' is not manual-user or doesn't exist.", username);
                }
                isCheckedOut = false;
            }
            // Only the first matching record is used; the name match is case-insensitive on both
            // sides.
            return result[0];
        }

        /// <summary>
        /// Performs all required steps to check and set a new password for any kind of user, system or Sso based.
        /// </summary>
        /// <param name="newPassword">The new password to set.</param>
        /// <param name="userName">The username.</param>
        /// <param name="userSecurity">The user security.</param>
        /// <param name="currentUser">The current user.</param>
        /// <param name="manualUser">The manual user record, or empty if no manual user should be changed.</param>
        /// <param name="oldPassword">The old password.</param>
        /// <returns>
        /// Returns the security validator, or <c>Null</c> if the old password is incorrect.
        /// </returns>
        private SsoSecurityValidator DoValidatePassword(string newPassword, string userName, string userSecurity,
            UserDescriptor currentUser, ArrayList manualUser = null, SecuredString oldPassword = null)
        {
            // load security settings for this repository, before login
            SsoSettings settings = SsoSettings.Get(this.SsoRepository, currentUser);
            SsoSecurityValidator validator = new SsoSecurityValidator(settings, this.CurrentSsoDatabaseTime);
            validator.SetUserSettings(userSecurity);

            // manual user check
            if (manualUser != null)
            {
                // Check the old password.
                if (oldPassword != null && this.ShouldValidateOldPassword(userName, currentUser))
                {
                    // The stored hash decides case sensitivity for the old password, not the
                    // current settings, so a hash written under an earlier case setting still
                    // compares correctly.
                    string currentPasswordHash = ZalneZa.Common.Database.Common.DataConversion.ToString(manualUser[ObjectDescriptors.SsoManualUser.Properties.Password.Index]);
                    bool currentPasswordCaseSensitive = validator.IsStoredPasswordCaseSensitive(currentPasswordHash);
                    // The culture stored with the user is used for the old password, while the new
                    // password hash below uses the thread UI culture; the two must stay as they
                    // are for the comparisons to match what was stored.
                    string cultureName = manualUser.ReadString(ObjectDescriptors.SsoManualUser.Properties.Culture.Index, string.Empty);

                    string oldPasswordHash = Cryptography.CodePassword(userName, oldPassword.Value, currentPasswordCaseSensitive, cultureName);
                    // A mismatch returns null instead of throwing, so callers must treat a null
                    // validator as a wrong old password.
                    if (currentPasswordHash != oldPasswordHash)
                    {
                        return null;
                    }
                }

                // if password history is enabled, update it
                if (validator.SecuritySettings.PasswordMaximumHistorySize > 0)
                {
                    string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
                    string newPasswordHash = Cryptography.CodePassword(userName, newPassword, validator.SecuritySettings.PasswordCaseSensitive, cultureName);

                    var oldPasswordHistoryHashes = ZalneZa.Common.Database.Common.DataConversion.ToString(manualUser[ObjectDescriptors.SsoManualUser.Properties.PasswordHistory.Index]);
                    // The validator checks the new hash against the stored history and returns the
                    // updated history string, which is written back into the caller's record; the
                    // caller still has to save it.
                    oldPasswordHistoryHashes = validator.ValidatePasswordHistory(oldPasswordHistoryHashes, newPasswordHash);

                    // set the new hashes to the manual user record
                    manualUser[ObjectDescriptors.SsoManualUser.Properties.PasswordHistory.Index] = oldPasswordHistoryHashes;
                }
            }

            // The password rules run for every user, including when no manual user record is
            // given.
            validator.ValidatePassword(newPassword, userName);
            return validator;
        }

        /// <summary>
        /// Returns a flag telling if
        /// "Old password" validation is needed or not, based on the current user's permission.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Logic:
        /// The reset password dialog has an optional "Current Password" textbox, depending on the current user's permission.
        /// The server gets the "old" password only if this textbox is visible (current user == given user).
        /// But if the old password is not given (textbox is empty), it means the following:
        ///  - The password is not required to be validated
        ///  - The password should not be changed at all.
        /// </para>
        /// <para>
        /// Finally,:
        /// because, the ShouldValidateOldPassword is called after we know that the provided user &amp; password is correct,
        /// and it threw exception in case of no permission for the current user, hereafter the algorithm is:
        /// </para>
        /// true: if [currentUser is not known]
        /// true: if [currentUser is the given user and has SSOPermission[EditPassword]]
        /// false: if [currentUser is AdminSystemUser]
        /// false: if [currentUser.HasSSOPermission[AdministerSSO]]
        /// </remarks>
        private bool ShouldValidateOldPassword(string username, UserDescriptor currentUser)
        {
            bool shouldValidateOldPassword;

            // A null current user means a login-time change, so the old password is always
            // required.
            if (currentUser == null)
            {
                /*We are logging in originally, currentUser is not known, but we should validate it's old password. */
                shouldValidateOldPassword = true;
            }
            else if (string.Equals(currentUser.Name, username, StringComparison.InvariantCultureIgnoreCase))
            {
                // Current user is editing his own password.
                if (!this.SsoRepository.Connector.HasSsoPermission(SsoPermission.EditPassword, currentUser.SsoId))
                {
                    Log.Error("User '{0}' has no permission to change the password.", username);
                    throw new NotEnoughPermissionsException(GetType(), "Change Password", SsoPermission.EditPassword);
                }
                shouldValidateOldPassword = true;
            }
            else if (SystemUser.User == currentUser || this.SsoRepository.Connector.HasSsoPermission(SsoPermission.AdministerSSO, currentUser.SsoId))
            {
                // The provided user is the AdminSystem.
                // The provided user has the AdminSso permission.
                shouldValidateOldPassword = false;
            }
            else
            {
               // Any other user changing someone else's password is refused here rather than
               // returning false.
               throw new SecurityException(GetType(), 2004,
                     "User '{0}' has no permission to change the password of user '{1}'.", currentUser.Name, username);
            }

            return shouldValidateOldPassword;
        }

        /// <summary>
        /// Changes password of a user.
        /// </summary>
        /// <param name="sso">The sso repository access object.</param>
        /// <param name="id">The id of the manual user.</param>
        /// <param name="data">The data of the updated password fields.</param>
        /// <param name="isCheckedOut">Is the manual user checked out.</param>
        private bool ChangeUserPassword(RepositoryBase sso, ObjectId id, ArrayList data, bool isCheckedOut)
        {
            // A record already checked out is updated in place; otherwise it is checked out,
            // updated and checked in, and any failure undoes the checkout before rethrowing, so
            // the record is never left checked out by this method.
            if (isCheckedOut)
            {
                sso.Update(ObjectDescriptors.SsoManualUser, id, data, true, true, false);
            }
            else
            {
                try
                {
                    sso.Checkout(ObjectDescriptors.SsoManualUser, id, false, false);
                    sso.Update(ObjectDescriptors.SsoManualUser, id, data, true, true, false);
                    sso.Checkin(ObjectDescriptors.SsoManualUser, id, false, string.Empty);
                }
                catch (Exception)
                {
                    sso.UndoCheckout(ObjectDescriptors.SsoManualUser, id, false);
                    throw;
                }
            }

            // Always true; failures surface only as exceptions.
            return true;
        }

        /// <summary>
        /// Gets the roles of provided user on the provided model.
        /// </summary>
        /// <param name="userAuth">Model for authentication.</param>
        /// <param name="modelId">ID of Model.</param>
        /// <param name="userOrGroupId">ID of User or Group.</param>
        /// <returns>List that contains information about roles.</returns>
        public List<ArrayList> GetModelRolesInternal(UserAuthentication userAuth, ObjectId modelId, ObjectId userOrGroupId)
        {
            #region Validation
            ArgumentValidator.IsNotNull("userAuth", userAuth);
            ArgumentValidator.IsNotNullOrEmpty("modelId", modelId);
            ArgumentValidator.IsNotNullOrEmpty("userOrGroupId", userOrGroupId);

            CheckState();
            #endregion

            var resolver = new UserRegisterer(this);
            // The user or group is registered as an authorization object first, so the roles query
            // can use the id it gets back.
            ObjectId roleUserId = resolver.RegisterAuthorizationObject(userAuth, userOrGroupId);
            return this.Connector.ModelRoles(modelId, roleUserId);
        }

        /// <summary>
        /// Indicates where the permissions of an object should be retrieved from.
        /// This is an optimization to prevent permission checks on unsupported objects.
        /// </summary>
        /// <param name="objectType">The type of the object for which the source is retrieved.</param>
        /// <returns>The permission source that is defined for the 
        /// specified object type or, if the object type is
        /// unsupported, PermissionSource.Unknown. For managed objects
        /// Model is used.</returns>
        private static PermissionSource GetPermissionSource(ObjectDescriptor objectType)
        {
            // A null type means a repository-level check, so it maps to Repository rather than
            // Unknown.
            if (objectType == null)
            {
                return PermissionSource.Repository;
            }

            // These are the managed object types whose permissions come from their model.
            if (objectType == ObjectDescriptors.Project || objectType == ObjectDescriptors.Alea ||
                objectType == ObjectDescriptors.ApplicationBookingStore || objectType == ObjectDescriptors.Reporting ||
                objectType == ObjectDescriptors.DashboardCatalog || objectType == ObjectDescriptors.VisualFramework ||
                objectType == ObjectDescriptors.ModelingModel || objectType == ObjectDescriptors.DataLinkModel)
            {
                return PermissionSource.Model;
            }

            if (objectType == ObjectDescriptors.ReportingFolder || objectType == ObjectDescriptors.ReportingReport
                || objectType == ObjectDescriptors.ReportingBookFolder || objectType == ObjectDescriptors.ReportingBook)
            {
                return PermissionSource.ReportingObject;
            }

            if (objectType == ObjectDescriptors.DashboardFolder
                || objectType == ObjectDescriptors.Dashboard)
            {
                return PermissionSource.DashboardObject;
            }

            // Unknown tells callers to skip permission checks for unsupported types.
            return PermissionSource.Unknown;
        }

        /// <summary>
        /// Handles the replicated custom data.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="data">The data.</param>
        private void ReplicationCustomDataHandler(string dataType, object data)
        {
            // Custom data is matched by the CLR type name, so only string arrays are handled;
            // other payloads are ignored.
            if (dataType == typeof(string[]).ToString())
            {
                // task connection string and abde model sso connection uses array of string
                string[] strArray = data as string[];
                // Element 0 tags the array. Three elements carry a provider type and an encrypted
                // connection string; two elements carry only a registration id, which is what
                // ExportData writes.
                if (strArray != null && strArray[0] == "SsoLinkConnectionString")
                {
                    if (strArray.Length == 3)
                    {
                        // The raw row is written first, and then SsoLink is rebuilt so it reads
                        // the new row instead of keeping the old state.
                        this.ImportOldFormatSsoLink(strArray);
                        // if the target is a sso repository, we recreate the definition without modification
                        this.SsoLink = new SsoLink(this, true);
                    }
                    else if (strArray.Length == 2)
                    {
                        // ask for connection settings by using the ID, not original connection string
                        this.SsoLink = new SsoLink(this, true);
                        SsoLinkDefinition definition = new SsoLinkDefinition(ObjectId.ParseOrNull(strArray[1]));
                        this.SsoLink.SetDefinition(definition);
                        this.SsoLink.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Imports the old sso link settings.
        /// </summary>
        /// <param name="definition">The definition.</param>
        private void ImportOldFormatSsoLink(string[] definition)
        {
            const string InsertSsoLinkTemplate = "insert into sSsoLink (IDSsoLink,IDDBType,Connectionstring,IDRepository) values ('{0}', '{1}', '{2}', NULL)";

            ObjectId providerTypeId = SsoLink.GetProviderTypeId(definition[1]);
            // The string is decrypted from the export form and recoded with the two-way scheme
            // before it is stored.
            String connectionString = Cryptography.CodeTwoWay(Cryptography.Decrypt(definition[2]));
            // Single quotes are doubled so the connection string stays inside the SQL literal.
            String escapedConnectionString = connectionString == null ? null : connectionString.Replace("'", "''");

            // The table is cleared first, so it always ends with exactly this one link row.
            this.Connector.RunSqlVoid("delete from sSsoLink;");
            this.Connector.RunSqlVoid(string.Format(InsertSsoLinkTemplate, ObjectId.NewId(), providerTypeId, escapedConnectionString));
        }

        /// <summary>
        /// Remove the dummy permission from a set of permissions.
        /// </summary>
        /// <param name="permissionIds">The permissions to filter.</param>
        /// <returns>Filtered set of permssions.</returns>
        private static IEnumerable<ObjectId> FilterNoRightPermission(IEnumerable<ObjectId> permissionIds)
        {
            // A null input stays null rather than becoming empty, and filtering is deferred until
            // the result is enumerated.
            return permissionIds == null
                ? null
                : permissionIds.Where(id => id != NoRightsPermissionId);
        }
    }
}
