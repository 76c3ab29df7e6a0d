/*
 * Provides a COM-visible collection of AuthorizationObject members and a read-only history record
 * holding one older version of such an object. The collection keys its members by Guid in
 * m_Collection, and its public lookups reach CheckTimeStamp and OnAccess before reading, wrapping
 * failures in COMTreeException for COM callers. Index and name lookups walk the values through a
 * typed enumerator, and a name lookup prefers an active member among case-insensitive matches.
 * Members come either from data rows through the root factory in CreateMember or from Add with
 * Inserted status. The history class copies one row's columns into fields, which its properties
 * load on first access.
 */
namespace FendeZo {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.InteropServices;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using QuateTo.Tools;

    [Guid("3e67b86f-c377-42a9-aee3-c174e9e356cd"), ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Description("The collection object for data type AuthorizationObject")]
    public class AuthorizationObjects : DataCollectionBase {

        /// <summary>
        /// Every scan of the collection starts here, so the timestamp check and access hook run
        /// before any value is read; the order of members is whatever m_Collection.Values yields.
        /// </summary>
        internal AuthorizationObjects.AuthorizationObjectsEnumerator GetStrongEnumerator() {
            CheckTimeStamp();
            base.OnAccess();
            return new AuthorizationObjects.AuthorizationObjectsEnumerator(m_Collection.Values.GetEnumerator());
        }
        
        [Description("Returns a AuthorizationObject object by key. the function returns an exception if the key does not exist."), DispId(50000)]
        public AuthorizationObject ItemByGuid(string key) {
            try {
                CheckTimeStamp();
                base.OnAccess();
                // A malformed or null key makes the Guid constructor throw, and the catch below
                // wraps that in COMTreeException just like the missing-member case.
                object obj2 = m_Collection[new Guid(key)];
                if (null == obj2) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (AuthorizationObject)obj2;
            }
            catch(Exception e) {
                // The catch also wraps the MemberDoesNotExistOrIsNotAccessibleException thrown
                // inside the try, so COM callers only ever see COMTreeException here.
                throw new COMTreeException(e);
            }
        }

        /// <summary>
        /// Same lookup as the public overload but takes an already parsed Guid, so no string
        /// parsing can fail.
        /// </summary>
        internal AuthorizationObject ItemByGuid(Guid key) {
            try {
                CheckTimeStamp();
                base.OnAccess();
                object obj2 = m_Collection[key];
                if (null == obj2) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
                }
                return (AuthorizationObject)obj2;
            }
            catch(Exception e) {
                throw new COMTreeException(e);
            }
        }

        [Description("Returns a AuthorizationObject object by numeric index. The function returns null if no AuthorizationObject object with the given index was found."), DispId(50001)]
        public AuthorizationObject Item(int Index) {
            try {
                int num = -1;
                AuthorizationObject current = null;
                AuthorizationObjects.AuthorizationObjectsEnumerator enumerator = GetStrongEnumerator();
                while (enumerator.MoveNext()) {
                    num ++;
                    current = enumerator.Current;
                    if (num == Index) {
                        return current;
                    }
                }
                return null;
            }
            catch(Exception e) {
                throw new COMTreeException(e);
            }
        }

