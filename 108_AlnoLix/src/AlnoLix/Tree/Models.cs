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
	/// Represents a list of Model objects
	/// </summary>
	public class Models : DataCollectionBase<Model>
	{
		#region CONSTRUCTORS
		protected internal Models(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		} // Constructor
		#endregion CONSTRUCTORS
		#region UNDELETE
		/// <summary>
		/// Rummage trash can and returns a new collection that consist of deleted objects of same type in Trashcan
		/// A new instance is always returned, so you must remember to Dispose it after usage
		/// </summary>
		public Models RummageTrashcan()
		{
			// A trash collection is filled from the in-memory TrashCan first; only when that is
			// empty is the database read, and its results are then cached back into TrashCan.
			CheckTimeStamp();
			OnAccess();
			Models col = new Models(null, true);
			col.IsTrash = true;
			col.Root(this.Root());
			col.WhereClause = WhereClause;
			foreach (KeyValuePair<System.Guid, Model> kvp in TrashCan)
			{
				if (kvp.Value != null)
					col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}
			if (col.Count == 0)
			{
				try
				{
					// A load failure is logged and swallowed, so the caller just gets null.
					col.Refresh(true);
					foreach (Model obj in col)
						TrashCan[obj.Identification()] = obj;
				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e, null);
				}
			}
			// Returns null rather than an empty collection when nothing is in the trash, so
			// callers must check for null.
			if (col.Count == 0)
				col = null;
			return col;
		} // RummageTrashcan
		#endregion UNDELETE
		#region IMPLEMENTED BUSINESS METHODS
		/// <summary>
		/// Get indexed Model
		/// </summary>
		public Model this[string memberName]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();

				// Returns null for a missing name unless Root asks indexers to throw.
				Model obj = Name(memberName);
				
				if (null == obj && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
				
				return obj;
			}
		} // this[string memberName]
		#endregion IMPLEMENTED BUSINESS METHODS
		#region PUBLIC BUSINESS METHODS
		/// <summary>
		/// Check if collection contains an entry with a given name
		/// </summary>
		public bool ContainsName(string name)
		{
			return (null != Name(name));
		} // ContainsName

		#region IDENTIFIERS
		private Model Name(string membername) 
		{
			if (membername == null)
				return null;
			foreach (Model obj in this)
			{
				// The match ignores case through ToUpper, and the first match wins when there are
				// duplicates.
				if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
					return obj;
			}
			return null;
		} // Name
		#endregion IDENTIFIERS

		#endregion PUBLIC BUSINESS METHODS
		#region ITreeBase MEMBERS
		/// <summary>
		/// Return object type
		/// </summary>
		/// <returns>Type as string</returns>
		public override string ObjectType()
		{
			return "Model";
		} // ObjectType
		internal override string IdentificationColumn()
		{
			return Model.MEMBER_ID;
		} // IdentificationColumn
		/// <summary>
		/// Signals storing of object in SharedObjects store
		/// </summary>
		internal override bool IsSsoMember()
		{
			return Model.OBJECTGROUP_SSO;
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
		internal Project Parent
		{
			get { return (Project)ParentObject; }
		} // Parent

		protected internal override Model CreateMember(System.Data.DataRow dr)
		{
			// The ID column must hold a valid Guid string; a DBNull value or bad text throws here.
			System.Guid id = new Guid(dr[IdentificationColumn()].ToString());
			Model obj = Root().Factory.CreateModel(id, this, IsReadOnly);
			if (obj != null)
			{
				// Objects already cached as valid or checked out are not overwritten by the row.
				if (!obj.IsValid && !obj.IsCheckedout)
					obj.Refresh(dr);
			}
			try
			{
				// Rows without a StampStatus column, or with a value that cannot convert, are
				// ignored silently and the object keeps its default status.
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
		/// Add a new Model instance to this collection
		/// </summary>
		public Model Add() 
		{
			return Add(Guid.NewGuid());
		} // Add

		/// <summary>
		/// Add a new Model instance to this collection
		/// </summary>
		public Model Add(Guid id) 
		{
			OnAccess();
			Model obj = null;
			if (!IsReadOnly)
			{
				obj = Root().Factory.CreateModel(id, this, IsReadOnly);
				if (obj != null)
				{
					obj.InitStatus(EObjectStatus.Inserted, true);
						// A new model is linked to the owning project by its ID before
						// PostInitialize runs.
						obj.IDProject=ParentObject.Identification();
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
	} // Models
} // AlnoLix.Tree
