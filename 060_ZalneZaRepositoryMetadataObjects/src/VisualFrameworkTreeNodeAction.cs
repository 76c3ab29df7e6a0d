/*
 * Models an action attached to a tree node and pointing at a visual framework action. It has no
 * child collections, so the child-related hooks do nothing and AddChildObject rejects every child.
 * Its only parent is the tree node named by IDVisualFrameworkTreeNode, which OnObjectParentChanged
 * reapplies whenever that reference is set. Both references are required: their getters throw when
 * the stored ID is null or empty.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	//	[START] Defined properties
	//	[END] Defined properties

	public class VisualFrameworkTreeNodeAction : DataObjectBase
	{
		/// <summary>
		/// Descriptor whose Properties key the two stored references; node collections use it to
		/// recognize action rows.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkTreeNodeAction ObjectType = ObjectDescriptors.VisualFrameworkTreeNodeAction;

		/// <summary>
		/// Created by Repository.Factory, as VisualFrameworkTreeNodeActions does in Add and
		/// CreateMember.
		/// </summary>
		protected internal VisualFrameworkTreeNodeAction() { }

		#region Overridden DataObjectBase methods
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 3; }
		}

		/// <summary>
		/// With no child collections to release, only the stored values are invalidated.
		/// </summary>
		internal override void Cleanup()
		{

			//	[START] New Cleanup
			//	[END] New Cleanup

			RawData.Invalidate();
		}
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{

			//	[START] New InvalidateCollections
			//	[END] New InvalidateCollections
		}

		protected override void FreeChildUnchangedLazyProperties()
		{

			//	[START] New FreeChildUnchangedLazyProperties
			//	[END] New FreeChildUnchangedLazyProperties
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			ObjectDescriptor objectType = notification.ObjectTypePacket.Unwrap();



			//	[START] New OnChildObjectAdded
			//	[END] New OnChildObjectAdded
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{

			//	[START] New OnChildObjectsInBulkAdded
			//	[END] New OnChildObjectsInBulkAdded
		}

		/// <summary>
		/// Always returns false because this type accepts no child objects.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			ObjectDescriptor childObjectType = dataObject.GetObjectType();


			//	[START] New AddChildObject
			//	[END] New AddChildObject
			return false;
		}

		/// <summary>
		/// Saves own data when checked out or new; a recursive update has no children to descend
		/// into, so success ends here.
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

					//	[START] New PerformUpdateAfterChild
					//	[END] New PerformUpdateAfterChild
				}
			}
			return true;
		}

		/// <summary>
		/// A null parent always matches; otherwise the parent must be the tree node whose Id equals
		/// IDVisualFrameworkTreeNode.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if (parentObject == null)
				return true;

			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkTreeNode))
				return true;

			return false;
		}

		/// <summary>
		/// A single parent link, so the stored node ID is the only value applied.
		/// </summary>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkTreeNode));
		}

		/// <summary>
		/// Intentionally empty: there are no child collections to fill from bulk data.
		/// </summary>
		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}
		#endregion

		#region History

		/// <summary>
		/// A new history collection is created through the factory on every read.
		/// </summary>
		public VisualFrameworkTreeNodeActionHistories History 
		{
			get
			{ return Repository.Factory.CreateVisualFrameworkTreeNodeActionHistories(Repository, this); }
		}

		#endregion
		#region Properties

		#region IDVisualFrameworkAction
		/// <summary>
		/// Internal setter; public callers assign through the VisualFrameworkAction object
		/// property.
		/// </summary>
		public ObjectId VisualFrameworkActionID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction, value); }
		}

		/// <summary>
		/// A required reference: an empty stored ID raises EmptyMemberPropertyException naming this
		/// property instead of returning null.
		/// </summary>
		public VisualFrameworkAction VisualFrameworkAction
		{
			get
			{
				ObjectId oid = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction);
				if (ObjectId.IsNullOrEmpty(oid)) throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkAction");
				return VisualFrameworkActions.GetOrSelect(Repository, oid);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkAction, value, "VisualFrameworkAction");
				// Stores the Id of the assigned action after validation.
				SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkAction, value.Id);
			}
		}
		#endregion

		#region IDVisualFrameworkTreeNode
		/// <summary>
		/// Internal setter; public callers assign the tree node object instead.
		/// </summary>
		public ObjectId VisualFrameworkTreeNodeID
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkTreeNode); }
			internal set { SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkTreeNode, value); }
		}

		/// <summary>
		/// Throws EmptyMemberPropertyException when no node ID is stored; otherwise the node is
		/// resolved through GetOrSelect.
		/// </summary>
		public VisualFrameworkTreeNode VisualFrameworkTreeNode
		{
			get
			{
				ObjectId oid = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkTreeNode);
				if (ObjectId.IsNullOrEmpty(oid)) throw new ZalneZa.Repository.Common.Exceptions.EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkTreeNode");
				return VisualFrameworkTreeNodes.GetOrSelect(Repository, oid);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkTreeNode, value, "VisualFrameworkTreeNode");
				SetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkTreeNode, value.Id);
				// Reparenting runs after the new ID is stored, so parent membership follows the
				// new node. Add in VisualFrameworkTreeNodeActions relies on this when it links new
				// items.
				OnObjectParentChanged(CurrentUser);
			}
		}
		#endregion

		#endregion
		#region Redirectors


		#endregion
		#region Defaults
		/// <summary>
		/// No defaults: both references start unset.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
		}
		#endregion
	}
}
