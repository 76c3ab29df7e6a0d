
/*
 * Holds the AleaRole members of one parent in a COM-visible collection keyed by Guid in the base
 * m_Collection. Every lookup runs CheckTimeStamp and OnAccess before reading, then finds members
 * by Guid, by position in enumeration order, or by case-insensitive name. Failures are rethrown
 * wrapped in COMTreeException. Trashcan builds a separate read-only view from the base m_trashcan,
 * reloading it when that is empty and caching the loaded members back. CreateMember builds members
 * from database rows through the root factory, and Add creates a new Inserted member with a fresh
 * Guid.
 */
namespace FendeZo
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Data;

    /// <summary>
    /// Collection of data type AleaRole
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.Description("The collection object for data type AleaRole"), 
    System.Runtime.InteropServices.Guid("082e734a-9db9-4c33-b2dc-06ebe5f4e6b3")]
    public class AleaRoles: FendeZo.DataCollectionBase
    {
        /// <summary>
        /// AleaRoles
        /// </summary>
        protected internal AleaRoles(FendeZo.DataObjectBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {

        }

        /// <summary>
        /// GetStrongEnumerator
        /// </summary>
        internal AleaRolesEnumerator GetStrongEnumerator()
        {
            // The timestamp check and access notification run before the enumerator is taken, so
            // every caller walking the collection gets them for free; members come from
            // m_Collection.Values in whatever order that collection yields them.
            CheckTimeStamp();
            OnAccess();
            return new AleaRolesEnumerator(base.m_Collection.Values.GetEnumerator());
        }

        
        /// <summary>
        /// Returns a AleaRole object by key. the function returns an exception if the key does not exist.
        /// </summary>
        [System.ComponentModel.Description("Returns a AleaRole object by key. the function returns an exception if the key does not exist."),
         System.Runtime.InteropServices.DispId(50000)]
        public AleaRole ItemByGuid(string key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // new Guid(key) throws on a null or malformed key string; that exception, like the
                // not-found one below, is caught and wrapped.
                object obj = base.m_Collection[new System.Guid(key)];
                // A null entry for the key counts as missing and turns into the not-found
                // exception rather than a null return.
                if (obj == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (FendeZo.AleaRole)obj;
            }
            catch (Exception e)
            {
                // Every exception, including the not-found exception raised above, leaves this
                // method as a COMTreeException.
                throw new COMTreeException(e);
            }
        }
        
        /// <summary>
        /// Internal overload taking a parsed Guid, so no string conversion can fail; the checks and
        /// wrapping match the public overload.
        /// </summary>
        internal AleaRole ItemByGuid(System.Guid key)
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                object obj = base.m_Collection[key];
                if (obj == null)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), key);
                }
                return (FendeZo.AleaRole)obj;
            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }
        /// <summary>
        /// Returns a AleaRole object by numeric index. The function returns null if no AleaRole object with the given index was found.
        /// </summary>
        [System.ComponentModel.Description("Returns a AleaRole object by numeric index. The function returns null if no AleaRole object with the given index was found."),
         System.Runtime.InteropServices.DispId(50001)]
        public AleaRole Item(int Index)
        {
            try
            {
                // ci starts at -1 and is incremented before the comparison, so Index 0 is the
                // first enumerated member; with three members, Index 2 returns the third, while
                // Index 3 or any negative Index walks them all and returns null.
                int ci = -1;
                FendeZo.AleaRole obj=null;
                AleaRolesEnumerator iter = GetStrongEnumerator();
                while (iter.MoveNext())
                {
                    ci++;
                    obj = iter.Current;
                    if (ci == Index)
                    {
                        return obj;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                throw new COMTreeException(e);
            }
        }

        /// <summary>
        /// Returns a AleaRole by name. Returns an exception if no AleaRole object with name memberName was found.
        /// </summary>
        [System.ComponentModel.Description("Returns a AleaRole by name. Returns an exception if no AleaRole object with name memberName was found."),
         System.Runtime.InteropServices.DispId(50002)]
		public AleaRole ItemByName(string memberName)
		{
			try 
			{
                CheckTimeStamp();
                OnAccess();
				// Matching is by name through Name, which ignores case and returns the first match
				// when several members share a name.
				AleaRole obj = Name(memberName);					  
				if(obj == null)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(this.ObjectType(), memberName);
				}
				return obj;
			}
			catch (Exception e)
			{
				throw new COMTreeException(e);
			}
		}
        /// <summary>
        /// Tests if the member with the name is contained in this collection.
        /// </summary>
        [System.ComponentModel.Description("Tests if the member with the name is contained in this collection."),
         System.Runtime.InteropServices.DispId(50003)]
        public bool ContainsName(string name)
        {
            // Unlike the Item methods, there is no try/catch here, so errors from the enumeration
            // reach the caller unwrapped.
            AleaRole tmpmember = Name(name);
            return tmpmember != null;
        }

        ///////////////////////////////////////////////////////////
        private AleaRole Name(string membername)
        {
            // A null name matches nothing, so ContainsName(null) is false and ItemByName(null)
            // raises the not-found exception.
            if (membername == null)
            {
                return null;
            }
            AleaRole current = null;
            AleaRolesEnumerator iter = this.GetStrongEnumerator();
            while (iter.MoveNext())
            {
                current = iter.Current;
               // Members that are null or have a null Name are skipped, never matched.
               if (current != null && current.Name != null )
               {
                  // Both names are upper-cased before comparing, so "admin" finds a member named
                  // "Admin".
                  if (current.Name.ToUpper().Equals(membername.ToUpper())) 
					 {
						return current;
					 }
               }
            }
			return null;
        }


        

        /// <summary>
        /// Returns the deleted AleaRoles which were moved to the trashcan. A checkin empties the trashcan.
        /// </summary>
        [System.ComponentModel.Description("Returns the deleted AleaRoles which were moved to the trashcan. A checkin empties the trashcan."),
         System.Runtime.InteropServices.DispId(50005)]
        public AleaRoles Trashcan()
        {
            try
            {
                CheckTimeStamp();
                OnAccess();
                // The trash view has no parent, is read-only, is flagged as trash, and shares this
                // collection's Root so factory and store calls still resolve.
                AleaRoles objColl = new AleaRoles(null, true);
                objColl.m_isTrash = true;
                objColl.SetRoot(this.Root);
                // Non-null trashcan entries are copied in, keyed by each member's
                // Identification().
                foreach (System.Collections.DictionaryEntry indexentry in base.m_trashcan)
                {
                    FendeZo.AleaRole obj = (FendeZo.AleaRole)indexentry.Value;
                    if (obj != null)
                    {
                        objColl.m_Collection.Add(obj.Identification(), obj);
                    }
                }
                // When the in-memory trashcan is empty, the trash view is refreshed and every
                // loaded member is stored back into m_trashcan, so a later call is served from
                // memory; a refresh error is only logged and the result stays empty.
                if (objColl.Count == 0)
                {
                    try
                    {
                        objColl.Refresh(true);
                        foreach (DataObjectBase obj in objColl)
                        {
                            base.m_trashcan[obj.Identification()] = obj;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError(ex);
                    }
                }
                // An empty trashcan yields null, not an empty collection.
                if (objColl.Count != 0)
                {
                    return objColl;
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception e)
            {
                throw new COMTreeException(e);
            }
        }


        //Hide Members
        #region Hide members

        /// <summary>
        /// ObjectType
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public override string ObjectType()
        {
            // The type name passed into the not-found and read-only exceptions raised by this
            // collection.
            return "ProjectOrModelRole";
        }


        /// <summary>
        /// IdentificationColumn
        /// </summary>
        internal override string IdentificationColumn()
        {
            // CreateMember reads each member's Guid from this column of the DataRow.
            return "ID";
        }
        /// <summary>
        /// IsSsoMember
        /// </summary>
        internal override bool IsSsoMember()
        {
            return false;
        }
        /// <summary>
        /// MultipleParentType
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// CheckoutEnabled
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        /// <summary>
        /// CreateMember
        /// </summary>
        protected internal override FendeZo.DataObjectBase CreateMember(DataRow dr)
        {
            // The column value is turned into text and parsed; a value that is not a valid Guid
            // throws here, outside any try.
            System.Guid Id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            FendeZo.AleaRole val = this.Root.Factory.CreateAleaRole(Id, this, base.IsReadOnly);
            if (val != null)
            {
                // Row data is applied only when the factory's object is invalid or not checked
                // out, so a valid, checked-out member keeps its current state.
                if (!val.IsValid || !val.IsCheckedout)
                {
                    val.Refresh(dr);
                }
            }
            try
            {
                // Any failure in this block, such as a missing StampStatus column, a non-numeric
                // value or a null val, is swallowed, leaving the member without InitStatus and
                // PostInitialize.
                AlnoLix.ServerAPI.Database.EObjectStatus check = (AlnoLix.ServerAPI.Database.EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                val.InitStatus(check, false);
                val.PostInitialize();
            }
            catch (Exception)
            {

            }
            return val;
        }
        
        /// <summary>
        /// Add
        /// </summary>
		[System.ComponentModel.Description("Create a new AleaRole object and add it to the collection"),
         System.Runtime.InteropServices.DispId(50010)]
        public FendeZo.AleaRole Add()
        {
            try
            {
                this.OnAccess();
                AleaRole vret=null;
                
                // On a read-only collection the CollectionIsReadOnlyException thrown below is
                // wrapped by the catch like every other error.
                if (!IsReadOnly)
                {
                    System.Guid newId = System.Guid.NewGuid();
                    AleaRole val = this.Root.Factory.CreateAleaRole(newId, this, this.IsReadOnly);
                    if (val != null)
                    {
                        // New members start with Inserted status.
                        val.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted,true);
                        // The type comparison is exact, so the Alea link is set only when the
                        // parent's runtime type is Alea itself, not a subclass.
                        if (base.m_Parent.GetType() == typeof(Alea))
                        {
                            val.Alea = (Alea)base.m_Parent;
                        }
                        // PostInitialize runs after the Alea link is set and before the member
                        // joins the collection.
                        val.PostInitialize();
                        this.AddMemberToCollection(val);
                        vret=val;
                    }
                }
                else
                {
                    throw new CollectionIsReadOnlyException(this.ObjectType());
                }
                // Null when the factory returned no object.
                return vret;
                
            }
            catch (Exception ex)
            {
                throw new COMTreeException(ex);
            }
        }





        #region Access to members
        /// <summary>
        /// AleaRolesEnumerator
        /// </summary>
        internal class AleaRolesEnumerator
        {
            /// <summary>
            /// Untyped enumerator over the collection values; Current casts each value to AleaRole,
            /// so any other value type throws InvalidCastException.
            /// </summary>
            private IEnumerator baseEnumerator;
            /// <summary>
            /// AleaRolesEnumerator
            /// </summary>
            public AleaRolesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }
            /// <summary>
            /// MoveNext
            /// </summary>
            public bool MoveNext()
            {
                return this.baseEnumerator.MoveNext();
            }
            /// <summary>
            /// Current
            /// </summary>
            public AleaRole Current
            {
                get
                {
                    object obj = this.baseEnumerator.Current;
                    return (AleaRole)obj;
                }
            }
            /// <summary>
            /// Reset
            /// </summary>
            public void Reset()
            {
                // Reset simply delegates, so it behaves as the wrapped enumerator's Reset does.
                this.baseEnumerator.Reset();
            }
        }

        #endregion

        #endregion


    }
}
