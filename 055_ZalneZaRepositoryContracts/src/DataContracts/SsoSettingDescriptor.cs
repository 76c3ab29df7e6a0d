namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	/// <summary>
	/// One configuration property of an SSO provider: its name and the full names of its value type
	/// and of the assembly that holds the type.
	/// </summary>
	[DataContract]
	public class SsoSettingDescriptor
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public string Assembly { get; set; }
	}
}
