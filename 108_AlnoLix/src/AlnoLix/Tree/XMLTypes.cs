using System;
using System.Collections.Generic;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class XMLTypes.
    /// @version Framework Version
    /// @stereotype collection
    /// </summary>
    public class XMLTypes : DataCollectionBase<XMLType>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="XMLTypes"/> class.
        /// </summary>
        protected internal XMLTypes(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Rummages the trashcan.
        /// </summary>
        /// <returns>XMLTypes.</returns>
        public XMLTypes RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            XMLTypes result = new XMLTypes(null, true);
            result.IsTrash = true;
            result.Root(Root());
            result.WhereClause = WhereClause;

            foreach (KeyValuePair<Guid, XMLType> keyvalue in TrashCan)
            {
                if (keyvalue.Value != null)
                {
                    result.InnerDictionary.Add(keyvalue.Value.Identification(), keyvalue.Value);
                }
            }

            // The database is queried only when the in-memory trash can is empty; its results are
            // then stored back into TrashCan.
            if (result.Count == 0)
            {
                try
                {
                    result.Refresh(true);
                    foreach (XMLType member in result)
                    {
                        TrashCan[member.Identification()] = member;
                    }
                }
                catch (Exception e)
                {
                    // A failed refresh is logged, not thrown, and ends in the same null result.
                    ApplicationContext.Log.Error(GetType(), e, null);
                }
            }

            // Null, never an empty collection, is returned when nothing is found.
            if (result.Count == 0)
            {
                return null;
            }

            return result;
        }

        #region Functions
        /// <summary>
        /// Gets an member by Name.
        /// </summary>
        /// <value>The member.</value>
        public XMLType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                XMLType obj = this.Name(memberName);
                // A missing name gives null unless the root is set to throw from indexers.
                if ((obj == null) && (this.Root().IndexerThrowsException))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return obj;
            }
        }

        /// <summary>
        /// Determines whether [contains] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if [contains] [the specified name]; otherwise, <c>false</c>.</returns>
        public bool ContainsName(string name)
        {
            if (Name(name) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// in Name.
        /// </summary>
        /// <param name="membername">The membername.</param>
        /// <returns>XMLType.</returns>
        private XMLType Name(string membername)
        {
            // A null name never matches.
            if (membername == null) { return null; }
            foreach (XMLType obj in this)
            {
                // The match ignores case through ToUpper, and the first match in enumeration order
                // wins, so duplicate names hide each other. This is a linear scan over all
                // members.
                if ((obj != null) && (obj.Name != null) && (obj.Name.ToUpper().Equals(membername.ToUpper())))
                {
                    return obj;
                }
            }
            return null;
        }
        #endregion
        /// <summary>
        /// Gets the name of the object type.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string ObjectType()
        {
            return "XMLType";
        }

        /// <summary>
        /// Identifications the column.
        /// </summary>
        /// <returns>System.String.</returns>
        internal override string IdentificationColumn()
        {
            return "ID";
        }

        /// <summary>
        /// Determines whether this instance is sso member.
        /// </summary>
        /// <returns><c>true</c> if this instance is sso member; otherwise, <c>false</c>.</returns>
        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Multiples the parent type.
        /// </summary>
        /// <returns>true</returns>
        internal sealed override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Supported properties
        /// </summary>
        /// <returns></returns>
        internal override bool CheckoutEnabled()
        {
            return true;
        }


        #region Collection Methods


        /// <summary>
        /// Creates a member of the collection from the specified datarow.
        /// </summary>
        /// <param name="dr">The datarow.</param>
        /// <returns></returns>
        protected internal override XMLType CreateMember(System.Data.DataRow dr)
        {
            // Throws if the ID column is missing or is not a GUID string.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            XMLType node = this.Root().Factory.CreateXMLType(id, this, IsReadOnly);

            // A member that is valid or checked out keeps its in-memory state.
            if ((node != null) && (!node.IsValid) && (!node.IsCheckedout))
            {
                node.Refresh(dr);
            }

            // A missing or bad StampStatus is swallowed, and PostInitialize is then skipped.
            try
            {
                EObjectStatus statusfromdb = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                node.InitStatus(statusfromdb, false);
                node.PostInitialize();
            }
            catch (Exception)
            {
            }

            return node;
        }

        /// <summary>
        /// Adds to this instance.
        /// </summary>
        /// <returns><see cref="XMLType" />.</returns>
        public XMLType Add()
        {
            return Add(Guid.NewGuid());
        }

        /// <summary>
        /// Adds to this instance.
        /// </summary>
        /// <returns><see cref="XMLType" />.</returns>
        public XMLType Add(Guid id)
        {
            OnAccess();
            XMLType newitem = null;

            if (!IsReadOnly)
            {
                XMLType tmp = this.Root().Factory.CreateXMLType(id, this, IsReadOnly);
                if (tmp != null)
                {
                    // Unlike the other collections, no parent link is set on the new type.
                    tmp.InitStatus(EObjectStatus.Inserted, true);
                    tmp.PostInitialize();
                    AddMemberToCollection(tmp);
                    newitem = tmp;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            return newitem;
        }
        #endregion


    }
}
