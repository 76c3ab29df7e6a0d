/*
 * Stores one setting value for a role as a repository data object. Its fields are the role id,
 * setting id, string value, project content id, content state and protection flag, and each is
 * read and written through typed GetValue/SetValue calls keyed by property descriptors of the
 * shared ObjectType. Setting IDRole stores the id and then calls OnObjectParentChanged, which
 * hands the new role id to ApplyParentChanges; IsMyParent compares candidate parents against that
 * same stored id. Role, Setting and ProjectContent turn stored ids into objects through the
 * matching collection's GetOrSelect. PerformUpdate writes data only for valid objects that are
 * checked out or new, and InitializeDefaultValues seeds state and protection for new rows.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.ContentPackages;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
     
    public class ModelingModelRoleSetting : DataObjectBase
    {
        protected internal ModelingModelRoleSetting()
        { }

        /// <summary>
        /// Every instance returns the same static descriptor, whose Properties entries are the keys
        /// used by all the accessors below.
        /// </summary>
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity
        {
            get { return 7; }
        }
        
        /// <summary>
        /// Cleanup invalidates RawData, the per-object store that the RawData-based reads in
        /// IsMyParent and OnObjectParentChanged go through.
        /// </summary>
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
            ObjectDescriptorPacketExtension.Unwrap(notification.ObjectTypePacket);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();

            
             
            return false;

        }
    
        /// <summary>
        /// Returns false only when UpdateData reports failure. An object that is invalid, or is
        /// neither checked out nor new, skips the update and still returns true.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if ((IsValid) && (IsCheckedout || IsNew))
            {
                if (!UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }
        
            return true;
        }

        /// <summary>
        /// A null parent always matches. Otherwise the parent matches only when its Id equals the
        /// IDRole stored for the given user, so a role with Id X is the parent of a setting whose
        /// IDRole is X.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            
    if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDRole))
    {
        return true;
    }
return false;

        }
        
        
        /// <summary>
        /// Reads IDRole as the given user sees it and passes it to ApplyParentChanges. The IDRole
        /// setter calls this right after storing, so the parent link follows the stored id.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {

            this.ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ObjectType.Properties.IDRole));

        }
        
        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {

        }
        
        /// <summary>
        /// Shared descriptor for this type; its Properties supply both the keys for
        /// GetValue/SetValue and the Index positions used in InitializeDefaultValues.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ModelingModelRoleSetting ObjectType = ObjectDescriptors.ModelingModelRoleSetting;

        /// <summary>
        /// The factory is called on every read, so each access yields a new history collection
        /// bound to this setting.
        /// </summary>
        public ModelingModelRoleSettingHistories History
        {
            get
            {
                return this.Repository.Factory.CreateModelingModelRoleSettingHistories(this.Repository, this);
            }
        }

        public ZalneZa.Common.ObjectId IDRole
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole);
            }
            set
            {
                // Validation runs before the store, so a rejected value leaves IDRole unchanged.
                // The parent update must come after SetValue because OnObjectParentChanged reads
                // IDRole back from RawData.
                this.ValidatePropertyValue(ObjectType.Properties.IDRole, value, "IDRole");
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole, value);
            
        this.OnObjectParentChanged(this.CurrentUser);
            }
        }

        public ModelingModelRole Role
        {
            get
            {
                // ModelingModelRoles.GetOrSelect returns null for a null or empty id, so an unset
                // role reads as null rather than throwing.
                return ModelingModelRoles.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDRole));
            }
        }

        
        public ZalneZa.Common.ObjectId SettingID
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);
            }
            // Stores the id directly, without the validation that the Setting setter performs.
            internal set
            {
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting, value);
            }
        }

        public Setting Setting
        {
            get
            {
                ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting);

                // Unlike Role, a missing setting id is treated as an error: the getter throws
                // EmptyMemberPropertyException naming the Setting member instead of returning
                // null.
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
                {
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ObjectType, Id, "Setting");
                }

                return Settings.GetOrSelect(this.Repository, id);
            }
            
            set
            {
                // Validation is checked against the IDSetting property; afterwards only the
                // setting's Id is kept in raw data.
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDSetting, value, "Setting");
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDSetting, value.Id);
            }
        }

        public System.String Value
        {
            get
            {
                return this.GetValue<System.String>(ObjectType.Properties.Value);
            }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.Value, value, "Value");
                this.SetValue<System.String>(ObjectType.Properties.Value, value);
            }
        }
        
        public ZalneZa.Common.ObjectId ProjectContentID
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent, value);
            }
        }

        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent));
            }
            
            set
            {
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null content object is stored as a null id, which clears the link.
                ZalneZa.Common.ObjectId memberId = value != null ? value.Id : null;
                this.SetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.IDProjectContent, memberId);
            }
        }

        public ZalneZa.Repository.Metadata.Objects.ProjectContentState ProjectContentState
        {
            get
            {
                // The enum is held as an Int32 in raw data. The getter casts it back, and the
                // setter validates and stores the integer form, so the default 0 reads as the
                // enum's zero value.
                return (ZalneZa.Repository.Metadata.Objects.ProjectContentState)this.GetValue<System.Int32>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (System.Int32)value, "ProjectContentState");
                this.SetValue<System.Int32>(ObjectType.Properties.ProjectContentState, (System.Int32)value);
            }
        }

        public System.Boolean IsProjectContentProtected
        {
            get
            {
                return this.GetValue<System.Boolean>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                this.ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue<System.Boolean>(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }

        internal override ZalneZa.Repository.Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            get
            {
                // Built anew on every read from the three project-content properties, so it
                // reflects current values; reading ProjectContent resolves the content object each
                // time.
                return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }

        /// <summary>
        /// Writes defaults into the row at each property's descriptor Index: state 0 and not
        /// protected. All other slots keep whatever the list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
             data[ObjectType.Properties.ProjectContentState.Index] = 0;
             data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
         }
    }

}
