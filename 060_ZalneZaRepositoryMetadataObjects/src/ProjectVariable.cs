using System;
using System.Collections;

using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.ContentPackages;


namespace ZalneZa.Repository.Metadata.Objects
{


	/// <summary>
	/// <para>
	/// A Variable is used to find and identify other objects. To identify an object, the variable must first be assigned the object as its value with one or more selectors if the object has more than one element. &lt;p&gt;
	/// &lt;p&gt;
	/// The Variables are used to name objects, because labels are never unique, and then find that object using the name of the variable. The object selectors, methods and roles within a Variable identify an object regardless of its label.&lt;p&gt;
	/// Variables are most commonly used with the Macro object to identify a specific object to open using DorverenLaunchPad.&lt;p&gt;
	/// &lt;p&gt;
	/// Variables exist per Project.&lt;p&gt;
	/// </para>
	/// </summary>
	public class ProjectVariable : DataObjectBase
	{
		public static readonly ObjectDescriptorClasses.ProjectVariable ObjectType = ObjectDescriptors.ProjectVariable;

		private ProjectVariableRoleValues		_collProjectVariableRoleValues;
		private ProjectVariableValues		_collProjectVariableValues;

		/// <summary>
		/// <para>
		/// Returns the global assigned ProjectGlobalVariableValue. If no global values was set the method
		/// returns null.
		/// </para>
		/// <para>
		/// @remarks If multiple variable values of context "global" are setn for the current user, the version with minimial uculture distance
		/// will be returned. Therefore the identifier Role Id must be explicitly zero (AND NOT "is null").
		/// </para>
		/// </summary>
		/// <returns>ProjectGlobalVariableValue</returns>
		/// <remarks>
		/// This method returns the global version of the value. The returned entity's method "GetUsageCounter" returns zero,
		/// if the value is not used in any slide. So, if zero is returned, the current user have sufficient right to persist the return value.
		/// </remarks>
		public ProjectVariableRoleValue GetGlobalValue()
		{
			// An unsaved variable cannot have stored values, so no query is made.
			if (ObjectId.IsNullOrEmpty(Id)) return null;

			ProjectVariableRoleValues collValues = Repository.Factory.CreateProjectVariableRoleValues(null, true);

			if (collValues != null)
			{
				// A global value is one with no role: the role id is either ObjectId.Empty or
				// null, and both forms are accepted.
				SelectionFilter global =
					new SelectionFilter(ProjectVariableRoleValue.ObjectType.Properties.IDProjectVariable, CompareLogic.Equal, Id)
					.And(
						new SelectionFilter(ProjectVariableRoleValue.ObjectType.Properties.IDRole, CompareLogic.Equal, ObjectId.Empty)
						.Or(ProjectVariableRoleValue.ObjectType.Properties.IDRole, NullCompareLogic.IsNull)
					);

				collValues.Init(global);
				// At most one global value is expected for a variable.
				return collValues.GetOnlyOne();
			}

			return null;
		}

		/// <summary>
		/// <para>
		/// Returns the content of value assigned to this variable. If no value was assigned, the method
		/// returns null.
		/// </para>
		/// <para>
		/// @remarks If called by GetEffectiveContent, the Observer userId from the global settings is used.
		/// Otherwise the CurrentUser is used.
		/// </para>
		/// </summary>
		/// <param name="reporting">Reporting</param>
		/// <returns>string</returns>
		/// <remarks>
		/// This method returns the global version of the value. The returned entity's method "GetUsageCounter" returns zero,
		/// if the value is not used in any slide. So, if zero is returned, the current user have sufficient right to persist the return value.
		/// @exceptions <see cref="System.ArgumentNullException">reporting was NULL.</see>.
		/// </remarks>
		public string GetEffectiveContent(Reporting reporting)
		{
			// The effective value may be either a per-user value or a role value; any other type
			// yields null.
			DataObjectBase value = GetEffectiveValue(reporting);
			if (value == null) return null;
			if (value is ProjectVariableValue) return ((ProjectVariableValue)value).Content;
			if (value is ProjectVariableRoleValue) return ((ProjectVariableRoleValue)value).Content;
			return null;
		}

