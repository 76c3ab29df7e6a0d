using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Historical object that represents 'ModelReplicationItemParameter' business object.
	/// </summary>
	public class ModelReplicationItemParameterHistories : HistoryCollectionBase<ModelReplicationItemParameterHistory>
	{ 
		/// <summary>
		/// Each history entry is created for the same parent parameter as this collection.
		/// </summary>
		protected override ModelReplicationItemParameterHistory CreateHistory()
		{
			return Repository.Factory.CreateModelReplicationItemParameterHistory(Repository, Parent);
		}
	}

    /// <summary>
    /// Historical object that represents 'ModelReplicationItemParameter' business object.
    /// </summary>
    public class ModelReplicationItemParameterHistory : HistoryBase
	{
		/// <summary>
		/// Read-only snapshot of a ModelReplicationItemParameter, read from the raw data of one
		/// history entry.
		/// </summary>
		internal ModelReplicationItemParameterHistory (DataObjectBase parent): base (parent)
		{
		}

		#region Public Constants

		/// <summary>
		/// The 'IDReplicationItem' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// Object Property Type: 'IsBelongsToParent'.
		/// </summary>
        private static readonly PropertyDescriptor IDReplicationItemProperty = new PropertyDescriptor("IDReplicationItem", 1, false, 0);
		/// <summary>
		/// The 'Ordinal' property identifier of the 'ModelReplicationItemParameter' business object.
		/// </summary>
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 2, false, 0);
		/// <summary>
		/// The 'Value' property identifier of the 'ModelReplicationItemParameter' business object.
		/// </summary>
        private static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 3, true, 2000);

		#endregion

		#region Properties
		
		/// <summary>
		/// The 'IDReplicationItem' property represents 'IDReplicationItem' data member of 'ModelReplicationItemParameter' business object.
		/// </summary>
		public ObjectId IDReplicationItem
		{
			get
			{
                // OnAccess runs before each read so the history data can be loaded first.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDReplicationItemProperty);
			}
		}
		
		/// <summary>
		/// The 'Ordinal' property represents 'Ordinal' data member of 'ModelReplicationItemParameter' business object.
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
		/// The 'Value' property represents 'Value' data member of 'ModelReplicationItemParameter' business object.
		/// </summary>
		public string Value
		{
			get
			{
                OnAccess();
                return RawData.GetValue<string>(ValueProperty);
			}
		}
	
		#endregion
		
	}
}
