using ZalneZa.Common.Application;
using ZalneZa.Log;
using ZalneZa.Repository.SsoApi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;
using System.Text;

namespace ZalneZa.Repository.WindowsSsoProvider
{
  internal static class WindowsHelper
  {
    /// <summary>
    /// WinNT provider prefix; IsLocal, ConvertPathToName, ConvertPathToMachine and
    /// ConvertPathToCanonical only parse paths that start with it.
    /// </summary>
    private const string PathHeader = "WinNT://";
    private const string LdapPathHeader = "LDAP://";
    /// <summary>
    /// Provider root without a host, bound by GetDomains to enumerate the domains it can see.
    /// </summary>
    private const string PathHeaderShort = "WinNT:";
    private const string PathSeparator = "/";
    private const string DomainSeparator = "\\";
    private const string UserSuffix = ",user";
    private const string GroupSuffix = ",group";
    /// <summary>
    /// Error code passed with every log entry written by this class.
    /// </summary>
    private const int GeneralErrorCode = 2450;

    /// <summary>
    /// Keeps only root children of schema class domain, then adds the local machine name; Distinct
    /// drops the machine name when the provider already reported it.
    /// </summary>
    public static List<string> GetDomains(AuthenticationInfo authentication)
    {
      var domains = new List<string>();
      using (var entry = new DirectoryEntry(PathHeaderShort, authentication.User, authentication.Password, authentication.Authentication))
      {
        var children = entry.Children;
        children.SchemaFilter.Add("domain");

        foreach (DirectoryEntry de in children)
        {
          using (de)
          {
            domains.Add(de.Name);
          }
        }
      }

      domains.Add(Environment.MachineName);
      return domains.Distinct().ToList();
    }

    public static List<SsoUser> GetDomainUsers(AuthenticationInfo authentication, string domain)
    {
      var path = PathHeader + domain;
      if (!string.IsNullOrEmpty(authentication.Domain))
      {
        path += PathSeparator + authentication.Domain;
      }

      var users = new List<SsoUser>();
      using (var entry = new DirectoryEntry(path, authentication.User, authentication.Password, authentication.Authentication))
      {
        var children = entry.Children;
        children.SchemaFilter.Add("User");

        foreach (DirectoryEntry de in children)
        {
          using (de)
          {
            try
            {
              var user = ToSsoUser(de);
              if (user != null)
              {
                users.Add(user);
              }
            }
            catch (Exception ex)
            {
              ApplicationContext.Log.Error(
                typeof(WindowsHelper),
                GeneralErrorCode,
                ex,
                "Error accessing windows user '{0}' in domain {1}.",
                de,
                domain);
            }
          }
        }
      }

      return users;
    }

    /// <summary>
    /// Same walk as GetDomainUsers, but filtered to the Group schema class and converted with
    /// ToSsoGroup.
    /// </summary>
    public static List<SsoGroup> GetDomainGroups(AuthenticationInfo authentication, string domain)
    {
      var path = PathHeader + domain;
      if (!string.IsNullOrEmpty(authentication.Domain))
      {
        path += PathSeparator + authentication.Domain;
      }

      var groups = new List<SsoGroup>();
      using (var entry = new DirectoryEntry(path, authentication.User, authentication.Password, authentication.Authentication))
      {
        var children = entry.Children;
        children.SchemaFilter.Add("Group");

        foreach (DirectoryEntry de in children)
        {
          using (de)
          {
            try
            {
              var group = ToSsoGroup(de);
              if (group != null)
              {
                groups.Add(group);
              }
            }
            catch (Exception ex)
            {
              ApplicationContext.Log.Error(
                typeof(WindowsHelper),
                GeneralErrorCode,
                ex,
                "Error accessing windows user '{0}' in domain {1}.",
                de,
                domain);
            }
          }
        }
      }

      return groups;
    }

    public static SsoUser GetCurrentUser(WindowsSsoProviderConfiguration configuration)
    {
      var user = WindowsIdentity.GetCurrent();
      if (user == null)
      {
        throw new InvalidOperationException("No windows user on current thread.");
      }

      return new SsoUser(SsoProviderDefinitions.Windows, user.Name, null, user.User.ToString());
    }

    public static SsoUser AuthenticateUser(WindowsSsoProviderConfiguration configuration, string user, string password)
    {
      var path = ConvertCanonicalToPath(user) + UserSuffix;
      if (!string.IsNullOrEmpty(configuration.Domain))
      {
        path += PathSeparator + configuration.Domain;
      }

      using (var entry = new DirectoryEntry(path, user, password, configuration.AuthenticationType))
      {
        return ToSsoUser(entry);
      }
    }

