using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ZalneZa.Common.Ifs
{
	[DataContract(Name = "CustomerStatusEnum", Namespace = "http://schemas.datacontract.org/2004/07/TordeTix.Web")]
	[GeneratedCode("Runtime.Serialization", "4.0.0.0")]
	public enum CustomerStatusEnum
	{
		[EnumMember]
		Active = 1,
		[EnumMember]
		Disabled
	}
}
