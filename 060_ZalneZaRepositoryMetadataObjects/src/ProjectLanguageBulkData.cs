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
    /// Represents values of all attributes (scalar properties) for Project Language object for bulk loading.
    /// </summary>
    public sealed class ProjectLanguageBulkData : BulkDataBase
    {
        #region Private Methods

        /// <summary>
        /// The row width of 10 must exceed the highest ordinal index used below, including index 9
        /// that is defaulted here.
        /// </summary>
        internal ProjectLanguageBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(10, parentIndex, parentGetter)
        {}

        #endregion


        #region Child Properties

        #region Name

        /// <summary>
        /// Gets and sets value of property Name in Project Language object.
        /// </summary>
        public string Name
        {
            get { return (string) Data[ObjectDescriptors.ProjectLanguage.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.Name.OrdinalIndex] = value; }
        }
        
        #endregion Name


        #region Description

        /// <summary>
        /// Gets and sets value of property Description in Project Language object.
        /// </summary>
        public string Description
        {
            get { return (string) Data[ObjectDescriptors.ProjectLanguage.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.Description.OrdinalIndex] = value; }
        }
        
        #endregion Description


        #region IDProject

        /// <summary>
        /// Provides access to value of property IDProject in Project Language object for bulk loading.
        /// </summary>
        public ObjectId IDProject
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectLanguage.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.IDProject.OrdinalIndex] = value; }
        }
        
        #endregion IDProject


        #region Culture

        /// <summary>
        /// Gets and sets value of property Culture in Project Language object.
        /// </summary>
        public string Culture
        {
            get { return (string) Data[ObjectDescriptors.ProjectLanguage.Properties.Culture.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.Culture.OrdinalIndex] = value; }
        }
        
        #endregion Culture


        #region Value

        /// <summary>
        /// Gets and sets value of property Value in Project Language object.
        /// </summary>
        public string Value
        {
            get { return (string) Data[ObjectDescriptors.ProjectLanguage.Properties.Value.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.Value.OrdinalIndex] = value; }
        }
        
        #endregion Value


        #region ProjectLanguageSettingID

        /// <summary>
        /// Provides access to value of property ProjectLanguageSettingID in Project Language object for bulk loading.
        /// </summary>
        public ObjectId ProjectLanguageSettingID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectLanguage.Properties.IDProjectLanguageSetting.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.IDProjectLanguageSetting.OrdinalIndex] = value; }
        }
        
        #endregion ProjectLanguageSettingID


        #region ProjectContentState

        /// <summary>
        /// Gets and sets value of property ProjectContentState in Project Language object.
        /// </summary>
        public ProjectContentState ProjectContentState
        {
            // Stored as an int and unboxed as int before the enum cast, so the slot must hold an
            // int, never the enum value boxed directly.
            get { return (ProjectContentState) (int) Data[ObjectDescriptors.ProjectLanguage.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.ProjectContentState.OrdinalIndex] = (int) value; }
        }
        
        #endregion ProjectContentState


        #region ProjectContentID

        /// <summary>
        /// Provides access to value of property ProjectContentID in Project Language object for bulk loading.
        /// </summary>
        public ObjectId ProjectContentID
        {
            // Converted through DataConversion so an unset foreign key reads back without an
            // invalid cast.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectLanguage.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.IDProjectContent.OrdinalIndex] = value; }
        }
        
        #endregion ProjectContentID


        #region IsProjectContentProtected

        /// <summary>
        /// Gets and sets value of property IsProjectContentProtected in Project Language object.
        /// </summary>
        public bool IsProjectContentProtected
        {
            // Defaulted to false, so the unboxing cast holds for rows that never set protection.
            get { return (bool) Data[ObjectDescriptors.ProjectLanguage.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectLanguage.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }
        
        #endregion IsProjectContentProtected

        #endregion Child Properties
        
        
        #region Framework Integration

        /// <exclude/>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectLanguage; }
        }

        /// <exclude/>
        protected override void InitializeDefaultValues()
        {
            // Indexes 1 and 4 default to empty strings, 7 to 0 and 9 to false; these must match
            // the descriptor ordinals, and 7 is stored as an int to suit the ProjectContentState
            // getter.
            Data[1] = string.Empty;
            Data[4] = string.Empty;
            Data[7] = 0;
            Data[9] = false;
        }

        /// <exclude/>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {}
        
        #endregion Framework Integration
    }
}
