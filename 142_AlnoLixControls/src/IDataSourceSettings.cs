using System;
using System.Collections;
using AlnoLix.Tree;

namespace AlnoLix.Controls {
  /// <summary>
  /// Data Source settings Interface
  /// </summary>
  public interface IDataSourceSettings {

    /// <summary>
    /// Gets the ID of the AuthorizationObject/ReportingRole.
    /// </summary>
    Guid ID { get; }

    /// <summary>
    /// Gets the name of the Authorization.
    /// </summary>
    String AuthorizationObjectName { get; }

    /// <summary>
    /// Gets the ReportingRole
    /// </summary>
    ReportingRole ReportingRole { get; }

    /// <summary>
    /// Gets the Authorization Object
    /// </summary>
    AuthorizationObject AuthorizationObject { get; }

    /// <summary>
    /// Gets the data source settings
    /// </summary>
    ArrayList DataSourceSettingsStore { get; }

    /// <summary>
    /// Gets the import ID.
    /// </summary>
    String ImportID { get; set; }

    /// <summary>
    /// Gets the import name.
    /// </summary>
    String ImportName { get; set; }
  }
}
