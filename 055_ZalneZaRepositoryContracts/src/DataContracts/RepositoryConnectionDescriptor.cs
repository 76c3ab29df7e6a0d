using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZalneZa.Common;
using ZalneZa.Common.Utils;

namespace ZalneZa.Repository.Contracts.DataContracts
{
	/// <summary>
	/// A description of the parameters used to connect a repository.
	/// </summary>
	[DataContract]
	public class RepositoryConnectionDescriptor
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryConnectionDescriptor" /> class.
		/// </summary>
		public RepositoryConnectionDescriptor()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RepositoryConnectionDescriptor" /> class.
		/// </summary>
		/// <param name="registrationId">The ID of the registration associated with a repository.</param>
		/// <param name="systemUser">The name of the user required to access repository data and metadata.</param>
		/// <param name="systemPasswordEncrypted">The encrypted password.</param>
		public RepositoryConnectionDescriptor(ObjectId registrationId, string systemUser, string systemPasswordEncrypted)
		{
			RegistrationId = registrationId;
			// Only the user name is wrapped in a SecuredString. The password is stored exactly as
			// given, so callers must pass it already encrypted.
			SystemUser = new SecuredString(systemUser);
			// RegistrationId, SystemUser and SystemPasswordEncrypted are marked Required; the
			// default constructor leaves all three unset.
			SystemPasswordEncrypted = systemPasswordEncrypted;
		}

		/// <summary>
		/// Gets or sets the ID of the registration associated with a repository.
		/// </summary>
		[Required]
		[DataMember]
		public ObjectId RegistrationId { get; set; }

		/// <summary>
		/// Gets or sets the name of the user required to access repository data and metadata.
		/// </summary>
		[Required]
		[DataMember]
		public SecuredString SystemUser { get; set; }

		/// <summary>
		/// Gets or sets the password required to access repository data and metadata.
		/// </summary>
		[DataMember]
		[Required]
		public string SystemPasswordEncrypted { get; set; }

		/// <summary>
		/// Gets or sets a value that indicates whether the repository service should initialize its access without the SSO Link ID.
		/// </summary>
		[DataMember]
		public bool IgnoreSsoLink { get; set; }
			
		/// <summary>
		/// Gets or sets the service unique identifier to whom the notifications related to persistent changes in the repository will be sent.
		/// </summary>
		[DataMember]
		public ObjectId ServiceId { get; set; }

		/// <summary>
		/// Gets or sets the service instance unique identifier to whom the notifications related to persistent changes in the repository will be sent.
		/// </summary>
		[DataMember]
		public ObjectId ServiceInstanceId { get; set; }
	}
}
