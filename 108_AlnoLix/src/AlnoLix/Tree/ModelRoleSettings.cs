using System;
using System.Collections.Generic;

using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Security;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a list of ModelRoleSetting objects
	/// </summary>
	public class ModelRoleSettings : DataCollectionBase<ModelRoleSetting>
	{
		#region CONSTRUCTORS
		protected internal ModelRoleSettings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		} // Constructor
		#endregion CONSTRUCTORS
		#region UNDELETE
		/// <summary>
		/// Rummage trash can and returns a new collection that consist of deleted objects of same type in Trashcan
		/// A new instance is always returned, so you must remember to Dispose it after usage
		/// </summary>
		public ModelRoleSettings RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			ModelRoleSettings col = new ModelRoleSettings(null, true);
			col.IsTrash = true;
			col.Root(this.Root());
			col.WhereClause = WhereClause;
			foreach (KeyValuePair<System.Guid, ModelRoleSetting> kvp in TrashCan)
			{
				if (kvp.Value != null)
					col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}
			if (col.Count == 0)
			{
				try
				{
					col.Refresh(true);
					foreach (ModelRoleSetting obj in col)
						TrashCan[obj.Identification()] = obj;
				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e, null);
				}
			}
			if (col.Count == 0)
				col = null;
			return col;
		} // RummageTrashcan
		#endregion UNDELETE
		#region ITreeBase MEMBERS
		/// <summary>
		/// Return object type
		/// </summary>
		/// <returns>Type as string</returns>
		public override string ObjectType()
		{
			// This type name is shared with project role settings rather than being specific to
			// models.
			return "ProjectOrModelRoleSetting";
		} // ObjectType
		internal override string IdentificationColumn()
		{
			return ModelRoleSetting.MEMBER_ID;
		} // IdentificationColumn
		/// <summary>
		/// Signals storing of object in SharedObjects store
		/// </summary>
		internal override bool IsSsoMember()
		{
			return ModelRoleSetting.OBJECTGROUP_SSO;
		} // IsSsoMember
		/// <summary>
		/// Get value to indicate whether there are more than one parent type
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		} // MultipleParentType
		#endregion ITreeBase MEMBERS

		#region DataCollectionBase MEMBERS
		internal override bool CheckoutEnabled()
		{
			return true;
		}
		#endregion DataCollectionBase MEMBERS

		#region HELPER CLASSES
		internal ModelRole Parent
		{
			get { return (ModelRole)ParentObject; }
		} // Parent

		protected internal override ModelRoleSetting CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold a valid Guid string; a DBNull value or bad text throws here.
			System.Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ModelRoleSetting obj = Root().Factory.CreateModelRoleSetting(id, this, IsReadOnly);
			if (obj != null)
			{
				if (!obj.IsValid && !obj.IsCheckedout)
					obj.Refresh(dr);
			}
			try
			{
				// Missing or non-numeric StampStatus values are swallowed silently and the object
				// keeps its default status.
				EObjectStatus status = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
				obj.InitStatus(status, false);
				obj.PostInitialize();

			}
			catch (Exception)
			{ }
			return obj;
		} // CreateMember
		#endregion HELPER CLASSES
		#region INLINE METHODS
		/// <summary>
		/// Add a new ModelRoleSetting instance to this collection
		/// </summary>
		public ModelRoleSetting Add() 
		{
			return Add(Guid.NewGuid());
		} // Add

		/// <summary>
		/// Add a new ModelRoleSetting instance to this collection
		/// </summary>
		public ModelRoleSetting Add(Guid id) 
		{
			OnAccess();
			ModelRoleSetting obj = null;
			if (!IsReadOnly)
			{
				obj = Root().Factory.CreateModelRoleSetting(id, this, IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
						// A new setting is linked to the parent role's ID before PostInitialize
						// and before it is added.
						obj.IDRole=ParentObject.Identification();
					obj.PostInitialize();
					AddMemberToCollection(obj);
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return obj;
		} // Add
		#endregion INLINE METHODS
	} // ModelRoleSettings
} // AlnoLix.Tree
