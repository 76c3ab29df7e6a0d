using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using System;
using System.Runtime.Serialization;
using QuateTo.Tools;

namespace AlnoLix.Tools.Configuration.Service
{
  [GeneratedCode("System.ServiceModel", "4.0.0.0")]
  [ServiceContract(ConfigurationName = "ZalneZa.Repository.Configuration.IRepositoryRegistrationService",
    SessionMode = SessionMode.Required)]
  interface IRepositoryRegistrationService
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

  [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
  [DataContract(Name = "RegistrationUpdateMode", Namespace = "http://schemas.datacontract.org/2004/07/ZalneZa.Repository.RegistrationService")]
  [Flags]
  enum RegistrationUpdateMode
  {
    [EnumMember]  Definition = 0x01,
    [EnumMember]  Authentications = 0x02,
    [EnumMember]  Filters = 0x04,
    [EnumMember]  Defaults = 0x08,
    [EnumMember]  Full = Definition | Authentications | Filters | Defaults
  }

}
