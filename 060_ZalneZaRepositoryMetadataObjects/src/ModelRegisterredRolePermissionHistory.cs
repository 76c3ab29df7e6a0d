using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using Container = System.ComponentModel.Container;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <para>A ModelRegisterredRolePermissionHistory object.</para>
	/// </summary>
    /// <remarks>
    /// <note type="caution">The values contained in this object are read-only.
    /// These values represent prior state of the object and are not meant to
    /// be updated.</note>
    /// </remarks>
	public class ModelRegisterredRolePermissionHistory : HistoryBase
	{
        #region Properties
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDRolePerm property of ModelRegisterredRolePermissionHistory.</para>
        /// </summary>
        private static readonly PropertyDescriptor IDRolePermProperty = 
            new PropertyDescriptor("IDRolePerm", 1, false, 0);
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDRegisterredApplication property of ModelRegisterredRolePermissionHistory.</para>
        /// </summary>
        private static readonly PropertyDescriptor IDRegisterredApplicationProperty = 
            new PropertyDescriptor("IDRegisterredApplication", 2, false, 0);
		#endregion

        #region Basic members

        /// <summary>
        /// Internal so that entries are created only by the factory, always with their owning
        /// object.
        /// </summary>
        internal ModelRegisterredRolePermissionHistory(DataObjectBase parent) : base(parent)
        {
        }
        #endregion

		#region Properties
        /// <summary>
        /// <para>Gets the value of the IDRolePerm property of the object.</para>
        /// <para>IDRolePerm is mapped to IDRolePerm.</para>
        /// </summary>
        /// <value>The value of the content's IDRolePerm property</value>
        public ObjectId IDRolePerm
        {
            get
            {
                // OnAccess runs before the raw value is read. Indexes 1 and 2 match the live
                // object's descriptors.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDRolePermProperty);
            }
        }
        /// <summary>
        /// <para>Gets the value of the IDRegisterredApplication property of the object.</para>
        /// <para>IDRegisterredApplication is mapped to IDRegisterredApplication.</para>
        /// </summary>
        /// <value>The value of the content's IDRegisterredApplication property</value>
        public ObjectId IDRegisterredApplication
        {
            get
            {
                // As for IDRolePerm, OnAccess must run before the raw value is read.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDRegisterredApplicationProperty);
            }
        }
		#endregion
    }
}
