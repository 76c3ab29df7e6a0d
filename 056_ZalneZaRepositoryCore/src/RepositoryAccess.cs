/*
 * Connects this instance to one repository registration, reads and updates its database settings,
 * runs transactional bulk inserts, authenticates users and changes or validates passwords of
 * manually managed SSO users. Connect must run first: the first call initializes the instance and
 * later calls only validate against that same registration. Each authentication path writes a
 * Logon audit entry from a finally block, so the entry is written whether the attempt returns or
 * throws. Shared state is the address list fixed in the constructor, a descriptor object created
 * once and refreshed on every read, and the list of deserialized tickets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Authentication;
using ZalneZa.Repository.Core.Sso;
using ZalneZa.Log;
using ZalneZa.Service.Common;
using ZalneZa.Repository.Resources;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Security;
using AuthenticationException = ZalneZa.Common.Security.AuthenticationException;
using SecurityException = ZalneZa.Common.Security.SecurityException;

namespace ZalneZa.Repository.Core
{
  internal partial class RepositoryAccess : RepositoryBase, IRepositoryAccess, ICachedTicketAuthenticationHandler, IRepositoryAdmin
  {
    /// <summary>
    /// Fixed once in the constructor and never left null or empty, because the check below falls
    /// back to the loopback address.
    /// </summary>
    private string _addressesIp;

    /// <summary>
    /// Created lazily by GetRepositoryDatabaseDescriptor, and that same instance is returned on
    /// every later call.
    /// </summary>
    private RepositoryDatabaseDescriptor _databaseDescriptor;

    private bool? _auditActive;

    /// <summary>
    /// AuthenticateTicket appends each ticket here before validating it, so tickets that then fail
    /// validation are kept too; nothing here removes entries.
    /// </summary>
    private readonly List<AuthenticationTicket> _tickets = new List<AuthenticationTicket>();

    public RepositoryAccess(IRepositoryRegistrationProvider registrationProvider, IReplicationProvider replicationProvider) : base(registrationProvider, replicationProvider)
    {
      // Keeps only addresses on interfaces that are up, in the Preferred detection state and
      // without an infinite (uint.MaxValue) preferred lifetime, joined into one comma-separated
      // string.
      // Mono does not implement the detection state on Linux; the loopback address below stands in then.
      try
      {
        _addressesIp = NetworkInterface.GetAllNetworkInterfaces().Where((NetworkInterface ni) => ni.OperationalStatus == OperationalStatus.Up).SelectMany((NetworkInterface ni) => ni.GetIPProperties().UnicastAddresses).Where((UnicastIPAddressInformation ua) => ua.DuplicateAddressDetectionState == DuplicateAddressDetectionState.Preferred && ua.AddressPreferredLifetime != uint.MaxValue).Select((UnicastIPAddressInformation ua) => ua.Address.ToString()).ToCommaSeparatedList();
      }
      catch (NotImplementedException)
      {
      }
      // Covers both an empty joined result and the null left behind when the catch above swallowed
      // NotImplementedException.
      if (string.IsNullOrEmpty(_addressesIp))
      {
        _addressesIp = IPAddress.Loopback.ToString();
      }
    }

    #region Implementation of IRepositoryAccess

    /// <summary>
    /// Connects access to repository with given descriptor.
    /// </summary>
    /// <param name="descriptor">Repository connection descriptor used to connect access to repository.</param>
    /// <returns>User originally requested repository connection descriptor, which should be altered based on repository response.</returns>
    public UserAuthentication Connect(RepositoryConnectionDescriptor descriptor)
    {
      // The null check comes first so that Validation.Validate never receives a null descriptor.
      ArgumentValidator.IsNotNull("descriptor", descriptor);
      Validation.Validate(descriptor);
      // If the instance was initialized for registration A and is later called with registration
      // B, it throws instead of answering for A.
      if (IsInitialized)
      {
        if (descriptor.RegistrationId != Registration.Id)
        {
          throw new RepositoryException(GetType(), "Repository access used to access wrong repository '{0}'.", descriptor.RegistrationId);
        }
        return Validate(descriptor);
      }
      else
      {
        UserAuthentication result = Initialize(descriptor);

        // Initialization has already run when this check executes, so if it throws, the repository
        // stays initialized but the caller receives no authentication.
        ValidateSystemUser(result);

        return result;
      }
    }

    /// <summary>
    /// Disconnects access to repository.
    /// </summary>
    public void Disconnect()
    {
      // Returns without contacting the registration provider when the instance is already
      // destroyed.
      if (IsDestroyed)
      {
        return;
      }
      RegistrationProvider.DisconnectRepository(Registration.Id);
    }

    public RepositoryDatabaseDescriptor GetRepositoryDatabaseDescriptor()
    {
      if (_databaseDescriptor == null)
      {
        // The repository identifier and schema version are read from the connector only on the
        // first call.
        _databaseDescriptor = new RepositoryDatabaseDescriptor
          {
            RepositoryIdentifier = Connector.RepositoryId,
            DatabaseSchemaVersion = Connector.DatabaseSchemaVersion
          };
      }

      // The timeout, auditing flag and database time are overwritten on every call, so a caller
      // still holding the object from an earlier call sees the new values.
      _databaseDescriptor.CommandTimeout = Connector.GetCommandTimeout();

      _databaseDescriptor.SecurityAuditingEnabled = GetAuditActive();
      _databaseDescriptor.CurrentDatabaseTime = CurrentSsoDatabaseTime;

      return _databaseDescriptor;
    }

    public void UpdateRepositoryDatabaseDescriptor(RepositoryDatabaseDescriptor descriptor, ObjectId providerId, AuthenticationContext authentication)
    {
      // Each setting is written only when it differs from the current value, so an unchanged
      // descriptor causes no writes; providerId and authentication are used only for the auditing
      // change.
      if (GetAuditActive() != descriptor.SecurityAuditingEnabled)
      {
        SetAuditActive(descriptor.SecurityAuditingEnabled, providerId, authentication);
      }

      if (GetCommandTimeout() != descriptor.CommandTimeout)
      {
        SetCommandTimeout(descriptor.CommandTimeout);
      }
    }

    public List<TypedObjectData> BulkInsert(ObjectDescriptorPacket resultObjectTypePacket, List<TypedObjectData> data, bool createUniqueNames, bool performCheckin, bool recursive, string comment)
    {
        // Rejects null and empty lists before any transaction is opened.
        ArgumentValidator.IsTrue("data", data != null && data.Count > 0);

        // All inserts, check-ins and reads share one transaction: a failure on any item rolls back
        // the items already inserted and rethrows the original exception.
        BeginTransaction();

        List<TypedObjectData> result = new List<TypedObjectData>();

        var resultObjectType = resultObjectTypePacket.Unwrap();
        try
        {
            foreach (var dataPair in data)
            {
                var objectType = dataPair.ObjectTypePacket.Unwrap();

                var loadedProps = Insert(objectType, dataPair.Data, createUniqueNames);

                // The id of the new object is taken from the first element of the returned
                // properties.
                var objectId = loadedProps[0].ToObjectId();

                if (performCheckin)
                {
                    Checkin(objectType, objectId, recursive, comment);
                }

                // A null result type returns every inserted object; otherwise only the matching
                // ones are returned. For example, items of types A, A and B with result type B
                // yield one entry.
                if (resultObjectType == null || resultObjectType == objectType)
                {
                    // The object is read back after the optional check-in, so the returned data
                    // reflects that check-in.
                    result.Add(new TypedObjectData
                    {
                        Data = SelectObject(objectType, objectId, DataLoadingType.Immediate, DataReturnType.Remote),
                        ObjectTypePacket = dataPair.ObjectTypePacket
                    });
                }
            }

            CommitTransaction();
        }
        catch (Exception)
        {
            RollbackTransaction();
            throw;
        }

        return result;
    }

    public List<SsoProviderDescriptor> GetSsoProviders()
    {
      return SsoProviders.Select(p => p.GetDescriptor()).ToList();
    }

    public AuthenticationResult Authenticate(ObjectId providerId, AuthenticationContext authentication, string applicationContext)
    {
      ArgumentValidator.IsNotNull("providerId", providerId);
      ArgumentValidator.IsNotNull("authentication", authentication);

      // Declared outside the try block so that the finally block can tell the outcome; it stays
      // null when AuthenticateUser throws.
      AuthenticationResult result = null;
      try
      {
        result = AuthenticateUser(providerId, authentication, applicationContext);

        return result;
      }
      finally
      {
        // The audit name is chosen in this order: the authenticated user, then the supplied user
        // name, then the provider's current user.
        string user = null;
        try
        {
          if (result != null && result.UserAuthentication != null)
          {
            user = result.UserAuthentication.User.Name;
          }
          else if (authentication.UserName != null)
          {
            user = authentication.UserName.Value;
          }

          if (string.IsNullOrEmpty(user))
          {
            user = AuthenticationSystems.Get(providerId).GetCurrentUser();
            if (string.IsNullOrEmpty(user))
            {
              throw new Exception("Cannot obtain current user for the provider " + providerId);
            }
          }
        }
        catch (Exception e)
        {
          // Any failure while resolving the name, including the provider lookup, is logged and
          // replaced so that the audit entry is still written and the authentication outcome still
          // propagates.
          ApplicationContext.Log.Error(GetType(), e, "Failed to obtain user for logon.");
          user = "<unknown>";
        }

        // Runs on success and on exceptions alike; the message is "Failure" whenever there is no
        // result or no user authentication.
        Audit(new AuditInfo
        {
          Application = ApplicationContext.Descriptor.Id,
          AuditType = AuditType.Logon,
          Message = result == null || result.UserAuthentication == null ? "Failure" : "Success",
          Process = ApplicationContext.AuditIdentifier,
          User = user
        });
      }
    }

    public AuthenticationResult AuthenticateTicket(string ticketStr)
    {
      ArgumentValidator.IsNotNullOrEmpty("ticketStr", ticketStr);

      var ticket = TicketFormatter.Deserialize(ticketStr);
      _tickets.Add(ticket);

      AuthenticationResult result = null;
      try
      {
        // The user authentication comes from ValidateUser, while the password lifetime is read
        // directly from the ticket.
        result = new AuthenticationResult(ValidateUser(ticket), ticket.PasswordLifeTime);
        return result;
      }
      finally
      {
        // The name on the ticket is audited whatever the validation outcome.
        Audit(new AuditInfo
        {
          Application = ApplicationContext.Descriptor.Id,
          AuditType = AuditType.Logon,
          Message = result == null || result.UserAuthentication == null ? "Failure" : "Success",
          Process = ApplicationContext.AuditIdentifier,
          User = ticket.Name
        });
      }
    }

    public AuthenticationResult Authenticate(AuthenticationResult existingAuthentication, DateTime timestamp)
    {
      ArgumentValidator.IsNotNull("existingAuthentication", existingAuthentication);

      var ticket = TicketFormatter.Deserialize(existingAuthentication.UserAuthentication.Ticket);
      // Validity grows by the time elapsed since the timestamp: a timestamp ten minutes old adds
      // ten minutes, and a future timestamp gives a negative span.
      ticket = ticket.IncreaseValidity(DateTime.UtcNow - timestamp);

      var ticketStr = TicketFormatter.Serialize(ticket);

      AuthenticationResult result = null;
      try
      {
        // Only the ticket string changes; the user, short name, provider and password lifetime are
        // copied from the existing authentication.
        result = new AuthenticationResult(
          new UserAuthentication(existingAuthentication.UserAuthentication.User,
                                 existingAuthentication.UserAuthentication.UserShortName,
                                 existingAuthentication.UserAuthentication.AuthenticationProvider, ticketStr),
          existingAuthentication.PasswordLifeTime);

        return result;
      }
      finally
      {
        // No user or provider check happens in this method, so the audit entry and the info log
        // always report success.
        Audit(new AuditInfo
        {
          Application = ApplicationContext.Descriptor.Id,
          AuditType = AuditType.Logon,
          Message = "Success",
          Process = ApplicationContext.AuditIdentifier,
          User = ticket.Name
        });
        ApplicationContext.Log.Info(GetType(), "Cached ticket authentication of user '{0}' succesfull.",
          existingAuthentication.UserAuthentication.User.Name);
      }
    }

    public bool ChangeUserPassword(string username, SecuredString oldPassword, SecuredString newPassword)
    {
      ArgumentValidator.IsNotNullOrEmpty("username", username, "Name of user whose password is about to be changed wasn't specified.");
      ArgumentValidator.IsNotNull("oldPassword", oldPassword);
      // The predicate guarantees that Value is non-null before its Length is read on the next
      // line.
      ArgumentValidator.IsNotNull("newPassword", newPassword, () => newPassword.Value != null);
      ArgumentValidator.IsLessThan("newPassword", newPassword.Value.Length, 100);

      CheckState();

      var repository = SsoRepository;

      ArrayList userProperties = null;

      bool existingUser;

      // Throws when no manual user has that name; the out flag is passed unchanged to the overload
      // that stores the change.
      userProperties = GetManualUserOrThrow(username, out existingUser);

      UserDescriptor currentUser;
      // Without a user context the current user is null, and the store below then runs under the
      // system user.
      try
      {
        currentUser = RepositoryUserContext.UserDescriptor;
      }
      catch (SecurityException)
      {
        currentUser = null;
      }

      string userSecuritySettingsXml = (string)userProperties[ObjectDescriptors.SsoManualUser.Properties.UserSecurity.Index];
      string name = (string)userProperties[ObjectDescriptors.SsoManualUser.Properties.Name.Index];
      // The old password is passed only here; a null validator is reported as a wrong password.
      var securityValidator = DoValidatePassword(newPassword.Value, name, userSecuritySettingsXml, currentUser, userProperties, oldPassword);

      if (securityValidator == null)
      {
        throw new WrongPasswordException(GetType());
      }

      // Before system values are stripped, the new password is stored, the force-change flag is
      // cleared to 0 and the password date is set to the database time.
      userProperties[ObjectDescriptors.SsoManualUser.Properties.Password.Index] = newPassword.Value;
      userProperties[ObjectDescriptors.SsoManualUser.Properties.ForcePasswordChange.Index] = 0;
      userProperties[ObjectDescriptors.SsoManualUser.Properties.PasswordDate.Index] = CurrentSsoDatabaseTime;

      var ssoUserProperties = ObjectTypes[ObjectDescriptors.SsoManualUser].RemoveSystemValues(userProperties);

      // The id is read from the stripped array at the common id property index.
      var id = ssoUserProperties[ObjectProperties.IdProperty.Index].ToObjectId();

      if (currentUser == null)
      {
        // The system user context applies only inside the using block and ends when the call
        // returns or throws.
        using (RepositoryUserContext.WithUser(SystemUser.User))
        {
          return ChangeUserPassword(repository, id, ssoUserProperties, existingUser);
        }
      }

      return ChangeUserPassword(repository, id, ssoUserProperties, existingUser);
    }

    public void ValidatePassword(SecuredString password, string userName, string userSecuritySettings, bool existingUser)
    {
      ArgumentValidator.IsNotNullOrWhiteSpace("userName", userName);
      
      UserDescriptor currentUser;
      try
      {
        currentUser = RepositoryUserContext.UserDescriptor;
      }
      catch (SecurityException)
      {
        currentUser = null;
      }

      ArrayList userProperties = null; //required only, if checking for password uniqueness
      if (existingUser) //required only, if checking for password uniqueness
      {
        bool externalAuthenticationRequired;
        // For an existing user, the stored security settings replace the ones the caller supplied.
        userProperties = GetManualUserOrThrow(userName, out externalAuthenticationRequired);
        userSecuritySettings = (string)userProperties[ObjectDescriptors.SsoManualUser.Properties.UserSecurity.Index];
      }
      
      // Unlike in ChangeUserPassword, the returned validator is ignored here and no old password
      // is passed.
      DoValidatePassword(password.Value, userName, userSecuritySettings, currentUser, userProperties);
    }
    #endregion
  }
}
