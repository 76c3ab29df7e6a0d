/*
 * Holds one member of a string hierarchy tree as a repository data object whose fields are read
 * and written through GetValue and SetValue, keyed by the ObjectType descriptor. The parent link
 * is stored as IDs. A member with a null IDParentStringHierarchyMember sits directly under its
 * ProjectStringHierarchy. Any other member sits under the member that ID names. Child members live
 * in a lazily built collection, and the base-class hooks for cleanup, invalidation, notifications,
 * bulk loading and recursive update forward to it. Changing either parent ID calls
 * OnObjectParentChanged, so the object is attached to its new parent.
 */
using ZalneZa.Repository.Common.Exceptions;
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
	/// StringHierarchyMembers are items in a StringHierarchy-object. A StringHierarchyMember can contain sub StringHierarchyMembers. StringHierarchyMembers are organized the way a hierarchy structure would be built - where each StringHierarchyMember may have a parent and children elements.
	/// </para>
	/// </summary>
	public class ProjectStringHierarchyMember : DataObjectBase
	{
		/// <summary>
		/// Descriptor shared by every instance; its Properties entries supply the keys for all
		/// getters and setters and the indices used in InitializeDefaultValues.
		/// </summary>
		public static readonly ObjectDescriptorClasses.ProjectStringHierarchyMember ObjectType = ObjectDescriptors.ProjectStringHierarchyMember;

		/// <summary>
		/// Backing field for the child collection. It stays null until
		/// ProjectStringHierarchyMembers is first read and is reset to null by Cleanup, so the
		/// hooks below test it first and avoid loading children only to invalidate them.
		/// </summary>
		private ProjectStringHierarchyMembers		_collProjectStringHierarchyMembers;

		public ProjectStringHierarchyMember ParentStringHierarchyMember 
		{
			get
			{
				ObjectId parentId = GetValue<ObjectId>( ObjectType.Properties.IDParentStringHierarchyMember );
				// Resolves the stored parent-member ID through the repository, loading the object
				// if needed.
				return ProjectStringHierarchyMembers.GetOrSelect( Repository, parentId, true );
			}
			set
			{
				if( value != null )
				{
                    // The parent must come from the very same repository instance, compared by
                    // reference. A member from another repository raises
                    // InconsistentMemberPropertyException with both registration IDs.
                    if (object.ReferenceEquals(Repository, value.Repository))
					{
						// Goes through the IDParentStringHierarchyMember property rather than
						// SetValue, so the value is validated and OnObjectParentChanged runs.
						IDParentStringHierarchyMember = value.Id;
					}
					else
					{
						throw new InconsistentMemberPropertyException( GetType(), InconsistentMemberPropertyException.Property.Root, ObjectType, Repository.Registration.Id, value.Repository.Registration.Id );
					}
				}
				else
				{
					// A null parent is rejected, so this setter can never turn a member into a
					// root member.
					throw new ArgumentNullException( "ParentStringHierarchyMemberProperty" );
				}
			}
		}

		#region Constructor

		protected internal ProjectStringHierarchyMember() {}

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
			// Dropping the reference makes the next read of ProjectStringHierarchyMembers build a
			// new collection.
			_collProjectStringHierarchyMembers = null;

			RawData.Invalidate();
		}

		internal override void InvalidateCollections( bool recursive, bool keepPrivateData, InvalidationType invalidationType )
		{
			if( _collProjectStringHierarchyMembers != null ) _collProjectStringHierarchyMembers.Invalidate( recursive, keepPrivateData, invalidationType );

		}

		protected override void FreeChildUnchangedLazyProperties()
		{
			if( _collProjectStringHierarchyMembers != null ) _collProjectStringHierarchyMembers.UnloadLazyProperties( true );

		}

		internal override void OnChildObjectAdded( ObjectInsertedNotification notification )
		{
			ObjectDescriptor	childObjectType = notification.ObjectTypePacket.Unwrap();

			// Only inserts of this same object type are forwarded, and only to a collection that
			// already exists; otherwise the notification is ignored here.
			if( _collProjectStringHierarchyMembers != null && childObjectType.Equals( ObjectDescriptors.ProjectStringHierarchyMember ) )
			{
				_collProjectStringHierarchyMembers.OnObjectAdded( notification );
			}
		}

		internal override void OnChildObjectsInBulkAdded( ObjectDescriptor childObjectType )
		{
			if( _collProjectStringHierarchyMembers != null && childObjectType.Equals( ObjectDescriptors.ProjectStringHierarchyMember ) )
			{
				// A bulk insert is not merged item by item. The existing collection is invalidated
				// non-recursively, with keepPrivateData true.
				_collProjectStringHierarchyMembers.Invalidate( false, true, InvalidationType.Normal );
			}
		}

		internal override bool AddChildObject( DataObjectBase dataObject, bool initializeCollection )
		{
			ObjectDescriptor	childObjectType = dataObject.GetObjectType();
			// A child is added only if the collection already exists or initializeCollection is
			// true; in that case reading ProjectStringHierarchyMembers creates the collection
			// first. Any other child type returns false.
			if( childObjectType.Equals( ObjectDescriptors.ProjectStringHierarchyMember ) ) { return ( _collProjectStringHierarchyMembers != null || initializeCollection ) && ProjectStringHierarchyMembers.Add( dataObject ); }


			return false;
		}

		#endregion Cleanup

		#region Updating

		/// <summary>
		/// An invalid object writes nothing and still reports success.
		/// </summary>
		internal override bool PerformUpdate( bool recursive, bool throwException, bool immediateCheckin )
		{
			if( IsValid )
			{
				if( IsCheckedout || IsNew )
				{
					// The object's own data is saved only when it is checked out or new. A failure
					// returns false before any child is updated.
					if( !UpdateData( throwException, immediateCheckin ) ) return false;

				}

				// Children are updated only for a recursive call on an existing collection. The
				// first child failure stops the update and returns false.
				if( recursive && _collProjectStringHierarchyMembers != null && !_collProjectStringHierarchyMembers.UpdateChilds( recursive, throwException, immediateCheckin ) ) return false;

			}


			return true;
		}

		#endregion Updating

		#region FilterData

		internal override bool IsMyParent( UserDescriptor user, DataObjectBase parentObject )
		{
			// A null parent matches every member.
			if( parentObject == null ) return true;

			// A member counts as a child of its hierarchy only while its parent-member ID is null,
			// that is, when it is a root. A member whose parent ID names member M is matched by M
			// alone, not by the hierarchy.
			if( parentObject.Id == RawData.GetValue<ObjectId>( user, ObjectType.Properties.IDProjectStringHierarchy ) && ExtraCollectionFilter( user, ObjectType.Properties.IDParentStringHierarchyMember, NullCompareLogic.IsNull ) ) return true;


			// Otherwise the member matches the member named by its stored parent ID.
			if( parentObject.Id == RawData.GetValue<ObjectId>( user, ObjectType.Properties.IDParentStringHierarchyMember ) ) return true;


	    return false;
		}

		internal override void OnObjectParentChanged( UserDescriptor user )
		{

			// A root member is also attached to its hierarchy. The call below then runs for the
			// parent-member ID in every case.
			if( ExtraCollectionFilter( user, ObjectType.Properties.IDParentStringHierarchyMember, NullCompareLogic.IsNull ) )
			{
            	ApplyParentChanges( RawData.GetValue<ObjectId>( user, ObjectType.Properties.IDProjectStringHierarchy ) );
			}

			ApplyParentChanges( RawData.GetValue<ObjectId>( user, ObjectType.Properties.IDParentStringHierarchyMember ) );

	    }

		#endregion FilterData

		#region LoadFromBulk

		internal override void LoadDataFromBulk( System.Collections.Generic.Dictionary<ObjectDescriptor, BulkLoadData> bulkData )
		{
				// The collection is touched only when the bulk data holds entries of this type.
				// Reading the property builds the collection if it is absent.
				if( bulkData.ContainsKey( ObjectType ) ) ProjectStringHierarchyMembers.LoadDataFromBulk( bulkData );
		}


		#endregion LoadFromBulk

		#endregion DataObjectBase Implementation

		#region History

		public ProjectStringHierarchyMemberHistories History
		{
			// A new histories object is created by the factory on every read; nothing is cached.
			get { return Repository.Factory.CreateProjectStringHierarchyMemberHistories( Repository, this ); }
		}

		#endregion History

		#region Properties

		/// <summary>
		/// Root members hang under the hierarchy, so changing this ID also re-runs
		/// OnObjectParentChanged.
		/// </summary>
		public ObjectId IDProjectStringHierarchy { get { return GetValue<ObjectId>( ObjectType.Properties.IDProjectStringHierarchy ); } set { ValidatePropertyValue( ObjectType.Properties.IDProjectStringHierarchy, value, "IDProjectStringHierarchy" ); SetValue( ObjectType.Properties.IDProjectStringHierarchy, value ); OnObjectParentChanged( CurrentUser ); } }

		public ProjectStringHierarchy ProjectStringHierarchy { get { return ProjectStringHierarchys.GetOrSelect( Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectStringHierarchy), true ); } }

		/// <summary>
		/// <para>
		/// Name [0..*], Mandatory(true), Unique( true ), RegularExpressionName( Default ).
		/// </para>
		/// <para>
		/// The name of StringHi.
		/// </para>
		/// </summary>
		public string Name { get { return GetValue<string>( ObjectType.Properties.Name ); } set { ValidatePropertyValue( ObjectType.Properties.Name, value, "Name" ); SetValue( ObjectType.Properties.Name, value ); } }

		public ObjectId IDParentStringHierarchyMember { get { return GetValue<ObjectId>( ObjectType.Properties.IDParentStringHierarchyMember ); } set { ValidatePropertyValue( ObjectType.Properties.IDParentStringHierarchyMember, value, "IDParentStringHierarchyMember" ); SetValue( ObjectType.Properties.IDParentStringHierarchyMember, value ); OnObjectParentChanged( CurrentUser ); } }

		/// <summary>
		/// <para>
		/// The ID of the string which will be used for displaying.
		/// </para>
		/// </summary>
		public ObjectId ProjectSharedStringID { get{ return GetValue<ObjectId>( ObjectType.Properties.IDProjectSharedString ); } internal set{ SetValue( ObjectType.Properties.IDProjectSharedString, value ); } }

		/// <summary>
		/// <para>
		/// The string which will be used for displaying..
		/// </para>
		/// </summary>
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				ObjectId id = GetValue<ObjectId>( ObjectType.Properties.IDProjectSharedString );
				// An empty shared-string ID raises EmptyMemberPropertyException instead of being
				// passed to GetOrSelect, unlike ProjectContent below.
				if( ObjectId.IsNullOrEmpty( id ) ) throw new EmptyMemberPropertyException( GetType(), ObjectType, Id, "ProjectSharedString" );
				return ProjectSharedStrings.GetOrSelect( Repository, id, true );
			}
			// Only the ID of the assigned string is stored.
			set{ ValidateObjectPropertyValue( ObjectType.Properties.IDProjectSharedString, value, "ProjectSharedString" ); SetValue( ObjectType.Properties.IDProjectSharedString, value.Id ); }
		}

		public double ChildOrder { get { return GetValue<double>( ObjectType.Properties.ChildOrder ); } set { ValidatePropertyValue( ObjectType.Properties.ChildOrder, value, "ChildOrder" ); SetValue( ObjectType.Properties.ChildOrder, value ); } }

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
				// Assigning null stores a null ID, which clears the content link.
				ObjectId id = value != null ? value.Id : null;
				SetValue( ObjectType.Properties.IDProjectContent, id );
			}
		}

		/// <summary>
		/// The enum is kept as an int in the raw data. It is validated and stored as int and cast
		/// back on read.
		/// </summary>
		public ProjectContentState ProjectContentState { get { return (ProjectContentState)GetValue<int>( ObjectType.Properties.ProjectContentState ); } set { ValidatePropertyValue( ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState" ); SetValue( ObjectType.Properties.ProjectContentState, (int)value ); } }

		/// <summary>
		/// <para>
		/// TRUE, if the ContentObject is protected, otherwise FALSE.
		/// </para>
		/// </summary>
		public bool IsProjectContentProtected { get { return GetValue<bool>( ObjectType.Properties.IsProjectContentProtected ); } set { ValidatePropertyValue( ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected" ); SetValue( ObjectType.Properties.IsProjectContentProtected, value ); } }

		/// <summary>
		/// A new setting is built on each read, so ProjectContent is resolved through the
		/// repository every time.
		/// </summary>
		internal override ContentObjectSetting ContentSetting { get { return new ContentObjectSetting( ProjectContent, ProjectContentState, IsProjectContentProtected ); } }

		/// <summary>
		/// Built once by EnsureInitialized. While Id is null the factory returns nothing and the
		/// collection stays null. Otherwise the collection takes this object's IsPartiallyLoaded
		/// flag and is filtered on IDParentStringHierarchyMember equal to this Id in upper case.
		/// Only direct children are included; their own children sit in their own collections.
		/// </summary>
		public ProjectStringHierarchyMembers ProjectStringHierarchyMembers { get { return EnsureInitialized( ref _collProjectStringHierarchyMembers, () =>{ ProjectStringHierarchyMembers collObjects = null; if( Id != null ) { collObjects = Repository.Factory.CreateProjectStringHierarchyMembers( this, false ); collObjects.IsPartiallyLoaded = IsPartiallyLoaded; collObjects.Init( ObjectType.Properties.IDParentStringHierarchyMember, Id.ToString().ToUpper() ); } return collObjects; } ); } }

		#endregion Properties

		#region SetDefaultValues
		internal override void InitializeDefaultValues( ArrayList data )
		{
									// Defaults for a new object are an empty name, ChildOrder 0.0,
									// ProjectContentState 0 and not protected. The ID fields get
									// no value here.
									data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.ChildOrder.Index] = 0.0;
			data[ObjectType.Properties.ProjectContentState.Index] = 0;
			data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
		}
		#endregion SetDefaultValues

	}
}
