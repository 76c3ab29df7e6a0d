using System;
using System.Collections;
using System.DirectoryServices;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml.Serialization;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.DirectoryServices
{
	/// <summary>
	/// Contains methods pertaining to Active Directory.
	/// </summary>
	public class ActiveDirectory
	{
		#region Fields

        /// <summary>
        /// Filter, field, domain and credentials are static, so one setting is shared by every
        /// caller in the process and read by GetAllUsers on each LDAP call.
        /// </summary>
        static String _filter = string.Empty;
        static string _field = string.Empty;
        static string _ldapDomain = string.Empty;
        static string _ldapUser = string.Empty;
        static string _ldapPwd = string.Empty;

		#endregion

		#region Private Constants

		/// <summary>
		/// This is an estimated amount, not the correct amount required.
		/// Therefore, it may still force re-allocations.
		/// </summary>
		private const int c_expectedGroupsPerUser = 100;

		/// <summary>
		/// This is an estimated amount, not the correct amount required.
		/// Therefore, it may still force re-allocations.
		/// </summary>
		private const int c_expectedUsersPerGroup = 100;

		/// <summary>
		/// This is an estimated amount, not the correct amount required.
		/// Therefore, it may still force re-allocations.
		/// </summary>
		private const int c_expectedTotalGroups = 1000;

		/// <summary>
		/// This is an estimated amount, not the correct amount required.
		/// Therefore, it may still force re-allocations.
		/// </summary>
		private const int c_expectedTotalUsers = 1000;

		#endregion

        /// <summary>
        /// Unicode marshalling is needed so the names reach the wide-character network management
        /// API intact.
        /// </summary>
        [DllImport("netapi32.dll", CharSet=CharSet.Unicode)]
        private extern static int NetUserGetInfo(
            string serverName,
            string userName,
            int level,
            out IntPtr buffer);

        /// <summary>
        /// The caller owns the returned buffer and must release it with NetApiBufferFree, even when
        /// no entries are read.
        /// </summary>
        [DllImport("Netapi32.dll")]
        public extern static int NetUserGetLocalGroups(
            [MarshalAs(UnmanagedType.LPWStr)]string serverName,
            [MarshalAs(UnmanagedType.LPWStr)]string userName,
            int level,
            int flags,
            out IntPtr groupInfoBufferPointer,
            int preferredMaxLength,
            out int entriesReadCount,
            out int totalEntriesCount);

        [DllImport("Netapi32.dll")]
        private extern static int NetApiBufferFree(IntPtr Buffer);

        /// <summary>
        /// Level 0 entries hold only a pointer to the group name, so the struct must stay a single
        /// Unicode string field for PtrToStructure and SizeOf to match the buffer layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct LOCALGROUP_USERS_INFO_0
        {
            public string groupname;
        }

        [DllImport("advapi32.dll")]
        public extern static bool RevertToSelf();

        [DllImport("ole32.dll")]
        public extern static int CoImpersonateClient();

        [DllImport("ole32.dll")]
        public extern static int CoRevertToSelf();

        #region Constructors

		/// <summary>
		/// Initializes a new instance of the ActiveDirectory class.
		/// </summary>
		public ActiveDirectory() 
		{
		}

		#endregion

        #region Properties

        /// <summary>
        /// The filter and field are used only by GetAllUsers on the LDAP path; an empty filter or
        /// field is passed through unchanged.
        /// </summary>
        public static String LDAPFilter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        public static String LDAPField
        {
            get { return _field; }
            set { _field = value; }
        }

        public static String LDAPDomain
        {
            get { return _ldapDomain; }
            set { _ldapDomain = value; }
        }

        /// <summary>
        /// Impersonation happens only when both LDAPUser and LDAPPwd are non-empty; LDAPDomain
        /// alone has no effect.
        /// </summary>
        public static String LDAPUser
        {
            get { return _ldapUser; }
            set { _ldapUser = value; }
        }

        public static String LDAPPwd
        {
            get { return _ldapPwd; }
            set { _ldapPwd = value; }
        }

        #endregion
        
        #region Methods

        /// <summary>
		/// Gets the users groups.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="userName">The user to get groups for.</param>
		/// <returns>The groups the user is a member of.</returns>
		public static string [] GetUsersGroups(
			string path,
			string userName)
		{
	
			string [] userGroups = null;
			try
			{
				// Validation runs inside the try, so argument errors are traced as well before
				// being rethrown.
				if (path == null) 
				{
					throw new ArgumentNullException("path");
				}
				if (userName == null || userName == string.Empty) 
				{
					throw new ArgumentOutOfRangeException("userName", userName, "Value must not be null or empty.");
				}

				// Figure out which provider to use.
				ProviderType providerType = GetProviderType(path);

				switch (providerType) 
				{
					case ProviderType.WinNT:
						int position = path.LastIndexOf("/");
						string computerName = path.Substring(position + 1);
						// The WinNT branch reads local groups through the network management API
						// rather than through the path itself.
						userGroups = GetUsersGroupsNetworkManagement(computerName, userName);
						break;
					case ProviderType.LDAP:
						userGroups = GetUsersGroupsLDAP(path, userName);
						break;
					default:
						throw new ArgumentOutOfRangeException("path", path, "The path must be in the WinNT or LDAP format.");
				}
			}
			catch (Exception exception)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get groups for user [" + userName + "] from path [" + path + "].", exception);
				throw;
			}

			return userGroups;
		}

		/// <summary>
        /// Gets the subset of your new user group that are part of the user
		/// </summary>
		/// <param name="path">The path to get.</param>
        /// <param name="user">The user to check.</param>
        /// <param name="groupsToCheck">The array of groups to check.</param>
		/// <returns>Those groups the user is a member of.</returns>
		public static string [] CheckUsersGroups(
			string path,
			IPrincipal user,
			ArrayList groupsToCheck)
		{
			
			// The user is dereferenced before the try, so a null principal or identity throws
			// without being traced.
			string userName = user.Identity.Name;

			string [] userGroups = null;
			try
			{
				if (path == null) 
				{
					throw new ArgumentNullException("path");
				}
				if (userName == null || userName == string.Empty) 
				{
					throw new ArgumentOutOfRangeException("userName", userName, "Value must not be null or empty.");
				}

				// Figure out which provider to use.
				ProviderType providerType = GetProviderType(path);

				switch (providerType) 
				{
                    case ProviderType.WinNT:
                        int position = path.LastIndexOf("/");
                        string computerName = path.Substring(position + 1);
                        // On WinNT only the groups in groupsToCheck are tested, so the result is
                        // always a subset of that list, unlike the LDAP branch, which returns
                        // every group.
                        userGroups = GetGroupsForUsersMembership(computerName, user, groupsToCheck);
                        break;

					case ProviderType.LDAP:
						userGroups = GetUsersGroupsLDAP(path, userName);
						break;

                    case ProviderType.Unknown:
                        {
                            // Paths of the form "SMGROUPLOCATION=server" carry the server after
                            // the first '='; with more than one '=', only the text up to the
                            // second '=' is used.
                            if(path.IndexOf("SMGROUPLOCATION") >= 0)
                            {
                                string[] pathAndComputer = new string[2];
                                pathAndComputer = path.Split('=');
                                string server = pathAndComputer[1];
                                userGroups = GetGroupsForUsersMembership(server, user, groupsToCheck);
                                // The break sits inside the braces, and the else throws, so
                                // control never falls through to default.
                                break;                                
                            }
                            else
                            {
                                throw new ArgumentOutOfRangeException("path", path, "The path must be in the WinNT, LDAP or SMGroupLocation format.");
                            }
                        }
                    default:
                        throw new ArgumentOutOfRangeException("path", path, "The path must be in the WinNT or LDAP format.");
				}
			}
			catch (Exception exception)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get groups for user [" + userName + "] from path [" + path + "].", exception);
				throw;
			}

			return userGroups;
		}

		/// <summary>
		/// Gets the members of a group.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="groupName">The group to get members for.</param>
		/// <returns>The users and/or groups that are members of the group.</returns>
		public static string [] GetGroupMembers(
			string path,
			string groupName)
		{
			string [] members = null;
			try
			{
				if (path == null) 
				{
					throw new ArgumentNullException("path");
				}
				if (groupName == null || groupName == string.Empty) 
				{
					throw new ArgumentOutOfRangeException("groupName",groupName, "Value must not be null or empty.");
				}

				// Figure out which provider to use.
				ProviderType providerType = GetProviderType(path);

				switch (providerType) 
				{
					case ProviderType.WinNT:
						members = GetGroupMembersWinNT(path, groupName);
						break;
					case ProviderType.LDAP:
						members = GetGroupMembersLDAP(path, groupName);
						break;
					default:
						throw new ArgumentOutOfRangeException("path", path, "The path must be in the WinNT or LDAP format.");
				}
			}
			catch (Exception exception)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get members for group [" + groupName + "] from path [" + path + "].", exception);
				throw;
			}

			return members;
		}

		/// <summary>
		/// Gets all users.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="retrieveFullName">Retrieve the user full name instead of the user id.</param>
		/// <returns>The all the users.</returns>
		public static string [] GetAllUsers(
			string path,
			bool retrieveFullName)
		{
			string [] allUsers = null;
			try
			{
				if (path == null) 
				{
					throw new ArgumentNullException("path");
				}

                Ixritra.PM.Security.ImpersonateUser ldapImpersonateUser = null;

				// Figure out which provider to use.
				ProviderType providerType = GetProviderType(path);

				switch (providerType) 
				{
					case ProviderType.WinNT:
						allUsers = GetAllUsersWinNT(path, retrieveFullName);
						break;
					case ProviderType.LDAP:
                        
                        // The same condition is tested before and after the search, so Undo runs
                        // exactly when Impersonate ran.
                        if (_ldapUser != string.Empty && _ldapUser != null &&
                            _ldapPwd != string.Empty && _ldapPwd != null)
                        {
                            ldapImpersonateUser = new Ixritra.PM.Security.ImpersonateUser(_ldapUser, _ldapDomain, _ldapPwd);
                            ldapImpersonateUser.Impersonate();
                        }


						// If the search throws, the impersonation is still undone before the
						// exception leaves.
                        try
                        {
						    allUsers = GetAllUsersLDAP(path, _filter, _field);
                        }
                        finally
                        {
                            if (_ldapUser != string.Empty && _ldapUser != null &&
                                _ldapPwd != string.Empty && _ldapPwd != null)
                            {
                                ldapImpersonateUser.Undo();
                                ldapImpersonateUser.Dispose();
                            }
                        }

						break;
					default:
						throw new ArgumentOutOfRangeException("path", path, "The path must be in the WinNT or LDAP format.");
				}
			}
			catch (Exception exception)
			{
                Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get all users from path [" + path + "].", exception);
				throw;
			}

			return allUsers;
		}

		/// <summary>
		/// Gets all groups.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <returns>The all the groups.</returns>
		public static string [] GetAllGroups(
			string path)
		{
			string [] allGroups = null;
			try
			{
				if (path == null) 
				{
					throw new ArgumentNullException("path");
				}

				// Figure out which provider to use.
				ProviderType providerType = GetProviderType(path);

				switch (providerType) 
				{
					case ProviderType.WinNT:
						allGroups = GetAllGroupsWinNT(path);
						break;
					case ProviderType.LDAP:
						allGroups = GetAllGroupsLDAP(path);
						break;
					default:
						throw new ArgumentOutOfRangeException("path", path, "The path must be in the WinNT or LDAP format.");
				}
			}
			catch (Exception exception)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get all groups from path [" + path + "].", exception);
				throw;
			}

			return allGroups;
		}

		#region LDAP Specific Methods

		/// <summary>
		/// Gets the users groups using the LDAP provider.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="userName">The user to get groups for.</param>
		/// <returns>The groups the user is a member of.</returns>
		public static string [] GetUsersGroupsLDAP(
			string path,
			string userName)
		{
			DirectorySearcher searcher = new DirectorySearcher(path);
			// The user name is escaped so that characters such as '*' or '(' match literally
			// instead of widening the search filter.
			searcher.Filter = "(samAccountName=" + EscapeLdapFilterValue(userName) + ")";
			searcher.PropertiesToLoad.Add("memberof");
			// A null result covers both an unreachable path and an unknown user, so both are
			// reported as CantConnect.
			SearchResult result = searcher.FindOne();
			if (result == null)
			{
				throw new CommunicationException("Unable to connect to get groups for user [" + userName + "].  Either the path is bad or the user doesn't exist.", Ixritra.PM.Windows.Forms.LoginCommunicationExceptionReason.CantConnect, "Active Directory", path);
			}

			ArrayList groupsArrayList = new ArrayList();

			ResultPropertyValueCollection groupsCollection = result.Properties["memberOf"];
			if (groupsCollection != null) 
			{
				// Group names come back as distinguished names and are reduced to their CN;
				// entries whose CN is empty are dropped.
				int totalNumberOfGroups = result.Properties["memberOf"].Count;
				groupsArrayList = new ArrayList(totalNumberOfGroups);
				for (int counter = 0; counter < totalNumberOfGroups; counter++)
				{
					string fullGroupName = result.Properties["memberOf"][counter].ToString();
					string name = ActiveDirectory.GetCommonName(fullGroupName);
					if (name.Length > 0) 
					{
						groupsArrayList.Add(name);
					}
				}
			}

			string [] groups = new string [groupsArrayList.Count];
			groupsArrayList.CopyTo(groups);

			return groups;
		}

		/// <summary>
		/// Gets the members of a group using the LDAP provider.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="groupName">The group to get members for.</param>
		/// <returns>The users and/or groups that are members of the group.</returns>
		public static string [] GetGroupMembersLDAP(
			string path,
			string groupName)
		{
			DirectorySearcher searcher = new DirectorySearcher(path);
			searcher.Filter = "(samAccountName=" + EscapeLdapFilterValue(groupName) + ")";
			searcher.PropertiesToLoad.Add("member");
			SearchResult result = searcher.FindOne();
			if (result == null)
			{
				throw new CommunicationException("Unable to connect to get members of group [" + groupName + "].  Either the path is bad or the group doesn't exist.", Ixritra.PM.Windows.Forms.LoginCommunicationExceptionReason.CantConnect, "Active Directory", path);
			}

			ArrayList usersAndGroupsArrayList = new ArrayList();

			ResultPropertyValueCollection usersAndGroupsCollection = result.Properties["member"];
			if (usersAndGroupsCollection != null) 
			{
				int totalNumemberOfUsersAndGroups = result.Properties["member"].Count;
				usersAndGroupsArrayList = new ArrayList(totalNumemberOfUsersAndGroups);
				for (int counter = 0; counter < totalNumemberOfUsersAndGroups; counter++)
				{
					string fullUserOrGroupName = result.Properties["member"][counter].ToString();
					string commonName = GetCommonName(fullUserOrGroupName);
					if (commonName.Length > 0) 
					{
						usersAndGroupsArrayList.Add(commonName);
					}
				}
			}

			string [] usersAndGroups = new string [usersAndGroupsArrayList.Count];
			usersAndGroupsArrayList.CopyTo(usersAndGroups);

			return usersAndGroups;
		}

		/// <summary>
		/// Gets all groups using the LDAP provider.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <returns>The all the groups.</returns>
		public static string [] GetAllGroupsLDAP(
			string path)
		{
			DirectorySearcher searcher = new DirectorySearcher(path);
			searcher.Filter = "(objectCategory=group)";
			searcher.PropertiesToLoad.Add("distinguishedName");
			// Every group under the path is returned; names are reduced to their CN, and
			// duplicates across containers are kept.
			SearchResultCollection searchResultCollection = searcher.FindAll();
			if (searchResultCollection == null)
			{
				throw new CommunicationException("Unable to connect to get all groups.  The path is bad.", Ixritra.PM.Windows.Forms.LoginCommunicationExceptionReason.CantConnect, "Active Directory", path);
			}

			int totalNumberOfGroups = searchResultCollection.Count;
			ArrayList groupsArrayList = new ArrayList(totalNumberOfGroups);

			for (int counter = 0; counter < totalNumberOfGroups; counter++)
			{
				SearchResult result = searchResultCollection[counter];
				string fullGroupName = string.Empty;
				try
				{
					// A result without a distinguishedName is left as the empty string and then
					// skipped by the length check.
					fullGroupName = result.Properties["distinguishedName"][0].ToString();
				}
				catch
				{
				}
				string name = ActiveDirectory.GetCommonName(fullGroupName);
				if (name.Length > 0) 
				{
					groupsArrayList.Add(name);
				}
			}
		
			string [] groups = new string [groupsArrayList.Count];
			groupsArrayList.CopyTo(groups);

			return groups;
		}

		/// <summary>
		/// Gets all Users using the LDAP provider.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="filter">The LDAP filter to search with.</param>
		/// <param name="field">The field to read the user name from.</param>
		/// <returns>The all the Users.</returns>
		public static string [] GetAllUsersLDAP(
            string path, string filter, string field)
		{
            DirectoryEntry entry = new DirectoryEntry(path);
			// Only ADsPath and the configured field are loaded, so the filter decides which
			// objects count as users.
			DirectorySearcher searcher = new DirectorySearcher(entry, filter, new string[]{"ADsPath"});

            searcher.PropertiesToLoad.Add(field);

			SearchResultCollection searchResultCollection = searcher.FindAll();
			if (searchResultCollection == null)
			{
				throw new CommunicationException("Unable to connect to get all users.  The path is bad.", Ixritra.PM.Windows.Forms.LoginCommunicationExceptionReason.CantConnect, "Active Directory", path);
			}

			int totalNumberOfUsers = searchResultCollection.Count;
			// The extra slot holds the leading empty entry, so the array is one longer than the
			// number of users found.
			ArrayList usersArrayList = new ArrayList(totalNumberOfUsers + 1);

			// The first element is always an empty string, even when no users are found.
			usersArrayList.Add(string.Empty);
			for (int counter = 0; counter < totalNumberOfUsers; counter++)
			{
				SearchResult result = searchResultCollection[counter];
				string fullUserName = string.Empty;
				try
				{
					// A missing field is swallowed and the entry dropped; a value with no CN part
					// is kept whole.
					fullUserName = result.Properties[field][0].ToString();
				}
				catch
				{
				}
				string name = ActiveDirectory.GetCommonName(fullUserName);
				if (name.Length > 0) 
				{
					usersArrayList.Add(name);
				}
			}
		
			string [] users = new string [usersArrayList.Count];
			usersArrayList.CopyTo(users);

			return users;
		}

		#endregion

		#region WinNT Specific Methods

		/// <summary>
		/// Gets the users groups using the WinNT provider.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="userName">The user to get groups for.</param>
		/// <returns>The groups the user is a member of.</returns>
		public static string [] GetUsersGroupsWinNT(
			string path,
			string userName)
		{
			string [] groups = null;
			try
			{
				string fullPath = GetUserPath(path, userName);
				DirectoryEntry entry = new DirectoryEntry(fullPath);
				ArrayList groupsArrayList = new ArrayList(c_expectedGroupsPerUser);
				// Invoke calls the ADSI Groups method through COM; COM failures are rethrown as
				// CommunicationException with CantConnect.
				object members = entry.Invoke("Groups", new object[0]);
				foreach (object member in (IEnumerable)members)
				{
					DirectoryEntry memberDirectoryEntry = new DirectoryEntry(member);
					groupsArrayList.Add(memberDirectoryEntry.Name);
				}
				groups = new string [groupsArrayList.Count];
				groupsArrayList.CopyTo(groups);
			}
			catch (System.Runtime.InteropServices.COMException coMException)
			{
				throw new CommunicationException("Unable to connect to get groups of user [" + userName + "].", Ixritra.PM.Windows.Forms.LoginCommunicationExceptionReason.CantConnect, "Active Directory", path, coMException);
			}
			catch (Exception exception)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get groups for user [" + userName + "] using [" + path + "].", exception);
				throw;
			}

			return groups;
		}

		/// <summary>
		/// Gets the members of a group using the WinNT provider.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="groupName">The group to get members for.</param>
		/// <returns>The users and/or groups that are members of the group.</returns>
		public static string [] GetGroupMembersWinNT(
			string path,
			string groupName)
		{
			string [] members = null;
			try
			{
				// The group path is built the same way as a user path, by appending the name after
				// a single slash.
				string fullPath = GetUserPath(path, groupName);
				DirectoryEntry entry = new DirectoryEntry(fullPath);
				ArrayList membersArrayList = new ArrayList(c_expectedUsersPerGroup);
				object users = entry.Invoke("Members", new object[0]);
				foreach (object user in (IEnumerable)users)
				{
					DirectoryEntry memberDirectoryEntry = new DirectoryEntry(user);
					membersArrayList.Add(memberDirectoryEntry.Name);
				}
				members = new string [membersArrayList.Count];
				membersArrayList.CopyTo(members);
			}
			catch (System.Runtime.InteropServices.COMException coMException)
			{
				throw new CommunicationException("Unable to connect to get members of group [" + groupName + "].", Ixritra.PM.Windows.Forms.LoginCommunicationExceptionReason.CantConnect, "Active Directory", path, coMException);
			}
			catch (Exception exception)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get members for group [" + groupName + "] using [" + path + "].", exception);
				throw;
			}

			return members;
		}

		/// <summary>
		/// Gets all groups using the WinNT provider.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <returns>The all the groups.</returns>
		public static string [] GetAllGroupsWinNT(
			string path)
		{
			string [] groups = null;
			try
			{
				DirectoryEntry entry = new DirectoryEntry(path);;
				ArrayList groupsArrayList = new ArrayList(c_expectedTotalGroups);
				foreach (DirectoryEntry child in entry.Children)
				{
					// SchemaClassName is compared without regard to case, so "group" and "Group"
					// both match.
					if (String.Compare(child.SchemaClassName, "Group", true) == 0) 
					{
						groupsArrayList.Add(child.Name);
					}
				}
				groups = new string [groupsArrayList.Count];
				groupsArrayList.CopyTo(groups);
			}
			catch (System.Runtime.InteropServices.COMException coMException)
			{
				throw new CommunicationException("Unable to connect to get all groups.", Ixritra.PM.Windows.Forms.LoginCommunicationExceptionReason.CantConnect, "Active Directory", path, coMException);
			}
			catch (Exception exception)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get available groups using [" + path + "].", exception);
				throw;
			}

			return groups;
		}

		/// <summary>
		/// Gets all Users using the WinNT provider.
		/// </summary>
		/// <param name="path">The path to get.</param>
		/// <param name="retrieveFullName">Retrieves the user FullName</param>
		/// <returns>The all the Users.</returns>
		public static string [] GetAllUsersWinNT(
			string path,
			bool retrieveFullName)
		{
			string [] Users = null;
			try
			{
				// For some reason, you must append the type.
				DirectoryEntry entry = new DirectoryEntry(path + ",computer");
				ArrayList usersArrayList = new ArrayList(c_expectedTotalUsers + 1);
				// As with LDAP, the first element is always an empty string.
				usersArrayList.Add(string.Empty);
				string name = string.Empty;
				foreach (DirectoryEntry child in entry.Children)
				{
					if (String.Compare(child.SchemaClassName, "User", true) == 0) 
						{
						if (retrieveFullName)
						{
							// If FullName is empty the account name is used instead; a null
							// FullName value would throw here.
							if (child.Properties["FullName"].Value.ToString() != String.Empty)
								name = child.Properties["FullName"].Value.ToString();
							else
								name = child.Name;
						}
						else
							name = child.Name;
							// The add runs for every User child in both branches, since the
							// indentation does not limit it to the else.
							usersArrayList.Add(name);
					}
				}
				Users = new string [usersArrayList.Count];
				usersArrayList.CopyTo(Users);
			}
			catch (System.Runtime.InteropServices.COMException coMException)
			{
				throw new CommunicationException("Unable to connect to get all users.", Ixritra.PM.Windows.Forms.LoginCommunicationExceptionReason.CantConnect, "Active Directory", path, coMException);
			}
			catch (Exception exception)
			{
				Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to get available users using [" + path + "].", exception);
				throw;
			}

			return Users;
		}

		/// <summary>
		/// Gets "user's" subset of roles using the WinNT provider.
        /// <br/>
		/// If User.IsInRole, NT asks the Domain Controller whether the user is indeed 
		/// in the role. The Domain Controller might ask AD whether the user is 
		/// in the role too. For nested groups, this means that the Domain Controller 
		/// needs to flatten the tree; NT does not track the full path of nested 
		/// groups, just identifies each group that flags membership to the user. 
		/// Therefore checking for role membership is more expensive than you may think. 
		/// Better to retrieve all the roles, cache them with the user, and optimize 
		/// the way access code accesses the cache.
        /// <br/>
		/// This function is used for member selection - a list of all roles the
		/// user may be a member of.  Each of the roles will be checked as a 
		/// separate item, as it will be required later.
		/// </summary>
		public static string [] GetGroupsForUsersMembership(
			string path,
            IPrincipal user,
			ArrayList roles)
		{

            ArrayList smGroups = new ArrayList(roles.Count);

            // Each role is checked with a separate IsInRole call of the form "path\role", e.g.
            // "HOST\Managers", so the cost grows with the number of roles.
            for (int i = 0; i < roles.Count; ++i)
            {
                string groupCheck = path + "\\" + roles[i];
                if (user.IsInRole(groupCheck))
                {
                    smGroups.Add(roles[i]);
                }
            }

			string [] returnRoles = new string [smGroups.Count];
			smGroups.CopyTo(returnRoles);

			return returnRoles;
		}

        public static string[] GetUsersGroupsNetworkManagement(
			string path,
			string userName)
        {
            // Zero until the API call succeeds, so finally frees the buffer only when one was
            // allocated.
            IntPtr bufPtr = IntPtr.Zero;
		    try
		    {		                
                ArrayList groupsArrayList = new ArrayList(c_expectedGroupsPerUser);
                int entriesRead = 0;
                int totalEntries = 0;                
                // A 1024-byte preferred length limits how many entries come back in one call;
                // entriesRead may be less than totalEntries, and only entriesRead are returned.
                // Any return code other than success or more-data is raised as an exception.
                int result = NetUserGetLocalGroups(path, userName, 0, 0, out bufPtr, 1024, out entriesRead, out totalEntries);
                if (result != 0 && result != 234)
                {
                    throw new System.ComponentModel.Win32Exception(result);
                }

                LOCALGROUP_USERS_INFO_0[] localGroups = null;
                if (entriesRead > 0)
                {
                    localGroups = new LOCALGROUP_USERS_INFO_0[entriesRead];
                    IntPtr iter = bufPtr;
                    for (int i = 0; i < entriesRead; i++)
                    {
                        localGroups[i] = (LOCALGROUP_USERS_INFO_0)Marshal.PtrToStructure(iter,
                                                                typeof(LOCALGROUP_USERS_INFO_0));
                        // The pointer is advanced by one struct size per entry; ToInt64 avoids
                        // overflow on 64-bit processes.
                        iter = new IntPtr(iter.ToInt64() + Marshal.SizeOf(typeof(LOCALGROUP_USERS_INFO_0)));

                        groupsArrayList.Add(localGroups[i].groupname);
                    }
                }

                string [] userGroups = new string [groupsArrayList.Count];
                groupsArrayList.CopyTo(userGroups);

                return userGroups;
            }

            finally
            {
                if (bufPtr != IntPtr.Zero)
                    {
                    NetApiBufferFree(bufPtr);
                    }
            }
        }

		#endregion

		#region Helper Methods

		/// <summary>
		/// Gets the user path.
		/// </summary>
		/// <param name="path">The path to the users.</param>
		/// <param name="userName">The user name.</param>
		/// <returns>The path to the user.</returns>
		private static string GetUserPath(
			string path,
			string userName)
		{
			string fullPath = string.Empty;
			if (path.EndsWith("/")) 
			{
				fullPath = path + userName;
			} 
			else
			{
				fullPath = path + "/" + userName;
			}

			return fullPath;
		}

		/// <summary>
		/// Escapes the characters that have a meaning in an LDAP search filter.
		/// </summary>
		/// <param name="value">The value to escape.</param>
		/// <returns>The escaped value.</returns>
		private static string EscapeLdapFilterValue(
			string value)
		{
			if (value == null) 
			{
				return value;
			}
			// The backslash is replaced first; otherwise the backslashes added by the later
			// replacements would themselves be escaped again.
			return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}

		/// <summary>
		/// Gets the "CN" from a full name.
		/// </summary>
		/// <param name="fullName">The full name.</param>
		/// <returns>The "CN" from a full name.</returns>
		public static string GetCommonName(
			string fullName)
		{
			// Only the spellings "CN=", "cn=" and "Cn=" are found, in that order of preference;
			// "cN=" is not matched.
			int firstPosition = fullName.IndexOf("CN=");
            int endPosition = -1;
			if (firstPosition < 0) 
			{
				firstPosition = fullName.IndexOf("cn=");
				if (firstPosition < 0) 
				{
					firstPosition = fullName.IndexOf("Cn=");
				}
			}
			string returnStr = fullName;
			if (firstPosition >= 0) 
			{
				firstPosition = firstPosition + 3;
				// The value ends at the next comma, or at the end of the string, e.g.
				// "CN=Sales,OU=Groups,DC=x" gives "Sales"; escaped commas inside the name are not
				// handled.
				endPosition = fullName.IndexOf(",", firstPosition);
				if (endPosition < 0) 
				{
					endPosition = fullName.Length;
				}
				returnStr = fullName.Substring(firstPosition, endPosition - firstPosition);
			}
			// Without a CN part the input is returned whole, so plain names pass through
			// unchanged.
			return returnStr;
		}

		/// <summary>
		/// Get the provider type.
		/// </summary>
		/// <param name="path">The path to check.</param>
		/// <returns>The provider type.</returns>
		private static ProviderType GetProviderType(
			string path)
		{
			ProviderType providerType = ProviderType.Unknown;
			if (path.ToLower().StartsWith("winnt")) 
			{
				providerType = ProviderType.WinNT;
			} 
			else if (path.ToLower().StartsWith("ldap")) 
			{
				providerType = ProviderType.LDAP;
			}
			return providerType;
		}

		#endregion

		#region Types

		/// <summary>
		/// The type of provider.
		/// </summary>
		private enum ProviderType
		{
			/// <summary>
			/// Unknown
			/// </summary>
			Unknown,

			/// <summary>
			/// WinNT
			/// </summary>
			WinNT,

			/// <summary>
			/// LDAP
			/// </summary>
			LDAP
		}

		#endregion
		#endregion
	}
}
