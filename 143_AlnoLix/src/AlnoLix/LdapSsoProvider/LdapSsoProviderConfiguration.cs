/*
 * Holds the LDAP single sign-on settings and converts them to and from a legacy string whose
 * fields are separated by carriage returns. The constructor registers each property with the
 * SsoConfiguration base as a name, a type, a flag, a getter and a setter that parses text, then
 * applies the port and authentication defaults. LoadOld reads fields by position. The directory
 * fields come first and are mandatory, and the later groups are optional, so shorter strings still
 * load. SaveOld writes the same order without the paging entries, and GetAddress turns the server,
 * port and root DN into an LDAP path.
 */
namespace AlnoLix.LdapSsoProvider
{
  using System;
  using ZalneZa.Repository.Sso;
  using ZalneZa.Repository.SsoApi;
  using ZalneZa.Repository.SsoProvider;

  using System.Text;

  internal class LdapSsoProviderConfiguration : SsoConfiguration
  {
    /// <summary>
    /// Separates the fields of the legacy string read by LoadOld and written by SaveOld, and also
    /// the entries of DefaultAuthenticationtypeSettings; a stored value containing a carriage
    /// return would split into extra fields on reload and shift every later position.
    /// </summary>
    private const char SettingsDelimiter = '\r';

    /// <summary>
    /// Ten flag values in the order None, Secure, Ssl, ReadOnlyServer, Anonymous, FastBind,
    /// Signing, Sealing, Delegation, ServerBind, as indexed by SetDefaults and by the fallback
    /// branch of LoadOld; only None starts true.
    /// </summary>
    private static readonly string DefaultAuthenticationtypeSettings
      = string.Concat(
        "true", SettingsDelimiter,
        "false", SettingsDelimiter,
        "false", SettingsDelimiter,
        "false", SettingsDelimiter,
        "false", SettingsDelimiter,
        "false", SettingsDelimiter,
        "false", SettingsDelimiter,
        "false", SettingsDelimiter,
        "false", SettingsDelimiter,
        "false");

    /// <summary>
    /// Used for PortNumber by SetDefaults and by LoadOld when the string has no port section; kept
    /// as text because PortNumber is a string.
    /// </summary>
    private const string DefaultPortNumber = "389";

