/*
 * Keeps a role's setting members in a GUID-keyed collection and creates them either from database
 * rows or as new inserts. CreateMember gets each member from the root's factory by the row's ID
 * and fills it from the row only when it is neither valid nor checked out. It then applies
 * StampStatus and calls PostInitialize. Add creates an Inserted member whose IDRole is copied from
 * the parent object. RummageTrashcan gathers deleted members into a separate read-only collection.
 */
using System;
using System.Data;


using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection class for ApplicationPlanningRoleSetting.
    /// </summary>
    public class ApplicationPlanningRoleSettings : DataCollectionBase<ApplicationPlanningRoleSetting>
	{
        #region Methods_Object

	    protected internal ApplicationPlanningRoleSettings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        /// <summary>
        /// this collection containing deleted members.
        /// </summary>
        public ApplicationPlanningRoleSettings RummageTrashcan()
        {
            // The trash copy uses this collection's root and WhereClause and starts from the
            // non-null members already in TrashCan. Only if that gives none does it refresh from
            // the store, and it copies the result back into TrashCan for later calls. Load errors
            // are logged, and an empty trash yields null.
            this.CheckTimeStamp();
            OnAccess();
            ApplicationPlanningRoleSettings trash = new ApplicationPlanningRoleSettings(null, true);
            trash.IsTrash = true;
            trash.Root(Root());
            trash.WhereClause = WhereClause;

            foreach (System.Collections.Generic.KeyValuePair<Guid, ApplicationPlanningRoleSetting> item in TrashCan)
                if (item.Value != null)
                    trash.InnerDictionary.Add(item.Value.Identification(), item.Value);
            if (trash.Count == 0)
            {
                try
                {
                    trash.Refresh(true);
                    foreach (ApplicationPlanningRoleSetting m in trash)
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
			return "ProjectOrModelRoleSetting";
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

        /// <summary>
        /// Casts ParentObject directly, so a parent of another type throws InvalidCastException,
        /// and a null parent gives null.
        /// </summary>
        internal ApplicationPlanningRole Parent
        {
            get { return (ApplicationPlanningRole)this.ParentObject; }
        }

        protected internal override ApplicationPlanningRoleSetting CreateMember(DataRow dr)
		{
			// new Guid throws FormatException when the ID column text is not a GUID, before the
			// factory is asked for anything.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ApplicationPlanningRoleSetting member = Root().Factory.CreateApplicationPlanningRoleSetting(id, this, IsReadOnly);
			// Members that are already valid or checked out are not overwritten by this row.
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
        /// Add ApplicationPlanningRoleSetting member.
        /// </summary>
        public ApplicationPlanningRoleSetting Add()
        {
            // Generates a new random GUID as the key; Add(Guid) takes a caller-chosen one.
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add ApplicationPlanningRoleSetting member.
        /// </summary>
        /// <param name="id">id of member</param>
        public ApplicationPlanningRoleSetting Add(Guid id)
		{
			OnAccess();
			ApplicationPlanningRoleSetting returnValue = null;

			// A read-only collection throws CollectionIsReadOnlyException; a null from the factory
			// returns null and adds nothing.
			if (!IsReadOnly)
			{
				ApplicationPlanningRoleSetting newApplicationPlanningRoleSetting = Root().Factory.CreateApplicationPlanningRoleSetting(id, this, IsReadOnly);
				if (newApplicationPlanningRoleSetting != null)
				{
					newApplicationPlanningRoleSetting.InitStatus(EObjectStatus.Inserted, true);
					// The parent's ID is copied into IDRole with no type check, so this collection
					// must have a non-null parent object, and any parent's ID is used.
					newApplicationPlanningRoleSetting.IDRole = ParentObject.Identification();
					newApplicationPlanningRoleSetting.PostInitialize();
					AddMemberToCollection(newApplicationPlanningRoleSetting);
					returnValue = newApplicationPlanningRoleSetting;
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