		/// <summary>
		/// <para>
		/// Returns the effective assigned value. If no value was assigned, the method
		/// returns null.
		/// </para>
		/// <para>
		/// @remarks If called by GetEffectiveContent, the Observer userId from the global settings is used.
		/// Otherwise the CurrentUser is used.
		/// </para>
		/// </summary>
		/// <param name="reporting">Reporting</param>
		/// <returns>DataObjectBase</returns>
		/// <remarks>
		/// This method returns the global version of the value. The returned entity's method "GetUsageCounter" returns zero,
		/// if the value is not used in any slide. So, if zero is returned, the current user have sufficient right to persist the return value.
		/// @exceptions <see cref="System.ArgumentNullException">reporting was NULL.</see>.
		/// </remarks>
		public DataObjectBase GetEffectiveValue(Reporting reporting)
		{
			// The null check comes first so a missing reporting argument throws even for an
			// unsaved variable.
			ArgumentValidator.IsNotNull( "reporting", reporting );

			if (ObjectId.IsNullOrEmpty(Id)) return null;
			Project project = Project;
			// Without a valid project there is nothing to resolve the value against, so null is
			// returned.
			if (project == null || !project.IsValid) return null;
			return project.GetEffectiveVariableValue(reporting, this);
		}

		/// <summary>
		/// <para>
		/// Creates a user defined value from the given content, and adds it to the variable. If a variable value for the current user is already existing, the existing
		/// variable value will be replaced by this variable value.
		/// </para>
		/// <para>
		/// @remarks If no project is active, the value is globally saved withb context Variable.
		/// </para>
		/// </summary>
		/// <param name="content">string</param>
		/// <param name="checkin">Return</param>
		/// <returns>ProjectVariableValue</returns>
		/// <remarks>
		/// @exceptions <see cref="System.Spinit.Repository.Metadata.Objects.Projects.UnableToCheckinException">Checkin was unable, because the users has not enough rigth to do that.</see>.
		/// </remarks>
		public ProjectVariableValue CreateUserValue(string content, bool checkin = false)
		{
			// A fresh value is always created first; an existing value for the same user surfaces
			// as MemberAlreadyExistsException on save.
			ProjectVariableValues variableValues = Repository.Factory.CreateProjectVariableValues(this, true);
			if (variableValues == null) return null;
			ProjectVariableValue value = variableValues.Add();
			// The value is tied to the current user, which is what makes it a per-user value.
			value.AuthorizationObject = Metadata.User;
			using (ITransaction transaction = Metadata.BeginTransaction())
			{
				try
				{
					UpdateUserVariableValue(value, content, checkin);
				}
				catch (MemberAlreadyExistsException)
				{
					// On a duplicate the stored value for this user is loaded and updated instead;
					// if none is found, null is returned and nothing is written.
					value = SelectVariableValue();
					if (value != null)
					{
						UpdateUserVariableValue(value, content, checkin);
					}
				}

				// The commit happens only if neither update threw, so a failed save rolls back
				// inside the using block.
				transaction.Commit();
			}
			return value;
		}

		private ProjectVariableValue SelectVariableValue()
		{
			ProjectVariableValues values = Repository.Factory.CreateProjectVariableValues(this, false);
			// Both ids are compared as upper-case strings, matching how collections filter by id
			// elsewhere in this class.
			values.Init(ProjectVariableValue.ObjectType.Properties.IDProjectVariable, Id.ToString().ToUpper(), ProjectVariableValue.ObjectType.Properties.IDUser, Metadata.User.Id.ToString().ToUpper());
			return values.GetOnlyOne();
		}

