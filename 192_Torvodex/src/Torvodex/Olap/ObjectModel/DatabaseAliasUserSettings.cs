/*
 * Keeps an editable in-memory copy of one database alias's per-user connection settings on top of
 * a ProjectDataSourceSetting. The constructor and Refresh fill the fields through Load, and Update
 * writes them back through Save between a check-out and DWCoreObjectUpdater.Update. While the
 * settings are inherited, a setter that changes a stored value first calls EnsureOwnSettings,
 * which swaps in a new setting for the current user, so later writes never touch the inherited
 * object. Export and Import move the same fields to and from XML, with user name and password
 * two-way coded.
 */
using System;
using AlnoLix;
using AlnoLix.Tree;             // IMPORTANT: DataObjectBase
using AlnoLix.ObjectModel;      // IMPORTANT: Server Library
using QuateTo.Tools.Xml;        // IMPORTANT: SetValue

namespace Torvodex.Olap.ObjectModel
{
  /// <summary>
  /// Implementation of IASUserSettings.
  /// </summary>
  internal sealed class DatabaseAliasUserSettings : IASUserSettings, IAleaUserSettings, ISapUserSettings, IDatabaseAliasUserSettings
  {  
    /// <summary>
    /// Only Inheritted, Own and OwnCreated are acted on here. Inheritted makes Update and Delete do
    /// nothing; OwnCreated marks a setting made by EnsureOwnSettings, which Refresh discards and
    /// Update turns into Own.
    /// </summary>
    public enum SettingsMode
    {
      None,
      Default,
      Inheritted,
      Own,
      OwnCreated
    }

    private ProjectDataSourceSetting _settings = null; //DW project data source settings (path settings)
    private DatabaseAlias _parent = null;              //IDatabaseAlias
    private bool _dirty = false;                       //Invariant dirty checking flag
    
    private SettingsMode _mode;                        //SettingsMode: the source of the _settings

    private bool _connect = true;
    private AuthenticationType _authenticationType;
    private string _userName = "";
    private bool _rememberUserName;
    private string _password = "";
    private bool _rememberPassword;
    private string _customProperties = "";

    //
    // for AS drivers
    //
    private string _asLogFile = "";

    //
    // for ALEA drivers
    //
    private EventAgentState _aleaEVAState= EventAgentState.Any;

    //
    // for SAP data sources
    //
    private string _sapClient = "";
    private string _sapLanguage = "";

    /// <summary>
    /// Load runs at once, so the fields reflect settings before any property is read; settings must
    /// not be null.
    /// </summary>
    public DatabaseAliasUserSettings( DatabaseAlias parent, ProjectDataSourceSetting settings, SettingsMode mode)
    {
      _parent = parent;
      _settings = settings;
      _mode = mode;
      Load();
    }

    #region IDatabaseAliasUserSettings implementation

    public ProjectDataSourceSetting DWSettings
    {
      get { return _settings; }
    }
    public bool IsDirty
    {
      get { return _dirty; }
      set { _dirty = value; }
    }

    public bool IsInherited
    {
      get { return _mode == SettingsMode.Inheritted; }
    }

    /// <summary>
    /// SQL Server and OLE DB relational aliases always pass. For Http and Basic, a credential that
    /// is not remembered must be held in memory: RememberUserName false with a null name gives
    /// false, while RememberUserName true with an empty name passes. Any other authentication type
    /// gives true.
    /// </summary>
    public bool HasSufficientLoginInfo
    {
      get
      {
        if (_parent.Type == DatabaseAliasType.Relational && (_parent.Driver == EltaNor.DatabaseInterfaces.ProviderDriver.SqlServer || _parent.Driver == EltaNor.DatabaseInterfaces.ProviderDriver.OleDB))
          // Microsoft OLE provider (SQLNativeClient or other)
          return true;

        if (_authenticationType == AuthenticationType.Http || _authenticationType == AuthenticationType.Basic)
        {
          // check availability of login info

          if (!_rememberUserName && string.IsNullOrEmpty(_userName))
            return false;

          // Only null fails here, so an empty password set through Password passes; after Load a
          // password that is not remembered is null and fails.
          if (!_rememberPassword && _password == null)
            return false;
        }

        return true;
      }
    }

    public Guid ID
    {
      get { return _settings.ID; }
    } 

