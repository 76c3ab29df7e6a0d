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
	/// Metadata object for a project command. Its parent is the project given by IDProject. It
	/// holds the statement to run, whether it returns a result set, and optional source and target
	/// data sources.
	/// </summary>
	public class ProjectCommand : DataObjectBase
	{

		#region PropertyDescriptors

        /// <summary><see cref="PropertyDescriptor"/> for the "IDProject" property of the "ProjectCommand" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDProjectProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDProject", 1, false, 0);
        /// <summary><see cref="PropertyDescriptor"/> for the "Name" property of the "ProjectCommand" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor NameProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Name", 2, false, 50);
        /// <summary><see cref="PropertyDescriptor"/> for the "Description" property of the "ProjectCommand" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor DescriptionProperty = new ZalneZa.Repository.Common.PropertyDescriptor("Description", 3, true, 200);
        /// <summary><see cref="PropertyDescriptor"/> for the "HasResult" property of the "ProjectCommand" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor HasResultProperty = new ZalneZa.Repository.Common.PropertyDescriptor("HasResult", 4, false, 0);
        /// <summary><see cref="PropertyDescriptor"/> for the "IDSourceDatabaseProvider" property of the "ProjectCommand" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDSourceDatabaseProviderProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDSourceDatabaseProvider", 5, true, 0);
        /// <summary><see cref="PropertyDescriptor"/> for the "IDTargetDatabaseProvider" property of the "ProjectCommand" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor IDTargetDatabaseProviderProperty = new ZalneZa.Repository.Common.PropertyDescriptor("IDTargetDatabaseProvider", 6, true, 0);
        /// <summary><see cref="PropertyDescriptor"/> for the "CommandStatement" property of the "ProjectCommand" object.</summary>
        public static readonly ZalneZa.Repository.Common.PropertyDescriptor CommandStatementProperty = new ZalneZa.Repository.Common.PropertyDescriptor("CommandStatement", 15, true, 1073741823);

        /// <summary>
        /// ProjectCommand type.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ProjectCommand", "ProjectCommand", IDProjectProperty);

        /// <summary>
        /// CommandStatement uses index 15, not 7, so positions in the raw row are taken from each
        /// descriptor's index, not from this array's order.
        /// </summary>
        private static readonly ZalneZa.Repository.Common.PropertyDescriptor[] AllDescriptors = {IDProjectProperty, NameProperty, DescriptionProperty, HasResultProperty, IDSourceDatabaseProviderProperty, IDTargetDatabaseProviderProperty, CommandStatementProperty};
		#endregion

        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected internal ProjectCommand() {}

        /// <summary>
        /// Gets a textual version of this object.
        /// </summary>
        public override string IdentificationName { get { return GetValue<string>(NameProperty); } }

        internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }
        internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

        /// <summary>
        /// Capacity of 7 counts the eager properties. CommandStatement is counted separately in
        /// InitialLazyCapacity.
        /// </summary>
        internal override int InitialCapacity { get { return 7; } }
        /// <summary>
        /// One lazy slot, for the large CommandStatement text (maximum length 1073741823).
        /// </summary>
        internal override int InitialLazyCapacity{ get { return 1; } }
        internal override void Cleanup() { RawData.Invalidate(); }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// Saves only when the object is valid and checked out or new. Returns false only when that
        /// save fails, and no child collections are saved.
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
        /// A null parent matches. Otherwise the parent's Id must equal IDProject as seen by the
        /// given user.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDProjectProperty))
            {
                return true;
            }
            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Reattaches the object under the project now in IDProject for this user.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDProjectProperty));
        }
		#endregion

		#region Linked Collection
		/// <summary>
		/// Gets a <see cref="ProjectCommandHistories">history collection</see> of this object.
		/// </summary>
		public ProjectCommandHistories History { get { return Repository.Factory.CreateProjectCommandHistories(Repository, this); } }
	    #endregion
		#region Instance Properties
		#region ID Parent

        /// <summary>
        /// Gets/Sets the value of the IDProject parent.
        /// </summary>
        public ZalneZa.Common.ObjectId IDProject
		{
            get { return GetValue<ZalneZa.Common.ObjectId>(IDProjectProperty); }
			set
            {
                ValidatePropertyValue(IDProjectProperty, value, "IDProject");

                SetValue<ZalneZa.Common.ObjectId>(IDProjectProperty, value);

                // Runs after SetValue, so the parent change uses the new IDProject.
                OnObjectParentChanged(CurrentUser);
            }
		}

        /// <summary>
        /// Gets the IDProject parent.
        /// </summary>
        public Project Project
        {
            // Resolved on each read. Null when IDProject is empty or the project is not visible.
            get { return Projects.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(IDProjectProperty), true); }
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
                ValidatePropertyValue(NameProperty, value, "Name");

                SetValue<string>(NameProperty, value);
            }
        }
        #endregion
        #region Description

        /// <summary>
        /// <para>Gets/Sets the Description.</para>
        /// <para>Description.</para>
        /// </summary>
        public string Description
        {
            get { return GetValue<string>(DescriptionProperty); }
            set
            {
                ValidatePropertyValue(DescriptionProperty, value, "Description");

                SetValue<string>(DescriptionProperty, value);
            }
        }
        #endregion

        #region HasResult

        /// <summary>
        /// <para>Gets/Sets the HasResult.</para>
        /// <para>Defines if the command returns a result set.</para>
        /// </summary>
        public bool HasResult
        {
            get { return GetValue<bool>(HasResultProperty); }
            set
            {
                ValidatePropertyValue(HasResultProperty, value, "HasResult");

                SetValue<bool>(HasResultProperty, value);
            }
        }
        #endregion
		#region ID ReferencedDatabaseProvider

        /// <summary>
        /// Gets the IDSourceDatabaseProvider related object ID.
        /// </summary>
        public ZalneZa.Common.ObjectId SourceDatabaseProviderID
		{
            get { return GetValue<ZalneZa.Common.ObjectId>(IDSourceDatabaseProviderProperty); }
            // Internal setter stores the id without the object validation done by
            // SourceDatabaseProvider's setter.
            internal set { SetValue<ZalneZa.Common.ObjectId>(IDSourceDatabaseProviderProperty, value); }
		}

        /// <summary>
        /// Gets/Sets the value of the IDSourceDatabaseProvider reference.
        /// </summary>
        public ProjectDataSource SourceDatabaseProvider
		{
            // Null when no source is set or it is not visible.
            get { return ProjectDataSources.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(IDSourceDatabaseProviderProperty), true); }
			set
            {
                // Validate the new value
                ValidateObjectPropertyValue(IDSourceDatabaseProviderProperty, value, "SourceDatabaseProvider");

                // Obtain new reference
                ZalneZa.Common.ObjectId targetId = (value != null) ? value.Id : null;

                // Set the new reference
                SetValue(IDSourceDatabaseProviderProperty, targetId);
			}
		}
		#endregion
		#region ID ReferencedDatabaseProvider  [2]

        /// <summary>
        /// Gets the IDTargetDatabaseProvider related object ID.
        /// </summary>
        public ZalneZa.Common.ObjectId TargetDatabaseProviderID
		{
            get { return GetValue<ZalneZa.Common.ObjectId>(IDTargetDatabaseProviderProperty); }
            // Internal setter stores the id without the object validation done by
            // TargetDatabaseProvider's setter.
            internal set { SetValue<ZalneZa.Common.ObjectId>(IDTargetDatabaseProviderProperty, value); }
		}

        /// <summary>
        /// Gets/Sets the value of the IDTargetDatabaseProvider reference.
        /// </summary>
        public ProjectDataSource TargetDatabaseProvider
		{
            // Source and target both resolve through ProjectDataSources, and they may refer to the
            // same data source.
            get { return ProjectDataSources.GetOrSelect(Repository, GetValue<ZalneZa.Common.ObjectId>(IDTargetDatabaseProviderProperty), true); }
			set
            {
                // Validate the new value
                ValidateObjectPropertyValue(IDTargetDatabaseProviderProperty, value, "TargetDatabaseProvider");

                // Obtain new reference
                ZalneZa.Common.ObjectId targetId = (value != null) ? value.Id : null;

                // Set the new reference
                SetValue(IDTargetDatabaseProviderProperty, targetId);
			}
		}
		#endregion

        #region CommandStatement

        /// <summary>
        /// <para>Gets/Sets the CommandStatement.</para>
        /// <para>Command to be executed.</para>
        /// </summary>
        public string CommandStatement
        {
            // Lazy property, so reading it may require loading the value on first access.
            get { return GetValue<string>(CommandStatementProperty); }
            set
            {
                ValidatePropertyValue(CommandStatementProperty, value, "CommandStatement");

                SetValue<string>(CommandStatementProperty, value);
            }
        }
        #endregion
		#endregion

        /// <summary>
        /// Name and HasResult are non-nullable, so new commands start with an empty name and
        /// HasResult set to false.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data) {
            data[NameProperty.Index] = string.Empty;
            data[HasResultProperty.Index] = false;
        }

		#region Validation

		#endregion
	}
}
