/*
 * Collection of a dashboard catalog's preferred roles. Members are built from data rows or created
 * new through the root's factory. RummageTrashcan returns the deleted members held in the trash
 * can. If the trash can is empty, it loads them from storage once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace AlnoLix.Tree
{
    public class DashboardCatalogPreferredRoles : DataCollectionBase<DashboardCatalogPreferredRole>
	{

		#region Constructor

        protected internal DashboardCatalogPreferredRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

		#endregion



#region Trashcan

		/// <summary>
		/// Get all instances from the the trashcan.
		/// </summary>
		/// <returns></returns>
        public DashboardCatalogPreferredRoles RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();

            // A separate read-only collection marked IsTrash, which shares this collection's root
            // and where clause.
            DashboardCatalogPreferredRoles roles = new DashboardCatalogPreferredRoles(null, true);
			roles.IsTrash = true;
			roles.Root(this.Root());

            roles.WhereClause = WhereClause;

			//Copy from trashcan
			foreach (KeyValuePair<Guid, DashboardCatalogPreferredRole> pair in TrashCan)
			{
				// Null trash entries are skipped, and each member is keyed by its own
				// Identification().
				if (pair.Value != null)
                    roles.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
			}

			// Load again if count is zero or no instances found in the trashcan
            if (roles.Count == 0)
			{
				// A failure while reloading is logged and not rethrown.
				try
				{
                    //Refresh data.
                    roles.Refresh(true);

                    // Add data to trashcan
                    foreach (DashboardCatalogPreferredRole role in roles)
						TrashCan[role.Identification()] = role;
				}
				catch (System.Exception ex)
				{
					ApplicationContext.Log.Error(this.GetType(), ex, null);
				}
			}

            // null, not an empty collection, means the trash holds nothing.
            if (roles.Count == 0)
				return null;

            return roles;
		}

		#endregion

#region New code for extending abstract class DataCollectionBase

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		public override string ObjectType()
		{
			return "PreferredModelRoleAuthorizationObject";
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

        /// <summary>
        /// Row data is copied in only when the object is not valid and not checked out, so a
        /// checked-out object keeps its own values. An unreadable StampStatus skips InitStatus and
        /// PostInitialize without failing.
        /// </summary>
        protected internal override DashboardCatalogPreferredRole CreateMember(DataRow dr)
        {
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            DashboardCatalogPreferredRole obj = Root().Factory.CreateDashboardCatalogPreferredRole(id, this, this.IsReadOnly);
            if (obj != null && !obj.IsValid && !obj.IsCheckedout)
            {
                obj.Refresh(dr);
            }
            try
            {
                EObjectStatus status = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
                obj.InitStatus(status, false);
				obj.PostInitialize();
            }
            catch (Exception)
            {
                // Problem with StampStatus, but it's not vital.
            }
            return obj;
        }

        public DashboardCatalogPreferredRole Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection. If the factory returns
        /// no object, null is returned. The DashboardCatalog link is set only when the parent is a
        /// DashboardCatalog.
        /// </summary>
        public DashboardCatalogPreferredRole Add(Guid id)
        {
            OnAccess();
            
			DashboardCatalogPreferredRole obj = null;
            


            if (!this.IsReadOnly)
            {
                DashboardCatalogPreferredRole newObj = Root().Factory.CreateDashboardCatalogPreferredRole(id, this, this.IsReadOnly);

                if (newObj != null)
                {
					newObj.InitStatus(EObjectStatus.Inserted, true);
					if (this.ParentObject is DashboardCatalog) 
						newObj.DashboardCatalog = (DashboardCatalog) this.ParentObject; 

					newObj.PostInitialize();

                    this.AddMemberToCollection(newObj);
                    obj = newObj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }

			return obj;
        }

#endregion
    }
}