    /// <summary>
    /// Returns true only if binding as the given account succeeds. Any failure returns false,
    /// including a name without a backslash, which leaves parts[1] out of range.
    /// </summary>
    public static bool ValidateCredentials(WindowsSsoProviderConfiguration configuration, string user, string password)
    {
      try
      {
        // Split in doamin and username.
        var parts = user.Split(new[] { DomainSeparator }, StringSplitOptions.None);

        var path = PathHeader + parts[0];
        if (!string.IsNullOrEmpty(configuration.Domain))
        {
          path += PathSeparator + configuration.Domain;
        }

        using (var entry = new DirectoryEntry(path, parts[1], password, configuration.AuthenticationType))
        {
          // DirectoryEntry binds lazily; reading NativeObject forces the bind, so bad credentials
          // throw here.
          var nativeObject = entry.NativeObject;
          return true;
        }
      }
      catch
      {
      }

      return false;
    }

    /// <summary>
    /// Resolves the stored name to an object of the member's class and compares its current SID
    /// with the stored identifier, so an account recreated under the same name does not match. A
    /// name that no longer resolves throws rather than returning false.
    /// </summary>
    public static bool IsMemberValid(AuthenticationInfo authentication, SsoMember member)
    {
      var path = ConvertCanonicalToPath(member.Name) + ((member.MemberType == SsoMemberType.Group) ? GroupSuffix : UserSuffix);
      if (!string.IsNullOrEmpty(authentication.Domain))
      {
        path += PathSeparator + authentication.Domain;
      }

      using (var result = new DirectoryEntry(path, authentication.User, authentication.Password, authentication.Authentication))
      {
        var sidString = ConvertByteToStringSid((byte[])result.Properties["objectSid"].Value);
        return sidString == member.Identifier;
      }
    }

    /// <summary>
    /// Reads group membership from the calling thread's token instead of the directory, translating
    /// each SID to a DOMAIN\group name. SIDs that cannot be translated are logged and skipped; a
    /// failure while enumerating the groups is logged and ends the list with what was collected so
    /// far.
    /// </summary>
    public static List<SsoGroup> GetCurrentUserGroups()
    {
      var user = WindowsIdentity.GetCurrent();
      if (user == null)
      {
        throw new InvalidOperationException("No windows user on current thread.");
      }

      var result = new List<SsoGroup>();
      try
      {
        foreach (var groupItem in user.Groups)
        {
          try
          {
            // Translate SID or whatever into name.
            var name = groupItem.Translate(typeof(NTAccount)) as NTAccount;
            if (name == null)
            {
              continue;
            }

            // Found name for groupd.
            result.Add(new SsoGroup(SsoProviderDefinitions.Windows, name.Value, null, groupItem.ToString()));
          }
          catch (Exception ex)
          {
            ApplicationContext.Log.Error(
              typeof(WindowsHelper),
              GeneralErrorCode,
              ex,
              "Error accessing windows group '{0}' for user {1}.",
              groupItem,
              user.Name);
          }
        }
      }
      catch (Exception ex)
      {
        ApplicationContext.Log.Error(
          typeof(WindowsHelper),
          GeneralErrorCode,
          ex,
          "Error listing groups for user '{0}' for user {1}.",
          user.Name,
          user.Name);
      }

      return result;
    }

