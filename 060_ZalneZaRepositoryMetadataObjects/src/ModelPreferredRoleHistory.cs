using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using Container = System.ComponentModel.Container;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <para>A ModelPreferredRoleHistory object.</para>
	/// </summary>
    /// <remarks>
    /// <note type="caution">The values contained in this object are read-only.
    /// These values represent prior state of the object and are not meant to
    /// be updated.</note>
    /// </remarks>
	public class ModelPreferredRoleHistory : HistoryBase
	{
        #region Properties
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDProjectOrModel property of ModelPreferredRoleHistory.</para>
        /// </summary>
        private static readonly PropertyDescriptor IDProjectOrModelProperty = 
            new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDAuthorizationObject property of ModelPreferredRoleHistory.</para>
        /// </summary>
        private static readonly PropertyDescriptor IDAuthorizationObjectProperty = 
            new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDRole property of ModelPreferredRoleHistory.</para>
        /// </summary>
        private static readonly PropertyDescriptor IDRoleProperty = 
            new PropertyDescriptor("IDRole", 3, false, 0);
		#endregion

        #region Basic members

        /// <summary>
        /// Internal so that history entries are made only through the repository factory, always
        /// with the owning data object.
        /// </summary>
        internal ModelPreferredRoleHistory(DataObjectBase parent) : base(parent)
        {
        }
        #endregion

		#region Properties
        /// <summary>
        /// <para>Gets the value of the IDProjectOrModel property of the object.</para>
        /// <para>IDProjectOrModel is mapped to IDProjectOrModel.</para>
        /// </summary>
        /// <value>The value of the content's IDProjectOrModel property</value>
        public ObjectId IDProjectOrModel
        {
            get
            {
                // OnAccess runs before every read so the history data can be prepared first;
                // reading RawData directly would skip that step.
                OnAccess();
                // Indexes 1 to 3 match the descriptors in ModelPreferredRole, so history rows
                // share the live object's column layout.
                return RawData.GetValue<ObjectId>(IDProjectOrModelProperty);
            }
        }
        /// <summary>
        /// <para>Gets the value of the IDAuthorizationObject property of the object.</para>
        /// <para>IDAuthorizationObject is mapped to IDAuthorizationObject.</para>
        /// </summary>
        /// <value>The value of the content's IDAuthorizationObject property</value>
        public ObjectId IDAuthorizationObject
        {
            get
            {
                // As for IDProjectOrModel, OnAccess must run before the raw value is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDAuthorizationObjectProperty);
            }
        }
        /// <summary>
        /// <para>Gets the value of the IDRole property of the object.</para>
        /// <para>IDRole is mapped to IDRole.</para>
        /// </summary>
        /// <value>The value of the content's IDRole property</value>
        public ObjectId IDRole
        {
            get
            {
                // As for IDProjectOrModel, OnAccess must run before the raw value is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDRoleProperty);
            }
        }
		#endregion
    }
}
