/*
 * Declares the registrations of a configuration as an enumerable collection looked up by name.
 * Registrations come in by name, by name with a database, as a built object, or imported from a
 * crypted definition string, optionally through a renaming function.
 */
using System.Collections.Generic;
using System;
using ZalneZa.Common.Extenders;

namespace AlnoLix.Tools.Configuration
{
  /// <summary>
  /// Interface defining configuration registration methods
  /// </summary>
  public interface IRepositoryRegistrations : IEnumerable<IRepositoryRegistration>
  {
    int Count { get; }
    IRepositoryRegistration this[string name] { get; }
    IRepositoryRegistration Add(string name);
    IRepositoryRegistration Add(string name, IRepositoryDatabase database);
    void Add(IRepositoryRegistration registration);
    IRepositoryRegistration Import(string cryptedDefinition);
    IRepositoryRegistration Import(string cryptedDefinition, Func<string, string> renameRegistration);
    void Remove(string name);
  }
}
