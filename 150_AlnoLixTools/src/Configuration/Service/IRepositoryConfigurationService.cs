using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;

namespace AlnoLix.Tools.Configuration.Service
{
  [GeneratedCode("System.ServiceModel", "4.0.0.0")]
  [ServiceContract(ConfigurationName = "ZalneZa.Repository.Configuration.IRepositoryConfigurationService",
    SessionMode = SessionMode.Required)]
  interface IRepositoryConfigurationService
  {
    [OperationContract]
    void ChangePassword(string user, string oldPassword, string newPassword);

    [OperationContract]
    List<RepositoryRegistration> GetAllRegistrations();

    [OperationContract]
    void AddRegistration(RepositoryRegistration registration);

    [OperationContract]
    void UpdateRegistration(string originalName, RepositoryRegistration registration,
      RegistrationUpdateMode mode);

    [OperationContract]
    void RemoveRegistration(string name);

  }
}
