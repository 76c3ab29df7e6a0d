/*
 * Keeps the authorization objects under a parent as a collection keyed by the Guid in the ID
 * column. CreateMember turns each DataRow into a member through the root's factory. Add creates
 * new members marked Inserted. RummageTrashcan gathers deleted members into a separate read-only
 * collection.
 */
using System;
using System.Collections.Generic;

using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.Collection;
using AlnoLix.Data;
using AlnoLix.CollQuery;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using System.Data;
using System.Data.Common;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class VisualFrameworkRoleAuthorizationObjects : DataCollectionBase<VisualFrameworkRoleAuthorizationObject>
    {
		
		protected internal VisualFrameworkRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly):base(Parent, ReadOnly)
        {
		}
		
		#region "Trashcan"
		/// <summary>
		/// Copies the non-null TrashCan entries into a new read-only trash collection that shares
		/// this collection's root and WhereClause. If none were cached, it refreshes the new
		/// collection and records each result in TrashCan for later calls. Errors during that
		/// refresh are logged, and an empty outcome returns null rather than an empty collection.
		/// </summary>
		public VisualFrameworkRoleAuthorizationObjects RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			
			VisualFrameworkRoleAuthorizationObjects c = new VisualFrameworkRoleAuthorizationObjects(null, true);
			c.IsTrash = true;
			c.Root(this.Root());
			c.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<System.Guid, VisualFrameworkRoleAuthorizationObject> pair in TrashCan)
			{
				if ((pair.Value != null))
				{
					c.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
				}
			}
			
			if ((c.Count == 0))
			{
				try
				{
					c.Refresh(true);
					foreach (VisualFrameworkRoleAuthorizationObject o in c)
					{
						TrashCan[o.Identification()] = o;
					}
					
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(this.GetType(), ex, null);
				}
			}
			
			
			if ((c.Count == 0))
			{
				return null;
			}
			return c;
		}
		#endregion
		

		public override string ObjectType()
		{
			return "ModelRoleAuthorizationObject";
		}
		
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
		
		protected internal override VisualFrameworkRoleAuthorizationObject CreateMember(DataRow dr)
		{

            // The id is parsed from the ID column's text; a value that is not a Guid string makes
            // the Guid constructor throw.
            System.Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

			VisualFrameworkRoleAuthorizationObject o = this.Root().Factory.CreateVisualFrameworkRoleAuthorizationObject(id, this, IsReadOnly);
			if ((o != null))
			{
				// A member that is already valid or checked out keeps its current field values;
				// only an unloaded member that is not checked out is filled from this row.
				if (o.IsValid == false && o.IsCheckedout == false)
				{
					o.Refresh(dr);
				}
				
				// Any exception while reading StampStatus, setting the status or running
				// PostInitialize is caught and ignored, so the member is still returned.
				try
				{
                    EObjectStatus l = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
					o.InitStatus(l, false);
					o.PostInitialize();
				}
				catch (Exception)
				{
				}
				
			}
			return o;
		}
		
		
		
		#region "Operations"
		/// <summary>
		/// Generates a new random Guid as the key of the new member.
		/// </summary>
		public VisualFrameworkRoleAuthorizationObject Add()
		{
			System.Guid id = System.Guid.NewGuid();
			return this.Add(id);
		}
		
		
		/// <summary>
		/// A read-only collection throws CollectionIsReadOnlyException. Otherwise the new member is
		/// marked Inserted, linked to the parent when that parent is a VisualFrameworkRole,
		/// initialized, and then added. If the factory returns null, null is returned and nothing
		/// is added.
		/// </summary>
		public VisualFrameworkRoleAuthorizationObject Add(System.Guid id)
		{
			OnAccess();
			VisualFrameworkRoleAuthorizationObject o = null;
			if ((IsReadOnly == false))
			{
				o = this.Root().Factory.CreateVisualFrameworkRoleAuthorizationObject(id, this, IsReadOnly);
				if ((o != null)) {
					o.InitStatus(EObjectStatus.Inserted, true);
					if ((ParentObject is VisualFrameworkRole))
					{
						o.VisualFrameworkRole = ((VisualFrameworkRole)(ParentObject));
					}
					
					o.PostInitialize();
					AddMemberToCollection(o);
				}
				
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return o;
		}
		#endregion
	}
}
