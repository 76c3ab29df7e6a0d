/*
 * Declares the report wizard service, which connects and disconnects a second, source repository
 * through the same four credential variants as IApplicationStudio.Connect. ShowWizard without
 * arguments returns a Guid; given a report Guid, it returns a bool.
 */
using System;

namespace AlnoLix.Tools.Reporting
{
  /// <summary>
  /// Interface of the report wizard service
  /// </summary>
  public interface IReportWizardService : IApplicationStudioService
  {
    bool SourceConnected { get; }

    bool ConnectSourceRepository(string cosName, string cosTicket, Guid project, Guid catalog);
    bool ConnectSourceRepository(string cosName, Guid project, Guid catalog);
    bool ConnectSourceRepository(string cosName, string user, string password, Guid project, Guid catalog);
    bool ConnectSourceRepository(string cosName, Guid authentication, string user, string password, Guid project, Guid catalog);
    bool DisconnectSourceRepository();

    Guid ShowWizard();
    bool ShowWizard(Guid report);
  }
}
