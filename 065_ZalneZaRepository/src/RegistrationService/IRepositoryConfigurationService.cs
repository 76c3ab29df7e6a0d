/*
 * Defines the administrative WCF contract for changing a password and for listing, adding,
 * updating and removing repository registrations. UpdateRegistration takes a
 * RegistrationUpdateMode flag set naming the parts to update. The host exposes this contract on
 * the endpoint that requires user name message credentials.
 */
namespace ZalneZa.Repository.RegistrationService
{
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IRepositoryConfigurationService
    {
        [OperationContract]
        void ChangePassword(string user, string oldPassword, string newPassword);

        [OperationContract]
        List<RepositoryRegistration> GetAllRegistrations();

        [OperationContract]
        void AddRegistration(RepositoryRegistration registration);

        [OperationContract]
        void UpdateRegistration(string originalName, RepositoryRegistration registration, RegistrationUpdateMode mode);

        [OperationContract]
        void RemoveRegistration(string name);
    }
}
