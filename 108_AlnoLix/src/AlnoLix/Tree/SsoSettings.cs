using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Collections.Generic;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Class deriving from the CollectionBase class for storing SsoSetting objects, containing functions for loading and storing data.
    /// </summary>
    public class SsoSettings : DataCollectionBase<SsoSetting>
    {
        /// <summary>
        /// This constructor should never be called in your code, it is only used when the base class sets up new collection objects.
        /// </summary>
        /// <param name="Parent">The parent object of the collection of objects.</param>
        /// <param name="ReadOnly">Whether this collection is created read-write.</param>
        protected internal SsoSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }

        /// <summary>
        /// This function will rebuild a new collection of SsoSetting objects that have been deleted.
        /// </summary>
        /// <returns></returns>
        public SsoSettings RummageTrashcan()
        {
            // The timestamp check and access hook run on the live collection before the trash copy
            // borrows its root, where clause and trash can.
            CheckTimeStamp();
            OnAccess();
            // Create new member of this collection
            SsoSettings newTrash = new SsoSettings(null, true);
            // The read-only trash flag makes the refresh load deleted rows and makes Add throw.
            newTrash.IsTrash = true;
            newTrash.Root(Root());
            // We should maintain the sql used in this collection's filtration
            newTrash.WhereClause = WhereClause;
            foreach (KeyValuePair<Guid, SsoSetting> current in TrashCan)
            {
                if (current.Value != null) newTrash.InnerDictionary.Add(current.Value.Identification(), current.Value);
            }
            // The database is read only when the cached trash can was empty, and the results are
            // stored back into it.
            if (newTrash.Count == 0)
            {
                try
                {
                    // Load all the objects in this collection
                    newTrash.Refresh(true);
                    foreach (SsoSetting current in newTrash)
                    {
                        TrashCan[current.Identification()] = current;
                    }
                }
                catch (Exception ex)
                {
                    // A load failure is logged and swallowed, so it shows up as a null result.
                    ApplicationContext.Log.Error(GetType(), ex);
                }
            }
            if (newTrash.Count == 0)
            {
                // Nothing in the RecycleBin			
                return null;
            }
            return newTrash;
        }

        /// <summary>
        /// Indexer for SsoSetting objects in this collection.
        /// </summary>
        /// <param name="memberName">The indexer value on the object you want returned.</param>
        /// <returns>The SsoSetting</returns>
        public SsoSetting this[string memberName]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                SsoSetting dataObject = Name(memberName);
                // A missing name only throws when the root's IndexerThrowsException is set;
                // otherwise the indexer returns null.
                if (dataObject == null && Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return dataObject;
            }
        }

        /// <summary>
        /// Checks whether an object exists in this collection, with Name matching <paramref name="name"/>.
        /// </summary>
        /// <param name="name">The Name of the object you want to check for presence of.</param>
        /// <returns>True, if an object matching is found, false otherwise.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        private SsoSetting Name(string membername)
        {
            // A null name never matches, so it gives null rather than an exception.
            if (membername == null)
            {
                return null;
            }
            // This is a linear scan that returns the first case-insensitive match; duplicate names
            // cannot be told apart.
            foreach (SsoSetting member in this)
            {
                // ToUpper follows the current culture, so the match can differ between machines
                // with different culture settings.
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return member;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the type of the object as string contained in a collection of SsoSetting objects.
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            return "SsoSetting";
        }

        /// <summary>
        /// Gets the name of the column needed for identification of the object in the collection.
        /// </summary>
        /// <returns></returns>
        internal override string IdentificationColumn()
        {
            return "ID";
        }
        internal override bool IsSsoMember()
        {
            // These settings belong to the SSO object group, unlike the visual-framework
            // collections.
            return true;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }

        internal override bool CheckoutEnabled()
        {
            return true;
        }

        protected internal override SsoSetting CreateMember(DataRow dr)
        {
            // A null or malformed ID column throws before a member is created.
            Guid ID = new Guid(dr[this.IdentificationColumn()].ToString());

            SsoSetting member = Root().Factory.CreateSsoSetting(ID, this, IsReadOnly);
           
            // Only a member that is neither valid nor checked out is filled from this row.
            if (member != null && !member.IsValid && !member.IsCheckedout)
                member.Refresh(dr);

            try
            {
                // A missing or non-numeric StampStatus is swallowed, which skips status
                // initialisation and PostInitialize.
                AlnoLix.ServerAPI.Database.EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                member.InitStatus(objectStatus, false);
                member.PostInitialize();
            }
            catch (Exception) { }

            return member;
        }

        /// <summary>
        /// Add a new SsoSetting object to this collection. The Identification of the new object will be a new Guid
        /// </summary>
        /// <returns>The added SsoSetting object.</returns>
        public SsoSetting Add()
        {
            return this.Add(Guid.NewGuid());
        }

        /// <summary>
        /// Add a new SsoSetting object to this collection.
        /// </summary>
        /// <param name="id">The identification, which the new member will have.</param>
        /// <returns>The added SsoSetting object.</returns>
        public SsoSetting Add(Guid id)
        {
            OnAccess();
            SsoSetting newMember = null;
            if (!IsReadOnly)
            {
                SsoSetting newObject = Root().Factory.CreateSsoSetting(id, this, IsReadOnly);
                if (newObject != null)
                {
                    newObject.InitStatus(EObjectStatus.Inserted, true);
                    // SSO settings take no parent link, so PostInitialize follows the status
                    // directly.
                    newObject.PostInitialize();
                    this.AddMemberToCollection(newObject);
                    newMember = newObject;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return newMember;
        }
    }
}
