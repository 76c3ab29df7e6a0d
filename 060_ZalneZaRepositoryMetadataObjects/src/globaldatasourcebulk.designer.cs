namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Contracts.DataContracts;
    using System;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    public sealed class GlobalDataSourceBulk : BulkCollection
    {
        internal GlobalDataSourceBulk(int parentIndex, Func<ObjectId> parentGetter)
            : base(parentIndex, parentGetter)
        {
        }

        public GlobalDataSourceBulkData AddData()
        {
            var bulkData = new GlobalDataSourceBulkData(this.ParentIndex, this.ParentGetter);
            this.Append(bulkData);

            return bulkData;
        }
    }

    public sealed class GlobalDataSourceBulkData : BulkDataBase
    {
        internal GlobalDataSourceBulkData(int parentIndex, Func<ObjectId> parentGetter)
            : base(5, parentIndex, parentGetter)
        {
        }

        /// <summary>
        /// Gets and sets the Name of a new global data source.
        /// </summary>
        public string Name
        {
            get
            {
                return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.Name.OrdinalIndex];
            }

            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.Name.OrdinalIndex] = value;
            }
        }
        /// <summary>
        /// Gets and sets the Description of a new global data source.
        /// </summary>
        public string Description
        {
            get
            {
                return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.Description.OrdinalIndex];
            }

            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.Description.OrdinalIndex] = value;
            }
        }
        /// <summary>
        /// Gets and sets the SourceType of a new global data source.
        /// </summary>
        public string SourceType
        {
            get
            {
                return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.SourceType.OrdinalIndex];
            }

            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.SourceType.OrdinalIndex] = value;
            }
        }
        /// <summary>
        /// Gets and sets the ConnectionString of a new global data source.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return (string)this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.ConnectionString.OrdinalIndex];
            }

            set
            {
                this.Data[ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.ConnectionString.OrdinalIndex] = value;
            }
        }

        internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor ObjectType
        {
            get { return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.GlobalDataSource; }
        }

        protected override void InitializeDefaultValues()
        {
#pragma warning disable 0618
            this.Data[1] = string.Empty;
            this.Data[3] = string.Empty;
#pragma warning restore 0618
        }

        protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
        }
    }

}
