using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents values of all attributes (scalar properties) for Project Language Setting object for bulk loading.
    /// </summary>
    public sealed class ProjectLanguageSettingBulkData : BulkDataBase
    {
        #region Private Methods

        /// <summary>
        /// Width 4 covers the id, IDProject, Enabled and IsDefault; Enabled and IsDefault sit at
        /// ordinals 2 and 3 as defaulted below.
        /// </summary>
        internal ProjectLanguageSettingBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(4, parentIndex, parentGetter)
        {}

        #endregion


        #region Child Properties

        #region IDProject

        /// <summary>
        /// Provides access to value of property IDProject in Project Language Setting object for bulk loading.
        /// </summary>
        public ObjectId IDProject
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectLanguageSetting.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectLanguageSetting.Properties.IDProject.OrdinalIndex] = value; }
        }
        
        #endregion IDProject


        #region Enabled

        /// <summary>
        /// Gets and sets value of property Enabled in Project Language Setting object.
        /// </summary>
        public bool Enabled
        {
            get { return (bool) Data[ObjectDescriptors.ProjectLanguageSetting.Properties.Enabled.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectLanguageSetting.Properties.Enabled.OrdinalIndex] = value; }
        }
        
        #endregion Enabled


        #region IsDefault

        /// <summary>
        /// Gets and sets value of property IsDefault in Project Language Setting object.
        /// </summary>
        public bool IsDefault
        {
            get { return (bool) Data[ObjectDescriptors.ProjectLanguageSetting.Properties.IsDefault.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectLanguageSetting.Properties.IsDefault.OrdinalIndex] = value; }
        }
        
        #endregion IsDefault

        #endregion Child Properties
        
        
        #region Framework Integration

        /// <exclude/>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectLanguageSetting; }
        }

        /// <exclude/>
        protected override void InitializeDefaultValues()
        {
            // Mirrors ProjectLanguageSetting.InitializeDefaultValues, so bulk-created settings
            // also start disabled and not default.
            Data[2] = false;
            Data[3] = false;
        }

        /// <exclude/>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {}
        
        #endregion Framework Integration
    }
}
