/*
 * A collection of registered role permissions that builds members from DataRows through the root's
 * factory. It also offers a trash view and adds new members. RummageTrashcan first copies the
 * cached TrashCan entries into a new read-only collection. Only if none exist does it refresh from
 * storage and copy the loaded items back into TrashCan. Add creates an inserted member and links
 * it to the parent role permission when the parent is one.
 */
using System;
using System.Data;
using System.Collections.Generic;


#region Using from FWAdapter

using ZalneZa.Common;
using ZalneZa.Common.Instrumentation;
using ZalneZa.Common.Application;




using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;
using AlnoLix.VisualObjects;
using AlnoLix.ServerAPI.Database;

#endregion

namespace AlnoLix.Tree
{
	#region VisualFrameworkRegisterredRolePermissions

	public class VisualFrameworkRegisterredRolePermissions : DataCollectionBase<VisualFrameworkRegisterredRolePermission>
	{

		protected internal VisualFrameworkRegisterredRolePermissions (DataObjectBase Parent, bool ReadOnly)
			: base (Parent, ReadOnly)
		{

		}

	#region RummageTrashcan

		public VisualFrameworkRegisterredRolePermissions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

			// The trash view is read-only and has no parent. It shares this collection's root and
			// where clause, so Refresh loads the matching trashed rows.
			VisualFrameworkRegisterredRolePermissions result = new VisualFrameworkRegisterredRolePermissions (null, true);
			result.IsTrash = true;
			result.Root(Root());
			result.WhereClause = this.WhereClause;

			foreach(KeyValuePair<Guid, VisualFrameworkRegisterredRolePermission> kvp in TrashCan)
			{
				// Null entries in TrashCan are skipped.
				if (kvp.Value != null) result.InnerDictionary.Add(kvp.Value.Identification(), kvp.Value);
			}

			if (result.Count == 0)
			{
				try
				{
					result.Refresh(true);
					foreach(VisualFrameworkRegisterredRolePermission loaded in result)
					{
						TrashCan[loaded.Identification()] = loaded;
					}
				}
				catch(Exception ex)
				{
					// A failed load is logged and not rethrown, so the caller sees only the null
					// result below.
					ApplicationContext.Log.Error(GetType(), ex);
				}
			}

			// An empty trash returns null, never an empty collection.
			if (result.Count == 0) return null;
			return result;
		}

	#endregion

	#region overrides

		public override string ObjectType()
		{
			return "RegisterredModelRolePermission";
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

		protected internal override VisualFrameworkRegisterredRolePermission CreateMember(DataRow dr)
		{
			// The ID column text must parse as a Guid, or the constructor throws before any member
			// is made.
			Guid ID = new Guid(dr[IdentificationColumn()].ToString());
			VisualFrameworkRegisterredRolePermission result = Root().Factory.CreateVisualFrameworkRegisterredRolePermission(ID, this, IsReadOnly);
			// A member already valid or checked out keeps its in-memory state and is not
			// overwritten by the row.
			if (result != null && !result.IsValid && !result.IsCheckedout) result.Refresh(dr);
			try
			{
				// StampStatus must hold a value convertible to int that names an EObjectStatus.
				// Any failure here or in the init calls is swallowed, and the member is still
				// returned.
				EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
				result.InitStatus(status, false);
				result.PostInitialize();
			}
			catch (Exception)
			{
				//this would happen during refresh when used from the Factory, where
				//the objects are created but they are not inserted into the tree cache
				//we just ignore this error and allow init status to be triggered from external sources
			}
			return result;
		}
	#endregion

	#region Add

		public VisualFrameworkRegisterredRolePermission Add()
		{
			// Uses a new random Guid as the member's ID.
			return Add(Guid.NewGuid());
		}

		public VisualFrameworkRegisterredRolePermission Add(Guid id)
		{
			OnAccess();

			VisualFrameworkRegisterredRolePermission result = null;
			// A read-only collection throws CollectionIsReadOnlyException. If the factory returns
			// null, the method returns null without adding anything.
			if (!IsReadOnly)
			{
				VisualFrameworkRegisterredRolePermission member = Root().Factory.CreateVisualFrameworkRegisterredRolePermission(id, this, IsReadOnly);
				if (member != null)
				{
					// Status is set to Inserted before the parent link is assigned, since the
					// property setter only assigns after CanChange(true) succeeds.
					member.InitStatus(EObjectStatus.Inserted, true);
					if (ParentObject is VisualFrameworkRolePermission) member.VisualFrameworkRolePermission = (VisualFrameworkRolePermission)ParentObject;
					member.PostInitialize();
					AddMemberToCollection(member);
					result = member;
				}
			}
			else throw new CollectionIsReadOnlyException(ObjectType());
			return result;
		}
	#endregion

	}
	#endregion
}
