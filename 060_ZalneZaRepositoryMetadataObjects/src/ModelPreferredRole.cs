using System;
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
    /// <para>A ModelPreferredRole object.</para>
    /// </summary>
    /// <remarks></remarks>
    public class ModelPreferredRole : DataObjectBase
    {
        #region Properties
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDProjectOrModel property of ModelPreferredRole.</para>
        /// </summary>
        public static readonly PropertyDescriptor IDProjectOrModelProperty = 
            new PropertyDescriptor("IDProjectOrModel", 1, false, 0);
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDAuthorizationObject property of ModelPreferredRole.</para>
        /// </summary>
        public static readonly PropertyDescriptor IDAuthorizationObjectProperty = 
            new PropertyDescriptor("IDAuthorizationObject", 2, false, 0);
        /// <summary>
        /// <para>A PropertyDescriptor to get the IDRole property of ModelPreferredRole.</para>
        /// </summary>
        public static readonly PropertyDescriptor IDRoleProperty = 
            new PropertyDescriptor("IDRole", 3, false, 0);
        /// <summary>
        /// <para>An ObjectDescriptor describing ModelPreferredRole.</para>
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = 
            new ObjectDescriptor(
                "ModelPreferredRole", "PreferredModelRoleAuthorizationObject", 
                IDProjectOrModelProperty, null);
		#endregion
        
        /// <summary>
        /// <para>An array of PropertyDescriptors of all ModelPreferredRole properties.</para>
        /// </summary>
        /// <seealso cref="PropertyDescriptor" />
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[]
        { 
            IDProjectOrModelProperty, IDAuthorizationObjectProperty, IDRoleProperty
        };
        #region Basic members

        /// <summary>
        /// <para>Initializes a new instance of <see cref="ModelPreferredRole" />.</para>
        /// <para>Use this constructor to create new objects.</para>
        /// </summary>
        /// <seealso cref="ModelPreferredRoles.Add()" />
        /// <seealso cref="ModelPreferredRoles.Add(ObjectId)" />
        protected internal ModelPreferredRole()
        {
        }

        /// <summary>
        /// Both descriptor getters return shared static instances, so every ModelPreferredRole
        /// reports the same type and property layout.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }
        /// <summary>
        /// Starting size of the raw data list for one row; the object has three described
        /// properties plus its own identifier.
        /// </summary>
        internal override int InitialCapacity { get { return 4; } }

        /// <summary>
        /// Cleanup only invalidates the raw row data, because this object owns no child collections
        /// to release.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Nothing to invalidate here, since ModelPreferredRole holds no child collections.
        /// </summary>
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
        /// Returns false because no child object type can be attached to a ModelPreferredRole.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// The object is written only when it is valid and either checked out or new. Otherwise
        /// nothing is saved and the call still reports success.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid && (IsCheckedout || IsNew))
            {
                // A failed update stops the call with false. When throwException is set, any
                // exception comes from Update rather than from this method.
                if (!Update(throwException))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A null parent matches any object. Otherwise the parent's Id must equal IDProjectOrModel
        /// as read for the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
                return true;

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // IDProjectOrModel is the parent key given in ObjectType, so a change to it is passed
            // on as the new parent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectOrModelProperty));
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
        public ModelPreferredRoleHistories History
        {
            // Each read builds a new history collection through the factory, so callers should
            // keep the result instead of reading the property repeatedly.
            get { return Repository.Factory.CreateModelPreferredRoleHistories(Repository, this); }
        }
        #endregion

		#region Properties
        /// <summary>
        /// Property routed to IDProjectOrModel property in basic <see cref="ZalneZa.Metadata.Model" /> object.
        /// For more information on IDProjectOrModel property, read <see cref="ZalneZa.Repository.Metadata.Objects.Model.IDProjectOrModelProperty" />.
        /// </summary>
        
        /// <value>The ID of the ID Project Or Model property.</value>
		/// <remarks>Read and write propertie.</remarks>
        public ObjectId ModelID { 
			// The setter is internal, so public code changes the parent only through the Model
			// property, which also runs the parent change handling.
			get { return GetValue<ObjectId>(IDProjectOrModelProperty); }             
            internal set { SetValue<ObjectId>(IDProjectOrModelProperty, value); }
        }

        /// <summary>
        /// <para>Gets the object referenced through the IDProjectOrModel parent relationship.</para>
        /// <para>IDProjectOrModel is mapped to IDProjectOrModel.</para>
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
        public Model Model
        {
			get 
			{ 
				// An unset parent key throws instead of returning null, so callers can rely on a
				// non-null result whenever no exception is raised.
				ObjectId modelId = GetValue<ObjectId>(IDProjectOrModelProperty);
				if (ObjectId.IsNullOrEmpty(modelId))
                {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "Model");
                }
				// Resolved from the cache when the object is visible there, otherwise by a
				// repository select.
				return Models.GetOrSelect(Repository, modelId);
			} 
            set 
            { 
				// Validation runs before value.Id is read, so an invalid value is rejected before
				// the key is written.
				ValidateObjectPropertyValue(IDProjectOrModelProperty, value, "Model");
                SetValue<ObjectId>(IDProjectOrModelProperty, value.Id);
                // Only this relationship triggers parent change handling, because IDProjectOrModel
                // is the parent key. The other two setters store only the ID.
                OnObjectParentChanged(CurrentUser);
            }
        }
        /// <summary>
        /// Property routed to IDAuthorizationObject property in basic <see cref="ZalneZa.Metadata.Model" /> object.
        /// For more information on IDAuthorizationObject property, read <see cref="ZalneZa.Repository.Metadata.Objects.Model.IDAuthorizationObjectProperty" />.
        /// </summary>
        
        /// <value>The ID of the ID Authorization Object property.</value>
		/// <remarks>Read and write propertie.</remarks>
        public ObjectId AuthorizationObjectID { 
			get { return GetValue<ObjectId>(IDAuthorizationObjectProperty); }             
            internal set { SetValue<ObjectId>(IDAuthorizationObjectProperty, value); }
        }

        /// <summary>
        /// <para>Gets the object referenced through the IDAuthorizationObject parent relationship.</para>
        /// <para>IDAuthorizationObject is mapped to IDAuthorizationObject.</para>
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
        public AuthorizationObject AuthorizationObject
        {
			get 
			{ 
				// The same empty-key rule as Model applies: an unset authorization object ID
				// throws EmptyMemberPropertyException.
				ObjectId authorizationObjectId = GetValue<ObjectId>(IDAuthorizationObjectProperty);
				if (ObjectId.IsNullOrEmpty(authorizationObjectId))
                {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");
                }
				return AuthorizationObjects.GetOrSelect(Repository, authorizationObjectId);
			} 
            set 
            { 
				// This only stores the reference ID. The parent does not change, so
				// OnObjectParentChanged is not called.
				ValidateObjectPropertyValue(IDAuthorizationObjectProperty, value, "AuthorizationObject");
                SetValue<ObjectId>(IDAuthorizationObjectProperty, value.Id);
            }
        }
        /// <summary>
        /// Property routed to IDRole property in basic <see cref="ZalneZa.Metadata.Model" /> object.
        /// For more information on IDRole property, read <see cref="ZalneZa.Repository.Metadata.Objects.Model.IDRoleProperty" />.
        /// </summary>
        
        /// <value>The ID of the ID Role property.</value>
		/// <remarks>Read and write propertie.</remarks>
        public ObjectId ModelRoleID { 
			get { return GetValue<ObjectId>(IDRoleProperty); }             
            internal set { SetValue<ObjectId>(IDRoleProperty, value); }
        }

        /// <summary>
        /// <para>Gets the object referenced through the IDRole parent relationship.</para>
        /// <para>IDRole is mapped to IDRole.</para>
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
        public ModelRole ModelRole
        {
			get 
			{ 
				// An unset role ID throws instead of yielding null.
				ObjectId modelRoleId = GetValue<ObjectId>(IDRoleProperty);
				if (ObjectId.IsNullOrEmpty(modelRoleId))
                {
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelRole");
                }
				return ModelRoles.GetOrSelect(Repository, modelRoleId);
			} 
            set 
            { 
				// This only stores the reference ID and does not change the parent.
				ValidateObjectPropertyValue(IDRoleProperty, value, "ModelRole");
                SetValue<ObjectId>(IDRoleProperty, value.Id);
            }
        }
        /// <summary>
        /// No defaults are supplied, so all three IDs stay unset until the caller assigns them.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
        }
        #endregion
    }
}
