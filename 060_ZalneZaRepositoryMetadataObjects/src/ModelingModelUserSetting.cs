/*
 * Models a repository data object that stores a string Value together with references to a project
 * or model, an authorization object, a Setting and a ProjectContent. Every accessor reads or
 * writes a typed slot in the object's raw data, addressed through the property descriptors on the
 * static ObjectType. The IDProjectOrModel slot is the parent link: IsMyParent compares a candidate
 * parent's Id with it, and writing it calls OnObjectParentChanged, which passes the stored id to
 * ApplyParentChanges. Reference properties turn stored ids into objects through each target
 * collection's GetOrSelect. PerformUpdate writes data only for valid objects that are new or
 * checked out.
 */
using System;
using ZalneZa.Repository.Common.Metadata.Generated;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using Svg;
using System.ComponentModel.DataAnnotations;
namespace ZalneZa.Repository.Metadata.Objects {
	/// <summary>
	/// ModelingModelUserSetting
	/// </summary>
    public class ModelingModelUserSetting : ZalneZa.Repository.Metadata.Objects.DataObjectBase {
		//##[Regions(Begin="Internal base methods")]
		//##[GeneratedSection("Internal base methods|Declaration")]
        protected internal ModelingModelUserSetting()
            : base() { }

		//##[Regions(Begin="Object type management")]
		//##[GeneratedSection("Object type management|Declaration")]
        public override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType() {
            // ObjectType is static and readonly, so every instance returns the same descriptor.
            return ObjectType;
        }

		//##[GeneratedSection("Cleanup",AllowContentEditting="True")]
        internal override int InitialCapacity {
            get {
                // A fixed number reported to DataObjectBase. It is not computed from the
                // descriptor, so it does not change by itself when slots are added or removed.
                return 8;
            }
        }

		//##[Regions(Begin="Value management")]
		//##[GeneratedSection("Value management|Declaration",AllowContentEditting="True")]
        internal override void Cleanup() {
            // Only the raw data is invalidated. The object owns no child collections, which is why
            // InvalidateCollections and FreeChildUnchangedLazyProperties below have empty bodies.
            this.RawData.Invalidate();
        }

		//##[GeneratedSection("Collection management|Declaration")]
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType) {
        }

		//##[GeneratedSection("Load content management|Declaration")]
        protected override void FreeChildUnchangedLazyProperties() {
        }

