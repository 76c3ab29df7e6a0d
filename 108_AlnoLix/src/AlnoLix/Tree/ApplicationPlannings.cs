/*
 * Manages the ApplicationPlanning members under a Project parent. It adds a case-insensitive
 * lookup by name, used by the string indexer and ContainsName. CreateMember builds members from
 * DataRows through Root().Factory. Add creates Inserted members bound to the parent's id.
 * RummageTrashcan returns a read-only view of trashed plannings, loading from the store only when
 * the in-memory TrashCan holds none.
 */
using System;
using System.Collections.Generic;

using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;



namespace AlnoLix.Tree 
{  
	public class ApplicationPlannings : DataCollectionBase<ApplicationPlanning>
    {      
	    
		protected internal ApplicationPlannings(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        
        /// <summary>
        /// Returns null rather than an empty collection when nothing is trashed.
        /// </summary>
        public ApplicationPlannings RummageTrashcan()
        {                 
            CheckTimeStamp();
            OnAccess();            
            // The view has no parent and is read-only, but takes this collection's Root and
            // WhereClause so that Refresh(true) loads trash from the same scope.
            ApplicationPlannings refCollection = new ApplicationPlannings(null, true);
            refCollection.IsTrash = true;
            refCollection.Root(Root());   
            refCollection.WhereClause = WhereClause;  
            foreach (KeyValuePair<Guid, ApplicationPlanning> pair in TrashCan)
            {
                if ((pair.Value != null))
                {
                    refCollection.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            if ((refCollection.Count == 0))
            {
                try
                {
                    // Runs only when TrashCan gave nothing. Loaded members are cached back into
                    // TrashCan, and any exception is logged and leaves the view empty.
                    refCollection.Refresh(true);
                    foreach (ApplicationPlanning o in refCollection)
                    {
                        TrashCan[o.Identification()] = o;
                    }
                }
                catch (Exception e)
                {                    
                    ZalneZa.Common.Application.ApplicationContext.Log.Error(GetType(), e);
                }
            }
            if ((refCollection.Count == 0))
            {
                return null;
            }                    
            return refCollection;
        }


        /// <summary>
        /// A missing name returns null, unless Root().IndexerThrowsException is set, in which case
        /// MemberDoesNotExistOrIsNotAccessibleException is thrown.
        /// </summary>
        public ApplicationPlanning this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();                
                ApplicationPlanning refMember = Name(memberName);
                if ((refMember == null) && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return refMember;
            }            
        }

        public bool ContainsName(string name)
        {
            return (!(Name(name) == null));
        }
        
        /// <summary>
        /// Linear scan that compares upper-cased names, so "Plan A" matches "plan a". The first
        /// match in enumeration order wins. A null argument, and members with a null Name, never
        /// match.
        /// </summary>
        private ApplicationPlanning Name(string membername)
        {
            if ((membername == null))
            {
                return null;
            }
            foreach (ApplicationPlanning obj in this)
            {
                if (((obj != null) && (obj.Name != null)))
                {
                    if (obj.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return obj;
                    }
                }
            }            
            return null;
        }
      
        public override string ObjectType()
        {
            return "ApplicationPlanning";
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
        /// Direct cast of ParentObject: a parent of another non-null type throws
        /// InvalidCastException, and a null parent yields null.
        /// </summary>
        internal Project Parent
        {
            get
            {
                return ((Project)(ParentObject));
            }
        }
        
        protected internal override ApplicationPlanning CreateMember(System.Data.DataRow dr)
        {
            // The identification column's text is parsed as a Guid; malformed text throws here.
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());
            ApplicationPlanning refMember = Root().Factory.CreateApplicationPlanning(ID, this, IsReadOnly);
            if ((refMember != null))
            {
                // Only a member that is neither valid nor checked out is refreshed from the row,
                // so checked-out edits survive.
                if (((!(refMember.IsValid) 
                            && !(refMember.IsCheckedout))))
                {
                    refMember.Refresh(dr);
                }
            }
            try
            {
                // StampStatus is converted to an int and cast to EObjectStatus. Failures in this
                // block are caught, and the member is returned without InitStatus or
                // PostInitialize.
                EObjectStatus SAStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                refMember.InitStatus(SAStatus, false);
                refMember.PostInitialize();
            }
            catch (Exception)
            {
            }
            return refMember;
        }
        
		public ApplicationPlanning Add()
        {
            return Add(Guid.NewGuid());
        }

        
        /// <summary>
        /// Throws CollectionIsReadOnlyException when read-only. Returns null if the factory returns
        /// null.
        /// </summary>
        public ApplicationPlanning Add(Guid id)
        {
            OnAccess();
            ApplicationPlanning refAdd = null;
            if (!IsReadOnly)
            {
                ApplicationPlanning refMember = Root().Factory.CreateApplicationPlanning(id, this, IsReadOnly);
                if ((refMember != null))
                {
                    refMember.InitStatus(EObjectStatus.Inserted, true);
                    // Binds the new planning to the parent's id, so this path needs a non-null
                    // ParentObject.
                    refMember.IDProject = ParentObject.Identification();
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
