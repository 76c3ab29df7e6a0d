/*
 * Holds one repository database entry: name, description, vendor type and a connection string
 * stored encrypted whenever it has a semicolon after the first character. Save and Load round-trip
 * four values through XmlBuilder and XmlLoader, and Equals compares those same four. DeepCopy
 * copies every property. CheckServerVersion parses ServerVersion leniently and throws unless it
 * reaches the vendor minimum held by ConfigurationFactory.
 */
using System;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Extenders;

namespace AlnoLix.Tools.Configuration
{
  internal class Database : IRepositoryDatabase
  {
    /// <summary>
    /// Sets every string to empty and Type to SqlServer2000; both other constructors chain here
    /// first, so Description and the version strings are never null on a new instance.
    /// </summary>
    public Database()
    {
      this.Name = string.Empty;
      this.Description = string.Empty;
      this.Type = DatabaseProviderType.SqlServer2000;
      this.ConnectionStringEncrypted = DWCryptographyInternal.Encrypt(string.Empty);

      this.OldDBVersion = string.Empty; 
      this.OldDBShemaVersion = string.Empty;
      this.ServerVersion = string.Empty;
    }

    public Database(string name, DatabaseProviderType databaseType) : this()
    {
      this.Name = name;
      this.Type = databaseType;
    }

    public Database(string name, DatabaseProviderType databaseType, string connectionString)  : this()
    {
      this.Name = name;
      this.Type = databaseType;
      // IndexOf gives -1 with no semicolon and 0 when it comes first, and both keep the text
      // unchanged; "Server=a;Database=b" has its semicolon at 8, so it is encrypted.
      this.ConnectionStringEncrypted = connectionString.IndexOf(';') <= 0 ?
        connectionString : DWCryptographyInternal.Encrypt(connectionString);
    }

    #region IRepositoryDatabase Members

    public string Name { get; set; }
    public string Description { get; set; }
    public DatabaseProviderType Type { get; set; }
    public string ConnectionString
    {
      // Returns the stored value as it is, so a value the setter or constructor encrypted comes
      // back encrypted.
      get { return ConnectionStringEncrypted; }
      set
      {
        // Null, empty or whitespace-only text throws before anything is stored; the constructor
        // taking a connection string has no such check.
        if (value.IsNullOrEmptyAfterTrim())
          throw new DWCoreToolsConfigurationEmptyConnectionStringException();
        ConnectionStringEncrypted = value.IndexOf(';') <= 0 ? value : DWCryptographyInternal.Encrypt(value);
      }
    }

    public bool IsOutOfDate { get; set; }
    public bool IsDBSchemaNewer { get; set; }
    public bool IsOutOfDateAndBadLogin { get; set; }
    public bool UpdateDB { get; set; }
    public string OldDBVersion { get; set; }
    public string OldDBShemaVersion { get; set; }
    public string ServerVersion { get; set; }

    /// <summary>
    /// Returns true or throws DWCoreServerVersionIsObsoleteException; it never returns false.
    /// </summary>
    public bool CheckServerVersion()
    {
      Version serverVersion = null;
      try
      {
        try
        {
          // Version(string) throws for a single part such as "9", for non-numeric parts or for
          // null; the failure is swallowed so the split below retries.
          serverVersion = new Version(ServerVersion);
        }
        catch (Exception)
        {
        }
        if (serverVersion == null)
        {
          string[] serverVersioArray = ServerVersion.Split(new char[] { '.' });
          if (serverVersioArray.Length > 0)
          {
            serverVersion = new Version(ToIntOrZero(serverVersioArray, 0), ToIntOrZero(serverVersioArray, 1),
              ToIntOrZero(serverVersioArray, 2), ToIntOrZero(serverVersioArray, 3));
          }
        }
      }
      catch (Exception exception)
      {
        if (Type == DatabaseProviderType.SqlServer2000)
          throw new DWCoreServerVersionIsObsoleteException(true, ServerVersion, ConfigurationFactory.SqlServerVersion, exception);
        throw new DWCoreServerVersionIsObsoleteException(false, ServerVersion, ConfigurationFactory.OracleServerVersion, exception);
      }
      // SqlServer2000 and its aliases compare against 8.0; every other type, Combined and None
      // included, compares against 9.0. With SqlServer2000, "7.0" is below 8.0 and throws.
      Version databaseVersion = Type == DatabaseProviderType.SqlServer2000 ? ConfigurationFactory.SqlServerVersion :
        ConfigurationFactory.OracleServerVersion;
      if (serverVersion < databaseVersion)
      {
        if (Type == DatabaseProviderType.SqlServer2000)
          throw new DWCoreServerVersionIsObsoleteException(true, ServerVersion, ConfigurationFactory.SqlServerVersion);
        throw new DWCoreServerVersionIsObsoleteException(false, ServerVersion, ConfigurationFactory.OracleServerVersion);
      }
      return true;
    }
    #endregion
    #region Equals