    /// <summary>
    /// Copies only the setting values; the target's _settings, mode and dirty flag stay unchanged
    /// and nothing is checked out. target must be a DatabaseAliasUserSettings, otherwise t is null
    /// and the first assignment throws.
    /// </summary>
    public void Copy(IDatabaseAliasUserSettings target)
    {
      DatabaseAliasUserSettings t = target as DatabaseAliasUserSettings;

      t._connect = this._connect;

      t._authenticationType = this._authenticationType;
      t._userName = this._userName;
      t._rememberUserName = this._rememberUserName;
      t._password = this._password;
      t._rememberPassword = this._rememberPassword;

      t._customProperties = this._customProperties;

      t._asLogFile = this._asLogFile;

      t._aleaEVAState = this._aleaEVAState;

      t._sapClient = this._sapClient;
      t._sapLanguage = this._sapLanguage;
    }

    public bool Refresh()
    {
      // A setting made by EnsureOwnSettings but never updated is deleted and replaced by the
      // alias's inherited setting from the Reporting service, so the object falls back to
      // Inheritted. In both branches Load then overwrites any unsaved edits.
      if (_mode == SettingsMode.OwnCreated)
      {
        // own settings were created but not yet stored in the DW
        DWCoreObjectUpdater.Delete(_settings, new string[] { ProjectDataSourceSetting.ObjectName() });

        _settings = (_parent.Parent.ObjectModelRoot.
          GetService(typeof(AlnoLix.Tree.Reporting), _parent.ID) as AlnoLix.Tree.Reporting)
          .GetInheritedDataSourceSetting(_parent);

        _mode = DatabaseAliasUserSettings.SettingsMode.Inheritted;
      }
      else
      {
        _settings.Refresh(false);
      }

      Load();
      _dirty = true;

      return true;
    }

    /// <summary>
    /// The order matters: check out, copy the fields in with Save, then store. Only after storing
    /// does OwnCreated become Own, so a later Refresh keeps the setting instead of deleting it.
    /// </summary>
    public bool Update()
    {
      if (_mode == SettingsMode.Inheritted)
        return true; // nothing to do!

      DWCoreObjectUpdater.CheckOut(_settings);

      Save();
      
      DWCoreObjectUpdater.Update(_settings);

      if (_mode == SettingsMode.OwnCreated)
      {
        _mode = SettingsMode.Own;
      }
      return true;
    }

    /// <summary>
    /// Removes only an own setting from the store; mode, fields and _settings are left as they are.
    /// </summary>
    public bool Delete()
    {
      if (_mode == SettingsMode.Inheritted)
        return true; // nothing to do!

      DWCoreObjectUpdater.Delete(_settings, new string[] { ProjectDataSourceSetting.ObjectName() });
      return true;
    }

    public bool CheckOut()
    {
      DWCoreObjectUpdater.CheckOut(_settings);
      return true;
    }

    public bool CheckIn()
    {
      DWCoreObjectUpdater.CheckIn(_settings);
      return true;
    }

    public bool UndoCheckOut()
    {
      DWCoreObjectUpdater.UndoCheckOut(_settings);
      return true;
    }

    /// <summary>
    /// As in the other setters, an unchanged value returns early without creating own settings; a
    /// real change ensures own settings and checks them out before the field changes.
    /// </summary>
    public bool Connect { 
      get { return _connect;}
      set
      {
        if (_connect == value)
          return;
        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);
        _connect = value;
      }
    }

