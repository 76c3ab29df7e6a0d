/*
 * Defines the read-only WCF contract that reports two version strings and lists registrations as
 * RepositoryRegistrationInfo. The lists can be unfiltered, filtered by an application id, or
 * filtered by an application id plus a list of authentication system ids. The host exposes this
 * contract on an endpoint without security.
 */
namespace ZalneZa.Repository.RegistrationService
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IRepositoryRegistrationService
    {
        [OperationContract]
        string GetVersion();

        [OperationContract]
        string GetImplementationVersion();

        [OperationContract]
        List<RepositoryRegistrationInfo> GetRegistrations();

        [OperationContract]
        List<RepositoryRegistrationInfo> GetRegistrationsByApplication(Guid application);

        [OperationContract]
        List<RepositoryRegistrationInfo> GetRegistrationsByAuthentication(Guid application, List<Guid> authentications);
    }
}
