/*
 * Manages the role permission entries under a dashboard folder or another parent, each built by
 * the root's factory. Members come either from data rows through CreateMember, which reuses
 * factory instances and applies the row's stamp status, or from Add. Add creates an inserted
 * object and links it to a DashboardFolder parent. RummageTrashcan gives a separate read-only view
 * of removed members. It reads the TrashCan cache first and refreshes from the store only when the
 * cache gives nothing.
 */
using System;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>Collection class for DashboardFolderRolePermission.</summary>
	public class DashboardFolderRolePermissions : DataCollectionBase<DashboardFolderRolePermission>
	{
		protected internal DashboardFolderRolePermissions(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}


		/// <summary>
		/// Returns null, not an empty collection, when neither the cache nor a refresh yields a
		/// member. The result has no parent, shares this collection's root and where clause, and is
		/// flagged IsTrash.
		/// </summary>
		public DashboardFolderRolePermissions RummageTrashcan()
		{
			base.CheckTimeStamp();
			base.OnAccess();
			DashboardFolderRolePermissions dashboardfolderrolepermissions = new DashboardFolderRolePermissions(null, true);
			dashboardfolderrolepermissions.IsTrash = true;
			dashboardfolderrolepermissions.Root(base.Root());
			dashboardfolderrolepermissions.WhereClause = this.WhereClause;
			foreach (System.Collections.Generic.KeyValuePair<Guid, DashboardFolderRolePermission> keyValuePair in base.TrashCan)
			{
				if (keyValuePair.Value != null)
				{
					dashboardfolderrolepermissions.InnerDictionary.Add(keyValuePair.Value.Identification(), keyValuePair.Value);
				}
			}
			if (dashboardfolderrolepermissions.Count == 0)
			{
				try
				{
					// Loaded members are written back into TrashCan under their identification, so
					// the next call is served from the cache. Any failure is only logged and
					// leaves the result empty.
					dashboardfolderrolepermissions.Refresh(true);
					foreach (DashboardFolderRolePermission dashboardfolderrolepermission in dashboardfolderrolepermissions)
					{
						base.TrashCan[dashboardfolderrolepermission.Identification()] = dashboardfolderrolepermission;
					}
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(base.GetType(), ex, null);
				}
			}
			if (dashboardfolderrolepermissions.Count == 0)
			{
				return null;
			}
			return dashboardfolderrolepermissions;
		}


		public override string ObjectType()
		{
			return "DashboardObjectRolePermission";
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


		protected internal override DashboardFolderRolePermission CreateMember(System.Data.DataRow dr)
		{
			Guid guid = new Guid(dr[this.IdentificationColumn()].ToString());
			DashboardFolderRolePermission dashboardFolderRolePermission = base.Root().Factory.CreateDashboardFolderRolePermission(guid, this, this.IsReadOnly);
			// The factory may return an existing instance. It is refreshed from the row only when
			// it is not yet valid and not checked out, so pending edits on a checked-out object
			// are not overwritten.
			if (dashboardFolderRolePermission != null && !dashboardFolderRolePermission.IsValid && !dashboardFolderRolePermission.IsCheckedout)
			{
				dashboardFolderRolePermission.Refresh(dr);
			}
			try
			{
				// A missing or DBNull StampStatus makes the conversion throw. The empty catch then
				// skips both InitStatus and PostInitialize for this member.
				EObjectStatus eobjectStatus = (EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				dashboardFolderRolePermission.InitStatus(eobjectStatus, false);
				dashboardFolderRolePermission.PostInitialize();
			}
			catch (Exception)
			{
			}
			return dashboardFolderRolePermission;
		}


		public DashboardFolderRolePermission Add()
		{
			return this.Add(Guid.NewGuid());
		}


		/// <summary>
		/// OnAccess runs before the read-only check. If the factory returns null, nothing is added
		/// and null is returned.
		/// </summary>
		public DashboardFolderRolePermission Add(Guid id)
		{
			base.OnAccess();
			DashboardFolderRolePermission dashboardFolderRolePermission = null;
			if (!this.IsReadOnly)
			{
				DashboardFolderRolePermission dashboardFolderRolePermission2 = base.Root().Factory.CreateDashboardFolderRolePermission(id, this, this.IsReadOnly);
				if (dashboardFolderRolePermission2 != null)
				{
					dashboardFolderRolePermission2.InitStatus(EObjectStatus.Inserted, true);
					// Only a DashboardFolder parent is assigned. Under any other parent type the
					// new member has no folder link.
					if (this.ParentObject is DashboardFolder)
					{
						dashboardFolderRolePermission2.DashboardFolder = (DashboardFolder)this.ParentObject;
					}
					dashboardFolderRolePermission2.PostInitialize();
					base.AddMemberToCollection(dashboardFolderRolePermission2);
					dashboardFolderRolePermission = dashboardFolderRolePermission2;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}
			return dashboardFolderRolePermission;
		}
	}
}
