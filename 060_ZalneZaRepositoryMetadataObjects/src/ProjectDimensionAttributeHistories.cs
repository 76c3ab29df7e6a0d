using System;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// History of a ProjectDimensionAttribute; each entry is created by the repository factory for
    /// the parent object.
    /// </summary>
    public class ProjectDimensionAttributeHistories : HistoryCollectionBase<ProjectDimensionAttributeHistory>
    {
        /// <summary>
        /// Creates history object for <see cref="ProjectDimensionAttribute"/>.
        /// </summary>
        protected override ProjectDimensionAttributeHistory CreateHistory() 
        {
            // Each history entry is tied to the parent the collection was created for.
            return Repository.Factory.CreateProjectDimensionAttributeHistory(Repository, Parent);
        }
    }

    /// <summary>
    /// ProjectDimensionAttributeHistory object.
    /// </summary>
    public class ProjectDimensionAttributeHistory : HistoryBase
    {
        /// <summary>
        /// Internal constructor - this is not visible to the developers.
        /// </summary>
        internal ProjectDimensionAttributeHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        
        		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.IDDimension property.
		/// </summary>

        public ObjectId IDDimension
        {
            // Every history getter calls OnAccess before reading, so the entry's data is in place
            // before RawData is read; keep that order in any new getter.
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDimensionAttribute.Properties.IDDimension); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.CubeName property.
		/// </summary>

        public string CubeName
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectDimensionAttribute.Properties.CubeName); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.DimensionName property.
		/// </summary>

        public string DimensionName
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectDimensionAttribute.Properties.DimensionName); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.LastAccess property.
		/// </summary>

        public DateTime LastAccess
        {
            get { OnAccess(); return RawData.GetValue<DateTime>(ObjectDescriptors.ProjectDimensionAttribute.Properties.LastAccess); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.DisplayLevel property.
		/// </summary>

        public int DisplayLevel
        {
            get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.ProjectDimensionAttribute.Properties.DisplayLevel); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.IsAttributeCache property.
		/// </summary>

        public bool IsAttributeCache
        {
            get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.ProjectDimensionAttribute.Properties.IsAttributeCache); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.PrimaryAttributeCubeName property.
		/// </summary>

        public string PrimaryAttributeCubeName
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectDimensionAttribute.Properties.PrimaryAttributeCubeName); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.PrimaryAttributeFieldName property.
		/// </summary>

        public string PrimaryAttributeFieldName
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectDimensionAttribute.Properties.PrimaryAttributeFieldName); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.SecondaryAttributeCubeName property.
		/// </summary>

        public string SecondaryAttributeCubeName
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectDimensionAttribute.Properties.SecondaryAttributeCubeName); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.SecondaryAttributeFieldName property.
		/// </summary>

        public string SecondaryAttributeFieldName
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectDimensionAttribute.Properties.SecondaryAttributeFieldName); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.IDProjectCacheType property.
		/// </summary>

        public ObjectId IDProjectCacheType
        {
            // History exposes the raw cache type id only, with no enum conversion or object lookup
            // as the live object has.
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDimensionAttribute.Properties.IDProjectCacheType); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.RefreshDefinition property.
		/// </summary>

        public string RefreshDefinition
        {
            get { OnAccess(); return RawData.GetValue<string>(ObjectDescriptors.ProjectDimensionAttribute.Properties.RefreshDefinition); }
        }
		/// <summary>
		/// Getter of the history member for the ProjectDimensionAttribute.IDProjectAlias property.
		/// </summary>

        public ObjectId IDProjectAlias
        {
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectDimensionAttribute.Properties.IDProjectAlias); }
        }

    }


}