		private void UpdateUserVariableValue(ProjectVariableValue value, string content, bool checkin)
		{
			// Stored values must be checked out before editing; a new value is written directly.
			if (!value.IsNew)
			{
				value.Checkout(true);
			}
			value.Content = content;
			// With checkin the change is written and released in one step; otherwise it stays
			// checked out after the update.
			if (checkin)
			{
				value.Checkin(true);
			}
			else
			{
				value.Update(true);
			}

			// The project's cached value for this variable is replaced so later effective-value
			// lookups see the new content; this requires Project to be non-null.
			Project.ReplaceUserVariableValue(this, value);
		}

		#region Constructor

		protected internal ProjectVariable() {}

		#endregion Constructor

		#region DataObjectBase Implementation

		public override string IdentificationName
		{
			get { return GetValue<string>( ObjectType.Properties.Name ); }
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity { get { return 9; } }

		protected override bool MakeNameUnique { get { return true; } }

		#region Cleanup Management

		internal override void Cleanup()
		{
			_collProjectVariableRoleValues = null;
			_collProjectVariableValues = null;

			RawData.Invalidate();
		}

		internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType )
		{
			if( _collProjectVariableRoleValues != null ) _collProjectVariableRoleValues.Invalidate( recursive, keepPrivateData, invalidationType );
			if( _collProjectVariableValues != null ) _collProjectVariableValues.Invalidate( recursive, keepPrivateData, invalidationType );

		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if( _collProjectVariableRoleValues != null ) _collProjectVariableRoleValues.UnloadLazyProperties( true );
			if( _collProjectVariableValues != null ) _collProjectVariableValues.UnloadLazyProperties( true );

		}

		internal override void OnChildObjectAdded( ObjectInsertedNotification notification )
		{
			ObjectDescriptor	childObjectType = notification.ObjectTypePacket.Unwrap();

			// Each notification targets exactly one child type, so only the matching loaded
			// collection is touched; unloaded collections pick up the object when they load.
			if( _collProjectVariableRoleValues != null && childObjectType.Equals( ObjectDescriptors.ProjectVariableRoleValue ) )
			{
				_collProjectVariableRoleValues.OnObjectAdded( notification );
			}
			else if( _collProjectVariableValues != null && childObjectType.Equals( ObjectDescriptors.ProjectVariableValue ) )
			{
				_collProjectVariableValues.OnObjectAdded( notification );
			}
		}

		internal override void OnChildObjectsInBulkAdded( ObjectDescriptor childObjectType )
		{
			// Both checks run independently, but a single type can match only one of them.
			if( _collProjectVariableRoleValues != null && childObjectType.Equals( ObjectDescriptors.ProjectVariableRoleValue ) )
			{
				_collProjectVariableRoleValues.Invalidate( false, true, InvalidationType.Normal );
			}

			if( _collProjectVariableValues != null && childObjectType.Equals( ObjectDescriptors.ProjectVariableValue ) )
			{
				_collProjectVariableValues.Invalidate( false, true, InvalidationType.Normal );
			}
		}

		internal override bool AddChildObject( DataObjectBase dataObject, bool initializeCollection )
		{
			ObjectDescriptor	childObjectType = dataObject.GetObjectType();
			// Role values and per-user values go to separate collections; an unknown child type
			// returns false.
			if( childObjectType.Equals( ObjectDescriptors.ProjectVariableRoleValue ) ) return ( _collProjectVariableRoleValues != null || initializeCollection ) && ProjectVariableRoleValues.Add( dataObject );

			if( childObjectType.Equals( ObjectDescriptors.ProjectVariableValue ) ) return ( _collProjectVariableValues != null || initializeCollection ) && ProjectVariableValues.Add( dataObject );


			return false;
		}

		#endregion Cleanup

		#region Updating

