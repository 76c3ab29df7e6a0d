/*
 * Abstract base for repository services: the public and explicit interface members check their
 * arguments, then hand the work to abstract methods that list registrations and open or close
 * repository connections. Both ConnectRepository entry points run the same validation and call the
 * same CreateRepositoryConnection hook. The public one returns only the system user from the
 * result, while the interface one returns the whole result. The session methods do nothing, and
 * the file also maps SelectSpCode values to short codes.
 */
using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Log;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Exceptions;

using ZalneZa.Repository.Core.Authentication;
using ZalneZa.Service.Common;

namespace ZalneZa.Repository.Core
{
  public abstract class RepositoryServiceBase : IRepositoryService, IRepositoryRegistrationProvider
  {
    #region RepositoryService

    public virtual RepositoryDescriptor GetRepositoryDescriptor()
    {
      // The descriptor reports the database version from RepositoryDefinition; subclasses may
      // override this.
      return new RepositoryDescriptor(RepositoryDefinition.DatabaseVersion);
    }

    public List<RepositoryRegistrationAdminInfo> GetRepositories()
    {
      return GetRepositoryRegistrations();
    }
    
    protected abstract List<RepositoryRegistrationAdminInfo> GetRepositoryRegistrations();

    public UserAuthentication ConnectRepository(RepositoryConnectionDescriptor descriptor)
    {
      ArgumentValidator.IsNotNull("descriptor", descriptor);
      // The null check comes first, so Validate never receives a null descriptor.
      Validation.Validate(descriptor);

      RepositoryConnectionResult connection = CreateRepositoryConnection(descriptor);
      return (connection.SystemUser);
    }

    protected abstract RepositoryConnectionResult CreateRepositoryConnection(RepositoryConnectionDescriptor connectionDescriptor);

    public string GetInfrastructureVersion()
    {
      return Infrastructure.Version.ToString();
    }

    public string GetContractVersion()
    {
      return "1.0";
    }

    public string GetImplementationVersion()
    {
      // GetType gives the runtime subclass, so this reports the version of the assembly that holds
      // the concrete service, which need not be the assembly of this base class.
      return GetType().Assembly.GetName().Version.ToString();
    }

    #endregion

    #region IApplicationStateful

    public void OpenSession()
    {
      // not used
    }

    public void KeepAlive()
    {
      // not used
    }

    public void CloseSession()
    {
      // not used
    }

    #endregion

    #region IRepositoryRegistritationProvider

    RepositoryRegistrationAdminInfo IRepositoryRegistrationProvider.GetRegistration(ObjectId repositoryId)
    {
      ArgumentValidator.IsNotNullOrEmpty("repositoryId", repositoryId);

      return GetRepositoryRegistration(repositoryId);
    }

    protected abstract RepositoryRegistrationAdminInfo GetRepositoryRegistration(ObjectId repositoryId);

    RepositoryConnectionResult IRepositoryRegistrationProvider.ConnectRepository(RepositoryConnectionDescriptor descriptor)
    {
      ArgumentValidator.IsNotNull("descriptor", descriptor);
      Validation.Validate(descriptor);

      return CreateRepositoryConnection(descriptor);
    }

    void IRepositoryRegistrationProvider.DisconnectRepository(ObjectId registrationId)
    {
      ArgumentValidator.IsNotNull("registrationId", registrationId);

      CloseRepositoryConnection(registrationId);
    }

    protected abstract void CloseRepositoryConnection(ObjectId registrationId);

    #endregion
  }

  internal static class SelectSpCodeExtender
  {
    /// <summary>
    /// Maps each listed SelectSpCode to a two-letter code; SelectWhere and SelectVersion share sw,
    /// and any value not listed yields an empty string.
    /// </summary>
    public static string SpCode(this SelectSpCode code)
    {
      switch (code)
      {
        case SelectSpCode.SelectId:
          return "sl";

        case SelectSpCode.SelectHistory:
          return "sh";

        case SelectSpCode.SelectWhere:
        case SelectSpCode.SelectVersion:
          return "sw";

        case SelectSpCode.SelectVersionPage:
          return "sz";

        case SelectSpCode.SelectExtended:
          return "se";

        case SelectSpCode.SelectExtendedHistory:
          return "sy";

        case SelectSpCode.SelectStatus:
          return "ss";

        case SelectSpCode.SelectBlanco:
          return "sb";

        case SelectSpCode.SelectVisible:
          return "sv";

        case SelectSpCode.SelectForRefresh:
          return "sr";
      }

      return string.Empty;
    }
  }
}
