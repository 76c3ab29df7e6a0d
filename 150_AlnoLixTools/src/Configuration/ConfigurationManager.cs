/*
 * Keeps the configurations of one scope in a name-keyed set, and subclasses decide how entries are
 * loaded, created and stored. Every key is the uppercased name, so "Prod" and "PROD" are the same
 * entry. Add and Remove call the abstract OnAdd/OnRemove hooks before they change the dictionary,
 * so a hook that throws leaves the set as it was. Remove then deletes matching links from the
 * shared repository configurations. Refresh empties the set and relies on the subclass's Load to
 * refill it through AddConfiguration.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tools.Configuration
{
  internal abstract class ConfigurationManager: IConfigurationSource, IEnumerable<Configuration>
  {
    public abstract ConfigurationScope Scope { get; }

    internal DWCoreConfiguration Parent { get; private set; }

    public abstract void Load();

    /// <summary>
    /// Appends a rising counter until the uppercased name is free: with "Enterprise" and
    /// "Enterprise1" taken, the loop tries "Enterprise", then "Enterprise1", and returns
    /// "Enterprise2".
    /// </summary>
    internal string GetUniqueName()
    {
      string result = "Enterprise";
      int i = 1;
      while (_configurations.ContainsKey(result.ToUpper()))
      {
        result = "Enterprise" + i.ToString();
        i++;
      }
      return result;
    }

    /// <summary>
    /// Dictionary.Add throws when the uppercased name is already present, while Add(name, path)
    /// returns null in that case.
    /// </summary>
    internal void AddConfiguration(Configuration configuration)
    {
      _configurations.Add(configuration.Name.ToUpper(), configuration);
    }

    /// <summary>
    /// Re-keys the entry only when the entry stored under oldName is this same instance; a stale or
    /// unrelated old name is ignored.
    /// </summary>
    internal void OnConfigurationNameChange(string oldName, Configuration configuration)
    {
      if (string.IsNullOrEmpty(oldName))
        return;

      Configuration exist = this[oldName];
      if (exist == null || !object.ReferenceEquals(exist, configuration))
        return;

      _configurations.Remove(oldName.ToUpper());
      _configurations.Add(configuration.Name.ToUpper(), configuration);
    }

    private Dictionary<string, Configuration> _configurations;

    protected ConfigurationManager(DWCoreConfiguration parent)
    {
      Parent = parent;
      _configurations = new Dictionary<string, Configuration>();
    }

    #region IConfigurationSource
    public Configuration this[string name]
    {
      get
      {
        Configuration config = null;
        _configurations.TryGetValue(name.ToUpper(), out config);
        return config;
      }
    }

    public Configuration Add(string name, string path)
    {
      if (_configurations.ContainsKey(name.ToUpper()))
        return null;

      Configuration result = CreateConfiguration(name, path);
      result.Load();
      // Name is set after Load, so the caller's name replaces any name the loaded data carries.
      result.Name = name;
      OnAddConfiguration(result);
      _configurations.Add(name.ToUpper(), result);
      return result;
    }

    public bool Remove(string name)
    {
      Configuration configuration = null;
      _configurations.TryGetValue(name.ToUpper(), out configuration);
      if (configuration == null)
        return false;

      OnRemoveConfiguration(configuration);
      _configurations.Remove(name.ToUpper());
      RemoveLinks(configuration);
      return true;
    }

    public void Refresh()
    {
      _configurations.Clear();
      Load();
    }

    public IEnumerator<Configuration> GetEnumerator()
    {
      return _configurations.Values.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
    #endregion

    protected abstract Configuration CreateConfiguration(string name, string path);

    protected abstract void OnAddConfiguration(Configuration configuration);

    protected abstract void OnRemoveConfiguration(Configuration configuration);

    /// <summary>
    /// Walks the singleton's repositories rather than Parent's. In each repository it removes at
    /// most the first link whose Source matches. If Save fails, the link is added back and the
    /// error is logged.
    /// </summary>
    private void RemoveLinks(Configuration configuration)
    {
      foreach (IRepositoryConfiguration repository in DWCoreConfiguration.Singleton.Configurations)
      {
        if (repository.Type == ConfigurationScope.Application || repository.Type == ConfigurationScope.Machine || repository.Type == ConfigurationScope.Enterprise)
        {
          foreach (Link l in repository.Links)
          {
            if (l.Configuration.Source == configuration.Source)
            {
              try
              {
                repository.Links.Remove(l);
                repository.Save();
                break;
              }
              catch (Exception ex)
              {
                repository.Links.Add(l);
                LOG.WriteError(ex);
                break;
              }
            }
          }
        }
      }
    }
  }
}
