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
    /// Represents a model histories
    /// </summary>
    public partial class ModelHistory : HistoryBase
    {
        #region Internal Attributes
        
        /// <summary>
        /// PropertyDescriptor for IDProject.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDProjectProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "IDProject", 1, false, 0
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
        /// PropertyDescriptor for IDDefaultTarget.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor IDDefaultTargetProperty = new ZalneZa.Repository.Common.PropertyDescriptor
        (
            "IDDefaultTarget", 4, true, 0
        );


        #endregion
        #region Cascaded properties

        /// <summary>
        /// Gets IDProject.
        /// Id of the project 
        /// </summary>
        public ZalneZa.Common.ObjectId IDProject
        {
            // All getters call OnAccess before reading RawData; this history exposes values only
            // and has no setters.
            get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(IDProjectProperty); }
        }
        
        /// <summary>
        /// Gets Name.
        /// Name of the model
        /// </summary>
        public string Name
        {
            get { OnAccess(); return RawData.GetValue<string>(NameProperty); }
        }
        
        /// <summary>
        /// Gets Description.
        /// Description of the model
        /// </summary>
        public string Description
        {
            // Description is nullable according to its descriptor, and its maximum length is 200.
            get { OnAccess(); return RawData.GetValue<string>(DescriptionProperty); }
        }
        
        /// <summary>
        /// Gets IDDefaultTarget.
        /// Reference to the target object which will be used if there is no target reference on an object
        /// </summary>
        public ZalneZa.Common.ObjectId IDDefaultTarget
        {
            // The descriptor marks IDDefaultTarget as nullable, so this id may be null when no
            // default target is set.
            get { OnAccess(); return RawData.GetValue<ZalneZa.Common.ObjectId>(IDDefaultTargetProperty); }
        }
        #endregion
        #region Construction/Cleanup
        
        /// <summary>
        /// Internal constructor that allow to instantiate an instance of ModelHistory
        /// </summary>
        /// <param name="parent">
        /// Parent metadata data object. This parameter must not be null.
        /// </param>
        internal ModelHistory(DataObjectBase parent) : 
                base(parent)
        {
        }
        #endregion        
    }
}
