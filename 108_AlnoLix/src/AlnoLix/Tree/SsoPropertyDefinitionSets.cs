using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Application;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    /**
     *  collection of SsoPropertyDefinitionSet
     *  \sa SsoPropertyDefinitionSet
     */
    public class SsoPropertyDefinitionSets : DataCollectionBase<SsoPropertyDefinitionSet>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent">the parent data object</param>
        /// <param name="ReadOnly">if this object is read only or not</param>
        protected internal SsoPropertyDefinitionSets(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /**
         *  apply new selection criteria to trash can
         *  /throws Exception
         *  /sa SsoPropertyDefinitionSet
         *  /return a list of SsoPropertyDefinitionSetList or null
         */
        public SsoPropertyDefinitionSets RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // The trash view is a new read-only collection with the same where clause. Entries
            // already cached in TrashCan are used first.
            SsoPropertyDefinitionSets obj = new SsoPropertyDefinitionSets(null, true);
            obj.IsTrash = true;
            obj.Root(this.Root());
            obj.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, SsoPropertyDefinitionSet> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    obj.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            // The database is queried only when the cache holds nothing, and the results fill
            // TrashCan. Load errors are logged, and the method then returns null.
            if (0 == obj.Count)
            {
                try
                {
                    obj.Refresh();
                    foreach (SsoPropertyDefinitionSet test in obj)
                    {
                        TrashCan[test.Identification()] = test;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            if (0 == obj.Count)
                return null;
            return obj;
        }
        /**
         * returns the DataObject including a special Type
         * \param memberName Name of the object
         * \return DataObject
         */
        public SsoPropertyDefinitionSet this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                SsoPropertyDefinitionSet memberObject = Name(memberName);
                // A missing name gives null, or throws only when the root's IndexerThrowsException
                // is set.
                if (memberObject == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return memberObject;
            }
        }

        /**
         * check if the collection contains a object with the given name
         * \param name name of the member
         * \return <i>true</i> if found
         */
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }


        /**
         * return a member object by name.
         * do not comapre case
         * \param membername name of object to find
         * \return DataMember
         */
        private SsoPropertyDefinitionSet Name(string membername)
        {
            // Case-insensitive linear scan over upper-cased names; the first match wins.
            if (membername == null)
                return null;
            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                SsoPropertyDefinitionSet test = (SsoPropertyDefinitionSet)e.Current;
                if ((test != null) && (test.Name != null))
                    if (test.Name.ToUpper().Equals(membername.ToUpper()))
                        return test;
            }
            return null;
        }


        // overrides from base class
        ///<summary>overrides DataCollectionBase.ObjectType()</summary>
        public override string ObjectType()
        {
            return "SsoPropertyDefinitionSet";
        }
        ///<summary>overrides DataCollectionBase.IdentificationColumn()</summary>
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        ///<summary>overrides DataCollectionBase.IsSsoMember()</summary>
        internal override bool IsSsoMember()
        {
            return true;
        }
        /// <summary>overrides DataCollectionBase.MultipleParentType()</summary>
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Members of this collection can be checked out.
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return true;
        }
        ///<summary>overrides DataCollectionBase.CreateMember()</summary>
        protected internal override SsoPropertyDefinitionSet CreateMember(DataRow dr)
        {
            // create a new object member
            Guid ident = new Guid(dr[this.IdentificationColumn()].ToString());
            SsoPropertyDefinitionSet objMember = this.Root().Factory.CreateSsoPropertyDefinitionSet(ident, this, this.IsReadOnly);

            if (objMember != null)
                if (objMember.IsValid == false && objMember.IsCheckedout == false)
                {
                    objMember.Refresh(dr);
                }

            // set status for the object
            try
            {
                // The status comes from the row's StampStatus column. A missing or bad value is
                // swallowed and skips InitStatus and PostInitialize.
                EObjectStatus stampStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                objMember.InitStatus(stampStatus, false);
                objMember.PostInitialize();
            }
            catch (Exception) { }

            return objMember;
        }
        /// <summary>
        /// adds a new SsoPropertyDefinitionSet to this collection
        /// </summary>
        /// <returns>new SsoPropertyDefinitionSet</returns>
        public SsoPropertyDefinitionSet Add()
        {
            return Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// adds a new SsoPropertyDefinitionSet to this collection
        /// </summary>
        /// <param name="id">guid of the new object</param>
        /// <returns>new SsoPropertyDefinitionSet</returns>
        public SsoPropertyDefinitionSet Add(Guid id)
        {
            OnAccess();
            SsoPropertyDefinitionSet objMember = null;
            // Adding to a read-only collection throws. A new member is marked Inserted before it
            // is added to the collection.
            if (this.IsReadOnly == false)
            {
                objMember = this.Root().Factory.CreateSsoPropertyDefinitionSet(id, this, this.IsReadOnly);
                if (objMember != null)
                {
                    // set the member as new
                    objMember.InitStatus(EObjectStatus.Inserted, true);

                    // post initialization
                    objMember.PostInitialize();

                    // add the member to the collection
                    this.AddMemberToCollection(objMember);

                    // set return value to new object
                    objMember = objMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }

            return objMember;
        }
    }
}
