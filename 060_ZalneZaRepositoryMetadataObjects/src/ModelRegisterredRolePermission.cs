using System.Collections;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
    /// <para>A ModelRegisterredRolePermission object.</para>
    /// </summary>
    /// <remarks></remarks>
    public class ModelRegisterredRolePermission : DataObjectBase
    {
        #region Properties
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDRolePerm property of ModelRegisterredRolePermission.</para>
        /// </summary>
        public static readonly PropertyDescriptor IDRolePermProperty = 
            new PropertyDescriptor("IDRolePerm", 1, false, 0);
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDRegisterredApplication property of ModelRegisterredRolePermission.</para>
        /// </summary>
        public static readonly PropertyDescriptor IDRegisterredApplicationProperty = 
            new PropertyDescriptor("IDRegisterredApplication", 2, false, 0);
        /// <summary>
        /// <para>An ObjectDescriptor describing ModelRegisterredRolePermission.</para>
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = 
            new ObjectDescriptor(
                "ModelRegisterredRolePermission", "RegisterredModelRolePermission", 
                IDRolePermProperty, null);
		#endregion
        
        /// <summary>
        /// <para>An array of PropertyDescriptors of all ModelRegisterredRolePermission properties.</para>
        /// </summary>
        /// <seealso cref="PropertyDescriptor" />
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
        { 
            IDRolePermProperty, IDRegisterredApplicationProperty
        };
        #region Basic members

        /// <summary>
        /// <para>Initializes a new instance of <see cref="ModelRegisterredRolePermission" />.</para>
        /// <para>Use this constructor to create new objects.</para>
        /// </summary>
        /// <seealso cref="ModelRegisterredRolePermissions.Add()" />
        /// <seealso cref="ModelRegisterredRolePermissions.Add(ObjectId)" />
        protected internal ModelRegisterredRolePermission()
        {
        }

        /// <summary>
        /// The type and property layout are shared static descriptors.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
        /// <summary>
        /// Starting size of the raw data list for one row: two described properties plus the
        /// identifier.
        /// </summary>
        internal override int InitialCapacity { get { return 3; } }

        /// <summary>
        /// Only the raw row data is invalidated, because this object has no child collections.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(
            bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <summary>
        /// Always false, because no child object type can be attached to this object.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// The object is saved only when it is valid and either checked out or new. Otherwise the
        /// call does nothing and returns true.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!Update(throwException))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A null parent always matches. Otherwise the parent's Id must equal IDRolePerm as read
        /// for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDRolePermProperty))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // IDRolePerm is the parent key in ObjectType, so its value becomes the new parent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDRolePermProperty));
        }
        #endregion

        #region History
        /// <summary>
        /// <para>Gets the object containing the archived data history for this object.</para>
        /// </summary>
        /// <value>The object containing the archived data history for this object.</value>
        /// <remarks>
        /// <note><para>The object retrieves a collection of the actual object content prior to any checkout.</para></note>
        /// <para>History data is read-only. Attempting to change any elements of the
        /// history collection will throw an exception.</para>
        /// </remarks>
        public ModelRegisterredRolePermissionHistories History
        {
            // A new history collection is built on every read.
            get { return Repository.Factory.CreateModelRegisterredRolePermissionHistories(Repository, this); }
        }
        #endregion

		#region Properties
        /// <summary>
        /// Property routed to IDRolePerm property in basic <see cref="ZalneZa.Metadata.ModelRolePermission" /> object.
        /// For more information on IDRolePerm property, read <see cref="ZalneZa.Repository.Metadata.Objects.ModelRolePermission.IDRolePermProperty" />.
        /// </summary>
        
        /// <value>The ID of the ID Role Perm property.</value>
		/// <remarks>Read and write propertie.</remarks>
        public ObjectId ModelRolePermissionID { 
			// The setter is internal, so public parent changes go through ModelRolePermission,
			// which also runs the parent change handling.
			get { return GetValue<ObjectId>(IDRolePermProperty); }             
            internal set { SetValue<ObjectId>(IDRolePermProperty, value); }
        }

        /// <summary>
        /// <para>Gets the object referenced through the IDRolePerm parent relationship.</para>
        /// <para>IDRolePerm is mapped to IDRolePerm.</para>
        /// </summary>
        /// <value>The object containing the content for this object.</value>
        /// <remarks>
        /// <note><para>Getting the value of this relationship item will return an object
        /// which contains a partial amount of data. While the collection is loaded
        /// at the same time as this object, not all of its data will be loaded.
        /// The first time you access one of the properties of the object in the
        /// relationship, it will reload the entire collection. You can improve
        /// performance by explicitly calling the Refresh() method of the containing
        /// collection before accessing the object's properties for the first time.</para></note>
        /// </remarks>
        public ModelRolePermission ModelRolePermission
        {
			get 
			{ 
				// An empty role permission ID throws instead of returning null.
				ObjectId modelRolePermissionId = GetValue<ObjectId>(IDRolePermProperty);
				if (ObjectId.IsNullOrEmpty(modelRolePermissionId))
                {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelRolePermission");
                }
				return ModelRolePermissions.GetOrSelect(Repository, modelRolePermissionId);
			} 
            set 
            { 
				// Validation runs before value.Id is read.
				ValidateObjectPropertyValue(IDRolePermProperty, value, "IDRolePerm");
                SetValue<ObjectId>(IDRolePermProperty, value.Id);
                // Only this setter triggers parent change handling, because IDRolePerm is the
                // parent key.
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Property routed to IDRegisterredApplication property in basic <see cref="ZalneZa.Metadata.ModelRolePermission" /> object.
        /// For more information on IDRegisterredApplication property, read <see cref="ZalneZa.Repository.Metadata.Objects.ModelRolePermission.IDRegisterredApplicationProperty" />.
        /// </summary>
        
        /// <value>The ID of the ID Registerred Application property.</value>
		/// <remarks>Read and write propertie.</remarks>
        public ObjectId RegisterredApplicationID { 
			get { return GetValue<ObjectId>(IDRegisterredApplicationProperty); }             
            internal set { SetValue<ObjectId>(IDRegisterredApplicationProperty, value); }
        }

        /// <summary>
        /// <para>Gets the object referenced through the IDRegisterredApplication parent relationship.</para>
        /// <para>IDRegisterredApplication is mapped to IDRegisterredApplication.</para>
        /// </summary>
        /// <value>The object containing the content for this object.</value>
        /// <remarks>
        /// <note><para>Getting the value of this relationship item will return an object
        /// which contains a partial amount of data. While the collection is loaded
        /// at the same time as this object, not all of its data will be loaded.
        /// The first time you access one of the properties of the object in the
        /// relationship, it will reload the entire collection. You can improve
        /// performance by explicitly calling the Refresh() method of the containing
        /// collection before accessing the object's properties for the first time.</para></note>
        /// </remarks>
        public RegisterredApplication RegisterredApplication
        {
			get 
			{ 
				// An empty registered application ID throws EmptyMemberPropertyException.
				ObjectId registerredApplicationId = GetValue<ObjectId>(IDRegisterredApplicationProperty);
				if (ObjectId.IsNullOrEmpty(registerredApplicationId))
                {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "RegisterredApplication");
                }
				return RegisterredApplications.GetOrSelect(Repository, registerredApplicationId);
			} 
            set 
            { 
				// This only stores the ID and does not change the parent.
				ValidateObjectPropertyValue(IDRegisterredApplicationProperty, value, "RegisterredApplication");
                SetValue<ObjectId>(IDRegisterredApplicationProperty, value.Id);
            }
        }
        /// <summary>
        /// No defaults are supplied, so both IDs start unset.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
        #endregion
    }
}
