using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.DirectoryServices;
using System.Security.Cryptography;
using System.Windows.Forms;

using AlnoLix.SsoProvider;
using ZalneZa.Repository.SsoProvider;
using AlnoLix.LogAPI;


namespace AlnoLix.OaSsoProvider
{
	/// <summary>
	/// Thrown by provider code when a user name cannot be read; it carries no message or inner
	/// exception.
	/// </summary>
	public class UnableToExtractUserNameException : Exception
	{
		public UnableToExtractUserNameException() : base()
		{
		}
	}

	/// <summary>
	/// Base class for the ISsoProvider object. Contains all methods making 
	/// real work.
	/// </summary>
	public abstract class OaSsoProviderBase : ISsoProviderBase
	{
		#region Private constants
		const string CLASSNAME = "AlnoLix.OaSsoProvider.OaSsoProviderBase";

		internal const char SETTINGS_DELIMITER = '\r';

		/// <summary>
		/// Twelve fields in the fixed order that EnableSettings reads: user query, membership, user
		/// name, user id and user description attributes, then group query, members, group name,
		/// group id and group description attributes, then server and root DN. It has no port or
		/// authentication fields, so the defaults apply.
		/// </summary>
		static readonly string DEFAULT_ADS_SETTINGS
			= "(objectClass=ssauser)" + SETTINGS_DELIMITER +
			"ssarole" + SETTINGS_DELIMITER +
			"uid" + SETTINGS_DELIMITER +
			"uid" + SETTINGS_DELIMITER +
			"description" + SETTINGS_DELIMITER +
			"(objectClass=ssaroleobj)" + SETTINGS_DELIMITER +
			"cn" + SETTINGS_DELIMITER +
			"cn" + SETTINGS_DELIMITER +
			"cn" + SETTINGS_DELIMITER +
			"description" + SETTINGS_DELIMITER +
			"localhost" + SETTINGS_DELIMITER +
			"dc=dorveren,dc=com";

		/// <summary>
		/// Used whenever the settings string has 12 or fewer fields.
		/// </summary>
		internal const string DEFAULT_PORT_NUMBER = "389";

		// Default secret key that should be used if not specified
		internal static readonly byte[] DEFF_SECRET_KEY_VECTOR = new byte[24];
		// Default secret IV that should be used if not specified
		internal static readonly byte[] DEFF_SECRET_KEY_IV = new byte[8];
		// AuthenticationTypes Default String
		internal static readonly string DEFFAULT_AUTHENTICATIONTYPE_SETTINGS
			= "true" + SETTINGS_DELIMITER + "false" + SETTINGS_DELIMITER
			+ "false" + SETTINGS_DELIMITER + "false" + SETTINGS_DELIMITER
			+ "false" + SETTINGS_DELIMITER + "false" + SETTINGS_DELIMITER
			+ "false" + SETTINGS_DELIMITER + "false" + SETTINGS_DELIMITER
			+ "false" + SETTINGS_DELIMITER + "false";

		#endregion Private constants

		/// <summary>
		/// Initializes the provider and loads the user, group and provider icons.
		/// </summary>
		public OaSsoProviderBase()
		{
			// The log call comes first so that a failure while loading the icons is still preceded
			// by an entry.
			LOG(LogID.ISPB_CONSTRUCTOR_10,
				LogLevelType.Debug, "AlnoLix.OaSsoProvider.OaSsoProviderBase.Constructor",
				"Initialize OA SSO Provider assembly");

			m_refAssembly = Assembly.GetExecutingAssembly();

			Images.Init();
			m_refSmallUserIcon = ZalneZa.Repository.SsoProvider.Images.UserIcon;
			m_refLargeUserIcon = ZalneZa.Repository.SsoProvider.Images.UserLargeIcon;
			m_refSmallGroupIcon = ZalneZa.Repository.SsoProvider.Images.GroupIcon;
			m_refLargeGroupIcon = ZalneZa.Repository.SsoProvider.Images.GroupLargeIcon;
			m_refSmallWindowsIcon = ZalneZa.Repository.SsoProvider.Images.ProviderIcon;
			m_refLargeWindowsIcon = ZalneZa.Repository.SsoProvider.Images.ProviderLargeIcon;
		}

		#region ISsoProviderBase Members


