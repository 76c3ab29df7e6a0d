using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;

namespace AlnoLix.Tools.Configuration.Service
{
	[ServiceContract(SessionMode = SessionMode.Allowed, ConfigurationName = "ZalneZa.Repository.Configuration.IRepositoryRegistrationService")]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	interface IRepositoryRegistrationService
	{
		/// <summary>
		/// Gets the version.
		/// </summary>
		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetVersion", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetVersionResponse")]
		string GetVersion();
		/// <summary>
		/// Gets the implementation version.
		/// </summary>
		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetImplementationVersion", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetImplementationVersionResponse")]
		string GetImplementationVersion();

		/// <summary>
		/// Gets the registrations.
		/// </summary>
		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrations", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsResponse")]
		List<RepositoryRegistrationInfo> GetRegistrations();

		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsByApplication", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsByApplicationResponse")]
		List<RepositoryRegistrationInfo> GetRegistrationsByApplication(Guid application);

		[OperationContract(Action = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsByAuthentication", ReplyAction = "http://tempuri.org/IRepositoryRegistrationService/GetRegistrationsByAuthenticationResponse")]
		List<RepositoryRegistrationInfo> GetRegistrationsByAuthentication(Guid application, List<Guid> authentications);
	}
}
