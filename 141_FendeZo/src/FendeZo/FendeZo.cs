/*
 * Exposes two COM-visible, Guid-keyed collections and one read-only history record for the
 * authorization data layer. Each collection keeps its members in m_Collection, checks the
 * timestamp and records access before reading, and builds members from DataRows through the root's
 * Factory, setting a status and post-initializing each one. Lookups go by Guid key, by position
 * through a typed enumerator walk, or, for authorization object types, by case-insensitive name,
 * and most public entry points wrap failures in COMTreeException. Trashcan views copy deleted
 * members into a new read-only collection, loading from the store only when none are cached.
 */
namespace FendeZo
{
    [System.Runtime.InteropServices.GuidAttribute("667e5296-c6dd-4644-be09-5435fabf7d75")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.ComponentModel.DescriptionAttribute("The collection object for data type AuthorizationObjectType")]
    public class AuthorizationObjectTypes : DataCollectionBase
    {
        protected internal AuthorizationObjectTypes(DataObjectBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        /// <summary>
        /// Every read path goes through here, so CheckTimeStamp runs before OnAccess on each
        /// enumeration; the enumerator walks m_Collection.Values in whatever order that store
        /// yields.
        /// </summary>
        internal AuthorizationObjectTypesEnumerator GetStrongEnumerator()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            return new AuthorizationObjectTypesEnumerator(m_Collection.Values.GetEnumerator());
        }
        [System.Runtime.InteropServices.DispIdAttribute(50000)]
        [System.ComponentModel.DescriptionAttribute("Returns a AuthorizationObjectType object by key. the function returns an exception if " +
            "the key does not exist.")]
        public AuthorizationObjectType ItemByGuid(string key)
        {
            // new System.Guid(key) throws on a null or badly formatted string; like the not-found
            // case, that exception is wrapped in COMTreeException by the catch below.
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                object Item = m_Collection[new System.Guid(key)];
                // Covers a lookup that yields null for an absent key; the exception thrown here is
                // itself caught and rewrapped as COMTreeException.
                if ((Item == null))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return ((AuthorizationObjectType)(Item));
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        /// <summary>
        /// Internal twin of the string overload that skips Guid parsing; it still runs the
        /// timestamp and access checks and wraps failures the same way.
        /// </summary>
        internal AuthorizationObjectType ItemByGuid(System.Guid key)
        {
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                object Item = m_Collection[key];
                if ((Item == null))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return ((AuthorizationObjectType)(Item));
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        [System.ComponentModel.DescriptionAttribute("Returns a AuthorizationObjectType object by numeric index. The function returns null if" +
            " no AuthorizationObjectType object with the given index was found.")]
        [System.Runtime.InteropServices.DispIdAttribute(50001)]
        public AuthorizationObjectType Item(int Index)
        {
            // Position is found by a linear walk, not a direct index, so the cost grows with the
            // collection and the order is that of m_Collection.Values.
            try
            {
                // Starting at -1 makes the first visited member position 0; for Index 2 the count
                // goes 0, 1, 2 and the third member is returned. A negative Index, or one at or
                // beyond the member count, falls through to null.
                int count = -1;
                AuthorizationObjectType currObj = null;
                AuthorizationObjectTypesEnumerator enumerator = this.GetStrongEnumerator();
                while (enumerator.MoveNext())
                {
                    count = (count + 1);
                    currObj = enumerator.Current;
                    if ((count == Index))
                    {
                        return currObj;
                    }
                }
                return null;
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        [System.ComponentModel.DescriptionAttribute("Returns a AuthorizationObjectType by name. Returns an exception if no AuthorizationOb" +
            "jectType object with name memberName was found.")]
        [System.Runtime.InteropServices.DispIdAttribute(50002)]
        public AuthorizationObjectType ItemByName(string memberName)
        {
            // Unlike Item(int), a missing match here is an error rather than null; the timestamp
            // and access checks run once here and again inside the enumerator Name uses.
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                AuthorizationObjectType retVal = this.Name(memberName);
                if ((retVal == null))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
                }
                return retVal;
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        /// <summary>
        /// No try/catch here, so exceptions from the enumerator's checks reach the caller unwrapped
        /// rather than as COMTreeException.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(50003)]
        [System.ComponentModel.DescriptionAttribute("Tests if the member with the name is contained in this collection.")]
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }
        /// <summary>
        /// Returns the first member whose Name matches ignoring case, or null; a null membername
        /// short-circuits before any enumeration. Comparison uses ToUpper on both sides, so
        /// "reader" and "READER" match, and members with a null Name are skipped.
        /// </summary>
        private AuthorizationObjectType Name(string membername)
        {
            if ((membername == null))
            {
                return null;
            }
            AuthorizationObjectType retVal = null;
            AuthorizationObjectTypesEnumerator enumerator = this.GetStrongEnumerator();
            while (enumerator.MoveNext())
            {
                retVal = enumerator.Current;
                if (((retVal != null) 
                            && ((retVal.Name != null) 
                            && retVal.Name.ToUpper().Equals(membername.ToUpper()))))
                {
                    return retVal;
                }
            }
            return null;
        }
        [System.Runtime.InteropServices.DispIdAttribute(50005)]
        [System.ComponentModel.DescriptionAttribute("Returns the deleted AuthorizationObjectTypes which were moved to the trashcan. A chec" +
            "kin empties the trashcan.")]
        public AuthorizationObjectTypes Trashcan()
        {
            // Builds a separate read-only view rather than exposing m_trashcan directly, so
            // callers cannot add to it.
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                // The view has no parent; SetRoot gives it the same Root so its own Refresh and
                // member creation can reach the Factory.
                AuthorizationObjectTypes retVal = new AuthorizationObjectTypes(null, true);
                retVal.m_isTrash = true;
                retVal.SetRoot(this.Root);
                // Null entries in m_trashcan are skipped; keys in the view are each member's
                // Identification().
                foreach (System.Collections.DictionaryEntry entry in m_trashcan)
                {
                    AuthorizationObjectType currObj = ((AuthorizationObjectType)(entry.Value));
                    if ((null != currObj))
                    {
                        retVal.m_Collection.Add(currObj.Identification(), currObj);
                    }
                }
                // Nothing cached locally, so the view is filled from the store and each loaded
                // member is written back into m_trashcan, letting the next call skip the reload.
                if ((0 == retVal.Count))
                {
                    try
                    {
                        retVal.Refresh(true);
                        foreach (DataObjectBase member in retVal)
                        {
                            m_trashcan[member.Identification()] = member;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A failed reload is only logged; the method then continues with whatever
                        // the view holds, which leads to the null return below if it is empty.
                        AlnoLix.Tools.Log.LOG.WriteError(ex);
                    }
                }
                // Callers get null, never an empty collection, when there are no deleted members.
                if ((0 == retVal.Count))
                {
                    return null;
                }
                return retVal;
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public override string ObjectType()
        {
            return "AuthorizationObjectType";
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
            return false;
        }
        /// <summary>
        /// Turns one data row into a member: the Guid is parsed from the ID column text, so a row
        /// with a non-Guid value there throws out of this method.
        /// </summary>
        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
        {
            System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
            AuthorizationObjectType newAuthorizationObjectType = this.Root.Factory.CreateAuthorizationObjectType(id, this, this.IsReadOnly);
            if ((null != newAuthorizationObjectType))
            {
                // A member that is already valid and checked out keeps its in-memory values; any
                // other member is overwritten from the row.
                if (((!newAuthorizationObjectType.IsValid) 
                            || (!newAuthorizationObjectType.IsCheckedout)))
                {
                    newAuthorizationObjectType.Refresh(dr);
                }
            }
            // Status is always initialized to the enum's zero value here, since this type's rows
            // carry no status column. Any exception from InitStatus or PostInitialize is discarded
            // and the member is still returned.
            try
            {
                AlnoLix.ServerAPI.Database.EObjectStatus status = 0;
                newAuthorizationObjectType.InitStatus(status, false);
                newAuthorizationObjectType.PostInitialize();
            }
            catch (System.Exception)
            {
            }
            return newAuthorizationObjectType;
        }
        [System.Runtime.InteropServices.DispIdAttribute(50010)]
        [System.ComponentModel.DescriptionAttribute("Create a new AuthorizationObjectType object and add it to the collection")]
        public AuthorizationObjectType Add()
        {
            // Only OnAccess runs here, not CheckTimeStamp, before the new member is created.
            try
            {
                this.OnAccess();
                AuthorizationObjectType newObj = null;
                if ((false == this.IsReadOnly))
                {
                    // A fresh Guid identifies the new member; it is marked Inserted before
                    // PostInitialize and before it joins the collection.
                    System.Guid newId = System.Guid.NewGuid();
                    AuthorizationObjectType tmpAuthorizationObjectType = this.Root.Factory.CreateAuthorizationObjectType(newId, this, this.IsReadOnly);
                    if ((null != tmpAuthorizationObjectType))
                    {
                        tmpAuthorizationObjectType.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                        tmpAuthorizationObjectType.PostInitialize();
                        this.AddMemberToCollection(tmpAuthorizationObjectType);
                        newObj = tmpAuthorizationObjectType;
                    }
                }
                else
                {
                    throw new CollectionIsReadOnlyException(this.ObjectType());
                }
                // Null is returned when the Factory yields no object; a read-only collection
                // instead throws CollectionIsReadOnlyException, wrapped like every other failure
                // here.
                return newObj;
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        /// <summary>
        /// Thin typed wrapper over a non-generic enumerator so callers get AuthorizationObjectType
        /// without casting; Current throws InvalidCastException if the store holds some other type.
        /// </summary>
        internal class AuthorizationObjectTypesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public AuthorizationObjectTypesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public AuthorizationObjectType Current
            {
                get
                {
                    object item = this.baseEnumerator.Current;
                    return ((AuthorizationObjectType)(item));
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.ComponentModel.DescriptionAttribute("AleaRoleAuthorizationObjectHistory containing an old version of AleaRoleAuthorizatio" +
        "nObject ")]
    [System.Runtime.InteropServices.GuidAttribute("ce8e321c-8384-49ac-9cdb-c52cd632a14b")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class AleaRoleAuthorizationObjectHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDRole;
        private System.Guid m_IDAuthorizationObject;
        internal AleaRoleAuthorizationObjectHistory(Root root, DataObjectBase Parent) : 
                base(root, Parent)
        {
        }
        /// <summary>
        /// Column names must match the row exactly; each value is converted with
        /// DWConvertion.ToGuid into the backing fields the properties return.
        /// </summary>
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            this.m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRole"]);
            this.m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
        }
        public string ID
        {
            [System.Runtime.InteropServices.DispIdAttribute(100)]
            [System.ComponentModel.DescriptionAttribute("ID of the object")]
            get
            {
                try
                {
                    // Members are loaded lazily: the first property read triggers GetMembers, and
                    // later reads use the cached fields.
                    if ((this.Loaded == false))
                    {
                        this.GetMembers();
                    }
                    // Guid.ToString() gives the 8-4-4-4-12 hyphenated hexadecimal form, so COM
                    // clients receive text, not a Guid.
                    return m_ID.ToString();
                }
                catch (System.Exception programException)
                {
                    throw new COMTreeException(programException);
                }
            }
        }
        public string IDRole
        {
            [System.ComponentModel.DescriptionAttribute("Referenced ID of the project or model role")]
            [System.Runtime.InteropServices.DispIdAttribute(110)]
            get
            {
                try
                {
                    if ((this.Loaded == false))
                    {
                        this.GetMembers();
                    }
                    return m_IDRole.ToString();
                }
                catch (System.Exception programException)
                {
                    throw new COMTreeException(programException);
                }
            }
        }
        public string IDAuthorizationObject
        {
            [System.Runtime.InteropServices.DispIdAttribute(120)]
            [System.ComponentModel.DescriptionAttribute("Referenced ID of the authorization object")]
            get
            {
                try
                {
                    if ((this.Loaded == false))
                    {
                        this.GetMembers();
                    }
                    return m_IDAuthorizationObject.ToString();
                }
                catch (System.Exception programException)
                {
                    throw new COMTreeException(programException);
                }
            }
        }
    }
    [System.Runtime.InteropServices.GuidAttribute("c14ae031-cbe1-43c7-aa7e-4b0e03618062")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.ComponentModel.DescriptionAttribute("The collection object for data type AleaRegisterredRolePermission")]
    public class AleaRegisterredRolePermissions : DataCollectionBase
    {
        protected internal AleaRegisterredRolePermissions(DataObjectBase Parent, bool ReadOnly) : 
                base(Parent, ReadOnly)
        {
        }
        internal AleaRegisterredRolePermissionsEnumerator GetStrongEnumerator()
        {
            this.CheckTimeStamp();
            this.OnAccess();
            return new AleaRegisterredRolePermissionsEnumerator(m_Collection.Values.GetEnumerator());
        }
        [System.Runtime.InteropServices.DispIdAttribute(50000)]
        [System.ComponentModel.DescriptionAttribute("Returns a AleaRegisterredRolePermission object by key. the function returns an e" +
            "xception if the key does not exist.")]
        public AleaRegisterredRolePermission ItemByGuid(string key)
        {
            // Parsing, not-found and access failures all leave this method as COMTreeException, as
            // in the other collection.
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                object Item = m_Collection[new System.Guid(key)];
                if ((Item == null))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return ((AleaRegisterredRolePermission)(Item));
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        internal AleaRegisterredRolePermission ItemByGuid(System.Guid key)
        {
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                object Item = m_Collection[key];
                if ((Item == null))
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return ((AleaRegisterredRolePermission)(Item));
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        [System.ComponentModel.DescriptionAttribute("Returns a AleaRegisterredRolePermission object by numeric index. The function return" +
            "s null if no AleaRegisterredRolePermission object with the given index was found.")]
        [System.Runtime.InteropServices.DispIdAttribute(50001)]
        public AleaRegisterredRolePermission Item(int Index)
        {
            try
            {
                // Zero-based positional walk: Index 0 is the first member enumerated, and an
                // out-of-range Index returns null.
                int count = -1;
                AleaRegisterredRolePermission currObj = null;
                AleaRegisterredRolePermissionsEnumerator enumerator = this.GetStrongEnumerator();
                while (enumerator.MoveNext())
                {
                    count = (count + 1);
                    currObj = enumerator.Current;
                    if ((count == Index))
                    {
                        return currObj;
                    }
                }
                return null;
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        [System.Runtime.InteropServices.DispIdAttribute(50005)]
        [System.ComponentModel.DescriptionAttribute("Returns the deleted AleaRegisterredRolePermissions which were moved to the trashca" +
            "n. A checkin empties the trashcan.")]
        public AleaRegisterredRolePermissions Trashcan()
        {
            try
            {
                this.CheckTimeStamp();
                this.OnAccess();
                // The view is read-only, parentless and marked as trash; it shares this
                // collection's Root so Refresh can load deleted members.
                AleaRegisterredRolePermissions retVal = new AleaRegisterredRolePermissions(null, true);
                retVal.m_isTrash = true;
                retVal.SetRoot(this.Root);
                foreach (System.Collections.DictionaryEntry entry in m_trashcan)
                {
                    AleaRegisterredRolePermission currObj = ((AleaRegisterredRolePermission)(entry.Value));
                    if ((null != currObj))
                    {
                        retVal.m_Collection.Add(currObj.Identification(), currObj);
                    }
                }
                // Only when no cached trash exists is the view reloaded, and loaded members are
                // written back into m_trashcan by Identification().
                if ((0 == retVal.Count))
                {
                    try
                    {
                        retVal.Refresh(true);
                        foreach (DataObjectBase member in retVal)
                        {
                            m_trashcan[member.Identification()] = member;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError(ex);
                    }
                }
                // An empty trashcan, including after a logged reload failure, yields null.
                if ((0 == retVal.Count))
                {
                    return null;
                }
                return retVal;
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public override string ObjectType()
        {
            // The object type string differs from the class name and is what the not-found and
            // read-only exceptions report.
            return "RegisterredModelRolePermission";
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
        protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
        {
            System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
            AleaRegisterredRolePermission newAleaRegisterredRolePermission = this.Root.Factory.CreateAleaRegisterredRolePermission(id, this, this.IsReadOnly);
            if ((null != newAleaRegisterredRolePermission))
            {
                // Checked-out members that are already valid keep their in-memory edits instead of
                // being overwritten by the row.
                if (((!newAleaRegisterredRolePermission.IsValid) 
                            || (!newAleaRegisterredRolePermission.IsCheckedout)))
                {
                    newAleaRegisterredRolePermission.Refresh(dr);
                }
            }
            try
            {
                // The row's StampStatus integer is cast to EObjectStatus. If the column is missing
                // or holds DBNull, the conversion throws, the catch swallows it, and both
                // InitStatus and PostInitialize are skipped for that member.
                AlnoLix.ServerAPI.Database.EObjectStatus status = ((AlnoLix.ServerAPI.Database.EObjectStatus)(System.Convert.ToInt32(dr["StampStatus"])));
                newAleaRegisterredRolePermission.InitStatus(status, false);
                newAleaRegisterredRolePermission.PostInitialize();
            }
            catch (System.Exception)
            {
            }
            return newAleaRegisterredRolePermission;
        }
        [System.Runtime.InteropServices.DispIdAttribute(50010)]
        [System.ComponentModel.DescriptionAttribute("Create a new AleaRegisterredRolePermission object and add it to the collection")]
        public AleaRegisterredRolePermission Add()
        {
            try
            {
                // Only OnAccess runs here, not CheckTimeStamp; a read-only collection throws
                // instead of creating anything.
                this.OnAccess();
                AleaRegisterredRolePermission newObj = null;
                if ((false == this.IsReadOnly))
                {
                    System.Guid newId = System.Guid.NewGuid();
                    AleaRegisterredRolePermission tmpAleaRegisterredRolePermission = this.Root.Factory.CreateAleaRegisterredRolePermission(newId, this, this.IsReadOnly);
                    if ((null != tmpAleaRegisterredRolePermission))
                    {
                        tmpAleaRegisterredRolePermission.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
                        // The back-reference is set only when the parent's exact runtime type is
                        // AleaRolePermission, since a subclass would fail this equality; it is
                        // assigned before PostInitialize so initialization can see it.
                        if ((m_Parent.GetType() == typeof(AleaRolePermission)))
                        {
                            tmpAleaRegisterredRolePermission.AleaRolePermission = ((AleaRolePermission)(m_Parent));
                        }
                        tmpAleaRegisterredRolePermission.PostInitialize();
                        this.AddMemberToCollection(tmpAleaRegisterredRolePermission);
                        newObj = tmpAleaRegisterredRolePermission;
                    }
                }
                else
                {
                    throw new CollectionIsReadOnlyException(this.ObjectType());
                }
                // Null when the Factory returned no object; otherwise the newly inserted member
                // already in the collection.
                return newObj;
            }
            catch (System.Exception programException)
            {
                throw new COMTreeException(programException);
            }
        }
        /// <summary>
        /// Typed wrapper over the values enumerator; Current casts each item and throws
        /// InvalidCastException for any other type.
        /// </summary>
        internal class AleaRegisterredRolePermissionsEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;
            public AleaRegisterredRolePermissionsEnumerator(System.Collections.IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            public AleaRegisterredRolePermission Current
            {
                get
                {
                    object item = this.baseEnumerator.Current;
                    return ((AleaRegisterredRolePermission)(item));
                }
            }
            public void Reset()
            {
                this.baseEnumerator.Reset();
            }
        }
    }
}
