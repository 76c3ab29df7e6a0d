using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZalneZa.Common.Ifs
{
	[DataContract(Name = "ApplicationStatusEnum", Namespace = "http://schemas.datacontract.org/2004/07/TordeTix.Web")]
	[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
	public enum ApplicationStatusEnum
	{
		[EnumMember]
		Pending = 1,
		[EnumMember]
		Active,
		[EnumMember]
		ActiveInIFSandADFS
	}
}
