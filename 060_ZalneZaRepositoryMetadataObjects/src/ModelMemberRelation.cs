using System;
using System.Collections;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common;
using ZalneZa.Common.Validation;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Relation between a parent and a child <see cref="ModelMember"/>
	/// </summary>
	public class ModelMemberRelation : DataObjectBase
	{
		#region .. Static Definitions ..

		#region .. Property descriptors .. only string and simple data types

		/// <summary>
		/// Each descriptor index is the slot of its value in the raw data row, and index 0 is left
		/// for the id. The history class repeats these indexes, so both must change together.
		/// </summary>
		public static readonly PropertyDescriptor
			ParentMemberProperty = new PropertyDescriptor("ParentMember", 1, false, 0),
			ChildMemberProperty = new PropertyDescriptor("ChildMember", 2, false, 0),
			WeightProperty = new PropertyDescriptor("Weight", 3, false, 0),
			OrdinalProperty = new PropertyDescriptor("Ordinal", 4, false, 0);

		#endregion

		#region .. Object descriptor ..

		/// <summary>
		/// Informations about object <see cref="ModelMemberRelation"/>
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelMemberRelation", "ModelMemberRelation", ParentMemberProperty);

		#endregion

		#region .. property descriptors array ..

		/// <summary>
		/// This array lists every persisted property. A descriptor declared above but left out of
		/// this array is not covered by the base class wherever it walks PropertyDescriptors.
		/// </summary>
		private static readonly PropertyDescriptor[] AllDescriptors =
			{
				ParentMemberProperty,
				ChildMemberProperty,
				WeightProperty,
				OrdinalProperty
			};

		#endregion
		#endregion
		#region .. Base Overrides ..

		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

		/// <summary>
		/// Four properties plus the id make five slots, so this value should grow whenever a
		/// descriptor is added.
		/// </summary>
		internal override int InitialCapacity { get { return 5; } }

		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

		/// <summary>
		/// Free the memory
		/// <para>Don't perform any type of clean-up on the data store in this method</para>
		/// </summary>
		internal override void Cleanup()
		{
			// Only the in-memory row is dropped here. Nothing is deleted from the store.
			RawData.Invalidate();
		}

		/// <summary>
		/// Invalidates the collections.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		/// <param name="keepPrivateData">if set to <c>true</c> [keep private data].</param>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		/// <summary>
		/// Free the memory in the unchanged lazy properties.
		/// For this type of objects it is called with the context of the parent object, so the child need to process the request
		/// An example of usage can be found in Fidelia token and ReportStatistics dice objects
		/// </summary>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}

		/// <summary>
		/// Should never be called for non emerging objects
		/// </summary>
		/// <param name="notification"></param>
		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
		}

		/// <summary>
		/// Normally, this method must be overridden to reflect an object that contains another objects.
        /// This must not be called for child objects of an object, as per living host architecture. 
		/// </summary>
		/// <param name="dataObject"><see cref="DataObjectBase"/>The data object.</param>
		/// <param name="initializeCollection">if set to <c>true</c> it will initialize the collections in the parent and the parent will be finally saved</param>
		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
		    // the base will return false because the the containment type is null
			return false;
		}

		/// <summary>
		/// Updates the with child collections.
		/// </summary>
		/// <param name="recursive">if set to <c>true</c> [recursive].</param>
		/// <returns></returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An object that is not valid, or that is neither checked out nor new, counts as
			// success without being written. That way a parent update does not fail because of a
			// relation it never loaded or changed.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Determines whether [is my parent] [the specified user].
		/// </summary>
		/// <param name="user">The user</param>
		/// <param name="parentObject">The parent object should only be passed if it is valid</param>
		/// <returns>
		///   <c>true</c> if [is my parent] [the specified user]; otherwise, <c>false</c>.
		/// </returns>
		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent is treated as a match, so callers without a valid parent object accept
			// every relation.
			if (parentObject == null) return true;
			// Only ParentMember takes part in ownership. ChildMember is not compared, so a
			// relation belongs to the member it hangs under.
			if (parentObject.Id == RawData.GetValue<ObjectId>(user, ParentMemberProperty))
				return true;
			return false;
		}

		/// <summary>
		/// Called when [object parent changed].
		/// </summary>
		/// <param name="user">The current user.</param>
		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// The stored parent id is read for the given user and handed on, so the parent link
			// follows the value just written.
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ParentMemberProperty));
		}
		#endregion
		#region Protected constructor

		protected internal ModelMemberRelation() { }

		#endregion

		#region History
		/// <summary>
		/// Only returns the history of the savepointed objects
		/// </summary>
		public ModelMemberRelationHistories History
		{
		    get
		    {
		        // A new history collection is built on every get, so callers should keep the
		        // result instead of reading the property repeatedly.
		        return Repository.Factory.CreateModelMemberRelationHistories(Repository, this);
		    }
		}
		#endregion
		#region .. Properties ..

		#region .. ParentMemberID ..
		/// <summary>
		/// Gets or sets the value of ParentMember
		/// </summary>
		public ObjectId ParentMemberID
		{
			get { return GetValue<ObjectId>(ParentMemberProperty); }
			internal set { SetValue(ParentMemberProperty, value); }
		}
		#endregion
		#region .. ParentMember ..

		/// <summary>
		/// Gets or sets the value of ParentMember
		/// </summary>
		public ModelMember ParentMember
		{
			get
			{
				// Unlike ProjectCommand on parameter files, an unset member id throws here instead
				// of returning null.
				ObjectId id = GetValue<ObjectId>(ParentMemberProperty);

				if (ObjectId.IsNullOrEmpty(id))
					throw (new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ParentMember"));

				return ModelMembers.GetOrSelect(Repository, id);
			}
			set
			{
				// The value is checked before value.Id is read. If ValidateObjectPropertyValue
				// lets null through, the next line throws a NullReferenceException.
				ValidateObjectPropertyValue(ParentMemberProperty, value, "ParentMember");
				SetValue(ParentMemberProperty, value.Id);
				// Only the parent setter raises a parent change. ChildMember is not a parent, so
				// its setter writes the id alone.
				OnObjectParentChanged(CurrentUser);	
			}
		}
		#endregion

		#region .. ChildMemberID ..
		/// <summary>
		/// Gets or sets the value of ChildMember
		/// </summary>
		public ObjectId ChildMemberID
		{
			get { return GetValue<ObjectId>(ChildMemberProperty); }
			internal set { SetValue(ChildMemberProperty, value); }
		}
		#endregion
		#region .. ChildMember ..

		/// <summary>
		/// Gets or sets the value of ChildMember
		/// </summary>
		public ModelMember ChildMember
		{
			get
			{
				ObjectId id = GetValue<ObjectId>(ChildMemberProperty);

				if (ObjectId.IsNullOrEmpty(id))
					throw (new EmptyMemberPropertyException(GetType(), ObjectType, this.Id, "ChildMember"));

				return ModelMembers.GetOrSelect(Repository, id);
			}
			set
			{
				ValidateObjectPropertyValue(ChildMemberProperty, value, "ChildMember");
				SetValue(ChildMemberProperty, value.Id);
			}
		}
		#endregion
		#region .. Weight ..
		/// <summary>
		/// Gets or sets the value of Weight
		/// </summary>
		public double Weight
		{
			get { return GetValue<double>(WeightProperty); }
			set
			{
				ValidatePropertyValue(WeightProperty, value, "Weight");
				SetValue(WeightProperty, value);
			}
		}
		#endregion
		#region .. Ordinal ..
		/// <summary>
		/// Gets or sets the value of Ordinal
		/// </summary>
		public int Ordinal
		{
			get { return GetValue<int>(OrdinalProperty); }
			set
			{
				ValidatePropertyValue(OrdinalProperty, value, "Ordinal");
				SetValue(OrdinalProperty, value);
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Initialize default values for the properties
		/// </summary>
		/// <param name="data">the arrey of data the have to be completed with default values</param>
		/// <returns></returns>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New relations start with weight 0.0 and ordinal 0. The member ids have no default
			// and stay unset until assigned.
			data[WeightProperty.Index] = 0.0d;
			data[OrdinalProperty.Index] = 0;
		}
	}
}
