namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Log;
	using ZalneZa.Repository.Common.Metadata.Generated;

    #region History

    /// <summary>
	/// Collection of history for ApplicationBookingModule.
    /// </summary>
    public class ApplicationBookingModuleHistories : HistoryCollectionBase<ApplicationBookingModuleHistory>
    {
        /// <summary>
        /// Creates an ApplicationBookingModule history object.
        /// </summary>
        /// <returns>A new history object.</returns>
        protected override ApplicationBookingModuleHistory CreateHistory()
        {
            // Each entry is created against the same parent module, so the collection lists
            // versions of one module.
            return Repository.Factory.CreateApplicationBookingModuleHistory(Repository, Parent);
        }

        public ApplicationBookingModuleHistories() : base() { }
    }

    /// <summary>
    /// Class that gives access to a historic version of a ApplicationBookingModule object.
    /// </summary>
    public class ApplicationBookingModuleHistory : HistoryBase
    {
        internal ApplicationBookingModuleHistory(DataObjectBase parent) : base(parent) { }

        /// <summary>
        /// Gets Name - 
        /// </summary>
        public string Name
        {
            get
            {
                // OnAccess must run before the raw data is read so the base class can prepare this
                // version's data.
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingModule.Properties.Name);
            }
        }

        /// <summary>
        /// Gets Description - 
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ObjectDescriptors.ApplicationBookingModule.Properties.Description);
            }
        }

        /// <summary>
        /// Gets IDProject - 
        /// </summary>
        public ObjectId IDProject
        {
            get
            {
                OnAccess();
                // IDProject is returned as a raw id. History offers no Project navigation, so
                // callers resolve it themselves if they need the project.
                return RawData.GetValue<ObjectId>(ObjectDescriptors.ApplicationBookingModule.Properties.IDProject);
            }
        }
    }

    #endregion
}
