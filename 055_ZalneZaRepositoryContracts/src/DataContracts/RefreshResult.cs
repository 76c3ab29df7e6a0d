/*
 * Adds an integer stamp status to the fields inherited from OperationResult.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Common;

	[DataContract]
	public class RefreshResult : OperationResult
	{
		[DataMember]
		public int StampStatus { get; set; }
	}
}
