using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ServiceModel;

namespace AlnoLix.Tools.Configuration.Service
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[ServiceContract(SessionMode = SessionMode.Allowed, ConfigurationName = "ZalneZa.Repository.Configuration.IRepositoryConfigurationService")]
	interface IRepositoryConfigurationService
	{
		/// <summary>
		/// Changes the password.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="oldPassword">The old password.</param>
		/// <param name="newPassword">The new password.</param>
		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/ChangePassword", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/ChangePasswordResponse")]
		void ChangePassword(string user, string oldPassword, string newPassword);

		/// <summary>
		/// Gets all registrations.
		/// </summary>
		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/GetAllRegistrations", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/GetAllRegistrationsResponse")]
		List<RepositoryRegistration> GetAllRegistrations();

		/// <summary>
		/// Adds the registration.
		/// </summary>
		/// <param name="registration">The registration.</param>
		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/AddRegistration", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/AddRegistrationResponse")]
		void AddRegistration(RepositoryRegistration registration);

		/// <summary>
		/// Updates the registration.
		/// </summary>
		/// <param name="originalName">Name of the original.</param>
		/// <param name="registration">The registration.</param>
		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/UpdateRegistration", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/UpdateRegistrationResponse")]
		void UpdateRegistration(string originalName, RepositoryRegistration registration, RegistrationUpdateMode mode);

		/// <summary>
		/// Removes the registration.
		/// </summary>
		/// <param name="name">The name.</param>
		[OperationContract(Action = "http://tempuri.org/IRepositoryConfigurationService/RemoveRegistration", ReplyAction = "http://tempuri.org/IRepositoryConfigurationService/RemoveRegistrationResponse")]
		void RemoveRegistration(string name);
	}
}
