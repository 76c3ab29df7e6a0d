using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common;

namespace ZalneZa.Repository.OldClient.Configuration.Service
{
	[ServiceContract(ConfigurationName = "ZalneZa.Repository.Configuration.IRepositoryRegistrationService", SessionMode = SessionMode.Allowed)]
	[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal interface IRepositoryRegistrationService
	{
		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetVersion", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetVersionResponse")]
		string GetVersion();

		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetImplementationVersion", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetImplementationVersionResponse")]
		string GetImplementationVersion();

		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrations", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsResponse")]
		List<RepositoryRegistrationInfo> GetRegistrations();

		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsByApplication", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsByApplicationResponse")]
		List<RepositoryRegistrationInfo> GetRegistrationsByApplication(System.Guid application);

		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsByAuthentication", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsByAuthenticationResponse")]
		List<RepositoryRegistrationInfo> GetRegistrationsByAuthentication(System.Guid application, List<System.Guid> authentications);
	}
}
