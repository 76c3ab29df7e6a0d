/*
 * Declares a repository configuration of one ConfigurationScope: its name, description and source
 * path, its registrations, log, log service and links, its administrator access and credentials,
 * and Save, Refresh and Merge, the last returning another IRepositoryConfiguration.
 */
using QuateTo.Tools;
using AlnoLix.LogAPI;

namespace AlnoLix.Tools.Configuration
{
  /// <summary>
  /// Interface defining configuration methods
  /// </summary>
  public interface IRepositoryConfiguration
  {
    #region General configuration properties
    ConfigurationScope Type { get; }
    string Name { get; set; }
    string Description { get; set; }
    string Source { get; set; }
    string FullSourcePath { get; }
    #endregion

    #region Configuration lists
    IRepositoryRegistrations Registrations { get; }
    Log Log { get; }
    LogService LogService { get; }
    Links Links { get; }
    #endregion

    #region Administration
    bool HasAdministrationAccess { get; }
    string AdminUserName { get; }
    void SetAdministrationAccess(string user, string password);
    void ChangeAdministrationCredentials(string oldPassword, string newPassword);
    #endregion

    #region Load, save, refresh
    void Save();
    void Refresh();
    #endregion

    #region Merging interface

    IRepositoryConfiguration Merge();

    #endregion
  }
}
