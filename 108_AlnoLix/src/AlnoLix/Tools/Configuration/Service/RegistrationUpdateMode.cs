using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace AlnoLix.Tools.Configuration.Service
{
	/// <summary>
	/// Eine Update-Methode für IRepositoryRegistration-Objekte.
	/// Full = Definition/Authentication/Filters/Defaults
	/// </summary>
	[Flags]
	[DataContract(Name = "RegistrationUpdateMode", Namespace = "http://schemas.datacontract.org/2004/07/ZalneZa.Repository.RegistrationService")]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	enum RegistrationUpdateMode
	{
		/// <summary>
		/// Definition
		/// </summary>
		[EnumMember]
		Definition = 1,
		/// <summary>
		/// Authentication
		/// </summary>
		[EnumMember]
		Authentications = 2,
		/// <summary>
		/// Filters
		/// </summary>
		[EnumMember]
		Filters = 4,
		/// <summary>
		/// Defaults
		/// </summary>
		[EnumMember]
		Defaults = 8,
		/// <summary>
		/// Full
		/// </summary>
		[EnumMember]
		Full = Definition | Authentications | Filters | Defaults
	}
}
