/*
 * Collection of authorization setting values keyed by Guid, built on DataCollectionBase.
 * CreateMember turns a database row into a member through the root factory, refreshes it from the
 * row only when it is neither valid nor checked out, and then applies the row's StampStatus. Add
 * creates a new member marked Inserted and appends it, throwing CollectionIsReadOnlyException on a
 * read-only collection. RummageTrashcan gathers deleted members from TrashCan or, when none are
 * held, loads them and stores them back into TrashCan.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree

{

	/// <summary>Authorization setting value collection object</summary>

	[Serializable]
	public class AuthorizationSettingValues : DataCollectionBase<AuthorizationSettingValue>

	{
		/// <summary>Called in RummageTrashcan to maintain TrashCan</summary> 
		protected internal AuthorizationSettingValues(DataObjectBase Parent, bool ReadOnly): base (Parent,ReadOnly)
		{
		}


		/// <summary>Returns a collection of all deleted objects</summary> 
		public AuthorizationSettingValues RummageTrashcan()
		{

			CheckTimeStamp();
			OnAccess();

			AuthorizationSettingValues col = new AuthorizationSettingValues(null, true);
			col.IsTrash = true;
			col.Root(this.Root());						
			col.WhereClause = WhereClause;

			foreach (KeyValuePair<System.Guid , AuthorizationSettingValue> kvp in TrashCan)
			{
				if (kvp.Value != null) col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}

			// The store is queried only when no cached deleted member exists. Refresh(true) on the
			// trash collection loads the rows, and each loaded member is written into TrashCan
			// under its Identification so the next call can answer from memory.
			if (col.Count==0)
			{
				try
				{
					col.Refresh(true);

					foreach (AuthorizationSettingValue o in col)
					{
						TrashCan[o.Identification()] = o;
					}
				}
				catch (Exception e)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}
			
			if (col.Count == 0) return null;

			return col;
		}


		/// <summary>Gets the name of the collection type</summary> 	
		public override string ObjectType()
		{
			return "AuthorizationSettingValue";
		}

		/// <summary>Gets the identification column</summary> 
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		/// <summary>Do not call this function directly</summary> 
		protected internal override AuthorizationSettingValue CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			AuthorizationSettingValue o = Root().Factory.CreateAuthorizationSettingValue(id, this, IsReadOnly);
			 
			if (o != null && o.IsValid == false && o.IsCheckedout == false)
			{
				o.Refresh(dr);
			}

			try
			{
				// StampStatus is read as an integer and cast to EObjectStatus. If this or the
				// following calls throw, the exception is ignored and the member is returned
				// without InitStatus and PostInitialize having completed.
				global::AlnoLix.ServerAPI.Database.EObjectStatus status = (global::AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(status,false);
				o.PostInitialize();
			}
			catch(Exception){};

			return o;
		}

		/// <summary>Adds a authorizationsettingvalue</summary> 
		public AuthorizationSettingValue Add()
		{	
			return Add(Guid.NewGuid());
		}
		/// <summary>Adds a authorizationsettingvalue</summary> 
		public AuthorizationSettingValue Add(System.Guid id)
		{	
			OnAccess();
			AuthorizationSettingValue o = null;
			if (this.IsReadOnly == false)
			{
			// The factory can return null; in that case nothing is added and Add returns null.
			o = Root().Factory.CreateAuthorizationSettingValue(id,this,this.IsReadOnly);
			if (o != null)
			{
				o.InitStatus(global::AlnoLix.ServerAPI.Database.EObjectStatus.Inserted,true);

				o.PostInitialize();
				AddMemberToCollection(o);
			} 
			}
			else
			{
				throw(new CollectionIsReadOnlyException(ObjectType())); 
			}
			return o;
		}
	}
}
