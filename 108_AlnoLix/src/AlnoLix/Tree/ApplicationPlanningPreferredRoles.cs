/*
 * Collection of planning preferred role objects keyed by Guid, built on DataCollectionBase.
 * Members arrive in two ways: from database rows through CreateMember, which asks the root factory
 * for the object and refreshes it from the row, or through Add, which creates a new object marked
 * Inserted and links it to an ApplicationPlanning parent when there is one. RummageTrashcan
 * returns deleted members, first from the in-memory TrashCan and otherwise by loading them, and
 * caches what it loads back into TrashCan.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AlnoLix.Tree

{

	// Model planning preferred role collection object

	[Serializable]
	public class ApplicationPlanningPreferredRoles : DataCollectionBase<ApplicationPlanningPreferredRole>

	{
		///<summary>Called in RummageTrashcan to maintain TrashCan</summary> 
		protected internal ApplicationPlanningPreferredRoles(DataObjectBase Parent, bool ReadOnly): base (Parent,ReadOnly)
		{
		}

		/// <summary>Returns a collection of all deleted objects</summary> 
		public ApplicationPlanningPreferredRoles RummageTrashcan()
		{

			CheckTimeStamp();
			OnAccess();

			// The result is a separate read-only trash collection with no parent; it shares this
			// collection's root and where clause so that a refresh queries the same scope.
			ApplicationPlanningPreferredRoles col = new ApplicationPlanningPreferredRoles(null, true);
			col.IsTrash = true;
			col.Root(this.Root());						
			col.WhereClause = WhereClause;

			foreach (KeyValuePair<System.Guid , ApplicationPlanningPreferredRole> kvp in TrashCan)
			{
				// Null entries in TrashCan are skipped. For example, two entries with one of them
				// null give a collection of one, and no database refresh follows.
				if (kvp.Value != null) col.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}

			if (col.Count==0)
			{
				try
				{
					col.Refresh(true);

					foreach (ApplicationPlanningPreferredRole o in col)
					{
						TrashCan[o.Identification()] = o;
					}
				}
				catch (Exception e)
				{
					ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e, null);
				}
			}
			
			// An empty result is reported as null, not as an empty collection; this includes the
			// case where the refresh failed and was only logged.
			if (col.Count == 0) return null;

			return col;
		}

		/// <summary>Gets the name of the collection type</summary> 	
		public override string ObjectType()
		{
			return "PreferredModelRoleAuthorizationObject";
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
		protected internal override ApplicationPlanningPreferredRole CreateMember(DataRow dr)
		{
			Guid id = new Guid(dr[IdentificationColumn()].ToString());
			ApplicationPlanningPreferredRole o = Root().Factory.CreateApplicationPlanningPreferredRole(id, this, IsReadOnly);
			 
			// Only objects that are neither valid nor checked out take their values from the row,
			// so a valid or checked-out object keeps its current values.
			if (o != null && o.IsValid == false && o.IsCheckedout == false)
			{
				o.Refresh(dr);
			}

			try
			{
				global::AlnoLix.ServerAPI.Database.EObjectStatus status = (global::AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				o.InitStatus(status,false);
				o.PostInitialize();
			}
			catch(Exception){};

			return o;
		}

		/// <summary>Adds a preferredmodelroleauthorizationobject</summary> 
		public ApplicationPlanningPreferredRole Add()
		{	
			return Add(Guid.NewGuid());
		}
		/// <summary>Adds a preferredmodelroleauthorizationobject</summary> 
		public ApplicationPlanningPreferredRole Add(System.Guid id)
		{	
			OnAccess();
			ApplicationPlanningPreferredRole o = null;
			if (this.IsReadOnly == false)
			{
			o = Root().Factory.CreateApplicationPlanningPreferredRole(id,this,this.IsReadOnly);
			if (o != null)
			{
				o.InitStatus(global::AlnoLix.ServerAPI.Database.EObjectStatus.Inserted,true);

				// The back reference is set only when the owning object is an ApplicationPlanning;
				// under any other parent type the new member is added without it.
				if (this.ParentObject is global::AlnoLix.Tree.ApplicationPlanning )
				{
					o.ApplicationPlanning = (global::AlnoLix.Tree.ApplicationPlanning )this.ParentObject;
				}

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
