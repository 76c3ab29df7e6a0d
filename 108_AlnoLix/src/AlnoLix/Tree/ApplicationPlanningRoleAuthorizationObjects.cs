/*
 * Manages the ApplicationPlanningRoleAuthorizationObject members of one parent and reports its
 * type as "ModelRoleAuthorizationObject". CreateMember turns a loaded DataRow into a member
 * through Root().Factory. Add creates a new member in Inserted status, linked to the parent when
 * that parent is an ApplicationPlanningRole. RummageTrashcan returns a read-only view of trashed
 * members, loading them from the store only when the in-memory TrashCan holds none.
 */
using System;
using System.Collections.Generic;

using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

using ZalneZa.Repository.Roles;


namespace AlnoLix.Tree 
{  
	public class ApplicationPlanningRoleAuthorizationObjects : DataCollectionBase<ApplicationPlanningRoleAuthorizationObject>
    {       
		protected internal ApplicationPlanningRoleAuthorizationObjects(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        
        /// <summary>
        /// Returns null rather than an empty collection when nothing is trashed, so callers must
        /// check for null.
        /// </summary>
        public ApplicationPlanningRoleAuthorizationObjects RummageTrashcan()
        {                 
            CheckTimeStamp();
            OnAccess();            
            // The view has no parent and is read-only, but shares Root and WhereClause so that
            // Refresh(true) queries the same scope as this collection.
            ApplicationPlanningRoleAuthorizationObjects refCollection = new ApplicationPlanningRoleAuthorizationObjects(null, true);
            refCollection.IsTrash = true;
            refCollection.Root(Root());   
            refCollection.WhereClause = WhereClause;  
            foreach (KeyValuePair<Guid, ApplicationPlanningRoleAuthorizationObject> pair in TrashCan)
            {
                if ((pair.Value != null))
                {
                    // InnerDictionary.Add throws if two TrashCan entries report the same
                    // Identification().
                    refCollection.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            if ((refCollection.Count == 0))
            {
                try
                {
                    // Runs only when TrashCan held no usable entries. Each loaded member is
                    // written back into TrashCan, so the next call is served from memory. A
                    // failure is logged and treated as "nothing found".
                    refCollection.Refresh(true);
                    foreach (ApplicationPlanningRoleAuthorizationObject o in refCollection)
                    {
                        TrashCan[o.Identification()] = o;
                    }
                }
                catch (Exception e)
                {                    
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(this.GetType(), e);
                }
            }
            if ((refCollection.Count == 0))
            {
                return null;
            }                    
            return refCollection;
        }
      
        public override string ObjectType()
        {
            return "ModelRoleAuthorizationObject";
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
            return ((bool)(true));
        }
        
        internal override bool CheckoutEnabled()
        {
            return true ;
        }
        
        protected internal override ApplicationPlanningRoleAuthorizationObject CreateMember(System.Data.DataRow dr)
        {
            // The row's ID column is read as a string and parsed; a value that is not a Guid makes
            // new Guid throw before any member is created.
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());
            ApplicationPlanningRoleAuthorizationObject refMember = Root().Factory.CreateApplicationPlanningRoleAuthorizationObject(ID, this, IsReadOnly);
            if ((refMember != null))
            {
                // A member that is already valid or checked out keeps its state. This keeps a
                // checked-out object's local edits from being overwritten by the row.
                if ((((refMember.IsValid == false) 
                            && (refMember.IsCheckedout == false))))
                {
                    refMember.Refresh(dr);
                }
            }
            try
            {
                // Status comes from the row's StampStatus integer. If reading it or initialising
                // throws, the exception is caught and the member is returned without InitStatus or
                // PostInitialize.
                EObjectStatus SAStatus = (EObjectStatus)(Convert.ToInt32(dr["StampStatus"]));
                refMember.InitStatus(SAStatus, false);
                refMember.PostInitialize();
            }
            catch (Exception)
            {
            }
            return refMember;
        }
        
		public ApplicationPlanningRoleAuthorizationObject Add()
        {
            return Add(Guid.NewGuid());
        }

        
        /// <summary>
        /// Throws CollectionIsReadOnlyException on a read-only collection. Returns null when the
        /// factory yields no member.
        /// </summary>
        public ApplicationPlanningRoleAuthorizationObject Add(Guid id)
        {
            OnAccess();
            ApplicationPlanningRoleAuthorizationObject refAdd = null;
            if (!IsReadOnly)
            {
                ApplicationPlanningRoleAuthorizationObject refMember = Root().Factory.CreateApplicationPlanningRoleAuthorizationObject(id, this, IsReadOnly);
                if ((refMember != null))
                {
                    refMember.InitStatus(EObjectStatus.Inserted, true);         
                    // The role link is set only when the parent is an ApplicationPlanningRole;
                    // under any other parent the new member starts unlinked.
                    if(ParentObject is ApplicationPlanningRole)
                    refMember.ApplicationPlanningRole = (ApplicationPlanningRole)ParentObject;
                    // PostInitialize runs after status and parent are set and before the member
                    // joins the collection.
                    refMember.PostInitialize();
                    AddMemberToCollection(refMember);
                    refAdd = refMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return refAdd;
        }
    }
}