    /// <summary>
    /// Boolean and integer setters use bool.Parse and int.Parse, so a malformed value throws
    /// FormatException instead of being ignored. The third argument is true only for AdminUserName
    /// and AdminPassword.
    /// </summary>
    internal LdapSsoProviderConfiguration(ISsoCryptography cryptography)
      : base(SsoDefinition.Provider.Ldap, cryptography)
    {
      this.RegisterProperty(
        "AllUsersQuery",
        typeof(string),
        false,
        () => this.AllUsersQuery,
        value => this.AllUsersQuery = value);

      this.RegisterProperty(
        "MemberOfAttr",
        typeof(string),
        false,
        () => this.MemberOfAttr,
        value => this.MemberOfAttr = value);

      this.RegisterProperty(
        "UserNameAttr",
        typeof(string),
        false,
        () => this.UserNameAttr,
        value => this.UserNameAttr = value);

      this.RegisterProperty(
        "UserIdAttr",
        typeof(string),
        false,
        () => this.UserIdAttr,
        value => this.UserIdAttr = value);

      this.RegisterProperty(
        "UserDescAttr",
        typeof(string),
        false,
        () => this.UserDescAttr,
        value => this.UserDescAttr = value);

      this.RegisterProperty(
        "AllGroupsQuery",
        typeof(string),
        false,
        () => this.AllGroupsQuery,
        value => this.AllGroupsQuery = value);

      this.RegisterProperty(
        "MembersAttr",
        typeof(string),
        false,
        () => this.MembersAttr,
        value => this.MembersAttr = value);

      this.RegisterProperty(
        "GroupNameAttr",
        typeof(string),
        false,
        () => this.GroupNameAttr,
        value => this.GroupNameAttr = value);

      this.RegisterProperty(
        "GroupIdAttr",
        typeof(string),
        false,
        () => this.GroupIdAttr,
        value => this.GroupIdAttr = value);

      this.RegisterProperty(
        "GroupDescAttr",
        typeof(string),
        false,
        () => this.GroupDescAttr,
        value => this.GroupDescAttr = value);

      this.RegisterProperty(
        "ServerName",
        typeof(string),
        false,
        () => this.ServerName,
        value => this.ServerName = value);

      this.RegisterProperty(
        "RootDn",
        typeof(string),
        false,
        () => this.RootDn,
        value => this.RootDn = value);

      this.RegisterProperty(
        "FromGroups",
        typeof(bool),
        false,
        () => this.FromGroups,
        value => this.FromGroups = bool.Parse(value));

      this.RegisterProperty(
        "PortNumber",
        typeof(string),
        false,
        () => this.PortNumber,
        value => this.PortNumber = value);

      this.RegisterProperty(
        "None",
        typeof(bool),
        false,
        () => this.None,
        value => this.None = bool.Parse(value));

      this.RegisterProperty(
        "Secure",
        typeof(bool),
        false,
        () => this.Secure,
        value => this.Secure = bool.Parse(value));

      this.RegisterProperty(
        "Ssl",
        typeof(bool),
        false,
        () => this.Ssl,
        value => this.Ssl = bool.Parse(value));

      this.RegisterProperty(
        "ReadOnlyServer",
        typeof(bool),
        false,
        () => this.ReadOnlyServer,
        value => this.ReadOnlyServer = bool.Parse(value));

      this.RegisterProperty(
        "Anonymous",
        typeof(bool),
        false,
        () => this.Anonymous,
        value => this.Anonymous = bool.Parse(value));

      this.RegisterProperty(
        "FastBind",
        typeof(bool),
        false,
        () => this.FastBind,
        value => this.FastBind = bool.Parse(value));

      this.RegisterProperty(
        "Signing",
        typeof(bool),
        false,
        () => this.Signing,
        value => this.Signing = bool.Parse(value));

      this.RegisterProperty(
        "Sealing",
        typeof(bool),
        false,
        () => this.Sealing,
        value => this.Sealing = bool.Parse(value));

      this.RegisterProperty(
        "Delegation",
        typeof(bool),
        false,
        () => this.Delegation,
        value => this.Delegation = bool.Parse(value));

      this.RegisterProperty(
        "ServerBind",
        typeof(bool),
        false,
        () => this.ServerBind,
        value => this.ServerBind = bool.Parse(value));

      this.RegisterProperty(
        "AdminUserName",
        typeof(string),
        true,
        () => this.AdminUserName,
        value => this.AdminUserName = value);

      this.RegisterProperty(
        "AdminPassword",
        typeof(string),
        true,
        () => this.AdminPassword,
        value => this.AdminPassword = value);

      this.RegisterProperty(
        "ResultsPaging",
        typeof(bool),
        false,
        () => this.ResultsPaging,
        value => this.ResultsPaging = bool.Parse(value));

      this.RegisterProperty(
        "PageSize",
        typeof(int),
        false,
        () => this.PageSize,
        value => this.PageSize = int.Parse(value));

      this.RegisterProperty(
        "SizeLimit",
        typeof(int),
        false,
        () => this.SizeLimit,
        value => this.SizeLimit = int.Parse(value));

      // Runs after every registration, so the port and the ten authentication flags hold defaults
      // even when no configuration is ever loaded.
      this.SetDefaults();
    }

    internal string AllUsersQuery { get; set; }

    internal string MemberOfAttr { get; set; }

    internal string UserNameAttr { get; set; }

    internal string UserIdAttr { get; set; }

    internal string UserDescAttr { get; set; }

    internal string AllGroupsQuery { get; set; }

    internal string MembersAttr { get; set; }

    internal string GroupNameAttr { get; set; }

    internal string GroupIdAttr { get; set; }

    internal string GroupDescAttr { get; set; }

    internal string ServerName { get; set; }

    internal string RootDn { get; set; }

    internal bool FromGroups { get; set; }

    internal string PortNumber { get; set; }

    internal bool None { get; set; }

    internal bool Secure { get; set; }

    internal bool Ssl { get; set; }

    internal bool ReadOnlyServer { get; set; }

    internal bool Anonymous { get; set; }

    internal bool FastBind { get; set; }

    internal bool Signing { get; set; }

    internal bool Sealing { get; set; }

    internal bool Delegation { get; set; }

    internal bool ServerBind { get; set; }

    internal string AdminUserName { get; set; }

    internal string AdminPassword { get; set; }

    internal bool ResultsPaging { get; set; }

    internal int PageSize { get; set; }

    internal int SizeLimit { get; set; }

