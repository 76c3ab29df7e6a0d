/*
 * Describes one repository registration of a configuration and stores it as XML. Save with alone
 * false writes it as a child element of the configuration; ExportInternal writes it as a
 * standalone encrypted definition, which ImportInternal reads back. Load replaces every stored
 * value and clears the two lists first, so Save and Load must keep the same element names for a
 * round trip. A registration made by ImportInternal has no Configuration until one is assigned,
 * which changes what UniqueName returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tools.Configuration
{
  /// <summary>
  /// One repository registration of a configuration: its name, the repository database and the
  /// applications and authentication systems it serves. Export gives the encrypted definition
  /// that ImportInternal reads back.
  /// </summary>
  internal class RepositoryRegistration : IRepositoryRegistration
  {
    /// <summary>
    /// Written as the custom version of every exported definition. ImportInternal returns null for
    /// a definition marked higher, so one marked 5 is refused while one marked 3 or 4 is loaded.
    /// </summary>
    private const int Version = 4;
    private string _name;
    private Database _database;

    /// <summary>
    /// Gives every string and list a non-null start value, so Save and Equals never meet a null
    /// there; only the name stays null until it is set.
    /// </summary>
    private RepositoryRegistration()
    {
      _database = new Database();
      Description = string.Empty;
      Culture = CultureInfo.InvariantCulture;
      ComputerName = string.Empty;
      Tenant = string.Empty;
      AuthenticationSystems = new List<Guid>();
      Applications = new List<ApplicationDescriptor>();
      DefaultProjectName = string.Empty;
      DefaultReportCatalogName = string.Empty;
    }

    public RepositoryRegistration(Configuration parent) : this()
    {
      Configuration = parent;
    }

    public RepositoryRegistration(Configuration parent, string name) : this(parent)
    {
      // The Name setter validates first, so a blank name throws before the database is named after
      // the registration.
      Name = name;
      _database.Name = name;
    }

    public RepositoryRegistration(Configuration parent, string name, IRepositoryDatabase database) : this(parent, name)
    {
      // A Database instance is kept as it is. Any other IRepositoryDatabase is copied into a new
      // Database by name, type and connection string, replacing the database named during
      // construction. database must not be null, because database.Name is read on that path.
      _database = database as Database ?? new Database(database.Name, database.Type, database.ConnectionString);
    }

    #region IRepositoryRegistration
    public string Name
    {
      get { return _name; }
      set
      {
        if (value.IsNullOrEmptyAfterTrim())
          throw new DWCoreToolsConfigurationInvalidNameException();
        _name = value;
      }
    }

    /// <summary>The name prefixed by its scope, so equal names of different scopes stay apart.</summary>
    public string UniqueName
    {
      get
      {
        // Example: a registration named Main gives the user name plus _Main in user scope, the
        // machine name plus _Main in machine scope, and the configuration's name plus _Main in any
        // other scope. Without a configuration it is just Main.
        if (Configuration == null) return _name;
        switch (Configuration.Type)
        {
          case ConfigurationScope.User: return Environment.UserName + "_" + _name;
          case ConfigurationScope.Machine: return Environment.MachineName + "_" + _name;
          default: return Configuration.Name + "_" + _name;
        }
      }
    }

    public string Description { get; set; }
    public CultureInfo Culture { get; set; }
    public bool UseRemoting { get; set; }
    public string ComputerName { get; set; }
    public int PortNumber { get; set; }
    public string Tenant { get; set; }
    public List<Guid> AuthenticationSystems { get; private set; }
    public List<ApplicationDescriptor> Applications { get; private set; }
    public bool IsDefault { get; set; }
    public Guid DefaultProject { get; set; }
    public string DefaultProjectName { get; set; }
    public Guid DefaultReportCatalog { get; set; }
    public string DefaultReportCatalogName { get; set; }
    public IRepositoryDatabase Database { get { return _database; } }
    public IRepositoryConfiguration Parent { get { return Configuration; } }

    public string Export()
    {
      return ExportInternal(true);
    }

    /// <summary>
    /// The authentication systems stand in the repository, which the server library reaches; a
    /// registration alone has no connection to read them, so the list stays as it is.
    /// </summary>
    public bool SynchronizeAuthenticationSystems()
    {
      return false;
    }
    #endregion

    internal Configuration Configuration { get; set; }

    /// <summary>The encrypted definition; without full the database is left out.</summary>
    internal string ExportInternal(bool full)
    {
      // The builder root carries Version, which ImportInternal compares. Save runs with alone
      // true, so no second CommonObjectStore element wraps the fields.
      XmlBuilder builder = new XmlBuilder("CommonObjectStore", Version);
      Save(builder, true, full);
      return DWCryptographyInternal.Encrypt(builder.Result);
    }

    /// <summary>A new registration serves every known application.</summary>
    internal void InitDefaults()
    {
      // Only an empty list is filled, so applications already chosen are kept as they are.
      if (Applications.Count == 0)
        Applications.AddRange(ZalneZa.Common.Applications.All);
    }

    internal RepositoryRegistration DeepCopy()
    {
      // MemberwiseClone shares Configuration, Culture and the ApplicationDescriptor objects with
      // the original. Only the database and the two lists are replaced, so edits to them stay in
      // the copy.
      RepositoryRegistration copy = (RepositoryRegistration)MemberwiseClone();
      copy._database = _database.DeepCopy();
      copy.AuthenticationSystems = new List<Guid>(AuthenticationSystems);
      copy.Applications = new List<ApplicationDescriptor>(Applications);
      return copy;
    }

    /// <summary>alone: the builder's root is this registration (export); else a child element is written.</summary>
    internal void Save(XmlBuilder builder, bool alone, bool full)
    {
      // A registration written into a configuration file gets its own CommonObjectStore element,
      // which is closed at the end.
      if (!alone) builder.BeginElement("CommonObjectStore");
      builder.AddElement("Name", _name);
      builder.AddElement("Description", Description);
      builder.AddElement("Culture", Culture.Name);
      builder.AddElement("UseRemoting", UseRemoting);
      builder.AddElement("ComputerName", ComputerName);
      builder.AddElement("PortNumber", PortNumber);
      builder.AddElement("Tenant", Tenant);
      builder.AddElement("IsDefault", IsDefault);
      builder.AddElement("DefaultProject", DefaultProject);
      builder.AddElement("DefaultProjectName", DefaultProjectName);
      builder.AddElement("DefaultReportCatalog", DefaultReportCatalog);
      builder.AddElement("DefaultReportCatalogName", DefaultReportCatalogName);
      builder.BeginElement("AuthenticationSystems");
      foreach (Guid id in AuthenticationSystems)
        builder.AddElement("Id", id);
      builder.EndElement();
      builder.BeginElement("Applications");
      // Each application id is turned into a Guid through its string form, which must parse as a
      // Guid. Load reads it back as a Guid and wraps it in an ObjectId.
      foreach (ApplicationDescriptor application in Applications)
        builder.AddElement("Id", new Guid(application.Id.ToString()));
      builder.EndElement();
      // Without full the Database element is absent, and Load then keeps the database the
      // registration already has.
      if (full)
        _database.Save(builder);
      if (!alone) builder.EndElement();
    }

    internal void Load(XmlLoader loader)
    {
      // Name goes straight into the field and bypasses the setter's check. A null string that is
      // read becomes empty. A null or empty culture name becomes the invariant culture, while an
      // unknown name makes GetCultureInfo throw CultureNotFoundException.
      loader.ReadElement<string>("Name", value => _name = value);
      loader.ReadElement<string>("Description", value => Description = value ?? string.Empty);
      loader.ReadElement<string>("Culture", value => Culture = string.IsNullOrEmpty(value) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(value));
      loader.ReadElement<bool>("UseRemoting", value => UseRemoting = value);
      loader.ReadElement<string>("ComputerName", value => ComputerName = value ?? string.Empty);
      loader.ReadElement<int>("PortNumber", value => PortNumber = value);
      loader.ReadElement<string>("Tenant", value => Tenant = value ?? string.Empty);
      loader.ReadElement<bool>("IsDefault", value => IsDefault = value);
      loader.ReadElement<Guid>("DefaultProject", value => DefaultProject = value);
      loader.ReadElement<string>("DefaultProjectName", value => DefaultProjectName = value ?? string.Empty);
      loader.ReadElement<Guid>("DefaultReportCatalog", value => DefaultReportCatalog = value);
      loader.ReadElement<string>("DefaultReportCatalogName", value => DefaultReportCatalogName = value ?? string.Empty);
      // Cleared before reading, so loading twice does not double the entries.
      AuthenticationSystems.Clear();
      if (loader.SelectElement("AuthenticationSystems"))
      {
        loader.ForEachChildElement(() => loader.ReadElement<Guid>(value => AuthenticationSystems.Add(value)));
        loader.UnselectElement();
      }
      Applications.Clear();
      if (loader.SelectElement("Applications"))
      {
        loader.ForEachChildElement(() => loader.ReadElement<Guid>(value =>
        {
          // An id that Applications.Get does not know is dropped without an error.
          ApplicationDescriptor application = ZalneZa.Common.Applications.Get(new ObjectId(value));
          if (application != null) Applications.Add(application);
        }));
        loader.UnselectElement();
      }
      if (loader.SelectElement("Database"))
      {
        _database.Load(loader);
        loader.UnselectElement();
      }
    }

    /// <summary>Null when the definition was written by a newer version.</summary>
    internal static RepositoryRegistration ImportInternal(string cryptedDefinition)
    {
      XmlLoader loader = new XmlLoader(DWCryptographyInternal.Decrypt(cryptedDefinition));
      if (loader.CustomVersion > Version)
        return null;
      // The private constructor leaves Configuration null, so UniqueName gives the bare name until
      // the caller assigns a configuration.
      RepositoryRegistration registration = new RepositoryRegistration();
      registration.Load(loader);
      return registration;
    }

    #region Equals
    /// <summary>Equal when both definitions are the same.</summary>
    public override bool Equals(object obj)
    {
      RepositoryRegistration other = obj as RepositoryRegistration;
      if (object.ReferenceEquals(other, null)) return false;
      if (object.ReferenceEquals(this, other)) return true;
      // Names compare ignoring case. Tenant, IsDefault, the default project and report catalog,
      // and the two lists take no part. The databases are compared with the Database type's ==
      // operator.
      return string.Compare(_name, other._name, true) == 0 && Description == other.Description &&
        UseRemoting == other.UseRemoting && ComputerName == other.ComputerName && PortNumber == other.PortNumber &&
        Equals(Culture, other.Culture) && _database == other._database;
    }

    public override int GetHashCode()
    {
      // Upper-casing the name gives names that differ only in case the same hash, in line with the
      // case-insensitive name comparison in Equals.
      return (_name ?? string.Empty).ToUpperInvariant().GetHashCode();
    }

    public static bool operator ==(RepositoryRegistration a, RepositoryRegistration b)
    {
      // A null left side equals only null; otherwise Equals returns false for a null right side.
      if (object.ReferenceEquals(a, null)) return object.ReferenceEquals(b, null);
      return a.Equals(b);
    }

    public static bool operator !=(RepositoryRegistration a, RepositoryRegistration b)
    {
      return !(a == b);
    }
    #endregion

    public override string ToString()
    {
      return _name;
    }
  }
}
