/*
 * Authenticates a single-sign-on manual user against stored user rows and collects the group names
 * and ids that the user is authorized through. Login is the public entry point. It resets
 * per-attempt state, calls the subclass's DoLogin, and then raises, resets or leaves the stored
 * bad-login counter depending on which exception, if any, came back. Subclasses call
 * TryGetUserPasswordAuthorizationObjects to check the password and walk group membership. That
 * method also sets IsStaticUser and BadLoginCount, which Login reads in its finally block, so
 * those values reflect the user only once DoLogin has reached the user row. Every row write goes
 * through HandleUpdate under the repository system user.
 */
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Security;
using AuthenticationException = ZalneZa.Common.Security.AuthenticationException;
using SecurityException = ZalneZa.Common.Security.SecurityException;
using ZalneZa.Common.Validation;
using ZalneZa.Log;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Resources;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Repository.Core.Authentication
{
	internal abstract class AuthenticationHelper
	{
		/// <summary>
		/// Upper bound on group ids per selection; ReadUserGroups splits a user's direct
		/// memberships into batches of this size.
		/// </summary>
		protected const int RetrieveMaxRows = 70;

		/// <summary>
		/// Used when the user's settings are not case sensitive, for static users, and for the
		/// non-validating comparison path.
		/// </summary>
		private const StringComparison PasswordComparisonCulture = StringComparison.InvariantCultureIgnoreCase;

		/// <summary>
		/// Used only when the active security settings require case-sensitive passwords.
		/// </summary>
		private const StringComparison PasswordComparisonCultureCaseSensitive = StringComparison.InvariantCulture;

		/// <summary>
		/// Serialized settings that replace a user's stored security settings whenever the caller
		/// is the system user; built once in the static constructor.
		/// </summary>
		public static readonly string SystemUserSecuritySettings;

		private static readonly ILogger Log;

		private readonly RepositoryBase _ssoConnection;

		/// <summary>
		/// Filled on the first read of SsoSetting and reused for the life of the instance.
		/// </summary>
		private SsoSettings _ssoSettings;

		/// <summary>
		/// Ids of the user and of every usable group found during the last login; cleared at the
		/// start of each Login.
		/// </summary>
		private ObjectId[] _authObjectIds;

		static AuthenticationHelper()
		{
			Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
			// These fixed values are serialized once, so every system user is validated against
			// the same settings no matter what its row holds.
			var systemUserSecuritySettings = new Common.Metadata.UserSecuritySettings
			{
				AllowNameAsPassword = false,
				MaximumBadLoginAttemps = 999,
				MaximumNumberOfRepeatedCharacters = 999,
				MaximumPasswordHistorySize = 999,
				MaximumPasswordLength = 999,
				MaximumPasswordLifeTime = 9999999,
				MinimumPasswordLength = 999,
				RequestLowerCharInPassword = false,
				UseCaseSensitivePassword = true,
				RequestNumberInPassword = false,
				RequestSpecialCharInPassword = false,
				RequestUpperCharInPassword = false
			};
			SystemUserSecuritySettings = systemUserSecuritySettings.Serialize();
		}

		/// <summary>
		/// Every lookup and update in this class goes through this connection, so it is required.
		/// </summary>
		internal AuthenticationHelper(RepositoryBase ssoConnection)
		{
			ArgumentValidator.IsNotNull("SsoRepository", ssoConnection);
			_ssoConnection = ssoConnection;
		}

		/// <summary>
		/// Set once the user row is read; static users skip account, validity and policy checks and
		/// never have their counter or disabled flag written.
		/// </summary>
		protected bool IsStaticUser { get; set; }

		/// <summary>
		/// Holds the stored counter read from the user row; after a successful login the stored
		/// value is reset only when this is above zero.
		/// </summary>
		protected int BadLoginCount { get; set; }

		protected SsoSettings SsoSetting
		{
			get
			{
				// Loaded lazily on first use; later changes in storage are not seen by this
				// instance.
				return _ssoSettings ?? (_ssoSettings = SsoSettings.Get(_ssoConnection, null));
			}
		}

		protected RepositoryBase SsoConnection
		{
			get
			{
				return _ssoConnection;
			}
		}

		protected long ValidMinutes
		{
			get
			{
				return SsoSetting.TicketTimeout;
			}
		}

		protected ObjectId SsoId
		{
			get
			{
				return SsoSetting.SsoId;
			}
		}

		protected DateTime CurrentTime
		{
			get
			{
				// Database time rather than the local clock, so ticket times and validity checks
				// use the same clock.
				return _ssoConnection.CurrentSsoDatabaseTime;
			}
		}

		public ObjectId[] AuthorizationObjectIds
		{
			get
			{
				return _authObjectIds;
			}

			protected set
			{
				_authObjectIds = value;
			}
		}

		/// <summary>
		/// The exception type it throws decides Login's counter handling: specific
		/// SecurityException types are inspected, and any other exception is passed to
		/// SsoExceptionThrower.
		/// </summary>
		protected abstract AuthenticationTicket DoLogin(AuthenticationCredentials credentials);

		/// <summary>
		/// Clears state left by a previous attempt on this instance, so a failure before the user
		/// row is read counts as a non-static user with no bad logins.
		/// </summary>
		private void Clear()
		{
			IsStaticUser = false;
			BadLoginCount = 0;
			_authObjectIds = null;
		}

		/// <summary>
		/// Example: a manual user with a stored count of 2 enters a wrong password, which raises
		/// AuthenticationException; hasError and addBadCounter are true, so the stored count
		/// becomes 3.
		/// </summary>
		public AuthenticationTicket Login(AuthenticationCredentials credentials)
		{
			ArgumentValidator.IsNotNull("credentials", credentials);
			var hasError = false;
			var addBadCounter = true;
			var needToDisableAccount = false;
			AuthenticationTicket ticket = null;
			try
			{
				Log.Info(2300, "SSO login user '{0}' with password", credentials.UserName);
				Clear();
				ticket = DoLogin(credentials);
				Log.Info(2300, "SSO login user '{0}' succeeded", credentials.UserName);
			}
			catch (SecurityException ex)
			{
				// The types are compared exactly, so subclasses of these exceptions take the
				// default path, where the counter is increased.
				if (ex.GetType() == typeof(BadLoginCountException))
				{
					// Once the bad-login limit is reported, the account is disabled instead of
					// counted, and needToDisableAccount keeps the finally block from counting it
					// again.
					if (!IsStaticUser && !credentials.IsSystemUser)
					{
						DisableAccount(true, credentials.UserName);
						needToDisableAccount = true;
					}
				}
				else if (ex.GetType() == typeof(AccountDisabledException) || ex.GetType() == typeof(ForceNewPasswordException) || ex.GetType() == typeof(PasswordExpiredException))
				{
					// These failures are not wrong-password attempts, so the counter is left
					// unchanged.
					addBadCounter = false;
				}

				hasError = true;
				Log.Info(2300, "SSO login user '{0}' with password failed", credentials.UserName);
				// Rethrows the original exception unchanged after logging; the finally block still
				// runs first.
				throw;
			}
			catch (Exception ex)
			{
				hasError = true;
				Log.Info(2300, "SSO login user '{0}' with password failed", credentials.UserName);
				// If this call returns instead of throwing, ticket stays null and Login returns
				// null.
				SsoExceptionThrower.Throw(ex);
			}
			finally
			{
				// Counter-update errors are logged and swallowed, so they never replace the login
				// result or the exception already in flight.
				try
				{
					if (hasError)
					{
						// Only non-static, non-system manual users have their stored counter
						// changed.
						if (addBadCounter && !needToDisableAccount && !IsStaticUser && !credentials.IsSystemUser && credentials.IsManualUser)
						{
							// bad login
							SetBadLoginCount(credentials.UserName, false);
						}
					}
					else if (BadLoginCount > 0 && !IsStaticUser && !credentials.IsSystemUser && credentials.IsManualUser)
					{
						// reset
						SetBadLoginCount(credentials.UserName, true);
					}
				}
				catch (Exception ex)
				{
					Log.Error(ex, "SetBadLoginCount failed.");
				}
			}

			return ticket;
		}

		/// <summary>
		/// Finds the manual user by exact name with single quotes doubled, then writes the counter
		/// back as 0 or as the stored value plus one (4 becomes 5). Returns false and writes
		/// nothing when no row matches.
		/// </summary>
		private bool SetBadLoginCount(string username, bool reset)
		{
			ArgumentValidator.IsNotNullOrWhiteSpace("username", username);
			_ssoConnection.CheckState();
			var succeed = false;
			var selData = _ssoConnection.SelectObjects(ObjectDescriptors.SsoManualUser, "@@Name='" + username.Replace("'", "''") + "'", DataLoadingType.Basic, DataReturnType.Row);
			if (selData != null && selData.Count > 0)
			{
				var selRow = selData[0];
				var ssoUserId = selRow[ObjectProperties.IdProperty.Index].ToObjectId();
				var badLoginCount = Convert.ToInt32(selRow[ObjectDescriptors.SsoManualUser.Properties.BadLoginCount.Index]);
				selRow[ObjectDescriptors.SsoManualUser.Properties.BadLoginCount.Index] = reset ? 0 : ++badLoginCount;
				// System values are removed from the selected row before it is used as update
				// input.
				var inputRow = _ssoConnection.ObjectTypes[ObjectDescriptors.SsoManualUser].RemoveSystemValues(selRow);
				HandleUpdate(ObjectDescriptors.SsoManualUser, ssoUserId, inputRow);
				succeed = true;
			}

			return succeed;
		}

		/// <summary>
		/// Uses the same lookup as SetBadLoginCount and writes 1 or 0 into the AccountDisabled
		/// column; returns false when the user is not found.
		/// </summary>
		private bool DisableAccount(bool disable, string username)
		{
			ArgumentValidator.IsNotNull("username", username);
			_ssoConnection.CheckState();
			var succeed = false;
			var selData = _ssoConnection.SelectObjects(ObjectDescriptors.SsoManualUser, "@@Name='" + username.Replace("'", "''") + "'", DataLoadingType.Basic, DataReturnType.Row);
			if (selData != null && selData.Count > 0)
			{
				var selRow = selData[0];
				selRow[ObjectDescriptors.SsoManualUser.Properties.AccountDisabled.Index] = disable ? 1 : 0;
				var ssoUserId = selRow[ObjectProperties.IdProperty.Index].ToObjectId();
				var inputRow = _ssoConnection.ObjectTypes[ObjectDescriptors.SsoManualUser].RemoveSystemValues(selRow);
				HandleUpdate(ObjectDescriptors.SsoManualUser, ssoUserId, inputRow);
				succeed = true;
			}

			return succeed;
		}

		/// <summary>
		/// Writes the row as the repository system user and then calls HandleObjectInvalidation for
		/// the id. A checked-out object is checked out, updated and checked in here; a static one
		/// raises CannotEditStaticUserException instead.
		/// </summary>
		private void HandleUpdate(ObjectDescriptor objectType, ObjectId id, ArrayList row)
		{
			using (RepositoryUserContext.WithUser(_ssoConnection.SystemUser.User))
			{
				try
				{
					_ssoConnection.Update(objectType, id, row, false, false, false);
					_ssoConnection.HandleObjectInvalidation(id);
				}
				catch (RepositoryDatabaseException ex)
				{
					if (ex.ErrorType == Common.Exceptions.RepositoryDatabaseExceptionType.ObjectCheckedOutException)
					{
						if (_ssoConnection.IsObjectStatic(id))
						{
							// Thrown from inside a catch clause, so the general catch below does
							// not wrap it and it reaches the caller unchanged.
							throw new CannotEditStaticUserException(GetType());
						}

						// Exceptions from this checkout, update and checkin sequence also
						// propagate unwrapped.
						_ssoConnection.Checkout(objectType, id, false, false);
						_ssoConnection.Update(objectType, id, row, false, false, false);
						_ssoConnection.Checkin(objectType, id, false, string.Empty);
						_ssoConnection.HandleObjectInvalidation(id);
					}
					else
					{
						throw new RepositoryException(GetType(), ex.Message, ex);
					}
				}
				catch (Exception ex)
				{
					// Any other failure is wrapped in RepositoryException, with the original as
					// the inner exception.
					throw new RepositoryException(GetType(), ex.Message, ex);
				}
			}
		}

		/// <summary>
		/// Matches the user by case-insensitive name and checks the password, throwing
		/// AuthenticationException or a validator exception on failure. On success, ids holds the
		/// user id first and then the group ids in discovery order, and the returned list holds the
		/// matching group names. With validateUser false, only the password match is checked.
		/// </summary>
		protected IList<string> TryGetUserPasswordAuthorizationObjects(string userName, string encryptedPassword, string plainPassword, out ObjectId[] ids, SsoSecurityValidator securityValidator, bool validateUser, bool systemUser)
		{
			var strList = new HashList<string>();
			var serverTime = _ssoConnection.CurrentSsoDatabaseTime;

			// step 1: get manual user
			var manualUsers = _ssoConnection.SelectObjects(ObjectDescriptors.SsoManualUser, NameWhereClause(ObjectDescriptors.SsoManualUser.Properties.Name.Name, userName), DataLoadingType.Basic, DataReturnType.Row);
			if (manualUsers == null || manualUsers.Count == 0)
			{
				throw new ZalneZa.Common.Security.AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);
			}

			var userRow = manualUsers[0];
			var userId = userRow[ObjectProperties.IdProperty.Index] as ObjectId;
			// Must be set before the checks below, which branch on it.
			IsStaticUser = _ssoConnection.IsObjectStatic(userId);

			// setp 2: get password
			var dbPassword = userRow[ObjectDescriptors.SsoManualUser.Properties.Password.Index] as string;
			BadLoginCount = Convert.ToInt32(userRow[ObjectDescriptors.SsoManualUser.Properties.BadLoginCount.Index]);
			var culture = userRow[ObjectDescriptors.SsoManualUser.Properties.Culture.Index] as string ?? string.Empty;
			var userSecurity = userRow[ObjectDescriptors.SsoManualUser.Properties.UserSecurity.Index] as string;
			// System users are checked against the fixed settings rather than their stored ones.
			if (systemUser)
			{
				userSecurity = SystemUserSecuritySettings;
			}

			securityValidator.SetUserSettings(userSecurity);
			// Case sensitivity for encoding comes from the stored password rather than the current
			// settings, so the encoded value can be compared with dbPassword.
			var isCaseSensitive = securityValidator.IsStoredPasswordCaseSensitive(dbPassword);
			var encodedPassword = Cryptography.CodePassword(userName, plainPassword, isCaseSensitive, culture);
			if (validateUser)
			{
				// step 2.1: check flags
				if (!IsStaticUser)
				{
					securityValidator.CheckAccountStatus(userRow);
					// The validity period is checked against database time; a row outside it is
					// reported as a disabled account.
					if (!userRow.IsValidDate(ObjectDescriptors.SsoManualUser.Properties.Validity.Index, serverTime))
					{
						throw new AccountDisabledException(GetType());
					}
				}

				// step 2.2: check password, status, username, repeated characters
				if (!IsStaticUser)
				{
					// With case-sensitive settings the encoded passwords must match exactly;
					// otherwise case is ignored.
					if (securityValidator.SecuritySettings.PasswordCaseSensitive)
					{
						if (!string.Equals(encodedPassword, dbPassword, PasswordComparisonCultureCaseSensitive))
						{
							throw new ZalneZa.Common.Security.AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);
						}

						securityValidator.ValidatePasswordCaseSensitive(encryptedPassword, dbPassword, true);
					}
					else
					{
						if (!string.Equals(encodedPassword, dbPassword, PasswordComparisonCulture))
						{
							throw new ZalneZa.Common.Security.AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);
						}

						securityValidator.ValidatePasswordCaseSensitive(encryptedPassword, dbPassword, false);
					}
				}
				else
				{
					// Static users only need a matching password, compared without regard to case.
					if (!string.Equals(encodedPassword, dbPassword, PasswordComparisonCulture))
					{
						throw new ZalneZa.Common.Security.AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);
					}
				}

				if (!IsStaticUser)
				{
					securityValidator.ValidateUser(userRow);
				}
			}
			else
			{
				// A supplied plain password is compared after encoding; with an empty plain
				// password, the supplied encoded password is compared directly with the stored
				// value.
				if (plainPassword.Length > 0)
				{
					if (!string.Equals(encodedPassword, dbPassword, PasswordComparisonCulture))
					{
						throw new ZalneZa.Common.Security.AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);
					}
				}
				else
				{
					if (!string.Equals(encryptedPassword, dbPassword, PasswordComparisonCulture))
					{
						throw new ZalneZa.Common.Security.AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);
					}
				}
			}

			// step 3: get manual groups
			var idsList = new List<ObjectId>();
			var parentGroupsList = new List<ObjectId>();
			// Added first so that ids always starts with the user.
			idsList.Add(userId);
			ReadUserGroups(userId, ObjectDescriptors.SsoManualUserManualGroup, ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualUser, ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualGroup.Index, strList, idsList, parentGroupsList);

			// step 4: until no more parents add other groups
			while (parentGroupsList.Count > 0)
			{
				// Each pass loads the parent groups found in the previous pass. Groups whose names
				// are already collected add no new parents, so the loop ends when the chains reach
				// the top or repeat.
				var manualGroupsSettings = new SelectionSettings(parentGroupsList);
				parentGroupsList.Clear();
				AddManualGroups(manualGroupsSettings, strList, idsList, parentGroupsList);
			}

			ids = idsList.ToArray();
			return strList;
		}

		protected void ReadUserGroups(ObjectId userId, ObjectDescriptor objectType, PropertyDescriptor userProperty, int groupColIndex, IList<string> manualGroups, List<ObjectId> idsList, List<ObjectId> parentGroups)
		{
			// Reads the user's link rows, then loads the linked groups in batches.
			var settings = new SelectionSettings(userProperty, userId.ToString());
			var manualUserManualGroups = SsoConnection.SelectObjects(objectType, settings, DataLoadingType.Basic, DataReturnType.Row);
			if (manualUserManualGroups != null && manualUserManualGroups.Count > 0)
			{
				var manualGroupIds = new HashList<ObjectId>(manualUserManualGroups.Count);
				manualGroupIds.AddRange(manualUserManualGroups.Select(row => row[groupColIndex] as ObjectId));

				// select only RetrieveMaxRows rows at a time to avoid checkpointing in internal database
				var totalLoops = (manualGroupIds.Count + RetrieveMaxRows - 1) / RetrieveMaxRows;
				// Ceiling division: 150 ids give (150 + 69) / 70 = 3 passes, covering indices
				// 0-69, 70-139 and 140-149.
				for (var rc = 0; rc < totalLoops; rc++)
				{
					var currGroupIds = CopyRange(manualGroupIds, rc * RetrieveMaxRows, RetrieveMaxRows);
					var manualGroupsSettings = new SelectionSettings(currGroupIds);
					AddManualGroups(manualGroupsSettings, manualGroups, idsList, parentGroups);
				}
			}
		}

		/// <summary>
		/// Adds usable groups whose names are not yet collected. Each added group's id goes to
		/// idsList and its parent id, if any, to parentGroupsList for the next pass. A disabled or
		/// expired group is skipped along with its parents.
		/// </summary>
		protected void AddManualGroups(SelectionSettings settings, IList<string> manualGroups, List<ObjectId> idsList, List<ObjectId> parentGroupsList)
		{
			var selData = _ssoConnection.SelectObjects(ObjectDescriptors.SsoManualGroup, settings, DataLoadingType.Basic, DataReturnType.Row);
			if (selData != null)
			{
				var serverTime = _ssoConnection.CurrentSsoDatabaseTime;
				foreach (var selRow in selData)
				{
					var isAvailable = CanUseGroup(selRow, serverTime, false, ObjectDescriptors.SsoManualGroup.Properties.AccountDisabled.Index, ObjectDescriptors.SsoManualGroup.Properties.Validity.Index);
					if (isAvailable)
					{
						var groupName = selRow[ObjectDescriptors.SsoManualGroup.Properties.Name.Index] as string;
						if (!manualGroups.Contains(groupName))
						{
							manualGroups.Add(groupName);
							idsList.Add(selRow[ObjectProperties.IdProperty.Index] as ObjectId);
							var parentId = selRow[ObjectDescriptors.SsoManualGroup.Properties.IDParentManualGroup.Index] as ObjectId;
							if (parentId != null)
							{
								parentGroupsList.Add(parentId);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// For a disabled group, useIfDisabled alone decides; otherwise only validity at servertime
		/// matters.
		/// </summary>
		protected static bool CanUseGroup(ArrayList row, DateTime servertime, bool useIfDisabled, int accountDisabledIndex, int validityIndex)
		{
			bool canUse;
			var disabled = row[accountDisabledIndex].ToBoolean();
			if (!disabled)
			{
				canUse = row.IsValidDate(validityIndex, servertime);
			}
			else
			{
				canUse = useIfDisabled;
			}

			return canUse;
		}

		/// <summary>
		/// Codes the context one-way and looks up the registered application with that key. Returns
		/// its name, or null for an empty context, no match, or any exception during the lookup.
		/// </summary>
		protected string ValidateApplicationContext(string applicationContext)
		{
			string applicationName = null;
			if (!string.IsNullOrEmpty(applicationContext))
			{
				try
				{
					var applicationKey = Cryptography.CodeOneWay("REGAPP", applicationContext);
					var settings = new SelectionSettings(ObjectDescriptors.RegisterredApplication.Properties.Key, applicationKey);
					var objectsRow = _ssoConnection.SelectObjects(ObjectDescriptors.RegisterredApplication, settings, DataLoadingType.BasicWithSecurity, DataReturnType.Row);
					if (objectsRow != null && objectsRow.Count > 0)
					{
						applicationName = objectsRow[0][ObjectDescriptors.RegisterredApplication.Properties.Name.Index] as string;
					}
				}
				catch
				{
				}
			}

			return applicationName;
		}

		protected static string NameTypeWhereClause(string name, string value, ObjectId guidSsoType)
		{
			// Filters on a case-insensitive name and an exact SSO type id, doubling single quotes
			// in value.
			var retVal = string.Format("(lower(@@{0})=lower('{1}') and @@{2}='{3}')", name, value.Replace("'", "''"), ObjectDescriptors.SsoProviderEntry.Properties.SSOType.Name, guidSsoType);
			return retVal;
		}

		private static string NameWhereClause(string name, string value)
		{
			// Case-insensitive name match using a Unicode literal; single quotes are doubled, so
			// a'b becomes a''b.
			return string.Format("lower(@@{0})=lower(N'{1}')", name, value.Replace("'", "''"));
		}

		/// <summary>
		/// Returns up to count items starting at startIndex, with fewer at the end of the list:
		/// start 140 and count 70 on 150 items give indices 140-149. A start past the end gives an
		/// empty list.
		/// </summary>
		protected static IEnumerable<T> CopyRange<T>(IList<T> sourceList, int startIndex, int count)
		{
			ArgumentValidator.IsNotNull("sourceList", sourceList);
			ArgumentValidator.IsGreaterThanOrEqual("startIndex", startIndex, 0);
			ArgumentValidator.IsGreaterThan("count", count, 0);

			var endIndex = Math.Min((startIndex + count - 1), sourceList.Count - 1);
			var retVal = new List<T>(Math.Max(endIndex - startIndex + 1, 0));
			for (var index = startIndex; index <= endIndex; index++)
			{
				retVal.Add(sourceList[index]);
			}

			return retVal;
		}

		/// <summary>
		/// Throws AuthenticationException when no user matches. If the select returns null, both
		/// outputs stay empty. Culture is null when the column is null, and system users get the
		/// fixed security settings.
		/// </summary>
		protected string TryGetUserCulture(string userName, bool isSystemUser, out string userSecurity)
		{
			var culture = string.Empty;
			userSecurity = string.Empty;
			var nameFilter = NameWhereClause(ObjectDescriptors.SsoManualUser.Properties.Name.Name, userName);
			var userRow = _ssoConnection.SelectObjects(ObjectDescriptors.SsoManualUser, nameFilter, DataLoadingType.Basic, DataReturnType.Row);
			if (userRow != null)
			{
				if (userRow.Count == 0)
				{
					throw new ZalneZa.Common.Security.AuthenticationException(GetType(), Strings_Exceptions.Exp_WrongUsernamePasswordException);
				}

				culture = userRow[0][ObjectDescriptors.SsoManualUser.Properties.Culture.Index] as string;
				userSecurity = isSystemUser ? SystemUserSecuritySettings : userRow[0][ObjectDescriptors.SsoManualUser.Properties.UserSecurity.Index] as string;
			}

			return culture;
		}

		public static string GenerateApplicationHash(string appName)
		{
			// Computes SHA-512 of the formatted name and returns the hash bytes decoded as UTF-8
			// text.
			var name = string.Format("#1${0}$#", appName);
			var hash = new System.Security.Cryptography.SHA512Managed().ComputeHash(System.Text.Encoding.UTF8.GetBytes(name));
			return System.Text.Encoding.UTF8.GetString(hash);
		}
	}
}