    public override int GetHashCode()
    {
      return ConnectionStringEncrypted.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      Database database = obj as Database;
      if (database == null) return false;
      if (object.ReferenceEquals(this, database)) return true;
      // Status flags and version strings take no part in equality; GetHashCode uses only the
      // connection string, so equal instances hash alike.
      return Name == database.Name && Description == database.Description && Type == database.Type && 
        ConnectionStringEncrypted == database.ConnectionStringEncrypted;
    }

    public static bool operator ==(Database a, Database b)
    {
      // Reference checks keep a null comparison from recursing into this operator or calling
      // Equals on null.
      if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null)) return true;
      if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null)) return false;
      return a.Equals(b);
    }

    public static bool operator !=(Database a, Database b)
    {
      return !(a == b);
    }

    public string ConnectionStringEncrypted { get; set; }
  
  #endregion

    public override string ToString()
    {
      return Name;
    }

    #region Internals

    internal Database DeepCopy()
    {
      return new Database()
      {
        Name = this.Name,
        Description = this.Description,
        Type = this.Type,
        ConnectionStringEncrypted = this.ConnectionStringEncrypted,
        IsDBSchemaNewer = this.IsDBSchemaNewer,
        IsOutOfDate = this.IsOutOfDate,
        IsOutOfDateAndBadLogin = this.IsOutOfDateAndBadLogin,
        OldDBShemaVersion = this.OldDBShemaVersion,
        OldDBVersion = this.OldDBVersion,
        ServerVersion = this.ServerVersion,
        UpdateDB = this.UpdateDB
      };
    }
    /// <summary>
    /// Primary and Activated are always written as "true"; status flags and version strings are not
    /// saved.
    /// </summary>
    internal void Save(XmlBuilder builder)
    {
      builder.BeginElement("Database");
      builder.AddElement("Name", this.Name);
      builder.AddElement("Description", this.Description);
      builder.AddElement("Type", this.Type);
      builder.AddElement("Primary", true.ToString().ToLower());
      builder.AddElement("Activated", true.ToString().ToLower());

      builder.AddElement("ConnectionStringEncrypted", this.ConnectionStringEncrypted);
      builder.EndElement();
    }

    /// <summary>
    /// Ignores Primary and Activated, and writes the connection string straight into
    /// ConnectionStringEncrypted, bypassing the setter's check and encryption.
    /// </summary>
    internal void Load(XmlLoader loader)
    {
      loader.ReadElement<string>("Name", new SetValue<string>(value => Name = value));
      loader.ReadElement<string>("Description", new SetValue<string>(value => Description = value));
      loader.ReadElement<DatabaseProviderType>("Type", new SetValue<DatabaseProviderType>(value => Type = value));
      loader.ReadElement<string>("ConnectionStringEncrypted", new SetValue<string>(value => ConnectionStringEncrypted = value));
    }

    private int ToIntOrZero(string[] values, int index)
    {
      // An index past the end gives 0; int.Parse throws on empty or non-numeric text, which
      // CheckServerVersion turns into its obsolete-version exception.
      if (values.Length <= index) return 0;
      return int.Parse(values[index]);
    }
    #endregion
  }
}