		internal override bool PerformUpdate( bool recursive, bool throwException, bool immediateCheckin )
		{
			if( IsValid )
			{
				if( IsCheckedout || IsNew )
				{
					if( !UpdateData( throwException, immediateCheckin ) ) return false;

				}

				// Role values are written before per-user values; the first failure stops the
				// update and returns false.
				if( recursive && _collProjectVariableRoleValues != null && !_collProjectVariableRoleValues.UpdateChilds( recursive, throwException, immediateCheckin ) ) return false;

				if( recursive && _collProjectVariableValues != null && !_collProjectVariableValues.UpdateChilds( recursive, throwException, immediateCheckin ) ) return false;

			}


			return true;
		}

		#endregion Updating

		#region FilterData

		internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
		{
			if( parentObject == null ) return true;

			// A variable's only parent is its project.
			if( parentObject.Id == RawData.GetValue<ObjectId>( user, ObjectType.Properties.IDProject ) ) return true;


	    return false;
		}

		internal override void OnObjectParentChanged( UserDescriptor user )
		{
            ApplyParentChanges( RawData.GetValue<ObjectId>( user, ObjectType.Properties.IDProject ) );
	    }

		#endregion FilterData

		#region LoadFromBulk

		internal override void LoadDataFromBulk( System.Collections.Generic.Dictionary<ObjectDescriptor, BulkLoadData> bulkData )
		{
				// Each child collection is loaded only when the bulk data holds entries of its
				// type, so an absent type does not force a query.
				if( bulkData.ContainsKey( ProjectVariableRoleValue.ObjectType ) ) ProjectVariableRoleValues.LoadDataFromBulk( bulkData );
				if( bulkData.ContainsKey( ProjectVariableValue.ObjectType ) ) ProjectVariableValues.LoadDataFromBulk( bulkData );
		}


		#endregion LoadFromBulk

		#endregion DataObjectBase Implementation

		#region History

		public ProjectVariableHistories History
		{
			get { return Repository.Factory.CreateProjectVariableHistories( Repository, this ); }
		}

		#endregion History

		#region Properties

		/// <summary>
		/// <para>
		/// Name [0..*], Mandatory(false), Unique( false ), RegularExpressionName( Default ).
		/// </para>
		/// <para>
		/// The name of a Variable.
		/// </para>
		/// </summary>
		public string Name { get { return GetValue<string>( ObjectType.Properties.Name ); } set { ValidatePropertyValue( ObjectType.Properties.Name, value, "Name" ); SetValue( ObjectType.Properties.Name, value ); } }

		/// <summary>
		/// <para>
		/// Description [0..*], Mandatory(false), Unique( false ), RegularExpressionName( Default ).
		/// </para>
		/// <para>
		/// Description of Variable.
		/// </para>
		/// </summary>
		public string Description { get { return GetValue<string>( ObjectType.Properties.Description ); } set { ValidatePropertyValue( ObjectType.Properties.Description, value, "Description" ); SetValue( ObjectType.Properties.Description, value ); } }

		/// <summary>
		/// <para>
		/// ID of project object.
		/// </para>
		/// </summary>
		public ObjectId IDProject { get { return GetValue<ObjectId>( ObjectType.Properties.IDProject ); } set { ValidatePropertyValue( ObjectType.Properties.IDProject, value, "IDProject" ); SetValue( ObjectType.Properties.IDProject, value ); OnObjectParentChanged( CurrentUser ); } }

		/// <summary>
		/// <para>
		/// Project object.
		/// </para>
		/// </summary>
		public Project Project { get { return Projects.GetOrSelect( Repository, GetValue<ObjectId>(ObjectType.Properties.IDProject), true ); } }

		/// <summary>
		/// <para>
		/// The previous name.
		/// </para>
		/// </summary>
		public string OldName { get { return GetValue<string>( ObjectType.Properties.OldName ); } set { ValidatePropertyValue( ObjectType.Properties.OldName, value, "OldName" ); SetValue( ObjectType.Properties.OldName, value ); } }

