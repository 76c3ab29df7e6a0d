/*
 * Defines a ModelView data object whose values (IDModel, Name, Description, IDProjectCommand) sit
 * in RawData at the indexes of the static descriptors; IDModel links it to its parent model.
 * Getters read through GetValue. Setters validate with ValidatePropertyValue or
 * ValidateObjectPropertyValue before SetValue. Changing IDModel also calls OnObjectParentChanged,
 * which applies the new parent. Model and ProjectCommand turn stored ids into objects through
 * GetOrSelect lookups, which try the cache first. The object has no child collections, so the
 * collection hooks are empty and saving covers only the object itself.
 */
using System;
using System.Collections;

using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// The parent is a model, named by IDModel, which ObjectType declares as the parent property.
	/// </summary>
	public class ModelView : DataObjectBase
	{

		#region PropertyDescriptors

        /// <summary><see cref="PropertyDescriptor"/> for the "IDModel" property of the "ModelView" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDModelProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDModel", 1, false, 0);
        /// <summary><see cref="PropertyDescriptor"/> for the "Name" property of the "ModelView" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Name", 2, false, 50);
        /// <summary><see cref="PropertyDescriptor"/> for the "Description" property of the "ModelView" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Description", 3, true, 200);
        /// <summary><see cref="PropertyDescriptor"/> for the "IDProjectCommand" property of the "ModelView" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDProjectCommandProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDProjectCommand", 4, true, 0);

        /// <summary>
        /// ModelView type.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelView", "ModelView", IDModelProperty);

        /// <summary>
        /// Returned by PropertyDescriptors, so a property added without an entry here is left out
        /// of that list.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor[] AllDescriptors = {IDModelProperty, NameProperty, DescriptionProperty, IDProjectCommandProperty};
		#endregion

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected internal ModelView() {}

        /// <summary>
        /// Gets a textual version of this object.
        /// </summary>
        public override string IdentificationName { get { return GetValue<string>(NameProperty); } }

        /// <summary>
        /// Every instance shares the single static ObjectType.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

        /// <summary>
        /// Returns 5, one more than the four descriptors, whose indexes run from 1 to 4.
        /// </summary>
        internal override int InitialCapacity { get { return 5; } }
        /// <summary>
        /// Cleanup only invalidates the raw data; there are no child collections to release.
        /// </summary>
        internal override void Cleanup() { RawData.Invalidate(); }

        /// <summary>
        /// Empty because this type owns no child collections.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <summary>
        /// Child insert notifications are ignored, since there is no child collection to add them
        /// to.
        /// </summary>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <summary>
        /// Returns false: no child object is ever accepted.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// Update runs only for a valid object that is checked out or new. Any other object reports
        /// success without calling Update. A failed Update makes the method return false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

		#region Parent

        /// <summary>
        /// A null candidate always counts as the parent. Otherwise the candidate's id is compared
        /// with the IDModel value as seen by the given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the object under the parent named by the IDModel value read for that user.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
        }
		#endregion

		#region Linked Collection
		/// <summary>
		/// Gets a <see cref="ModelViewHistories">history collection</see> of this object.
		/// </summary>
		public ModelViewHistories History { get { return Repository.Factory.CreateModelViewHistories(Repository, this); } }
	    #endregion
		#region Instance Properties
		#region ID Parent

        /// <summary>
        /// Gets/Sets the value of the IDModel parent.
        /// </summary>
        public ZalneZa.Common.ObjectId IDModel
		{
            get { return GetValue<ZalneZa.Common.ObjectId>(IDModelProperty); }
			set
            {
                // Order matters: the value is validated, then written, and only then does
                // OnObjectParentChanged read it back to apply the new parent.
                ValidatePropertyValue(IDModelProperty, value, "IDModel");

                SetValue<ZalneZa.Common.ObjectId>(IDModelProperty, value);

                OnObjectParentChanged(CurrentUser);
            }
		}

        /// <summary>
        /// Gets the IDModel parent.
        /// </summary>
        public Model Model
        {
            // Resolves the parent on every access and gives null when IDModel is null or empty.
            get { return Models.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(IDModelProperty), true); }
        }
		#endregion

        #region Name

        /// <summary>
        /// <para>Gets/Sets the Name.</para>
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(NameProperty); }
            set
            {
                // Name may be at most 50 long under its descriptor, and validation runs before the
                // write.
                ValidatePropertyValue(NameProperty, value, "Name");

                SetValue<string>(NameProperty, value);
            }
        }
        #endregion

        #region Description

        /// <summary>
        /// <para>Gets/Sets the Description.</para>
        /// <para>Description and comments.</para>
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(DescriptionProperty); }
            set
            {
                // Description is the nullable descriptor with a length of 200.
                ValidatePropertyValue(DescriptionProperty, value, "Description");

                SetValue<string>(DescriptionProperty, value);
            }
        }
        #endregion
		#region ID ReferencedCommand

        /// <summary>
        /// Gets the IDProjectCommand related object ID.
        /// </summary>
        public ZalneZa.Common.ObjectId ProjectCommandID
		{
            get { return GetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty); }
            // The internal setter stores the id directly, without the validation step the
            // ProjectCommand setter runs.
            internal set { SetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty, value); }
		}

        /// <summary>
        /// Gets/Sets the value of the IDProjectCommand reference.
        /// </summary>
        public ProjectCommand ProjectCommand
		{
            // Returns null when no command id is stored, because GetOrSelect rejects null or empty
            // ids.
            get { return ProjectCommands.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(IDProjectCommandProperty), true); }
			// Assigning null stores a null id and clears the reference; only the id of a given
			// object is stored, not the object.
			set
            {
                // Validate the new value
                ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand");

                // Obtain new reference
                ZalneZa.Common.ObjectId targetId = (value != null) ? value.Id : null;

                // Set the new reference
                SetValue(IDProjectCommandProperty, targetId);
			}
		}
		#endregion
		#endregion

        /// <summary>
        /// A new object starts with an empty Name rather than null; other slots keep what the data
        /// list holds.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data) {
            data[NameProperty.Index] = string.Empty;
        }

		#region Validation

		#endregion
	}
}
