/*
 * Declares an enumerable source of configurations for one scope, which callers index by name, add
 * to by name and path, remove from, load and refresh.
 */
using System.Collections.Generic;
namespace AlnoLix.Tools.Configuration
{
  internal interface IConfigurationSource : IEnumerable<Configuration>
  {
    ConfigurationScope Scope { get; }

    Configuration this[string name] { get; }

    Configuration Add(string name, string path);
    bool Remove(string name);
    void Load();
    void Refresh();
  }
}
