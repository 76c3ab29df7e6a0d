/*
 * Represents one main-menu entry that stores two ObjectId references, to a VisualFramework and to
 * a VisualFrameworkMenu, through GetValue and SetValue. The framework id also serves as the parent
 * link: IsMyParent compares against it, and assigning VisualFramework re-applies parent changes.
 * The child, invalidation and bulk hooks do nothing, and AddChildObject refuses every object. Its
 * history is exposed as a collection of VisualFrameworkMainMenuHistory entries that read the same
 * two properties from raw data.
 */
using System.Collections;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class VisualFrameworkMainMenu : DataObjectBase
	{
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkMainMenu ObjectType = ObjectDescriptors.VisualFrameworkMainMenu;

		protected internal VisualFrameworkMainMenu()
		{
		}

		public override ObjectDescriptor GetObjectType()
		{
			return VisualFrameworkMainMenu.ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 3; }
		}

		/// <summary>
		/// Only the raw property data is invalidated.
		/// </summary>
		internal override void Cleanup()
		{
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var objectType = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// Every child object is refused: false is returned whatever its type.
		/// </summary>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
		    var dataObjectType = dataObject.GetObjectType();
            return false;
		}

		/// <summary>
		/// Only a valid object that is checked out or new writes its own data; in every other state
		/// the call counts as success. False comes back only when UpdateData fails.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
		    if (IsValid && (IsCheckedout || IsNew))
		    {
                // own changes
		        if (!UpdateData(throwException, immediateCheckin))
		            return false;
            }

			return true;
		}

		/// <summary>
		/// A null parent always matches. Otherwise the parent's Id is compared with the framework
		/// id read for the given user.
		/// </summary>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
		    if (parentObject == null)
		        return true;

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework))
		        return true;

		    return false;
        }

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
		    ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFramework));
		}

		internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}



		public VisualFrameworkMainMenuHistories History
		{
            // A new history collection is created on every read.
            get { return Repository.Factory.CreateVisualFrameworkMainMenuHistories(Repository, this); }
        }

		public ObjectId VisualFrameworkID
		{
			get
			{
	            return GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework);
			}
			// Writes the id directly and, unlike the VisualFramework setter, does not call
			// OnObjectParentChanged.
			internal set
			{
	            SetValue(ObjectType.Properties.IDVisualFramework, value);
			}
		}
		public VisualFramework VisualFramework
		{
			// An empty stored id throws EmptyMemberPropertyException instead of returning null.
			get
			{
		        var id = GetValue<ObjectId>(ObjectType.Properties.IDVisualFramework);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFramework");
		        return VisualFrameworks.GetOrSelect(Repository, id);
			}
			set
			{
                // Validation runs before value.Id is read. The parent change is applied only after
                // the new id is stored, so ApplyParentChanges receives the new value.
                ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFramework, value, "VisualFramework");
		        SetValue(ObjectType.Properties.IDVisualFramework, value.Id);
                OnObjectParentChanged(CurrentUser);
			}
		}

		public ObjectId VisualFrameworkMenuID
		{
			get
			{
	            return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenu);
			}
			internal set
			{
	            SetValue(ObjectType.Properties.IDVisualFrameworkMenu, value);
			}
		}
		public VisualFrameworkMenu VisualFrameworkMenu
		{
			get
			{
		        var id = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenu);
                if (ObjectId.IsNullOrEmpty(id))
                    throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkMenu");
		        return VisualFrameworkMenus.GetOrSelect(Repository, id);
			}
			// No parent update follows here, because only IDVisualFramework is treated as the
			// parent link.
			set
			{
                ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkMenu, value, "VisualFrameworkMenu");
		        SetValue(ObjectType.Properties.IDVisualFrameworkMenu, value.Id);
			}
		}

        internal override void InitializeDefaultValues(ArrayList data)
		{
        }
	}

	public class VisualFrameworkMainMenuHistories : HistoryCollectionBase<VisualFrameworkMainMenuHistory>
	{
		protected override VisualFrameworkMainMenuHistory CreateHistory()
		{
			return Repository.Factory.CreateVisualFrameworkMainMenuHistory(Repository, Parent);
		}
	}

	public class VisualFrameworkMainMenuHistory : HistoryBase
	{
		internal VisualFrameworkMainMenuHistory(DataObjectBase parent) : base(parent)
		{
		}

		public ObjectId IDVisualFramework
		{
			get
			{
                // Each history getter calls OnAccess before reading the raw value.
                OnAccess();
	            return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkMainMenu.Properties.IDVisualFramework);
			}
		}
		public ObjectId IDVisualFrameworkMenu
		{
			get
			{
                OnAccess();
	            return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkMainMenu.Properties.IDVisualFrameworkMenu);
			}
		}

	}
}
