/*
 * Keeps the user permission members of an ApplicationPlanning in a GUID-keyed collection and
 * builds them from database rows or as new inserts. CreateMember obtains each member from the
 * root's factory by the row's ID and fills it from the row unless it is already valid or checked
 * out. It then applies StampStatus and calls PostInitialize. Add creates an Inserted member and
 * links it to the parent. RummageTrashcan collects deleted members into a separate read-only
 * collection.
 */
using System;
using System.Data;


using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection class for ApplicationPlanningUserPermission.
	/// </summary>
	public class ApplicationPlanningUserPermissions : DataCollectionBase<ApplicationPlanningUserPermission>
	{
        #region Methods_Object

	    protected internal ApplicationPlanningUserPermissions(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        /// <summary>
        /// this collection containing deleted members.
        /// </summary>
        public ApplicationPlanningUserPermissions RummageTrashcan()
        {
            // The trash copy takes this collection's root and WhereClause and is seeded from the
            // non-null entries of TrashCan. If that leaves it empty, it is refreshed from the
            // store, and its members are stored back into TrashCan so the next call finds them. A
            // failed refresh is logged, and an empty trash returns null.
            this.CheckTimeStamp();
            OnAccess();
            ApplicationPlanningUserPermissions trash = new ApplicationPlanningUserPermissions((DataObjectBase)null, true);
            trash.IsTrash = true;
            trash.Root(Root());
            trash.WhereClause = WhereClause;

            foreach (System.Collections.Generic.KeyValuePair<Guid, ApplicationPlanningUserPermission> item in TrashCan)
                if (item.Value != null)
                    trash.InnerDictionary.Add(item.Value.Identification(), item.Value);
            if (trash.Count == 0)
            {
                try
                {
                    trash.Refresh(true);
                    foreach (ApplicationPlanningUserPermission m in trash)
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
			return "ProjectOrModelUserPermission";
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

        protected internal override ApplicationPlanningUserPermission CreateMember(DataRow dr)
		{
			// A non-GUID value in the ID column throws FormatException from new Guid before any
			// member exists.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ApplicationPlanningUserPermission member = Root().Factory.CreateApplicationPlanningUserPermission(id, this, IsReadOnly);
			// The row is applied only to members that are neither valid nor checked out; others
			// keep what they hold.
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
        /// Add ApplicationPlanningUserPermission member.
        /// </summary>
        public ApplicationPlanningUserPermission Add()
        {
            // Generates a fresh random GUID for the key; call Add(Guid) to supply one.
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add ApplicationPlanningUserPermission member.
        /// </summary>
        /// <param name="id">id of member</param>
        public ApplicationPlanningUserPermission Add(Guid id)
		{
			OnAccess();
			ApplicationPlanningUserPermission returnValue = (ApplicationPlanningUserPermission)null;

			// A read-only collection throws CollectionIsReadOnlyException, and a null factory
			// result returns null without adding.
			if (!IsReadOnly)
			{
				ApplicationPlanningUserPermission newApplicationPlanningUserPermission = Root().Factory.CreateApplicationPlanningUserPermission(id, this, IsReadOnly);
				if (newApplicationPlanningUserPermission != null)
				{
					newApplicationPlanningUserPermission.InitStatus(EObjectStatus.Inserted, true);
					// The planning link is set only when the parent is an ApplicationPlanning;
					// under other parents it stays unset. The link is set after
					// InitStatus(Inserted) and before PostInitialize and AddMemberToCollection.
					if (ParentObject is ApplicationPlanning)
						newApplicationPlanningUserPermission.ApplicationPlanning = (ApplicationPlanning)this.ParentObject;
					newApplicationPlanningUserPermission.PostInitialize();
					AddMemberToCollection(newApplicationPlanningUserPermission);
					returnValue = newApplicationPlanningUserPermission;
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
