/*
 * Keyed collection of SsoManualGroup objects exposed to COM, built on DataCollectionBase, whose
 * m_Collection holds the members keyed by Guid. Rows loaded from the database become members
 * through CreateMember, which asks the root factory for an object, then refreshes it and sets its
 * status from the row. Add creates a new inserted member locally and links it to the parent group
 * when the collection hangs under one. Lookups by Guid, by position and by name all run
 * CheckTimeStamp and OnAccess before touching members. Trashcan serves deleted members from the
 * local m_trashcan cache and asks the server only when that cache is empty.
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
    #region SsoManualGroup
    /// <summary>
    /// Description for SsoManualGroups
    /// </summary>
    [Description("The collection object for data type SsoManualGroup")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("98ce323c-a07f-4a6b-8371-dcbfec3cfef3")]
    public class SsoManualGroups : DataCollectionBase
    {

        /// <summary>
        /// .NET Collectionbase implement strongly typed collection enumerator for the object SsoManualGroup
        /// </summary>
        internal class SsoManualGroupsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public SsoManualGroupsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
            public SsoManualGroup Current
            {
                get
                {
                    // Casts each value, so any value in m_Collection that is not an SsoManualGroup
                    // throws InvalidCastException here.
                    return (SsoManualGroup)baseEnumerator.Current;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }

        /// <summary>
        /// Constructor  of the collection for the object type SsoManualGroup
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="ReadOnly"></param>
        protected internal SsoManualGroups(DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Every typed enumeration goes through this method, so Item, Name and ContainsName each
        /// run CheckTimeStamp and OnAccess first; members arrive in the order m_Collection.Values
        /// yields them.
        /// </summary>
        internal SsoManualGroups.SsoManualGroupsEnumerator GetStrongEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new SsoManualGroupsEnumerator(this.m_Collection.Values.GetEnumerator());
        }



        #region Public methods

        /// <summary>
        /// Returns a SsoManualGroup object by key. the function returns an exception if the key does not exist.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [Description("Returns a SsoManualGroup object by key. the function returns an exception if the key does not exist.")]
        [System.Runtime.InteropServices.DispId(50000)]
        public SsoManualGroup ItemByGuid(string key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // The Guid constructor throws for a null or malformed key, and that error is
                // wrapped like any other; a well-formed key not in the collection gives null,
                // which becomes MemberDoesNotExistOrIsNotAccessibleException below.
                object o = this.m_Collection[new System.Guid(key)];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (SsoManualGroup)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

        /// <summary>
        /// Returns a SsoManualGroup object by  key. the function returns an exception if the key does not exist.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal SsoManualGroup ItemByGuid(System.Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // The same lookup as the string overload without the parsing step, for callers
                // inside the assembly that already hold a Guid.
                object o = this.m_Collection[key];
                if (o == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (SsoManualGroup)o;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }


        /// <summary>
        /// Returns a SsoManualGroup object by numeric index. 
        /// The function returns null if no SsoManualGroup object with the given index was found.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        [Description("Returns a SsoManualGroup object by numeric index. The function returns null if no SsoManualGroup object with the given index was found.")]
        [System.Runtime.InteropServices.DispId(50001)]
        public SsoManualGroup Item(int Index)
        {
            try
            {
                // Zero-based position: num starts at -1, so the first member counts as 0. With
                // three members, Index 2 returns the third, while Index 3 or any negative index
                // runs past the end and returns null instead of throwing.
                int num = -1;
                SsoManualGroup SsoManualGroup = null;
                SsoManualGroups.SsoManualGroupsEnumerator strongenumerator = GetStrongEnumerator();
                while (strongenumerator.MoveNext())
                {
                    num++;
                    SsoManualGroup = strongenumerator.Current;
                    if (num == Index)
                    {
                        return SsoManualGroup;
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
        /// Returns a SsoManualGroup by name.
        /// Returns an exception if no SsoManualGroup object with name memberName was found.
        /// </summary>
        /// <param name="memberName"></param>
        /// <returns></returns>
        [Description("Returns a SsoManualGroup by name. Returns an exception if no SsoManualGroup object with name memberName was found.")]
        [System.Runtime.InteropServices.DispId(50002)]
        public SsoManualGroup ItemByName(string memberName)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // Name does a case-insensitive search, and a null memberName also gives null, so
                // both cases end in the not-found exception.
                SsoManualGroup SsoManualGroup = Name(memberName);
                if (SsoManualGroup == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return SsoManualGroup;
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
            // Unlike the other public lookups, this one has no try/catch, so an exception from the
            // enumerator reaches the caller unwrapped.
            return Name(name) != null;
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Linear scan that returns the first member whose Name equals membername once both are
        /// upper-cased, so "Admins" matches "ADMINS"; members with a null Name are skipped.
        /// </summary>
        private SsoManualGroup Name(string membername)
        {
            if (membername == null)
            {
                return null;
            }
            SsoManualGroup SsoManualGroup = null;
            SsoManualGroups.SsoManualGroupsEnumerator strongenumerator = GetStrongEnumerator();
            while (strongenumerator.MoveNext())
            {
                SsoManualGroup = strongenumerator.Current;
                if (SsoManualGroup != null && SsoManualGroup.Name != null && SsoManualGroup.Name.ToUpper().Equals(membername.ToUpper()))
                {
                    return SsoManualGroup;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the deleted SsoManualGroups which were moved to the trashcan. A checkin empties the trashcan.
        /// </summary>
        /// <returns></returns>
        [Description("Returns the deleted SsoManualGroups which were moved to the trashcan. A checkin empties the trashcan.")]
        [System.Runtime.InteropServices.DispId(50005)]
        public SsoManualGroups Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // Builds a separate read-only collection with no parent, flagged as trash, so the
                // result stays apart from this live collection.
                SsoManualGroups trash = new SsoManualGroups(null, true);
                trash.m_isTrash = true;
                
                #region read from trashcan
                // With no parent to reach it through, the new collection takes its root directly
                // from this one.
                trash.SetRoot(this.Root);
                foreach (DictionaryEntry d in m_trashcan)
                {
                    SsoManualGroup item = (SsoManualGroup)d.Value;
                    if (item != null)
                    {
                        // Keyed by each item's Identification, as in the main collection; null
                        // entries in m_trashcan are skipped.
                        trash.m_Collection.Add(item.Identification(), item);
                    }
                }
                #endregion read from trashcan

                #region read from server
                // The server is asked only when the local cache has nothing. Whatever it returns
                // is stored in m_trashcan, so later calls are served from the cache.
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
                        // A failed server read is logged and swallowed, leaving the result empty.
                        LOG.WriteError(e);
                    }
                }
                #endregion read from server
                // An empty trashcan yields null, not an empty collection.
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
            // This name is passed to the not-found and read-only exceptions that this collection
            // raises.
            return "SsoManualGroup";
        }

        internal override string IdentificationColumn()
        {
            // The column CreateMember reads to get each member's Guid.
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

        /// <summary>
        /// Explicit cast: a null parent gives null, and a parent of any other type throws
        /// InvalidCastException.
        /// </summary>
        internal SsoManualGroup Parent 
        {
            get 
            {
                return (SsoManualGroup)m_Parent;
            }
        }

        protected internal override DataObjectBase CreateMember(DataRow dr)
        {
            // The ID value goes through ToString and the Guid constructor, so this works whether
            // the column holds a Guid or its string form.
            Guid id = new Guid(dr[this.IdentificationColumn()].ToString());
            SsoManualGroup SsoManualGroup = this.Root.Factory.CreateSsoManualGroup(id, this, this.IsReadOnly);
            if (SsoManualGroup != null)
            {
                // A member that is both valid and checked out is not refreshed, so its in-memory
                // state is not overwritten by the row.
                if (SsoManualGroup.IsValid == false || SsoManualGroup.IsCheckedout == false)
                {
                    SsoManualGroup.Refresh(dr);
                }
            }

            try
            {
                // Status comes from the integer StampStatus column and is applied with false,
                // where Add passes true; PostInitialize then runs. Any exception in this block,
                // such as a missing StampStatus column, is discarded and the member is returned
                // anyway.
                AlnoLix.ServerAPI.Database.EObjectStatus status = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
                SsoManualGroup.InitStatus(status, false);
                SsoManualGroup.PostInitialize();
            }
            catch (Exception)
            {
            }
            return SsoManualGroup;
        }
        #endregion Private methods

        #region Create methods

        /// <summary>
        /// Create a new SsoManualGroup object and add it to the collection
        /// </summary>
        /// <returns></returns>
        [Description("Create a new SsoManualGroup object and add it to the collection")]
        [System.Runtime.InteropServices.DispId(50010)]
        public SsoManualGroup Add()
        {
            try
            {
                // Check If object is ReadOnly
                OnAccess();

                SsoManualGroup SsoManualGroup = null;
                if (this.IsReadOnly == false)
                {
                    // The key is a new random Guid made here, not read from a row.
                    Guid id = Guid.NewGuid();
                    SsoManualGroup = this.Root.Factory.CreateSsoManualGroup(id, this, this.IsReadOnly);
                    if (SsoManualGroup != null)
                    {
                        // New object are inserted but not yet committed
                        SsoManualGroup.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                        // When the collection belongs to a group, the new group is nested under it
                        // by copying the parent's Identification into IDParentManualGroup; under
                        // any other parent type, or with no parent, no link is set.
                        if (m_Parent != null && SsoManualGroup.GetType() == m_Parent.GetType())
                        {
                            SsoManualGroup.IDParentManualGroup = m_Parent.Identification();
                        }
                        // Runs after the status and the parent link are set, and before the member
                        // joins the collection.
                        SsoManualGroup.PostInitialize();
                        this.AddMemberToCollection(SsoManualGroup);
                    }
                }
                else
                {
                    // A collection whose IsReadOnly is true refuses Add; the exception is wrapped
                    // below like any other failure.
                    throw new CollectionIsReadOnlyException(this.ObjectType());
                }
                return SsoManualGroup;
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }

        #endregion Create methods
    }


    #endregion SsoManualGroup
}
