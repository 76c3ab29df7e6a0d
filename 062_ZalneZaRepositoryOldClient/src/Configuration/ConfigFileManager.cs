using System;
using System.IO;

namespace ZalneZa.Repository.OldClient.Configuration
{
  /// <summary>
  /// The source of the user or the machine configuration: one CommonObjectStore.config file in the
  /// TORVODEX\DWCore\&lt;version&gt; folder of the user's or the machine's application data.
  /// </summary>
  internal class ConfigFileManager : ConfigurationManager
  {
    private const string CompanyFolder = "TORVODEX";
    private const string ProductFolder = "DWCore";
    private const string CurrentVersion = "5.1";
    /// <summary>The version whose files RunConfigurationCompatibilityMode writes.</summary>
    private const string CompatibilityVersion = "5.0";

    private readonly bool _user;
    private readonly string _path;

    public ConfigFileManager(ClientConfiguration parent, bool user) : this(parent, user, null)
    {
    }

    /// <param name="path">folder of the configuration file; null or empty takes the default folder.</param>
    public ConfigFileManager(ClientConfiguration parent, bool user, string path) : base(parent)
    {
      _user = user;
      _path = string.IsNullOrEmpty(path) ? GetConfigurationPath(user, false, false) : path;
    }

    /// <summary>The machine's DWCore data folder (log files and process lists stand there too).</summary>
    public static string MachineDataPath
    {
      get { return GetConfigurationPath(false, false, false); }
    }

    /// <summary>
    /// The folder of the user's or the machine's configuration (FileConfiguration creates it), or
    /// with fileName the path of its file, whose folder is made here; compatibility gives the 5.0
    /// folder.
    /// </summary>
    public static string GetConfigurationPath(bool user, bool compatibility, bool fileName)
    {
      string folder = Path.Combine(Environment.GetFolderPath(user ? Environment.SpecialFolder.ApplicationData :
        Environment.SpecialFolder.CommonApplicationData), CompanyFolder, ProductFolder,
        compatibility ? CompatibilityVersion : CurrentVersion);
      if (!fileName)
        return folder;
      Directory.CreateDirectory(folder);
      return Path.Combine(folder, ClientConfiguration.ConfigurationFileName);
    }

    public override ConfigurationScope Scope
    {
      get { return _user ? ConfigurationScope.User : ConfigurationScope.Machine; }
    }

    public override void Load()
    {
      Configuration configuration = CreateConfiguration(null, _path);
      configuration.Load();
      AddConfiguration(configuration);
    }

    /// <summary>
    /// Reloads each file configuration from its file.
    /// </summary>
    public override void Refresh()
    {
      foreach (Configuration configuration in this)
        configuration.Refresh();
      Parent.OnConfigurationChanged();
    }

    protected override Configuration CreateConfiguration(string name, string path)
    {
      if (_user)
        return new UserFileConfiguration(Parent, name, path);
      return new MachineFileConfiguration(Parent, name, path);
    }

    /// <summary>The user and the machine configuration are one file each: none is added or removed.</summary>
    protected override void OnAddConfiguration(Configuration configuration)
    {
      throw new InvalidOperationException();
    }

    protected override void OnRemoveConfiguration(Configuration configuration)
    {
      throw new InvalidOperationException();
    }
  }
}
