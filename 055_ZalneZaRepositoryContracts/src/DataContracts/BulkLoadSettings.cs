namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	using ZalneZa.Repository.Common.Metadata.Selection;

	/// <summary>
	/// What a bulk load reads: the main object type with its selection, then each joined type in
	/// the order of <see cref="JoinDefinitions"/>.
	/// </summary>
	[DataContract]
	public class BulkLoadSettings
	{
		public BulkLoadSettings(ObjectDescriptorPacket objectTypePacket, SelectionSettings selectionSettings, DataLoadingType loadingType, DataReturnType returnType)
		{
			this.ObjectTypePacket = objectTypePacket;
			this.SelectionSettings = selectionSettings;
			this.LoadingType = loadingType;
			this.ReturnType = returnType;
			this.JoinDefinitions = new List<BulkLoadJoinDefinition>();
		}

		[DataMember]
		public ObjectDescriptorPacket ObjectTypePacket { get; private set; }

		[DataMember]
		public SelectionSettings SelectionSettings { get; private set; }

		[DataMember]
		public DataLoadingType LoadingType { get; private set; }

		[DataMember]
		public DataReturnType ReturnType { get; private set; }

		[DataMember]
		public List<BulkLoadJoinDefinition> JoinDefinitions { get; private set; }
	}
}
