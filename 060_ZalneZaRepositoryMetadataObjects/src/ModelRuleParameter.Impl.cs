/*
 * Represents one parameter of a model rule: it records the ModelRule it belongs to, the
 * ModelSQLList it refers to and its Ordinal. The rule id doubles as the parent link. The
 * ObjectDescriptor is built with IDModelRuleProperty, IsMyParent compares against it, and the
 * ModelRule setter re-links the parent after storing it. The object has no child collections, so
 * the collection-related overrides are empty and an update saves only the object itself.
 */
using System.Collections;

using ZalneZa.Common;
using ZalneZa.Repository;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{    
	public partial class ModelRuleParameter : DataObjectBase
	{
		#region Class Fields

		public static readonly PropertyDescriptor IDModelRuleProperty = new PropertyDescriptor("IDModelRule", 1, false, 0);

		public static readonly PropertyDescriptor IDModelSQLListProperty = new PropertyDescriptor("IDModelSQLList", 2, false, 0);

		public static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3, false, 0);

		/// <summary>
		/// The third argument names IDModelRuleProperty, the same property that IsMyParent and
		/// OnObjectParentChanged read.
		/// </summary>
		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelRuleParameter", "ModelRuleParameter", IDModelRuleProperty, null);

		private static readonly PropertyDescriptor[] AllDescriptors = { IDModelRuleProperty, IDModelSQLListProperty, OrdinalProperty };
		#endregion

		protected internal ModelRuleParameter()
		{
		}

		#region Overrides

		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

		internal override int InitialCapacity { get { return 4; } }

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
			
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			return false;
		}

		/// <summary>
		/// Saves only when the object is valid and either checked out or new; otherwise nothing is
		/// written and true is returned. The recursive flag has no effect because there are no
		/// children. A false result comes only from a failed Update.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid && (IsCheckedout || IsNew))
			{
				if (!Update(throwException))
				{
					return false;
				}
			}
			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent counts as a match. Otherwise the rule id read for the given user must
			// equal the parent's Id.
			if(parentObject == null) return true;
			var IDModelRuleValue = RawData.GetValue<ObjectId>(user, IDModelRuleProperty);
			if(parentObject.Id == IDModelRuleValue) return true;

			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelRuleProperty));
		}

		#endregion

		#region Instance Properties

		public ModelRuleParameterHistories History 
        {
            get
            { 
                // Each access asks the factory for a history collection for this object rather
                // than reusing an earlier one.
                return this.Repository.Factory.CreateModelRuleParameterHistories(this.Repository, this);
            }
        }

		public ObjectId ModelRuleID {
			get { return GetValue<ObjectId>(IDModelRuleProperty); }
			// The internal setter stores the id directly, without the validation and parent
			// re-link that the ModelRule setter performs.
			internal set { SetValue(IDModelRuleProperty, value); }
		}
		
		public ModelRule ModelRule
		{
			get 
			{
				// A null or empty rule id throws EmptyMemberPropertyException instead of returning
				// null. Otherwise the rule comes from the cache or from a single-object query
				// through ModelRules.GetOrSelect.
				ObjectId id = GetValue<ObjectId>(IDModelRuleProperty);
				
				if(ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelRule");
				
				return ModelRules.GetOrSelect(Repository, id);
			}
			
			set 
			{
				ValidateObjectPropertyValue(IDModelRuleProperty, value, "ModelRule");
				SetValue(IDModelRuleProperty, value.Id);
				// This runs after SetValue because OnObjectParentChanged reads the stored
				// IDModelRule back; calling it earlier would apply the old parent.
				OnObjectParentChanged(CurrentUser);
			}
		}
		public ObjectId ModelSQLListID {
			get { return GetValue<ObjectId>(IDModelSQLListProperty); }
			internal set { SetValue(IDModelSQLListProperty, value); }
		}
		
		public ModelSQLList ModelSQLList
		{
			get 
			{
				ObjectId id = GetValue<ObjectId>(IDModelSQLListProperty);
				
				if(ObjectId.IsNullOrEmpty(id)) throw new EmptyMemberPropertyException(GetType(), ObjectType, Id, "ModelSQLList");
				
				return ModelSQLLists.GetOrSelect(Repository, id);
			}
			
			set 
			{
				ValidateObjectPropertyValue(IDModelSQLListProperty, value, "ModelSQLList");
				// There is no parent re-link here, because the SQL list is a plain reference, not
				// the parent property.
				SetValue(IDModelSQLListProperty, value.Id);
			}
		}

		public int Ordinal {
			get { return GetValue<int>(OrdinalProperty); }
			set 
			{ 
				ValidatePropertyValue(OrdinalProperty, value, "Ordinal");
				SetValue(OrdinalProperty, value); 
			}
		}

		#endregion

		#region Object Methods

		internal override void InitializeDefaultValues(ArrayList data)
		{
			// Only Ordinal gets a default, 0; the two ids keep whatever the data list already
			// holds.
			data[OrdinalProperty.Index] = 0;
		}

		#endregion
	}
}