		/// <summary>
		/// <para>
		/// Specifies the "persistency" of context-values for this variable. Default is 0 - keeping no definition and using always the latest context value. Other values defines an amount of seconds for the persistency.
		/// </para>
		/// </summary>
		public int Persistency { get { return GetValue<int>( ObjectType.Properties.Persistency ); } set { ValidatePropertyValue( ObjectType.Properties.Persistency, value, "Persistency" ); SetValue( ObjectType.Properties.Persistency, value ); } }

		/// <summary>
		/// <para>
		/// In context of SystemContent this is the ID of the system object the ContentObject is part of.
		/// </para>
		/// </summary>
		public ObjectId ProjectContentID { get{ return GetValue<ObjectId>( ObjectType.Properties.IDProjectContent ); } internal set{ SetValue( ObjectType.Properties.IDProjectContent, value ); } }

		/// <summary>
		/// <para>
		/// In context of SystemContent this is the ID of the system object the ContentObject is part of.
		/// </para>
		/// </summary>
		public ProjectContent ProjectContent
		{
			get
			{
				return ProjectContents.GetOrSelect( Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true );
			}
			set
			{
				ValidateObjectPropertyValue( ObjectType.Properties.IDProjectContent, value, "ProjectContent" );
				ObjectId id = value != null ? value.Id : null;
				SetValue( ObjectType.Properties.IDProjectContent, id );
			}
		}

		public ProjectContentState ProjectContentState { get { return (ProjectContentState)GetValue<int>( ObjectType.Properties.ProjectContentState ); } set { ValidatePropertyValue( ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState" ); SetValue( ObjectType.Properties.ProjectContentState, (int)value ); } }

		/// <summary>
		/// <para>
		/// TRUE, if the ContentObject is protected, otherwise FALSE.
		/// </para>
		/// </summary>
		public bool IsProjectContentProtected { get { return GetValue<bool>( ObjectType.Properties.IsProjectContentProtected ); } set { ValidatePropertyValue( ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected" ); SetValue( ObjectType.Properties.IsProjectContentProtected, value ); } }

		internal override ContentObjectSetting ContentSetting { get { return new ContentObjectSetting( ProjectContent, ProjectContentState, IsProjectContentProtected ); } }

		/// <summary>
		/// <para>
		/// A role-based value of a variable that applies to users with a specific role.
		/// </para>
		/// </summary>
		public ProjectVariableRoleValues ProjectVariableRoleValues { get { return EnsureInitialized( ref _collProjectVariableRoleValues, () =>{ ProjectVariableRoleValues collObjects = null; if( Id != null ) { collObjects = Repository.Factory.CreateProjectVariableRoleValues( this, false ); collObjects.IsPartiallyLoaded = IsPartiallyLoaded; collObjects.Init( ProjectVariableRoleValue.ObjectType.Properties.IDProjectVariable, Id.ToString().ToUpper() ); } return collObjects; } ); } }

		/// <summary>
		/// <para>
		/// Represents a user-based value of a Variable. A ProjectUserVariableValue can only exist for one user.
		/// </para>
		/// </summary>
		public ProjectVariableValues ProjectVariableValues { get { return EnsureInitialized( ref _collProjectVariableValues, () =>{ ProjectVariableValues collObjects = null; if( Id != null ) { collObjects = Repository.Factory.CreateProjectVariableValues( this, false ); collObjects.IsPartiallyLoaded = IsPartiallyLoaded; collObjects.Init( ProjectVariableValue.ObjectType.Properties.IDProjectVariable, Id.ToString().ToUpper() ); } return collObjects; } ); } }

		#endregion Properties

		#region SetDefaultValues
		internal override void InitializeDefaultValues( ArrayList data )
		{
									data[ObjectType.Properties.Name.Index] = string.Empty;
			// Persistency 0 means no stored context value is kept and the latest one is always
			// used.
			data[ObjectType.Properties.Persistency.Index] = 0;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#endregion SetDefaultValues

	}
}
