/*
 * Models one node of a tree of visual framework nodes stored in the repository. Property values
 * are read and written through GetValue/SetValue, keyed by entries of the ObjectType descriptor.
 * Two lazily built child collections hold the node's actions and its child nodes. The base-class
 * hooks overridden here fan out only to collections that have already been created; a collection
 * still null has loaded nothing and is skipped. A node's parent is either a visual framework or
 * another node, and setting either parent ID recomputes membership through OnObjectParentChanged.
 * PerformUpdate saves the node itself before walking into its actions and then its child nodes.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	//	[START] Defined properties
	//	[END] Defined properties

	public class VisualFrameworkTreeNode : DataObjectBase
	{
		/// <summary>
		/// Descriptor shared by all nodes; its Properties entries key every value access in this
		/// class, and it identifies node rows in notifications and bulk dictionaries.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkTreeNode ObjectType = ObjectDescriptors.VisualFrameworkTreeNode;

		/// <summary>
		/// Not public: the collection classes in this document obtain members through
		/// Repository.Factory rather than calling a constructor.
		/// </summary>
		protected internal VisualFrameworkTreeNode() { }

		#region Overridden DataObjectBase methods
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 9; }
		}

		internal override int InitialLazyCapacity
		{
			get { return 1; }
		}

		/// <summary>
		/// Drops both child collection references so the next read of either property builds a
		/// fresh collection through EnsureInitialized, then invalidates the stored values.
		/// </summary>
		internal override void Cleanup()
		{
			_collVisualFrameworkTreeNodeActions = null;
			_collVisualFrameworkTreeNodes = null;
			//	[START] New Cleanup
			//	[END] New Cleanup

			RawData.Invalidate();
		}
		/// <summary>
		/// Passes the invalidation flags on unchanged to each child collection that exists; a null
		/// collection has nothing loaded to invalidate.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if (_collVisualFrameworkTreeNodeActions != null) _collVisualFrameworkTreeNodeActions.Invalidate(recursive, keepPrivateData, invalidationType);
			if (_collVisualFrameworkTreeNodes != null) _collVisualFrameworkTreeNodes.Invalidate(recursive, keepPrivateData, invalidationType);
			//	[START] New InvalidateCollections
			//	[END] New InvalidateCollections
		}

		/// <summary>
		/// Asks each created child collection to unload its lazy properties, passing true in both
		/// cases.
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
			if (_collVisualFrameworkTreeNodeActions != null) _collVisualFrameworkTreeNodeActions.UnloadLazyProperties(true);
			if (_collVisualFrameworkTreeNodes != null) _collVisualFrameworkTreeNodes.UnloadLazyProperties(true);
			//	[START] New FreeChildUnchangedLazyProperties
			//	[END] New FreeChildUnchangedLazyProperties
		}

		/// <summary>
		/// Routes an insert notification by the unwrapped descriptor: an action row goes to the
		/// action collection and a node row to the child-node collection. Any other type, or a
		/// target collection not yet created, is ignored here.
		/// </summary>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();

			if (_collVisualFrameworkTreeNodeActions != null && objectType.Equals(ObjectDescriptors.VisualFrameworkTreeNodeAction))
				_collVisualFrameworkTreeNodeActions.OnObjectAdded(notification);
			else if (_collVisualFrameworkTreeNodes != null && objectType.Equals(ObjectDescriptors.VisualFrameworkTreeNode))
				_collVisualFrameworkTreeNodes.OnObjectAdded(notification);
			//	[START] New OnChildObjectAdded
			//	[END] New OnChildObjectAdded
		}

		/// <summary>
		/// After a bulk insert, the matching collection is invalidated (non-recursive, private data
		/// kept, Normal) instead of receiving individual rows; other types are ignored.
		/// </summary>
		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
			if (_collVisualFrameworkTreeNodeActions != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkTreeNodeAction)) _collVisualFrameworkTreeNodeActions.Invalidate(false, true, InvalidationType.Normal);
			else if (_collVisualFrameworkTreeNodes != null && childObjectType.Equals(ObjectDescriptors.VisualFrameworkTreeNode)) _collVisualFrameworkTreeNodes.Invalidate(false, true, InvalidationType.Normal);
			//	[START] New OnChildObjectsInBulkAdded
			//	[END] New OnChildObjectsInBulkAdded
		}

		/// <summary>
		/// Returns false for unknown child types. It also returns false when the target collection
		/// is null and initializeCollection is false, so nothing gets built. For example, an action
		/// with a null action collection and initializeCollection true builds the collection
		/// through the property getter and returns the result of Add.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();

			if (childObjectType.Equals(ObjectDescriptors.VisualFrameworkTreeNodeAction))
				return ((_collVisualFrameworkTreeNodeActions != null || initializeCollection) && VisualFrameworkTreeNodeActions.Add(dataObject));
			else if (childObjectType.Equals(ObjectDescriptors.VisualFrameworkTreeNode))
				return ((_collVisualFrameworkTreeNodes != null || initializeCollection) && VisualFrameworkTreeNodes.Add(dataObject));
			//	[START] New AddChildObject
			//	[END] New AddChildObject
			return false;
		}

		/// <summary>
		/// An invalid object returns true without doing any work. The node's own data is saved only
		/// when it is checked out or new, and a failed save returns false before any child is
		/// touched.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin)) return false;
				}

				if (recursive)
				{
					//	[START] New PerformUpdateBeforeChild
					//	[END] New PerformUpdateBeforeChild
					if (_collVisualFrameworkTreeNodeActions != null && !_collVisualFrameworkTreeNodeActions.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
					// Children are saved in a fixed order, actions before child nodes, and the
					// first failure stops the walk with false. A collection that was never created
					// is not walked.
					if (_collVisualFrameworkTreeNodes != null && !_collVisualFrameworkTreeNodes.UpdateChilds(recursive, throwException, immediateCheckin)) return false;
					//	[START] New PerformUpdateAfterChild
					//	[END] New PerformUpdateAfterChild
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always matches. A framework parent matches only when it equals
		/// IDVisualFramework and the IsNull filter holds for IDParentTreeNode, so only top-level
		/// nodes belong to a framework. A node parent matches through IDParentTreeNode.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework) && ExtraCollectionFilter(user, ObjectType.Properties.IDParentTreeNode, ZalneZa.Repository.Common.Metadata.Selection.NullCompareLogic.IsNull))
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDParentTreeNode))
				return true;

			return false;
		}

		/// <summary>
		/// The framework ID is applied as a parent only when the IsNull filter on IDParentTreeNode
		/// holds. The parent node ID is applied in every case, whatever its value.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			if (ExtraCollectionFilter(user, ObjectType.Properties.IDParentTreeNode, ZalneZa.Repository.Common.Metadata.Selection.NullCompareLogic.IsNull))
				ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework));
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDParentTreeNode));
		}

		/// <summary>
		/// Each key present in the shared dictionary sends the dictionary to the matching child
		/// collection. Reading the properties here creates those collections if they do not exist
		/// yet.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
			if (bulkData.ContainsKey(VisualFrameworkTreeNodeAction.ObjectType))
				VisualFrameworkTreeNodeActions.LoadDataFromBulk(bulkData);
			if (bulkData.ContainsKey(ObjectType))
				VisualFrameworkTreeNodes.LoadDataFromBulk(bulkData);
		}
		#endregion

		#region History

		/// <summary>
		/// Builds a new history collection through the factory on every read; nothing is cached.
		/// </summary>
		public VisualFrameworkTreeNodeHistories History 
		{
			get
			{ return Repository.Factory.CreateVisualFrameworkTreeNodeHistories(Repository, this); }
		}

		#endregion
		#region Properties

		#region IDVisualFramework
		/// <summary>
		/// Setting the value validates it, stores it, and only then recomputes parent membership,
		/// so OnObjectParentChanged sees the new framework ID.
		/// </summary>
		public ObjectId IDVisualFramework
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDVisualFramework, value, "IDVisualFramework");
				SetValue<ObjectId>(ObjectType.Properties.IDVisualFramework, value);
				OnObjectParentChanged(CurrentUser);
			}
		}

		/// <summary>
		/// Resolves the framework through GetOrSelect on every read, using the stored ID.
		/// </summary>
		public VisualFramework VisualFramework
		{
			get { return VisualFrameworks.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework)); }
		}
		#endregion

		#region ChildOrder
		/// <summary>
		/// Nullable value; validation is typed as double while a null can still be stored.
		/// </summary>
		public double? ChildOrder
		{
			get { return GetValue<double?>(ObjectType.Properties.ChildOrder); }
			set
			{
				ValidatePropertyValue<double>(ObjectType.Properties.ChildOrder, value, "ChildOrder");
				SetValue<double?>(ObjectType.Properties.ChildOrder, value);
			}
		}
		#endregion

		#region IDParentTreeNode
		/// <summary>
		/// Same validate, store and reparent order as IDVisualFramework. A null parent node is what
		/// lets the IsNull filter attach the node to its framework.
		/// </summary>
		public ObjectId IDParentTreeNode
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDParentTreeNode); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDParentTreeNode, value, "IDParentTreeNode");
				SetValue<ObjectId>(ObjectType.Properties.IDParentTreeNode, value);
				OnObjectParentChanged(CurrentUser);
			}
		}
		#endregion

		#region IDSharedMediaIconExpanded
		/// <summary>
		/// Public read, internal write; outside code changes this reference through
		/// SharedMediaIconExpanded.
		/// </summary>
		public ObjectId SharedMediaIconExpandedID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIconExpanded); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIconExpanded, value); }
		}

		/// <summary>
		/// A null value stores a null ID, clearing the reference; the getter resolves the media
		/// through GetOrSelect on each read.
		/// </summary>
		public ProjectSharedMedia SharedMediaIconExpanded
		{
			get { return ProjectSharedMedias.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIconExpanded)); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDSharedMediaIconExpanded, value, "SharedMediaIconExpanded");
				ObjectId objectId = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIconExpanded, objectId);
			}
		}
		#endregion

		#region IDSharedMediaIconCollapsed
		/// <summary>
		/// Public read, internal write; outside code sets it through SharedMediaIconCollapsed.
		/// </summary>
		public ObjectId SharedMediaIconCollapsedID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIconCollapsed); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIconCollapsed, value); }
		}

		/// <summary>
		/// Optional reference: null is stored as a null ID.
		/// </summary>
		public ProjectSharedMedia SharedMediaIconCollapsed
		{
			get { return ProjectSharedMedias.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIconCollapsed)); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDSharedMediaIconCollapsed, value, "SharedMediaIconCollapsed");
				ObjectId objectId = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIconCollapsed, objectId);
			}
		}
		#endregion

		#region IDProjectSharedString
		/// <summary>
		/// Internal setter; the public route is the ProjectSharedString property.
		/// </summary>
		public ObjectId ProjectSharedStringID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, value); }
		}

		/// <summary>
		/// Optional reference resolved on each read; assigning null clears the stored ID.
		/// </summary>
		public ProjectSharedString ProjectSharedString
		{
			get { return ProjectSharedStrings.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString)); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDProjectSharedString, value, "ProjectSharedString");
				ObjectId objectId = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDProjectSharedString, objectId);
			}
		}
		#endregion

		#region IDVisualFrameworkMenu
		/// <summary>
		/// Internal setter; the public route is the VisualFrameworkMenu property.
		/// </summary>
		public ObjectId VisualFrameworkMenuID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenu); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenu, value); }
		}

		/// <summary>
		/// Optional menu reference; null clears the stored ID.
		/// </summary>
		public VisualFrameworkMenu VisualFrameworkMenu
		{
			get { return VisualFrameworkMenus.GetOrSelect(Repository, GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenu)); }
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkMenu, value, "VisualFrameworkMenu");
				ObjectId objectId = value != null ? value.Id : null;
				SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenu, objectId);
			}
		}
		#endregion

		#region Identifier
		/// <summary>
		/// Starts at 0 on new objects through InitializeDefaultValues.
		/// </summary>
		public int Identifier
		{
			get { return GetValue<int>(ObjectType.Properties.Identifier); }
			set
			{
				ValidatePropertyValue<int>(ObjectType.Properties.Identifier, value, "Identifier");
				SetValue<int>(ObjectType.Properties.Identifier, value);
			}
		}
		#endregion

		#region Query
		/// <summary>
		/// Validated against the Query property descriptor before it is stored.
		/// </summary>
		public string Query
		{
			get { return GetValue<string>(ObjectType.Properties.Query); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Query, value, "Query");
				SetValue<string>(ObjectType.Properties.Query, value);
			}
		}
		#endregion

		#endregion
		#region Childs

		/// <summary>
		/// Stays null until the first read of VisualFrameworkTreeNodeActions; the hooks above test
		/// it to skip unused collections.
		/// </summary>
		private VisualFrameworkTreeNodeActions _collVisualFrameworkTreeNodeActions;
		public VisualFrameworkTreeNodeActions VisualFrameworkTreeNodeActions
		{
			get
			{
				// The delegate yields null when this node has no Id. Otherwise it builds a
				// collection owned by this node that inherits IsPartiallyLoaded and is filtered on
				// the action's IDVisualFrameworkTreeNode matching this Id as an upper-case string.
				return EnsureInitialized(ref _collVisualFrameworkTreeNodeActions, delegate {
					VisualFrameworkTreeNodeActions result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateVisualFrameworkTreeNodeActions(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						result.Init(VisualFrameworkTreeNodeAction.ObjectType.Properties.IDVisualFrameworkTreeNode, Id.ToString().ToUpper());
					}
					return result;
				});
			}
		}

		private VisualFrameworkTreeNodes _collVisualFrameworkTreeNodes;
		public VisualFrameworkTreeNodes VisualFrameworkTreeNodes
		{
			get
			{
				// Child nodes are the same type as this one, so the filter uses this class's own
				// IDParentTreeNode. For example, an Id whose string is "ab12" selects nodes whose
				// parent value is "AB12".
				return EnsureInitialized(ref _collVisualFrameworkTreeNodes, delegate {
					VisualFrameworkTreeNodes result = null;
					if (Id != null)
					{
						result = Repository.Factory.CreateVisualFrameworkTreeNodes(this, false);
						result.IsPartiallyLoaded = IsPartiallyLoaded;
						result.Init(ObjectType.Properties.IDParentTreeNode, Id.ToString().ToUpper());
					}
					return result;
				});
			}
		}

		#endregion
		#region Defaults
		/// <summary>
		/// Only the Identifier slot is filled, with 0; every other slot of the data list is left as
		/// passed in.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.Identifier.Index] = 0;
		}
		#endregion
	}
}
