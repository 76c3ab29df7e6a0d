#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 414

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
    ///  Specific history object for the model import export
    /// </summary>
    public partial class ModelImportExportHistory : HistoryBase
    {
        #region Internal Attributes
        
        /// <summary>
        /// PropertyDescriptor for Name.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Name", 1, false, 50
        );
        
        /// <summary>
        /// PropertyDescriptor for Description.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "Description", 2, true, 200
        );
        
        /// <summary>
        /// PropertyDescriptor for IDModelTable.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelTableProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "IDModelTable", 3, false, 0
        );


        #endregion
        #region Cascaded properties

        /// <summary>
        /// Gets Name.
        /// Name of the source.
        /// </summary>
        public string Name
        {
            // Name is read after OnAccess; its descriptor gives it a maximum length of 50 and does
            // not allow null.
            get { OnAccess(); return RawData.GetValue<string>(NameProperty); }
        }
        
        /// <summary>
        /// Gets Description.
        /// Description of the source
        /// </summary>
        public string Description
        {
            get { OnAccess(); return RawData.GetValue<string>(DescriptionProperty); }
        }
        
        /// <summary>
        /// Gets IDModelTable.
        /// Id of the Table
        /// </summary>
        public ZalneZa.Common.ObjectId IDModelTable
        {
            // IDModelTable holds the owning table's id as it was stored in this history entry.
            get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(IDModelTableProperty); }
        }
        #endregion
        #region Construction/Cleanup
        
        /// <summary>
        /// Internal constructor 
        /// </summary>
        /// <param name="parent">
        /// Parent data object. Must not be null.
        /// </param>
        internal ModelImportExportHistory(DataObjectBase parent) : 
                base(parent)
        {
        }
        #endregion        
    }
}
