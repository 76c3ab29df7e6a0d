using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Historical object that represents 'ModelReplication' business object.
	/// </summary>
	public class ModelReplicationHistories : HistoryCollectionBase<ModelReplicationHistory>
	{ 
		/// <summary>
		/// Each history entry is created for the same parent object as this collection.
		/// </summary>
		protected override ModelReplicationHistory CreateHistory()
		{
			return Repository.Factory.CreateModelReplicationHistory(Repository, Parent);
		}
	}

    /// <summary>
    /// Historical object that represents 'ModelReplication' business object.
    /// </summary>
    public class ModelReplicationHistory : HistoryBase
	{
		/// <summary>
		/// Read-only snapshot of a ModelReplication; its values come from the raw data of one
		/// history entry.
		/// </summary>
		internal ModelReplicationHistory (DataObjectBase parent): base (parent)
		{
		}

		#region Public Constants

		/// <summary>
		/// The 'Name' property identifier of the 'ModelReplication' business object.
		/// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
		/// <summary>
		/// The 'Description' property identifier of the 'ModelReplication' business object.
		/// </summary>
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
		/// <summary>
		/// The 'UseExternalFile' property identifier of the 'ModelReplication' business object.
		/// </summary>
        private static readonly PropertyDescriptor UseExternalFileProperty = new PropertyDescriptor("UseExternalFile", 3, false, 0);
		/// <summary>
		/// The 'ExternalFilename' property identifier of the 'ModelReplication' business object.
		/// </summary>
        private static readonly PropertyDescriptor ExternalFilenameProperty = new PropertyDescriptor("ExternalFilename", 4, true, 255);
		/// <summary>
		/// The 'IDLastReplicationVariableSet' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// </summary>
        private static readonly PropertyDescriptor IDLastReplicationVariableSetProperty = new PropertyDescriptor("IDLastReplicationVariableSet", 5, true, 0);
		/// <summary>
		/// The 'LastVariableInit' property identifier of the 'ModelReplication' business object.
		/// </summary>
        private static readonly PropertyDescriptor LastVariableInitProperty = new PropertyDescriptor("LastVariableInit", 6, true, 255);
		/// <summary>
		/// The 'LastParmeterFilename' property identifier of the 'ModelReplication' business object.
		/// </summary>
        private static readonly PropertyDescriptor LastParmeterFilenameProperty = new PropertyDescriptor("LastParmeterFilename", 7, true, 255);
		/// <summary>
		/// The 'IDModel' business object property identifier.
		/// 
		/// Object Data Type: 'ObjectId'.
		/// 
		/// Object Property Type: 'IsBelongsToParent'.
		/// </summary>
        private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 8, false, 0);

		#endregion

		#region Properties
		
		/// <summary>
		/// The 'Name' property represents 'Name' data member of 'ModelReplication' business object.
		/// </summary>
		public string Name
		{
			get
			{
                // OnAccess runs before every read so the history data can be loaded before RawData
                // is used.
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
			}
		}
		
		/// <summary>
		/// The 'Description' property represents 'Description' data member of 'ModelReplication' business object.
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
		/// The 'UseExternalFile' property represents 'UseExternalFile' data member of 'ModelReplication' business object.
		/// </summary>
		public bool UseExternalFile
		{
			get
			{
                OnAccess();
                return RawData.GetValue<bool>(UseExternalFileProperty);
			}
		}
		
		/// <summary>
		/// The 'ExternalFilename' property represents 'ExternalFilename' data member of 'ModelReplication' business object.
		/// </summary>
		public string ExternalFilename
		{
			get
			{
                OnAccess();
                return RawData.GetValue<string>(ExternalFilenameProperty);
			}
		}
		
		/// <summary>
		/// The 'IDLastReplicationVariableSet' property represents 'IDLastReplicationVariableSet' data member of 'ModelReplication' business object.
		/// </summary>
		public ObjectId IDLastReplicationVariableSet
		{
			get
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(IDLastReplicationVariableSetProperty);
			}
		}
		
		/// <summary>
		/// The 'LastVariableInit' property represents 'LastVariableInit' data member of 'ModelReplication' business object.
		/// </summary>
		public string LastVariableInit
		{
			get
			{
                OnAccess();
                return RawData.GetValue<string>(LastVariableInitProperty);
			}
		}
		
		/// <summary>
		/// The 'LastParmeterFilename' property represents 'LastParmeterFilename' data member of 'ModelReplication' business object.
		/// </summary>
		public string LastParmeterFilename
		{
			get
			{
                OnAccess();
                return RawData.GetValue<string>(LastParmeterFilenameProperty);
			}
		}
		
		/// <summary>
		/// The 'IDModel' property represents 'IDModel' data member of 'ModelReplication' business object.
		/// </summary>
		public ObjectId IDModel
		{
			get
			{
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelProperty);
			}
		}
	
		#endregion
		
	}
}
