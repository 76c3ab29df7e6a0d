/*
 * An immutable data contract for one object type joined into a bulk load. It carries the type
 * packet, the join kind, the filter that joins it, and how the joined data is loaded and returned.
 * The constructor sets every member, and the private setters leave only the serializer to change
 * them afterwards.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Runtime.Serialization;

	using ZalneZa.Repository.Common.Metadata.Selection;

	/// <summary>
	/// One object type joined into a bulk load, with the kind of join and its condition.
	/// </summary>
	[DataContract]
	public class BulkLoadJoinDefinition
	{
		/// <summary>
		/// Stores each argument as given, without any check, so a null packet or null condition is
		/// kept as null.
		/// </summary>
		public BulkLoadJoinDefinition(ObjectDescriptorPacket objectTypePacket, BulkLoadJoinType joinType, SelectionFilter joinCondition, DataLoadingType loadingType, DataReturnType returnType)
		{
			this.ObjectTypePacket = objectTypePacket;
			this.JoinType = joinType;
			this.JoinCondition = joinCondition;
			this.LoadingType = loadingType;
			this.ReturnType = returnType;
		}

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; private set; }

		[DataMember]
		public BulkLoadJoinType JoinType { get; private set; }

		[DataMember]
		public SelectionFilter JoinCondition { get; private set; }

		[DataMember]
		public DataLoadingType LoadingType { get; private set; }

		[DataMember]
		public DataReturnType ReturnType { get; private set; }
	}
}
