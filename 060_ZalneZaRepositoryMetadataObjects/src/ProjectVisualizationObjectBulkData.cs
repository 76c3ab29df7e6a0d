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
    /// Class used to exchange Project visualization object data
    /// ProjectVisualizationObjectBulkData(int, Func<ObjectId>) constructor
    /// </summary>
    public sealed class ProjectVisualizationObjectBulkData : BulkDataBase
    {
        /// <summary>
        /// ProjectVisualizationObjectBulkData(int, Func<ObjectId>) constructor
        /// </summary>
        /// <param name="parentIndex">Index of parent data.</param>
        /// <param name="parentGetter">'parentGetter' reference.</param>
        internal ProjectVisualizationObjectBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(9, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Project Id
        /// </summary>
        /// <value>Project identifier</value>
        public ObjectId IDProject
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVisualizationObject.Properties.IDProject.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVisualizationObject.Properties.IDProject.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        /// <value>A label variable content</value>
        public string Name
        {
            get { return (string)Data[ObjectDescriptors.ProjectVisualizationObject.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVisualizationObject.Properties.Name.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Thumbnail
        /// </summary>
        /// <value>A thumbnail</value>
        public byte[] Thumbnail
        {
            // This is a direct byte[] cast, and slot 3 defaults to null, so callers must handle a
            // missing thumbnail.
            get { return (byte[])Data[ObjectDescriptors.ProjectVisualizationObject.Properties.Thumbnail.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVisualizationObject.Properties.Thumbnail.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Manifest XML
        /// </summary>
        /// <value>A manifest XML</value>
        public string XMLManifest
        {
            // A fresh record returns string.Empty from slot 4 rather than null, if that slot is
            // XMLManifest's ordinal.
            get { return (string)Data[ObjectDescriptors.ProjectVisualizationObject.Properties.XMLManifest.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVisualizationObject.Properties.XMLManifest.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Project content identifier from which comes this project visualization object
        /// </summary>
        /// <value>A content identifier</value>
        public ObjectId ProjectContentID
        {
            get { return DataConversion.ToObjectId(Data[ObjectDescriptors.ProjectVisualizationObject.Properties.IDProjectContent.OrdinalIndex]); }
            set { Data[ObjectDescriptors.ProjectVisualizationObject.Properties.IDProjectContent.OrdinalIndex] = value; }
        }

        /// <summary>
        /// State of project content
        /// </summary>
        /// <value>A project state</value>
        public ProjectContentState ProjectContentState
        {
            // The state is boxed as int, and the default 0 at slot 6 makes this unbox valid.
            get { return (ProjectContentState)(int)Data[ObjectDescriptors.ProjectVisualizationObject.Properties.ProjectContentState.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVisualizationObject.Properties.ProjectContentState.OrdinalIndex] = (int)value; }
        }

        /// <summary>
        /// Define if content is protected
        /// </summary>
        /// <value>A bool argument defining if content is protected</value>
        public bool IsProjectContentProtected
        {
            get { return (bool)Data[ObjectDescriptors.ProjectVisualizationObject.Properties.IsProjectContentProtected.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVisualizationObject.Properties.IsProjectContentProtected.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Stream
        /// </summary>
        /// <value>A compressed stream</value>
        public byte[] Stream
        {
            // This has no default for the stream slot, so it returns null until it is set.
            get { return (byte[])Data[ObjectDescriptors.ProjectVisualizationObject.Properties.Stream.OrdinalIndex]; }
            set { Data[ObjectDescriptors.ProjectVisualizationObject.Properties.Stream.OrdinalIndex] = value; }
        }

        /// <summary>
        /// Object descriptor of this data
        /// </summary>
        internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.ProjectVisualizationObject; }
        }

        /// <summary>
        /// Method called by the 'BulkDataBase' constructor to initialize default values
        /// </summary>
        protected override void InitializeDefaultValues()
        {
            // The literal indexes must match the descriptor ordinals within the size of 9. The
            // strings default to empty, while the binary slot is set to null explicitly.
            Data[2] = string.Empty;
            Data[3] = null;
            Data[4] = string.Empty;
            Data[6] = 0;
            Data[7] = false;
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
