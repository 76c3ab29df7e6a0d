using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class that represents the collection of the ReportingPOV history instances.
    /// In this context, 'history' means previous versions of a object instance.
    /// </summary>
    public class ReportingPOVHistories : HistoryCollectionBase<ReportingPOVHistory>
    {
        #region Protected Methods
        /// <summary>
        /// Each history entry is created by the factory for the parent point of view.
        /// </summary>
        protected override ReportingPOVHistory CreateHistory()
        {
            return Repository.Factory.CreateReportingPOVHistory(Repository, Parent);
        }
        #endregion Protected Methods
    }
    
    /// <summary>
    /// Class that represents the previous version of a repository ReportingPOV instance.
    /// In this context, 'history' means previous versions of a object instance.
    /// </summary>
    public class ReportingPOVHistory : HistoryBase
    {
        #region Internal Constructors
        /// <summary>
        /// Created by the factory, tied to the point of view whose earlier versions it reads.
        /// </summary>
        internal ReportingPOVHistory(DataObjectBase parent) : base(parent) { }
        #endregion Internal Constructors

        #region Public Properties
        /// <summary>
        /// Gets the IDProjectSharedString property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public ObjectId IDProjectSharedString
        {
            // Each getter calls OnAccess before reading the stored value of that version.
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOV.Properties.IDProjectSharedString); }
        }


        /// <summary>
        /// Gets the Name property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public string Name
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ReportingPOV.Properties.Name); }
        }

        /// <summary>
        /// Gets the Description property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public string Description
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ReportingPOV.Properties.Description); }
        }


        /// <summary>
        /// Gets the IDReportingFolder property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public ObjectId IDReportingFolder
        {
            // The folder id of that version, which may differ from the current parent.
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ReportingPOV.Properties.IDReportingFolder); }
        }
        

        /// <summary>
        /// Gets the ChildOrder property.
        /// <para />Description: 
        /// <para />Remarks: 
        /// </summary>
        public double ChildOrder
        {
            get { OnAccess(); return RawData.GetValue<double>(ObjectDescriptors.ReportingPOV.Properties.ChildOrder); }
        }
        #endregion Public Properties
    }
}