    /// <summary>
    /// Fills the properties from a legacy string and returns false only when that string is null or
    /// empty. Layout: 12 fixed fields at positions 0 to 11, an optional FromGroups boolean at 12,
    /// up to three prefixed paging entries, then a port and ten flags, then an optional
    /// ShowUsersOfGroup flag, which makes 28 entries when every part is present. Exceptions from
    /// short or malformed input reach the caller.
    /// </summary>
    protected override bool LoadOld(string config)
    {
      if (string.IsNullOrEmpty(config))
      {
        return false;
      }

      string[] settingsValues = new string[] { };
      var i = 0;

      try
      {
        // With fewer than twelve entries, one of the indexed reads below throws
        // IndexOutOfRangeException, and the properties already read stay assigned.
        settingsValues = config.Split(SettingsDelimiter);
        this.AllUsersQuery = settingsValues[i++];
        this.MemberOfAttr = settingsValues[i++];
        this.UserNameAttr = settingsValues[i++];
        this.UserIdAttr = settingsValues[i++];
        this.UserDescAttr = settingsValues[i++];
        this.AllGroupsQuery = settingsValues[i++];
        this.MembersAttr = settingsValues[i++];
        this.GroupNameAttr = settingsValues[i++];
        this.GroupIdAttr = settingsValues[i++];
        this.GroupDescAttr = settingsValues[i++];
        this.ServerName = settingsValues[i++];
        this.RootDn = settingsValues[i++];

        bool fromGroups;
        // FromGroups is consumed only when the next entry parses as a boolean; otherwise i stays
        // put and FromGroups keeps its current value, so a string that ends at RootDn still loads.
        if ((settingsValues.Length > i) && bool.TryParse(settingsValues[i], out fromGroups))
        {
          this.FromGroups = fromGroups;
          i++;
        }

        // Paging entries are recognised by prefix in the fixed order enablePageSize, pageSize,
        // sizeLimit, and each is consumed only when its value parses. An entry that fails is left
        // for the next check. A port entry such as 389 matches none of the three and is then read
        // as PortNumber, while the unmatched paging properties keep their current values.
        if (settingsValues.Length > i)
        {
          var setting = settingsValues[i];

          bool resultsPaging;
          // For enablePageSize=true the text after the prefix is true, so ResultsPaging becomes
          // true and i advances by one.
          if (setting.StartsWith("enablePageSize=") && bool.TryParse(setting.Substring("enablePageSize=".Length), out resultsPaging))
          {
            this.ResultsPaging = resultsPaging;
            i++;
          }

          // When the input ends right after a consumed paging entry, an empty setting is used so
          // nothing more is consumed.
          setting = settingsValues.Length > i ? settingsValues[i] : string.Empty;
          int pageSize;
          if (setting.StartsWith("pageSize=") && int.TryParse(setting.Substring("pageSize=".Length), out pageSize))
          {
            this.PageSize = pageSize;
            i++;
          }

          setting = settingsValues.Length > i ? settingsValues[i] : string.Empty;
          int sizeLimit;
          if (setting.StartsWith("sizeLimit=") && int.TryParse(setting.Substring("sizeLimit=".Length), out sizeLimit))
          {
            this.SizeLimit = sizeLimit;
            i++;
          }
        }
        else
        {
          // With nothing after RootDn or FromGroups, paging is turned off, with a page size of
          // 1000 and a size limit of 10000.
          this.ResultsPaging = false;
          this.PageSize = 1000;
          this.SizeLimit = 10000;
        }

        // The port and the ten flags are read as one block: once the port is present, every flag
        // must follow and parse. Otherwise bool.Parse throws FormatException, or a missing entry
        // throws IndexOutOfRangeException.
        if (settingsValues.Length > i)
        {
          this.PortNumber = settingsValues[i++];
          this.None = bool.Parse(settingsValues[i++]);
          this.Secure = bool.Parse(settingsValues[i++]);
          this.Ssl = bool.Parse(settingsValues[i++]);
          this.ReadOnlyServer = bool.Parse(settingsValues[i++]);
          this.Anonymous = bool.Parse(settingsValues[i++]);
          this.FastBind = bool.Parse(settingsValues[i++]);
          this.Signing = bool.Parse(settingsValues[i++]);
          this.Sealing = bool.Parse(settingsValues[i++]);
          this.Delegation = bool.Parse(settingsValues[i++]);
          this.ServerBind = bool.Parse(settingsValues[i++]);
        }
        else
        {
          // Without a port section the same defaults as SetDefaults are applied, overwriting any
          // earlier values.
          this.PortNumber = DefaultPortNumber;
          var array = DefaultAuthenticationtypeSettings.Split(SettingsDelimiter);
          this.None = bool.Parse(array[0]);
          this.Secure = bool.Parse(array[1]);
          this.Ssl = bool.Parse(array[2]);
          this.ReadOnlyServer = bool.Parse(array[3]);
          this.Anonymous = bool.Parse(array[4]);
          this.FastBind = bool.Parse(array[5]);
          this.Signing = bool.Parse(array[6]);
          this.Sealing = bool.Parse(array[7]);
          this.Delegation = bool.Parse(array[8]);
          this.ServerBind = bool.Parse(array[9]);
        }

        // ShowUsersOfGroup is the last optional entry; any entries after it are ignored.
        if (settingsValues.Length > i)
        {
          this.ShowUsersOfGroup = bool.Parse(settingsValues[i++]);
        }
      }
      catch (Exception)
      {
        throw;
      }

      return true;
    }

