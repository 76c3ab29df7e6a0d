using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ZalneZa.Repository.OldClient.Configuration.Service
{
	[ServiceContract(ConfigurationName = "ZalneZa.Repository.Configuration.IRepositoryConfigurationService", SessionMode = SessionMode.Allowed)]
	[GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	internal interface IRepositoryConfigurationService
	{
		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/ChangePassword", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/ChangePasswordResponse")]
		void ChangePassword(string user, string oldPassword, string newPassword);

		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/GetAllRegistrations", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/GetAllRegistrationsResponse")]
		List<RepositoryRegistration> GetAllRegistrations();

		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/AddRegistration", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/AddRegistrationResponse")]
		void AddRegistration(RepositoryRegistration registration);

		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/UpdateRegistration", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/UpdateRegistrationResponse")]
		void UpdateRegistration(string originalName, RepositoryRegistration registration, RegistrationUpdateMode mode);

		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/RemoveRegistration", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/RemoveRegistrationResponse")]
		void RemoveRegistration(string name);
	}

	[DataContractAttribute(Name = "RegistrationUpdateMode", Namespace = "http://schemas.datacontract.org/2004/07/ZalneZa.Repository.RegistrationService")]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Flags]
	internal enum RegistrationUpdateMode
	{
		[EnumMember]
		Definition = 1,
		[EnumMember]
		Authentications = 2,
		[EnumMember]
		Filters = 4,
		[EnumMember]
		Full = 15,
	}
}
