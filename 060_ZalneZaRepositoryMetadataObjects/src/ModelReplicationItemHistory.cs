using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Historical object that represents 'ModelReplicationItem' business object.
	/// </summary>
	public class ModelReplicationItemHistories : HistoryCollectionBase<ModelReplicationItemHistory>
	{ 
		/// <summary>
		/// Each history entry is created for the same parent item as this collection.
		/// </summary>
		protected override ModelReplicationItemHistory CreateHistory()
		{
			return Repository.Factory.CreateModelReplicationItemHistory(Repository, Parent);
		}
	}

    /// <summary>
    /// Historical object that represents 'ModelReplicationItem' business object.
    /// </summary>
    public class ModelReplicationItemHistory : HistoryBase
	{
		/// <summary>
		/// Read-only snapshot of a ModelReplicationItem, read from the raw data of one history
		/// entry.
		/// </summary>
		internal ModelReplicationItemHistory (DataObjectBase parent): base (parent)
		{
		}

		#region Public Constants

		/// <summary>
		/// The 'IDModelReplication' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// Object Property Type: 'IsBelongsToParent'.
		/// </summary>
        private static readonly PropertyDescriptor IDModelReplicationProperty = new PropertyDescriptor("IDModelReplication", 1, false, 0);
		/// <summary>
		/// The 'Name' property identifier of the 'ModelReplicationItem' business object.
		/// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
		/// <summary>
		/// The 'Description' property identifier of the 'ModelReplicationItem' business object.
		/// </summary>
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
		/// <summary>
		/// The 'Ordinal' property identifier of the 'ModelReplicationItem' business object.
		/// </summary>
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 4, false, 0);
		/// <summary>
		/// The 'Operation' property identifier of the 'ModelReplicationItem' business object.
		/// </summary>
        private static readonly PropertyDescriptor OperationProperty = new PropertyDescriptor("Operation", 5, true, 5);
		/// <summary>
		/// The 'IDReplicationItemType' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// </summary>
        private static readonly PropertyDescriptor IDReplicationItemTypeProperty = new PropertyDescriptor("IDReplicationItemType", 6, false, 0);

		#endregion

		#region Properties
		
		/// <summary>
		/// The 'IDModelReplication' property represents 'IDModelReplication' data member of 'ModelReplicationItem' business object.
		/// </summary>
		public ObjectId IDModelReplication
		{
			get
			{
                // OnAccess runs before each read so the history data can be loaded first.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelReplicationProperty);
			}
		}
		
		/// <summary>
		/// The 'Name' property represents 'Name' data member of 'ModelReplicationItem' business object.
		/// </summary>
		public string Name
		{
			get
			{
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
			}
		}
		
		/// <summary>
		/// The 'Description' property represents 'Description' data member of 'ModelReplicationItem' business object.
		/// </summary>
		public string Description
		{
			get
			{
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
			}
		}
		
		/// <summary>
		/// The 'Ordinal' property represents 'Ordinal' data member of 'ModelReplicationItem' business object.
		/// </summary>
		public int Ordinal
		{
			get
			{
                OnAccess();
                return RawData.GetValue<int>(OrdinalProperty);
			}
		}
		
		/// <summary>
		/// The 'Operation' property represents 'Operation' data member of 'ModelReplicationItem' business object.
		/// </summary>
		public string Operation
		{
			get
			{
                OnAccess();
                return RawData.GetValue<string>(OperationProperty);
			}
		}
		
		/// <summary>
		/// The 'IDReplicationItemType' property represents 'IDReplicationItemType' data member of 'ModelReplicationItem' business object.
		/// </summary>
		public ObjectId IDReplicationItemType
		{
			get
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(IDReplicationItemTypeProperty);
			}
		}
	
		#endregion
		
	}
}
