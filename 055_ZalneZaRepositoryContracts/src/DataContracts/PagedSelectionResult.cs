namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// One page of selected rows and the number of rows the whole selection holds.
	/// </summary>
	[DataContract]
	public class PagedSelectionResult
	{
		[DataMember]
		public List<ArrayList> Data { get; set; }

		[DataMember]
		public int TotalObjectCount { get; set; }
	}
}
