/*
 * Represents a model set as a repository data object: eleven values held in RawData and addressed
 * by the static descriptors at the end, plus two child collections, ModelSetMembers and
 * ModelSetSteps, built lazily on first read. The parent is the object whose id is stored in
 * IDModelDimension, and a model SQL list is referenced only by its stored id. The storage hooks
 * for cleanup, invalidation, unloading, child notifications, adding and saving each act only on
 * collections already held in their fields, so none of them builds a collection except
 * AddChildObject when asked to. Both collections are initialised with their IDModelSet descriptor
 * and this set's id.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Drawing.Design;
using ZalneZa.Common;
using PropertyDescriptor = ZalneZa.Repository.Common.PropertyDescriptor;

#endregion

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelSet : DataObjectBase
    {
        #region Members
        /// <summary>
        /// Null until ModelSetMembers is first read with a non-null Id, and reset to null by
        /// Cleanup; every storage hook checks it for null before use.
        /// </summary>
        private ModelSetMembers _collModelSetMembers;
        /// <summary>
        /// Same lifecycle as _collModelSetMembers, for the steps collection behind ModelSetSteps.
        /// </summary>
        private ModelSetSteps _collModelSetSteps;
        #endregion

        #region Constructors
        protected internal ModelSet()
        {
        }
        #endregion

        #region Properties
        #region Identification
        /// <summary>
        /// Implementation of the identification name (interface <see cref="IDataObject"/>).
        /// </summary>
        public override string IdentificationName
        {
            get
            {
                // Reads the same slot as Name, so the identification name tracks every Name
                // change.
                return this.GetValue<string>(ModelSet.NameProperty);
            }
        }
        #endregion

        #region Meta data
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ObjectType;
            }
        }

        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return AllDescriptors;
            }
        }
        #endregion

        #region Storage management
        internal override int InitialCapacity
        {
            get
            {
                // Twelve equals the highest descriptor position, 11 for RecursiveMember, plus one.
                return 12;
            }
        }

        /// <summary>
        /// Both collection fields are cleared before RawData is invalidated, so the next read of
        /// ModelSetMembers or ModelSetSteps goes through EnsureInitialized with a null field
        /// instead of handing back a collection from before the cleanup.
        /// </summary>
        internal override void Cleanup()
        {
            this._collModelSetMembers = null;
            this._collModelSetSteps = null;
            this.RawData.Invalidate();
        }

        /// <summary>
        /// The flags are passed on unchanged to each held collection; a collection never read is
        /// skipped rather than built just to be invalidated.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            if (this._collModelSetMembers != null)
            {
                this._collModelSetMembers.Invalidate(recursive, keepPrivateData, invalidationType);
            }
            if (this._collModelSetSteps != null)
            {
                this._collModelSetSteps.Invalidate(recursive, keepPrivateData, invalidationType);
            }
        }

        /// <summary>
        /// Only held collections are asked to unload their lazy properties, each with true; null
        /// fields are left as they are.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
            if (this._collModelSetMembers != null)
            {
                this._collModelSetMembers.UnloadLazyProperties(true);
            }
            if (this._collModelSetSteps != null)
            {
                this._collModelSetSteps.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Routes an insert notification by its object type: ModelSetMember notifications go to the
        /// members collection, ModelSetStep notifications to the steps collection. If the matching
        /// collection has not been built, or the type is neither, the notification is ignored.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            if (this._collModelSetMembers != null && notification.ObjectType.ClassTypeEquals(ModelSetMember.ObjectType))
            {
                this._collModelSetMembers.OnObjectAdded(notification);
            }
            else if (this._collModelSetSteps != null && notification.ObjectType.ClassTypeEquals(ModelSetStep.ObjectType))
            {
                this._collModelSetSteps.OnObjectAdded(notification);
            }
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            // Because && short-circuits, the ModelSetMembers getter, which can build the
            // collection, is reached only when the field is already set or initializeCollection is
            // true; otherwise false is returned and nothing is built.
            if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelSetMember.ObjectType))
            {
                return (this._collModelSetMembers != null || initializeCollection) && this.ModelSetMembers.Add(dataObject);
            }
            else if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelSetStep.ObjectType))
            {
                // Same rule for steps: with _collModelSetSteps null and initializeCollection false
                // the result is false and no steps collection is created.
                return (this._collModelSetSteps != null || initializeCollection) && this.ModelSetSteps.Add(dataObject);
            }

            // Any other child type is refused.
            return false;
        }

        /// <summary>
        /// Saves this object first, then, when recursive, the held members collection and then the
        /// held steps collection, returning false at the first step that fails so later ones are
        /// not attempted. An invalid object returns true without saving anything, while a valid set
        /// that is neither checked out nor new skips its own Update but still passes recursive
        /// saves down to its held collections.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException))
                    {
                        return false;
                    }
                }
                // Collections never read are not built here, so this call saves nothing for them.
                if (recursive && this._collModelSetMembers != null)
                {
                    if (!this._collModelSetMembers.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
                if (recursive && this._collModelSetSteps != null)
                {
                    if (!this._collModelSetSteps.UpdateChilds(recursive, throwException))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion

        #region Object hierarchy
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parentObject counts as a match; otherwise the parent's Id must equal
            // IDModelDimension as read for the given user.
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, IDModelDimensionProperty))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called by the IDModelDimension setter after the new id is stored; hands that id, read
        /// for the given user, to ApplyParentChanges.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, IDModelDimensionProperty));
        }
        #endregion

        /// <summary>
        /// A ModelSetHistories object containing archived data.
        /// </summary>
        /// <value>
        /// Version history for a ModelSet.
        /// </value>
        public ModelSetHistories History
        {
            get
            {
                // Each read asks the factory for a history collection with this set as parent; the
                // getter keeps no field of its own.
                return this.Repository.Factory.CreateModelSetHistories(this.Repository, this);
            }
        }
        #endregion

        #region Associations      
        #region Collections

        /// <summary>
        /// Returns a collection of ModelSetStep objects with the referencing back to a field within the ModelSet.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Collections)]
        [DescriptionResourceExtension(typeof(ZalneZa.Repository.Metadata.Resources.DescriptionsExtension), "ModelSet_ModelSetSteps_Description")]
        public ModelSetSteps ModelSetSteps
        {
            get
            {
                // EnsureInitialized receives the field by reference together with the delegate
                // that builds the collection.
                return EnsureInitialized<ModelSetSteps>(ref this._collModelSetSteps,
                    delegate()
                    {
                        ModelSetSteps result = null;
                        // With a null Id the delegate returns null and no collection is created.
                        if (Id != null)
                        {
                            result = this.Repository.Factory.CreateModelSetSteps(this, false);
                            // The collection is initialised with the steps' IDModelSet descriptor
                            // and this set's id as an upper-case string, so an id whose text is
                            // ab12 is passed as AB12.
                            result.Init(ModelSetStep.IDModelSetProperty, Id.ToString().ToUpper());
                        }
                        return result;
                    });
            }
        }

        /// <summary>
        /// Returns a collection of ModelSetMember objects with the referencing back to a field within the ModelSet.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Collections)]
        [DescriptionResourceExtension(typeof(ZalneZa.Repository.Metadata.Resources.DescriptionsExtension), "ModelSet_ModelSetMembers_Description")]

        public ModelSetMembers ModelSetMembers
        {
            get
            {
                return EnsureInitialized<ModelSetMembers>(ref this._collModelSetMembers,
                    delegate()
                    {
                        ModelSetMembers result = null;
                        // Same guard as for steps: without an Id no members collection is created.
                        if (Id != null)
                        {
                            result = this.Repository.Factory.CreateModelSetMembers(this, false);
                            // Initialised with the members' IDModelSet descriptor and this set's
                            // id upper-cased, the same form used for steps.
                            result.Init(ModelSetMember.IDModelSetProperty, Id.ToString().ToUpper());
                        }
                        return result;
                    });
            }
        }
        #endregion
        #region Attributes
        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("Name")]
        public string Name
        {
            get
            {
                return this.GetValue<string>(ModelSet.NameProperty);
            }
            set
            {
                // Each attribute setter in this class calls ValidatePropertyValue before SetValue
                // stores the value.
                this.ValidatePropertyValue<string>(ModelSet.NameProperty, value, "Name");
                this.SetValue<string>(ModelSet.NameProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Description property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("Description")]
        public string Description
        {
            get
            {
                return this.GetValue<string>(ModelSet.DescriptionProperty);
            }
            set
            {
                this.ValidatePropertyValue<string>(ModelSet.DescriptionProperty, value, "Description");
                this.SetValue<string>(ModelSet.DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the UseSQLList property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("Use sqllist")]
        public bool UseSQLList
        {
            get
            {
                return this.GetValue<bool>(ModelSet.UseSQLListProperty);
            }
            set
            {
                this.ValidatePropertyValue<bool>(ModelSet.UseSQLListProperty, value, "UseSQLList");
                this.SetValue<bool>(ModelSet.UseSQLListProperty, value);
            }
        }

        /// <summary>
        /// Hidden internal property. Used to create a reference to a related object.
        /// </summary>
        /// <exclude/>
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public ZalneZa.Common.ObjectId ModelSQLListID
        {
            get
            {
                return this.GetValue<ZalneZa.Common.ObjectId>(ModelSet.IDModelSQLListProperty);
            }
            // Internal setter that writes the id without calling a validation method, unlike the
            // ModelSQLList setter.
            internal set
            {
                this.SetValue<ZalneZa.Common.ObjectId>(ModelSet.IDModelSQLListProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the ModelSQLList property.
        /// </summary>
        [Browsable(false)]
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [TypeConverter(typeof(ZalneZa.Repository.DesignerTypeConverters.ObjectReferenceTypeConverter))]
        [Editor(typeof(ZalneZa.Repository.Metadata.Design.CustomBrowseButtons.ModelSQLListBrowseButtonEditor), typeof(UITypeEditor))]
        [DescriptionResourceExtension(typeof(ZalneZa.Repository.Metadata.Resources.DescriptionsExtension), "ModelSet_ModelSQLList_Description")]
        public ModelSQLList ModelSQLList
        {
            get
            {
                // The referenced list is resolved on each read from the stored id through
                // ModelSQLLists.GetOrSelect, with true passed as its last argument.
                return ModelSQLLists.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ModelSet.IDModelSQLListProperty), true);
            }
            set
            {
                this.ValidateObjectPropertyValue<ModelSQLList>(ModelSet.IDModelSQLListProperty, value, "ModelSQLList");
                // A null value clears the reference by storing a null id; otherwise only the
                // list's Id is kept, not the object.
                ObjectId objectId = (value != null ? value.Id : null);
                this.SetValue<ObjectId>(ModelSet.IDModelSQLListProperty, objectId);
            }
        }

        /// <summary>
        /// Gets or sets the Ordinal property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("The position of the Model Set")]
        public int Ordinal
        {
            get
            {
                return this.GetValue<int>(ModelSet.OrdinalProperty);
            }
            set
            {
                this.ValidatePropertyValue<int>(ModelSet.OrdinalProperty, value, "Ordinal");
                this.SetValue<int>(ModelSet.OrdinalProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the UseOffline property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("True if this is a offline set")]
        public bool UseOffline
        {
            get
            {
                return this.GetValue<bool>(ModelSet.UseOfflineProperty);
            }
            set
            {
                this.ValidatePropertyValue<bool>(ModelSet.UseOfflineProperty, value, "UseOffline");
                this.SetValue<bool>(ModelSet.UseOfflineProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the IDModelDimension property.
        /// </summary>
        /// <value>Id of the ModelSetDimension</value>
        [Browsable(false)]
        [CategoryExtension(CategoryConstantsExtension.Associations)]
        [DescriptionResourceExtension(typeof(ZalneZa.Repository.Metadata.Resources.DescriptionsExtension), "ModelSet_IDModelDimension_Description")]
        public ObjectId IDModelDimension
        {
            get
            {
                return this.GetValue<ObjectId>(ModelSet.IDModelDimensionProperty);
            }
            set
            {
                this.ValidatePropertyValue<ObjectId>(ModelSet.IDModelDimensionProperty, value, "IDModelDimension");
                this.SetValue<ObjectId>(ModelSet.IDModelDimensionProperty, value);
                // Must follow SetValue, because OnObjectParentChanged reads the parent id back
                // from RawData for the current user.
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Gets the associated <see cref="ModelDimension"/> object.
        /// </summary>
        /// <value>The associated <see cref="ModelDimension"/>.</value>
        [Browsable(false)]
        [CategoryExtension(CategoryConstantsExtension.Associations)]
        [DescriptionResourceExtension(typeof(ZalneZa.Repository.Metadata.Resources.DescriptionsExtension), "ModelSet_ModelDimension_Description")]
        public ModelDimension ModelDimension
        {
            get
            {
                // Resolved on each read from the stored IDModelDimension through
                // ModelDimensions.GetOrSelect.
                return ModelDimensions.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ModelSet.IDModelDimensionProperty), true);
            }
        }
        #endregion
        #region Attributes
        /// <summary>
        /// Gets or sets the FlatEntry property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("Member search option")]
        public bool FlatEntry
        {
            get
            {
                return this.GetValue<bool>(ModelSet.FlatEntryProperty);
            }
            set
            {
                this.ValidatePropertyValue<bool>(ModelSet.FlatEntryProperty, value, "FlatEntry");
                this.SetValue<bool>(ModelSet.FlatEntryProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the IsNavigation property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("Determines if set is a navigation path")]
        public bool IsNavigation
        {
            get
            {
                return this.GetValue<bool>(ModelSet.IsNavigationProperty);
            }
            set
            {
                this.ValidatePropertyValue<bool>(ModelSet.IsNavigationProperty, value, "IsNavigation");
                this.SetValue<bool>(ModelSet.IsNavigationProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the IsRecursive property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("True if set is a recursive navigation")]
        public bool IsRecursive
        {
            get
            {
                return this.GetValue<bool>(ModelSet.IsRecursiveProperty);
            }
            set
            {
                this.ValidatePropertyValue<bool>(ModelSet.IsRecursiveProperty, value, "IsRecursive");
                this.SetValue<bool>(ModelSet.IsRecursiveProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the RecursiveMember property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("Current Member")]
        public string RecursiveMember
        {
            get
            {
                return this.GetValue<string>(ModelSet.RecursiveMemberProperty);
            }
            set
            {
                this.ValidatePropertyValue<string>(ModelSet.RecursiveMemberProperty, value, "RecursiveMember");
                this.SetValue<string>(ModelSet.RecursiveMemberProperty, value);
            }
        }
        #endregion
        #endregion

        #region Implementation
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Sets Name to the empty string, the five flags UseSQLList, UseOffline, FlatEntry,
            // IsNavigation and IsRecursive to false and Ordinal to 0; Description, IDModelSQLList,
            // IDModelDimension and RecursiveMember keep whatever the list already holds at their
            // positions.
            data[NameProperty.Index] = string.Empty;
            data[UseSQLListProperty.Index] = false;
            data[OrdinalProperty.Index] = 0;
            data[UseOfflineProperty.Index] = false;
            data[FlatEntryProperty.Index] = false;
            data[IsNavigationProperty.Index] = false;
            data[IsRecursiveProperty.Index] = false;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Positions run 1 to 11 in declaration order. The third argument is true only for
        /// Description, IDModelSQLList and RecursiveMember, and the fourth is nonzero only for the
        /// three strings: 50, 200 and 71.
        /// </summary>
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);
        public static readonly PropertyDescriptor UseSQLListProperty = new PropertyDescriptor("UseSQLList", 3, false, 0);
        public static readonly PropertyDescriptor IDModelSQLListProperty = new PropertyDescriptor("IDModelSQLList", 4, true, 0);
        public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 5, false, 0);
        public static readonly PropertyDescriptor UseOfflineProperty = new PropertyDescriptor("UseOffline", 6, false, 0);
        public static readonly PropertyDescriptor IDModelDimensionProperty = new PropertyDescriptor("IDModelDimension", 7, false, 0);
        public static readonly PropertyDescriptor FlatEntryProperty = new PropertyDescriptor("FlatEntry", 8, false, 0);
        public static readonly PropertyDescriptor IsNavigationProperty = new PropertyDescriptor("IsNavigation", 9, false, 0);
        public static readonly PropertyDescriptor IsRecursiveProperty = new PropertyDescriptor("IsRecursive", 10, false, 0);
        public static readonly PropertyDescriptor RecursiveMemberProperty = new PropertyDescriptor("RecursiveMember", 11, true, 71);
        /// <summary>
        /// Built on IDModelDimensionProperty, the descriptor IsMyParent and OnObjectParentChanged
        /// read the parent id from.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelSet", "ModelSet", IDModelDimensionProperty);
        /// <summary>
        /// Holds all eleven descriptors in position order; PropertyDescriptors returns this shared
        /// array itself.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = { NameProperty, DescriptionProperty, UseSQLListProperty, IDModelSQLListProperty, OrdinalProperty, UseOfflineProperty, IDModelDimensionProperty, FlatEntryProperty, IsNavigationProperty, IsRecursiveProperty, RecursiveMemberProperty };
        #endregion
    }
}