        [DispId(50002), Description("Returns a AuthorizationObject by name. Returns an exception if no AuthorizationObject object with name memberName was found.")]
        public AuthorizationObject ItemByName(string memberName) {
            try {
                CheckTimeStamp();
                base.OnAccess();
                // Name returns null for a null memberName, so a null argument ends in the
                // not-found exception rather than a null reference.
                AuthorizationObject authObject = Name(memberName);
                if (authObject == null) {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), memberName);
                }
                return authObject;
            }
            catch(Exception e) {
                throw new COMTreeException(e);
            }
        }
        
        [Description("Tests if the member with the name is contained in this collection."), DispId(50003)]
        public bool ContainsName(string name) {
            // No try/catch here, so an exception from CheckTimeStamp or OnAccess reaches the
            // caller unwrapped.
            return Name(name) != null;
        }

        /// <summary>
        /// Case-insensitive search that prefers an active member: for an inactive "Abc" followed by
        /// an active "ABC", the first is held, then replaced by the active one and the scan stops;
        /// with two inactive matches the first one found is returned.
        /// </summary>
        private AuthorizationObject Name(string membername) {
            if (membername == null) {
                return null;
            }
            AuthorizationObject nameFound = null;
            AuthorizationObject current = null;
            AuthorizationObjects.AuthorizationObjectsEnumerator enumerator = GetStrongEnumerator();
            while (enumerator.MoveNext()) {
                current = enumerator.Current;
                // Both sides go through ToUpper, so the comparison ignores case; members or names
                // that are null are skipped.
                if ((current != null) && (current.Name != null) && current.Name.ToUpper().Equals(membername.ToUpper())) {
                    // The first match is always taken, and a later match replaces it only if that
                    // later one is active.
                    if( nameFound==null || current.Active) {
                        nameFound = current;
                    }
                    // Once the held match is active nothing can replace it, so scanning further
                    // would be wasted work.
                    if (nameFound.Active) {
                        break;
                    }
                }
            }
            return nameFound;
        }

        [Description("Returns the deleted AuthorizationObjects which were moved to the trashcan. A checkin empties the trashcan."), DispId(50005)]
        public AuthorizationObjects Trashcan() {
            try {
                this.CheckTimeStamp();
                base.OnAccess();
                // The result has no parent and is read-only, and is flagged as trash so it holds
                // deleted members.
                AuthorizationObjects objects = new AuthorizationObjects(null, true);
                objects.m_isTrash = true;
                objects.SetRoot(this.Root);
                foreach (DictionaryEntry entry in this.m_trashcan) {
                    AuthorizationObject authorizationObject = (AuthorizationObject)entry.Value;
                    if (authorizationObject != null) {
                        // Entries are keyed by their Identification, matching how the cache is
                        // refilled below; null cache values are skipped.
                        objects.m_Collection.Add(authorizationObject.Identification(), authorizationObject);
                    }
                }
                // An empty result triggers a load through Refresh(true) instead of trusting an
                // empty cache.
                if (objects.Count == 0) {
                    try {
                        objects.Refresh(true);
                        foreach (DataObjectBase base2 in objects) {
                            m_trashcan[base2.Identification()] = base2;
                        }
                    }
                    catch (Exception e) {
                        // A failed load is logged and swallowed, so the method then returns null
                        // instead of throwing.
                        AlnoLix.Tools.Log.LOG.WriteError(e);
                    }
                }
                // An empty trashcan is reported as null, not as an empty collection.
                return ((objects.Count <= 0) ? null : objects);
            }
            catch(Exception e) {
                throw new COMTreeException(e);
            }
        }

        [ComVisible(false)]
        public override string ObjectType() {
            // This name is used in the exception messages thrown by the lookups and by Add.
            return "AuthorizationObject";
        }

        internal override string IdentificationColumn() {
            // CreateMember reads each row's Guid from this column.
            return "ID";
        }

        internal override bool IsSsoMember() {
            return false;
        }

        internal override bool MultipleParentType() {
            return true;
        }

        internal override bool CheckoutEnabled() {
            return true;
        }

        
        /// <summary>
        /// ReadOnly is passed to the base and is later checked by Add and handed to the factory for
        /// each member.
        /// </summary>
        protected internal AuthorizationObjects(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly) {
        }

        /// <summary>
        /// Builds a member from a row: the ID column is parsed as a Guid and passed to the factory,
        /// and the row's data is applied unless the member is already valid and checked out, in
        /// which case the row does not overwrite it.
        /// </summary>
        protected internal override DataObjectBase CreateMember(DataRow dr) {
            Guid key = new Guid(dr[IdentificationColumn()].ToString());
            AuthorizationObject obj2 = this.Root.Factory.CreateAuthorizationObject(key, this, this.IsReadOnly);
            if(obj2 != null) {
                if (!obj2.IsValid || !obj2.IsCheckedout) {
                    obj2.Refresh(dr);
                }
            }
            // Any exception while reading StampStatus or initialising is ignored, and the member
            // is returned as it is.
            try {
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj2.InitStatus(status, false);
                obj2.PostInitialize();
            }
            catch(Exception) {}
            return obj2;
        }

        [DispId(50010), Description("Create a new AuthorizationObject object and add it to the collection")]
        internal AuthorizationObject Add() {
            try {
                base.OnAccess();
                AuthorizationObject member = null;
                if (!IsReadOnly) {
                    Guid guid = Guid.NewGuid();
                    member = this.Root.Factory.CreateAuthorizationObject(guid, this, IsReadOnly);
                    if (member != null) {
                        member.InitStatus(EObjectStatus.Inserted, true);
                        member.PostInitialize();
                        AddMemberToCollection(member);
                    }
                    return member;
                }
                // Read-only collections reach this throw, which the catch below wraps in
                // COMTreeException.
                throw new CollectionIsReadOnlyException(ObjectType());
            }
            catch(Exception e) {
                throw new COMTreeException(e);
            }
        }

        /// <summary>
        /// Thin typed wrapper over a plain IEnumerator; MoveNext and Reset just delegate, and
        /// Current only adds the cast.
        /// </summary>
        internal class AuthorizationObjectsEnumerator {
            private IEnumerator baseEnumerator;

            public AuthorizationObjectsEnumerator(IEnumerator baseEnum) {
                this.baseEnumerator = baseEnum;
            }

            public bool MoveNext() {
                return this.baseEnumerator.MoveNext();
            }

            public AuthorizationObject Current {
                get {
                    object current = this.baseEnumerator.Current;
                    // A value that is not an AuthorizationObject would raise InvalidCastException
                    // here.
                    return (AuthorizationObject)current;
                }
            }

            public void Reset() {
                this.baseEnumerator.Reset();
            }
        }
    }

    
    [Guid("8db8480a-7a99-4d35-a045-fcca6fc88e37"), ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [Description("AuthorizationObjectHistory containing an old version of AuthorizationObject ")]
    public class AuthorizationObjectHistory : HistoryBase {
        private Guid m_ID;
        private Guid m_IDAuthorizationObjectType;
        private string m_Name;
        private string m_Description;
        private string m_Identity;
        private bool m_Active;
        private bool m_AddedByLogon;

        internal AuthorizationObjectHistory(Root root, DataObjectBase Parent) : base(root, Parent) {
        }

        /// <summary>
        /// Copies one history row into the fields; only Description is checked for DBNull and
        /// becomes null, while a DBNull in Name or Identity fails the direct string cast.
        /// </summary>
        internal override void RefreshMember(DataRow dr) {
            // DWConvertion turns the column values into Guids and, below, into booleans.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDAuthorizationObjectType = DWConvertion.ToGuid(dr["IDAuthorizationObjectType"]);
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull)) {
                m_Description = (string)dr["Description"];
            }
            else {
                m_Description = null;
            }
            m_Identity = (string)dr["Identity"];
            m_Active = DWConvertion.ToBoolean(dr["Active"]);
            m_AddedByLogon = DWConvertion.ToBoolean(dr["AddedByLogon"]);
        }

        #region properties

        [DispId(100), Description("ID of the object")]
        public string ID {
            // Loads the fields through GetMembers on first access; the Guid is returned as text,
            // as is IDAuthorizationObjectType below.
            get {
                try {
                    if (!Loaded) {
                        GetMembers();
                    }
                    return m_ID.ToString();
                }
                catch(Exception e) {
                    throw new COMTreeException(e);
                }
            }
        }

        [DispId(110), Description("Referenced type of the authorization object type")]
        public string IDAuthorizationObjectType {
            get {
                try {
                    if (!Loaded) {
                        GetMembers();
                    }
                    return m_IDAuthorizationObjectType.ToString();
                }
                catch(Exception e) {
                    throw new COMTreeException(e);
                }
            }
        }

        [Description("Unique name of the authentication object"), DispId(120)]
        public string Name {
            get {
                try {
                    if (!Loaded) {
                        GetMembers();
                    }
                    return m_Name;
                }
                catch(Exception e) {
                    throw new COMTreeException(e);
                }
            }
        }

        [DispId(130), Description("Description of authentication object")]
        public string Description {
            get {
                try {
                    if (!Loaded) {
                        GetMembers();
                    }
                    return m_Description;
                }
                catch(Exception e) {
                    throw new COMTreeException(e);
                }
            }
        }

        [DispId(140), Description("Unique identifier of the authorization object")]
        public string Identity {
            get {
                try {
                    if (!Loaded) {
                        GetMembers();
                    }
                    return m_Identity;
                }
                catch(Exception e) {
                    throw new COMTreeException(e);
                }
            }
        }

        [Description("Defines wether the entry is to be used or not."), DispId(150)]
        public bool Active {
            // Like every property here, a load failure reaches the caller as COMTreeException.
            get {
                try {
                    if (!Loaded) {
                        GetMembers();
                    }
                    return m_Active;
                }
                catch(Exception e) {
                    throw new COMTreeException(e);
                }
            }
        }

        [DispId(160), Description("Set to 1 if the logon process adds the record")]
        public bool AddedByLogon {
            get {
                try {
                    if (!Loaded) {
                        GetMembers();
                    }
                    return m_AddedByLogon;
                }
                catch(Exception e) {
                    throw new COMTreeException(e);
                }
            }
        }

        #endregion
    }
}
