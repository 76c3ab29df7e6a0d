/*
 * Exposes one read-only audit record of a model user permission. Each getter calls OnAccess and
 * then reads one raw value by descriptor. The three descriptors repeat the names and indexes
 * declared on ModelUserPermission, so a history row is read from the same slots as the live
 * object.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{		
    /// <summary>
    /// ModelUserPermissionHistory class
    /// </summary>
    public class ModelUserPermissionHistory : HistoryBase
    {
	    /// <summary>
	    /// These are private copies of the live object's descriptors. Changing an index here
	    /// without changing it on ModelUserPermission would make a getter read the wrong slot.
	    /// </summary>
	    private static readonly PropertyDescriptor IDPermissionProperty  = new PropertyDescriptor("IDPermission", 1, false, 0);
        private static readonly PropertyDescriptor IDAuthorizationObjectProperty  = new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);
        private static readonly PropertyDescriptor IDProjectOrModelProperty  = new PropertyDescriptor("IDProjectOrModel", 3, false, 0);
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        internal ModelUserPermissionHistory(DataObjectBase parent) : base(parent)
        {
        }
					
		/// <summary>
        /// Gets IDPermission value
        /// </summary>
        public ObjectId IDPermission
        {
            get
            {
                // OnAccess runs before the read in every getter, so whatever it prepares is in
                // place when RawData is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDPermissionProperty);
            }		
        }	
	
		/// <summary>
        /// Gets IDAuthorizationObject value
        /// </summary>
        public ObjectId IDAuthorizationObject
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDAuthorizationObjectProperty);
            }		
        }	
	
		/// <summary>
        /// Gets IDProjectOrModel value
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectOrModelProperty);
            }		
        }			
    }
}