		Guid ISsoProviderBase.ProviderType
		{
			get { return SsoDefinition.OaFrameworkSsoProviderType; }
		}

		Guid ISsoProviderBase.ProviderUserType { get { return SsoDefinition.OaFrameworkSsoProviderUserType; } }

		Guid ISsoProviderBase.ProviderGroupType { get { return SsoDefinition.OaFrameworkSsoProviderGroupType; } }

		/// <summary>
		/// Initialize the object. This method should be called before using the
		/// other methods.
		/// </summary>
		/// <param name="Parameters">Settings of this object, delimited by \r</param>
		/// <param name="UserName">The username which is used to access the Active
		/// Directory service, or null if current user is used</param>
		/// <param name="Password">The password which is used to access the Active
		/// directory service, or null if current user is used</param>
		/// <returns>True, if initialization succeeded, false otherwise</returns>
		bool ISsoProviderBase.Init(string Parameters, string UserName, string Password, string[] AdditionalParameters)
		{
			// Only the first additional parameter is used; any further entries are ignored.
			if (AdditionalParameters != null && AdditionalParameters.Length > 0)
			{
				m_strOaEncryptedUser = AdditionalParameters[0];
				LOG(LogID.ISPB_INIT_10, LogLevelType.Debug,
				"ISsoProvider.Init() is called with AdditionalParameter[0]="
				+ m_strOaEncryptedUser);
			}

			// A null settings string becomes empty so that Split below cannot throw;
			// EnableSettings then replaces it with the defaults.
			if (Parameters == null)
			{
				Parameters = string.Empty;
			}
			// Fields 23, 24 and 26 hold the secret key, the IV and the password, so they are masked
			// before the settings are written to the log. Split on an empty string yields one
			// element, so each mask applies only when its field exists.
			string[] logParameters = Parameters.Split(SETTINGS_DELIMITER);
			if (logParameters.Length > 23)
				logParameters[23] = "***";
			if (logParameters.Length > 24)
				logParameters[24] = "***";
			if (logParameters.Length > 26)
				logParameters[26] = "***";
			String strMessage = "<parameters:" + String.Join(",", logParameters) + ">";
			// This is logged before EnableSettings runs, so it shows the user name left from the
			// previous Init, or null on the first call.
			String strMessage2 = "<m_Username:" + m_Username + ">";
			LOG(LogID.ISPB_INIT_20,
				LogLevelType.Debug, "AlnoLix.OaSsoProvider.OaSsoProviderBase.Init",
				strMessage,
				strMessage2);

			EnableSettings(Parameters);
			// The None flag adds nothing here because AuthenticationTypes.None is zero; each other
			// flag ORs in its matching value.
			AuthenticationTypes authTypes = AuthenticationTypes.None;

			if (m_authSecure)
				authTypes |= AuthenticationTypes.Secure;
			if (m_authSSL)
				authTypes |= AuthenticationTypes.Encryption;
			if (m_authReadonlyServer)
				authTypes |= AuthenticationTypes.ReadonlyServer;
			if (m_authAnonymous)
				authTypes |= AuthenticationTypes.Anonymous;
			if (m_authFastBind)
				authTypes |= AuthenticationTypes.FastBind;
			if (m_authSigning)
				authTypes |= AuthenticationTypes.Signing;
			if (m_authSealing)
				authTypes |= AuthenticationTypes.Sealing;
			if (m_authDelegation)
				authTypes |= AuthenticationTypes.Delegation;
			if (m_authServerBind)
				authTypes |= AuthenticationTypes.ServerBind;

			// Any earlier root entry is overwritten without being closed, so callers should Close
			// before calling Init again.
			m_rootEntry = GetRootEntry(authTypes);

			// This always returns true once settings load, even when the bind failed, because
			// GetRootEntry falls back to an entry that may not connect.
			return true;
		}

		/// <summary>
		/// Close the provider and free all resources.
		/// </summary>
		void ISsoProviderBase.Close()
		{
			// Close may be called more than once; after the first call the entry is null and only
			// the log line runs.
			if (m_rootEntry != null)
			{
				m_rootEntry.Close();
				m_rootEntry.Dispose();
				m_rootEntry = null;
			}
			LOG(LogID.ISPB_CLOSE_10,
			LogLevelType.Debug, "AlnoLix.OaSsoProvider.OaSsoProviderBase.Close");
		}
		#endregion

