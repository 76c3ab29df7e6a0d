using System;
using System.Collections;
using System.Data;
using QuateTo.Tools;
using AlnoLix.LogAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection for PermissionTypes
    /// Enumerable object, whose members are PermissionType
    /// </summary>
    public class PermissionTypes : DataCollectionBase
    {
    
    #region Constructors

        protected internal PermissionTypes( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly ) {}

    #endregion

    #region public indexer
        /// <summary>
        /// Returns PermissionType, given the object id as key. 
        /// </summary>
        public PermissionType this [ Guid key ]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                object o = m_diction[ key ];
                // The lookup result is returned as null when absent, unless the root has
                // IndexerThrowsException set, in which case absence throws.
                if ( o == null && this.Root().IndexerThrowsException ) 
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException ( "PermissionType", key );
                }
                return ( PermissionType )o;
            }
        }

        /// <summary>
        /// Returns the PermissionType with the specified index.
        /// </summary>
        public PermissionType this [ int Index ]
        {
            get
            {
                // Starting at -1 makes the first MoveNext yield position 0, so Index is
                // zero-based.
                int i = -1;
                PermissionType member = null;
                // With no order list, a position is the current enumeration order, walked from the
                // start on every call. A negative or too large Index falls through to null.
                if ( m_orderlist == null )
                {
                    PermissionTypesEnumerator iter = GetEnumerator();
                    while ( iter.MoveNext() )
                    {
                        i++;
                        member = iter.Current;
                        if ( i == Index )
                        {   // found!
                            return member;
                        }
                    }
                }
                else
                {
                    // Ids present in m_diction but missing from m_orderlist are appended at keys
                    // Count, Count+1 and so on, so earlier positions never shift. With 3 listed
                    // and 5 held, the two new ids take positions 3 and 4, in dictionary
                    // enumeration order.
                    if ( Index >= m_orderlist.Count )
                    {   // algo novo surgiu na coleção (criado agora ou criado por outro usuario)
                        foreach ( DictionaryEntry dictionaryEntry in m_diction )
                        {
                            DataObjectBase ud = ( DataObjectBase )dictionaryEntry.Value;
                            Guid id = ud.Identification();
                            if ( !m_orderlist.ContainsValue( id ) )
                            {
                                m_orderlist.Add( m_orderlist.Count, ud.Identification() );
                            }
                        }
                    }
                    // An Index still past the end after the append returns null.
                    if ( Index < m_orderlist.Count )
                    {
                        Guid key = m_orderlist[ Index ];
                        // This goes through the Guid indexer, so a listed id that is no longer
                        // held gives null or throws, as IndexerThrowsException decides.
                        return this [ key ];
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Returns an enumerator for PermissionTypes collection
        /// </summary>
        /// <returns>An enumerator (of type PermissionTypesEnumerator)</returns>
        public PermissionTypesEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            return new PermissionTypesEnumerator( base.GetEnumerator() );
        }

        /// <summary>
        /// Builds a separate read-only collection with no parent, sharing this root and where
        /// clause. It returns null rather than an empty collection when nothing is found.
        /// </summary>
        public PermissionTypes RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            PermissionTypes result = new PermissionTypes( null, true );
            result.m_isTrash = true;
            result.Root ( this.Root() );
            result.m_WhereClause = m_WhereClause;
            foreach ( DictionaryEntry dictionaryEntry in m_trashcan )
            {
                PermissionType member = ( PermissionType )dictionaryEntry.Value;
                // Null trashcan entries are skipped.
                if ( member != null )
                {
                    result.m_diction.Add( member.Identification(), member );
                }
            }
            // The database is read only when the local trashcan yields nothing. The loaded members
            // are then stored in this collection's m_trashcan, so the next call is answered
            // locally.
            if ( result.Count == 0 )
            {   // no trashcan, refreshes
                try
                {
                    result.Refresh( true );
                    foreach ( DataObjectBase dataObjectBase in result )
                    {
                        m_trashcan[ dataObjectBase.Identification() ] = dataObjectBase;
                    }
                }
                catch ( Exception ex )
                {
                    // A failed reload is logged and not rethrown; the caller then receives null.
                    AlnoLix.Tools.Log.LOG.WriteError ( ex );
                }
            }
            return result.Count == 0 ? null : result;
        }

    #endregion

    #region public member functions

        /// <summary>
        /// Returns PermissionType, given the Name as key. 
        /// </summary>
        /// <param name="memberName">Name of member to be found</param>
        /// <returns>A PermissionType, whose Name match the parameter</returns>
        public PermissionType this[ string memberName ]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                // Matching is case-insensitive and returns the first hit in enumeration order.
                PermissionType member = Name(memberName);

                if (member == null && this.Root().IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException("PermissionType", memberName);
                }
                return member;
            }
        }
        /// <summary>
        /// Verifies if a PermissionType exists in the collection database, given its name.
        /// </summary>
        /// <param name="name">Name of PermissionType to search for</param>
        /// <returns>Returns true or false</returns>
        public bool ContainsName(string name)
        {
            // Unlike the string indexer, this never throws for a missing name, whatever
            // IndexerThrowsException says.
            PermissionType member = Name(name);
            return member != null;
        }

        /// <summary>
        /// PermissionType indexer helper, given the object name (string) key.
        /// </summary>
        /// <param name="membername">The Name to search for.</param>
        /// <returns>The PermissionType associated with this name or null</returns>
        private PermissionType Name(string membername)
        {
            // A null name returns null without enumerating.
            if (membername == null)
            {
                return null;
            }
            else
            {
                PermissionType m = null;
                PermissionTypesEnumerator i = GetEnumerator();
                while(i.MoveNext())
                {
                    m = i.Current;
                    // Both sides are upper-cased with the current culture. Members whose Name is
                    // null never match.
                    if (m != null && m.Name != null && m.Name.ToUpper().Equals(membername.ToUpper()))
                    {    // found it!
                        return m;
                    }
                }
                return null;
            }
        }

    #endregion

    #region Public members

        public PermissionType this[ EPermissionType enumKey ] 
        {
            get
            {
                // Each enum value maps to a fixed Guid, so lookup and absence follow the Guid
                // indexer.
                Guid id = PermissionType.GetEnumID(enumKey);
                return this[id];
            }
        }

    #endregion

    #region internal members       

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
            // This object group is not owned by ServiceAutenticacao
            return false; 
        }
        internal override bool MultipleParentType()
        {   
            return true; 
        }
        /// <summary>
        /// Unlike ModelSubcubeSteps, this collection reports no checkout support.
        /// </summary>
        internal override bool CheckoutEnabled()
        {
            return false;
        }

        protected internal override DataObjectBase CreateMember ( DataRow dr ) 
        {   
            // Cria novo PermissionType
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());
            PermissionType Member = this.Root().Factory.CreatePermissionType(ID, this, IsReadOnly);
            // Only a member that is neither valid nor checked out is filled from the row.
            // Otherwise its current field values are kept.
            if ( Member != null && !Member.IsValid && !Member.IsCheckedout )
            {   // Popula membro local com informaçoes da linha atual
                Member.Refresh ( dr );
            }
            try
            {
                // No status column is read for permission types, so a loaded member always starts
                // as Normal.
                EObjectStatus status = EObjectStatus.Normal;
                Member.InitStatus (status, false);
                Member.PostInitialize();
            }
            catch ( Exception )
            {
            }
            return Member;
        }

        /// <summary>
        /// Adds a PermissionType to collection with a new assigned ID.
        /// </summary>
        /// <returns>The added PermissionType</returns>
        public PermissionType Add()
        {
            return Add ( Guid.NewGuid() );
        }

        /// <summary>
        /// Adds a PermissionType to collection assigning to it the given ID. 
        /// The new PermissionType will be added at Update time. <b>Do not free the returning value</b>
        /// because it is held by it's collection as a part of reference cache mechanism.
        /// </summary>
        /// <returns>The added PermissionType</returns>
        public PermissionType Add ( Guid id )
        {   
            OnAccess();
            PermissionType Member = null;
            if (!IsReadOnly)
            {
                Member = this.Root().Factory.CreatePermissionType(id, this, IsReadOnly);
                if (Member != null) 
                {
                    // Marked New so that the row is inserted at Update time rather than now.
                    Member.InitStatus(EObjectStatus.Inserted, true);
                    Member.PostInitialize();
                    AddMemberToCollection( Member );
                }
            }
            else
            {
                // Nothing is created on a read-only collection.
                throw new CollectionIsReadOnlyException("PermissionType");
            }
            return Member;
        }
	
        #endregion

        /// <summary>
        /// The underlying items are DictionaryEntry values. Current casts Value, so a value of
        /// another type throws InvalidCastException.
        /// </summary>
        public class PermissionTypesEnumerator
	    {
            private IEnumerator baseEnumerator;

            public PermissionTypesEnumerator( IEnumerator baseEnum )
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
                       
            public PermissionType Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return ( PermissionType )( (DictionaryEntry)o ).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        
        }   // end of PermissionTypesEnumerator
    }
}
