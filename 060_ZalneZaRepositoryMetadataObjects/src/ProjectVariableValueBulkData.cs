using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Class used to exchange Project variable value data
    /// ProjectVariableValueBulkData(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectVariableValueBulkData : BulkDataBase
    {
        /// <summary>
        /// ProjectVariableValueBulkData(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectVariableValueBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(4, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// User authorization object id
        /// </summary>
        /// <value>User identifier</value>
        public ObjectId AuthorizationObjectID
        {
            // The getter reads the descriptor's IDUser column, although the property is named
            // AuthorizationObjectID.
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVariableValue.Properties.IDUser.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVariableValue.Properties.IDUser.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project variable Id
        /// </summary>
        /// <value>Project variable identifier</value>
        public ObjectId ProjectVariableID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVariableValue.Properties.IDProjectVariable.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVariableValue.Properties.IDProjectVariable.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Variable value
        /// </summary>
        /// <value>A variable content</value>
        public String Content
        {
            // This has no default and returns null until it is set.
            get { return (String)Data[ObjectDescriptors.ProjectVariableValue.Properties.Content.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVariableValue.Properties.Content.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Object descriptor of this data
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            // The descriptor fixes the ordinals read above within the array of size 4.
            get { return ObjectDescriptors.ProjectVariableValue; }
        }

        /// <summary>
        /// Method called by the 'BulkDataBase' constructor to initialize default values
        /// </summary>
        protected override void InitializeDefaultValues()
        {
        }

        /// <summary>
        /// Method used to prepare data children execution in clean bulk
        /// </summary>
        /// <param name="dataList">The list of data in which child data will be added</param>
        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }
}
