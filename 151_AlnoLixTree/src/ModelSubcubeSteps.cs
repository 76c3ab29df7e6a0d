/*
 * Holds the ModelSubcubeStep members of one ModelSubcube, keyed by Guid in m_diction, with an
 * optional m_orderlist that maps positions to ids. Members arrive in two ways: CreateMember builds
 * one from a DataRow and applies the row's stored status, while Add creates a new member marked
 * Inserted and linked to the parent's ID. The Guid indexer, GetEnumerator and RummageTrashcan call
 * CheckTimeStamp and OnAccess before they read. RummageTrashcan returns a separate read-only
 * collection of trashed members, taken from m_trashcan or, if that is empty, from a refresh.
 */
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
    /// Collection for ModelSubcubeSteps
    /// Enumerable object, whose members are ModelSubcubeStep
    /// </summary>
    public class ModelSubcubeSteps : DataCollectionBase
    {
    
    #region Constructors

        /// <summary>
        /// Parent is the owning object, which the Parent property casts to ModelSubcube; with
        /// ReadOnly set, Add throws CollectionIsReadOnlyException.
        /// </summary>
        protected internal ModelSubcubeSteps( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly ) {}

    #endregion

    #region public indexer
        /// <summary>
        /// Returns ModelSubcubeStep, given the object id as key. 
        /// </summary>
        public ModelSubcubeStep this [ Guid key ]
        {
            get
            {
                CheckTimeStamp();
                OnAccess();
                // A missing key yields null here, and null is returned to the caller unless the
                // root's IndexerThrowsException is set.
                object o = m_diction[ key ];
                if ( o == null && this.Root().IndexerThrowsException ) 
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException ( "ModelSubcubeStep", key );
                }
                return ( ModelSubcubeStep )o;
            }
        }

        /// <summary>
        /// Returns the ModelSubcubeStep with the specified index.
        /// </summary>
        public ModelSubcubeStep this [ int Index ]
        {
            get
            {
                // i starts at -1 so the first MoveNext makes it 0; Index 2 returns the third
                // member enumerated, and a negative or too-large Index falls through to null.
                int i = -1;
                ModelSubcubeStep member = null;
                if ( m_orderlist == null )
                {
                    ModelSubcubeStepsEnumerator iter = GetEnumerator();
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
                    // Ids in m_diction that are not yet in m_orderlist are appended at positions
                    // Count, Count+1 and so on. For example, with 3 ordered ids and 5 members, the
                    // two extra members take positions 3 and 4, so Index 4 then resolves.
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
                    if ( Index < m_orderlist.Count )
                    {
                        Guid key = m_orderlist[ Index ];
                        // Resolving through the Guid indexer reapplies the timestamp and access
                        // checks, and it can throw if that id is no longer in m_diction.
                        return this [ key ];
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Returns an enumerator for ModelSubcubeSteps collection
        /// </summary>
        /// <returns>An enumerator (of type ModelSubcubeStepsEnumerator)</returns>
        public ModelSubcubeStepsEnumerator GetEnumerator()
        {
            CheckTimeStamp();
            OnAccess();
            // The base enumerator yields DictionaryEntry items; the wrapper unpacks each Value as
            // a ModelSubcubeStep.
            return new ModelSubcubeStepsEnumerator( base.GetEnumerator() );
        }

        public ModelSubcubeSteps RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();
            // The result has no parent and is read-only, so Add on it throws.
            ModelSubcubeSteps result = new ModelSubcubeSteps( null, true );
            result.m_isTrash = true;
            result.Root ( this.Root() );
            // Copying the where clause lets a refresh of the trash collection select the same
            // scope as this collection.
            result.m_WhereClause = m_WhereClause;
            foreach ( DictionaryEntry dictionaryEntry in m_trashcan )
            {
                ModelSubcubeStep member = ( ModelSubcubeStep )dictionaryEntry.Value;
                if ( member != null )
                {
                    result.m_diction.Add( member.Identification(), member );
                }
            }
            // The refresh runs only when m_trashcan gave no members. Whatever it loads is stored
            // back into m_trashcan so later calls reuse it. A failure is logged and swallowed,
            // which leaves the count at 0.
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
                    AlnoLix.Tools.Log.LOG.WriteError ( ex );
                }
            }
            // Callers get null rather than an empty collection.
            return result.Count == 0 ? null : result;
        }

    #endregion

    #region internal members       

        public override string ObjectType()
        {
            return "ModelSubcubeStep";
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
        internal override bool CheckoutEnabled()
        {
            return true;
        }

        /// <summary>
        /// A plain cast of m_Parent: a null parent gives null, and a parent of another type throws
        /// InvalidCastException.
        /// </summary>
        internal ModelSubcube Parent
        {
            get
            {
                return (ModelSubcube)this.m_Parent;
            }
        }

        protected internal override DataObjectBase CreateMember ( DataRow dr ) 
        {   
            // Cria novo ModelSubcubeStep
            Guid ID = new Guid(dr[IdentificationColumn()].ToString());
            // The member is filled from the row only when it is not yet valid and not checked out,
            // so a valid or checked-out member is not overwritten by the row.
            ModelSubcubeStep Member = this.Root().Factory.CreateModelSubcubeStep(ID, this, IsReadOnly);
            if ( Member != null && !Member.IsValid && !Member.IsCheckedout )
            {   // Popula membro local com informaçoes da linha atual
                Member.Refresh ( dr );
            }
            try
            {
                // StampStatus is converted to int and then to EObjectStatus. Any exception in this
                // block is swallowed, which leaves InitStatus or PostInitialize unapplied.
                EObjectStatus status = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                Member.InitStatus (status, false);
                Member.PostInitialize();
            }
            catch ( Exception )
            {
            }
            return Member;
        }

        /// <summary>
        /// Adds a ModelSubcubeStep to collection with a new assigned ID.
        /// </summary>
        /// <returns>The added ModelSubcubeStep</returns>
        public ModelSubcubeStep Add()
        {
            return Add ( Guid.NewGuid() );
        }

        /// <summary>
        /// Adds a ModelSubcubeStep to collection assigning to it the given ID. 
        /// The new ModelSubcubeStep will be added at Update time. <b>Do not free the returning value</b>
        /// because it is held by it's collection as a part of reference cache mechanism.
        /// </summary>
        /// <returns>The added ModelSubcubeStep</returns>
        public ModelSubcubeStep Add ( Guid id )
        {   
            OnAccess();
            ModelSubcubeStep Member = null;
            if (!IsReadOnly)
            {
                // The steps run in a fixed order: mark the member Inserted, link it to the
                // parent's identification, run PostInitialize, and only then put it into the
                // collection.
                Member = this.Root().Factory.CreateModelSubcubeStep(id, this, IsReadOnly);
                if (Member != null) 
                {
                    Member.InitStatus(EObjectStatus.Inserted, true);
                    Member.IDModelSubcube = m_Parent.Identification();
                    Member.PostInitialize();
                    AddMemberToCollection( Member );
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException("ModelSubcubeStep");
            }
            return Member;
        }
	
        #endregion

        /// <summary>
        /// A typed wrapper over the base enumerator. MoveNext and Reset delegate to it, and Current
        /// unpacks the DictionaryEntry value.
        /// </summary>
        public class ModelSubcubeStepsEnumerator
	    {
            private IEnumerator baseEnumerator;

            public ModelSubcubeStepsEnumerator( IEnumerator baseEnum )
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }
                       
            public ModelSubcubeStep Current
            {
                get
                {
                    object o = baseEnumerator.Current;
                    return ( ModelSubcubeStep )( (DictionaryEntry)o ).Value;
                }
            }
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        
        }   // end of ModelSubcubeStepsEnumerator
    }
}
