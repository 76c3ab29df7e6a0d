/*
 * Collection of ModelPreferredRole objects that can also hand out a separate read-only view of
 * deleted members. RummageTrashcan fills that view from the in-memory TrashCan. When TrashCan
 * yields nothing, it refreshes the view from storage and copies the results back into TrashCan.
 * CreateMember turns a data row into a member through the root Factory. Add creates a new Inserted
 * member and links it to the parent when the parent is a Model.
 */
namespace AlnoLix.Tree
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using ZalneZa.Common.Application;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;

    public class ModelPreferredRoles : DataCollectionBase<ModelPreferredRole>
    {
        //--------------------------------------------------------
        protected internal ModelPreferredRoles(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        //--------------------------------------------------------

        public ModelPreferredRoles RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The trash view has no parent and is read-only. It takes this collection's root and
            // WhereClause, so a refresh of it uses the same filter.
            var o = new ModelPreferredRoles(null, true) { IsTrash = true };
            o.Root(Root());
            o.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, ModelPreferredRole> item in TrashCan)
            {
                // Null entries are skipped; two entries with the same Identification would make
                // Dictionary.Add throw.
                if (item.Value != null)
                    o.InnerDictionary.Add(item.Value.Identification(), item.Value);
            }
            // Storage is queried only when the in-memory trash gave nothing. Loaded members are
            // written back into TrashCan, so the next call is answered from memory without another
            // refresh.
            if (o.Count == 0)
            {
                try
                {
                    o.Refresh(true);
                    foreach (ModelPreferredRole member in o)
                    {
                        TrashCan[member.Identification()] = member;
                    }
                }
                catch (Exception e)
                {
                    // A failed refresh is only logged, and the method then returns null because
                    // the view is still empty.
                    ApplicationContext.Log.Error(GetType(), e);
                }
            }
            // Callers get null, not an empty collection, when the trash holds nothing.
            return o.Count > 0 ? o : null;
        }

        // accessor methods
        //--------------------------------------------------------
        public override string ObjectType()
        {
            return "PreferredModelRoleAuthorizationObject";
        }
        //--------------------------------------------------------
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        //--------------------------------------------------------
        internal override bool IsSsoMember()
        {
            return false;
        }
        //--------------------------------------------------------
        // ModelPreferredRoles can exist in multiple containers
        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }
        //--------------------------------------------------------	
        protected internal override ModelPreferredRole CreateMember(DataRow dr)
        {
            // The key is parsed from its string form, so a DBNull or non-GUID value in the ID
            // column throws FormatException.
            var id = new Guid(dr[IdentificationColumn()].ToString());
            var o = Root().Factory.CreateModelPreferredRole(id, this, IsReadOnly);
            // Row data is applied only when the factory returns an instance that is neither valid
            // yet nor checked out, so such an existing instance is not overwritten by the row.
            if (o != null && !o.IsValid && !o.IsCheckedout)
            {
                o.Refresh(dr);
            }
            try
            {
                // StampStatus is stored as an integer and cast to EObjectStatus. Any exception
                // while setting status or in PostInitialize, including a missing column, is caught
                // and the member is still returned.
                var os = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                o.InitStatus(os, false);
                o.PostInitialize();
            }
            catch (Exception)
            {
            }
            return o;
        }
        //--------------------------------------------------------
        public ModelPreferredRole Add()
        {
            // New members get a fresh random GUID as their identity.
            return Add(Guid.NewGuid());
        }

        //--------------------------------------------------------
        public ModelPreferredRole Add(Guid id)
        {
            OnAccess();
            ModelPreferredRole NewObject = null;
            if (!IsReadOnly)
            {
                var o = Root().Factory.CreateModelPreferredRole(id, this, IsReadOnly);
                if (o != null)
                {
                    // Status is set before the Model link and PostInitialize, the same order
                    // CreateMember uses.
                    o.InitStatus(EObjectStatus.Inserted, true);
                    // Only a Model parent sets the back-reference; any other parent leaves Model
                    // unset.
                    if (ParentObject is Model)
                    {
                        o.Model = (Model)ParentObject;
                    }
                    o.PostInitialize();
                    AddMemberToCollection(o);
                    NewObject = o;
                }
            }
            else
            {
                // A read-only collection throws here. Null is returned only when the factory
                // produced no object.
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return NewObject;
        }
        //--------------------------------------------------------
    }
}
