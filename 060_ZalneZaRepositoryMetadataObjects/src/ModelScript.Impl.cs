/*
 * Represents a model script: its owning model id, name, description, IsSubMain flag and script
 * text, plus a lazily created collection of ModelScriptParameter children. IDModel is the parent
 * link; IsMyParent checks it and it is re-applied whenever it is set. The child collection is only
 * created on first access of ModelScriptParameters. Until then, invalidation, unloading, insert
 * notifications and recursive updates skip it, and AddChildObject creates it only when asked to.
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
	public partial class ModelScript : DataObjectBase
	{
		#region Class Fields
		public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 1, false, 0);

		public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

		public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);

		public static readonly PropertyDescriptor IsSubMainProperty = new PropertyDescriptor("IsSubMain", 4, false, 0);

		public static readonly PropertyDescriptor ScriptProperty = new PropertyDescriptor("Script", 13, true, 1073741823);

		public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelScript", "ModelScript", IDModelProperty, null);

		private static readonly PropertyDescriptor[] AllDescriptors = { IDModelProperty, NameProperty, DescriptionProperty, IsSubMainProperty, ScriptProperty };
		#endregion
		
		#region Lazy Properties Fields
		/// <summary>
		/// This field stays null until ModelScriptParameters is first read, and Cleanup sets it
		/// back to null.
		/// </summary>
		ModelScriptParameters _collModelScriptParameters;
		#endregion Lazy Properties Fields

		protected internal ModelScript(){}

		#region Interface related

		/// <summary>
		/// The script's Name serves as its identification name.
		/// </summary>
		public override string IdentificationName { get { return GetValue<string>(NameProperty); } }

		#endregion

		#region Overrides

		internal override ObjectDescriptor ObjectTypeDescriptor { get { return ObjectType; } }

		internal override PropertyDescriptor[] PropertyDescriptors { get { return AllDescriptors; } }

		internal override int InitialCapacity { get { return 5; } }
		internal override int InitialLazyCapacity { get { return 1; } }

		internal override void Cleanup()
		{
			// Dropping the reference before invalidating the raw data means the next read of
			// ModelScriptParameters rebuilds the child collection.
			_collModelScriptParameters = null;
			RawData.Invalidate();
		}

		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
			if(_collModelScriptParameters != null) _collModelScriptParameters.Invalidate(recursive, keepPrivateData, invalidationType);
		}
		
		protected override void FreeChildUnchangedLazyProperties()
		{
			if(_collModelScriptParameters != null) _collModelScriptParameters.UnloadLazyProperties(true);
		}

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			// Only ModelScriptParameter inserts are forwarded, and only to a collection that
			// already exists; a notification never creates the collection.
			if(_collModelScriptParameters != null && notification.ObjectType.ClassTypeEquals(ModelScriptParameter.ObjectType)) _collModelScriptParameters.OnObjectAdded(notification);
		}

		internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
		{
			if (dataObject.ObjectTypeDescriptor.ClassTypeEquals(ModelScriptParameter.ObjectType))
			{
				// Reading the ModelScriptParameters property creates the collection if needed. The
				// short-circuit keeps an unloaded collection unloaded unless initializeCollection
				// is true, and in that case false is returned without adding anything.
				return (_collModelScriptParameters != null || initializeCollection) && ModelScriptParameters.Add(dataObject);
			}
			return false;
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object writes nothing and reports success. A valid one saves itself when
			// checked out or new, then, if recursive, updates an already loaded child collection.
			// The first failure returns false.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
				if (recursive && _collModelScriptParameters != null && !_collModelScriptParameters.UpdateChilds(recursive,throwException)) return false;
			}
			return true;
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			if(parentObject == null) return true;
			var IDModelValue = RawData.GetValue<ObjectId>(user, IDModelProperty);
			if(parentObject.Id == IDModelValue) return true;
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
		}

		#endregion

		#region Instance Properties

		public ModelScriptHistories History 
        {
            get
            { 
                return this.Repository.Factory.CreateModelScriptHistories(this.Repository, this);
            }
        }
		
		public ObjectId IDModel {
			get { return GetValue<ObjectId>(IDModelProperty); }
			
			set 
			{ 
				ValidatePropertyValue(IDModelProperty, value, "IDModel");
				SetValue(IDModelProperty, value); 
				// The parent is re-linked after the new id is stored, because
				// OnObjectParentChanged reads the id back.
				OnObjectParentChanged(CurrentUser);
			}
		}
		
		/// <summary>
		/// Unlike ModelRuleParameter.ModelRule, an empty IDModel does not throw here: GetOrSelect
		/// returns null.
		/// </summary>
		public Model Model { get { return Models.GetOrSelect(Repository, GetValue<ObjectId>(IDModelProperty)); }}
		public string Name {
			get { return GetValue<string>(NameProperty); }
			set 
			{ 
				ValidatePropertyValue(NameProperty, value, "Name");
				SetValue(NameProperty, value); 
			}
		}

		public string Description {
			get { return GetValue<string>(DescriptionProperty); }
			set 
			{ 
				ValidatePropertyValue(DescriptionProperty, value, "Description");
				SetValue(DescriptionProperty, value); 
			}
		}

		public bool IsSubMain {
			get { return GetValue<bool>(IsSubMainProperty); }
			set 
			{ 
				ValidatePropertyValue(IsSubMainProperty, value, "IsSubMain");
				SetValue(IsSubMainProperty, value); 
			}
		}

		public string Script {
			get { return GetValue<string>(ScriptProperty); }
			
			set 
			{ 
				ValidatePropertyValue(ScriptProperty, value, "Script");
				SetValue(ScriptProperty, value); 
			}
		}

		public ModelScriptParameters ModelScriptParameters
		{
			get 
			{
				return EnsureInitialized(ref _collModelScriptParameters,
					()=>
					{
						ModelScriptParameters collection = null;
						if (Id != null)
						{
							collection = Repository.Factory.CreateModelScriptParameters(this, false);
							// Children are selected where IDModelScript equals this object's id as
							// upper-case text. If Id is null, the lambda returns null and no
							// collection is made.
							collection.Init(ModelScriptParameter.IDModelScriptProperty, Id.ToString().ToUpper());
						}
						return collection;
					});
			}
		}
		#endregion

		#region Object Methods
		internal override void InitializeDefaultValues(ArrayList data)
		{
			// New scripts start with an empty name and IsSubMain set to false; the other fields
			// keep whatever the data list holds.
			data[NameProperty.Index] = string.Empty;
			data[IsSubMainProperty.Index] = false;
		}

		#endregion
	}
}
