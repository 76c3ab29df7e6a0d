using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Transport;
using ZalneZa.Common.Application;
using ZalneZa.Common.ExceptionHandling;

namespace AlnoLix.Tree
{
    /**
     *  collection of VisualFrameworkToolBarItemType
     *  \sa VisualFrameworkToolBarItemType
     */
    public class VisualFrameworkToolBarItemTypes : DataCollectionBase<VisualFrameworkToolBarItemType>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent">the parent data object</param>
        /// <param name="ReadOnly">if this object is read only or not</param>
        protected internal VisualFrameworkToolBarItemTypes(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /**
         *  apply new selection criteria to trash can
         *  /throws Exception
         *  /sa VisualFrameworkToolBarItemType
         *  /return a list of VisualFrameworkToolBarItemListType or null
         */
        public VisualFrameworkToolBarItemTypes RummageTrashcan()
        {
            // The trash view is a new read-only collection with the same where clause. Entries
            // already cached in TrashCan are used first.
            CheckTimeStamp();
            OnAccess();

            VisualFrameworkToolBarItemTypes obj = new VisualFrameworkToolBarItemTypes(null, true);
            obj.IsTrash = true;
            obj.Root(this.Root());
            obj.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, VisualFrameworkToolBarItemType> pair in TrashCan)
            {
                if (pair.Value != null)
                {
                    obj.InnerDictionary.Add(pair.Value.Identification(), pair.Value);
                }
            }
            // The database is queried only when the cache holds nothing. Results are written back
            // into TrashCan, so the next call is served from the cache. Load errors are logged and
            // produce an empty result.
            if (0 == obj.Count)
            {
                try
                {
                    obj.Refresh();
                    foreach (VisualFrameworkToolBarItemType test in obj)
                    {
                        TrashCan[test.Identification()] = test;
                    }
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex);
                }
            }

            // An empty trash gives null, not an empty collection.
            if (0 == obj.Count)
                return null;
            return obj;
        }
        /**
         * returns the DataObject including a special Type
         * \param memberName Name of the object
         * \return DataObject
         */
        public VisualFrameworkToolBarItemType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                VisualFrameworkToolBarItemType memberObject = Name(memberName);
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
        private VisualFrameworkToolBarItemType Name(string membername)
        {
            // Lookup is a linear scan that compares upper-cased names, so it ignores case. The
            // first match wins when names repeat.
            if (membername == null)
                return null;
            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                VisualFrameworkToolBarItemType test = (VisualFrameworkToolBarItemType)e.Current;
                if ((test != null) && (test.Name != null))
                    if (test.Name.ToUpper().Equals(membername.ToUpper()))
                        return test;
            }
            return null;
        }
        /// <summary>
        /// Returns the member with the unique enum key
        /// </summary>
        /// <param name="enumKey">the enum key</param>
        /// <returns>VisualFrameworkToolBarItemType or null</returns>
        public VisualFrameworkToolBarItemType this[EVisualFrameworkToolBarItemType enumKey]
        {
            get
            {
                // The enum key is turned into its metadata guid and looked up by id. This depends
                // on the enum member carrying that id.
                Guid TypeId = VisualFrameworkToolBarItemType.GetEnumID(enumKey);
                return base[TypeId];
            }
        }


        // overrides from base class
        ///<summary>overrides DataCollectionBase.ObjectType()</summary>
        public override string ObjectType()
        {
            return "VisualFrameworkToolBarItemType";
        }
        ///<summary>overrides DataCollectionBase.IdentificationColumn()</summary>
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        ///<summary>overrides DataCollectionBase.IsSsoMember()</summary>
        internal override bool IsSsoMember()
        {
            return false;
        }
        /// <summary>overrides DataCollectionBase.MultipleParentType()</summary>
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Members of this collection cannot be checked out.
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return false;
        }
        ///<summary>overrides DataCollectionBase.CreateMember()</summary>
        protected internal override VisualFrameworkToolBarItemType CreateMember(DataRow dr)
        {
            // create a new object member
            Guid ident = new Guid(dr[this.IdentificationColumn()].ToString());
            VisualFrameworkToolBarItemType objMember = this.Root().Factory.CreateVisualFrameworkToolBarItemType(ident, this, this.IsReadOnly);

            // A row is applied only to a member that is not yet loaded and not checked out, so
            // local checked-out edits are not overwritten.
            if (objMember != null && objMember.IsValid == false && objMember.IsCheckedout == false)
            {
                objMember.Refresh(dr);
            }

            // set status for the object
            try
            {
                // The status is always Normal here. Any failure during status setup, including a
                // null member, is swallowed and the member is still returned.
                EObjectStatus stampStatus = EObjectStatus.Normal;
                objMember.InitStatus(stampStatus, false);
                objMember.PostInitialize();
            }
            catch (Exception) { }

            return objMember;
        }
        /// <summary>
        /// adds a new VisualFrameworkToolBarItemType to this collection
        /// </summary>
        /// <returns>new VisualFrameworkToolBarItemType</returns>
        public VisualFrameworkToolBarItemType Add()
        {
            return Add(System.Guid.NewGuid());
        }

        /// <summary>
        /// adds a new VisualFrameworkToolBarItemType to this collection
        /// </summary>
        /// <param name="id">guid of the new object</param>
        /// <returns>new VisualFrameworkToolBarItemType</returns>
        public VisualFrameworkToolBarItemType Add(Guid id)
        {
            OnAccess();
            VisualFrameworkToolBarItemType objMember = null;
            // Adding to a read-only collection throws. A new member is marked Inserted before it
            // is added, so a later update creates it.
            if (this.IsReadOnly == false)
            {
                objMember = this.Root().Factory.CreateVisualFrameworkToolBarItemType(id, this, this.IsReadOnly);
                if (objMember != null)
                {
                    // set the member as new
                    objMember.InitStatus(EObjectStatus.Inserted, true);

                    // post initialization
                    objMember.PostInitialize();

                    // add the member to the collection
                    this.AddMemberToCollection(objMember);

                    // set return value to new object
                    objMember = (VisualFrameworkToolBarItemType)objMember;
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
