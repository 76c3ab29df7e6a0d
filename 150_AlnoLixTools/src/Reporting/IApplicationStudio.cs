/*
 * Declares a disposable application studio session on a repository. The four Connect overloads
 * differ only in credentials: a ticket, none, user and password, or those plus an authentication
 * Guid. Each names a project and catalog, and GetService returns services by type.
 */
using System;

namespace AlnoLix.Tools.Reporting
{
  /// <summary>
  /// Interface of an application studio connected to a repository
  /// </summary>
  public interface IApplicationStudio : IDisposable
  {
    bool Connected { get; }

    bool Connect(string cosName, string cosTicket, Guid project, Guid catalog);
    bool Connect(string cosName, Guid project, Guid catalog);
    bool Connect(string cosName, string user, string password, Guid project, Guid catalog);
    bool Connect(string cosName, Guid authentication, string user, string password, Guid project, Guid catalog);
    bool Disconnect();

    IApplicationStudioService GetService(ApplicationStudioServiceType type);
  }
}