    /// <summary>
    /// Calls the ADSI Groups method on the user's object, which returns a COM enumerable of native
    /// group objects. Each is wrapped in a DirectoryEntry and converted, and conversion failures
    /// are logged and skipped.
    /// </summary>
    public static List<SsoGroup> GetUserGroups(AuthenticationInfo authentication, SsoUser user)
    {
      // Connect to user with maximum authmode.
      var path = ConvertCanonicalToPath(user.Name) + UserSuffix;
      if (!string.IsNullOrEmpty(authentication.Domain))
      {
        path += PathSeparator + authentication.Domain;
      }

      var result = new List<SsoGroup>();
      using (var entry = new DirectoryEntry(path, authentication.User, authentication.Password, authentication.Authentication))
      {
        foreach (var groupItem in (IEnumerable)entry.Invoke("Groups"))
        {
          using (var groupEntry = new DirectoryEntry(groupItem))
          {
            try
            {
              result.Add(ToSsoGroup(groupEntry));
            }
            catch (Exception ex)
            {
              ApplicationContext.Log.Error(
                typeof(WindowsHelper),
                GeneralErrorCode,
                ex,
                "Error accessing windows group '{0}' for user {1}.",
                groupItem,
                user);
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Enumerates the group's direct members through the ADSI Members method. Class names are
    /// compared exactly with User and Group, so members of any other class are skipped, and the two
    /// flags choose which kinds are kept.
    /// </summary>
    public static List<SsoMember> GetGroupMembers(AuthenticationInfo authentication, SsoGroup group, bool includeGroups, bool includeUsers)
    {
      // Connect to user with maximum authmode.
      var path = ConvertCanonicalToPath(group.Name) + GroupSuffix;
      if (!string.IsNullOrEmpty(authentication.Domain))
      {
        path += PathSeparator + authentication.Domain;
      }

      var result = new List<SsoMember>();
      using (var entry = new DirectoryEntry(path, authentication.User, authentication.Password, authentication.Authentication))
      {
        foreach (var memberItem in (IEnumerable)entry.Invoke("Members"))
        {
          using (var memberEntry = new DirectoryEntry(memberItem))
          {
            try
            {
              if (includeUsers && memberEntry.SchemaClassName == "User")
              {
                result.Add(ToSsoUser(memberEntry));
              }

              if (includeGroups && memberEntry.SchemaClassName == "Group")
              {
                result.Add(ToSsoGroup(memberEntry));
              }
            }
            catch (Exception ex)
            {
              ApplicationContext.Log.Error(
                typeof(WindowsHelper),
                GeneralErrorCode,
                ex,
                "Error accessing windows member '{0}' for group {1}.",
                memberItem,
                group);
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Runs a prefix search over LDAP: the escaped name must start cn, so bob finds bob and bobby,
    /// and an empty or null name matches every object of the category. Groups are added before
    /// users, and results that fail to convert are dropped silently.
    /// </summary>
    public static List<SsoMember> SearchMembersByName(
      AuthenticationInfo authentication,
      string domain,
      string name,
      bool includeGroups,
      bool includeUsers)
    {
      var path = LdapPathHeader + domain;
      if (!string.IsNullOrEmpty(authentication.Domain))
      {
        path += PathSeparator + authentication.Domain;
      }

      var escapedName = EscapeLdapFilterValue(name);
      var result = new List<SsoMember>();
      using (var entry = new DirectoryEntry(path, authentication.User, authentication.Password, authentication.Authentication))
      {
        if (includeGroups)
        {
          // Loads just the attributes read later by GetDescription, ToSsoMember and
          // ConvertPathToCanonical.
          using (var searcher = new DirectorySearcher(entry, string.Empty, new[] { "fullname", "description", "objectSid", "sAMAccountName" }))
          {
            searcher.Filter = string.Format("(&(objectCategory=group)(cn={0}*))", escapedName);
            foreach (SearchResult searchResult in searcher.FindAll())
            {
              try
              {
                using (var groupEntry = searchResult.GetDirectoryEntry())
                {
                  result.Add(ToSsoGroup(groupEntry));
                }
              }
              catch
              {
                // Ignore.
              }
            }
          }
        }

        if (includeUsers)
        {
          using (var searcher = new DirectorySearcher(entry, string.Empty, new[] { "fullname", "description", "objectSid", "sAMAccountName" }))
          {
            // objectCategory=person together with objectClass=user leaves out computer accounts,
            // which also carry objectClass user.
            searcher.Filter = string.Format("(&(objectCategory=person)(objectClass=user)(cn={0}*))", escapedName);
            foreach (SearchResult searchResult in searcher.FindAll())
            {
              try
              {
                using (var userEntry = searchResult.GetDirectoryEntry())
                {
                  result.Add(ToSsoUser(userEntry));
                }
              }
              catch
              {
                // Ignore.
              }
            }
          }
        }
      }

      return result;
    }

    public static List<SsoMember> SearchMembersByAccount(
      AuthenticationInfo authentication,
      string domain,
      string accountName,
      bool includeGroups,
      bool includeUsers)
    {
      // Find domain and account name.
      var memberName = accountName;
      string memberDomain = null;
      int index = accountName.IndexOf(DomainSeparator);
      if (index > 0)
      {
        memberDomain = accountName.Substring(0, index);
        memberName = accountName.Substring(index + 1);
      }

      var path = PathHeader + (string.IsNullOrEmpty(memberDomain) ? domain : memberDomain);
      if (!string.IsNullOrEmpty(authentication.Domain))
      {
        path += PathSeparator + authentication.Domain;
      }

      var result = new List<SsoMember>();
      using (var entry = new DirectoryEntry(path, authentication.User, authentication.Password, authentication.Authentication))
      {
        if (includeGroups)
        {
          entry.Children.SchemaFilter.Add("group");
        }

        if (includeUsers)
        {
          entry.Children.SchemaFilter.Add("user");
        }

        try
        {
          using (var itemEntry = entry.Children.Find(memberName))
          {
            // Any class other than User is converted as a group.
            result.Add(
              (itemEntry.SchemaClassName == "User")
              ? ToSsoUser(itemEntry)
              : ToSsoGroup(itemEntry));
          }
        }
        catch
        {
        }
      }

      return result;
    }

    private static SsoGroup ToSsoGroup(DirectoryEntry entry)
    {
      return ToSsoMember(
        entry,
        (name, description, identifier) => new SsoGroup(SsoProviderDefinitions.Windows, name, description, identifier)) as SsoGroup;
    }

    private static SsoUser ToSsoUser(DirectoryEntry entry)
    {
      return ToSsoMember(
        entry,
        (name, description, identifier) => new SsoUser(SsoProviderDefinitions.Windows, name, description, identifier)) as SsoUser;
    }

    private static SsoMember ToSsoMember(DirectoryEntry entry, Func<string, string, string, SsoMember> factory)
    {
      if (IsLocal(entry.Path))
      {
        // Local.
        var name = ConvertPathToName(entry.Path);
        var machine = ConvertPathToMachine(entry.Path);
        var sidString = ConvertByteToStringSid((byte[])entry.Properties["objectSid"].Value);
        // For local accounts GetDescription compares the full name with the bare account name, not
        // with machine\name.
        return factory(
          machine + DomainSeparator + name,
          GetDescription(entry, name),
          sidString);
      }
      else
      {
        // Domain.
        var name = ConvertPathToCanonical(entry);
        var sidString = ConvertByteToStringSid((byte[])entry.Properties["objectSid"].Value);
        return factory(
          name,
          GetDescription(entry, name),
          sidString);
      }
    }

    /// <summary>
    /// Uses the full name when it is set and differs from the canonical name, and the description
    /// otherwise; empty values count as missing, so the result may be null. Canonical CORP\bob with
    /// full name Bob Smith gives Bob Smith, but with full name CORP\bob the description is used.
    /// </summary>
    private static string GetDescription(DirectoryEntry entry, string canonicalName)
    {
      var fullName = entry.Properties["fullName"].Value;
      var description = entry.Properties["description"].Value;

      // Convert to string or null.
      var fullNameString = fullName != null ? fullName.ToString() : null;
      var descriptionString = description != null ? description.ToString() : null;
      fullNameString = string.IsNullOrEmpty(fullNameString) ? null : fullNameString;
      descriptionString = string.IsNullOrEmpty(descriptionString) ? null : descriptionString;

      // Use fullname unless equal to canonical name.
      // If equal to name use description.
      if (!canonicalName.Equals(fullNameString) && fullNameString != null)
      {
        return fullNameString;
      }

      return descriptionString;
    }

    /// <summary>
    /// Replaces each character with special meaning in an LDAP filter value by a backslash and two
    /// hex digits, so a*b becomes a\2ab and matches a literal asterisk. Null or empty input is
    /// returned unchanged.
    /// </summary>
    private static string EscapeLdapFilterValue(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return value;
      }

      var escaped = new StringBuilder();
      foreach (var c in value)
      {
        switch (c)
        {
          case '\\':
            escaped.Append("\\5c");
            break;
          case '*':
            escaped.Append("\\2a");
            break;
          case '(':
            escaped.Append("\\28");
            break;
          case ')':
            escaped.Append("\\29");
            break;
          case '\0':
            escaped.Append("\\00");
            break;
          default:
            escaped.Append(c);
            break;
        }
      }

      return escaped.ToString();
    }

    // NOTE: Ugly code below ahead.

    internal static string ConvertByteToStringSid(byte[] bytes)
    {
      // https://stackoverflow.com/questions/2014089/parsing-binary-user-sid
      var sidString = new StringBuilder();
      // Byte 0 is the revision, byte 1 the sub-authority count, bytes 2 to 7 the authority, and
      // each sub-authority is four bytes from offset 8. Bytes 1,1,0,0,0,0,0,5,32,0,0,0 give
      // S-1-5-32. Null or short input is logged, and the text built so far is returned, such as S-
      // for null.
      sidString.Append("S-");

      try
      {
        // Add SID revision.
        sidString.Append(bytes[0].ToString());

        // next byte is the count of sub-authorities (we're expecting 15 or less)
        // next 6 bytes form the IdentifierAuthority - typically 0 for
        // security principles from our own domains
        if (bytes[2] != 0 || bytes[3] != 0)
        {
          sidString.Append("-");
          // A nonzero byte 2 or 3 switches to the 48-bit hex form, so authority bytes 0,1,0,0,0,0
          // give 0x000100000000.
          sidString.AppendFormat("0x{0:x2}{1:x2}{2:x2}{3:x2}{4:x2}{5:x2}", bytes[2], bytes[3], bytes[4], bytes[5], bytes[6], bytes[7]);
        }
        else
        {
          sidString.Append("-");
          // The low four authority bytes are combined big-endian.
          Int64 shiftAmount = ((Int64)bytes[4] << 24) + (bytes[5] << 16) + (bytes[6] << 8) + bytes[7];
          sidString.Append(shiftAmount.ToString());
        }

        // Save SID sub-authority count
        UInt32 securityAuthority = Convert.ToUInt32(bytes[1]);
        // Stops early when the count claims more blocks than the array holds. A block cut short
        // makes BitConverter throw, which leaves the partial string.
        for (var i = 0; i < securityAuthority; i++)
        {
          // Find position of subauthority and add block.
          var pos = 8 + (i * 4);
          if (pos >= bytes.Length)
          {
            break;
          }

          sidString.Append("-");
          sidString.Append(BitConverter.ToUInt32(bytes, pos));
        }
      }
      catch (Exception ex)
      {
        ApplicationContext.Log.Error(
          typeof(WindowsHelper),
          GeneralErrorCode,
          ex,
          "Error converting SID from {0} bytes.",
          bytes != null ? bytes.Length : 0);
      }

      return sidString.ToString();
    }

    /// <summary>
    /// Determins whether a path is from local machine or not.
    /// </summary>
    private static bool IsLocal(string path)
    {
      if (path.StartsWith(PathHeader))
      {
        // First entry with full path from WinNt must be local.
        path = path.Substring(PathHeader.Length).Replace(PathSeparator, DomainSeparator);
        if (path.StartsWith(Environment.MachineName))
        {
          return true;
        }

        // If we have two \ (escaped) then its a machine else its a domain.
        return path.IndexOf(DomainSeparator) != path.LastIndexOf(DomainSeparator);
      }

      return false;
    }

    /// <summary>
    /// Converts windows entry path to member name.
    /// </summary>
    private static string ConvertPathToName(string path)
    {
      if (path.StartsWith(PathHeader))
      {
        return path.Substring(path.LastIndexOf(PathSeparator) + 1);
      }

      return string.Empty;
    }

    private static string ConvertPathToMachine(string path)
    {
      if (path.StartsWith(PathHeader))
      {
        path = path.Substring(PathHeader.Length).Replace(PathSeparator, DomainSeparator);

        var first = path.IndexOf(DomainSeparator);
        var last = path.LastIndexOf(DomainSeparator);
        // Returns the text between the first and last separators, so DOM\PC1\bob gives PC1. With a
        // single separator the text before it is returned, so PC1\bob gives PC1.
        if (first == last)
        {
          return path.Substring(0, first);
        }

        return path.Substring(first + 1, last - first - 1); 
      }

      return string.Empty;
    }

    private static string ConvertPathToCanonical(DirectoryEntry entry)
    {
      var path = entry.Path;
      if (path.StartsWith(PathHeader))
      {
        // WinNt path.
        path = path.Substring(PathHeader.Length).Replace(PathSeparator, DomainSeparator);
        if (path.EndsWith(UserSuffix))
        {
          path = path.Substring(0, path.Length - UserSuffix.Length);
        }

        if (path.EndsWith(GroupSuffix))
        {
          path = path.Substring(0, path.Length - GroupSuffix.Length);
        }
      }
      else if (path.StartsWith(LdapPathHeader))
      {
        path = path.Substring(LdapPathHeader.Length).Replace(PathSeparator, DomainSeparator);
        path = path.Substring(0, path.IndexOf(DomainSeparator));
        path = path + DomainSeparator + entry.Properties["sAMAccountName"].Value;
      }

      return path;
    }

    private static string ConvertCanonicalToPath(string canonicalName)
    {
      if (canonicalName.Contains(DomainSeparator))
      {
        return PathHeader + canonicalName.Replace(DomainSeparator, PathSeparator);
      }

      return "WinNT://./" + canonicalName;
    }
  }
}
