/*
 * Holds the AleaRoleSetting members that belong to an AleaRole parent. CreateMember builds members
 * from DataRows through the root factory, and Add creates new inserted members linked to the
 * parent's ID. RummageTrashcan gathers trashed members into a separate read-only collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
    public class AleaRoleSettings : DataCollectionBase<AleaRoleSetting>
    {
        protected internal AleaRoleSettings(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        { }

        /// <summary>
        /// Copies non-null TrashCan entries into a new read-only trash collection that shares this
        /// collection's root and where clause. If no entries are found, it refreshes that
        /// collection from storage and records the results back into TrashCan. Any error during the
        /// refresh is logged and swallowed. An empty result returns null, not an empty collection.
        /// </summary>
        public AleaRoleSettings RummageTrashcan()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            AleaRoleSettings col = new AleaRoleSettings(null, true);

            col.IsTrash = true;
            col.Root(this.Root());
            col.WhereClause = this.WhereClause;

            foreach (KeyValuePair<Guid, AleaRoleSetting> item in TrashCan)
                if (item.Value != null)
                    col.InnerDictionary.Add(item.Value.Identification(), item.Value);

            if (col.Count == 0)
            {
                try
                {
                    col.Refresh(true);
                    foreach (AleaRoleSetting inst in col)
                        TrashCan[inst.Identification()] = inst;
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex, null);
                }

            }

            if (col.Count == 0)
                return null;

            return col;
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

        internal AleaRole Parent
        {
            get { return (AleaRole)this.ParentObject; }
        }

        protected internal override AleaRoleSetting CreateMember(DataRow dr)
        {
            // The Guid constructor throws FormatException for non-GUID text, and that exception is
            // not caught here.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());

            AleaRoleSetting member = this.Root().Factory.CreateAleaRoleSetting(id, this, this.IsReadOnly);

            // A member that is already valid, or that is checked out, is not refreshed from the
            // row, so its in-memory state is kept.
            if (member != null && !member.IsValid && !member.IsCheckedout)
                member.Refresh(dr);

            // Any exception in this block, such as a missing or DBNull StampStatus, is swallowed,
            // and the member is returned without InitStatus or PostInitialize.
            try
            {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(status, false);
                member.PostInitialize();
            }
            catch (Exception)
            { }

            return member;

        }

        public AleaRoleSetting Add()
        {
            return this.Add(Guid.NewGuid());
        }
        /// <summary>
        /// A read-only collection throws CollectionIsReadOnlyException. If the factory returns
        /// null, null is returned and nothing is added.
        /// </summary>
        public AleaRoleSetting Add(Guid id)
        {
            this.OnAccess();

            AleaRoleSetting member = null;

            if (!this.IsReadOnly)
            {
                member = this.Root().Factory.CreateAleaRoleSetting(id, this, this.IsReadOnly);

                if (member != null)
                {
                    member.InitStatus(EObjectStatus.Inserted, true); 

                    // The parent's ID is set before PostInitialize runs and before the member
                    // joins the collection.
                    member.IDRole = this.ParentObject.Identification();
                    member.PostInitialize();
                    this.AddMemberToCollection(member);
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.ObjectType());

            return member;
        }
    }
}