		//##[GeneratedSection("Object notifications|Declaration",AllowContentEditting="True")]
        internal override void OnChildObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification) {
            ZalneZa.Repository.Contracts.DataContracts.ObjectDescriptorPacket childType = notification.ObjectTypePacket.Unwrap();
        }

		//##[GeneratedSection("Object notifications|Declaration",AllowContentEditting="True")]
        internal override void OnChildObjectsInBulkAdded(ZalneZa.Repository.Common.Metadata.ObjectDescriptor childObjectType) {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
            ZalneZa.Repository.Common.Metadata.ObjectDescriptor dataObjectType = dataObject.GetObjectType();
            // Every child object is refused. This type keeps no child collections, so the result
            // is false whatever dataObject is passed.
            return false;
        }

		//##[Regions(Begin="Save management")]
		//##[GeneratedSection("Save management|Declaration",AllowContentEditting="True")]
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin) {
            // When IsValid is false, nothing is written and the method still reports success.
            if (this.IsValid) {
                // An existing object that is neither new nor checked out is treated as having
                // nothing to save, so the method falls through to true.
                if (this.IsCheckedout || this.IsNew) {
                    // throwException and immediateCheckin are passed straight to UpdateData. A
                    // false result from UpdateData is the only path that returns false here.
                    if (!UpdateData(throwException, immediateCheckin)) {
                        return false;
                    }
                }
            }
            // Reached when the write succeeded or when no write was needed.
            return true;
        }

		//##[GeneratedSection("Parent management|Declaration",AllowContentEditting="True")]
        internal override bool IsMyParent(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject) {
            // A null parent counts as a match, so the check passes whenever no parent is supplied.
            if (parentObject == null) {
                return true;
            }
            // relation to a project or a model
            if (parentObject.Id == this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ModelingModelUserSetting.ObjectType.Properties.IDProjectOrModel)) {
                // The ids match, so parentObject is the project or model stored in
                // IDProjectOrModel, read through RawData for the given user.
                return true;
            }
            // Any parent whose Id differs from the stored IDProjectOrModel is rejected.
            return false;
        }

		//##[GeneratedSection("Parent management|Declaration",AllowContentEditting="True")]
        internal override void OnObjectParentChanged(ZalneZa.Repository.Contracts.DataContracts.UserDescriptor user) {
            // relation to a project or a model
            ApplyParentChanges(this.RawData.GetValue<ZalneZa.Common.ObjectId>(user, ModelingModelUserSetting.ObjectType.Properties.IDProjectOrModel));
        }

		//##[GeneratedSection("Bulk data management|Declaration",AllowContentEditting="True")]
        internal override void LoadDataFromBulk(System.Collections.Generic.Dictionary<ZalneZa.Repository.Common.Metadata.ObjectDescriptor, ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadData> bulkData) {
        }

		//##[Regions(Begin="Related collection management")]
		//##[GeneratedSection("Related collection management|Accessor",AllowContentEditting="True")]
        public ModelingModelUserSettingHistories History {
            get {
                // Each read asks the factory for a new history collection with this object as its
                // parent. Callers that use it several times can keep the returned instance.
                return this.Repository.Factory.CreateModelingModelUserSettingHistories(this.Repository, this);
            }
        }

		//##[GeneratedSection("Properties|IDProjectOrModel[Accessor]")]
        public ZalneZa.Common.ObjectId IDProjectOrModel {
            get {
                // This is the raw id only. ProjectOrModel resolves the same slot into an object.
                return this.GetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDProjectOrModel);
            }
            set {
				// The value is validated against the slot descriptor before anything is stored, so
				// a rejected value leaves the old parent link intact.
				ValidatePropertyValue(ModelingModelUserSetting.ObjectType.Properties.IDProjectOrModel, value, "IDProjectOrModel");
                this.SetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDProjectOrModel, value);
                // This call must come after SetValue, because OnObjectParentChanged reads the id
                // back from RawData and hands the new value to ApplyParentChanges.
                OnObjectParentChanged(CurrentUser);
            }
        }
        // relation to a project or a model
        public ZalneZa.Repository.Metadata.Objects.ModelingModel ProjectOrModel {
            get {
                // Navigation is read-only. The ModelingModel is looked up by the stored id on
                // every access, with type consistency checking on. To move the object, set
                // IDProjectOrModel, which also re-applies the parent.
                return ZalneZa.Repository.Metadata.Objects.ModelingModels.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDProjectOrModel), true);
            }
        }

		//##[GeneratedSection("Properties|IDAuthorizationObject[Accessor]")]
        public ZalneZa.Common.ObjectId AuthorizationObjectID {
            get {
                // The raw id behind AuthorizationObject.
                return this.GetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDAuthorizationObject);
            }
			internal set {
                // The internal setter stores the id without ValidateObjectPropertyValue. Public
                // callers go through AuthorizationObject.
                this.SetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDAuthorizationObject, value);
            }
        }
		//##[GeneratedSection("Properties|IDAuthorizationObject",AllowContentEditting="True")]
        public ZalneZa.Repository.Metadata.Objects.AuthorizationObject AuthorizationObject {
            get {
                // The stored id is resolved on each access through
                // AuthorizationObjects.GetOrSelect. No result is cached in this object.
                return ZalneZa.Repository.Metadata.Objects.AuthorizationObjects.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDAuthorizationObject), true);
            }
            set {
				ValidateObjectPropertyValue(ModelingModelUserSetting.ObjectType.Properties.IDAuthorizationObject, value, "AuthorizationObject");
                // A null object stores a null id, which clears the reference.
                ZalneZa.Common.ObjectId newValue = value != null ? value.Id : null;
                this.SetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDAuthorizationObject, newValue);
            }
        }

		//##[GeneratedSection("Properties|IDSetting[Accessor]")]
        public ZalneZa.Common.ObjectId SettingID {
            get {
                // The raw id behind Setting. Unlike the Setting getter, this does not throw when
                // the id is empty.
                return this.GetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDSetting);
            }
			internal set {
                // The internal setter stores the id directly and skips validation.
                this.SetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDSetting, value);
            }
        }
		//##[GeneratedSection("Properties|IDSetting",AllowContentEditting="True")]
        public ZalneZa.Repository.Metadata.Objects.Setting Setting {
            get {
                // The id is read first so it can be checked before any lookup happens.
                ZalneZa.Common.ObjectId id = this.GetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDSetting);
                if (ZalneZa.Common.ObjectId.IsNullOrEmpty(id)) {
                    // Setting is treated as mandatory. An empty or null IDSetting throws
                    // EmptyMemberPropertyException naming this type, its descriptor and its Id,
                    // instead of returning null as the other reference getters do.
                    throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(this.GetType(), ModelingModelUserSetting.ObjectType, this.Id, "Setting");
                }
                // Only a non-empty id reaches the lookup.
                return ZalneZa.Repository.Metadata.Objects.Settings.GetOrSelect(this.Repository, id, true);
            }
            set {
				ValidateObjectPropertyValue(ModelingModelUserSetting.ObjectType.Properties.IDSetting, value, "Setting");
                // The stored value is value.Id. There is no null-to-null mapping here, unlike the
                // AuthorizationObject and ProjectContent setters.
                this.SetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDSetting, value.Id);
            }
        }

		//##[GeneratedSection("Properties|Value[Accessor]")]
        public string Value {
            get {
                // Returns the string slot as stored.
                return this.GetValue<string>(ModelingModelUserSetting.ObjectType.Properties.Value);
            }
            set {
				// The descriptor-driven validation runs before the store, so an invalid value
				// never reaches RawData.
				ValidatePropertyValue(ModelingModelUserSetting.ObjectType.Properties.Value, value, "Value");
                this.SetValue<string>(ModelingModelUserSetting.ObjectType.Properties.Value, value);
            }
        }

		//##[GeneratedSection("Properties|IDProjectContent[Accessor]")]
        public ZalneZa.Common.ObjectId ProjectContentID {
            get {
                // The raw id behind ProjectContent, which ContentSetting also reads.
                return this.GetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDProjectContent);
            }
			internal set {
                // The internal setter stores the id without validation.
                this.SetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDProjectContent, value);
            }
        }
		//##[GeneratedSection("Properties|IDProjectContent",AllowContentEditting="True")]
        public ZalneZa.Repository.Metadata.Objects.ProjectContent ProjectContent {
            get {
                // The id is resolved through ProjectContents.GetOrSelect on every access.
                return ZalneZa.Repository.Metadata.Objects.ProjectContents.GetOrSelect(this.Repository, this.GetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDProjectContent), true);
            }
            set {
				ValidateObjectPropertyValue(ModelingModelUserSetting.ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // A null ProjectContent stores a null id.
                ZalneZa.Common.ObjectId newValue = value != null ? value.Id : null;
                this.SetValue<ZalneZa.Common.ObjectId>(ModelingModelUserSetting.ObjectType.Properties.IDProjectContent, newValue);
            }
        }

		//##[GeneratedSection("Properties|ProjectContentState[Accessor]")]
        public ZalneZa.Repository.Metadata.Objects.ProjectContentState ProjectContentState {
            get {
                // The state is stored as an int and cast to the enum. An int with no named enum
                // member still comes back as that numeric value.
                return (ZalneZa.Repository.Metadata.Objects.ProjectContentState) this.GetValue<int>(ModelingModelUserSetting.ObjectType.Properties.ProjectContentState);
            }
            set {
				// The enum is converted to its int value for both validation and storage, which
				// matches the int the getter reads.
				this.ValidatePropertyValue(ModelingModelUserSetting.ObjectType.Properties.ProjectContentState, (int) value, "ProjectContentState");
                this.SetValue<int>(ModelingModelUserSetting.ObjectType.Properties.ProjectContentState, (int) value);
            }
        }

		//##[GeneratedSection("Properties|IsProjectContentProtected[Accessor]")]
        public bool IsProjectContentProtected {
            get {
                // Unless set, this starts as false from InitializeDefaultValues.
                return this.GetValue<bool>(ModelingModelUserSetting.ObjectType.Properties.IsProjectContentProtected);
            }
            set {
				// Validated against the slot descriptor before storage, like the other writable
				// slots.
				this.ValidatePropertyValue(ModelingModelUserSetting.ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                this.SetValue<bool>(ModelingModelUserSetting.ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
		//##[Regions(Begin="Content setting accessor")]
		//##[GeneratedSection("Content setting accessor|Accessor")]
        internal override ContentObjectSetting ContentSetting {
            get {
                // A new ContentObjectSetting is built on each read from the three content slots.
                // Reading ProjectContent here triggers a GetOrSelect lookup each time.
                return new ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected);
            }
        }

		//##[Regions(Begin="Validation management")]
		//##[GeneratedSection("Validation management|Declaration",AllowContentEditting="True")]
        internal override void InitializeDefaultValues(ArrayList data) {
            // New data starts with ProjectContentState 0 and IsProjectContentProtected false.
            // These writes do not assign any other slot.
            data[ModelingModelUserSetting.ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ModelingModelUserSetting.ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }

		//##[Regions(Begin="Static properties")]
		//##[GeneratedSection("Static properties|Default value",AllowContentEditting="True")]
        public static readonly ObjectDescriptorClasses.ModelingModelUserSetting ObjectType = ObjectDescriptors.ModelingModelUserSetting;
	}
}
