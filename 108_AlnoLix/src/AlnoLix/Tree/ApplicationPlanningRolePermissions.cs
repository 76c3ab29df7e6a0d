/*
 * Keeps a role's permission members in a GUID-keyed collection and creates them either from
 * database rows or as new inserts. CreateMember asks the root's factory for the member with each
 * row's ID and fills it from the row when it is neither valid nor checked out. It then applies the
 * row's StampStatus and calls PostInitialize. Add makes an Inserted member and registers it.
 * RummageTrashcan returns deleted members in a separate read-only collection.
 */
using System;
using System.Data;


using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection class for ApplicationPlanningRolePermission.
	/// </summary>
	public class ApplicationPlanningRolePermissions : DataCollectionBase<ApplicationPlanningRolePermission>
	{
        #region Methods_Object

	    protected internal ApplicationPlanningRolePermissions(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        /// <summary>
        /// this collection containing deleted members.
        /// </summary>
        public ApplicationPlanningRolePermissions RummageTrashcan()
        {
            // The trash copy shares this collection's root and WhereClause and is first filled
            // from the non-null entries already in TrashCan. Only when that gives nothing is it
            // refreshed from the store, and the loaded members are written back into TrashCan so
            // later calls reuse them. A load error is logged, and an empty result returns null
            // rather than an empty collection.
            this.CheckTimeStamp();
            OnAccess();
            ApplicationPlanningRolePermissions trash = new ApplicationPlanningRolePermissions((DataObjectBase)null, true);
            trash.IsTrash = true;
            trash.Root(Root());
            trash.WhereClause = WhereClause;

            foreach (System.Collections.Generic.KeyValuePair<Guid, ApplicationPlanningRolePermission> item in TrashCan)
                if (item.Value != null)
                    trash.InnerDictionary.Add(item.Value.Identification(), item.Value);
            if (trash.Count == 0)
            {
                try
                {
                    trash.Refresh(true);
                    foreach (ApplicationPlanningRolePermission m in trash)
                        TrashCan[m.Identification()] = m;
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex, null);
                }
            }
            if (trash.Count == 0)
                return null;
            return trash;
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

        protected internal override ApplicationPlanningRolePermission CreateMember(DataRow dr)
		{
			// The ID text is parsed by new Guid, so a value that is not a GUID throws
			// FormatException before any member is created.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ApplicationPlanningRolePermission member = Root().Factory.CreateApplicationPlanningRolePermission(id, this, IsReadOnly);
			// A member that the factory returns already valid or checked out keeps its current
			// values; only other members are filled from this row.
			if (member != null && !member.IsValid && !member.IsCheckedout)
				member.Refresh(dr);

			try
			{
				EObjectStatus statusMember = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(statusMember, false);
				member.PostInitialize();
			}
			catch (Exception)
			{}
			return member;
		}

        /// <summary>
        /// Add ApplicationPlanningRolePermission member.
        /// </summary>
        public ApplicationPlanningRolePermission Add()
        {
            // Uses a fresh random GUID as the key; Add(Guid) lets the caller choose it.
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add ApplicationPlanningRolePermission member.
        /// </summary>
        /// <param name="id">id of member</param>
        public ApplicationPlanningRolePermission Add(Guid id)
		{
			OnAccess();
			ApplicationPlanningRolePermission returnValue = (ApplicationPlanningRolePermission)null;

			// A read-only collection throws CollectionIsReadOnlyException, and a null from the
			// factory makes Add return null with nothing added.
			if (!IsReadOnly)
			{
				ApplicationPlanningRolePermission newApplicationPlanningRolePermission = Root().Factory.CreateApplicationPlanningRolePermission(id, this, IsReadOnly);
				if (newApplicationPlanningRolePermission != null)
				{
					newApplicationPlanningRolePermission.InitStatus(EObjectStatus.Inserted, true);
					// The role link is set only when this collection's parent is an
					// ApplicationPlanningRole; under any other parent it stays unset. It is
					// assigned after InitStatus(Inserted) and before PostInitialize and
					// AddMemberToCollection.
					if (ParentObject is ApplicationPlanningRole)
						newApplicationPlanningRolePermission.ApplicationPlanningRole = (ApplicationPlanningRole)this.ParentObject;
					newApplicationPlanningRolePermission.PostInitialize();
					AddMemberToCollection(newApplicationPlanningRolePermission);
					returnValue = newApplicationPlanningRolePermission;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(this.ObjectType());
			}

			return returnValue;
		}

		#endregion Methods_Object

    }

}
