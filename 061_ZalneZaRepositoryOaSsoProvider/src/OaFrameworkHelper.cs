/*
 * Reads users, groups and their memberships from an LDAP directory through
 * System.DirectoryServices and turns each search result into an SsoUser or SsoGroup. Each lookup
 * builds an escaped filter from the configured queries and attributes. It then opens a root entry
 * with the admin credentials and runs a sorted, paged subtree search. The hits are mapped through
 * a shared factory method that reads the name, description and id. Membership lookups first find
 * exactly one entry for the user or group, then search again for each value of its member
 * attribute.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;
using ZalneZa.Repository.SsoApi;
namespace ZalneZa.Repository.OaSsoProvider {
	internal class OaFrameworkHelper {
		private OaSsoProviderConfiguration _configuration;
		public OaFrameworkHelper(OaSsoProviderConfiguration configuration) {
			_configuration = configuration;
		}

		/// <summary>
		/// The identifier goes through EscapeFilterValue before it is placed in the filter, so a
		/// value such as "a*" matches only the literal text "a*" rather than acting as a wildcard.
		/// </summary>
		public string GetGroupIdFilter(string identifier) {
			return "(&(" + _configuration.AllGroupsQuery + "(" + _configuration.GroupIdAttribute + "=" + EscapeFilterValue(identifier) + ")))";
		}

		public string GetUserIdFilter(string identifier) {
			return "(&(" + _configuration.AllUsersQuery + "(" + _configuration.UserIdAttribute + "=" + EscapeFilterValue(identifier) + ")))";
		}

		public string GetUserNameFilter(string name) {
			return "(&(" + _configuration.AllUsersQuery + "(" + _configuration.UserNameAttribute + "=" + EscapeFilterValue(name) + ")))";
		}

		// Backslashes are kept so that ids already written as escaped hex pairs still match.
		private static string EscapeFilterValue(string value) {
			// Null is passed through as is, so the filter is built with no value after the equals
			// sign.
			if(value == null) {
				return value;
			}
			return value.Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
		}

		/// <summary>
		/// Any failure during the search or the mapping is logged and swallowed, so callers get
		/// null rather than an exception; an empty directory gives an empty list instead.
		/// </summary>
		public List<SsoUser> GetAllUsers() {
			try {
				using(SearchResultCollection results = GetSearchResultCollection(_configuration.AllUsersQuery, _configuration.UserAttributeList)) {
					List<SsoUser> users = new List<SsoUser>();
					foreach(SearchResult result in results) {
						SsoUser user = ToSsoUser(result);
						users.Add(user);
						ApplicationContext.Log.Debug(this.GetType(), 2452, "GetAllUsers <result:{0},{1},{2},{3}>", user.Name, user.Identifier, user.MemberType, user.Provider);
					}
					return users;
				}
			}
			catch(Exception ex) {
				ApplicationContext.Log.Debug(this.GetType(), 2452, ex.Message);
			}
			return null;
		}

		public List<SsoGroup> GetAllGroups() {
			try {
				using(SearchResultCollection results = GetSearchResultCollection(_configuration.AllGroupsQuery, _configuration.GroupAttributeList)) {
					List<SsoGroup> groups = new List<SsoGroup>();
					foreach(SearchResult result in results) {
						SsoGroup group = ToSsoGroup(result);
						groups.Add(group);
						ApplicationContext.Log.Debug(this.GetType(), 2452, "GetAllGroups <result:{0},{1},{2},{3}>", group.Name, group.Identifier, group.MemberType, group.Provider);
					}
					return groups;
				}
			}
			catch(Exception ex) {
				ApplicationContext.Log.Debug(this.GetType(), 2452, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// Returns null when the user is not found and throws when the id matches more than one
		/// entry. Each memberOf value is looked up as a group id; values that match no group are
		/// skipped.
		/// </summary>
		public List<SsoGroup> GetUserGroups(SsoUser user) {
			using(SearchResultCollection searchResultCollection = GetSearchResultCollection(GetUserIdFilter(user.Identifier), _configuration.UserAttributeList)) {
				if(searchResultCollection.Count > 1) {
					throw new SsoProviderException(this.GetType(), Strings_Exceptions.Exp_SsoProvider_LdapMemberNotUnique, new object[] {
						user.Identifier,
						user.Name
					});
				}
				if(searchResultCollection.Count == 0) {
					return null;
				}
				List<SsoGroup> ssoGroups = new List<SsoGroup>();
				// A user with no values for the member-of attribute yields an empty collection
				// here, so the method returns an empty list.
				foreach(string groupName in (from p in searchResultCollection[0].Properties[_configuration.MemberOfAttribute].Cast<string>()
				select p)) {
					using(SearchResultCollection groupEntry = GetSearchResultCollection(GetGroupIdFilter(groupName), _configuration.GroupAttributeList)) {
						if(groupEntry.Count > 1) {
							throw new SsoProviderException(this.GetType(), Strings_Exceptions.Exp_SsoProvider_LdapMemberNotUnique, new object[] {
								groupName,
								groupName
							});
						}
						if(groupEntry.Count == 0) {
							continue;
						}
						foreach(SearchResult result in groupEntry) {
							ssoGroups.Add(ToSsoGroup(result));
						}
					}
				}
				return ssoGroups;
			}
		}

		/// <summary>
		/// Mirrors GetUserGroups in the other direction. It reads the group's members attribute and
		/// resolves each value with the user-id filter.
		/// </summary>
		public List<SsoUser> GetGroupUsers(SsoGroup group) {
			using(SearchResultCollection searchResultCollection = GetSearchResultCollection(GetGroupIdFilter(group.Identifier), _configuration.GroupAttributeList)) {
				if(searchResultCollection.Count > 1) {
					throw new SsoProviderException(this.GetType(), Strings_Exceptions.Exp_SsoProvider_LdapMemberNotUnique, new object[] {
						group.Identifier,
						group.Name
					});
				}
				if(searchResultCollection.Count == 0) {
					return null;
				}
				List<SsoUser> ssoUsers = new List<SsoUser>();
				foreach(string userName in (from p in searchResultCollection[0].Properties[_configuration.MembersAttribute].Cast<string>()
				select p)) {
					using(SearchResultCollection partnerEntry = GetSearchResultCollection(GetUserIdFilter(userName), _configuration.UserAttributeList)) {
						if(partnerEntry.Count > 1) {
							throw new SsoProviderException(this.GetType(), Strings_Exceptions.Exp_SsoProvider_LdapMemberNotUnique, new object[] {
								userName,
								userName
							});
						}
						if(partnerEntry.Count == 0) {
							continue;
						}
						foreach(SearchResult result in partnerEntry) {
							ssoUsers.Add(ToSsoUser(result));
						}
					}
				}
				return ssoUsers;
			}
		}

		/// <summary>
		/// The root entry is disposed when this method returns. Only the result collection is
		/// handed back, and the caller must dispose it.
		/// </summary>
		public SearchResultCollection GetSearchResultCollection(string filter, string[] attributeList) {
			using(DirectoryEntry entry = this.GetRootEntry()) {
				return this.GetSearchResultCollection(filter, attributeList, entry);
			}
		}

		public SsoGroup ToSsoGroup(SearchResult result) {
			return this.ToSsoMember(result, (p, u, i) => new SsoGroup(SsoProviderDefinitions.OaFramework, p, u, i)) as SsoGroup;
		}

		public SsoUser ToSsoUser(SearchResult result) {
			return this.ToSsoMember(result, (p, u, i) => new SsoUser(SsoProviderDefinitions.OaFramework, p, u, i)) as SsoUser;
		}

		/// <summary>
		/// Binds first with the configured admin name as given. If that bind fails or yields no
		/// native object, it searches anonymously for the admin by name and retries with the path
		/// of the entry it finds as the user name.
		/// </summary>
		private DirectoryEntry GetRootEntry() {
			DirectoryEntry entry = new DirectoryEntry(_configuration.Address, _configuration.AdminUserName, _configuration.AdminUserPassword, _configuration.AuthenticationType);
			try {
				// Reading NativeObject forces the bind, so bad credentials surface here instead of
				// at the first search.
				object native = entry.NativeObject;
				if(native != null) {
					return entry;
				}
			}
			catch {
			}
			using(DirectoryEntry rootEntry = new DirectoryEntry(_configuration.Address, null, null, _configuration.AuthenticationType)) {
				using(SearchResultCollection results = GetSearchResultCollection(GetUserNameFilter(_configuration.AdminUserName), _configuration.UserAttributeList, rootEntry)) {
					string resourcePath = RemoveProtocolAndServernameFromPath(results[0].Path);
					if(!string.IsNullOrEmpty(resourcePath)) {
						return new DirectoryEntry(_configuration.Address, resourcePath, _configuration.AdminUserPassword, _configuration.AuthenticationType);
					}
				}
			}
			// Falls back to the first entry when the path is empty, even though that entry failed
			// to bind.
			return entry;
		}

		/// <summary>
		/// attributeList must hold at least two names, because the second one is the sort key.
		/// </summary>
		public SearchResultCollection GetSearchResultCollection(string filter, string[] attributeList, DirectoryEntry entry) {
			using(DirectorySearcher searcher = new DirectorySearcher(entry, filter, attributeList)) {
				searcher.SearchScope = SearchScope.Subtree;
				searcher.Sort = new SortOption(attributeList[1], SortDirection.Ascending);
				// Example: the default SizeLimit of 0 gives a PageSize of 1000, and a SizeLimit of
				// 500 gives 500. Pages never exceed 1000 results.
				if(searcher.SizeLimit > 0 && searcher.SizeLimit <= 1000) {
					searcher.PageSize = searcher.SizeLimit;
				}
				else {
					searcher.PageSize = 1000;
				}
				SearchResultCollection result;
				try {
					result = searcher.FindAll();
				}
				catch {
					// If the paged search throws, it is retried once without paging. A second
					// failure propagates to the caller.
					searcher.PageSize = 0;
					result = searcher.FindAll();
				}
				return result;
			}
		}

		/// <summary>
		/// Users and groups share this mapping, and the factory only picks which subtype to
		/// construct. Name and id fall back to an empty string when missing.
		/// </summary>
		private SsoMember ToSsoMember(SearchResult result, Func<string, string, string, SsoMember> factory) {
			string name = this.GetNameString(result, _configuration.GroupNameAttribute);
			string description = this.GetDescriptionString(result, _configuration.GroupDescriptionAttribute);
			string identifier = this.GetIdString(result, _configuration.GroupIdAttribute);
			return factory(name, description, identifier);
		}

		/// <summary>
		/// Binary ids are rendered as escaped hex pairs, so the result can be fed back into an id
		/// filter.
		/// </summary>
		private string GetIdString(SearchResult result, string attributeName) {
			try {
				object value = result.Properties[attributeName][0];
				if(value != null) {
					if(value is string) {
						return (string)value;
					}
					else {
						return ByteToOctetString((byte[])value);
					}
				}
			}
			catch(Exception e) {
				ApplicationContext.Log.Debug(this.GetType(), 2452, e.Message);
			}
			return string.Empty;
		}

		private string GetNameString(SearchResult result, string attributeName) {
			try {
				object value = result.Properties[attributeName][0];
				if(value != null) {
					return (string)value;
				}
			}
			catch(Exception e) {
				ApplicationContext.Log.Debug(this.GetType(), 2452, e.Message);
			}
			return string.Empty;
		}

		/// <summary>
		/// Unlike the name and id readers, this checks Contains first, so a missing description
		/// returns an empty string without logging.
		/// </summary>
		private string GetDescriptionString(SearchResult result, string attributeName) {
			try {
				if(result.Properties.Contains(attributeName)) {
					object value = result.Properties[attributeName][0];
					if(value != null) {
						return (string)value;
					}
				}
			}
			catch(Exception e) {
				ApplicationContext.Log.Debug(this.GetType(), 2452, e.Message);
			}
			return string.Empty;
		}

		private string RemoveProtocolAndServernameFromPath(string path) {
			// Searches backwards over the whole path. If there is no slash, the index is -1 and
			// the full path is returned.
			int index = path.LastIndexOf("/", path.Length - 1, path.Length);
			return path.Substring(index + 1, path.Length - index - 1);
		}

		/// <summary>
		/// Example: the bytes 0x0A and 0xFF become "\0a\ff", which is the form EscapeFilterValue
		/// leaves intact.
		/// </summary>
		private string ByteToOctetString(byte[] bytes) {
			var str = new System.Text.StringBuilder();
			foreach(byte b in bytes) {
				str.AppendFormat("\\{0:x2}", b);
			}
			return str.ToString();
		}
	}
}
