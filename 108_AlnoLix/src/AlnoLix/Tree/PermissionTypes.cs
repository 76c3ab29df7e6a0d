using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.ServiceModel;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Contains a collection of PermissionType objects.
    /// </summary>
    public class PermissionTypes : DataCollectionBase<PermissionType>
    {

        protected internal PermissionTypes(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        /// <summary>
        /// Rummages through the removed members.
        /// </summary>
        /// <returns>A collection containing all removed members or null is no member in trashcan is available.</returns>
        public PermissionTypes RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            PermissionTypes coll = new PermissionTypes(null, true);
            coll.IsTrash = true;
            // The result collection shares the root and the where clause, so a refresh from the
            // database selects the same scope.
            coll.Root(this.Root());
            coll.WhereClause = this.WhereClause;
            foreach (System.Collections.Generic.KeyValuePair<System.Guid, PermissionType> obj in TrashCan)
            {
                // Null values in TrashCan are skipped.
                if (obj.Value != null)
                    coll.InnerDictionary.Add(obj.Value.Identification(), obj.Value);
            }
            if (coll.Count == 0)
            {
                try
                {
                    // if no objects are available in trashcan,
                    // get objects from database
                    coll.Refresh(true);
                    foreach (PermissionType member in coll)
                        TrashCan[member.Identification()] = member;
                }
                catch (Exception ex)
                {
                    // A failure while loading is logged and swallowed, and the method then returns
                    // null.
                    ApplicationContext.Log.Error(this.GetType(), ex, (string)null);
                }
            }
            // An empty result gives null, not an empty collection, so callers must check for null.
            if (coll.Count == 0) return null;
            return coll;
        }

        /// <summary>
        /// Indexer of the PermissionTypes, returns a PermissionType by its name.
        /// </summary>
        /// <remarks>
        /// This indexer provides access to the PermissionTypes of the collection
        /// by its name. The private method <see cref="Name"><c>Name</c></see> is used to provide
        /// the correct index for the internal HashTable.
        /// </remarks>
        public new PermissionType this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                PermissionType obj = Name(memberName);
                // A missing name gives null unless the root is configured to throw.
                if ((obj == null) && Root().IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                return obj;
            }
        }


        /// <summary>
        /// Checks if a Member of the collection has the requested name.
        /// </summary>
        /// <param name="name">The name to serach for.</param>
        /// <returns>True, if the requested name exists.</returns>
        public bool ContainsName(string name)
        {
            return !(this.Name(name) == null);
        }

        /// <summary>
        /// This is a linear scan comparing upper-cased names, so if two members differ only in
        /// case, the first one in enumeration order wins; a null name gives null.
        /// </summary>
        private PermissionType Name(string membername)
        {
            if (membername == null) return null;
            // returns the first member of the collection
            // whose name matches, ignoring case
            foreach (PermissionType member in this)
            {
                if (member != null)
                    if (member.Name != null)
                        if (member.Name.ToUpper().Equals(membername.ToUpper()))
                            return member;
            }
            return null;
        }

        /// <summary>
        /// Returns the member of the collection with the name that specified by the enum given.
        /// </summary>
        /// <param name="enumKey">The value of the enum that specifies the member to search for.</param>
        /// <returns>The member of the collection with the name corresponding to the enum.</returns>
        /// <remarks>
        /// This method provides a way to get a certain special member of the collection. Some
        /// ObjectGroups define default members which cannot be deleted. By use of the according
        /// enum you can access these default members.
        /// </remarks>
        public new PermissionType this[EPermissionType enumKey]
        {
            get
            {
                // The enum value is mapped to a fixed ID and then looked up by ID, not by name.
                Guid key = PermissionType.GetEnumID(enumKey);
                return base[key];
            }
        }

        /// <summary>
        /// Returns the type of the contained objects as string (e.g. PermissionType).
        /// </summary>
        /// <returns>A string with the name of the contained object's type.</returns>
        public override string ObjectType()
        {
            return "PermissionType";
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

        /// <summary>
        /// Checkout is disabled, so the members of this collection cannot be checked out.
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return false;
        }

        protected internal override PermissionType CreateMember(DataRow dr)
        {
            // The ID column must hold a string that the Guid constructor can parse, otherwise a
            // FormatException escapes.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            PermissionType objNew = this.Root().Factory.CreatePermissionType(id, this, IsReadOnly);
            if (objNew != null)
            {
                // The object is filled from the row only when it is neither valid nor checked out,
                // so that a cached or checked-out instance keeps its state.
                if (!objNew.IsValid && !objNew.IsCheckedout) objNew.Refresh(dr);
                // Any exception from the status initialisation or post-initialisation is
                // discarded, and the object is still returned.
                try
                {
                    EObjectStatus s = EObjectStatus.Normal;
                    objNew.InitStatus(s, false);
                    objNew.PostInitialize();
                }
                catch (Exception)
                {
                }
            }
            return objNew;
        }

        /// <summary>
        /// Adds a new PermissionType to the collection with a new unique Id.
        /// </summary>
        /// <returns>The new member.</returns>
        public new PermissionType Add()
        {
            // Each call produces a new random ID.
            return Add(Guid.NewGuid());
        }
        /// <summary>
        /// Adds a new PermissionType to the collection with a given Id.
        /// </summary>
        /// <param name="id">The unique id of the new member.</param>
        /// <returns>The new member.</returns>
        public new PermissionType Add(Guid id)
        {
            OnAccess();
            PermissionType memberobject = null;
            // A read-only collection throws instead of returning null; a null from the factory
            // returns null and adds nothing.
            if (!IsReadOnly)
            {
                PermissionType objNew = this.Root().Factory.CreatePermissionType(id, this, IsReadOnly);
                if (objNew != null)
                {
                    // The object is marked as Inserted before it is added, so that it is written
                    // as a new row on update.
                    objNew.InitStatus(EObjectStatus.Inserted, true);
                    objNew.PostInitialize();
                    this.AddMemberToCollection(objNew);
                    memberobject = objNew;
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.ObjectType());
            return memberobject;
        }
    }
}
