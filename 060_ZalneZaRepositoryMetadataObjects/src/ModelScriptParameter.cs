/*
 * Represents one named parameter of a model script as a repository data object whose values live
 * in RawData, addressed by the static descriptors at the end of the class. The parent link is the
 * IDModelScript value: its setter stores the id and then calls OnObjectParentChanged, IsMyParent
 * compares against it, and the ObjectDescriptor is built around the same descriptor. The object
 * owns no child collections, so every collection hook does nothing and saving only updates the
 * object itself. ModelScriptParameters creates instances through the repository factory and sets
 * IDModelScript from its parent object when adding.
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
    public class ModelScriptParameter : DataObjectBase
    {
        #region Constructors
        protected internal ModelScriptParameter()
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
                // Reads the same slot as the Name getter, so the identification name changes
                // whenever Name is set.
                return this.GetValue<string>(ModelScriptParameter.NameProperty);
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
                // Five equals the highest descriptor position, 4 for Value, plus one.
                return 5;
            }
        }

        internal override void Cleanup()
        {
            this.RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // ModelScriptParameter does not own any collections (that have to be cleaned up)
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            // ModelScriptParameter does not own any collections (that have to be cleaned up - which is no updates, no inserts)
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // ModelScriptParameter does not own any collections (that have to be cleaned up); do nothing
        }

        /// <summary>
        /// No object type is accepted as a child, so callers always get false regardless of
        /// initializeCollection.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// The recursive flag has no effect because there are no child collections to walk. Update
        /// is attempted only for a valid object that is checked out or new; an invalid or unchanged
        /// object returns true without saving, and false comes back only when Update reports
        /// failure.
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
            }

            return true;
        }
        #endregion

        #region Object hierarchy
        /// <summary>
        /// A null parentObject counts as a match. Otherwise the parent's Id is compared with
        /// IDModelScript as read for the given user: a parent whose Id equals that stored value
        /// returns true, any other parent false.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, IDModelScriptProperty))
            {
                return true;
            }

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, IDModelScriptProperty));
        }
        #endregion

        /// <summary>
        /// A ModelScriptParameterHistories object containing archived data.
        /// </summary>
        /// <value>
        /// Version history for a ModelScriptParameter.
        /// </value>
        public ModelScriptParameterHistories History
        {
            get
            {
                // Each read asks the factory for a history collection with this object as parent;
                // the getter keeps no field of its own.
                return this.Repository.Factory.CreateModelScriptParameterHistories(this.Repository, this);
            }
        }
        #endregion

        #region Associations
        #region ModelScriptParameters Pointing To Model Scripts
        /// <summary>
        /// Gets or sets the IDModelScript property.
        /// </summary>
        /// <value>Model Script Id</value>
        [Browsable(false)]
        [CategoryExtension(CategoryConstantsExtension.Associations)]
        [DescriptionResourceExtension(typeof(ZalneZa.Repository.Metadata.Resources.DescriptionsExtension), "ModelScriptParameter_IDModelScript_Description")]
        public ObjectId IDModelScript
        {
            get
            {
                return this.GetValue<ObjectId>(ModelScriptParameter.IDModelScriptProperty);
            }
            set
            {
                // Validation runs before SetValue, and OnObjectParentChanged must follow SetValue
                // because it reads the parent id back from RawData for the current user.
                this.ValidatePropertyValue<ObjectId>(ModelScriptParameter.IDModelScriptProperty, value, "IDModelScript");
                this.SetValue<ObjectId>(ModelScriptParameter.IDModelScriptProperty, value);
                this.OnObjectParentChanged(this.CurrentUser);
            }
        }

        /// <summary>
        /// Gets the associated <see cref="ModelScript"/> object.
        /// </summary>
        /// <value>The associated <see cref="ModelScript"/>.</value>
        [Browsable(false)]
        [CategoryExtension(CategoryConstantsExtension.Associations)]
        [DescriptionResourceExtension(typeof(ZalneZa.Repository.Metadata.Resources.DescriptionsExtension), "ModelScriptParameter_ModelScript_Description")]

        public ModelScript ModelScript
        {
            get
            {
                // ModelScripts.GetOrSelect returns null for a null or empty id, returns the cached
                // object when the repository user can see it, and otherwise initialises a new
                // ModelScripts collection with that id and returns GetOnlyOne of it.
                return ModelScripts.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ModelScriptParameter.IDModelScriptProperty), true);
            }
        }
        #endregion

        #region Attributes
        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("Variable name")]
        public string Name
        {
            get
            {
                return this.GetValue<string>(ModelScriptParameter.NameProperty);
            }
            set
            {
                this.ValidatePropertyValue<string>(ModelScriptParameter.NameProperty, value, "Name");
                this.SetValue<string>(ModelScriptParameter.NameProperty, value);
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
                return this.GetValue<string>(ModelScriptParameter.DescriptionProperty);
            }
            set
            {
                this.ValidatePropertyValue<string>(ModelScriptParameter.DescriptionProperty, value, "Description");
                this.SetValue<string>(ModelScriptParameter.DescriptionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Value property.
        /// </summary>
        [CategoryExtension(CategoryConstantsExtension.Attributes)]
        [Description("The variable value or expression that returns a variable value")]
        public string Value
        {
            get
            {
                return this.GetValue<string>(ModelScriptParameter.ValueProperty);
            }
            set
            {
                this.ValidatePropertyValue<string>(ModelScriptParameter.ValueProperty, value, "Value");
                this.SetValue<string>(ModelScriptParameter.ValueProperty, value);
            }
        }
        #endregion
        #endregion

        #region Implementation
        internal override void InitializeDefaultValues(ArrayList data)
        {
            // Only Name gets a default, the empty string; IDModelScript, Description and Value
            // keep whatever the list already holds at their positions.
            data[NameProperty.Index] = string.Empty;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Positions 1 to 4, names and flags match the same-named descriptors in
        /// ModelScriptParameterHistory. The third argument is true only for Description and Value,
        /// and the fourth is 0 for the id and 50, 200 and 255 for the three strings.
        /// </summary>
        public static readonly PropertyDescriptor IDModelScriptProperty = new PropertyDescriptor("IDModelScript", 1, false, 0);
        public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
        public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
        public static readonly PropertyDescriptor ValueProperty = new PropertyDescriptor("Value", 4, true, 255);
        /// <summary>
        /// Built on IDModelScriptProperty, the same descriptor that IsMyParent and
        /// OnObjectParentChanged read the parent id from.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelScriptParameter", "ModelScriptParameter", IDModelScriptProperty);
        /// <summary>
        /// Listed in position order 1 to 4; PropertyDescriptors returns this shared array itself.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = { IDModelScriptProperty, NameProperty, DescriptionProperty, ValueProperty };
        #endregion
    }
}
