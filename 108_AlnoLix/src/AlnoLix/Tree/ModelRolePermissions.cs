/*
 * Holds the role permissions of one parent object: CreateMember turns database rows into members
 * through the root factory, Add creates new inserted members, and RummageTrashcan returns the
 * deleted ones as a separate collection. CreateMember fills a member from its row only when the
 * factory hands back an object that is neither valid nor checked out, and then applies the row's
 * stamp status.
 */
using System;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelRolePermissions : DataCollectionBase<ModelRolePermission>
	{
		protected internal ModelRolePermissions(DataObjectBase Parent, bool ReadOnly)
		:
		base(Parent, ReadOnly)
		{
		}

		public ModelRolePermissions RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// The result has no parent and is read-only, and it is flagged as trash. It shares
			// this collection's root and where clause so that a refresh selects the same set.
			ModelRolePermissions tempCol = new ModelRolePermissions(null, true);
			tempCol.IsTrash = true;
			tempCol.Root(Root());
			tempCol.WhereClause = WhereClause;
			foreach (var item in TrashCan)
			{
				if (item.Value != null)
				{
					tempCol.InnerDictionary.Add(item.Value.Identification(), item.Value);
				}
			}
			// Nothing is cached yet, so the trashed rows are read from the database and copied
			// into TrashCan for the next call. A failure is only logged and ends in a null result.
			if (tempCol.Count == 0)
			{
				try
				{
					tempCol.Refresh(true);
					foreach (ModelRolePermission f in tempCol)
					{
						TrashCan[f.Identification()] = f;
					}
				}
				catch (Exception e)
				{
					ApplicationContext.Log.Error(GetType(), e, null);
				}
			}
			if (tempCol.Count == 0)
				return null;
			return tempCol;
		}

		public override string ObjectType()
		{
			return "ProjectOrModelRolePermission";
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

		protected internal override ModelRolePermission CreateMember(DataRow dr)
		{
			Guid ident =
				new Guid(dr[IdentificationColumn()].ToString());
			ModelRolePermission m = Root().Factory.CreateModelRolePermission(ident, this, IsReadOnly);
			// A member that is already valid or checked out keeps its in-memory state and is not
			// overwritten by the row.
			if (m != null && !m.IsValid && !m.IsCheckedout)
			{
				m.Refresh(dr);
			}
			try
			{
				EObjectStatus stampStatus = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
				m.InitStatus(stampStatus, false);
				m.PostInitialize();
			}
			catch (Exception) // don't care, if not set it defaults to valid
			{
			}

			return m;
		}


		public ModelRolePermission Add()
		{
			return Add(System.Guid.NewGuid());
		}

		public ModelRolePermission Add(Guid id)
		{
			OnAccess();
			ModelRolePermission newMember = null;
			if (!IsReadOnly)
			{
				// A read-only collection never gets here, because the else branch throws. If the
				// factory returns null, the method returns null and nothing is added.
				ModelRolePermission o = Root().Factory.CreateModelRolePermission(id, this, IsReadOnly);
				if (o != null)
				{
					o.InitStatus(EObjectStatus.Inserted, true);
					// The back-reference is set only when the parent is a ModelRole.
					if (ParentObject is ModelRole)
					{
						o.ModelRole = (ModelRole)ParentObject;
					}
					o.PostInitialize();
					AddMemberToCollection(o);
					newMember = o;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return newMember;
		}

	}

}
