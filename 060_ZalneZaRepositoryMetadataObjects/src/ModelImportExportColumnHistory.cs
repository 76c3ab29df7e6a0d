#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414

using System;
using System.Runtime.CompilerServices;
using ZalneZa.Common.Validation;

using ZalneZa.Log;
using ZalneZa.Common.Database;
using ZalneZa.Common.Content;
using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Resources;



namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Specific History object for the MODEL import export columns
    /// </summary>
    public partial class ModelImportExportColumnHistory : HistoryBase
    {
        #region Internal Attributes
        
        /// <summary>
        /// PropertyDescriptor for IDModelImportExport.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelImportExportProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "IDModelImportExport", 1, false, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for Name.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Name", 2, false, 50
        );
        
        /// <summary>
        /// PropertyDescriptor for Description.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Description", 3, true, 200
        );
        
        /// <summary>
        /// PropertyDescriptor for Starting.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor StartingProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Starting", 4, true, 0
        );
        
        /// <summary>
        /// PropertyDescriptor for Width.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor WidthProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Width", 5, true, 0
        );


        #endregion
        #region Cascaded properties

        /// <summary>
        /// Gets IDModelImportExport.
        /// Id of the parent source.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelImportExport
        {
            // Like the live column, this history has a nullable Starting and Width, but it offers
            // no setters.
            get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelImportExportProperty); }
        }
        
        /// <summary>
        /// Gets Name.
        /// Name of the column.
        /// </summary>
        public string Name
        {
            get { OnAccess(); return RawData.GetValue<string>(NameProperty); }
        }
        
        /// <summary>
        /// Gets Description.
        /// Description of the source column.
        /// </summary>
        public string Description
        {
            get { OnAccess(); return RawData.GetValue<string>(DescriptionProperty); }
        }
        
        /// <summary>
        /// Gets Starting.
        /// Starting position of the first character (starting with 1) for the selected column
        /// </summary>
        public System.Nullable<int> Starting
        {
            // Starting counts from 1, so a value of 1 means the column begins at the first
            // character of the record.
            get { OnAccess(); return RawData.GetValue<System.Nullable<int>>(StartingProperty); }
        }
        
        /// <summary>
        /// Gets Width.
        /// Length of the column in Characters (not necessarily equal to database length)
        /// </summary>
        public System.Nullable<int> Width
        {
            // Width is in characters and may differ from the database column length.
            get { OnAccess(); return RawData.GetValue<System.Nullable<int>>(WidthProperty); }
        }
        #endregion
        #region Construction/Cleanup
        
        /// <summary>
        /// Internal constructor 
        /// </summary>
        /// <param name="parent">
        /// Parent data object. Must not be null.
        /// </param>
        internal ModelImportExportColumnHistory(DataObjectBase parent) : 
                base(parent)
        {
        }
        #endregion        
    }
}
