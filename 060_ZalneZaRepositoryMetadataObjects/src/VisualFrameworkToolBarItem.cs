/*
 * Represents one tool bar item as a repository data object whose values live in RawData. Its
 * parent is the tool bar named by IDVisualFrameworkToolBar. IsMyParent matches against that id,
 * and the VisualFrameworkToolBar setter stores a new id and then calls OnObjectParentChanged,
 * which passes it to ApplyParentChanges. New items start with IsSeparator false.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;

	/// <summary>
	/// An item (button or separator) of a visual framework tool bar.
	/// </summary>
	public class VisualFrameworkToolBarItem : DataObjectBase
	{
		protected internal VisualFrameworkToolBarItem()
		{
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 7; }
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent always matches; otherwise the parent's Id must equal the stored tool
			// bar id as seen by the given user.
			return parentObject == null || parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkToolBar);
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDVisualFrameworkToolBar));
		}

		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.IsSeparator.Index] = false;
		}

		/// <summary>
		/// The factory creates a new history collection on every read.
		/// </summary>
		public VisualFrameworkToolBarItemHistories History
		{
			get { return Repository.Factory.CreateVisualFrameworkToolBarItemHistories(Repository, this); }
		}

		public VisualFrameworkToolBar VisualFrameworkToolBar
		{
			get
			{
				ObjectId objId = GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkToolBar);
				// Unlike the tool bar's VisualFramework getter, a null or empty parent id throws
				// EmptyMemberPropertyException instead of reaching the lookup.
				if (ObjectId.IsNullOrEmpty(objId))
					throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "VisualFrameworkToolBar");
				return VisualFrameworkToolBars.GetOrSelect(Repository, objId);
			}
			set
			{
				ValidateObjectPropertyValue(ObjectType.Properties.IDVisualFrameworkToolBar, value, "VisualFrameworkToolBar");
				// Only the tool bar's Id is stored; OnObjectParentChanged must follow so the
				// parent change is applied from the new value.
				SetValue(ObjectType.Properties.IDVisualFrameworkToolBar, value.Id);
				OnObjectParentChanged(CurrentUser);
			}
		}

		public ObjectId IDToolBarItemType
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDToolBarItemType); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDToolBarItemType, value, "IDToolBarItemType");
				SetValue(ObjectType.Properties.IDToolBarItemType, value);
			}
		}

		public bool IsSeparator
		{
			get { return GetValue<bool>(ObjectType.Properties.IsSeparator); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IsSeparator, value, "IsSeparator");
				SetValue(ObjectType.Properties.IsSeparator, value);
			}
		}

		public double? ChildOrder
		{
			get { return GetValue<double?>(ObjectType.Properties.ChildOrder); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ChildOrder, value, "ChildOrder");
				SetValue(ObjectType.Properties.ChildOrder, value);
			}
		}

		public ObjectId IDVisualFrameworkMenuItem
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDVisualFrameworkMenuItem); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDVisualFrameworkMenuItem, value, "IDVisualFrameworkMenuItem");
				SetValue(ObjectType.Properties.IDVisualFrameworkMenuItem, value);
			}
		}

		public ObjectId IDSharedMediaIcon
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDSharedMediaIcon); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.IDSharedMediaIcon, value, "IDSharedMediaIcon");
				SetValue(ObjectType.Properties.IDSharedMediaIcon, value);
			}
		}

		/// <summary>
		/// GetObjectType and every property key above refer to this field. Static fields are
		/// initialized before the class's static members are first used, so its place at the end of
		/// the class does not matter.
		/// </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.VisualFrameworkToolBarItem ObjectType = ObjectDescriptors.VisualFrameworkToolBarItem;
	}
}
