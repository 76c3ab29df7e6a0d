using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;


namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// One user permission linking a permission, an authorization object and a modeling model; it
    /// has no child collections, so the child hooks below do nothing.
    /// </summary>
    public class ModelingModelUserPermission: DataObjectBase
    {
        /// <summary>
        /// Only internal constructor.
        /// </summary>
        protected internal ModelingModelUserPermission()
        {
        }

        /// <summary>
        /// Gets instance of <see cref="ObjectDescriptor"/> object for this object instance.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 4; }
        }

        /// <summary>
        /// Gets static/class instance of <see cref="ObjectDescriptor"/> object.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ModelingModelUserPermission ObjectType = ObjectDescriptors.ModelingModelUserPermission;

        internal override void Cleanup()
        {
            RawData.Invalidate();
        }


        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {

        }

        protected override void FreeChildUnchangedLazyProperties()
        {

        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            var objectDescriptor = notification.ObjectTypePacket.Unwrap();

        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            var objectType = dataObject.GetObjectType();

            return false;
        }

        /// <summary>
        /// Updates data of this object in the repository. If object is new, the
        /// insert notification will be sent to the repository.
        /// </summary>
        /// <param name="recursive"> If set to <c>true</c> then children of this object are also updated. </param>
        /// <param name="throwException"> True to throw an exception when problem raises.</param>
        /// <param name="immediateCheckin"> True to perform immediate check in.</param>
        /// <returns> <c>false</c> if object failed validation of changes in tracking childrens; otherwise <c>true</c> </returns>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // Invalid objects and objects neither checked out nor new are skipped and still report
            // success.
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as a match.
            if (parentObject == null)
                return true;

            // The parent is the modeling model whose id is stored in IDProjectOrModel.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProjectOrModel));
        }


        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {

        }

        /// <summary>
        /// Gets a collection representing local history of object member's changes.
        /// </summary>
        public ModelingModelUserPermissionHistories History
        {
            // A new history collection is built on every access.
            get { return Repository.Factory.CreateModelingModelUserPermissionHistories(Repository, this); }
        }

        //
        // ATTRIBUTES
        //

        /// <summary>
        /// Gets or sets the value for Permission ID attribute.
        /// </summary>
        ///
        /// <value>
        /// Value of type <see cref="ObjectId"/>.
        /// </value>
        public ObjectId PermissionID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDPermission); }
            internal set { SetValue(ObjectType.Properties.IDPermission, value); }
        }


        /// <summary>
        /// Property that gets the actual object that contains this object's
        /// <see cref="PermissionID"/>
        ///  
        /// </summary>
        public Permission Permission
        {
            get
            {
                ObjectId parentId = GetValue<ObjectId>(ObjectType.Properties.IDPermission);

                // An unset reference throws instead of returning null, unlike the GetOrSelect call
                // below.
                if (ObjectId.IsNullOrEmpty(parentId))
                    throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "Permission");

                return Permissions.GetOrSelect(Repository, parentId);
            }
            set
            {
                // The value is validated before its Id is read.
                ValidateObjectPropertyValue(ObjectType.Properties.IDPermission, value, "Permission");
                SetValue(ObjectType.Properties.IDPermission, value.Id);
            }
        }
        /// <summary>
        /// Gets or sets the value for AuthorizationObject ID attribute.
        /// </summary>
        ///
        /// <value>
        /// Value of type <see cref="ObjectId"/>.
        /// </value>
        public ObjectId AuthorizationObjectID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject); }
            internal set { SetValue(ObjectType.Properties.IDAuthorizationObject, value); }
        }


        /// <summary>
        /// Property that gets the actual object that contains this object's
        /// <see cref="AuthorizationObjectID"/>
        ///  
        /// </summary>
        public AuthorizationObject AuthorizationObject
        {
            get
            {
                ObjectId parentId = GetValue<ObjectId>(ObjectType.Properties.IDAuthorizationObject);

                // An unset authorization object throws rather than returning null.
                if (ObjectId.IsNullOrEmpty(parentId))
                    throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "AuthorizationObject");

                return AuthorizationObjects.GetOrSelect(Repository, parentId);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                SetValue(ObjectType.Properties.IDAuthorizationObject, value.Id);
            }
        }
        /// <summary>
        /// Gets or sets the value for ModelingModel ID attribute.
        /// </summary>
        ///
        /// <value>
        /// Value of type <see cref="ObjectId"/>.
        /// </value>
        public ObjectId ModelingModelID
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel); }
            internal set { SetValue(ObjectType.Properties.IDProjectOrModel, value); }
        }


        /// <summary>
        /// Property that gets the actual object that contains this object's
        /// <see cref="ModelingModelID"/>
        ///  
        /// </summary>
        public ModelingModel ModelingModel
        {
            get
            {
                ObjectId parentId = GetValue<ObjectId>(ObjectType.Properties.IDProjectOrModel);

                // An unset model id throws rather than returning null.
                if (ObjectId.IsNullOrEmpty(parentId))
                    throw new Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelingModel");

                return ModelingModels.GetOrSelect(Repository, parentId);
            }
            set
            {
                ValidateObjectPropertyValue(ObjectType.Properties.IDProjectOrModel, value, "ModelingModel");
                // Only the model setter notifies the parent change, because IDProjectOrModel is
                // the field that decides the parent.
                SetValue(ObjectType.Properties.IDProjectOrModel, value.Id);
                // Must follow SetValue, since the handler reads the id just written.
                OnObjectParentChanged(CurrentUser);
            }
        }

        internal override void InitializeDefaultValues(ArrayList data)
        {
        }

    }
}
