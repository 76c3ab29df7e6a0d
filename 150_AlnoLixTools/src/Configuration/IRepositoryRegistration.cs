/*
 * Declares one registration: a named link from a repository database to the configuration given by
 * Parent. It carries culture, remoting computer and port, tenant, permitted authentication systems
 * and applications, and a default project and report catalog by Guid and name; Export returns it
 * as a string.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using AlnoLix.LogAPI;
using QuateTo.Tools;

namespace AlnoLix.Tools.Configuration
{
  /// <summary>
  /// Interface defining configuration methods
  /// </summary>
  public interface IRepositoryRegistration
  {

    #region General registration properties

    string Name { get; set; }
    string UniqueName { get; }
    string Description { get; set; }
    CultureInfo Culture { get; set; }
    bool UseRemoting {get;set;}
    string ComputerName { get; set; }
    int PortNumber { get; set; }
    string Tenant { get; set; }
    /// <summary>
    /// Both lists are get-only, so callers change their contents in place but cannot replace them.
    /// </summary>
    List<Guid> AuthenticationSystems { get; }
    List<ZalneZaApplication> Applications { get; }
    bool IsDefault { get; set; }
    Guid DefaultProject { get; set; }
    string DefaultProjectName { get; set; }
    Guid DefaultReportCatalog { get; set; }
    string DefaultReportCatalogName { get; set; }
    #endregion

    #region Registration database

    IRepositoryDatabase Database { get; }

    #endregion

    IRepositoryConfiguration Parent { get; }
    string Export();
  }
}