		string ISsoProviderBase.AdditionalParameterDefinition()
		{
			// This return value is taken from the OAFramework.ssoprovider.xml
			string strAdditionalParameterDefinition = @"<TorvodexSsoAdditionalParameter>"
													  + @"<Parameters>"
													  + @"<Parameter Name=""EncryptedOaUserName"" Number=1 Type=""Edit"">"
													  + @"<Label>"
													  + @"<en>Encrypted OA user name</en>"
													  + @"</Label>"
													  + @"</Parameter>"
													  + @"</Parameters>"
													  + @"</TorvodexSsoAdditionalParameter>";

			return strAdditionalParameterDefinition;
		}
		/// <summary>
		/// Loads the ads settings from the given settings string parameter.
		/// </summary>
		/// <param name="settings">The settings string which was generated with
		/// the BuildDefaultSettings()-function of the ISsoProviderUI.
		/// If settings is null or empty a default string is generated.</param>
		protected void EnableSettings(string settings)
		{
			// A null or empty string selects the 12-field defaults, which leaves the port, the
			// authentication flags and the credentials at their defaults.
			if (settings == null || settings == String.Empty)
				settings = DEFAULT_ADS_SETTINGS;

			m_Parameter = settings;

			try
			{
				// Fields 0 to 11 are required; fewer fields make the index throw, and that is
				// rethrown as an OaSsoProviderException.
				string[] parameters = settings.Split(SETTINGS_DELIMITER);

				m_getAllUsersQuery = parameters[ 0];
				m_memberOfAttribute = parameters[ 1];
				m_userNameAttribute = parameters[ 2];
				m_userIdAttribute = parameters[ 3];

				m_userDescriptionAttribute = parameters[ 4];
				m_getAllGroupsQuery = parameters[ 5];
				m_membersAttribute = parameters[ 6];
				m_groupNameAttribute = parameters[ 7];
				m_groupIdAttribute = parameters[ 8];

				m_groupDescriptionAttribute = parameters[ 9];
				m_ldapServerName = parameters[ 10];
				m_rootEntryDN = parameters[ 11];

				// Parameter number 12 is the LDAP port number string, 13 to 22 are the authentication type bool strings
				if (parameters.Length > 12)
				{
					m_ldapPort = parameters[ 12];

					m_authNone = Convert.ToBoolean(parameters[ 13]);
					m_authSecure = Convert.ToBoolean(parameters[ 14]);
					m_authSSL = Convert.ToBoolean(parameters[ 15]);
					m_authReadonlyServer = Convert.ToBoolean(parameters[ 16]);
					m_authAnonymous = Convert.ToBoolean(parameters[ 17]);
					m_authFastBind = Convert.ToBoolean(parameters[ 18]);
					m_authSigning = Convert.ToBoolean(parameters[ 19]);
					m_authSealing = Convert.ToBoolean(parameters[ 20]);
					m_authDelegation = Convert.ToBoolean(parameters[ 21]);
					m_authServerBind = Convert.ToBoolean(parameters[ 22]);

					try
					{
						// A missing or invalid Base64 key falls back to the 24-byte default. The
						// same holds for the IV, which falls back to 8 bytes.
						m_bytSecretKey = Convert.FromBase64String(parameters[ 23]);
					}
					catch (Exception)
					{
						m_bytSecretKey = DEFF_SECRET_KEY_VECTOR;
					}

					try
					{
						m_bytIV = Convert.FromBase64String(parameters[ 24]);
					}
					catch (Exception)
					{
						m_bytIV = DEFF_SECRET_KEY_IV;
					}

					// Ind case of external encryption of User/Password, the harcoded values are overwritten
					try
					{
						// Fields 25 and 26 are optional. When they are absent, the user name and
						// password keep the values passed to Init, or the values from an earlier
						// load.
						m_Username = parameters[ 25];
					}
					catch (Exception)
					{
					}
					try
					{
						m_Password = parameters[ 26];
					}
					catch (Exception)
					{
					}


				}
				else
				{
					// With 12 or fewer fields, the port becomes 389 and only the None flag is set.
					m_ldapPort = DEFAULT_PORT_NUMBER;

					// AuthenticationTypes Default String
					string[] strDefaultDirAuth = DEFFAULT_AUTHENTICATIONTYPE_SETTINGS.Split(SETTINGS_DELIMITER);
					m_authNone = Convert.ToBoolean(strDefaultDirAuth[ 0]);
					m_authSecure = Convert.ToBoolean(strDefaultDirAuth[ 1]);
					m_authSSL = Convert.ToBoolean(strDefaultDirAuth[ 2]);
					m_authReadonlyServer = Convert.ToBoolean(strDefaultDirAuth[ 3]);
					m_authAnonymous = Convert.ToBoolean(strDefaultDirAuth[ 4]);
					m_authFastBind = Convert.ToBoolean(strDefaultDirAuth[ 5]);
					m_authSigning = Convert.ToBoolean(strDefaultDirAuth[ 6]);
					m_authSealing = Convert.ToBoolean(strDefaultDirAuth[ 7]);
					m_authDelegation = Convert.ToBoolean(strDefaultDirAuth[ 8]);
					m_authServerBind = Convert.ToBoolean(strDefaultDirAuth[ 9]);
				}

				// The show-users flag is read only when field 27 exists; otherwise it keeps its
				// previous value, which is false on a new instance.
				if (parameters.Length > 27)
				{
					m_ShowUsers = Convert.ToBoolean(parameters[ 27]);
				}

				m_AttributeList = new string[]
                {
                    m_memberOfAttribute,
                    m_userNameAttribute, m_userIdAttribute, m_userDescriptionAttribute,
                    m_membersAttribute,
                    m_groupNameAttribute, m_groupIdAttribute, m_groupDescriptionAttribute
                        };

							// Index 1 in each list must be the name attribute, because
							// GetSearchResultCollection sorts on attributeList[1].
							m_UserAttributeList = new string[]
                {m_memberOfAttribute, m_userNameAttribute, m_userIdAttribute, m_userDescriptionAttribute};

							m_GroupAttributeList = new string[]
                {m_membersAttribute, m_groupNameAttribute, m_groupIdAttribute, m_groupDescriptionAttribute};

							string strServerAndPort = "/";
							if (m_ldapServerName != null && m_ldapServerName != string.Empty)
							{
								strServerAndPort = strServerAndPort + m_ldapServerName + ":" + m_ldapPort + "/";
							}

							m_address = "LDAP:/" + strServerAndPort + m_rootEntryDN;

							string strMessage = "<" + "m_address:" + m_address + ">";
							LOG(LogID.ISPB_ENABLESETTINGS_10,
							LogLevelType.Debug, "AlnoLix.OaSsoProvider.OaSsoProviderBase.EnableSettings",
							strMessage);
						}
						catch (Exception ex)
						{
							LOG(ex);

							const string RESOURCE = "LdapSsoProvider5";

							// Any parse failure, including bad boolean text or fewer than 12
							// fields, is reported as one provider exception that wraps the cause.
							throw new OaSsoProviderException(EmbeddedStringResourceManager.Singleton, RESOURCE, ex);
						}
					}

