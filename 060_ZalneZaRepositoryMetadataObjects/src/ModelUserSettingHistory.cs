/*
 * Exposes one read-only audit record of a model user setting through seven getters, each calling
 * OnAccess before it reads one RawData slot by descriptor. The descriptors repeat the names,
 * indexes and flag values of those on ModelUserSetting, so a history row lines up with the live
 * object's data. Unlike the live object, the record returns the stored types: ids stay ObjectId
 * instead of being resolved to objects, and the content state stays an int.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{		
    /// <summary>
    /// ModelUserSettingHistory class
    /// </summary>
    public class ModelUserSettingHistory : HistoryBase
    {
		/// <summary>
		/// Indexes 1 to 7 follow the order of ModelUserSetting's AllDescriptors. Keep both lists in
		/// step when adding or reordering fields.
		/// </summary>
		private static readonly PropertyDescriptor IDProjectOrModelProperty  = new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
        /// <summary>
        /// The third argument is true here and for Value and IDProjectContent, as on
        /// ModelUserSetting. There, the AuthorizationObject and ProjectContent setters turn a null
        /// object into a null id.
        /// </summary>
        private static readonly PropertyDescriptor IDAuthorizationObjectProperty  = new PropertyDescriptor("IDAuthorizationObject", 2, true, 0);
        private static readonly PropertyDescriptor IDSettingProperty  = new PropertyDescriptor("IDSetting", 3, false, 0);
        private static readonly PropertyDescriptor ValueProperty  = new PropertyDescriptor("Value", 4, true, 2000);
        private static readonly PropertyDescriptor IDProjectContentProperty  = new PropertyDescriptor("IDProjectContent", 5, true, 0);
        private static readonly PropertyDescriptor ProjectContentStateProperty  = new PropertyDescriptor("ProjectContentState", 6, false, 0);
        private static readonly PropertyDescriptor IsProjectContentProtectedProperty  = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="parent">Parent object</param>
        internal ModelUserSettingHistory(DataObjectBase parent) : base(parent)
        {
        }
					
		/// <summary>
        /// Gets IDProjectOrModel value
        /// </summary>
        public ObjectId IDProjectOrModel
        {
            get
            {
                // OnAccess is called first in every getter, so no read skips it.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectOrModelProperty);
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
        /// Gets IDSetting value
        /// </summary>
        public ObjectId IDSetting
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDSettingProperty);
            }		
        }	
	
		/// <summary>
        /// Gets Value value
        /// </summary>
        public string Value
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(ValueProperty);
            }		
        }	
	
		/// <summary>
        /// Gets IDProjectContent value
        /// </summary>
        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectContentProperty);
            }		
        }	
	
		/// <summary>
        /// Gets ProjectContentState value
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                // The value is returned as the stored int. Callers who want the
                // ProjectContentState enum must cast it, as ModelUserSetting does.
                return RawData.GetValue<int>(ProjectContentStateProperty);
            }		
        }	
	
		/// <summary>
        /// Gets IsProjectContentProtected value
        /// </summary>
        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
            }		
        }			
    }
}
