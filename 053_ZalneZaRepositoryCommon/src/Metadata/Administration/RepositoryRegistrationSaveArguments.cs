/*
 * Data contract holding one flag, AllowDifferentRepository, which is false unless set.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
	[DataContract]
	public class RepositoryRegistrationSaveArguments
	{
		[DataMember]
		public bool AllowDifferentRepository { get; set; }
	}
}
