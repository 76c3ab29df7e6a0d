/*
 * Describes one configured instance of a service application: a numeric identity, the farm it
 * belongs to and its instance id. Subclasses add settings for each kind of instance. Load and Save
 * read and write an Instance XML element and call the LoadAdditional and SaveAdditional hooks,
 * where each subclass handles its own child elements. The parent ServiceInstances collection
 * supplies the application type and install location, which GetExecutionInfo uses to build the
 * command line that starts the instance's process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Service;
using ZalneZa.Common.Xml;
using ZalneZa.Service.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Service.Common.Config
{
  [DebuggerDisplay("{DebuggerDisplay,nq}")]
  public class ServiceInstance :
      IServiceInstance
  {
    private const string NodeInstance     = "Instance";
    private const string AttributeIdentity= "Identity";
    private const string NodeFarm         = "Farm";
    private const string NodeInstanceId   = "InstanceId";
    
    /// <summary>
    /// The farm id as read from the file, kept so that saving writes it back even when no matching
    /// farm was found.
    /// </summary>
    private ObjectId  _farmId;

    public ServiceInstance(int identity)
    {
      this.Identity = identity;
    }

    public int Identity
    {
      get;
      set;
    }

    public IFarm Farm
    {
      get;
      set;
    }

    public ObjectId Id
    {
      get;
      set;
    }

    public ApplicationDescriptor Type
    {
      get
      {
        if (Parent == null)
        {
          return null;
        }
        return Parent.Type;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string DebuggerDisplay
    {
      get
      {
        return string.Format("Id = {0}, Identity = {1}", this.Id, this.Identity);
      }
    }

    public ProcessStartInfo GetExecutionInfo()
    {
      return GetExecutionInfo(ApplicationMode.Service, LogMode.Console | LogMode.File, true);
    }

    /// <summary>
    /// Returns null when there is no parent or the application type lists no process names. With
    /// runMode Service, both log modes and identity 3, the arguments are --run-mode=Service
    /// --log-mode=Console,File --identity=3. Passing false for explicitIdentity drops the identity
    /// part.
    /// </summary>
    public ProcessStartInfo GetExecutionInfo(ApplicationMode runMode, LogMode logMode, bool explicitIdentity)
    {
      if (Parent == null)
      {
        return null;
      }

      if (Parent.Type.ProcessNames.Any() == false)
      {
        return null;
      }

      ProcessStartInfo info = new ProcessStartInfo();

      if (explicitIdentity)
      {
        info.Arguments = "--" + "run-mode" + "=" + runMode +
                             " --" + "log-mode" + "=" + GetConsoleLogArgument(logMode) +
                             " --" + "identity" + "=" + this.Identity;
      }
      else
      {
        info.Arguments = "--" + "run-mode" + "=" + runMode +
                             " --" + "log-mode" + "=" + GetConsoleLogArgument(logMode);
      }

      // Firstly expect Process name also as new executable name
      info.FileName = Parent.LocationPath + "\\" + Parent.Type.ProcessNames.First() + ".exe";
      // The second process name is tried only when more than one exists and the first executable
      // is missing.
      if (Parent.Type.ProcessNames.Count() > 1 && File.Exists(info.FileName) == false)
      {
        // next expect Process name as .exe name for old legacy support (not component based versions)
        info.FileName = Parent.LocationPath + "\\" + Parent.Type.ProcessNames.ElementAt(1) + ".exe";
      }
      info.WorkingDirectory = Parent.LocationPath;

      return info;
    }

    private static string GetConsoleLogArgument(LogMode logMode)
    {
      // The combined flags are written as Console,File with no space; any other value uses the
      // enum's own text.
      if (logMode == (LogMode.File | LogMode.Console))
      {
        return LogMode.Console + "," + LogMode.File;
      }

      return logMode.ToString();
    }

    #region Internals

    internal ServiceInstances Parent
    {
      get;
      set;
    }

    internal void Validate()
    {
      // An instance is valid with either a resolved farm or a farm id, plus a non-null instance
      // id.
      if (this.Farm == null && this._farmId == null)
      {
        throw new FrameworkConfigurationException(this.GetType(), "Service configuration is not valid. No farm specified.");
      }
      else if (this.Id == null)
      {
        throw new FrameworkConfigurationException(this.GetType(), "Service configuration is not valid. Invalid instance ID.");
      }
    }

    internal void Load(XmlLoader loader, Farms farms, string configFile)
    {
      if (loader.IsAtNode(NodeInstance) == false)
      {
        throw new FrameworkConfigurationException(this.GetType(), "Service configuration file '{0}' has wrong format.", configFile);
      }

      loader.ReadAttribute<int>(AttributeIdentity, delegate(int value) { this.Identity = value; });

      loader.ReadElement<ObjectId>(NodeFarm, out _farmId);
      loader.ReadElement<ObjectId>(NodeInstanceId, delegate(ObjectId value) { this.Id = value; });

      // When the lookup yields no farm and both ids are empty, a configuration with exactly one
      // farm adopts that farm and takes its id.
      this.Farm = farms[_farmId];
      if (this.Farm == null && this._farmId == ObjectId.Empty && this.Id == ObjectId.Empty && farms.Count == 1)
      {
        this.Farm   = farms.First();
        _farmId = this.Farm.Id;
      }

      LoadAdditional(loader);
    }

    internal void Save(XmlBuilder builder)
    {
      builder.BeginElement(NodeInstance);

      builder.AddAttribute<int>(AttributeIdentity, this.Identity);
      // Uses the resolved farm's id first, then the id read from the file, then ObjectId.Empty, so
      // an unresolved farm id is written back unchanged.
      builder.AddElement<ObjectId>(NodeFarm, this.Farm == null ? (_farmId ?? ObjectId.Empty) : this.Farm.Id);
      builder.AddElement<ObjectId>(NodeInstanceId, this.Id ?? ObjectId.Empty);

      SaveAdditional(builder);

      builder.EndElement();
    }

    protected virtual void LoadAdditional(XmlLoader loader)
    {
    }

    protected virtual void SaveAdditional(XmlBuilder builder)
    {
    }

    #endregion

    /// <summary>
    /// Detaches the instance from its farm; Save afterwards writes empty farm and instance ids.
    /// </summary>
    public void Unregister()
    {
      this.Farm = null;
      _farmId   = ObjectId.Empty;
      this.Id   = ObjectId.Empty;
    }
  }

  /// <summary>
  /// An app engine instance that also stores a local temporary folder in its own element.
  /// </summary>
  class AppEngineServiceInstance : ServiceInstance, IAppEngineServiceInstance
  {
    public const string NodeTempFolder = "LocalTemporaryFolder";

    public AppEngineServiceInstance(int identity) :
      base(identity)
    {
    }

    public string TempFolder
    {
      get;
      set;
    }

    protected override void LoadAdditional(XmlLoader loader)
    {
      loader.ReadElement<string>(NodeTempFolder, delegate(string value) { this.TempFolder = value; });
    }

    protected override void SaveAdditional(XmlBuilder builder)
    {
      builder.AddElement<string>(NodeTempFolder, this.TempFolder);
    }
  }

  /// <summary>
  /// A config service instance whose XML also holds a required Database element. The element's text
  /// is the encrypted connection string and its attribute is the provider.
  /// </summary>
  class ConfigServiceInstance : ServiceInstance, IConfigServiceInstance
  {
    private const string NodeDatabase     = "Database";
    private const string AttributeProvider= "Provider";

    public ConfigServiceInstance(int identity) :
      base(identity)
    {
    }

    public ProviderType DatabaseProvider
    {
      get;
      set;
    }

    public string ConnectionString
    {
      get;
      set;
    }

    protected override void LoadAdditional(XmlLoader loader)
    {
      if (loader.SelectElement(NodeDatabase) == false)
      {
        throw new FrameworkConfigurationException(this.GetType(), "Configuration file for config service has wrong format. Database node is required.");
      }

      loader.ReadElement<string>(delegate(string value) { this.ConnectionString = value; });
      loader.ReadAttribute<ProviderType>(AttributeProvider, delegate(ProviderType value) { this.DatabaseProvider = value; });

      loader.UnselectElement();

      // A missing or whitespace-only value becomes null; any other stored text is decrypted before
      // it is kept.
      this.ConnectionString = string.IsNullOrWhiteSpace(this.ConnectionString) ? null : ZalneZa.Common.Cryptography.Decrypt(this.ConnectionString);
    }

    protected override void SaveAdditional(XmlBuilder builder)
    {
      // A null connection string is written as an empty Database element with the default
      // provider, which Load reads back as null.
      if (this.ConnectionString != null)
      {
        builder.AddElement<string, ProviderType>(NodeDatabase, AttributeProvider, ZalneZa.Common.Cryptography.Encrypt(this.ConnectionString), this.DatabaseProvider);
        return;
      }

      builder.AddElement<string, ProviderType>(NodeDatabase, AttributeProvider, string.Empty, default(ProviderType));
    }
  }

  /// <summary>
  /// A data link service instance that also stores a local path in its own element.
  /// </summary>
  class DataLinkServiceInstance : ServiceInstance, IDataLinkServiceInstance
  {
    private const string NodeLocalPath = "LocalDataLinkPath";

    public DataLinkServiceInstance(int identity) :
      base(identity)
    {
    }

    public string LocalDataLinkPath
    {
      get;
      set;
    }

    protected override void LoadAdditional(XmlLoader loader)
    {
      loader.ReadElement<string>(NodeLocalPath, delegate(string value) { this.LocalDataLinkPath = value; });
    }

    protected override void SaveAdditional(XmlBuilder builder)
    {
      builder.AddElement<string>(NodeLocalPath, this.LocalDataLinkPath);
    }
  }
}
