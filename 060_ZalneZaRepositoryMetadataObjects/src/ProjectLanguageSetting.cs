using System;
using System.Collections.Generic;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using System.ComponentModel;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents Project Language Setting definition object.
    /// Defines available languages in the current project.
    /// </summary>
    public class ProjectLanguageSetting : DataObjectBase
    {
        #region Private Methods

        // Protected constructor to be used by other objects in framework, programmers should use factory method.
        protected internal ProjectLanguageSetting()
        {
        }

        #endregion


        #region Child Properties
      
        #region IDProject

        /// <summary>
        /// Provides access to value of property IDProject in Project Language Setting object.
        /// Associated with property
        /// <see cref="Project"/>.
        /// 
        /// Description
        /// 	Specifies the parent of the object i.e. the project to which the language setting belongs to.
        /// 
        /// </summary>
        public ObjectId IDProject
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDProject); }
            set
            {
                // Validation runs before the value is stored, so a rejected value leaves the old
                // parent in place.
                ValidatePropertyValue(ObjectType.Properties.IDProject, value, "IDProject");
                SetValue<ObjectId>(ObjectType.Properties.IDProject, value);

                // notify framework about change of parent object
                OnObjectParentChanged(CurrentUser);
            }
        }
        

        /// <summary>
        /// Provides access to value of Project property
        /// using the foreign key property <see cref="IDProject">IDProject</see> in this Project Language Setting object.
        /// 
        /// Description
        /// 	Specifies the parent of the object i.e. the project to which the language setting belongs to.
        /// 
        /// </summary>
        public Project Project
        {
            // Resolved on each access from the stored id rather than cached, so changing IDProject
            // changes what this returns.
            get { return Projects.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject)); }
        }
        #endregion
        
        #region Enabled

        /// <summary>
        /// Gets and sets value of property Enabled in Project Language Setting object.
        /// 
        /// Description
        /// 	Indicates that language setting is enabled for the project
        /// 
        /// </summary>
        public bool Enabled
        {
            get { return GetValue<bool>(ObjectType.Properties.Enabled); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Enabled, value, "Enabled");
                SetValue<bool>(ObjectType.Properties.Enabled, value);
            }
        }
        
        #endregion Enabled


        #region IsDefault

        /// <summary>
        /// Gets and sets value of property IsDefault in Project Language Setting object.
        /// 
        /// Description
        /// 	Indicates that this language setting is the default language setting for the project.
        /// All the language controls in project should be defaulted to this setting when they are created.
        /// There can only be one language setting which is the default language setting for a project.
        /// 
        /// </summary>
        public bool IsDefault
        {
            get { return GetValue<bool>(ObjectType.Properties.IsDefault); }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsDefault, value, "IsDefault");
                SetValue<bool>(ObjectType.Properties.IsDefault, value);
            }
        }
        
        #endregion IsDefault

        #endregion Child Properties
        

        #region Framework Integration

        // Provides access to object's descriptor.
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ProjectLanguageSetting ObjectType = ObjectDescriptors.ProjectLanguageSetting;
        public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        /// <exclude/>
        internal override int InitialCapacity
        {
            // Matches the four properties of this object, the same width as
            // ProjectLanguageSettingBulkData.
            get { return 4; }
        }

        /// <exclude/>
        internal override void Cleanup()
        {
            // Invalidate raw data
            RawData.Invalidate();
        }

        /// <exclude/>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <exclude/>
        protected override void FreeChildUnchangedLazyProperties()
        { }

        /// <exclude/>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            ObjectDescriptorPacket objDescPacket = notification.ObjectTypePacket;
            ObjectDescriptor objType = objDescPacket.Unwrap();
        }

        /// <exclude/>
        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        /// <exclude/>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            dataObject.GetObjectType();

            return false;
        }

        /// <exclude/>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An invalid object, or one neither checked out nor new, reports success without
            // writing anything; false is returned only when UpdateData itself fails.
            if (IsValid)
            {
            if (IsCheckedout || IsNew)
            {
                    if (!UpdateData(throwException, immediateCheckin)) return false;
                }
            }
            return true;
        }

        /// <exclude/>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is treated as matching, so objects not scoped to a parent are accepted
            // by any parentless collection.
            if (parentObject == null) return true;

            // Compared against the id held in RawData for the given user, which may differ from
            // the IDProject getter when another user context is passed.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject)) return true;

            return false;
        }

        /// <exclude/>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDProject));
        }

        /// <exclude/>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
        }

        /// <exclude/>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // New settings start disabled and not default, so a project has no default language
            // until one is set explicitly.
            data[ObjectType.Properties.Enabled.Index] = false;
            data[ObjectType.Properties.IsDefault.Index] = false;
        }
        
        #endregion Framework Integration
        
        
        #region History Methods

        /// <summary>
        /// Provides access to this Project Language Setting version history manager.
        /// 
        /// Description
        /// 	Exposes delta project history.
        /// In this case, this entire object's existence is considered a delta. Either this object is deleted
        /// or modified but it never alters.
        /// This object does not need to expose it's state since it is not a part of a collection.
        /// Therefore, this object always returns its delta automatically in the history collection.
        /// 
        /// </summary>
        public ProjectLanguageSettingHistories History
        {
            // A new history collection is created on every access, so callers that iterate more
            // than once should keep the returned instance.
            get { return Repository.Factory.CreateProjectLanguageSettingHistories(Repository, this); }
        }
        #endregion
    }
}
