/*
 * Keyed collection of SsoManualUser objects exposed to COM, on top of DataCollectionBase, whose
 * m_Collection maps each member's Guid to the member. CreateMember turns database rows into
 * members through the root factory, while Add builds new members locally with status Inserted.
 * Every typed lookup passes through GetStrongEnumerator or calls CheckTimeStamp and OnAccess
 * directly before reading m_Collection. Public lookups rethrow every failure wrapped in
 * COMTreeException. Trashcan returns deleted members, first from the local m_trashcan cache and
 * otherwise from one server refresh whose results are cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
namespace FendeZo
{
    #region SsoManualUser
    /// <summary>
    /// Description for SsoManualUsers
    /// </summary>
    [Description("The collection object for data type SsoManualUser")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("92688b3d-5210-427a-96b9-966207bc6139")]
    public class SsoManualUsers : DataCollectionBase
    {

        /// <summary>
        /// .NET Collectionbase implement strongly typed collection enumerator for the object SsoManualUser
        /// </summary>
        internal class SsoManualUsersEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public SsoManualUsersEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public SsoManualUser Current
            {
                get
                {
                    // The cast means any non-SsoManualUser value in m_Collection throws
                    // InvalidCastException when reached.
                    return (SsoManualUser)baseEnumerator.Current;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        /// <summary>
        /// Constructor  of the collection for the object type SsoManualUser
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="ReadOnly"></param>
        protected internal SsoManualUsers(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Item, Name and ContainsName all enumerate through here, so each call first checks the
        /// timestamp and access; the order is whatever m_Collection.Values yields.
        /// </summary>
        internal SsoManualUsers.SsoManualUsersEnumerator GetStrongEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoManualUsersEnumerator(this.m_Collection.Values.GetEnumerator());
        }



        #region Public methods

        /// <summary>
        /// Returns a SsoManualUser object by key. the function returns an exception if the key does not exist.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [Description("Returns a SsoManualUser object by key. the function returns an exception if the key does not exist.")]
        [System.Runtime.InteropServices.DispId(50000)]
        public SsoManualUser ItemByGuid(string key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // A null key or one not in Guid format throws inside the Guid constructor and is
                // wrapped below; a valid key with no member gives null and the not-found
                // exception.
                object o = this.m_Collection[new System.Guid(key)];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (SsoManualUser)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Returns a SsoManualUser object by  key. the function returns an exception if the key does not exist.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal SsoManualUser ItemByGuid(System.Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // No parsing here, since the key is already a Guid; otherwise the same checks and
                // errors as the string overload.
                object o = this.m_Collection[key];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (SsoManualUser)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }


        /// <summary>
        /// Returns a SsoManualUser object by numeric index. 
        /// The function returns null if no SsoManualUser object with the given index was found.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [Description("Returns a SsoManualUser object by numeric index. The function returns null if no SsoManualUser object with the given index was found.")]
        [System.Runtime.InteropServices.DispId(50001)]
        public SsoManualUser Item(int Index)
        {
            try
            {
                // Counting starts at -1 so the first member is position 0. With two members, Index
                // 1 returns the second, while Index 2 or -1 never matches and gives null.
                int num = -1;
                SsoManualUser SsoManualUser = null;
                SsoManualUsers.SsoManualUsersEnumerator strongenumerator = GetStrongEnumerator();
                while (strongenumerator.MoveNext())
                {
                    num++;
                    SsoManualUser = strongenumerator.Current;
                    if (num == Index)
                    {
                        return SsoManualUser;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Returns a SsoManualUser by name.
        /// Returns an exception if no SsoManualUser object with name memberName was found.
        /// </summary>
        /// <param name="memberName"></param>
        /// <returns></returns>
        [Description("Returns a SsoManualUser by name. Returns an exception if no SsoManualUser object with name memberName was found.")]
        [System.Runtime.InteropServices.DispId(50002)]
        public SsoManualUser ItemByName(string memberName)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // A null memberName or a name that matches no member both come back as null from
                // Name and end in the not-found exception.
                SsoManualUser SsoManualUser = Name(memberName);
                if (SsoManualUser == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return SsoManualUser;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Tests if the member with the name is contained in this collection.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [Description("Tests if the member with the name is contained in this collection.")]
        [System.Runtime.InteropServices.DispId(50003)]
        public bool ContainsName(string name)
        {
            // Has no try/catch, so errors from the enumerator are not wrapped in COMTreeException
            // here.
            return Name(name) != null;
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Returns the first member whose Name, upper-cased, equals the upper-cased membername, so
        /// "jdoe" finds "JDoe"; members with a null Name never match, and a null membername returns
        /// null without enumerating.
        /// </summary>
        private SsoManualUser Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            SsoManualUser SsoManualUser = null;
            SsoManualUsers.SsoManualUsersEnumerator strongenumerator = GetStrongEnumerator();
            while (strongenumerator.MoveNext())
            {
                SsoManualUser = strongenumerator.Current;
                if (SsoManualUser != null && SsoManualUser.Name != null && SsoManualUser.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return SsoManualUser;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the deleted SsoManualUsers which were moved to the trashcan. A checkin empties the trashcan.
        /// </summary>
        /// <returns></returns>
        [Description("Returns the deleted SsoManualUsers which were moved to the trashcan. A checkin empties the trashcan.")]
        [System.Runtime.InteropServices.DispId(50005)]
        public SsoManualUsers Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // A parentless, read-only collection marked as trash holds the result, separate
                // from this collection's own members.
                SsoManualUsers trash = new SsoManualUsers(null, true);
                trash.m_isTrash = true;
                // The new collection has no parent, so it gets its root straight from this one.
                trash.SetRoot(this.Root);
                foreach (DictionaryEntry d in m_trashcan)
                {
                    SsoManualUser item = (SsoManualUser)d.Value;
                    if (item != null)
                    {
                        // Cached items keep their Identification as the key; null entries are left
                        // out.
                        trash.m_Collection.Add(item.Identification(), item);
                    }
                }
                // Only an empty local cache triggers a server read; members it returns are written
                // into m_trashcan, so the next call uses the cache.
                if (trash.Count == 0)
                {
                    try
                    {
                        trash.Refresh(true);

                        foreach (DataObjectBase member in trash)
                        {
                            this.m_trashcan[member.Identification()] = member;
                        }
                    }
                    catch (Exception e)
                    {
                        // A server failure is only logged, and the caller then gets null because
                        // the result is still empty.
                        LOG.WriteError(e);
                    }
                }
                // Returns null, never an empty collection, when nothing was found.
                return trash.Count > 0 ? trash : null;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Returns the type of the object
        /// </summary>
        /// <returns></returns>
        [System.Runtime.InteropServices.ComVisible(false)]
        public override string ObjectType()
        {
            // Used as the type name in the not-found and read-only exceptions thrown by this
            // collection.
            return "SsoManualUser";
        }

        internal override string IdentificationColumn()
        {
            // CreateMember reads each member's Guid from this column.
            return "ID";
        }

        internal override bool IsSsoMember()
        {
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

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // ToString followed by the Guid constructor accepts the column whether it holds a Guid
            // or its string form.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            SsoManualUser SsoManualUser = this.Root.Factory.CreateSsoManualUser(id, this, this.IsReadOnly);
            if (SsoManualUser != null)
            {
                // Skips the refresh for a member that is valid and checked out, keeping its
                // in-memory values rather than the row's.
                if (SsoManualUser.IsValid == false || SsoManualUser.IsCheckedout == false)
                {
                    SsoManualUser.Refresh(dr);
                }
            }

            try
            {
                // Status is taken from the integer StampStatus column and applied with false,
                // unlike the true used in Add, before PostInitialize. Any exception in this block
                // is swallowed, and the member is returned as it stands.
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                SsoManualUser.InitStatus(status, false);
                SsoManualUser.PostInitialize();
            }
            catch (Exception)
            {
            }
            return SsoManualUser;
        }
        #endregion Private methods

        #region Create methods

        /// <summary>
        /// Create a new SsoManualUser object and add it to the collection
        /// </summary>
        /// <returns></returns>
        [Description("Create a new SsoManualUser object and add it to the collection")]
        [System.Runtime.InteropServices.DispId(50010)]
        public SsoManualUser Add()
        {
            try
            {
                // Check If object is ReadOnly
                OnAccess();

                SsoManualUser SsoManualUser = null;
                if (this.IsReadOnly == false)
                {
                    // A new random Guid generated here becomes the member's key.
                    Guid id = Guid.NewGuid();
                    SsoManualUser = this.Root.Factory.CreateSsoManualUser(id, this, this.IsReadOnly);
                    if (SsoManualUser != null)
                    {
                        // New object are inserted but not yet committed
                        SsoManualUser.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);

                        // Unlike SsoManualGroups.Add, no parent link is set on a new user before
                        // PostInitialize and before it joins the collection.
                        SsoManualUser.PostInitialize();
                        this.AddMemberToCollection(SsoManualUser);
                    }
                }
                else
                {
                    // A collection whose IsReadOnly is true cannot add members; the exception is
                    // wrapped in COMTreeException below.
                    throw new CollectionIsReadOnlyException(this.ObjectType());
                }
                return SsoManualUser;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

        #endregion Create methods
    }


    #endregion SsoManualUser
}
