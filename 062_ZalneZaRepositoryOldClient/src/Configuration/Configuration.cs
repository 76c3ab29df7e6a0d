using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace ZalneZa.Repository.OldClient.Configuration
{
  /// <summary>
  /// Base of every configuration (user and machine files, enterprise files, registration service):
  /// holds the registrations, log settings and links; the derived class loads and stores them.
  /// </summary>
  internal abstract class Configuration : IRepositoryConfiguration
  {
    protected RepositoryRegistrations _registrations;
    private string _name;

    protected Configuration(ClientConfiguration parent, ConfigurationScope type, string name, string source)
    {
      Parent = parent;
      Type = type;
      _name = name;
      Source = source;
      Description = string.Empty;
    }

    internal ClientConfiguration Parent { get; private set; }

    /// <summary>A merged copy is read-only: its registrations cannot be added, removed or saved.</summary>
    internal virtual bool IsReadOnly { get; private set; }

    #region IRepositoryConfiguration
    public ConfigurationScope Type { get; private set; }
    public virtual string Name { get { return _name; } set { _name = value; } }
    public string Description { get; set; }
    public string Source { get; set; }
    public virtual string FullSourcePath { get { return Source; } }

    public IRepositoryRegistrations Registrations { get { return _registrations; } }
    public Log Log { get; protected set; }
    public LogService LogService { get; protected set; }
    public Links Links { get; protected set; }

    public virtual bool HasAdministrationAccess { get { return true; } }
    public string AdminUserName { get; internal set; }
    public virtual void SetAdministrationAccess(string user, string password)
    {
      AdminUserName = user;
    }
    public virtual void ChangeAdministrationCredentials(string oldPassword, string newPassword)
    {
    }

    public void Save()
    {
      if (IsReadOnly) ConfigurationExceptionThrower.ReadonlyConfiguration(GetType());
      SaveInternal();
    }

    public void Refresh()
    {
      RefreshInternal();
      Load();
    }

    /// <summary>
    /// A read-only copy holding this configuration's registrations followed by those of its links
    /// (a name already present wins); registrations the derived class filters out are left out.
    /// </summary>
    public IRepositoryConfiguration Merge()
    {
      Configuration merged = CreateInstance(Name, Source);
      merged.Description = Description;
      merged.CreateDefaultConfiguration();
      merged.Log = Log != null ? Log.DeepCopy() : new Log();
      merged.LogService = LogService ?? new LogService();
      merged.Links = Links != null ? Links.DeepCopy() : new Links(merged);
      bool isAdmin = ApplicationContext.IsValid && ApplicationContext.Descriptor.Type == ApplicationType.Administration;
      List<Configuration> sources = new List<Configuration> { this };
      if (Links != null)
        sources.AddRange(Links.Select(link => link.Configuration as Configuration).Where(c => c != null && c != this));
      foreach (Configuration source in sources)
      {
        if (source._registrations == null) continue;
        foreach (RepositoryRegistration registration in source._registrations)
        {
          if (merged._registrations[registration.Name] != null || source.FilterInternal(registration, isAdmin))
            continue;
          RepositoryRegistration copy = registration.DeepCopy();
          merged._registrations.AddInternal(copy);
          copy.Configuration = source;
        }
      }
      merged.IsReadOnly = true;
      return merged;
    }
    #endregion

    internal void Load()
    {
      LoadInternal();
    }

    internal virtual void OnAddRegistration(RepositoryRegistration registration)
    {
    }

    internal virtual void OnRemoveRegistration(RepositoryRegistration registration)
    {
    }

    /// <summary>Empty registrations, log settings and links, as a new configuration file holds them.</summary>
    protected virtual void CreateDefaultConfiguration()
    {
      _registrations = new RepositoryRegistrations(this);
      Log = new Log();
      Links = new Links(this);
      LogService = new LogService();
    }

    /// <summary>
    /// True hides the registration from the merged configuration: one not made for the current
    /// application, unless the caller administers.
    /// </summary>
    protected virtual bool FilterInternal(RepositoryRegistration registration, bool isAdmin)
    {
      ApplicationDescriptor current = ApplicationContext.IsValid ? ApplicationContext.Descriptor : null;
      return !isAdmin && current != null && registration.Applications.Length > 0 && !registration.Applications.Contains(current);
    }

    protected abstract Configuration CreateInstance(string name, string source);
    protected abstract void LoadInternal();
    protected abstract void SaveInternal();
    protected virtual void RefreshInternal()
    {
    }

    public override string ToString()
    {
      return Name;
    }
  }
}