    public AuthenticationType Authentication
    { 
      get { return _authenticationType; }
      set { 
        if (value == AuthenticationType.Unknown)
          throw new ArgumentException("Not supported authentication type.");

        if (_authenticationType == value)
          return;

        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);

        _authenticationType = value;

        // Windows and DecisionWare need no stored credentials: both are emptied and both remember
        // flags set, so the next Save overwrites the stored user name and password with empty
        // strings.
        if (value == AuthenticationType.Windows || value == AuthenticationType.DecisionWare)
        {
          _userName = "";
          _rememberUserName = true;
          _password = "";
          _rememberPassword = true;
        }

        _dirty = true;
      }
    }

    public bool RememberUserName
    {
      get { return _rememberUserName;}
      set {
        if (_rememberUserName == value)
          return;

        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);
        _rememberUserName = value;
        _dirty = true;
      }
    }

    public string UserName
    {
      get { return _userName; }
      set {
        if (_userName == value)
          return;

        // Save writes _settings.UserName only while it is remembered, so only then are own
        // settings needed; an unremembered name lives in the field alone.
        if (_rememberUserName)
        {
          // username must be saved
          this.EnsureOwnSettings();
          DWCoreObjectUpdater.CheckOut(_settings);
        }
        else
        {
          // ignore but could be saved when change to own settings
        }
        _userName = value;
        _dirty = true;
      }
    }

    public bool RememberPassword
    {
      get { return _rememberPassword; }
      set {
        if (_rememberPassword == value)
          return;
        
        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);
        _rememberPassword = value;
        _dirty = true;
      }
    }

    public string Password 
    { 
      get { return _password; }
      set {
        if (_password == value)
          return;

        // Same rule as UserName: Save writes _settings.Password only while _rememberPassword is
        // true.
        if (_rememberPassword)
        {
          // passord must saved
          this.EnsureOwnSettings();
          DWCoreObjectUpdater.CheckOut(_settings);
        }
        else
        {
          // ignore but could be saved when change to own settings
        }
        _password = value;
        _dirty = true;
      }
    }

    public string CustomProperties
    {
      get { return _customProperties; }
      set
      {
        if (_customProperties == value)
          return;
        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);
        _customProperties = value;
        _dirty = true;
      }
    }

    public string LogFile
    {
      get { return _asLogFile; }
      set {
        if (_asLogFile == value)
          return;

        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);
        _asLogFile = value;
        _dirty = true;
      }
    }

    public EventAgentState EVARequiredState
    {
      get { return _aleaEVAState; }
      set
      {
        if (_aleaEVAState == value)
          return;
        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);
        _aleaEVAState = value;
      }
    }

    public string SAPClient
    {
      get { return _sapClient; }
      set
      {
        if (_sapClient == value)
          return;

        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);
        _sapClient = value;
        _dirty = true;
      }
    }

    public string SAPLanguage
    {
      get { return _sapLanguage; }
      set
      {
        if (_sapLanguage == value)
          return;

        this.EnsureOwnSettings();
        DWCoreObjectUpdater.CheckOut(_settings);
        _sapLanguage = value;
        _dirty = true;
      }
    }

    /// <summary>
    /// User and Role attributes appear only when the setting has an authorization object or
    /// reporting role. Each credential is written coded, with its remember flag as the Save
    /// attribute.
    /// </summary>
    public void Export(QuateTo.Tools.Xml.XmlBuilder builder, string elementName)
    {
      builder.BeginElement(elementName ?? "UserSettings");
      if (_settings.AuthorizationObject != null)
        builder.AddAttribute("User", _settings.AuthorizationObject.Name);
      if (_settings.ReportingRole != null)
        builder.AddAttribute("Role", _settings.ReportingRole.Name);

      builder.AddElement("Connect", _connect);
      builder.BeginElement("Authentication");
      builder.AddElement("Type", _authenticationType);
      builder.AddElement("UserName", "Save", _userName != null ? DWCryptography.CodeTwoWay(_userName) : null, _rememberUserName);
      builder.AddElement("Password", "Save", _password != null ? DWCryptography.CodeTwoWay(_password) : null, _rememberPassword);
      builder.EndElement();

      // CustomProperties is written twice: inside the provider fragment and as an attribute. On
      // import it is read as an attribute after the fragment, so that value wins.
      builder.AddXmlFragment("ProviderSpecificSettings", this.SaveSpecificSettings());
      builder.AddAttribute("CustomProperties", _customProperties);

      builder.EndElement();
    }

    /// <summary>
    /// Assigns fields directly, so no own settings are created, nothing is checked out and _dirty
    /// is not set. It returns false when the outer element or Authentication is missing; in the
    /// second case _connect has already been read.
    /// </summary>
    public bool Import(QuateTo.Tools.Xml.XmlLoader loader, string elementName)
    {
      if (!loader.SelectElement(elementName ?? "UserSettings"))
        return false;

      loader.ReadElement("Connect", out _connect);

      if (!loader.SelectElement("Authentication"))
        return false;

      loader.ReadElement("Type", out _authenticationType);

      loader.SelectElement("UserName"); 
      loader.ReadAttribute("Save", out _rememberUserName);
      loader.ReadElement((string value) => _userName = !string.IsNullOrEmpty(value) ? DWCryptography.DecodeTwoWay(value) : null);
      loader.UnselectElement();

      loader.SelectElement("Password"); 
      loader.ReadAttribute("Save", out _rememberPassword);
      loader.ReadElement((string value) => _password = !string.IsNullOrEmpty(value) ? DWCryptography.DecodeTwoWay(value) : null);
      loader.UnselectElement();

      loader.UnselectElement();

      // LoadSpecificSettings also sets _customProperties from the fragment.
      loader.GetXmlFragment("ProviderSpecificSettings", this.LoadSpecificSettings); // load AS log file name and SAP values

      loader.ReadAttribute("CustomProperties", out _customProperties);

      loader.UnselectElement();

      return true;
    }

    #endregion
    #region Helpers

    /// <summary>
    /// Fills _settings without storing it; the caller must check out first and update afterwards,
    /// as Update does. An unremembered credential leaves the stored value untouched while its Store
    /// flag is cleared.
    /// </summary>
    private void Save()
    {
      _settings.DoConnect = _connect;

      if (_rememberUserName)
        _settings.UserName = _userName;
      _settings.StoreUserName = _rememberUserName;

      if (_rememberPassword)
        _settings.Password = _password;
      _settings.StorePassword = _rememberPassword;

      // The enum's identification is the key into the root's DatabaseAuthenticationTypes
      // collection.
      _settings.DatabaseAuthenticationType = _settings.Root().TypeInfo.DatabaseAuthenticationTypes[EnumExtender.Identification(_authenticationType)];
      _settings.XML = this.SaveSpecificSettings();
    }

    /// <summary>
    /// An empty stored user name becomes null, and a credential whose Store flag is off is forced
    /// to null, so it reads as absent in HasSufficientLoginInfo.
    /// </summary>
    private void Load()
    {
      _connect = _settings.DoConnect;

      _userName = !string.IsNullOrEmpty(_settings.UserName) ? _settings.UserName : null;
      _rememberUserName = _settings.StoreUserName;
      if (!_rememberUserName)
        _userName = null;

      _password = _settings.Password;
      _rememberPassword = _settings.StorePassword;
      if (!_rememberPassword)
        _password = null;

      _authenticationType = DatabaseProviderEx.ConvertAuthenticationType(_settings.DatabaseAuthenticationTypeID);

      // Dorveren is shown and handled as DecisionWare, so saving such settings stores DecisionWare.
      if (_authenticationType == AuthenticationType.Dorveren)
        _authenticationType = AuthenticationType.DecisionWare;

      LoadSpecificSettings(_settings.XML);
    }

    /// <summary>
    /// Acts only in Inheritted mode, so repeated setters create at most one new setting. The new
    /// setting belongs to the current user; the fields keep their inherited values, so the next
    /// Save writes them into it.
    /// </summary>
    private void EnsureOwnSettings()
    {
      if (_mode == SettingsMode.Inheritted)
      {
        // Create own UserObject (source file settings)
        ProjectDataSourceSetting newPS = _parent.ProjectDataSourceSettings.Add();
        newPS.ProjectDataSource = _parent;
        newPS.AuthorizationObject = _parent.Root().User();
        _settings = newPS;

        // IMPORTANT UPDATE
        _mode = SettingsMode.OwnCreated;
      }
    }

    #region DataSource specific settings

    /// <summary>
    /// Packs the provider-specific values into one serialized string, kept in _settings.XML and in
    /// the export fragment; LoadSpecificSettings reverses it.
    /// </summary>
    private string SaveSpecificSettings()
    {
      ProjectDataSourceDriverSpecificProperties p =  new ProjectDataSourceDriverSpecificProperties();
      p.CustomProperties = _customProperties;

      p.ASLogFile = _asLogFile;

      p.AleaEVAState = (int)_aleaEVAState;

      p.SAPClient = _sapClient;
      p.SAPLanguage = _sapLanguage;

      return p.Serialize();
    }
    private void LoadSpecificSettings(string xml)
    {
      ProjectDataSourceDriverSpecificProperties p = new ProjectDataSourceDriverSpecificProperties();
      p.Deserialize(xml);

      _customProperties = p.CustomProperties;
      _asLogFile = p.ASLogFile;

      // A negative stored state, such as -1, maps to Any; any other number is cast straight to
      // EventAgentState.
      if (p.AleaEVAState < 0)
      {
        _aleaEVAState = EventAgentState.Any;
      }
      else
      {
        _aleaEVAState = (EventAgentState)p.AleaEVAState;
      }

      _sapClient = p.SAPClient;
      _sapLanguage = p.SAPLanguage;
    }
    #endregion
    #endregion
  }
}
