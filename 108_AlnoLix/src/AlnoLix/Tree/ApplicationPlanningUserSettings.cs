/*
 * Keeps the user setting members of an ApplicationPlanning in a GUID-keyed collection and creates
 * them from database rows or as new inserts. CreateMember gets each member from the root's factory
 * by the row's ID and fills it from the row unless it is already valid or checked out. It then
 * applies StampStatus and calls PostInitialize. Add creates an Inserted member whose
 * IDProjectOrModel is the parent's ID. RummageTrashcan returns deleted members in a separate
 * read-only collection.
 */
using System;
using System.Data;


using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Collection class for ApplicationPlanningUserSetting.
	/// </summary>
	public class ApplicationPlanningUserSettings : DataCollectionBase<ApplicationPlanningUserSetting>
	{
        #region Methods_Object

	    protected internal ApplicationPlanningUserSettings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

        /// <summary>
        /// this collection containing deleted members.
        /// </summary>
        public ApplicationPlanningUserSettings RummageTrashcan()
        {
            // The trash copy reuses this collection's root and WhereClause and is first filled
            // from the non-null TrashCan entries. Only if none exist is it refreshed from the
            // store, and the loaded members are copied back into TrashCan for reuse. Errors during
            // that load are logged, and an empty trash gives null.
            this.CheckTimeStamp();
            OnAccess();
            ApplicationPlanningUserSettings trash = new ApplicationPlanningUserSettings(null, true);
            trash.IsTrash = true;
            trash.Root(Root());
            trash.WhereClause = WhereClause;

            foreach (System.Collections.Generic.KeyValuePair<Guid, ApplicationPlanningUserSetting> item in TrashCan)
                if (item.Value != null)
                    trash.InnerDictionary.Add(item.Value.Identification(), item.Value);
            if (trash.Count == 0)
            {
                try
                {
                    trash.Refresh(true);
                    foreach (ApplicationPlanningUserSetting m in trash)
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
			return "ProjectOrModelUserSetting";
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
        /// A direct cast of ParentObject: a parent that is not an ApplicationPlanning throws
        /// InvalidCastException, and a null parent gives null.
        /// </summary>
        internal ApplicationPlanning Parent
        {
            get { return (ApplicationPlanning)this.ParentObject; }
        }

        protected internal override ApplicationPlanningUserSetting CreateMember(DataRow dr)
		{
			// new Guid throws FormatException for ID text that is not a GUID, before the factory
			// is called.
			Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
			ApplicationPlanningUserSetting member = Root().Factory.CreateApplicationPlanningUserSetting(id, this, IsReadOnly);
			// Members already valid or checked out are left as they are; only the others take
			// their values from this row.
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
        /// Add ApplicationPlanningUserSetting member.
        /// </summary>
        public ApplicationPlanningUserSetting Add()
        {
            // Uses a new random GUID as the key; Add(Guid) accepts a chosen one.
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add ApplicationPlanningUserSetting member.
        /// </summary>
        /// <param name="id">id of member</param>
        public ApplicationPlanningUserSetting Add(Guid id)
		{
			OnAccess();
			ApplicationPlanningUserSetting returnValue = null;

			// A read-only collection throws CollectionIsReadOnlyException; if the factory returns
			// null, Add returns null and adds nothing.
			if (!IsReadOnly)
			{
				ApplicationPlanningUserSetting newApplicationPlanningUserSetting = Root().Factory.CreateApplicationPlanningUserSetting(id, this, IsReadOnly);
				if (newApplicationPlanningUserSetting != null)
				{
					newApplicationPlanningUserSetting.InitStatus(EObjectStatus.Inserted, true);
					// The parent's ID is copied into IDProjectOrModel with no type check, so a
					// non-null parent object is required and the ID of any parent type is
					// accepted.
					newApplicationPlanningUserSetting.IDProjectOrModel = ParentObject.Identification();
					newApplicationPlanningUserSetting.PostInitialize();
					AddMemberToCollection(newApplicationPlanningUserSetting);
					returnValue = newApplicationPlanningUserSetting;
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