    /// <summary>
    /// Writes the layout LoadOld reads: the 12 fixed fields, FromGroups, the port, ten flags and
    /// ShowUsersOfGroup, 25 entries in all. Booleans appear as True or False, which bool.Parse
    /// accepts on reload, and a null string adds nothing, so its field reloads as empty.
    /// ResultsPaging, PageSize and SizeLimit are not written, so reloading this output leaves them
    /// at the values the object already holds.
    /// </summary>
    protected override string SaveOld()
    {
      var config = new StringBuilder();
      config.Append(this.AllUsersQuery);
      config.Append(SettingsDelimiter);
      config.Append(this.MemberOfAttr);
      config.Append(SettingsDelimiter);
      config.Append(this.UserNameAttr);
      config.Append(SettingsDelimiter);
      config.Append(this.UserIdAttr);
      config.Append(SettingsDelimiter);
      config.Append(this.UserDescAttr);
      config.Append(SettingsDelimiter);
      config.Append(this.AllGroupsQuery);
      config.Append(SettingsDelimiter);
      config.Append(this.MembersAttr);
      config.Append(SettingsDelimiter);
      config.Append(this.GroupNameAttr);
      config.Append(SettingsDelimiter);
      config.Append(this.GroupIdAttr);
      config.Append(SettingsDelimiter);
      config.Append(this.GroupDescAttr);
      config.Append(SettingsDelimiter);
      config.Append(this.ServerName);
      config.Append(SettingsDelimiter);
      config.Append(this.RootDn);
      config.Append(SettingsDelimiter);
      config.Append(this.FromGroups);

      config.Append(SettingsDelimiter);
      config.Append(this.PortNumber);
      config.Append(SettingsDelimiter);
      config.Append(this.None);
      config.Append(SettingsDelimiter);
      config.Append(this.Secure);
      config.Append(SettingsDelimiter);
      config.Append(this.Ssl);
      config.Append(SettingsDelimiter);
      config.Append(this.ReadOnlyServer);
      config.Append(SettingsDelimiter);
      config.Append(this.Anonymous);
      config.Append(SettingsDelimiter);
      config.Append(this.FastBind);
      config.Append(SettingsDelimiter);
      config.Append(this.Signing);
      config.Append(SettingsDelimiter);
      config.Append(this.Sealing);
      config.Append(SettingsDelimiter);
      config.Append(this.Delegation);
      config.Append(SettingsDelimiter);
      config.Append(this.ServerBind);

      config.Append(SettingsDelimiter);
      config.Append(this.ShowUsersOfGroup);

      return config.ToString();
    }

    /// <summary>
    /// Indexes follow the order of DefaultAuthenticationtypeSettings; afterwards None is the only
    /// one of the ten flags that is true, and PortNumber is 389.
    /// </summary>
    private void SetDefaults()
    {
      this.PortNumber = DefaultPortNumber;
      var array = DefaultAuthenticationtypeSettings.Split(SettingsDelimiter);
      this.None = bool.Parse(array[0]);
      this.Secure = bool.Parse(array[1]);
      this.Ssl = bool.Parse(array[2]);
      this.ReadOnlyServer = bool.Parse(array[3]);
      this.Anonymous = bool.Parse(array[4]);
      this.FastBind = bool.Parse(array[5]);
      this.Signing = bool.Parse(array[6]);
      this.Sealing = bool.Parse(array[7]);
      this.Delegation = bool.Parse(array[8]);
      this.ServerBind = bool.Parse(array[9]);
    }

    /// <summary>
    /// Builds the path from this instance's current server name, port and root DN.
    /// </summary>
    internal string GetAddress()
    {
      return GetAddress(this.ServerName, this.PortNumber, this.RootDn);
    }

    internal static string GetAddress(string serverName, string portNumber, string rootDn)
    {
      var serverIp = "/";
      if (!string.IsNullOrEmpty(serverName))
      {
        serverIp += string.Format("{0}:{1}/", serverName, portNumber);
      }

      return string.Format("LDAP:/{0}{1}", serverIp, rootDn);
    }
  }
}