		/// <summary>Returns the root entry according to the supplied authentication types.</summary>
		private DirectoryEntry GetRootEntry(AuthenticationTypes authTypes)
		{
			// First, try to establish connection with entered credentials
			DirectoryEntry rootEntry = new DirectoryEntry(m_address, m_Username, m_Password, authTypes);

			// Touching NativeObject forces the bind, so bad credentials surface here rather than
			// at the first search.
			if (IsConnectionPossible(rootEntry))
				return rootEntry;

			// Second, if first attempt fails, try <DOMAIN>\<UserName> - pattern.
			// The assumption is that user is a member of AD to which the
			// current desktop machine is a member.
			string userFQN = GetUserFQN(authTypes);

			// The second attempt uses the distinguished name that was found, with the same
			// password; this entry is returned without checking whether it connects.
			if (userFQN != null)
				return new DirectoryEntry(m_address, userFQN, m_Password, authTypes);

			// Third. If none of above worked, return the first session
			return rootEntry;
		}

		private bool IsConnectionPossible(DirectoryEntry rootEntry)
		{
			try
			{
				object nativeObject = rootEntry.NativeObject;

				if (nativeObject == null)
					return false;
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>Gets the FQN of the current user.</summary>
		private string GetUserFQN(AuthenticationTypes authTypes)
		{
			try
			{
				// The lookup binds with null credentials, which means the process identity, so the
				// user's DN can be found before their own credentials are known to work.
				DirectoryEntry AdObject = new DirectoryEntry(m_address, null, null, authTypes);
				string filter = GetUserNameFilter(m_Username);

				// Returns null when the search finds nothing or throws, because GetFQN catches
				// every failure.
				return GetFQN(AdObject, filter, m_UserAttributeList);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>Gets the FQN of an SSO provider instance.</summary>
		protected string GetFQN(string filter, string[] attributeList)
		{
			return GetFQN(m_rootEntry, filter, attributeList);
		}

		/// <summary>Gets the FQN of an SSO provider instance.</summary>
		private string GetFQN(DirectoryEntry rootEntry, string filter, string[] attributeList)
		{
			try
			{
				using (SearchResultCollection results = GetSearchResultCollection(filter, attributeList, rootEntry))
				{
					// Only the first match is used. An empty result makes results[0] throw, which
					// the catch below turns into null.
					return RemoveProtocolAndServernameFromPath(results[ 0].Path);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>Removed protocol and server name from a complete path.</summary>
		private string RemoveProtocolAndServernameFromPath(string path)
		{
			// Remove protocol from path, e.g. LDAP://ldapserver.example/CN=Admin,OU=domaincontroller,DC=example,DC=local
			int index = path.LastIndexOf("/", path.Length - 1, path.Length);

			return path.Substring(index + 1, path.Length - index - 1);
		}

		/// <summary>Escapes the characters of a value which would change the structure of a search filter.</summary>
		private static string EscapeFilterValue(string value)
		{
			if (value == null)
				return value;

			// The backslash is not escaped, so a value that already contains escapes passes
			// through unchanged.
			return value.Replace("(", "\\28").Replace(")", "\\29").Replace("*", "\\2a").Replace("\0", "\\00");
		}

		/// <summary>Gets the filter for getting an ssaroleobj by id.</summary>
		protected string GetGroupIdFilter(string identifier)
		{
			// With the default settings and id "x", the filter is
			// "(&((objectClass=ssaroleobj)(cn=x)))".
			string filter = "(&("
				+ m_getAllGroupsQuery + "("
				+ m_groupIdAttribute + "="
				+ EscapeFilterValue(identifier)
				+ ")))";

			LOG(LogID.ISPB_GETGROUPIDFILTER_10,
				LogLevelType.Debug,
				String.Format("{0}.GetGroupIdFilter: <filter:{1}>", CLASSNAME, filter));

			return filter;
		}

		/// <summary>Gets the filter for getting an ssauser by id.</summary>
		protected string GetUserIdFilter(string identifier)
		{
			string filter = "(&("
				+ m_getAllUsersQuery + "("
				+ m_userIdAttribute + "="
				+ EscapeFilterValue(identifier)
				+ ")))";

			LOG(LogID.ISPB_GETUSERIDFILTER_10,
				LogLevelType.Debug,
				String.Format("{0}.GetUserIdFilter: <filter:{1}>", CLASSNAME, filter));

			return filter;
		}

		/// <summary>Gets the filter for getting an ssauser by name.</summary>
		protected string GetUserNameFilter(string name)
		{
			string filter = "(&("
				+ m_getAllUsersQuery + "("
				+ m_userNameAttribute + "="
				+ EscapeFilterValue(name)
				+ ")))";

			LOG(LogID.ISPB_GETUSERNAMEFILTER_10,
				LogLevelType.Debug,
				String.Format("{0}.GetUserNameFilter: <filter:{1}>", CLASSNAME, filter));

			return filter;
		}

		protected SearchResultCollection GetSearchResultCollection(string filter,
			string[] attributeList)
		{
			return GetSearchResultCollection(filter, attributeList, m_rootEntry);
		}

		/// <returns>A SearchResultCollection of the search. Only the attributes
		/// given in attribnames will be returned, the complete list has to be disposed by the caller.
		/// </returns>

		protected SearchResultCollection GetSearchResultCollection(string filter,
			string[] attributeList, DirectoryEntry rootEntry)
		{
			// attributeList with membership, name, id, description
			using (DirectorySearcher search = new DirectorySearcher(rootEntry, filter, attributeList))
			{
				search.SearchScope = SearchScope.Subtree;

				// Name need to be sorted because of paging
				search.Sort = new SortOption(attributeList[ 1], SortDirection.Ascending);


				SearchResultCollection results = null;

				// Use the size limit as page size if it lies within the allowed range
				if (search.SizeLimit > 0 && search.SizeLimit <= 1000)
				{
					search.PageSize = search.SizeLimit;
				}

				else
				{
					search.PageSize = 1000;
				}

				// If page size is not supported by server it will
				// result in exception! In this case return a result without paging
				try
				{
					results = search.FindAll();
				}
				catch
				{
					// PageSize 0 turns paging off. A second failure here is not caught and reaches
					// the caller.
					search.PageSize = 0;
					results = search.FindAll();
				}

				// The searcher is disposed on return, but the collection is not, so the caller
				// must dispose it.
				return results;
			}
		}

		/// <summary>Get a list of all users.</summary>
		public System.Collections.Generic.List<SsoUser> GetAllUsers()
		{
			try
			{
				using (SearchResultCollection results = GetSearchResultCollection(m_getAllUsersQuery,
				m_UserAttributeList))
				{
					List<SsoUser> users = new List<SsoUser>();

					foreach (SearchResult search in results)
					{
						// The DirectoryServices API always returns a failure if it tries to
						// return a value for a non-existing attribute
						// In order to get around this; we try to get the attribute values for the four
						// different attributes, ignoring those which cannot be retrieved. It makes sense
						// to check for a null value only for the userName attribute because it's mandatory

						string name = GetNameString(search, m_userNameAttribute);
						// The description getter checks Contains first, while the name and id
						// getters rely on their catch blocks; missing attributes give empty
						// strings, not nulls.
						string description = GetDescriptionString(search, m_userDescriptionAttribute);

						string identifier = GetIDString(search, m_userIdAttribute);

						// The object is built with the provider type, not the user type.
						SsoUser user = new SsoUser(
							((ISsoProviderBase)this).ProviderType, name, description, identifier);

						users.Add(user);

						LOG(LogID.ISPB_GETALLUSERS_10,
						LogLevelType.Debug, String.Format("{0}.GetAllUsers <result:{1},{2},{3},{4}>", CLASSNAME,
						user.Name, user.Identifier, user.MemberType, user.ProviderType));
					}

					return users;
				}
			}
			catch (Exception ex)
			{
				LOG(ex);
			}

			// Any failure in the search returns null rather than an empty list, so callers must
			// check for null.
			return null;
		}

		/// <summary>Get a list of all groups.</summary>
		public System.Collections.Generic.List<SsoGroup> GetAllGroups()
		{
			try
			{
				using (SearchResultCollection results = GetSearchResultCollection(m_getAllGroupsQuery,
				m_GroupAttributeList))
				{
					List<SsoGroup> groups = new List<SsoGroup>();

					foreach (SearchResult search in results)
					{
						// See comment within GetAllUsers()
						string name = GetNameString(search, m_groupNameAttribute);
						string description = GetDescriptionString(search, m_groupDescriptionAttribute);

						string identifier = GetIDString(search, m_groupIdAttribute);

						// Build the SsoGroup object
						SsoGroup group = new SsoGroup(
							((ISsoProviderBase)this).ProviderType, name, description, identifier);

						groups.Add(group);

						LOG(LogID.ISPB_GETALLGROUPS_10,
						LogLevelType.Debug, String.Format("{0}.GetAllGroups <result:{1},{2},{3},{4}>", CLASSNAME,
						group.Name, group.Identifier, group.MemberType, group.ProviderType));
					}

					return groups;
				}
			}
			catch (Exception ex)
			{
				LOG(ex);
			}

			// As in GetAllUsers, a failure returns null rather than an empty list.
			return null;
		}

		// A little helper functions to retrieve values more easy...
		private string GetNameString(SearchResult sr, string attributeName)
		{
			string name = string.Empty;

			try
			{
				// A missing attribute throws at this index; the exception is logged and the name
				// stays empty.
				object itemName = sr.Properties[attributeName][0];

				if (itemName != null)
				{
					name = (string)itemName;
				}
			}
			catch (Exception ex)
			{
				LOG(ex);
			}

			return (name);
		}

		protected string GetDescriptionString(SearchResult sr, string attributeName)
		{
			string description = string.Empty;

			try
			{

				if (sr.Properties.Contains(attributeName))
				{

					object itemDescription = sr.Properties[attributeName][0];

					if (itemDescription != null)
					{
						description = (string)itemDescription;
					}
				}
			}
			catch (Exception ex)
			{
				LOG(ex);
			}

			return (description);
		}

		protected string GetIDString(SearchResult sr, string attributeName)
		{
			string id = string.Empty;

			try
			{
				object itemID = sr.Properties[attributeName][0];

				if (itemID != null)
				{
					// Binary id values, such as GUIDs, come back as byte arrays and are turned
					// into escaped hex.
					if (itemID.GetType() == typeof(string))
					{
						id = (string)itemID;
					}
					else
					{
						id = ByteToOctetString((byte[])itemID);
					}
				}
			}
			catch (Exception ex)
			{
				LOG(ex);
			}

			return (id);
		}

		// Thank you to Microsoft :-)
		// http://msdn2.microsoft.com/en-us/library/system.directoryservices.directorysearcher(VS.71).aspx
		// Func ByteToOctetString => C# transformed from VB.NET.
		private static string ByteToOctetString(byte[] bytearray)
		{
			StringBuilder octetString = new StringBuilder();

			foreach (byte character in bytearray)
			{
				// Each byte becomes a backslash and two lowercase hex digits, so {0x0A, 0xFF}
				// gives "\0a\ff", a form that can be used directly in a search filter value.
				octetString.AppendFormat("\\{0:x2}", character);
			}

			return octetString.ToString();
		}


		/// <summary>
		/// Does nothing here; subclasses override it to send log entries to their own sink.
		/// </summary>
		virtual protected void WriteSsoProviderLog(AlnoLix.SsoProvider.SsoProviderLogEventArgs arg)
		{

		}

		/// <summary>
		/// Write a log entry for an exception.
		/// </summary>
		/// <param name="exception">The exception to log</param>
		protected void LOG(Exception exception)
		{
			// Logging failures are swallowed so that logging can never break a directory call.
			try
			{
				SsoProviderLogEventArgs arg = new SsoProviderLogEventArgs(exception);
				this.WriteSsoProviderLog(arg);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Write a log message.
		/// </summary>
		/// <param name="logId">The log message id</param>
		/// <param name="logType">The message log level</param>
		/// <param name="Text">Either a preformatted text or an array of values which will be put into text with string.Format(MsgText, values)</param>
		protected void LOG(LogID logId, LogLevelType logType, params string[] Text)
		{
			try
			{
				string logMessage = string.Empty;

				if (Text.Length > 0)
				{
					// When the first text holds "{0}", the rest are format arguments; otherwise
					// all parts are joined with ";".
					if (Text[ 0].IndexOf("{0}") >= 0)
					{
						string[] TextValues = new string[Text.Length - 1];
						for (int i = 1; i < Text.Length; i++)
						{
							TextValues[ i - 1] = Text[ i];
						}
						logMessage = string.Format(Text[ 0], TextValues);
					}
					else
					{
						StringBuilder s = new StringBuilder();
						for (int i = 0; i < Text.Length; i++)
						{
							if (s.Length > 0)
								s.Append(";");
							s.Append(Text[ i]);
						}
						logMessage = s.ToString();
					}
				}

				// Every message is written at DEBUG with code 1201, whatever the caller's log ID
				// or level.
				SsoProviderLogEventArgs arg = new SsoProviderLogEventArgs(LogLevelType.Debug,
				1201, logMessage);

				this.WriteSsoProviderLog(arg);
			}
			catch (Exception)
			{
			}
		}
		private string[] m_AttributeList = new string[ 0];

		/// <summary>
		/// The encrypted OA user name passed as additional parameter
		/// </summary>
		protected string m_strOaEncryptedUser;
		/// <summary>
		/// Reference to this executing assembly
		/// </summary>
		private Assembly m_refAssembly;

		/// <summary>
		/// The small user icon which can be used by the content UI
		/// </summary>
		protected Icon m_refSmallUserIcon;

		/// <summary>
		/// The large user icon
		/// </summary>
		protected Icon m_refLargeUserIcon;

		/// <summary>
		/// The small group icon
		/// </summary>
		protected Icon m_refSmallGroupIcon;

		/// <summary>
		/// The large group icon
		/// </summary>
		protected Icon m_refLargeGroupIcon;

		/// <summary>
		/// The small windows login provider icon
		/// </summary>
		protected Icon m_refSmallWindowsIcon;

		/// <summary>
		/// The large windows login provider icon
		/// </summary>
		protected Icon m_refLargeWindowsIcon;

		/// <summary>
		/// The settings string which contains
		/// all delimited setttings
		/// </summary>
		protected string m_Parameter;

		/// <summary>
		/// The account which is used to connect to the directory server, can be null
		/// </summary>
		protected string m_Username;

		/// <summary>
		/// The password which is used to connect to the directory server, can be null
		/// </summary>
		private string m_Password;

		/// <summary>
		/// The root entry or null, if Init() wasn't called so far
		/// </summary>
		private DirectoryEntry m_rootEntry;

		/// <summary>
		/// The query string for users
		/// </summary>
		private string m_getAllUsersQuery;

		/// <summary>
		/// The memberOf attribute
		/// </summary>
		protected string m_memberOfAttribute;

		/// <summary>
		/// The supplemental user name attribute (for OaFramework)
		/// </summary>
		private string m_userNameAttribute;

		/// <summary>
		/// The user id attribute (for OaFramework)
		/// </summary>
		protected string m_userIdAttribute;

		/// <summary>
		/// The user description attribute
		/// </summary>
		protected string m_userDescriptionAttribute;

		/// <summary>
		/// The query string for groups
		/// </summary>
		private string m_getAllGroupsQuery;

		/// <summary>
		/// The members attribute
		/// </summary>
		protected string m_membersAttribute;

		/// <summary>
		/// The supplemental group name attribute (for OaFramework)
		/// </summary>
		private string m_groupNameAttribute;

		/// <summary>
		/// The group id attribute (for OaFramework)
		/// </summary>
		private string m_groupIdAttribute;

		/// <summary>
		/// The group description attribute
		/// </summary>
		private string m_groupDescriptionAttribute;

		/// <summary>the LDAP server name</summary>
		private string m_ldapServerName;

		/// <summary>the root DN Entry</summary>
		private string m_rootEntryDN;

		/// <summary>ldap port</summary>
		private string m_ldapPort;

		/// <summary>the AD Authentication Type None</summary>
		private bool m_authNone;

		/// <summary>key used for encryption/decryption</summary>
		protected byte[] m_bytSecretKey;
		/// <summary>vector used for encryption/decryption</summary>
		protected byte[] m_bytIV;

		/// <summary>the AD Authentication Type Secure</summary>
		private bool m_authSecure;

		/// <summary>the AD Authentication Type SSL</summary>
		private bool m_authSSL;

		/// <summary>the AD Authentication Type Readonly</summary>
		private bool m_authReadonlyServer;

		/// <summary>the AD Authentication Type Anonymous</summary>
		private bool m_authAnonymous;

		/// <summary>the AD Authentication Type FastBind</summary>
		private bool m_authFastBind;

		/// <summary>the AD Authentication Type Signing</summary>
		private bool m_authSigning;

		/// <summary>the AD Authentication Type Sealing</summary>
		private bool m_authSealing;

		/// <summary>the AD Authentication Type Delegation</summary>
		private bool m_authDelegation;

		/// <summary>the AD Authentication Type NETSERVERBIND</summary>
		private bool m_authServerBind;
		/// <summary>
		/// The attribute list for a collection search. Use this for GetAllUser and GetAllGroup
		/// </summary>
		protected string[] m_UserAttributeList = new string[ 0];
		/// <summary>
		/// The attribute list for a collection search. Use this for GetAllUser and GetAllGroup
		/// </summary>
		protected string[] m_GroupAttributeList = new string[ 0];

		/// <summary>the LDAP Path string</summary>
		private string m_address;
		/// <summary>
		/// Flag to determine whether users can see other users
		/// </summary>
		protected bool m_ShowUsers;

	}
}
